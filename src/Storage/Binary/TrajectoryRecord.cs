/*
 * Parses one trajectory record from a BinaryReader in a fixed field order: a 100-byte fixed part,
 * then an optional offset and length pair, then an optional exposure double. Fields read as absent
 * keep the defaults set before the optional reads.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Storage.Binary
{
    public struct TrajectoryRecord
    {
        internal short version;

        internal byte flags;

        internal byte kind;

        internal ushort width;

        internal ushort height;

        internal int frameCount;

        internal int pointCount;

        internal List<double> samples;

        internal double minX;

        internal double maxX;

        internal double minY;

        internal double maxY;

        internal string label;

        internal byte channel;

        internal byte mode;

        internal ushort stride;

        internal double timestamp;

        internal string JpgFilePath;

        internal double exposure;

        private uint dataOffset;

        private uint dataLength;

        /// <summary>
        /// TrajectoryRecord is a struct, so these accessors act on whichever copy they are called
        /// on.
        /// </summary>
        internal uint GetDataOffset()
        {
            return dataOffset;
        }

        internal void SetDataOffset(uint value)
        {
            dataOffset = value;
        }

        internal uint GetDataLength()
        {
            return dataLength;
        }

        internal void SetDataLength(uint value)
        {
            dataLength = value;
        }

        /// <summary>
        /// Needs a seekable stream, since the end test reads BaseStream.Length.
        /// </summary>
        internal static TrajectoryRecord ReadFrom(BinaryReader br)
        {
            TrajectoryRecord record = default(TrajectoryRecord);
            record.version = br.ReadInt16();
            record.flags = br.ReadByte();
            record.kind = br.ReadByte();
            record.width = br.ReadUInt16();
            record.height = br.ReadUInt16();
            record.frameCount = br.ReadInt32();
            record.pointCount = br.ReadInt32();
            // Always holds exactly three doubles, read back to back.
            record.samples = new List<double>();
            record.samples.Add(br.ReadDouble());
            record.samples.Add(br.ReadDouble());
            record.samples.Add(br.ReadDouble());
            record.minX = br.ReadDouble();
            record.maxX = br.ReadDouble();
            record.minY = br.ReadDouble();
            record.maxY = br.ReadDouble();
            // A label with no NUL keeps all 16 characters.
            record.label = Encoding.ASCII.GetString(br.ReadBytes(16)).Split('\0')[0];
            record.channel = br.ReadByte();
            record.mode = br.ReadByte();
            record.stride = br.ReadUInt16();
            record.timestamp = br.ReadDouble();
            // Defaults are set before the optional reads, so a short record returns defined
            // values.
            record.JpgFilePath = "";
            record.dataOffset = 0u;
            record.dataLength = 0u;
            record.exposure = 0.0;

            // Any read failure is swallowed: with only 4 bytes left, dataOffset is set and
            // dataLength stays 0.
            try
            {
                record.dataOffset = br.ReadUInt32();
                record.dataLength = br.ReadUInt32();
            }
            catch
            {
            }

            // reader is at end of struct?
            bool atEnd = br.BaseStream.Position == br.BaseStream.Length;
            // This compares against the whole stream's end, not the record's, so any following
            // bytes are read as exposure. If 1 to 7 bytes remain, the next ReadDouble throws.
            if (atEnd)
            {
                return record;
            }
            record.exposure = br.ReadDouble();
            return record;
        }
    }
}
