// Replacement for iText 5 (com.itextpdf.text.pdf.PdfAction) over iTextSharp.LGPLv2.Core: a link action (URI or a
// go-to to a named destination of the document).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfAction : PdfDictionary
	{
		internal PdfAction(I.PdfAction action)
			: base(action)
		{
		}

		/// <summary>An action that opens the URI.</summary>
		public PdfAction(string url)
			: base(new I.PdfAction(url))
		{
		}

		/// <summary>A go-to to the destination <paramref name="dest"/>, by name or as a string.</summary>
		public static PdfAction gotoLocalPage(string dest, bool isName)
		{
			return new PdfAction(I.PdfAction.GotoLocalPage(dest, isName));
		}

		internal I.PdfAction action
		{
			get { return (I.PdfAction)inner; }
		}
	}
}
