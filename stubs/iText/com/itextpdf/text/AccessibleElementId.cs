// Replacement for iText 5 (com.itextpdf.text.AccessibleElementId) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class AccessibleElementId : java.lang.Object
	{
	}
}
