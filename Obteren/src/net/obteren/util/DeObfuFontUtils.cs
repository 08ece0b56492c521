using IKVM.Attributes;
using java.io;
using java.util;
using com.itextpdf.text.pdf;
using java.lang;
using System.Runtime.CompilerServices;

namespace net.obteren.util
{
    public class DeObfuFontUtils : Object
    {
        [LineNumberTable(new byte[] { 25, 127, 74, 103, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
        "com.itextpdf.text.DocumentException", 
        "java.io.IOException"
    })]
        public static BaseFont getFontFromObfuBytes(byte[] obfuBytes, string guidIn, string fontName)
        {
            // Braces are stripped because UUID.fromString accepts only the bare hyphenated form;
            // any other malformed text makes it throw.
            string guidText = guidIn.Replace("{", "").Replace("}", "");
            // The parsed GUID is byte-reversed before use, so the XOR key is the 16 bytes of the
            // text form in reverse order.
            UUID uuid = DeObfuFontUtils.reverseBytesInGUID(UUID.fromString(guidText));
            return DeObfuFontUtils.getBaseFontFromBytes(DeObfuFontUtils.xorGUIDWithFile(obfuBytes, uuid), fontName);
        }

        /// <summary>
        /// Reverses the byte order of a 64-bit value; for example 0x0102030405060708 becomes
        /// 0x0807060504030201.
        /// </summary>
        private static long reverseBytes(long b)
        {
            long reversed = 0L;
            for (int index = 0; index < 8; ++index)
            {
                reversed <<= 8;
                // Masking with 0xFF is needed because the right shift below is arithmetic and
                // would otherwise carry sign bits into the result.
                reversed |= b & byte.MaxValue;
                b >>= 8;
            }
            return reversed;
        }

        /// <summary>
        /// Splits the UUID into 16 big-endian bytes: the most significant half fills indexes 0 to
        /// 7, the least significant half fills 8 to 15.
        /// </summary>
        [LineNumberTable(new byte[] { 6, 103, 135, 104, 102, 111, 17, 230, 69 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] getGuidBytes(UUID guid)
        {
            long mostSignificantBits = guid.getMostSignificantBits();
            long leastSignificantBits = guid.getLeastSignificantBits();
            byte[] numArray = new byte[16];
            for (int index = 0; index < 8; ++index)
            {
                numArray[index] = (byte) (mostSignificantBits >> 8 * (7 - index) & byte.MaxValue);
                numArray[index + 8] = (byte) (leastSignificantBits >> 8 * (7 - index) & byte.MaxValue);
            }
            return numArray;
        }

        /// <summary>
        /// Reverses the whole 16-byte GUID. Each half is byte-reversed and the halves swap places,
        /// so byte 0 ends up at byte 15.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 166, 103, 135, 103, 135 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UUID reverseBytesInGUID(UUID guid)
        {
            long mostSignificantBits = guid.getMostSignificantBits();
            long leastSignificantBits = guid.getLeastSignificantBits();
            long mostSigBits = DeObfuFontUtils.reverseBytes(mostSignificantBits);
            long leastSigBits = DeObfuFontUtils.reverseBytes(leastSignificantBits);
            return new UUID(leastSigBits, mostSigBits);
        }

        /// <summary>
        /// Changes fileBytes in place and returns the same array. Only the first 32 bytes are
        /// XORed, with the 16-byte key applied twice, so fileBytes must hold at least 32 bytes or
        /// the indexing throws. Calling it twice with the same key restores the input.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 188, 135, 103, 55, 198 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        public static byte[] xorGUIDWithFile(byte[] fileBytes, UUID guid)
        {
            byte[] guidBytes = DeObfuFontUtils.getGuidBytes(guid);
            for (int position = 0; position < 32; ++position)
            {
                byte[] target = fileBytes;
                int index = position;
                int xored = target[position] ^ guidBytes[position % guidBytes.Length];
                target[index] = (byte) xored;
            }
            return fileBytes;
        }

        [LineNumberTable((ushort) 69)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
        "com.itextpdf.text.DocumentException", 
        "java.io.IOException"
    })]
        private static BaseFont getBaseFontFromBytes(byte[] bytes, string fontName)
        {
            // Identity-H encoding with embedding on lets the font carry any glyph. The supplied
            // bytes are read instead of a file named fontName.
            return BaseFont.createFont(fontName, BaseFont.IDENTITY_H, true, true, bytes,
                null);
        }

        [LineNumberTable((ushort) 21)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeObfuFontUtils() : base()
        {
        }
    }
}
