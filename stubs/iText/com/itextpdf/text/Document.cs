// Replacement for iText 5 (com.itextpdf.text.Document) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class Document : java.lang.Object
	{
	}
}
