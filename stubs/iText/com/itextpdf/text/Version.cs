// Replacement for iText 5 (com.itextpdf.text.Version) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class Version : java.lang.Object
	{
	}
}
