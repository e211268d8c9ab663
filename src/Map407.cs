namespace WindowsForms06
{
    /// <summary>
    /// Flash map of 12 sectors of unequal size, from 0x08000000 to 0x080FFFFF: four of 16 KB, one
    /// of 64 KB and seven of 128 KB. Sect, SectMinAddr and SectMaxAddr are parallel tables indexed
    /// by sector, so all three must keep the same length and order.
    /// </summary>
    class Map407
    {
        /// <summary>
        /// Must not exceed the 12 entries of each table, or GetIndexOfSector throws
        /// IndexOutOfRangeException.
        /// </summary>
        private const int Sectors = 12;
        //-----------------------------------------
        public int GetIndexOfSector(int _Address)
        {
            // Addresses outside every range give 0, the same as sector 0.
            int x = 0;
            for (int i = 0; i < Sectors; i++)
            {
                // Both bounds are inclusive. The unequal sizes rule out a simple shift. Example:
                // 0x08021000 falls in 0x08020000..0x0803FFFF, which is sector 5.
                if ((_Address >= SectMinAddr[i]) && (_Address <= SectMaxAddr[i]))
                { x = i; }
            }
            return x;
        }
        //-----------------------------------------
        string[] Sect = new string[]{"Sector 0:  0x08000000 - 0x08003FFF  16 kB",
"Sector 1:  0x08004000 - 0x08007FFF  16 kB",
"Sector 2:  0x08008000 - 0x0800BFFF  16 kB",
"Sector 3:  0x0800C000 - 0x0800FFFF  16 kB",
"Sector 4:  0x08010000 - 0x0801FFFF  64 kB",
"Sector 5:  0x08020000 - 0x0803FFFF 128 kB",
"Sector 6:  0x08040000 - 0x0805FFFF 128 kB",
"Sector 7:  0x08060000 - 0x0807FFFF 128 kB",
"Sector 8:  0x08080000 - 0x0809FFFF 128 kB",
"Sector 9:  0x080A0000 - 0x080BFFFF 128 kB",
"Sector 10: 0x080C0000 - 0x080DFFFF 128 kB",
"Sector 11: 0x080E0000 - 0x080FFFFF 128 kB"
};
        //-----------------------------------------
        int[] SectMinAddr = new int[]{  0x08000000,  /* Base @ of Sector 0, 16 Kbytes  */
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
        //-----------------------------------------
        int[] SectMaxAddr = new int[] { 0x08003FFF,   /* End @ of Sector 0, 16 Kbytes  */
                                        0x08007FFF,   /* End @ of Sector 1, 16 Kbytes  */
                                        0x0800BFFF,   /* End @ of Sector 2, 16 Kbytes  */
                                        0x0800FFFF,   /* End @ of Sector 3, 16 Kbytes  */
                                        0x0801FFFF,   /* End @ of Sector 4, 64 Kbytes  */
                                        0x0803FFFF,   /* End @ of Sector 5, 128 Kbytes */
                                        0x0805FFFF,   /* End @ of Sector 6, 128 Kbytes */
                                        0x0807FFFF,   /* End @ of Sector 7, 128 Kbytes */
                                        0x0809FFFF,   /* End @ of Sector 8, 128 Kbytes */
                                        0x080BFFFF,   /* End @ of Sector 9, 128 Kbytes */
                                        0x080DFFFF,   /* End @ of Sector 10, 128 Kbytes */
                                        0x080FFFFF }; /* End @ of Sector 11, 128 Kbytes */
        //-----------------------------------------
   }
}
