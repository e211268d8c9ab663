/*
 * Drives a byte-level bootloader protocol over a serial port. Each command goes out as a command
 * byte followed by its bitwise complement (0x11 then 0xEE), and the device answers with a single
 * ACK (0x79) or NACK (0x1F) byte. Multi-step commands send their address, length or sector list
 * only after the previous step was acknowledged, all through RequestWaitAck. SerialInit must run
 * first to set the framing and open the port. Every write, read and timeout is reported by raising
 * MyEvent with a numbered, timestamped text line, so a handler must be attached before any call.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace WindowsForms06
{
    class MyClass01
    {
        /// <summary>
        /// Raised with the log text as the sender and null event args; it is invoked directly,
        /// without a null check.
        /// </summary>
        public event EventHandler MyEvent;
        private SerialPort _serialPort = new SerialPort();
        private bool portAvailable = false;
        /// <summary>
        /// Running sequence number printed as at least three digits in each log line; it is bumped
        /// after every logged write, read, timeout or port error.
        /// </summary>
        private int iStr = 0;

        public const byte ACK = 0x79;
        public const byte NACK = 0x1F;

        /// <summary>
        /// Fixes the framing at 8 data bits, even parity and one stop bit; Timeout is in
        /// milliseconds and bounds every later Read. If Open throws for any reason, only the
        /// failure line is logged and the port stays closed.
        /// </summary>
        public void SerialInit(string portName, int baudRate, int Timeout)
        {
            _serialPort.PortName = portName;
            _serialPort.BaudRate = baudRate;
            _serialPort.Parity = Parity.Even;
            _serialPort.DataBits = 8;
            _serialPort.StopBits = StopBits.One;
            _serialPort.ReadTimeout = Timeout;

            try
            {
                _serialPort.Open();
                if (_serialPort.IsOpen)
                {
                    MyEvent(GetTime() + "Порт " + _serialPort.PortName + " открыт!", null);
                }
                portAvailable = true;
            }
            catch
            {
                MyEvent(GetTime() + "Порт " + _serialPort.PortName + " не доступен!", null);       
            }
        }

        public void SerialDeInit()
        {
            _serialPort.Close();
        }

        public void SetReadTimeout(int Timeout)
        {
            _serialPort.ReadTimeout = Timeout;
        }

        /// <summary>
        /// Sends the single byte 0x7F, which has no complement byte, and returns the one-byte
        /// reply. If the read times out or the port is closed, it returns 0, because baReceive
        /// starts zeroed.
        /// </summary>
        public byte BootloaderInit()
        {
            byte[] baRequest = new byte[1] { 0x7F };
            byte[] baReceive = new byte[1];

            if (_serialPort.IsOpen)
            {
                // Drops bytes left over from earlier exchanges, so the first byte read is the
                // reply to this request.
                _serialPort.DiscardInBuffer();
                _serialPort.Write(baRequest, 0, baRequest.Length);
                
                MyEvent(iStr.ToString("D3") + " W: " + GetTime() + " " + MessageToString(baRequest), null);
                iStr += 1;

                int numbOfReceivedBytes = 0;
                int ReadBytes = 1;
                try
                {
                    // SerialPort.Read may return fewer bytes than asked for, so the loop keeps
                    // reading at the next offset until the count is reached. If no byte arrives
                    // within ReadTimeout, Read throws TimeoutException.
                    while (numbOfReceivedBytes < ReadBytes)
                    {
                        numbOfReceivedBytes += _serialPort.Read(baReceive, numbOfReceivedBytes, ReadBytes - numbOfReceivedBytes);
                    }
                    if (numbOfReceivedBytes > 0)
                    {
                        MyEvent(iStr.ToString("D3") + " R: " + GetTime() + " " + MessageToString(baReceive), null);
                        iStr += 1;
                    }
                }
                catch (System.TimeoutException ex)
                {
                    MyEvent(iStr.ToString("D3") + " R: " + GetTime() + " " + ex.Message, null);
                    iStr += 1;
                }
            }
            else
            {
                MyEvent(iStr.ToString("D3") + "Порт " + _serialPort.PortName + " не доступен!", null);
                iStr += 1;
            }
            return baReceive[0];
        }

        /// <summary>
        /// Requests iBytes bytes from iStartAddr. The length is sent as N-1 in one byte, so iBytes
        /// must be 1..256. For example, 256 is sent as FF 00. On any failed step, bData is returned
        /// zero-filled.
        /// </summary>
        public byte ReadMemory(int iStartAddr, int iBytes, out byte[] bData)
        {
            // The second byte is the complement of the first (0x11 ^ 0xFF = 0xEE); every command
            // in this class uses this pairing except BootloaderInit.
            byte[] baRequest = new byte[2] { 0x11, 0xEE };
            byte bResponse = 0;
            byte[] CtrlData = new byte[5];
            byte[] NumOfBytes = new byte[2];
            byte[] Data = new byte[iBytes];

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {           
                // The start address goes out as four big-endian bytes followed by their XOR.
                IntToByteMsbAddXor(iStartAddr, ref CtrlData);
                bResponse = RequestWaitAck(CtrlData);

                if (bResponse == ACK)
                {
                    NumOfBytes[0] = (byte)(iBytes - 1);
                    NumOfBytes[1] = (byte)((iBytes - 1)^0xFF);
                    bResponse = RequestWaitAck(NumOfBytes);
                    
                    if (bResponse == ACK)
                    {
                        // Data is only read once all three steps were acknowledged. On a timeout,
                        // Data keeps the bytes already received and zeros after them.
                        ReadBytes(ref Data, iBytes);
                    }
                }
            }
            bData = Data;
            return bResponse;
        }

        /// <summary>
        /// Writes iValue big-endian into bArr[0..3] and their XOR into bArr[4]; bArr must hold at
        /// least five bytes. For example, 0x08000000 gives 08 00 00 00 08.
        /// </summary>
        private void IntToByteMsbAddXor(int iValue, ref byte[] bArr)
        {
            bArr[0] = (byte)((iValue >> 24) & 0xFF);
            bArr[1] = (byte)((iValue >> 16) & 0xFF);
            bArr[2] = (byte)((iValue >> 8) & 0xFF);
            bArr[3] = (byte)((iValue >> 0) & 0xFF);
            bArr[4] = (byte)(bArr[0]^bArr[1]^bArr[2]^bArr[3]);
        }

        /// <summary>
        /// Little-endian counterpart without a checksum; bArr must hold at least four bytes.
        /// </summary>
        private void IntToByteLsb(int iValue, ref byte[] bArr)
        {
            bArr[0] = (byte)((iValue >> 0) & 0xFF);
            bArr[1] = (byte)((iValue >> 8) & 0xFF);
            bArr[2] = (byte)((iValue >> 16) & 0xFF);
            bArr[3] = (byte)((iValue >> 24) & 0xFF);
        }

        /// <summary>
        /// Shared send-and-wait step for every command. It clears the input buffer, writes the
        /// whole Request, logs it, then waits for exactly one byte and returns it. On a timeout or
        /// a closed port it returns 0, which is neither ACK nor NACK, so callers that test for ACK
        /// treat it as a failure.
        /// </summary>
        private byte RequestWaitAck(byte[] Request)
        {
            int iReceiveBytes = 1;
            byte[] ReceiveBytes = new byte[iReceiveBytes];
            if (_serialPort.IsOpen)
            {
                _serialPort.DiscardInBuffer();
                _serialPort.Write(Request, 0, Request.Length);
                MyEvent(iStr.ToString("D3") + " W: " + GetTime() + " " + MessageToString(Request), null);
                iStr += 1;

                int numbOfReceivedBytes = 0;
                int ReadBytes = iReceiveBytes;
                try
                {
                    while (numbOfReceivedBytes < ReadBytes)
                    {
                        numbOfReceivedBytes += _serialPort.Read(ReceiveBytes, numbOfReceivedBytes, ReadBytes - numbOfReceivedBytes);
                    }
                    if (numbOfReceivedBytes > 0)
                    {
                        MyEvent(iStr.ToString("D3") + " R: " + GetTime() + " " + MessageToString(ReceiveBytes), null);
                    iStr += 1;
                    }
                }
                catch (System.TimeoutException ex)
                {
                    MyEvent(iStr.ToString("D3") + " R: " + GetTime() + " " + ex.Message, null);
                    iStr += 1;
                }
            }
            else
            {
                MyEvent(iStr.ToString("D3") + "Порт " + _serialPort.PortName + " не доступен!", null);
                iStr += 1;
            }
            return ReceiveBytes[0];
        }

        /// <summary>
        /// Fills Response from index 0 until ReadBytes bytes have arrived; Response must be at
        /// least that long. The log line prints the whole array, and if a timeout cuts the read
        /// short, the missing bytes keep their old values.
        /// </summary>
        public void ReadBytes(ref byte[] Response, int ReadBytes)
        {
            if (_serialPort.IsOpen)
            {
                int numbOfReceivedBytes = 0;
                try
                {
                    while (numbOfReceivedBytes < ReadBytes)
                    {
                        numbOfReceivedBytes += _serialPort.Read(Response, numbOfReceivedBytes, ReadBytes - numbOfReceivedBytes);
                    }
                    if (numbOfReceivedBytes > 0)
                    {
                        MyEvent(iStr.ToString("D3") + " R: " + GetTime() + " " + MessageToString(Response), null);
                        iStr += 1;
                    }
                }
                catch (System.TimeoutException ex)
                {
                    MyEvent(iStr.ToString("D3") + " R: " + GetTime() + " " + ex.Message, null);
                    iStr += 1;
                }
            }
            else
            {
                MyEvent(iStr.ToString("D3") + "Порт " + _serialPort.PortName + " не доступен!", null);
                iStr += 1;
            }
        }

        /// <summary>
        /// After the command is acknowledged, sends the fixed two-byte control sequence FF 00 and
        /// returns the device's answer to it.
        /// </summary>
        public byte EraseMemoryGlobal()
        {
            byte[] baRequest = new byte[2]{0x43,0xBC};
            byte bResponse = 0;
            byte[] baControl = new byte[2] { 0xFF, 0x00 };
      

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                bResponse = RequestWaitAck(baControl);
            }

            return bResponse;
        }

        public byte EraseMemory(int StartSector, int StopSector)
        {
            byte[] baRequest = new byte[2]{0x43,0xBC};
            byte bResponse = 0;
            // StopSector must not be below StartSector, and the count must be 1..256, because
            // count-1 is sent in one byte; sector numbers are cut to their low byte. For example,
            // sectors 3..5 give 02 03 04 05 00, since 02^03^04^05 = 00.
            int iSectorNumber = StopSector - StartSector + 1;
            byte[] baControl = new byte[1 + iSectorNumber + 1];
            byte Xorbyte = 0;
  

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                baControl[0] = (byte)((iSectorNumber - 1)&0xFF);
                for (int i = 0; i < iSectorNumber; i++)
                {
                    baControl[1 + i] = (byte)((StartSector + i) & 0xFF);
                }
                // The checksum covers the count byte as well as the sector bytes, and it fills the
                // last slot.
                for (int i = 0; i < baControl.Length - 1; i++)
                {
                    Xorbyte ^= baControl[i];
                }
                baControl[baControl.Length - 1] = Xorbyte;
                bResponse = RequestWaitAck(baControl);
            }

            return bResponse;
        }

        /// <summary>
        /// Same exchange as EraseMemoryGlobal, but with the two-byte-count command pair and the
        /// fixed control bytes FF FF 00.
        /// </summary>
        public byte ExtendedEraseMemoryGlobal()
        {
            byte[] baRequest = new byte[2]{0x44,0xBB};
            byte bResponse = 0;
            byte[] baControl = new byte[3] { 0xFF, 0xFF, 0x00 };
      

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                bResponse = RequestWaitAck(baControl);
            }

            return bResponse;
        }

        /// <summary>
        /// The two-byte form of EraseMemory: the count-1 and each sector number go out big-endian.
        /// For example, sectors 1..2 give 00 01 00 01 00 02 02.
        /// </summary>
        public byte ExtendedEraseMemory(int StartSector, int StopSector)
        {
            byte[] baRequest = new byte[2]{0x44,0xBB};
            byte bResponse = 0;
            // Here the count only has to fit in 16 bits, since count-1 is sent as two big-endian
            // bytes.
            int iSectorNumber = StopSector - StartSector + 1;
            byte[] baControl = new byte[2 + iSectorNumber*2 + 1];
            byte Xorbyte = 0;

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                baControl[0] = (byte)(((iSectorNumber - 1) >> 8)&0xFF);
                baControl[1] = (byte)((iSectorNumber - 1)&0xFF);
                for (int i = 0; i < iSectorNumber; i++)
                {
                    baControl[2 + 2*i] = (byte)(((StartSector + i) >> 8) & 0xFF);
                    baControl[2 + 2*i + 1] = (byte)((StartSector + i) & 0xFF);
                }
                for (int i = 0; i < baControl.Length - 1; i++)
                {
                    Xorbyte ^= baControl[i];
                }
                baControl[baControl.Length - 1] = Xorbyte;
                bResponse = RequestWaitAck(baControl);
            }

            return bResponse;
        }

        /// <summary>
        /// Writes one byte: the length field is N-1 = 0, then the value, then the XOR, so 0xAB
        /// gives 00 AB AB. The device's reply is not returned to the caller.
        /// </summary>
        public void WriteMemory(int Addr, byte bValue)
        {
            byte[] baRequest = new byte[2] { 0x31, 0xCE };
            byte bResponse = 0;
            byte[] Addr_Xor = new byte[5];
            int Size = 1;
            byte[] Data_Xor = new byte[1 + Size + 1];
            byte bXor = 0;

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                IntToByteMsbAddXor(Addr, ref Addr_Xor);
                bResponse = RequestWaitAck(Addr_Xor);

                if (bResponse == ACK)
                {
                    Data_Xor[0] = (byte)((Size - 1));
                    Data_Xor[1] =  bValue;

                    for (int i = 0; i < Data_Xor.Length - 1; i++)
                    {
                        bXor ^= Data_Xor[i];
                    }
                    Data_Xor[Data_Xor.Length - 1] = bXor;
                    bResponse = RequestWaitAck(Data_Xor);
                }
            }
        }

        /// <summary>
        /// Sends the value low byte first, after a length field of 1. For example, 0x1234 gives 01
        /// 12 34 27? No: it gives 01 34 12 27, since 01^34^12 = 27. The reply is not returned.
        /// </summary>
        public void WriteMemory(int Addr, ushort usValue)
        {
            byte[] baRequest = new byte[2] { 0x31, 0xCE };
            byte bResponse = 0;
            byte[] Addr_Xor = new byte[5];
            int Size = 2;
            byte[] Data_Xor = new byte[1 + Size + 1];
            byte bXor = 0;

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                IntToByteMsbAddXor(Addr, ref Addr_Xor);
                bResponse = RequestWaitAck(Addr_Xor);

                if (bResponse == ACK)
                {
                    Data_Xor[0] = (byte)((Size - 1));
                    Data_Xor[1] = (byte)(usValue&0xFF);
                    Data_Xor[2] = (byte)(usValue>>8);

                    for (int i = 0; i < Data_Xor.Length - 1; i++)
                    {
                        bXor ^= Data_Xor[i];
                    }
                    Data_Xor[Data_Xor.Length - 1] = bXor;
                    bResponse = RequestWaitAck(Data_Xor);
                }
            }
        }

        /// <summary>
        /// Sends the first Size bytes of Data, so Size must be 1..256 and Data at least that long.
        /// The return value is the reply to the data block, or NACK if the address was refused or
        /// timed out; if the command itself was refused, the raw reply, possibly 0, is returned.
        /// </summary>
        public byte WriteMemory(int Addr, byte[] Data, int Size)
        {
            byte[] baRequest = new byte[2] { 0x31, 0xCE };
            byte[] Addr_Xor = new byte[5];
            byte[] Data_Xor = new byte[1 + Size + 1];
            byte bXor = 0;
            byte bAck = NACK;
            

            bAck = RequestWaitAck(baRequest);
            if (bAck == ACK)
            {
                IntToByteMsbAddXor(Addr, ref Addr_Xor);
                bAck = RequestWaitAck(Addr_Xor);

                if (bAck == ACK)
                {
                    Data_Xor[0] = (byte)((Size - 1));
                    for (int i = 0; i < Size; i++ )
                    {
                        Data_Xor[1 + i] = Data[i];
                    }
 
                    for (int i = 0; i < Data_Xor.Length - 1; i++)
                    {
                        bXor ^= Data_Xor[i];
                    }
                    Data_Xor[Data_Xor.Length - 1] = bXor;
                    bAck = RequestWaitAck(Data_Xor);
                }
                else
                {
                    bAck = NACK;
                }
            }
            return bAck;
        }

        /// <summary>
        /// Returns ACK only when both the command and the address were acknowledged. An address
        /// failure, including a timeout, is turned into NACK, while a failure on the first step
        /// returns the raw byte.
        /// </summary>
        public byte GoCommand(int Addr)
        {
            byte bResponse = NACK;
            byte[] baRequest = new byte[2] { 0x21, 0xDE };
            byte[] Addr_Xor = new byte[5];

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                IntToByteMsbAddXor(Addr, ref Addr_Xor);
                bResponse = RequestWaitAck(Addr_Xor);
                if (bResponse != ACK)
                {
                    bResponse = NACK;
                }
            }
            return bResponse;
        }

        /// <summary>
        /// After the ACK, reads three data bytes and a trailing byte. The ref outputs are set only
        /// when that trailing byte is ACK and otherwise stay as passed in. The return value
        /// reflects only the first acknowledgement.
        /// </summary>
        public byte GetVersionAndReadProtectionStatus(ref byte Version, ref byte Opt1, ref byte Opt2)
        {
            byte bResponse = NACK;
            byte[] baRequest = new byte[2] { 0x01, 0xFE };
            byte[] baReceive = new byte[4];

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                ReadBytes(ref baReceive, 4);
                if (baReceive[3] == ACK)
                {
                    Version = baReceive[0];
                    Opt1 = baReceive[1];
                    Opt2 = baReceive[2];
                }
            }
            
            return bResponse;
        }


        /// <summary>
        /// Expects a reply of 01, two big-endian ID bytes and a trailing ACK; for example, 01 12 34
        /// 79 gives Pid 0x1234. Pid is 0 whenever the command fails or the reply shape does not
        /// match.
        /// </summary>
        public byte GetID(out ushort Pid)
        {
            byte bResponse = NACK;
            byte[] baRequest = new byte[2] { 0x02, 0xFD };
            byte[] baReceive = new byte[4];
            ushort usPid = 0;

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                ReadBytes(ref baReceive, 4);
                if ((baReceive[0] == 1)&&(baReceive[3] == ACK))
                {
                    usPid = (ushort)((baReceive[1] << 8) + baReceive[2]);
                }
            }
            Pid = usPid;

            return bResponse;
        }

        /// <summary>
        /// After the command is acknowledged, waits for one further reply byte.
        /// </summary>
        public byte ReadoutUnprotect()
        {
            byte bResponse = NACK;
            byte[] baRequest = new byte[2] { 0x92, 0x6D };
            byte[] baReceive = new byte[1];

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                ReadBytes(ref baReceive, 1);
                if (baReceive[0] == ACK)
                {
                    bResponse = ACK;
                }
            }

            return bResponse;
        }

        public byte ReadoutProtect()
        {
            byte bResponse = NACK;
            byte[] baRequest = new byte[2] { 0x82, 0x7D };
            byte[] baReceive = new byte[1];

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                ReadBytes(ref baReceive, 1);
                if (baReceive[0] == ACK)
                {
                    bResponse = ACK;
                }
            }

            return bResponse;
        }

        /// <summary>
        /// The sector list is always 0 to iNumbOfSectors-1, with the count sent as N-1 in one byte.
        /// For example, 3 gives 02 00 01 02 01, since 02^00^01^02 = 01.
        /// </summary>
        public byte WriteProtect(int iNumbOfSectors)
        {
            byte[] baRequest = new byte[2] { 0x63, 0x9C };
            byte bResponse = 0;
            byte[] Request_Xor = new byte[1 + iNumbOfSectors + 1];
            byte bXor = 0;

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {

                Request_Xor[0] = (byte)((iNumbOfSectors - 1)&0xFF);
                for (int i = 0; i < iNumbOfSectors; i++)
                {
                    Request_Xor[1 + i] = (byte)(i & 0xFF);
                }

                for (int i = 0; i < Request_Xor.Length - 1; i++)
                {
                    bXor ^= Request_Xor[i];
                }
                Request_Xor[Request_Xor.Length - 1] = bXor;
                bResponse = RequestWaitAck(Request_Xor);
            }
            return bResponse;
        }

        /// <summary>
        /// Same two-reply exchange as ReadoutUnprotect, using its own command pair.
        /// </summary>
        public byte WriteUnprotect()
        {
            byte bResponse = NACK;
            byte[] baRequest = new byte[2] { 0x73, 0x8C };
            byte[] baReceive = new byte[1];

            bResponse = RequestWaitAck(baRequest);
            if (bResponse == ACK)
            {
                ReadBytes(ref baReceive, 1);
                if (baReceive[0] == ACK)
                {
                    bResponse = ACK;
                }
            }

            return bResponse;
        }


        /// <summary>
        /// Local time as "[HH:mm:ss.fff] " with zero padding and a trailing space, so log text can
        /// follow directly.
        /// </summary>
        public string GetTime()
        {
            DateTime dtPCTime = DateTime.Now;
            string szTime = "[" + dtPCTime.Hour.ToString("D2") + ":";
            szTime += dtPCTime.Minute.ToString("D2") + ":";
            szTime += dtPCTime.Second.ToString("D2") + "." ;
            szTime += dtPCTime.Millisecond.ToString("D3") + "] ";
            return szTime;
        }
        /// <summary>
        /// Upper-case hex for each byte, each followed by a space; {0x11, 0xEE} gives "11 EE ". An
        /// empty array gives an empty string.
        /// </summary>
        public string MessageToString(byte[] Message)
        {
            string Str = "";
            for (int i = 0; i < Message.Length; i++)
            {
                Str += Message[i].ToString("X2") + " ";
            }
            return Str;
        }
    }
}
