/*
 * Converts between byte arrays and arrays of 16-bit or 32-bit words in little-endian order, low
 * byte first. Each method fills a new array and hands it back through its out parameter, leaving
 * the input as it was.
 */
namespace WindowsForms06
{
    class Array1
    {
        public void ByteToUshort(byte[] bData, out ushort[] usData)
        {
            // Halving the length drops an odd last byte: 5 bytes give 2 words.
            ushort[] uData = new ushort[bData.Length >> 1];

            for (int i = 0; i < uData.Length; i++)
            {
                // Bytes 0x34 then 0x12 give the word 0x1234.
                uData[i] = (ushort)(bData[i << 1] + (bData[(i << 1) + 1] << 8));
            }

            usData = uData;
        }
        //-----------------------------------------
        public void UshortToByte(ushort[] usData, out byte[] bData)
        {
            byte[] uData = new byte[usData.Length << 1];

            for (int i = 0; i < usData.Length; i++)
            {
                uData[i << 1] = (byte)(usData[i] & 0xFF);
                uData[(i << 1) + 1] = (byte)(usData[i] >> 8);
            }
            bData = uData;
        }
        //-----------------------------------------
        public void UintToByte(uint[] uiData, out byte[] bData)
        {
            byte[] _uData = new byte[uiData.Length << 2];

            for (int i = 0; i < uiData.Length; i++)
            {
                _uData[i << 2] = (byte)(uiData[i] & 0xFF);
                _uData[(i << 2) + 1] = (byte)(uiData[i] >> 8);
                _uData[(i << 2) + 2] = (byte)(uiData[i] >> 16);
                _uData[(i << 2) + 3] = (byte)(uiData[i] >> 24);
            }

            bData = _uData;
        }

    }
}
