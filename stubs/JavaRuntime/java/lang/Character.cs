// Replacement for the Java runtime (IKVM + JDK): java.lang.Character, the boxed Java char and the Java character classes, from System.Char.

using System.Globalization;

namespace java.lang
{
	/// <summary>
	/// Boxed Java char whose character tests rest on .NET's Unicode tables, so answers follow
	/// .NET's Unicode data, not Java's; only part of Java's Character API exists.
	/// </summary>
	[global::System.Serializable]
	public sealed class Character : Object, java.io.Serializable.__Interface, Comparable
	{
		public const int MIN_RADIX = 2;
		public const int MAX_RADIX = 36;

		public const byte DIRECTIONALITY_UNDEFINED = unchecked((byte)-1);
		public const byte DIRECTIONALITY_LEFT_TO_RIGHT = 0;
		public const byte DIRECTIONALITY_RIGHT_TO_LEFT = 1;
		public const byte DIRECTIONALITY_RIGHT_TO_LEFT_ARABIC = 2;
		public const byte DIRECTIONALITY_EUROPEAN_NUMBER = 3;
		public const byte DIRECTIONALITY_EUROPEAN_NUMBER_SEPARATOR = 4;
		public const byte DIRECTIONALITY_EUROPEAN_NUMBER_TERMINATOR = 5;
		public const byte DIRECTIONALITY_ARABIC_NUMBER = 6;
		public const byte DIRECTIONALITY_COMMON_NUMBER_SEPARATOR = 7;
		public const byte DIRECTIONALITY_NONSPACING_MARK = 8;
		public const byte DIRECTIONALITY_BOUNDARY_NEUTRAL = 9;
		public const byte DIRECTIONALITY_PARAGRAPH_SEPARATOR = 10;
		public const byte DIRECTIONALITY_SEGMENT_SEPARATOR = 11;
		public const byte DIRECTIONALITY_WHITESPACE = 12;
		public const byte DIRECTIONALITY_OTHER_NEUTRALS = 13;
		public const byte DIRECTIONALITY_LEFT_TO_RIGHT_EMBEDDING = 14;
		public const byte DIRECTIONALITY_LEFT_TO_RIGHT_OVERRIDE = 15;
		public const byte DIRECTIONALITY_RIGHT_TO_LEFT_EMBEDDING = 16;
		public const byte DIRECTIONALITY_RIGHT_TO_LEFT_OVERRIDE = 17;
		public const byte DIRECTIONALITY_POP_DIRECTIONAL_FORMAT = 18;

		// valueOf hands out one object per char up to 127, as in Java.
		private static readonly Character[] cache = makeCache();

		private readonly char value;

		public Character(char value)
		{
			this.value = value;
		}

		private static Character[] makeCache()
		{
			Character[] values = new Character[128];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = new Character((char)i);
			}
			return values;
		}

		public static Character valueOf(char c)
		{
			return c < 128 ? cache[c] : new Character(c);
		}

		public char charValue()
		{
			return value;
		}

		private static UnicodeCategory category(int codePoint)
		{
			if (codePoint < 0 || codePoint > 0x10FFFF)
			{
				return UnicodeCategory.OtherNotAssigned;
			}
			return codePoint <= 0xFFFF ? CharUnicodeInfo.GetUnicodeCategory((char)codePoint) : CharUnicodeInfo.GetUnicodeCategory(char.ConvertFromUtf32(codePoint), 0);
		}

		public static bool isDigit(char ch)
		{
			return isDigit((int)ch);
		}

		public static bool isDigit(int codePoint)
		{
			return category(codePoint) == UnicodeCategory.DecimalDigitNumber;
		}

		public static bool isLetter(char ch)
		{
			return isLetter((int)ch);
		}

		public static bool isLetter(int codePoint)
		{
			switch (category(codePoint))
			{
				case UnicodeCategory.UppercaseLetter:
				case UnicodeCategory.LowercaseLetter:
				case UnicodeCategory.TitlecaseLetter:
				case UnicodeCategory.ModifierLetter:
				case UnicodeCategory.OtherLetter:
					return true;
				default:
					return false;
			}
		}

		public static bool isLetterOrDigit(char ch)
		{
			return isLetter(ch) || isDigit(ch);
		}

		/// <summary>
		/// Only the LowercaseLetter category counts here, while Java also counts characters with
		/// the Other_Lowercase property, such as the modifier letter U+02B0.
		/// </summary>
		public static bool isLowerCase(char ch)
		{
			return category(ch) == UnicodeCategory.LowercaseLetter;
		}

