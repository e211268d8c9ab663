using System;
using System.Linq;
using System.Windows.Forms;

namespace WindowsForms06
{
	class BinToHex
	{
		private void CreateExtAddrString(int Addr, out string Str)
		{
			string sHeader = ":02000004";

			// Extract out the high 16-bits of the address and append it to sHeader
			string sAddr = (Addr>>16).ToString("X4");

			string sString = sHeader + sAddr;

			byte bSum = 0;
			// Sums the byte pairs after the leading colon; the header plus four address digits is
			// 13 characters, so six bytes are summed.
			for (int x=0; x<(sString.Length-1)/2; x++)
			{
				bSum += Convert.ToByte(sString.Substring(1+(x*2), 2), 16);
			}

			// Now find 2's complement
			bSum = (byte)(((byte)(~bSum)) + 1);
			string sChkSum = bSum.ToString("X2");

			sString = sString + sChkSum;
			Str = sString;
		}

		/// <summary>
		/// This function creates an Intel HEX string containing the data in "bData".
		/// </summary> 
		/// <returns>
		/// Str - containing Intel HEX data.
		/// </returns>
		private int CreateDataString(ushort Addr, byte[] bData, out string Str)
		{
			string sString = ":XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX"; // 43

			int iSuccess = 0;

			// Records hold 1 to 16 bytes; any other length returns 1 and the placeholder string.
			if (bData.Length > 0 && bData.Length < 17)
			{
				// Set the Data Length.
				int iDataLength = bData.Length;
				string sDataLength = iDataLength.ToString("X2");

				// Keep the Address.
				string sAddr = Addr.ToString("X4");

				// Data Type is data.
				string sDataType = "00";

				// Copy the Data into the string.
				String sDataString = "";
				for (int x=0; x<bData.Length; x++)
				{
					sDataString += bData[x].ToString("X2");
				}

				sString = ":" + sDataLength + sAddr + sDataType + sDataString;

				byte bSum = 0;
				for (int x=0; x<(sString.Length-1)/2; x++)
				{
					bSum += Convert.ToByte(sString.Substring(1+(x*2), 2), 16);
				}

				// Now find 2's complement
				bSum = (byte)(((byte)(~bSum)) + 1);
				string sChkSum = bSum.ToString("X2");
				sString += sChkSum;
			}
			else
			{
				Str = sString;
				iSuccess = 1;
			}

			Str = sString;
			return iSuccess;
		}

		/// <summary>
		/// This function creates an Intel HEX formatted string which can be appended to the 
		/// end of an Intel HEX file.
		/// </summary>
		/// <returns>
		/// Str - containing Intel HEX data.
		/// </returns>
		private void CreateEofString(out string Str)
		{
			string sString = ":00000001FF"; // 11
			Str = sString;
		}

		public void CreateIntelHexStringArray(int StartAddr, byte[] BinData, out string[] sArray)
		{
			// One extended-address record per 64 KB block that a record starts in: iSpan runs from
			// the start of the block of StartAddr to the first byte of the last 16-byte record.
			// 70000 bytes from 0x08000000 give 2, and so do 1024 bytes from 0x0800FE00; an empty
			// array gets one. This sizes the array together with the data lines and the EOF line.
			int iSpan = (StartAddr & 0xFFFF) + (Math.Max(BinData.Length - 1, 0) / 16) * 16 + 1;
			int iExtCnt = (iSpan / 65536);
			if ((iSpan % 65536) > 0)
			{
				iExtCnt++;
			}

			int iMaxBytesPerLine = 16;
			int iDataLineCnt = BinData.Length / iMaxBytesPerLine;
			if ((BinData.Length % iMaxBytesPerLine) != 0)
			{
				iDataLineCnt++;
			}

			int iByteCtr = 0;
			int CurAddr = StartAddr;
			// Data records carry the low 16 bits of the address, the 04 records the high ones.
			ushort DataAddr = (ushort)StartAddr;

			int iStr = 0;

			string[] str = new string[(iExtCnt + iDataLineCnt + 1)]; // 1 additional string for the EOF record

			CreateExtAddrString(CurAddr, out str[iStr++]);

			// Extract 16 byte arrays from the bin file and create Intel HEX formatted strings.
			byte[] data = new byte[iMaxBytesPerLine];
			if (((iDataLineCnt * iMaxBytesPerLine) - BinData.Length) == 0)	// Data Aligned with array.
			{
				for (int i=0; i<iDataLineCnt; i++)
				{
					// Fill in the data.
					for (int j=0; j<iMaxBytesPerLine; j++)
					{
						data[j] = BinData[j+iByteCtr];
					}
					CreateDataString(DataAddr, data, out str[iStr]);
					iStr++;
					// DataAddr is a ushort: past 0xFFFF it wraps below 16, so the next record starts
					// in the next 64 KB block and an extended-address record goes before it.
					DataAddr += 16;
					iByteCtr += iMaxBytesPerLine;

					// No extended-address record after the final block, otherwise the array would
					// overflow its precomputed size.
					if (DataAddr < iMaxBytesPerLine && iByteCtr != BinData.Length)
					{
						CurAddr += 65536;
						CreateExtAddrString(CurAddr, out str[iStr++]);
					}
				}
			}
			else		// Last Line NOT Aligned.
			{
				for (int i=0; i<iDataLineCnt; i++)
				{
					// Fill in the data.
					if (i < (iDataLineCnt-1))
					{
						for (int j=0; j<iMaxBytesPerLine; j++)
						{
							data[j] = BinData[j+iByteCtr];
						}
					}
					else
					{
						// The last partial line is shrunk to the leftover count, e.g. 20 bytes
						// leaves 4, so its record length field reads 04.
						Array.Resize(ref data, (BinData.Length - iByteCtr));
						for (int j=0; j<((BinData.Length - iByteCtr)); j++)
						{
							data[j] = BinData[j+iByteCtr];
						}
					}

					CreateDataString(DataAddr, data, out str[iStr]);
					iStr++;
					DataAddr += 16;
					iByteCtr += iMaxBytesPerLine;

					if (DataAddr < iMaxBytesPerLine && iByteCtr < BinData.Length)
					{
						CurAddr += 65536;
						MessageBox.Show("ByteCtr = " + iByteCtr.ToString("D")
										+ '\n'
										+ "iStr = " + iStr.ToString("D"));
						CreateExtAddrString(CurAddr, out str[iStr++]);
					}
				}
			}

			// Add the EOF string.
			CreateEofString(out str[iStr]);

			sArray = str;
			return;
		}
	}
}
