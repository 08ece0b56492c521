using System;
using System.Globalization;
using System.Text;

namespace net.obteren.util
{
	/// <summary>
	/// Translates between locales, Windows language codes (LCID), code pages and charsets, and
	/// sorts text into the font regions of Office documents: 0 ASCII, 1 high ANSI, 2 complex
	/// script (right-to-left, Thai, Indic), 3 East Asian.
	/// </summary>
	public class CharsetTranslate : java.lang.Object
	{
		/// <summary>The Windows language code of the locale (1033 for en-US); 1033 when unknown.</summary>
		public static int LocaleToCode(java.util.Locale locale)
		{
			if (locale == null)
				return 1033;
			string language = locale.getLanguage();
			string country = locale.getCountry();
			CultureInfo info = culture(string.IsNullOrEmpty(country) ? language : language + "-" + country) ?? culture(language);
			// a language alone has the code of its main country (fr: fr-FR, 1036)
			if (info != null && info.IsNeutralCulture)
				info = specificCulture(info.Name);
			return info == null || info.LCID == 4096 || info.LCID == 127 ? 1033 : info.LCID;
		}

		/// <summary>The locale of a Windows language code; en-US when the code is unknown.</summary>
		public static java.util.Locale getLocale(int code)
		{
			try
			{
				return getLocale(new CultureInfo(code).Name);
			}
			catch (ArgumentException)
			{
				return new java.util.Locale("en", "US");
			}
		}

		/// <summary>The locale of a name such as "en-US", "en_US" or "en" (null for an empty name).</summary>
		public static java.util.Locale getLocale(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			string[] parts = name.Trim().Replace('_', '-').Split('-');
			if (parts.Length == 1)
				return new java.util.Locale(parts[0].ToLowerInvariant());
			return new java.util.Locale(parts[0].ToLowerInvariant(), parts[parts.Length - 1].ToUpperInvariant());
		}

		/// <summary>
		/// The script a theme names its fonts by for the locale's language (Jpan, Hans, Arab...);
		/// "" for languages written in the Latin script.
		/// </summary>
		public static string LocaleToScript(java.util.Locale locale)
		{
			if (locale == null)
				return "";
			string language = locale.getLanguage();
			string country = locale.getCountry();
			switch (language)
			{
				case "ja": return "Jpan";
				case "ko": return "Hang";
				case "zh": return country == "TW" || country == "HK" || country == "MO" ? "Hant" : "Hans";
				case "ar": case "fa": case "ur": case "ps": return "Arab";
				case "he": case "iw": case "yi": return "Hebr";
				case "th": return "Thai";
				case "am": case "ti": return "Ethi";
				case "bn": case "as": return "Beng";
				case "gu": return "Gujr";
				case "km": return "Khmr";
				case "kn": return "Knda";
				case "pa": return "Guru";
				case "iu": return "Cans";
				case "chr": return "Cher";
				case "ii": return "Yiii";
				case "bo": return "Tibt";
				case "dv": return "Thaa";
				case "hi": case "mr": case "ne": case "sa": case "kok": return "Deva";
				case "te": return "Telu";
				case "ta": return "Taml";
				case "syr": return "Syrc";
				case "or": return "Orya";
				case "ml": return "Mlym";
				case "lo": return "Laoo";
				case "si": return "Sinh";
				case "mn": return "Mong";
				case "vi": return "Viet";
				case "ug": return "Uigh";
				case "ka": return "Geor";
				default: return "";
			}
		}

		/// <summary>
		/// The character in the code page: its byte, or for a double-byte code page its two bytes
		/// as one number (lead byte high); 0 when the code page cannot hold it.
		/// </summary>
		public static int charToInt(char c, int codepage)
		{
			Encoding encoding = encodingOf(codepage);
			if (encoding == null)
				return 0;
			try
			{
				byte[] bytes = Encoding.GetEncoding(encoding.CodePage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback).GetBytes(new char[] { c });
				if (bytes.Length == 1)
					return bytes[0];
				if (bytes.Length == 2)
					return (bytes[0] << 8) | bytes[1];
				return 0;
			}
			catch (EncoderFallbackException)
			{
				return 0;
			}
		}