		public static bool isSpaceChar(char ch)
		{
			switch (category(ch))
			{
				case UnicodeCategory.SpaceSeparator:
				case UnicodeCategory.LineSeparator:
				case UnicodeCategory.ParagraphSeparator:
					return true;
				default:
					return false;
			}
		}

		// Java white space: the Unicode separators except the no-break spaces, and the ASCII controls \t \n \u000B \f \r \u001C-\u001F.
		public static bool isWhitespace(char ch)
		{
			return isWhitespace((int)ch);
		}

		public static bool isWhitespace(int codePoint)
		{
			if ((codePoint >= 0x09 && codePoint <= 0x0D) || (codePoint >= 0x1C && codePoint <= 0x1F))
			{
				return true;
			}
			if (codePoint == 0x00A0 || codePoint == 0x2007 || codePoint == 0x202F)
			{
				return false;
			}
			return codePoint <= 0xFFFF && isSpaceChar((char)codePoint);
		}

		public static char toUpperCase(char ch)
		{
			return char.ToUpperInvariant(ch);
		}

		// The value of a digit in a radix (ASCII and full-width Latin letters, and Unicode decimal digits), or -1.
		public static int digit(char ch, int radix)
		{
			return digit((int)ch, radix);
		}

		/// <summary>
		/// A decimal digit above U+FFFF gives -1 here, whereas Java gives its value.
		/// </summary>
		public static int digit(int codePoint, int radix)
		{
			if (radix < MIN_RADIX || radix > MAX_RADIX)
			{
				return -1;
			}
			int value = -1;
			if (codePoint >= '0' && codePoint <= '9')
			{
				value = codePoint - '0';
			}
			else if (codePoint >= 'a' && codePoint <= 'z')
			{
				value = codePoint - 'a' + 10;
			}
			else if (codePoint >= 'A' && codePoint <= 'Z')
			{
				value = codePoint - 'A' + 10;
			}
			else if (codePoint >= 0xFF21 && codePoint <= 0xFF3A)
			{
				value = codePoint - 0xFF21 + 10;
			}
			else if (codePoint >= 0xFF41 && codePoint <= 0xFF5A)
			{
				value = codePoint - 0xFF41 + 10;
			}
			else if (codePoint <= 0xFFFF && isDigit(codePoint))
			{
				value = (int)CharUnicodeInfo.GetDecimalDigitValue((char)codePoint);
			}
			return value < radix ? value : -1;
		}

		public static char forDigit(int digit, int radix)
		{
			if (digit >= radix || digit < 0 || radix < MIN_RADIX || radix > MAX_RADIX)
			{
				return '\0';
			}
			return digit < 10 ? (char)('0' + digit) : (char)('a' - 10 + digit);
		}

		public static int compare(char x, char y)
		{
			return x - y;
		}

