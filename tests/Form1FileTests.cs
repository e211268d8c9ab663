/*
 * Checks hex-file loading, flash programming and read-back against a 1000-byte image. Image parses
 * a hex file and turns it into a binary image below 0x08100000, so it serves as the reference for
 * the files these tests produce.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace WindowsForms06
{
    public class Form1FileTests
    {
        private static readonly string Hex = StandIn.Data("image1000.hex");

        internal static byte[] Image(string hexFileName, int expectedStart = 0x08000000)
        {
            MyClass02 hex = new MyClass02();
            // The read must return 0x01.
            Assert.Equal(0x01, hex.ReadIntelHexString(hexFileName));
            int start;
            byte[] data;
            hex.HexToBin(out start, out data, 0x08100000);
            Assert.Equal(expectedStart, start);
            return data;
        }

        private static string TempFile(string extension)
        {
            // Each call gets a fresh name, so tests do not see each other's files.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void LoadHex_LogsAddressesCountsAndRecords()
        {
            using (Form1 form = new Form1())
            {
                Assert.True(form.LoadHex(Hex));
                // The first log line is skipped. The image is 1000 bytes from 0x08000000, so the
                // top address is 0x080003E7. It needs ceil(1000/256) = 4 blocks and ceil(1000/16)
                // = 63 data records.
                Assert.Equal(new[] { "Начальный адрес: 0x08000000", "Старший адрес: 0x080003E7", "Байт данных: 1000", "Блоков по 256 байт: 4",
                    "Записей: данных 63, адреса 1, сегмента 0, стартового адреса 0, конца файла 1" }, StandIn.LogOf(form).Skip(1));
            }
        }

        [Fact]
        public void ProgramFlash_ErasesThenWritesEveryBlock()
        {
            using (StandIn chip = new StandIn())
            {
                chip.Form.LoadHex(Hex);
                Assert.True(chip.Form.ProgramFlash());
                Assert.Contains("Стирание секторов 0..0: ACK", chip.Log);
                // There is one write command for each 256-byte block.
                Assert.Equal(4, chip.Log.Count(line => line.EndsWith(" 31 CE ")));
                // The second-to-last write is the address of the last block, 0x08000300, with XOR
                // checksum 0B. The last write is that block's 232 data bytes.
                Assert.EndsWith(" 08 00 03 00 0B ", chip.Log.Where(line => line.Contains(" W: ")).Reverse().Skip(1).First());
                Assert.Equal("Записано байт: 1000", chip.Log.Last());
            }
        }

        [Fact]
        public void ReadToFile_SavesWhatWasProgrammed_AsBinAndHex()
        {
            string bin = TempFile(".bin");
            string hex = TempFile(".HEX");
            using (StandIn chip = new StandIn())
            {
                chip.Form.LoadHex(Hex);
                chip.Form.ProgramFlash();
                Assert.True(chip.Form.ReadToFile("0x08000000", "1000", bin));
                // The address is also accepted without 0x. The .HEX extension, in capitals,
                // selects hex output instead of raw bytes.
                Assert.True(chip.Form.ReadToFile("08000000", "1000", hex));
            }
            Assert.Equal(Image(Hex), File.ReadAllBytes(bin));
            Assert.Equal(Image(Hex), Image(hex));
        }

        [Fact]
        public void ReadToFile_StopsAtARefusedBlock_AndSavesNothing()
        {
            string bin = TempFile(".bin");
            using (StandIn chip = new StandIn())
            {
                Assert.False(chip.Form.ReadToFile("0x080FFF00", "512", bin));
                Assert.Equal("Чтение по адресу 0x08100000: NACK, файл не сохранён", chip.Log.Last());
            }
            Assert.False(File.Exists(bin));
        }

        [Fact]
        public void BinToHexFile_WritesAHexThatLoadsBackToTheImage()
        {
            string bin = TempFile(".bin");
            string hex = TempFile(".hex");
            new Streams().WriteBinData(bin, Image(Hex));
            using (Form1 form = new Form1())
            {
                Assert.True(form.BinToHexFile(bin, "0x08000000", hex));
                Assert.True(form.LoadHex(hex));
            }
            Assert.Equal(Image(Hex), Image(hex));
        }
    }
}
