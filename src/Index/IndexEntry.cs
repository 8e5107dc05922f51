/*
 * Reads one 28-byte index entry: two 16-bit versions, a 16-byte ASCII name cut at its first NUL,
 * and a 64-bit offset, decoded in the machine's byte order.
 */
using System;
using System.IO;

namespace Index
{
    internal struct IndexEntry
    {
        internal short majorVersion;

        internal short minorVersion;

        internal string name;

        internal ulong offset;

        internal static IndexEntry ReadFrom(BinaryReader reader)
        {
            // If the stream ends early, ReadBytes returns a short array and BitConverter throws.
            return new IndexEntry
                {
                    majorVersion = BitConverter.ToInt16(reader.ReadBytes(2), 0),
                    minorVersion = BitConverter.ToInt16(reader.ReadBytes(2), 0),
                    name = System.Text.Encoding.ASCII.GetString(reader.ReadBytes(16)).Split('\0')[0],
                    offset = BitConverter.ToUInt64(reader.ReadBytes(8), 0)
                };
        }
    }
}