		// The bidirectional class of a char, from its Unicode category and the right-to-left script ranges.
		public static byte getDirectionality(char ch)
		{
			switch (ch)
			{
				case '\u200E': return DIRECTIONALITY_LEFT_TO_RIGHT;
				case '\u200F': return DIRECTIONALITY_RIGHT_TO_LEFT;
				case '\u202A': return DIRECTIONALITY_LEFT_TO_RIGHT_EMBEDDING;
				case '\u202B': return DIRECTIONALITY_RIGHT_TO_LEFT_EMBEDDING;
				case '\u202C': return DIRECTIONALITY_POP_DIRECTIONAL_FORMAT;
				case '\u202D': return DIRECTIONALITY_LEFT_TO_RIGHT_OVERRIDE;
				case '\u202E': return DIRECTIONALITY_RIGHT_TO_LEFT_OVERRIDE;
				case '\n': case '\r': case '\u001C': case '\u001D': case '\u001E': case '\u0085': case '\u2029':
					return DIRECTIONALITY_PARAGRAPH_SEPARATOR;
				case '\t': case '\u000B': case '\u001F':
					return DIRECTIONALITY_SEGMENT_SEPARATOR;
				case '\u000C':
					return DIRECTIONALITY_WHITESPACE;
				case '+': case '-': case '\u207A': case '\u207B': case '\u208A': case '\u208B': case '\u2212': case '\uFB29': case '\uFE62': case '\uFE63': case '\uFF0B': case '\uFF0D':
					return DIRECTIONALITY_EUROPEAN_NUMBER_SEPARATOR;
				case '#': case '$': case '%': case '\u00A2': case '\u00A3': case '\u00A4': case '\u00A5': case '\u00B0': case '\u00B1': case '\u066A': case '\u2030': case '\u2031': case '\u2032': case '\u2033': case '\u2034': case '\u20AC':
					return DIRECTIONALITY_EUROPEAN_NUMBER_TERMINATOR;
				case ',': case '.': case '/': case ':': case '\u00A0': case '\u060C': case '\u202F': case '\u2044': case '\uFE50': case '\uFE52': case '\uFE55': case '\uFF0C': case '\uFF0E': case '\uFF0F': case '\uFF1A':
					return DIRECTIONALITY_COMMON_NUMBER_SEPARATOR;
			}
			if ((ch >= '\u0660' && ch <= '\u0669') || (ch >= '\u066B' && ch <= '\u066C'))
			{
				return DIRECTIONALITY_ARABIC_NUMBER;
			}
			UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(ch);
			switch (cat)
			{
				case UnicodeCategory.OtherNotAssigned:
					return DIRECTIONALITY_UNDEFINED;
				case UnicodeCategory.NonSpacingMark:
				case UnicodeCategory.EnclosingMark:
					return DIRECTIONALITY_NONSPACING_MARK;
				case UnicodeCategory.Control:
				case UnicodeCategory.Format:
					return DIRECTIONALITY_BOUNDARY_NEUTRAL;
				case UnicodeCategory.SpaceSeparator:
					return DIRECTIONALITY_WHITESPACE;
				case UnicodeCategory.LineSeparator:
					return DIRECTIONALITY_WHITESPACE;
				case UnicodeCategory.ParagraphSeparator:
					return DIRECTIONALITY_PARAGRAPH_SEPARATOR;
				case UnicodeCategory.DecimalDigitNumber:
					return ch >= '\u06F0' && ch <= '\u06F9' ? DIRECTIONALITY_EUROPEAN_NUMBER : (isRightToLeft(ch) ? DIRECTIONALITY_ARABIC_NUMBER : DIRECTIONALITY_EUROPEAN_NUMBER);
				case UnicodeCategory.UppercaseLetter:
				case UnicodeCategory.LowercaseLetter:
				case UnicodeCategory.TitlecaseLetter:
				case UnicodeCategory.ModifierLetter:
				case UnicodeCategory.OtherLetter:
				case UnicodeCategory.SpacingCombiningMark:
				case UnicodeCategory.LetterNumber:
					if ((ch >= '\u0590' && ch <= '\u05FF') || (ch >= '\u07C0' && ch <= '\u089F') || (ch >= '\uFB1D' && ch <= '\uFB4F'))
					{
						return DIRECTIONALITY_RIGHT_TO_LEFT;
					}
					return isRightToLeft(ch) ? DIRECTIONALITY_RIGHT_TO_LEFT_ARABIC : DIRECTIONALITY_LEFT_TO_RIGHT;
				// Other currency signs, such as U+20B9, land here as OTHER_NEUTRALS, whereas Java
				// gives them EUROPEAN_NUMBER_TERMINATOR.
				default:
					return DIRECTIONALITY_OTHER_NEUTRALS;
			}
		}

		// Arabic, Syriac, Thaana and the Arabic presentation forms.
		private static bool isRightToLeft(char ch)
		{
			return (ch >= '\u0600' && ch <= '\u07BF') || (ch >= '\u08A0' && ch <= '\u08FF') || (ch >= '\uFB50' && ch <= '\uFDFF') || (ch >= '\uFE70' && ch <= '\uFEFF');
		}

		public override bool equals(object obj)
		{
			return obj is Character other && other.value == value;
		}

		public override int hashCode()
		{
			return value;
		}

		public override string toString()
		{
			return value.ToString();
		}

		public int compareTo(object o)
		{
			return compare(value, ((Character)o).value);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		// The Unicode blocks the project asks about.
		public sealed class UnicodeBlock : Object
		{
			public static readonly UnicodeBlock HEBREW = new UnicodeBlock("HEBREW", 0x0590, 0x05FF);
			public static readonly UnicodeBlock ARABIC = new UnicodeBlock("ARABIC", 0x0600, 0x06FF);
			public static readonly UnicodeBlock DEVANAGARI = new UnicodeBlock("DEVANAGARI", 0x0900, 0x097F);

			private static readonly UnicodeBlock[] blocks = { HEBREW, ARABIC, DEVANAGARI };

			private readonly string name;
			private readonly int first;
			private readonly int last;

			private UnicodeBlock(string name, int first, int last)
			{
				this.name = name;
				this.first = first;
				this.last = last;
			}

			// The block of a code point, or null outside the blocks above.
			public static UnicodeBlock of(int codePoint)
			{
				// Only these three blocks are known, so any other code point gives null, even an
				// invalid one, where Java returns the real block or throws
				// IllegalArgumentException.
				foreach (UnicodeBlock block in blocks)
				{
					if (codePoint >= block.first && codePoint <= block.last)
					{
						return block;
					}
				}
				return null;
			}

			public override string toString()
			{
				return name;
			}
		}
	}
}
