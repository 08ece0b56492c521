// Replacement for Apache Commons Codec: org.apache.commons.codec.binary.Base64, the members the engine calls (RFC 2045
// Base64 over System.Convert; decoding is lenient as in Commons Codec).

namespace org.apache.commons.codec.binary
{
	public class Base64 : java.lang.Object
	{
		// Chunked output is broken into lines of 76 characters, each ended by CRLF.
		private const int CHUNK_SIZE = 76;

		public static byte[] encodeBase64(byte[] binaryData)
		{
			return encodeBase64(binaryData, false);
		}

		public static byte[] encodeBase64(byte[] binaryData, bool isChunked)
		{
			if (binaryData == null || binaryData.Length == 0)
			{
				return binaryData;
			}
			string encoded = global::System.Convert.ToBase64String(binaryData);
			if (isChunked)
			{
				global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder(encoded.Length + (encoded.Length / CHUNK_SIZE + 1) * 2);
				for (int i = 0; i < encoded.Length; i += CHUNK_SIZE)
				{
					sb.Append(encoded, i, global::System.Math.Min(CHUNK_SIZE, encoded.Length - i)).Append("\r\n");
				}
				encoded = sb.ToString();
			}
			return global::System.Text.Encoding.ASCII.GetBytes(encoded);
		}

		public static byte[] decodeBase64(string base64String)
		{
			return base64String == null ? null : decode(base64String.ToCharArray());
		}

		public static byte[] decodeBase64(byte[] base64Data)
		{
			if (base64Data == null)
			{
				return null;
			}
			char[] chars = new char[base64Data.Length];
			for (int i = 0; i < base64Data.Length; i++)
			{
				chars[i] = (char)(base64Data[i] & 0xff);
			}
			return decode(chars);
		}

		// Reads both the standard and the URL-safe alphabet, skips any other character (line breaks, spaces), stops at
		// the first '=' and drops the bits of an incomplete last byte.
		private static byte[] decode(char[] data)
		{
			global::System.IO.MemoryStream output = new global::System.IO.MemoryStream(data.Length * 3 / 4);
			int bits = 0;
			int bitCount = 0;
			foreach (char c in data)
			{
				if (c == '=')
				{
					break;
				}
				int value = valueOf(c);
				if (value < 0)
				{
					continue;
				}
				bits = (bits << 6) | value;
				bitCount += 6;
				if (bitCount >= 8)
				{
					bitCount -= 8;
					output.WriteByte((byte)(bits >> bitCount));
					bits &= (1 << bitCount) - 1;
				}
			}
			return output.ToArray();
		}

		private static int valueOf(char c)
		{
			if (c >= 'A' && c <= 'Z')
			{
				return c - 'A';
			}
			if (c >= 'a' && c <= 'z')
			{
				return c - 'a' + 26;
			}
			if (c >= '0' && c <= '9')
			{
				return c - '0' + 52;
			}
			if (c == '+' || c == '-')
			{
				return 62;
			}
			if (c == '/' || c == '_')
			{
				return 63;
			}
			return -1;
		}
	}
}
