// Replacement for Optimaize language-detector: com.optimaize.langdetect.ngram.NgramExtractors, the member the engine
// calls.

namespace com.optimaize.langdetect.ngram
{
	public sealed class NgramExtractors : java.lang.Object
	{
		private static readonly NgramExtractor STANDARD = new NgramExtractor();

		private NgramExtractors()
		{
		}

		public static NgramExtractor standard()
		{
			return STANDARD;
		}
	}
}
