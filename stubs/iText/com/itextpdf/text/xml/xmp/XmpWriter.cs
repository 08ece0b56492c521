// Replacement for iText 5 (com.itextpdf.text.xml.xmp.XmpWriter) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.xml.xmp
{
	public class XmpWriter : java.lang.Object
	{
	}
}
