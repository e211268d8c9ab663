/*
 * Checks the rules without a port: flash-address-to-sector maps, Intel HEX record validation and
 * counting, start-address assembly, and a bin-to-hex-to-bin round trip across a 64 KB boundary.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace WindowsForms06
{
    public class RuleTests
    {
        [Fact]
        public void Map407_SectorEdges()
        {
            Map407 map = new Map407();
            // Sectors 0-3 are 16 KB, sector 4 is 64 KB and sectors 5-11 are 128 KB. An address
            // past 1 MB maps to 0, the same as sector 0.
            Assert.Equal(0, map.GetIndexOfSector(0x08003FFF));
            Assert.Equal(1, map.GetIndexOfSector(0x08004000));
            Assert.Equal(4, map.GetIndexOfSector(0x0801FFFF));
            Assert.Equal(5, map.GetIndexOfSector(0x08020000));
            Assert.Equal(11, map.GetIndexOfSector(0x080FFFFF));
            Assert.Equal(0, map.GetIndexOfSector(0x08100000));
        }

        [Fact]
        public void Map100_PageEdges()
        {
            Map100 map = new Map100();
            // Pages are 1 KB, so 0x08010000 is page 0x10000 / 0x400 = 64. Page 127 is the last,
            // and 0x08020000 maps to 0.
            Assert.Equal(0, map.GetIndexOfSector(0x080003FF));
            Assert.Equal(1, map.GetIndexOfSector(0x08000400));
            Assert.Equal(64, map.GetIndexOfSector(0x08010000));
            Assert.Equal(127, map.GetIndexOfSector(0x0801FFFF));
            Assert.Equal(0, map.GetIndexOfSector(0x08020000));
        }

        [Fact]
        public void CheckString_RefusesShortLinesAndBadChecksums_AndCountsGoodRecords()
        {
            MyClass02 hex = new MyClass02();
            // The first line is a digit short of its checksum. For the second, 02+00+00+04+08+00 =
            // 0x0E, whose two's complement is F2, not F3.
            Assert.False(hex.CheckString(":00000001F"));
            Assert.False(hex.CheckString(":020000040800F3"));
            Assert.True(hex.CheckString(":020000040800F2"));
            Assert.True(hex.CheckString(":040000050800018965"));
            Assert.True(hex.CheckString(":00000001FF"));
            // Only records that pass are counted, so the rejected address and end records are not.
            Assert.Equal(new[] { 1, 0, 0, 1, 1 },
                new[] { hex.CtrExtAddrStr, hex.CtrSegmAddrStr, hex.CtrDataStr, hex.CtrStartLinearAddrStr, hex.CtrEofStr });
        }

        [Fact]
        public void GetStartAddress_JoinsTheExtendedAndTheFirstRecordAddress()
        {
            MyClass02 hex = new MyClass02();
            hex.DataArray = new[] { ":020000040800F2", ":011F0000AA36", ":011F0100BB24", ":00000001FF" };
            // The extended address 0x0800 is shifted 16 bits and joined with the first data
            // record's 0x1F00.
            Assert.Equal(0x08001F00, hex.GetStartAddress());
        }

        [Fact]
        public void GetDataBlockCounter_CountsOnlyWholeBlocksWhenAligned()
        {
            MyClass02 hex = new MyClass02();
            // The checksum F0 is the complement of the byte count 0x10. All 32 records give 512
            // bytes.
            hex.DataArray = Enumerable.Repeat(":10000000" + new string('0', 32) + "F0", 32).ToArray();
            Assert.Equal(512, hex.GetDataByteCounter(0x08100000));
            // 512 / 256 is exactly 2 blocks, with no partial block added.
            Assert.Equal(2, hex.GetDataBlockCounter(256));
        }

        [Theory]
        [InlineData(0x08000000, 4097)]
        [InlineData(0x0800FE00, 33)]
        public void BinToHex_AcrossA64KBoundary_ReadsBackThroughHexToBin(int start, int nextBlock)
        {
            byte[] data = Enumerable.Range(0, 65536 + 32).Select(i => (byte)(i * 13)).ToArray();
            string[] lines;
            new BinToHex().CreateIntelHexStringArray(start, data, out lines);
            // The 65568 bytes make 4098 sixteen-byte records: 4096 in the first 64 KB and 2 after
            // it. Adding two extended-address lines and one end-of-file line gives 4101.
            Assert.Equal(1 + 4096 + 1 + 2 + 1, lines.Length);
            // From 0x08000000 the boundary comes after 4096 records. From 0x0800FE00 only 0x200 /
            // 16 = 32 records fit before 0x08010000.
            Assert.Equal(":020000040801F1", lines[nextBlock]);
            Assert.StartsWith(":10000000", lines[nextBlock + 1]);

            string file = Path.GetTempFileName();
            new Streams().WriteString(file, lines);
            Assert.Equal(data, Form1FileTests.Image(file, start));
        }
    }
}
