using IKVM.Internal;
using java.lang;
using System.Text;

namespace net.obteren.env
{

    /// <summary>
    /// This optimizes processing for specific character sets. This is the .NET version.
    /// </summary>
	public class CharsetFactory 
	{

        ///<summary> This converts the Asian Ansi to an encoding name.
        /// </summary>
        /// <param name="a">Ansi code.</param>
		/// <returns>The name of the encoding for the code page.</returns>
        private static string codeToPage(int a)
        {
		    // The four Asian ANSI code pages have their own encoding names; any other code page
		    // becomes "windows-" plus the number, for example 1252 gives "windows-1252".
		    switch (a) 
		    {
		        case 932: return "shift_jis";
		        case 936: return "gb2312";
		        case 949: return "ks_c_5601-1987";
		        case 950: return "big5";
		    } 
		    return "windows-" + Integer.toString(a);
		}

        /// <summary>
        /// Creates a CharsetFactory.
        /// </summary>
        public CharsetFactory()
            :base()
        {
        }
		
        /// <returns> the one or two byte encoded value for the given char,
        /// or 0 if it does not encode to one or two bytes.</returns>
        /// <param name="ch">The character being mapped.</param>
        /// <param name="i"> The code page.</param>
		public static int getMap(char ch, int i)
		{
		    // Encoding.GetEncoding throws if the name built from the code page is not a known
		    // encoding.
		    Encoding enc = Encoding.GetEncoding(codeToPage(i));
            byte[] str = enc.GetBytes(new string(ch, 1));
            // A 0 result is also what a character encoding to byte 0 returns, so callers cannot
            // tell the two apart.
            if (2 < str.Length || str.Length <= 0 )
		        return 0;

            if (str.Length == 1)
                return str[0];
            // The lead byte goes in the high half. For example, bytes 0x82 0xA0 give 0x82A0.
            return (str[1] & 0xff) | (str[0] << 8);
		}

        ///<summary> This converts bytes to a string using the given code page. Code page 2 maps each byte directly to a char.
        /// </summary>
        /// <param name="barr">Byte array of data.</param>
        /// <param name="i1">Where to start converting.</param>
        /// <param name="i2">Length to convert.</param> 
        /// <param name="i3">Encoding used.</param>
         /// <returns>The converted bytes.</returns>
        public static string byteToString(byte[] barr, int i1, int i2, int i3)
        {
            // Code page 2 widens each byte unchanged to a char in 0 to 255, so no Encoding is
            // involved.
            if (i3 == 2)
            {
                StringBuffer sb = new StringBuffer(i2);
                // Reads barr from i1 up to i1+i2; the range must lie inside the array.
                for(int i= i1; i< i1+i2; i++)
                    sb.append((char)(barr[i]));
                return sb.toString();
             }

            Encoding enc = Encoding.GetEncoding(codeToPage(i3));
            return enc.GetString(barr, i1, i2); 
        }
    }
}
