using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace net.obteren.env
{
	/// <summary>For encoding data items with HEX.</summary>
	public class HexEncoder : java.lang.Object
	{
		private static org.apache.commons.codec.binary.Hex hex;

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HexEncoder()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(26)]
		public static byte[] encode(byte[] data)
		{
			// The result holds two ASCII hex characters for each input byte.
			return hex.encode(data);
		}

		[Throws(new string[] { "net.obteren.env.ObterenException" })]
		[LineNumberTable(new byte[] { 159, 173, 127, 2, 97 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] decode(byte[] data)
		{
			try
			{
				// Input with an odd length or non-hex characters raises DecoderException, which is
				// wrapped so callers only handle ObterenException.
				return hex.decode(data);
			}
			catch (org.apache.commons.codec.DecoderException e)
			{
				throw new ObterenException("Error decoding hex encoded string", e);
			}
		}

		[LineNumberTable(22)]
		static HexEncoder()
		{
			hex = new org.apache.commons.codec.binary.Hex();
		}
	}
}
