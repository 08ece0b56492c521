// Replacement for iText 5 (com.itextpdf.text.BaseColor) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class BaseColor : java.lang.Object
	{
	}
}