		/// <summary>The name of the code page's charset (windows-1252, shift_jis, utf-8...); UTF-8 when unknown.</summary>
		public static string getCharsetName(int codepage)
		{
			Encoding encoding = encodingOf(codepage);
			return encoding == null ? "UTF-8" : encoding.WebName;
		}

		/// <summary>False when the first character with a strong direction is right-to-left.</summary>
		public static bool getDirection(string text)
		{
			for (int i = 0; text != null && i < text.Length; i++)
			{
				if (isRightToLeft(text[i]))
					return false;
				if (char.IsLetter(text[i]))
					return true;
			}
			return true;
		}

		/// <summary>
		/// The font region of a text: right-to-left text is complex script (2); otherwise the first
		/// character outside ASCII decides (3 East Asian, 2 complex, 1 high ANSI, with a hint of
		/// 1 East Asian for characters both regions hold); all ASCII is 0.
		/// </summary>
		public static int getRegion(string text, bool ltr, java.lang.Integer hint, string lang, string codepage)
		{
			if (!ltr)
				return 2;
			for (int i = 0; text != null && i < text.Length; i++)
			{
				char c = text[i];
				if (c < 128)
					continue;
				if (isEastAsian(c))
					return 3;
				if (isComplex(c))
					return 2;
				if (hint != null && hint.intValue() == 1 && isShared(c))
					return 3;
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// The font region of one character: 0 ASCII, 3 East Asian (and characters both regions
		/// hold, in an East Asian locale or run), 2 complex script (and neutral characters in a
		/// right-to-left run), else 1.
		/// </summary>
		public static int getRegion(char c, java.lang.Integer region, bool ltr, java.util.Locale locale)
		{
			if (c < 128)
				return 0;
			if (isEastAsian(c))
				return 3;
			if (isComplex(c))
				return 2;
			if (isShared(c) && ((region != null && region.intValue() == 3) || (locale != null && LocaleToScript(locale) is string script && (script == "Jpan" || script == "Hang" || script == "Hans" || script == "Hant"))))
				return 3;
			if (!ltr && !char.IsLetter(c))
				return 2;
			return 1;
		}

		private static bool isRightToLeft(char c)
		{
			return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
		}

		private static bool isComplex(char c)
		{
			return isRightToLeft(c) || (c >= '\u0900' && c <= '\u0DFF') || (c >= '\u0E00' && c <= '\u0EFF') || (c >= '\u1000' && c <= '\u109F') || (c >= '\u1780' && c <= '\u17FF');
		}

		private static bool isEastAsian(char c)
		{
			return (c >= '\u1100' && c <= '\u11FF') || (c >= '\u2E80' && c <= '\u9FFF') || (c >= '\uA960' && c <= '\uA97F') || (c >= '\uAC00' && c <= '\uD7FF') || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFE30' && c <= '\uFE4F') || (c >= '\uFF00' && c <= '\uFFEF');
		}

		/// <summary>Punctuation and symbols East Asian fonts also hold (quotes, dashes, arrows, box drawing).</summary>
		private static bool isShared(char c)
		{
			return (c >= '\u2000' && c <= '\u2BFF') || c == '\u00B7' || c == '\u00A7' || c == '\u00B0';
		}

		private static Encoding encodingOf(int codepage)
		{
			if (codepage <= 0)
				return null;
			try
			{
				return Encoding.GetEncoding(codepage);
			}
			catch (ArgumentException)
			{
				return null;
			}
			catch (NotSupportedException)
			{
				return null;
			}
		}

		private static CultureInfo specificCulture(string name)
		{
			try
			{
				return CultureInfo.CreateSpecificCulture(name);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		private static CultureInfo culture(string name)
		{
			try
			{
				return string.IsNullOrEmpty(name) ? null : CultureInfo.GetCultureInfo(name);
			}
			catch (CultureNotFoundException)
			{
				return null;
			}
		}

		public CharsetTranslate()
		{
		}
	}
}
