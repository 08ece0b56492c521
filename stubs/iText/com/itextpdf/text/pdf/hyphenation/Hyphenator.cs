// Replacement for iText 5 (com.itextpdf.text.pdf.hyphenation.Hyphenator) over iTextSharp.LGPLv2.Core: the
// hyphenation of words of a language by its patterns; without patterns for the language (none are installed with
// iTextSharp) its tree is null and no word gets a break.

using I = iTextSharp.text.pdf.hyphenation;

namespace com.itextpdf.text.pdf.hyphenation
{
	public class Hyphenator : java.lang.Object
	{
		/// <summary>The patterns of the language, or null when there are none (callers look at it).</summary>
		private I.HyphenationTree hyphenTree;

		private readonly I.Hyphenator hyphenator;

		public Hyphenator(string lang, string country, int leftMin, int rightMin)
		{
			hyphenTree = I.Hyphenator.GetHyphenationTree(lang, country);
			hyphenator = new I.Hyphenator(lang, country, leftMin, rightMin);
		}

		/// <summary>The breaks of <paramref name="word"/>, or null when it has none.</summary>
		public virtual Hyphenation hyphenate(string word)
		{
			if (hyphenTree == null)
				return null;
			I.Hyphenation h = hyphenator.Hyphenate(word);
			return h == null ? null : new Hyphenation(h);
		}
	}
}
