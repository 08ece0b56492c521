// Replacement for iText 5 (com.itextpdf.text.pdf.hyphenation.Hyphenation) over iTextSharp.LGPLv2.Core: where a
// word may be broken.

using I = iTextSharp.text.pdf.hyphenation;

namespace com.itextpdf.text.pdf.hyphenation
{
	public class Hyphenation : java.lang.Object
	{
		private readonly I.Hyphenation hyphenation;

		internal Hyphenation(I.Hyphenation hyphenation)
		{
			this.hyphenation = hyphenation;
		}

		/// <summary>The offsets in the word before which it may be broken.</summary>
		public virtual int[] getHyphenationPoints()
		{
			return hyphenation.HyphenationPoints;
		}
	}
}
