/*
 * Loads an Intel HEX file as text lines and checks each record. From the kept lines it derives a
 * load address, the highest used address, a byte count, a packed binary image and which flash
 * sector starts hold data. Each method re-parses lines by position: byte count at characters 1–2,
 * load offset at 3–6, record type at 7–8, then data up to the two checksum characters. StrCtr is
 * set only by ReadIntelHexString and bounds CheckSectors. DataByteCounter is set by
 * GetDataByteCounter, which HexToBin calls, and is read by GetDataBlockCounter.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace WindowsForms06
{
    class MyClass02
    {
        /// <summary>
        /// One file line per element; both read methods empty it and then grow it by one element
        /// per line.
        /// </summary>
        public string[] DataArray = new string[] { };

        /// <summary>
        /// One flag per entry of SectStartAddr, set to 1 by CheckSectors; no method here clears a
        /// flag, so flags carry over between calls.
        /// </summary>
        private byte[] ArClearBits = new byte[12];

//These are sector start addresses of flash memory STM32F40XX.
        private int[] SectStartAddr = new int[] {0x08000000,  /* Base @ of Sector 0, 16 Kbytes  */
                                                 0x08004000,  /* Base @ of Sector 1, 16 Kbytes  */
                                                 0x08008000,  /* Base @ of Sector 2, 16 Kbytes  */
                                                 0x0800C000,  /* Base @ of Sector 3, 16 Kbytes  */
                                                 0x08010000,  /* Base @ of Sector 4, 64 Kbytes  */
                                                 0x08020000,  /* Base @ of Sector 5, 128 Kbytes */
                                                 0x08040000,  /* Base @ of Sector 6, 128 Kbytes */
                                                 0x08060000,  /* Base @ of Sector 7, 128 Kbytes */
                                                 0x08080000,  /* Base @ of Sector 8, 128 Kbytes */
                                                 0x080A0000,  /* Base @ of Sector 9, 128 Kbytes */
                                                 0x080C0000,  /* Base @ of Sector 10, 128 Kbytes */
                                                 0x080E0000 };/* Base @ of Sector 11, 128 Kbytes */


        /// <summary>
        /// Each counts accepted records of one type (04, 02, 00, 05, 01 in this order) as
        /// CheckString passes them; nothing here resets them.
        /// </summary>
        public int CtrExtAddrStr;
        public int CtrSegmAddrStr;
        public int CtrDataStr;
        public int CtrStartLinearAddrStr;
        public int CtrEofStr;

        private int DataByteCounter;
        private int DataBlockCounter;
        private int ExtAddr;
        /// <summary>
        /// Lines accepted by the last fully successful ReadIntelHexString.
        /// </summary>
        private int StrCtr;
        //---------------------------------------------------
        public byte ReadIntelHexString(string FileName)
        {
            StreamReader sr = new StreamReader(FileName, System.Text.Encoding.Default);
            string temp;
            int i = 0;
            // Returns 1 when every line passes CheckString and 0 at the first line that fails.
            byte res = 0x01;

            Array.Resize(ref DataArray, 0);

            while ((temp = sr.ReadLine()) != null)
            {
                if (CheckString(temp))
                {
                    Array.Resize(ref DataArray, DataArray.Length + 1);
                    DataArray[i] = temp;
                    i++;
                }
                else
                {
                    // CheckString shows its own box for most failures, and this one adds the
                    // failing line. DataArray keeps the lines accepted before it, and StrCtr keeps
                    // its old value because the return skips its update.
                    MessageBox.Show("Строка:\n " + temp + '\n' + "Не соответствует формату Intel HEX!", "blstm32f407.exe");
                    res = 0x00;
                    sr.Close();
                    return res;
                }
            }
            //------------------------
            StrCtr = i;
            sr.Close();
            //------------------------
            return res;
        }
        //---------------------------------------------------
        public int GetStartAddress()
        {
            int result = 0;
            string temp = "";
            string temp2 = "";

            // Needs more than three lines, and the first must be exactly 15 characters, the length
            // of an 04 record with two data bytes, such as ":020000040800F2".
            if (DataArray.Length > 3)
            {                
                temp = DataArray[0];
                if (temp.Length == 15)
                {
                    if (temp.Substring(7, 2) == "04") /* 2 bytes of Extended Linear Address Record = upper 16 bits address */
                    { 
                        // The 04 record's data holds the upper address half as four hex digits. If
                        // the second line is a data record, its offset is appended, so "0800" and
                        // "C000" parse to 0x0800C000; otherwise only "0800" parses, to 0x0800.
                        temp2 = temp.Substring(9, 4);
                        temp = DataArray[1];
                        if (temp.Substring(7, 2) == "00") /* Data Record */
                        {
                            temp2 += temp.Substring(3, 4);
                        }
                    }
                }
 
            }
            result = Convert.ToInt32(temp2, 16);
            return result;
        }
        //---------------------------------------------------
        public int GetHighestAddress(int UpperLimit)
        {
            string tempStr = "";
            string tempStr2 = "";
            string tempStr3 = "";

            int addrExtLocal = 0;
            int tempInt = 0;
            int tempInt2 = 0;

            if (DataArray.Length != 0)
            {
                // Each data record below the limit overwrites the result, so it comes from the
                // last such record in file order, not the largest address. With no such record the
                // result is 0.
                foreach (string temp in DataArray)
                {
                    if (temp.Substring(7, 2) == "04") /* Extended Linear Address Record */
                    {
                        tempStr = temp.Substring(9, 4);
                        // Appending four zeros shifts the upper half left by 16 bits: "0800" gives
                        // 0x08000000.
                        addrExtLocal = Convert.ToInt32(tempStr + "0000", 16);
                    }
                    if ((addrExtLocal < UpperLimit) && (temp.Substring(7, 2) == "00")) /* Data Record */
                    {
                        tempStr2 = temp.Substring(3, 4);
                        tempInt = Convert.ToInt32(tempStr2, 16);

                        tempStr3 = temp.Substring(1, 2); /* counter of bytes of data block */
                        tempInt2 = Convert.ToInt32(tempStr3, 16);

                        tempInt = addrExtLocal + tempInt;
                        // Address of the record's last byte: offset 0x1FF0 with 0x10 bytes under
                        // 0x08000000 gives 0x08001FFF.
                        tempInt += tempInt2 - 1;
                    }
                }
            }
            return tempInt;
        }
        //---------------------------------------------------
        public int GetDataByteCounter(int UpperLimit)
        {
            int CounterOfBytes = 0;

            if (DataArray.Length != 0)
            {
                string temp;
                string tempStr;

                foreach (string item in DataArray)
                {
                    temp = item;
                    if (temp.Substring(7, 2) == "04")
                    {
                        tempStr = temp.Substring(9, 4);
                        ExtAddr = Convert.ToInt32(tempStr + "0000", 16);
                    }
                    // Whole records are counted or skipped by their extended address alone.
                    // Records before the first 04 record use whatever ExtAddr held, which is 0 on
                    // a new object.
                    if ((ExtAddr < UpperLimit) && (temp.Substring(7, 2) == "00"))
                    {
                        CounterOfBytes += Convert.ToInt32(temp.Substring(1, 2), 16);
                    }
                }
            }
            //-------------------------------------
            DataByteCounter = CounterOfBytes;
            return CounterOfBytes;
        }
        //---------------------------------------------------
        public void HexToBin(out int StartAddr, out byte[] bData, int UpperLimit)
        {
            StartAddr = GetStartAddress();
            // Sizes the image with the same extended-address filter used below, and leaves ExtAddr
            // at the file's last 04 value.
            int ByteCounter = GetDataByteCounter(UpperLimit);
            byte[] BinData = new byte[ByteCounter];
            //------------------------------------------
            string tempStr = "";
            string tempStr2;
            int tempInt = 0;
            string temp;
            int addrbufcounter = 0;
            //------------------------
            if (DataArray.Length != 0)
            {
                foreach (string item in DataArray)
                {
                    temp = item;
                    if (temp.Substring(7, 2) == "04")   /* Extended Linear Address Record */
                    {
                        tempStr = temp.Substring(9, 4);
                        ExtAddr = Convert.ToInt32(tempStr + "0000", 16);
                    }
                    if ((ExtAddr < UpperLimit) && (temp.Substring(7, 2) == "00")) /* Data Record */
                    {
                        tempStr2 = temp.Substring(3, 4);
                        // Joins the four upper digits with the four offset digits into a full
                        // address: "0800" + "C000" parse to 0x0800C000.
                        tempStr2 = tempStr + tempStr2;
                        tempInt = Convert.ToInt32(tempStr2, 16);
                        // This full-address check is tighter than the one that sized the array, so
                        // the bytes of a record skipped here leave zeros at the end of the image.
                        if (tempInt < UpperLimit)
                        {
                            /* read data block */
                            string str = temp.Substring(9, temp.Length - 11);
                            for (int i = 0; i < str.Length / 2; i++)
                            {
                                // Bytes are packed one after another in file order, and the record
                                // addresses do not place them, so gaps between records close up.
                                BinData[addrbufcounter++] = Convert.ToByte(str.Substring(i * 2, 2), 16);
                            }
                        }
                    }
                }
            }
            //------------------------
            bData = BinData;
        }
        //---------------------------------------------------
        public int GetDataBlockCounter(int BlockSize)
        {
            int counter = 0;
            // A last incomplete block counts too: 1000 bytes with BlockSize 256 give 4. A
            // BlockSize of 0 throws DivideByZeroException.
            counter = DataByteCounter / BlockSize;

            if ((DataByteCounter % BlockSize) != 0) /* last incomplete block */
            {
                counter++;
            }

            DataBlockCounter = counter;
            return counter;
        }
        //---------------------------------------------------
        public void GetDataFromStr(string Temp, ref int Addr, out byte[] Data)
        {
            string tempStr = "";
            string dataStr = "";

            /* buffer address */
            tempStr = Temp.Substring(3, 4);
            // Only the 16-bit load offset; the upper half comes from 04 records via GetAddrExt.
            // Addr is ref, so the caller's value is overwritten.
            Addr = Convert.ToInt32(tempStr, 16);

            /* read data block */
            // Same layout as in HexToBin: skip 9 characters and drop the last 2, which hold the
            // checksum.
            dataStr = Temp.Substring(9, Temp.Length - 11);

            /* buffer data block */
            byte[] Buffer = new byte[dataStr.Length / 2];
            for (int i = 0; i < Buffer.Length; i++)
            {
                Buffer[i] = Convert.ToByte(dataStr.Substring(i*2, 2), 16);
            }

            Data = Buffer;
        }
        //---------------------------------------------------
        //---------------------------------------------------
        public void Read(string FileName)
        {
            StreamReader sr = new StreamReader(FileName, System.Text.Encoding.Default);
            string temp;
            int i = 0;

            // Unlike ReadIntelHexString, this keeps every line unchecked and sets neither StrCtr
            // nor the record counters, so CheckSectors still uses the earlier checked count.
            Array.Resize(ref DataArray, 0);

            while ((temp = sr.ReadLine()) != null)
            {
                Array.Resize(ref DataArray, DataArray.Length + 1);
                DataArray[i] = temp;
                i++;
            }
            sr.Close();
        }
        //---------------------------------------------------
        //---------------------------------------------------
        public int GetStrCtr()
        {
            return StrCtr;
        }
        //---------------------------------------------------
        public string GetString(int IndexOfString)
        {
            return DataArray[IndexOfString];
        }
        //---------------------------------------------------
        public int GetAddrExt(string Temp)
        {
            // Shifts the 04 record's data up 16 bits by appending four zeros: "0801" gives
            // 0x08010000.
            int res = Convert.ToInt32((Temp.Substring(9, 4) + "0000"), 16); /* Extended Address */
            
            return res;
        }
        //---------------------------------------------------
        public int GetAddr(string Temp)
        {
            int res = Convert.ToInt32((Temp.Substring(3, 4)), 16);          /* Low Address */

            return res;
        }
        //---------------------------------------------------
        private byte[] CheckSectors()
        {
            int addrExtLocal = 0;
            int addrLow = 0;
            int sectBitCtr = 0;

            int iStrCtr = GetStrCtr();
            // Walks the first StrCtr lines and tracks the latest 04 value, so each data record
            // gets a full address; other record types are ignored.
            for (int i = 0; i < iStrCtr; i++)
            {
                string temp = GetString(i);
                byte x = Convert.ToByte(temp.Substring(7, 2), 16);
                switch (x)
                {
                    case 0x04:
                        addrExtLocal = GetAddrExt(temp);
                        break;
                    case 0x00:
                        addrLow = GetAddr(temp);
                        addrLow = addrExtLocal + addrLow;
                        // Sectors match strictly in order: a flag is set only when a data record
                        // starts exactly at the next expected sector start. With records at
                        // 0x08000000 and 0x08004000 but none at 0x08008000, flags 0 and 1 are set,
                        // and every later record is compared only with 0x08008000.
                        if ((sectBitCtr < SectStartAddr.Length) && (addrLow == SectStartAddr[sectBitCtr]))
                        {
                            ArClearBits[sectBitCtr] = 0x01;
                            sectBitCtr++;
                        }
                        break;
  
                }
            }
            return ArClearBits;
        }
        //---------------------------------------------------
        public int GetIndexOfHighestClearSector()
        {
            int result = 0;
            int temp = 0;

            ArClearBits = CheckSectors();
            for (int i = 0; i < ArClearBits.Length; i++)
            {
                // Summing the 0/1 flags counts the marked sectors, which always run unbroken from
                // sector 0 because CheckSectors sets them in order.
                temp += ArClearBits[i];
            }
            // Count minus one, so flags for sectors 0–4 give 4. No flags and sector 0 alone both
            // give 0.
            switch (temp)
            {
                case 0:
                    result = 0;
                    break;
                default:
                    result = temp - 1;
                    break;
            }
            return result;
        }
        //---------------------------------------------------
        public bool CheckString(string String)
        {
            string temp = String;
            int len = temp.Length;
            int countIndex = 0;

            // Lines shorter than 11 characters, the smallest record, fail without a message.
            if (len >= 11)
            {
                if (temp[0] != ':')
                {
                    MessageBox.Show("Строка не соответствует формату Intel HEX !\n Недопустимый символ начала строки !");
                    return false;
                }
                // Drops the colon, so len counts the hex characters after it and every index here
                // is one less than in the full line.
                len--;
                temp = temp.Substring(1, len);

                for (int i = 0; i < len; i++) /* check for invalid chars */
                {
                    // Only 0–9 and uppercase A–F pass; lowercase hex digits are rejected.
                    if ((temp[i] < '0') || (temp[i] > '9'))
                    {
                        if ((temp[i] < 'A') || (temp[i] > 'F'))
                        {
                            MessageBox.Show("Строка не соответствует формату Intel HEX !\n Недопустимый символ в строке !");
                            return false;
                        }
                    }
                }
                string bufStr;

                byte ByteCount;

                string TypeRecStr;
                uint TypeRec;

                byte CalcSum;
                string RecordSumStr;
                byte RecordSum;
                
                bufStr = temp[countIndex++].ToString() + temp[countIndex++].ToString();
                ByteCount = Convert.ToByte(bufStr, 16);
                // Count, address, type and checksum take 10 characters, and the rest is data at
                // two per byte. For ":020000040800F2" len is 14, so (14 − 10) / 2 = 2 matches 02.
                if (ByteCount != (len - 10) / 2)
                {
                    MessageBox.Show("Строка не соответствует формату Intel HEX !\n Неверное значение счетчика байт !");
                    return false;
                }

                // Characters 6–7 here are 7–8 of the full line, where the other methods read the
                // type.
                TypeRecStr = (temp[6].ToString()) + (temp[7].ToString());
                TypeRec = Convert.ToByte(TypeRecStr, 16);
                if ((TypeRec != 0x00) && (TypeRec != 0x01) && (TypeRec != 0x02) && (TypeRec != 0x04) && (TypeRec != 0x05))
                {
                        MessageBox.Show("Строка не соответствует формату Intel HEX !\n Недопустимый тип записи !"); 
                    return false;
                }
                CalcSum = 0x00;

                // Adds every byte but the last, which is the checksum; the byte sum wraps modulo
                // 256.
                for (int i = 0; i < (len/2)-1; i++)
                {
                    int IndexStr;
                    IndexStr = i * 2;
                    bufStr = (temp[IndexStr].ToString()) + (temp[IndexStr + 1].ToString());
                    CalcSum += Convert.ToByte(bufStr, 16);
                }
                // Two's complement of the sum. For ":020000040800F2" the bytes 02+00+00+04+08+00
                // sum to 0x0E; ~0x0E is 0xF1, and adding 1 gives 0xF2, the record's checksum.
                CalcSum = (byte)(0x01 + (byte)~CalcSum);
                RecordSumStr = (temp[len - 2].ToString()) + (temp[len - 1].ToString());
                RecordSum = Convert.ToByte(RecordSumStr, 16);
                // A checksum mismatch fails without a message.
                if (CalcSum != RecordSum)
                {
                    return false;
                }

                if (TypeRec == 0x04)
                {
                    CtrExtAddrStr++;
                }
                if (TypeRec == 0x02)
                {
                    CtrSegmAddrStr++;
                }
                if (TypeRec == 0x00)
                {
                    CtrDataStr++;
                }
                if (TypeRec == 0x05)
                {
                    CtrStartLinearAddrStr++;
                }
                if (TypeRec == 0x01)
                {
                    CtrEofStr++;
                }                
                 return true;
            }
            return false;
        }
        //---------------------------------------------------
        public string MessageToString(byte[] Message)
        {
            ushort len = (ushort)Message.Length;
            string res = "";
            for (int i = 0; i < len; i++)
            {
                // Two uppercase hex digits and a space per byte, trailing space included: {0x0A,
                // 0xFF} gives "0A FF ".
                res += (Message[i].ToString("X2") + " ");
            }
            return res;
        }
        //---------------------------------------------------
        public byte[] StringToByteArray(string String)
        {
            // Appends a carriage return, then keeps only the low eight bits of each character:
            // "AB" gives 0x41, 0x42, 0x0D.
            String += '\r';
            byte[] tmp = new byte[String.Length];
            int n;
            for (n=0; n< String.Length; n++)
            {
                tmp[n] = (byte)String[n];
            }
            return tmp;
        }
        //---------------------------------------------------
        public ushort[] SwapBytesInWord(ushort[] uData)
        {
            for (int i = 0; i < uData.Length; i++)
            {
                // Swaps the halves in place, so the caller's array changes and is also returned.
                // For 0x1234 the sum 0x12 + 0x123400 is cut to 16 bits, giving 0x3412.
                uData[i] = (ushort)((uData[i] >> 8) + (uData[i] << 8));
            }

            return uData;
        }
        //---------------------------------------------------




        }
}
