namespace com.itextpdf.licensekey.util
{
	/// <summary>
	/// Base64 of bytes (the signatures of a licence, the tokens it derives).
	/// </summary>
	public class Base64 : java.lang.Object
	{
		public static string encodeBytes(byte[] bytes)
		{
			return System.Convert.ToBase64String(bytes);
		}

		/// <summary>The bytes of <paramref name="text"/>; text that is not Base64 is a corrupted signature.</summary>
		public static byte[] decode(string text)
		{
			try
			{
				return System.Convert.FromBase64String(text.Trim());
			}
			catch (System.FormatException)
			{
				throw new LicenseKeyException(LicenseKeyException.signatureDecodingErrorMessage);
			}
		}
	}
}
