/*
 * Reads and writes whole files as text lines or raw bytes, using the system default encoding for
 * text. Each method opens, uses and closes its own stream, and both write methods replace any
 * existing file. The read methods log progress to the console.
 */
using System;
using System.Text;
using System.IO;

namespace WindowsForms06
{
    class Streams
    {
        public string[] ReadStrings(string FileName)
        {
            string temp;
            string[] tmp = new string[] { };
            int i = 0;

            // Errors are written to the console and thrown on to the caller.
            try
            {
                Console.WriteLine("File " + FileName + " opened!");
                using (StreamReader sr = new StreamReader(FileName, System.Text.Encoding.Default))
                {
                    while ((temp = sr.ReadLine()) != null)
                    {
                        // Grows the array by one per line, so an empty file gives an empty array.
                        Array.Resize(ref tmp, tmp.Length + 1);
                        tmp[i++] = temp;
                        Console.WriteLine("Read string " + i.ToString("D")); 
                    }
                    sr.Close();
                }
                Console.WriteLine("File " + FileName + " closed!");
                Console.WriteLine("NumberOfStrings = " + tmp.Length.ToString("D"));                 
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
            return tmp;
        }
        //------------------------------------------------
        public void WriteString(string FileName, string[] ArrayOfStrings)
        {
            // With append false, an existing file is truncated before writing.
            using (StreamWriter sw = new StreamWriter(FileName, false, System.Text.Encoding.Default))
            {
                for (int i = 0; i < ArrayOfStrings.Length; i++)
                {  
                    sw.WriteLine(ArrayOfStrings[i]);
                }
                sw.Close();
            }
        }
        //------------------------------------------------
        //------------------------------------------------
        public byte[] ReadBinData(string FileName)
        {
            byte[] tmp = new byte[] { };

            try
            {
                Console.WriteLine("File " + FileName + " opened!");
                using (FileStream sr = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                {
                    uint remaining = (uint)sr.Length;
                    // The buffer is sized to the whole file up front.
                    Array.Resize(ref tmp, tmp.Length + (int)remaining);
                    int read = 0;
                    while (remaining > 0)
                    {
                        // Read may return fewer bytes than asked, so the loop keeps reading at
                        // offset read until nothing remains. A return of 0 means the file ended
                        // early and stops the loop, leaving the unread tail as zeros.
                        int n = sr.Read(tmp, read, (int)remaining);
                        if (n == 0)
                            break;

                        read += n;
                        remaining -= (uint)n;
                    }
                    sr.Close();
                    Console.WriteLine("File " + FileName + " closed!");
                    Console.WriteLine("NumberOfBytes = " + tmp.Length.ToString("D")); 
                }
            }
            catch (Exception e)
            {
                // Written to the console and thrown on to the caller, which gets no array.
                Console.WriteLine(e.Message);
                throw;
            }
            return tmp;
        }

        //------------------------------------------------
        public void WriteBinData(string FileName, byte[] ArrayOfBytes)
        {
            // FileMode.Create makes the file or truncates an existing one, so the array becomes
            // its whole content.
            using (FileStream sw = new FileStream(FileName, FileMode.Create, FileAccess.Write))
            {
                sw.Write(ArrayOfBytes, 0, ArrayOfBytes.Length);

                sw.Close();
            }
        }
    }
}
