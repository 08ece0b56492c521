// Replacement for iText 5 (com.itextpdf.text.pdf.ICC_Profile) over iTextSharp.LGPLv2.Core: an ICC colour profile.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class ICC_Profile : java.lang.Object
	{
		internal readonly I.IccProfile profile;

		private ICC_Profile(I.IccProfile profile)
		{
			this.profile = profile;
		}

		/// <summary>The profile read from <paramref name="input"/> (left open).</summary>
		public static ICC_Profile getInstance(java.io.InputStream input)
		{
			try
			{
				return new ICC_Profile(I.IccProfile.GetInstance(JavaStreams.readAll(input)));
			}
			catch (global::System.ArgumentException e)
			{
				throw new java.lang.IllegalArgumentException(e.Message);
			}
		}
	}
}
