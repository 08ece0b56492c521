// Replacement for Optimaize language-detector (not one of its types): the writing systems the detector tells apart.

namespace com.optimaize.langdetect
{
	internal enum Script
	{
		NONE,
		LATIN,
		CYRILLIC,
		GREEK,
		ARABIC,
		HEBREW,
		DEVANAGARI,
		THAI,
		HANGUL,
		KANA,
		HAN
	}

	internal static class Scripts
	{
		// The writing system of a letter (NONE for digits, punctuation and scripts not told apart).
		internal static Script of(char c)
		{
			if (c < 0x80)
			{
				return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') ? Script.LATIN : Script.NONE;
			}
			if ((c >= 0x00c0 && c <= 0x024f && c != 0x00d7 && c != 0x00f7) || (c >= 0x1e00 && c <= 0x1eff))
			{
				return Script.LATIN;
			}
			if (c >= 0x0370 && c <= 0x03ff)
			{
				return Script.GREEK;
			}
			if (c >= 0x0400 && c <= 0x052f)
			{
				return Script.CYRILLIC;
			}
			if (c >= 0x0590 && c <= 0x05ff)
			{
				return Script.HEBREW;
			}
			if ((c >= 0x0600 && c <= 0x06ff) || (c >= 0x0750 && c <= 0x077f) || (c >= 0xfb50 && c <= 0xfdff) || (c >= 0xfe70 && c <= 0xfeff))
			{
				return Script.ARABIC;
			}
			if (c >= 0x0900 && c <= 0x097f)
			{
				return Script.DEVANAGARI;
			}
			if (c >= 0x0e00 && c <= 0x0e7f)
			{
				return Script.THAI;
			}
			if ((c >= 0x1100 && c <= 0x11ff) || (c >= 0x3130 && c <= 0x318f) || (c >= 0xac00 && c <= 0xd7af))
			{
				return Script.HANGUL;
			}
			if ((c >= 0x3040 && c <= 0x30ff) || (c >= 0x31f0 && c <= 0x31ff) || (c >= 0xff66 && c <= 0xff9f))
			{
				return Script.KANA;
			}
			if ((c >= 0x4e00 && c <= 0x9fff) || (c >= 0x3400 && c <= 0x4dbf) || (c >= 0xf900 && c <= 0xfaff))
			{
				return Script.HAN;
			}
			return Script.NONE;
		}
	}
}
