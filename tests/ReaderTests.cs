/*
 * Builds binary inputs in memory with BinaryWriter and reads them back through IndexEntry.ReadFrom
 * and TrajectoryRecord.ReadFrom. The tests check the field order, that names and labels end at
 * their first NUL byte, and that a short read throws. They also check that a trajectory record
 * whose optional tail is partly or wholly missing keeps its defaults.
 */
using System;
using System.IO;
using System.Text;
using Index;
using Storage.Binary;
using Xunit;

namespace Tests
{
    public class ReaderTests
    {
        /// <summary>
        /// Writes one index entry: two int16 version numbers, a 16-byte ASCII name padded with
        /// NULs, then a uint64 offset, for 28 bytes in all.
        /// </summary>
        private static void WriteEntry(BinaryWriter writer, short major, short minor, string name, ulong offset)
        {
            writer.Write(major);
            writer.Write(minor);
            writer.Write(Encoding.ASCII.GetBytes(name.PadRight(16, '\0')));
            writer.Write(offset);
        }

        /// <summary>
        /// Writes the fixed part of a trajectory record in read order: an int16 version, flags and
        /// kind bytes, uint16 width and height, and int32 frame and point counts. Seven doubles
        /// follow, then a 16-byte label, channel and mode bytes, a uint16 stride and a double
        /// timestamp, for 100 bytes. The writer is returned still at the end so callers can append
        /// tail fields.
        /// </summary>
        private static BinaryWriter FixedPart(string label)
        {
            BinaryWriter writer = new BinaryWriter(new MemoryStream());
            writer.Write((short)3);
            writer.Write((byte)1);
            writer.Write((byte)2);
            writer.Write((ushort)640);
            writer.Write((ushort)480);
            writer.Write(10);
            writer.Write(20);
            foreach (double value in new double[] { 1.5, 2.5, 3.5, -1.0, 1.0, -2.0, 2.0 })
            {
                writer.Write(value);
            }
            writer.Write(Encoding.ASCII.GetBytes(label.PadRight(16, '\0')));
            writer.Write((byte)4);
            writer.Write((byte)5);
            writer.Write((ushort)6);
            writer.Write(7.25);
            return writer;
        }

        private static TrajectoryRecord Read(BinaryWriter writer)
        {
            // Rewinds the shared stream; without this the reader would start at the end of what
            // was just written.
            writer.BaseStream.Position = 0;
            return TrajectoryRecord.ReadFrom(new BinaryReader(writer.BaseStream));
        }

        [Fact]
        public void IndexEntry_ReadsEntriesBackToBack()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // The "left\0old" name checks that the name stops at the first NUL, not at the end of
            // the padding. The offset 4294967296, which is 2^32, checks that all 64 bits of the
            // offset are read.
            WriteEntry(writer, 1, 2, "left\0old", 100);
            WriteEntry(writer, 3, 4, "right", 4294967296);
            stream.Position = 0;
            BinaryReader reader = new BinaryReader(stream);

            IndexEntry first = IndexEntry.ReadFrom(reader);
            IndexEntry second = IndexEntry.ReadFrom(reader);

            Assert.Equal((short)1, first.majorVersion);
            Assert.Equal((short)2, first.minorVersion);
            Assert.Equal("left", first.name);
            Assert.Equal(100UL, first.offset);
            Assert.Equal((short)3, second.majorVersion);
            Assert.Equal((short)4, second.minorVersion);
            Assert.Equal("right", second.name);
            Assert.Equal(4294967296UL, second.offset);
        }

        [Fact]
        public void IndexEntry_ShortReadThrows()
        {
            // Twenty zero bytes are less than one 28-byte entry.
            BinaryReader reader = new BinaryReader(new MemoryStream(new byte[20]));

            Assert.ThrowsAny<ArgumentException>(() => IndexEntry.ReadFrom(reader));
        }

        [Fact]
        public void TrajectoryRecord_ReadsFixedPartAndTail()
        {
            // The tail after the fixed part is a uint32 data offset, a uint32 data length and a
            // double exposure.
            BinaryWriter writer = FixedPart("cam\0old");
            writer.Write(64u);
            writer.Write(128u);
            writer.Write(0.5);

            TrajectoryRecord record = Read(writer);

            Assert.Equal((short)3, record.version);
            Assert.Equal((byte)1, record.flags);
            Assert.Equal((byte)2, record.kind);
            Assert.Equal((ushort)640, record.width);
            Assert.Equal((ushort)480, record.height);
            Assert.Equal(10, record.frameCount);
            Assert.Equal(20, record.pointCount);
            // The first three doubles become the samples; the remaining four are the X and Y
            // bounds.
            Assert.Equal(new double[] { 1.5, 2.5, 3.5 }, record.samples);
            Assert.Equal(-1.0, record.minX);
            Assert.Equal(1.0, record.maxX);
            Assert.Equal(-2.0, record.minY);
            Assert.Equal(2.0, record.maxY);
            Assert.Equal("cam", record.label);
            Assert.Equal((byte)4, record.channel);
            Assert.Equal((byte)5, record.mode);
            Assert.Equal((ushort)6, record.stride);
            Assert.Equal(7.25, record.timestamp);
            Assert.Equal(64u, record.GetDataOffset());
            Assert.Equal(128u, record.GetDataLength());
            Assert.Equal(0.5, record.exposure);
        }

        [Fact]
        public void TrajectoryRecord_ShortTailKeepsDefaults()
        {
            // A label that fills all 16 bytes with no NUL is kept whole. With no tail, offset,
            // length and exposure stay zero; with only the offset written, length and exposure
            // still stay zero.
            TrajectoryRecord fixedOnly = Read(FixedPart("ABCDEFGHIJKLMNOP"));
            BinaryWriter writer = FixedPart("cam");
            writer.Write(64u);
            TrajectoryRecord offsetOnly = Read(writer);

            Assert.Equal("ABCDEFGHIJKLMNOP", fixedOnly.label);
            Assert.Equal("", fixedOnly.JpgFilePath);
            Assert.Equal(0u, fixedOnly.GetDataOffset());
            Assert.Equal(0u, fixedOnly.GetDataLength());
            Assert.Equal(0.0, fixedOnly.exposure);
            Assert.Equal(64u, offsetOnly.GetDataOffset());
            Assert.Equal(0u, offsetOnly.GetDataLength());
            Assert.Equal(0.0, offsetOnly.exposure);
        }
    }
}
