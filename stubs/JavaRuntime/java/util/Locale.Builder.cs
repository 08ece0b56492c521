// Replacement for the Java runtime (JDK): java.util.Locale.Builder, building a Locale from a BCP 47 tag.

namespace java.util
{
	public sealed partial class Locale
	{
		public sealed class Builder : java.lang.Object
		{
			private Locale locale = new Locale("", "", "");

			public Builder()
			{
			}

			public Builder setLanguageTag(string languageTag)
			{
				if (languageTag == null || languageTag.Length == 0)
				{
					locale = new Locale("", "", "");
					return this;
				}
				// Script and extensions are dropped here; Java's builder keeps them.
				Locale parsed = parseTag(languageTag);
				if (parsed == null || languageTag.IndexOf('_') >= 0)
				{
					throw new IllformedLocaleException("Ill-formed language tag: " + languageTag);
				}
				locale = parsed;
				return this;
			}

			public Locale build()
			{
				return locale;
			}
		}
	}
}
