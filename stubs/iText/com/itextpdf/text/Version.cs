// Replacement for iText 5 (com.itextpdf.text.Version) over iTextSharp.LGPLv2.Core: the version of the PDF library
// that does the work, as it writes it into the documents it makes (Producer).

namespace com.itextpdf.text
{
	public class Version : java.lang.Object
	{
		private static readonly Version instance = new Version();

		public static Version getInstance()
		{
			return instance;
		}

		public virtual string getVersion()
		{
			return iTextSharp.text.Document.Version;
		}
	}
}
