// Replacement for Optimaize language-detector (not one of its types): a built-in language profile: the writing system
// of the language and, where several languages write with it, the language's most frequent words.

namespace com.optimaize.langdetect.profiles
{
	internal sealed class BuiltInProfile : java.lang.Object, LanguageProfile
	{
		internal readonly com.optimaize.langdetect.i18n.LdLocale locale;

		internal readonly com.optimaize.langdetect.Script script;

		internal readonly global::System.Collections.Generic.HashSet<string> words;

		// Letters only this language of its script writes (e.g. Persian's پ in Arabic script); null when none.
		internal readonly string markers;

		internal BuiltInProfile(string language, com.optimaize.langdetect.Script script, string words, string markers)
		{
			this.locale = com.optimaize.langdetect.i18n.LdLocale.fromString(language);
			this.script = script;
			this.words = new global::System.Collections.Generic.HashSet<string>((words ?? "").Split(new[] { ' ' }, global::System.StringSplitOptions.RemoveEmptyEntries));
			this.markers = markers;
		}

		public com.optimaize.langdetect.i18n.LdLocale getLocale()
		{
			return locale;
		}
	}
}
