// Replacement for iText 5 (com.itextpdf.text.ExceptionConverter) over iTextSharp.LGPLv2.Core: a checked failure
// (an I/O error while writing) carried out of a method that declares none.

namespace com.itextpdf.text
{
	public class ExceptionConverter : java.lang.RuntimeException
	{
		public ExceptionConverter(global::System.Exception cause)
			: base(cause.Message, cause)
		{
		}
	}
}
