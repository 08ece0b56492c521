// Replacement for iText 5 (com.itextpdf.text.BadElementException) over iTextSharp.LGPLv2.Core: an element (an
// image) that cannot be built from what was given.

namespace com.itextpdf.text
{
	public class BadElementException : DocumentException
	{
		public BadElementException(string message)
			: base(message)
		{
		}
	}
}
