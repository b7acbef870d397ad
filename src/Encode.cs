/*
 * Helpers for reversible string coding. EncodeStr XORs each character with the low byte of a seed
 * that grows by 7 per character. ConvertToHex and ConvertFromHex turn the bytes into hex text and
 * back. Hash reduces a string to a small integer.
 */
using System;
using System.Globalization;

namespace RSSSettings
{
    public static class Encode
    {
        private const byte CHARXOR = 75;
        private const byte CHARMUL = 23;

        /// <summary>
        /// Example with seed 0: Seed starts at 75, so 'A' (65) becomes 65 XOR 75 = 10, and the next
        /// character uses 82.
        /// </summary>
        public static String EncodeStr(String str, int seed)
        {
            char [] result = new char [str.Length];
            byte length = (byte)(result.Length);
            int Seed = CHARXOR + seed * CHARMUL;
            for ( int i = 0 ; i < length ; i ++ )
            {
                result[i] = (char)((str[i]^((char)Seed)) & 0xff);
                // A zero result would put a NUL in the output, so it is replaced with the seed's
                // low byte.
                if (result[i] == 0) result[i] = (char)((Seed)%0x100);
                Seed += 7 ; // my little security..
            }
            return( new string (result) );
        }

        /// <summary>
        /// A base-31 rolling hash over the low byte of each character. Example: "ab" gives 97, then
        /// 98 + 31*97 = 3105, and 3105 % 101 = 75. Overflow can make a negative, and % keeps that
        /// sign.
        /// </summary>
        public static int Hash(String str)
        {
            int a = 0;
            for ( int i = 0 ; i < str.Length ; i++ )
            {
                a = (byte)str[i] + 31 * a;
            }
            return (a%101);
        }

        public static String ConvertToHex(String s)
        {
            String temp = "";

            for ( int i = 0; i < s.Length; i++ )
                temp += String.Format("{0:x2}", Convert.ToUInt32((byte)s[i])); // get 2 hex digits

            return temp;
        }

        /// <summary>
        /// Reads two hex digits per character. An odd-length input makes Substring throw on the
        /// last pair.
        /// </summary>
        public static String ConvertFromHex(String s)
        {
            String temp = "";

            for ( int i = 0; i < s.Length; i+=2 )
            {
                String str = s.Substring(i, 2);
                int num = Int32.Parse(str, NumberStyles.AllowHexSpecifier);
                temp = temp + Convert.ToChar((byte)(num & 0xff));
            }

            return temp;
        }
    }
}
