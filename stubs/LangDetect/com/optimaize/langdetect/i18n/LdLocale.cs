// Replacement for Optimaize language-detector: com.optimaize.langdetect.i18n.LdLocale, a detected language.

namespace com.optimaize.langdetect.i18n
{
	public sealed class LdLocale : java.lang.Object
	{
		private readonly string language;

		private LdLocale(string language)
		{
			this.language = language;
		}

		public static LdLocale fromString(string language)
		{
			return new LdLocale(language);
		}

		// The ISO 639 code of the language ("fr").
		public string getLanguage()
		{
			return language;
		}

		public override bool equals(object obj)
		{
			return obj is LdLocale other && other.language == language;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(language);
		}

		public override string toString()
		{
			return language;
		}
	}
}
