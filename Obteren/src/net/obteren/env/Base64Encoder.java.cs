using org.apache.commons.codec.binary;
using System;

namespace net.obteren.env
{

    
    /// <summary>
    /// Encoder/decoder for Base-64 encodings.
    /// </summary>
    public class Base64Encoder
    {
    
        /// <summary>
        /// Constructs a new Base64 codec.
        /// </summary>        
        public Base64Encoder():base()
        {
        }

        /// <summary>
        /// Encodes binary data using the Base64 alphabet.
        /// </summary>
        /// <param name="data">A byte array containing binary data</param>
        /// <param name="lineBreak">true to break the output into lines</param>
        /// <returns>A byte array containing Base64 character data</returns>
        public static byte[] encode(byte[] data, bool lineBreak)
        {
            // Line breaking gives chunked output: Commons Codec splits it into 76-character lines
            // ending in CRLF.
            int i = lineBreak ? 1 : 0;
            return Base64.encodeBase64(data, i != 0);
        }

        /// <summary>
        /// Decodes a byte[] containing containing characters in the Base64 alphabet.
        /// </summary>
        /// <param name="data">A byte array containing Base64 character data</param>
        /// <returns>a byte array containing binary data</returns>
        public static byte[] decode(byte[] data)
        {
            // Characters outside the Base64 alphabet are skipped by Commons Codec instead of
            // causing an error.
            return Base64.decodeBase64(data);
        }

        /// <summary>
        /// Decodes a String containing containing characters in the Base64 alphabet.
        /// </summary>
        /// <param name="data">A string containing Base64 character data</param>
        /// <returns>a byte array containing binary data</returns>
        public static byte[] decode(String data)
        {            
            return Base64.decodeBase64(data);
        }
    }
}
