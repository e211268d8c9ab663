/*
 * Checks port opening and the sync handshake through StandIn, whose constructor has already opened
 * the port and connected.
 */
using System.Linq;
using Xunit;

namespace WindowsForms06
{
    public class Form1PortTests
    {
        [Fact]
        public void OpenPort_LogsOpened_AndAMissingPortUnavailable()
        {
            using (StandIn chip = new StandIn())
            {
                // StandIn's constructor writes the opened-port line first in the log.
                Assert.EndsWith("Порт " + chip.Port + " открыт!", chip.Log[0]);

                chip.Form.OpenPort("/tmp/no-such-port", 115200, 1000);
                Assert.EndsWith("Порт /tmp/no-such-port не доступен!", chip.Log.Last());
            }
        }

        [Fact]
        public void Connect_SendsSyncByte_AndLogsTheAnswer()
        {
            using (StandIn chip = new StandIn())
            {
                string[] log = chip.Log;
                // Each traffic line has a three-digit counter, a direction, a bracketed time and
                // the bytes. Here 7F is the sync byte sent and 79 is the ACK received.
                Assert.Matches(@"^000 W: \[[\d:.]+\]  7F $", log[1]);
                Assert.Matches(@"^001 R: \[[\d:.]+\]  79 $", log[2]);
                Assert.Equal("Подключение: ACK", log[3]);

                // A second sync byte is refused by the boot loader once it runs.
                Assert.Equal(MyClass01.NACK, chip.Form.Connect());
                Assert.Equal("Подключение: NACK", chip.Log.Last());

                chip.Form.ClosePort();
                // With the port closed, Connect returns 0 and logs that there was no answer.
                Assert.Equal(0, chip.Form.Connect());
                Assert.Equal("Подключение: нет ответа", chip.Log.Last());
            }
        }
    }
}
