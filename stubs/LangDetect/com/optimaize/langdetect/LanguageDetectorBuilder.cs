// Replacement for Optimaize language-detector: com.optimaize.langdetect.LanguageDetectorBuilder, the members the engine
// calls.

namespace com.optimaize.langdetect
{
	public class LanguageDetectorBuilder : java.lang.Object
	{
		private readonly com.optimaize.langdetect.ngram.NgramExtractor extractor;

		private readonly global::System.Collections.Generic.List<com.optimaize.langdetect.profiles.BuiltInProfile> profiles = new global::System.Collections.Generic.List<com.optimaize.langdetect.profiles.BuiltInProfile>();

		private LanguageDetectorBuilder(com.optimaize.langdetect.ngram.NgramExtractor extractor)
		{
			this.extractor = extractor;
		}

		public static LanguageDetectorBuilder create(com.optimaize.langdetect.ngram.NgramExtractor extractor)
		{
			return new LanguageDetectorBuilder(extractor);
		}

		// The languages to tell apart: profiles from LanguageProfileReader.
		public virtual LanguageDetectorBuilder withProfiles(java.lang.Iterable languageProfiles)
		{
			java.util.Iterator it = languageProfiles.iterator();
			while (it.hasNext())
			{
				profiles.Add((com.optimaize.langdetect.profiles.BuiltInProfile)it.next());
			}
			return this;
		}

		public virtual LanguageDetector build()
		{
			if (profiles.Count == 0)
			{
				throw new java.lang.IllegalStateException("No languages provided!");
			}
			return new ScriptWordDetector(extractor, profiles.ToArray());
		}
	}
}
