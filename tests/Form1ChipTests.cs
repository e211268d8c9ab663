using System.Linq;
using Xunit;

namespace WindowsForms06
{
    public class Form1ChipTests
    {
        /// <summary>
        /// The two chips use different erase commands, given as a byte and its complement, and
        /// different range maps. On the STM32F407, 0x08004000..0x08010000 covers sectors 1..4,
        /// giving the frame 00 03 (count minus one), four two-byte sector numbers, and XOR 07. On
        /// the STM32F100, 1 KB pages make 0x08000400..0x08000C10 pages 1..3, giving 02, 01 02 03,
        /// and XOR 02.
        /// </summary>
        [Theory]
        [InlineData("STM32F407", "3.1", "0x0413", " 44 BB ", " FF FF 00 ", "0x08004000", "08010000", " 00 03 00 01 00 02 00 03 00 04 07 ", "1..4")]
        [InlineData("STM32F100", "2.2", "0x0420", " 43 BC ", " FF 00 ", "0x08000400", "0x08000C10", " 02 01 02 03 02 ", "1..3")]
        public void ChipInfoAndErase_FollowTheChosenChip(string name, string version, string id, string eraseCommand, string eraseAll,
            string rangeStart, string rangeEnd, string rangeFrame, string sectors)
        {
            using (StandIn chip = new StandIn(name))
            {
                // The expected lines give the boot-loader version, the option bytes and the chip
                // ID.
                chip.Form.ChipInfo();
                Assert.Contains("Версия загрузчика: ACK, " + version + ", байты опций 0x00 0x00", chip.Log);
                Assert.Contains("ID: ACK, " + id, chip.Log);

                Assert.Equal(MyClass01.ACK, chip.Form.EraseAll());
                // Counting back from the summary line, five lines back is the written command and
                // three lines back is the written mass-erase parameter.
                Assert.EndsWith(eraseCommand, chip.Log[chip.Log.Length - 5]);
                Assert.EndsWith(eraseAll, chip.Log[chip.Log.Length - 3]);

                Assert.Equal(MyClass01.ACK, chip.Form.EraseRange(rangeStart, rangeEnd));
                Assert.EndsWith(rangeFrame, chip.Log[chip.Log.Length - 3]);
                Assert.Equal("Стирание секторов " + sectors + ": ACK", chip.Log.Last());
            }
        }

        [Fact]
        public void Go_LeavesTheBootLoaderAtTheAddress()
        {
            using (StandIn chip = new StandIn())
            {
                Assert.Equal(MyClass01.ACK, chip.Form.Go("0x08000000"));
                // The address frame is 08 00 00 00 with XOR checksum 08.
                Assert.EndsWith(" 08 00 00 00 08 ", chip.Log[chip.Log.Length - 3]);
                Assert.True(StandIn.Wait(() => chip.Output.Contains("Go 0x08000000")));
            }
        }

        [Fact]
        public void ReadoutProtection_RefusesGoUntilRemoved()
        {
            using (StandIn chip = new StandIn())
            {
                Assert.Equal(MyClass01.ACK, chip.Form.ReadoutProtect());
                // After the protect command, a new sync gets ACK, unlike a repeated sync in the
                // port tests, so the test connects again before the next command.
                Assert.Equal(MyClass01.ACK, chip.Form.Connect());
                Assert.Equal(MyClass01.NACK, chip.Form.Go("0x08000000"));
                Assert.Equal(MyClass01.ACK, chip.Form.ReadoutUnprotect());
                Assert.Equal("Снятие защиты от чтения: ACK", chip.Log.Last());
            }
        }

        [Fact]
        public void WriteProtection_RefusesEraseUntilRemoved()
        {
            using (StandIn chip = new StandIn())
            {
                Assert.Equal(MyClass01.ACK, chip.Form.WriteProtect(2));
                // The frame carries count minus one (1), sectors 0 and 1, and the XOR checksum 00.
                Assert.EndsWith(" 01 00 01 00 ", chip.Log[chip.Log.Length - 3]);
                Assert.Equal(MyClass01.ACK, chip.Form.Connect());
                Assert.Equal(MyClass01.NACK, chip.Form.EraseRange("0x08000000", "0x08000000"));

                Assert.Equal(MyClass01.ACK, chip.Form.WriteUnprotect());
                Assert.Equal(MyClass01.ACK, chip.Form.Connect());
                Assert.Equal(MyClass01.ACK, chip.Form.EraseRange("0x08000000", "0x08000000"));
            }
        }

        [Fact]
        public void WrongInput_IsLogged_AndSendsNothing()
        {
            // A bare Form1 with no open port shows that bad input is rejected before anything is
            // sent: the methods return 0, neither ACK nor NACK.
            using (Form1 form = new Form1())
            {
                Assert.Equal(0, form.Go("0x0800000G"));
                Assert.Equal(0, form.EraseRange("0x08000000", ""));
                // An end address below the start address is rejected even when both addresses
                // parse.
                Assert.Equal(0, form.EraseRange("0x08010000", "0x08000000"));
                Assert.False(form.ReadToFile("0x08000000", "сто", "/tmp/never-written.bin"));
                Assert.Equal(new[] { "Неверный адрес: 0x0800000G", "Неверный адрес: ", "Конечный адрес меньше начального!", "Неверное число байт: сто" },
                    StandIn.LogOf(form));
            }
        }
    }
}
