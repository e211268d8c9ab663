/*
 * Runs a serial bootloader session for an STM32F407 or STM32F100 from a window: opening the port,
 * connecting, chip info, erase, jump, protection, programming from an Intel HEX file, reading
 * memory into a file and turning a binary file into HEX. Every command goes through the single
 * bootloader object, and its ACK or NACK byte is turned into a log line by Answer and LogAnswer.
 * The stm32f100 flag, set from the chip combo box, chooses the erase command variant, the sector
 * map and FlashEnd. readTimeout is stored by OpenPort and restored after each erase. hexFile is
 * set only by a successful LoadHex, and ProgramFlash will not run without it.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;

namespace WindowsForms06
{
    /// <summary>
    /// The main window. Each job is a method that takes plain values and writes its result to the
    /// log; the click handlers only read the fields or a file dialog and call it.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The only bootloader object; all port and chip commands use it, and its MyEvent messages
        /// reach the log through bootloader_MyEvent.
        /// </summary>
        private MyClass01 bootloader = new MyClass01();
        /// <summary>
        /// Null until LoadHex succeeds; a later failed load leaves the previously loaded file in
        /// place.
        /// </summary>
        private MyClass02 hexFile;
        /// <summary>
        /// Only the map that matches stm32f100 is used, through GetIndexOfSector or directly in
        /// ProgramFlash.
        /// </summary>
        private Map407 map407 = new Map407();
        private Map100 map100 = new Map100();
        private BinToHex binToHex = new BinToHex();
        private Streams streams = new Streams();

        /// <summary>
        /// The read timeout the port was opened with, set back after each erase.
        /// </summary>
        private int readTimeout = 1000;
        /// <summary>
        /// A real chip takes seconds to erase, so the read timeout is raised to this while erasing.
        /// </summary>
        private const int EraseTimeout = 40000;
        /// <summary>
        /// Piece size for WriteMemory and ReadMemory calls and for the block count of the loaded
        /// file; data is cut into pieces of this size and the last piece may be shorter.
        /// </summary>
        private const int BlockSize = 256;

        /// <summary>
        /// False selects the F407 path and true the F100 path; the combo box sets it to false at
        /// startup through SelectChip.
        /// </summary>
        private bool stm32f100 = false;

        /// <summary>
        /// Limit passed to the HEX reader's address, byte-count and conversion calls, so it affects
        /// both the loading summary and what ProgramFlash writes.
        /// </summary>
        private int FlashEnd
        {
            get { return stm32f100 ? 0x08020000 : 0x08100000; }
        }

        public Form1()
        {
            InitializeComponent();
            // Attached before any call, as MyEvent is raised without a null check.
            bootloader.MyEvent += new EventHandler(bootloader_MyEvent);
            // The port list is read only once here; the port combo box is not a drop-down list, so
            // a name can also be typed in.
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            // This is one of the designer's items, so buttonOpen_Click can always parse the baud
            // text unless the selection is cleared.
            comboBoxBaud.SelectedItem = "115200";
            // Changing the index from -1 to 0 raises SelectedIndexChanged, which runs
            // SelectChip(false) before the window is shown.
            comboBoxChip.SelectedIndex = 0;
        }
        //-----------------------------------------
        private void bootloader_MyEvent(object sender, EventArgs e)
        {
            // The message text arrives as the sender object, not in the event arguments.
            Log((string)sender);
        }
        //-----------------------------------------
        private void Log(string text)
        {
            listBoxLog.Items.Add(text);
            // Scrolls the list so that the newest line stays visible.
            listBoxLog.TopIndex = listBoxLog.Items.Count - 1;
        }
        //-----------------------------------------
        private string Answer(byte response)
        {
            // ACK and NACK get their names; every other byte is reported as no answer.
            if (response == MyClass01.ACK)
            {
                return "ACK";
            }
            return response == MyClass01.NACK ? "NACK" : "нет ответа";
        }
        //-----------------------------------------
        private byte LogAnswer(string action, byte response)
        {
            // Hands the response back unchanged so a caller can log it and test it in one
            // expression.
            Log(action + ": " + Answer(response));
            return response;
        }
        //-----------------------------------------
        /// <summary>
        /// Reads a hex address with or without "0x"; wrong input is logged and gives false.
        /// </summary>
        private bool ParseHex(string text, out int value)
        {
            // Example: " 0x08004000 " is trimmed, loses its prefix and parses as 0x08004000;
            // "08004000" gives the same value.
            string digits = text.Trim();
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                digits = digits.Substring(2);
            }
            if (int.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                return true;
            }
            // The text is logged as the user typed it, untrimmed, and value is left at 0.
            Log("Неверный адрес: " + text);
            return false;
        }
        //-----------------------------------------
        public void OpenPort(string portName, int baudRate, int timeout)
        {
            // The port name cannot be changed while the port is open.
            bootloader.SerialDeInit();
            // Saved before the port opens so that Erase can restore this timeout after its longer
            // wait.
            readTimeout = timeout;
            bootloader.SerialInit(portName, baudRate, timeout);
        }
        //-----------------------------------------
        public void ClosePort()
        {
            bootloader.SerialDeInit();
            Log("Порт закрыт");
        }
        //-----------------------------------------
        public byte Connect()
        {
            // The raw response byte is returned so that callers can test for ACK.
            return LogAnswer("Подключение", bootloader.BootloaderInit());
        }
        //-----------------------------------------
        public void SelectChip(bool f100)
        {
            stm32f100 = f100;
        }
        //-----------------------------------------
        private int GetIndexOfSector(int address)
        {
            // The address goes to the sector map of the selected chip, so the same address can
            // give different indices in the two modes.
            return stm32f100 ? map100.GetIndexOfSector(address) : map407.GetIndexOfSector(address);
        }
        //-----------------------------------------
        public void ChipInfo()
        {
            byte version = 0;
            byte option1 = 0;
            byte option2 = 0;
            ushort pid;

            // These start at zero and are reported only when the answer is ACK.
            byte response = bootloader.GetVersionAndReadProtectionStatus(ref version, ref option1, ref option2);
            string text = "Версия загрузчика: " + Answer(response);
            if (response == MyClass01.ACK)
            {
                // Version nibbles are split, so a byte of 0x22 is shown as "2.2"; each option byte
                // is shown as two hex digits.
                text += ", " + (version >> 4) + "." + (version & 0x0F) + ", байты опций 0x" + option1.ToString("X2") + " 0x" + option2.ToString("X2");
            }
            Log(text);

            // The ID request is sent even if the version request got no ACK.
            response = bootloader.GetID(out pid);
            text = "ID: " + Answer(response);
            if (response == MyClass01.ACK)
            {
                // The product ID is shown as four hex digits.
                text += ", 0x" + pid.ToString("X4");
            }
            Log(text);
        }
        //-----------------------------------------
        /// <summary>
        /// Runs an erase with the longer read timeout, then sets the timeout of the port back.
        /// </summary>
        private byte Erase(string action, Func<byte> erase)
        {
            // The timeout is raised before the erase command and put back to readTimeout
            // afterwards, whatever the response; the result is logged only after that.
            bootloader.SetReadTimeout(EraseTimeout);
            byte response = erase();
            bootloader.SetReadTimeout(readTimeout);
            return LogAnswer(action, response);
        }
        //-----------------------------------------
        public byte EraseAll()
        {
            // F100 uses the plain global erase and F407 the extended one.
            return Erase("Стирание всей памяти", () => stm32f100 ? bootloader.EraseMemoryGlobal() : bootloader.ExtendedEraseMemoryGlobal());
        }
        //-----------------------------------------
        private byte EraseSectors(int first, int last)
        {
            // Sector indices are passed on unchanged; the log line shows the inclusive range.
            return Erase("Стирание секторов " + first + ".." + last,
                () => stm32f100 ? bootloader.EraseMemory(first, last) : bootloader.ExtendedEraseMemory(first, last));
        }
        //-----------------------------------------
        public byte EraseRange(string startAddress, string endAddress)
        {
            int start;
            int end;
            // With a bad start address the end is not parsed, so only one error is logged; 0 is
            // returned and nothing is sent.
            if (!ParseHex(startAddress, out start) || !ParseHex(endAddress, out end))
            {
                return 0;
            }
            // Equal addresses are allowed and erase the one sector that holds them.
            if (end < start)
            {
                Log("Конечный адрес меньше начального!");
                return 0;
            }
            // Whole sectors are erased: the sector containing start through the sector containing
            // end, even if the addresses sit in the middle of sectors.
            return EraseSectors(GetIndexOfSector(start), GetIndexOfSector(end));
        }
        //-----------------------------------------
        public byte Go(string address)
        {
            int addr;
            if (!ParseHex(address, out addr))
            {
                return 0;
            }
            // The address is logged as eight hex digits, e.g. 0x08000000.
            return LogAnswer("Переход на 0x" + addr.ToString("X8"), bootloader.GoCommand(addr));
        }
        //-----------------------------------------
        public byte ReadoutProtect()
        {
            return LogAnswer("Защита от чтения", bootloader.ReadoutProtect());
        }
        //-----------------------------------------
        public byte ReadoutUnprotect()
        {
            return LogAnswer("Снятие защиты от чтения", bootloader.ReadoutUnprotect());
        }
        //-----------------------------------------
        public byte WriteProtect(int sectors)
        {
            // The range in the log is zero-based, so 3 sectors are logged as "0..2"; the designer
            // limits the count to 1..128.
            return LogAnswer("Защита от записи секторов 0.." + (sectors - 1), bootloader.WriteProtect(sectors));
        }
        //-----------------------------------------
        public byte WriteUnprotect()
        {
            return LogAnswer("Снятие защиты от записи", bootloader.WriteUnprotect());
        }
        //-----------------------------------------
        public bool LoadHex(string fileName)
        {
            // A new reader each time, so the record counters start from zero.
            MyClass02 hex = new MyClass02();
            // Any result other than 0x01 counts as failure, and the previous hexFile is kept.
            if (hex.ReadIntelHexString(fileName) != 0x01)
            {
                Log("Файл " + fileName + " не загружен");
                return false;
            }
            // Assigned only after a successful read, so ProgramFlash never sees a half-loaded
            // file.
            hexFile = hex;
            Log("Файл " + fileName + " загружен");
            Log("Начальный адрес: 0x" + hex.GetStartAddress().ToString("X8"));
            // These figures use the FlashEnd of the chip selected at load time; ProgramFlash uses
            // the chip selected when it runs.
            Log("Старший адрес: 0x" + hex.GetHighestAddress(FlashEnd).ToString("X8"));
            Log("Байт данных: " + hex.GetDataByteCounter(FlashEnd));
            Log("Блоков по " + BlockSize + " байт: " + hex.GetDataBlockCounter(BlockSize));
            Log("Записей: данных " + hex.CtrDataStr + ", адреса " + hex.CtrExtAddrStr + ", сегмента " + hex.CtrSegmAddrStr
                + ", стартового адреса " + hex.CtrStartLinearAddrStr + ", конца файла " + hex.CtrEofStr);
            return true;
        }
        //-----------------------------------------
        public bool ProgramFlash()
        {
            if (hexFile == null)
            {
                Log("HEX-файл не загружен!");
                return false;
            }
            byte response;
            // F100 erases from the sector of the file's start address to the sector of its highest
            // address; F407 erases from sector 0 up to the index that the file object reports.
            if (stm32f100)
            {
                response = EraseSectors(map100.GetIndexOfSector(hexFile.GetStartAddress()), map100.GetIndexOfSector(hexFile.GetHighestAddress(FlashEnd)));
            }
            else
            {
                response = EraseSectors(0, hexFile.GetIndexOfHighestClearSector());
            }
            // Nothing is written unless the erase got ACK; EraseSectors has already logged the
            // answer.
            if (response != MyClass01.ACK)
            {
                return false;
            }

            int start;
            byte[] data;
            // The file becomes one contiguous byte array that begins at start.
            hexFile.HexToBin(out start, out data, FlashEnd);
            int blocks = hexFile.GetDataBlockCounter(BlockSize);
            // Example: 600 data bytes give three writes of 256, 256 and 88 bytes at start,
            // start+256 and start+512; the loop count comes from the file object, not from
            // data.Length.
            for (int i = 0; i < blocks; i++)
            {
                // The last block holds what is left.
                int size = Math.Min(BlockSize, data.Length - BlockSize * i);
                byte[] block = new byte[size];
                Array.Copy(data, BlockSize * i, block, 0, size);
                response = bootloader.WriteMemory(start + BlockSize * i, block, size);
                if (response != MyClass01.ACK)
                {
                    // Writing stops at the first block without ACK; blocks already written stay in
                    // flash.
                    LogAnswer("Запись блока по адресу 0x" + (start + BlockSize * i).ToString("X8"), response);
                    return false;
                }
            }
            Log("Записано байт: " + data.Length);
            return true;
        }
        //-----------------------------------------
        private void WriteHexFile(int startAddress, byte[] data, string fileName)
        {
            string[] lines;
            // binToHex builds the HEX lines and streams writes them to the file.
            binToHex.CreateIntelHexStringArray(startAddress, data, out lines);
            streams.WriteString(fileName, lines);
        }
        //-----------------------------------------
        public bool ReadToFile(string startAddress, string byteCount, string fileName)
        {
            int start;
            int count;
            if (!ParseHex(startAddress, out start))
            {
                return false;
            }
            // The count is decimal, not hex, and must be at least 1.
            if (!int.TryParse(byteCount, out count) || count < 1)
            {
                Log("Неверное число байт: " + byteCount);
                return false;
            }

            byte[] data = new byte[count];
            // Example: a count of 600 from 0x08000000 reads 256 bytes at 0x08000000, 256 at
            // 0x08000100 and 88 at 0x08000200.
            for (int offset = 0; offset < count; offset += BlockSize)
            {
                int size = Math.Min(BlockSize, count - offset);
                byte[] block;
                byte response = bootloader.ReadMemory(start + offset, size, out block);
                if (response != MyClass01.ACK)
                {
                    Log("Чтение по адресу 0x" + (start + offset).ToString("X8") + ": " + Answer(response) + ", файл не сохранён");
                    return false;
                }
                Array.Copy(block, 0, data, offset, size);
            }

            // The format follows the file extension, checked without regard to case, not the
            // filter chosen in the dialog; any name not ending in .hex is saved as raw binary.
            if (fileName.EndsWith(".hex", StringComparison.OrdinalIgnoreCase))
            {
                WriteHexFile(start, data, fileName);
            }
            else
            {
                streams.WriteBinData(fileName, data);
            }
            Log("Прочитано байт: " + count + ", сохранено в " + fileName);
            return true;
        }
        //-----------------------------------------
        public bool BinToHexFile(string binFileName, string startAddress, string hexFileName)
        {
            int start;
            if (!ParseHex(startAddress, out start))
            {
                return false;
            }
            // The binary file's bytes are given the address typed in the read-start box.
            WriteHexFile(start, streams.ReadBinData(binFileName), hexFileName);
            Log("Файл " + hexFileName + " записан");
            return true;
        }
        //-----------------------------------------
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // The timeout box limits the value to 1..60000 ms, so the cast to int is exact.
            OpenPort(comboBoxPort.Text, int.Parse(comboBoxBaud.Text), (int)numericUpDownTimeout.Value);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            ClosePort();
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            Connect();
        }

        private void comboBoxChip_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is the STM32F100 entry, so any other selection means F407.
            SelectChip(comboBoxChip.SelectedIndex == 1);
        }

        private void buttonInfo_Click(object sender, EventArgs e)
        {
            ChipInfo();
        }

        private void buttonEraseAll_Click(object sender, EventArgs e)
        {
            EraseAll();
        }

        private void buttonEraseRange_Click(object sender, EventArgs e)
        {
            EraseRange(textBoxEraseStart.Text, textBoxEraseEnd.Text);
        }

        private void buttonGo_Click(object sender, EventArgs e)
        {
            Go(textBoxGo.Text);
        }

        private void buttonReadoutProtect_Click(object sender, EventArgs e)
        {
            ReadoutProtect();
        }

        private void buttonReadoutUnprotect_Click(object sender, EventArgs e)
        {
            ReadoutUnprotect();
        }

        private void buttonWriteProtect_Click(object sender, EventArgs e)
        {
            // The box holds whole numbers 1..128, so the cast loses nothing.
            WriteProtect((int)numericUpDownSectors.Value);
        }

        private void buttonWriteUnprotect_Click(object sender, EventArgs e)
        {
            WriteUnprotect();
        }

        private void buttonLoadHex_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Intel HEX (*.hex)|*.hex|Все файлы (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                LoadHex(dialog.FileName);
            }
        }

        private void buttonProgram_Click(object sender, EventArgs e)
        {
            ProgramFlash();
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Двоичный файл (*.bin)|*.bin|Intel HEX (*.hex)|*.hex";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ReadToFile(textBoxReadStart.Text, textBoxReadCount.Text, dialog.FileName);
            }
        }

        private void buttonBinToHex_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Двоичный файл (*.bin)|*.bin|Все файлы (*.*)|*.*";
            // Cancelling the first dialog ends the conversion before the save dialog opens.
            if (open.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "Intel HEX (*.hex)|*.hex";
            if (save.ShowDialog() == DialogResult.OK)
            {
                // The start address of the HEX file is taken from the read-start box; the
                // bin-to-hex button has no address field of its own.
                BinToHexFile(open.FileName, textBoxReadStart.Text, save.FileName);
            }
        }
    }
}
