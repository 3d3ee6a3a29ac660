using Define.Utilities;

namespace WorkBench
{
    public static class SevenSegMap
    {
        /// <summary>
        /// Defines the pattern to show each possible input for the eval board dgs
        /// </summary>
        static byte[] disp_7sPattern =
        {
                // -GFE-DCBA
                0x3F,   //  0. "0"    
                0x06,   //  1. "1"    
                0x5B,   //  2. "2"    
                0x4F,   //  3. "3"    
                0x66,   //  4. "4"    
                0x6D,   //  5. "5"    
                0x7D,   //  6. "6"    
                0x07,   //  7. "7"    
                0x7F,   //  8. "8"    
                0x6F,   //  9. "9"    
                0x77,   //  10. "A" 
                0x7C,   //  11. "b"
                0x39,   //  12. "c"
                0x5E,   //  13. "d" 
                0x79,   //  14. "E"    
                0x71,   //  15. "F"    
                0x40,   //  16. "-"    
                0x00,   //  17. " " | Blank
                0x38,   //  18. "L"    
                0x54,   //  19. "n"    
                0x5C,   //  20. "o"    
                0x50,   //  21. "r"    
                0x1C,   //  22. "u"    
                0x3E,   //  23. "v"    
                0x46,   //  24. "-1"
            };

        /// <summary>
        /// Adding or removing a pattern requires adding or removing the name at the same position,
        /// or lookups return the wrong text or go out of range.
        /// </summary>
        static string[] disp_7segChars =
            {
                "0",
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "A",
                "B",
                "C",
                "D",
                "E",
                "F",
                "Neg",
                "Blank",
                "L",
                "N",
                "O",
                "R",
                "U",
                "V",
                "Neg1"
            };

        // Used to calculate DGS val
        const int S7A = 0x01; // Top Seg
        const int S7B = 0x02; // Upper Right Seg
        const int S7C = 0x04; // Lower Right Seg
        const int S7D = 0x08; // Bottom Seg
        const int S7E = 0x10; // Lower Left Seg
        const int S7F = 0x20; // Upper Left Seg
        const int S7G = 0x40; // Center Seg
        const int S7H = 0x80; // Decimal Point

        /// <summary>
        /// Returns false and leaves stVal unchanged when the seven lower bits match no pattern;
        /// hasDP is always written before that check.
        /// </summary>
        public static bool GetCharFromByte(byte val, ref string stVal, ref bool hasDP)
        {
            // Bit 7 is the decimal point (S7H), read apart so that it does not affect the pattern
            // match.
            hasDP = Helper.IsBitSet(7, val);

            // Clearing bit 7 lets a digit match with or without its point, e.g. 0xBF becomes 0x3F,
            // giving "0" with hasDP true.
            byte newVal = (byte)(val & 0x7f);

            int idx = -1;
            // Linear search takes the first match; the patterns are distinct, so the order only
            // matters if a duplicate is added.
            for (int i = 0; i < disp_7sPattern.Length; i++)
            {
                if (newVal == disp_7sPattern[i])
                {
                    idx = i;
                    break;
                }
            }

            if (idx == -1)
                return false;

            stVal = disp_7segChars[idx];
            return true;
        }
    }
}
