// Replacement for Apache Commons Codec: org.apache.commons.codec.binary.Hex, the members the engine calls (bytes to
// and from their ASCII hex digits).

namespace org.apache.commons.codec.binary
{
	public class Hex : java.lang.Object
	{
		private const string DIGITS = "0123456789abcdef";

		public Hex()
		{
		}

		// Two lower-case hex digits for each byte, as ASCII bytes.
		public virtual byte[] encode(byte[] array)
		{
			byte[] result = new byte[array.Length * 2];
			for (int i = 0; i < array.Length; i++)
			{
				result[2 * i] = (byte)DIGITS[(array[i] >> 4) & 0xf];
				result[2 * i + 1] = (byte)DIGITS[array[i] & 0xf];
			}
			return result;
		}

		// ASCII hex digits (either case) back to bytes; an odd count or a character that is no hex digit throws.
		public virtual byte[] decode(byte[] array)
		{
			if ((array.Length & 1) != 0)
			{
				throw new org.apache.commons.codec.DecoderException("Odd number of characters.");
			}
			byte[] result = new byte[array.Length / 2];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (byte)((digit(array[2 * i], 2 * i) << 4) | digit(array[2 * i + 1], 2 * i + 1));
			}
			return result;
		}

		private static int digit(byte b, int index)
		{
			int value = java.lang.Character.digit((char)(b & 0xff), 16);
			if (value < 0)
			{
				throw new org.apache.commons.codec.DecoderException("Illegal hexadecimal character " + (char)(b & 0xff) + " at index " + index);
			}
			return value;
		}
	}
}
