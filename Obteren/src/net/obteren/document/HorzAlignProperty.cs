/*
 * Represents a horizontal alignment as a single character code held in the inherited value field.
 * It converts between these codes and the alignment keywords used for docx, xlsx and HTML output.
 * The parse methods turn a keyword into a code, and the get*Justify methods turn the stored code
 * back into a keyword. When the target keyword set has no match, the get methods fall back to a
 * default, so a round trip between formats can change the code. Shared instances for the general,
 * left, center and right codes are exposed through static properties.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document
{
	[Serializable]
	public sealed partial class HorzAlignProperty : global::net.obteren.document.AlignProperty
	{
		/// <summary>
		/// These codes are the values stored in value. parseDocxJustify can also return 'a', which
		/// has no constant here, and isLeftOrDefault also accepts '!'.
		/// </summary>
		public const char ALIGN_HORZ_GENERAL = '*';

		public const char ALIGN_HORZ_BOTH = 'j';

		public const char ALIGN_HORZ_CENTER = 'c';

		public const char ALIGN_HORZ_CENTER_CONTINUOUS = 'x';

		public const char ALIGN_HORZ_DISTRIBUTE = 'd';

		public const char ALIGN_HORZ_FILL = 'f';

		public const char ALIGN_HORZ_HIGH_KASHIDA = 'h';

		public const char ALIGN_HORZ_LEFT = 'l';

		public const char ALIGN_HORZ_LOW_KASHIDA = 'k';

		public const char ALIGN_HORZ_MEDIUM_KASHIDA = 'm';

		public const char ALIGN_HORZ_NUM_TAB = 'n';

		public const char ALIGN_HORZ_RIGHT = 'r';

		public const char ALIGN_HORZ_THAI_DISTRIBUTE = 'z';

		public const char ALIGN_HORZ_INSIDE = 'i';

		public const char ALIGN_HORZ_OUTSIDE = 'o';

		/// <summary>
		/// Each of these properties returns the same shared instance on every call, taken from the
		/// static fields at the end of the class.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static HorzAlignProperty DEFAULT_HORZ_ALIG
		{
			[HideFromJava]
			get
			{
				return global::net.obteren.document.HorzAlignProperty.defaultHorzAlign;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static HorzAlignProperty LEFT_HORZ_ALIG
		{
			[HideFromJava]
			get
			{
				return global::net.obteren.document.HorzAlignProperty.leftHorzAlign;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static HorzAlignProperty CENTER_HORZ_ALIG
		{
			[HideFromJava]
			get
			{
				return global::net.obteren.document.HorzAlignProperty.centerHorzAlign;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static HorzAlignProperty RIGHT_HORZ_ALIG
		{
			[HideFromJava]
			get
			{
				return global::net.obteren.document.HorzAlignProperty.rightHorzAlign;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public)]
		public bool isAlignmentJustified()
		{
			// True only for d, h, j, k and m, so fill 'f' and thai distribute 'z' are not counted
			// as justified.
			char c = this.value;
			return c == 'd' || c == 'h' || c == 'j' || c == 'k' || c == 'm';
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public)]
		public bool isLeftOrDefault()
		{
			// Accepts general '*' and left 'l', plus '!', a code that no constant of this class
			// defines.
			char c = this.value;
			return c == '*' || c == '!' || c == 'l';
		}

		[Modifiers(Modifiers.Public | Modifiers.Static)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			74,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			163,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			131,
			101
		})]
		public static char parseDocxJustify(string val)
		{
			// Keywords match case-sensitively through String.equals. For example, "both" gives 'j'
			// and "centerContinuous" gives 'x'.
			if (global::java.lang.String.instancehelper_equals(val, "left"))
			{
				return 'l';
			}
			if (global::java.lang.String.instancehelper_equals(val, "center"))
			{
				return 'c';
			}
			if (global::java.lang.String.instancehelper_equals(val, "right"))
			{
				return 'r';
			}
			if (global::java.lang.String.instancehelper_equals(val, "both"))
			{
				return 'j';
			}
			if (global::java.lang.String.instancehelper_equals(val, "absolute"))
			{
				return 'a';
			}
			if (global::java.lang.String.instancehelper_equals(val, "general"))
			{
				return '*';
			}
			if (global::java.lang.String.instancehelper_equals(val, "inside"))
			{
				return 'i';
			}
			if (global::java.lang.String.instancehelper_equals(val, "outside"))
			{
				return 'o';
			}
			if (global::java.lang.String.instancehelper_equals(val, "centerContinuous"))
			{
				return 'x';
			}
			if (global::java.lang.String.instancehelper_equals(val, "distribute"))
			{
				return 'd';
			}
			if (global::java.lang.String.instancehelper_equals(val, "highKashida"))
			{
				return 'h';
			}
			if (global::java.lang.String.instancehelper_equals(val, "lowKashida"))
			{
				return 'k';
			}
			if (global::java.lang.String.instancehelper_equals(val, "mediumKashida"))
			{
				return 'm';
			}
			if (global::java.lang.String.instancehelper_equals(val, "numTab"))
			{
				return 'n';
			}
			if (global::java.lang.String.instancehelper_equals(val, "thaiDistribute"))
			{
				return 'z';
			}
			// For an unrecognised keyword, TRAP.trap() is called, and if it returns, the result
			// falls back to left 'l'.
			global::net.obteren.env.TRAP.trap();
			return 'l';
		}

		public string getDocxJustify()
		{
			// 'd' and 'f' both become "distribute", so an xlsx "fill" exported here and parsed
			// back with parseDocxJustify comes out as 'd'. General '*' and any unlisted code
			// become "left".
			switch (this.value)
			{
			case 'a':
				return "absolute";
			case 'j':
				return "both";
			case 'c':
				return "center";
			case 'x':
				return "centerContinuous";
			case 'd':
			case 'f':
				return "distribute";
			case 'h':
				return "highKashida";
			case 'i':
				return "inside";
			case 'l':
				return "left";
			case 'k':
				return "lowKashida";
			case 'm':
				return "mediumKashida";
			case 'n':
				return "numTab";
			case 'o':
				return "outside";
			case 'r':
				return "right";
			case 'z':
				return "thaiDistribute";
			default:
				return "left";
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			94,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			163,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			131,
			101
		})]
		[Modifiers(Modifiers.Public | Modifiers.Static)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static char parseXlsxJustify(string val)
		{
			// Spreadsheet keywords differ from the docx ones: "distributed" and "justify" here
			// versus "distribute" and "both". Both spellings still reach the same codes, 'd' and
			// 'j'.
			if (global::java.lang.String.instancehelper_equals(val, "general"))
			{
				return '*';
			}
			if (global::java.lang.String.instancehelper_equals(val, "left"))
			{
				return 'l';
			}
			if (global::java.lang.String.instancehelper_equals(val, "center"))
			{
				return 'c';
			}
			if (global::java.lang.String.instancehelper_equals(val, "right"))
			{
				return 'r';
			}
			if (global::java.lang.String.instancehelper_equals(val, "centerContinuous"))
			{
				return 'x';
			}
			if (global::java.lang.String.instancehelper_equals(val, "distributed"))
			{
				return 'd';
			}
			if (global::java.lang.String.instancehelper_equals(val, "fill"))
			{
				return 'f';
			}
			if (global::java.lang.String.instancehelper_equals(val, "justify"))
			{
				return 'j';
			}
			// For an unknown keyword, TRAP.trap() is called and the fallback is general '*', not
			// left as in parseDocxJustify.
			global::net.obteren.env.TRAP.trap();
			return '*';
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getXlsxJustify()
		{
			// Codes outside the eight xlsx keywords, such as 'h', 'i' or 'z', come out as
			// "general".
			char c = this.value;
			if (c == '*')
			{
				return "general";
			}
			if (c == 'c')
			{
				return "center";
			}
			if (c == 'd')
			{
				return "distributed";
			}
			if (c == 'f')
			{
				return "fill";
			}
			if (c == 'j')
			{
				return "justify";
			}
			if (c == 'l')
			{
				return "left";
			}
			if (c == 'r')
			{
				return "right";
			}
			if (c != 'x')
			{
				return "general";
			}
			return "centerContinuous";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getHtmlJustify()
		{
			// Collapses all codes into four text-align words. 'd', 'f' and 'j' give "justify",
			// while the kashida, thai, inside, outside and general codes give "left".
			char c = this.value;
			if (c == 'c')
			{
				return "center";
			}
			if (c == 'd' || c == 'f' || c == 'j')
			{
				return "justify";
			}
			if (c == 'r')
			{
				return "right";
			}
			return "left";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getDocxJustifyBasic()
		{
			// Uses a reduced docx keyword set, so justified 'j' gives "left" here while
			// getDocxJustify gives "both".
			char c = this.value;
			if (c == 'c')
			{
				return "center";
			}
			if (c == 'i')
			{
				return "inside";
			}
			if (c == 'o')
			{
				return "outside";
			}
			if (c == 'r')
			{
				return "right";
			}
			return "left";
		}

		/// <summary>
		/// Deserialization constructor that leaves restoring value to the base class.
		/// </summary>
		[HideFromJava]
		protected HorzAlignProperty(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// An alignment with one of the ALIGN_HORZ_* codes (or ALIGN_NOT_SPECIFIED).
		/// </summary>
		public HorzAlignProperty(char value) : base(value)
		{
		}

		/// <summary>
		/// Shared instances behind the static properties above, created once when the class is
		/// initialised.
		/// </summary>
		internal static HorzAlignProperty defaultHorzAlign = new HorzAlignProperty('*');

		internal static HorzAlignProperty leftHorzAlign = new HorzAlignProperty('l');

		internal static HorzAlignProperty centerHorzAlign = new HorzAlignProperty('c');

		internal static HorzAlignProperty rightHorzAlign = new HorzAlignProperty('r');
	}
}
