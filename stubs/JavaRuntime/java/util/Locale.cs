// Replacement for the Java runtime (JDK): java.util.Locale, a language, country and variant, handing on to System.Globalization for its data.

using System.Globalization;

namespace java.util
{
	[global::System.Serializable]
	public sealed partial class Locale : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		public static readonly Locale US = new Locale("en", "US");

		private static Locale defaultLocale;

		private readonly string language;
		private readonly string country;
		private readonly string variant;

		[global::System.NonSerialized]
		private CultureInfo culture;

		public Locale(string language)
			: this(language, "", "")
		{
		}

		public Locale(string language, string country)
			: this(language, country, "")
		{
		}

		public Locale(string language, string country, string variant)
		{
			if (language == null || country == null || variant == null)
			{
				throw new java.lang.NullPointerException();
			}
			this.language = oldLanguage(language.ToLowerInvariant());
			this.country = country.ToUpperInvariant();
			this.variant = variant;
		}

		// Java keeps the old ISO 639 codes for Hebrew, Yiddish and Indonesian.
		private static string oldLanguage(string language)
		{
			switch (language)
			{
				case "he":
					return "iw";
				case "yi":
					return "ji";
				case "id":
					return "in";
				default:
					return language;
			}
		}

		private static string newLanguage(string language)
		{
			switch (language)
			{
				case "iw":
					return "he";
				case "ji":
					return "yi";
				case "in":
					return "id";
				default:
					return language;
			}
		}

		public static Locale getDefault()
		{
			if (defaultLocale == null)
			{
				defaultLocale = fromCulture(CultureInfo.CurrentCulture);
			}
			return defaultLocale;
		}

		// The Java locale of a .NET culture; the invariant culture stands for en_US, as Java's default on a plain POSIX system.
		internal static Locale fromCulture(CultureInfo culture)
		{
			if (culture == null || culture.Name.Length == 0)
			{
				return US;
			}
			return forLanguageTag(culture.Name);
		}

		public static Locale forLanguageTag(string languageTag)
		{
			if (languageTag == null)
			{
				throw new java.lang.NullPointerException();
			}
			Locale locale = parseTag(languageTag);
			// An ill-formed tag gives the empty locale here; Java keeps the well-formed subtags
			// that come before the first ill-formed one.
			return locale ?? new Locale("", "", "");
		}

		// The language, region and variant of a BCP 47 tag; null when the tag is ill-formed.
		internal static Locale parseTag(string tag)
		{
			// Underscores are read as hyphens here, so "en_US" gives en_US; Java's forLanguageTag
			// treats that tag as ill-formed and gives the empty locale.
			string[] parts = tag.Replace('_', '-').Split('-');
			if (tag == "und" || tag.Length == 0)
			{
				return new Locale("", "", "");
			}
			string language = parts[0];
			if (!isAlpha(language, 2, 8))
			{
				return null;
			}
			string country = "";
			string variant = "";
			int i = 1;
			if (i < parts.Length && isAlpha(parts[i], 4, 4))
			{
				// a script subtag: Java keeps it apart from language, country and variant
				i++;
			}
			if (i < parts.Length && (isAlpha(parts[i], 2, 2) || isDigits(parts[i], 3)))
			{
				country = parts[i];
				i++;
			}
			for (; i < parts.Length; i++)
			{
				string part = parts[i];
				// Everything from a singleton subtag on is dropped here; Java keeps extensions and
				// private use on the Locale.
				if (part.Length == 1)
				{
					break;
				}
				if (part.Length < 4 || part.Length > 8)
				{
					return null;
				}
				variant = variant.Length == 0 ? part : variant + "_" + part;
			}
			return new Locale(language == "und" ? "" : language, country, variant);
		}

		private static bool isAlpha(string s, int min, int max)
		{
			if (s.Length < min || s.Length > max)
			{
				return false;
			}
			foreach (char c in s)
			{
				if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')))
				{
					return false;
				}
			}
			return true;
		}

		private static bool isDigits(string s, int length)
		{
			if (s.Length != length)
			{
				return false;
			}
			foreach (char c in s)
			{
				if (c < '0' || c > '9')
				{
					return false;
				}
			}
			return true;
		}

		public string getLanguage()
		{
			return language;
		}

		public string getCountry()
		{
			return country;
		}

		public string toLanguageTag()
		{
			string tag = language.Length == 0 ? "und" : newLanguage(language);
			if (country.Length != 0)
			{
				tag += "-" + country;
			}
			if (variant.Length != 0)
			{
				tag += "-" + variant.Replace('_', '-');
			}
			return tag;
		}

		public override string toString()
		{
			if (language.Length == 0 && country.Length == 0)
			{
				// A locale with only a variant prints "__" plus the variant here; Java prints the
				// empty string.
				return variant.Length == 0 ? "" : "__" + variant;
			}
			string s = language;
			if (country.Length != 0 || variant.Length != 0)
			{
				s += "_" + country;
			}
			if (variant.Length != 0)
			{
				s += "_" + variant;
			}
			return s;
		}

		public override bool equals(object obj)
		{
			return obj is Locale other && other.language == language && other.country == country && other.variant == variant;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(language) * 31 * 31 + java.lang.String.instancehelper_hashCode(country) * 31
				+ java.lang.String.instancehelper_hashCode(variant);
		}

		protected override object clone()
		{
			return MemberwiseClone();
		}

		// The .NET culture whose data stands for this locale: language and country, else the language, else the invariant culture.
		internal CultureInfo toCulture()
		{
			if (culture == null)
			{
				culture = findCulture();
			}
			return culture;
		}

		private CultureInfo findCulture()
		{
			if (language.Length == 0)
			{
				return CultureInfo.InvariantCulture;
			}
			string lang = newLanguage(language);
			if (country.Length != 0)
			{
				try
				{
					return CultureInfo.GetCultureInfo(lang + "-" + country);
				}
				catch (CultureNotFoundException)
				{
				}
			}
			try
			{
				return CultureInfo.GetCultureInfo(lang);
			}
			catch (CultureNotFoundException)
			{
				return CultureInfo.InvariantCulture;
			}
		}
	}
}
