/*
 * Defines the model objects an HTML parser builds: open and close tags with fixed names, a
 * self-contained break tag, and tag attributes that turn their raw text into a color, a border
 * width in twips or a cell span. Each attribute parses its value once, in its constructor, and
 * callers read the result back through a getter. A close tag can be linked to its matching open
 * tag with setOpenTag. HtmlColors keeps a static table of sixteen color names mapped to hex
 * strings, which the color attributes use when a value is not a hex color.
 */
namespace net.obteren.format.htm.parse
{

	using Serializable = System.SerializableAttribute;

	using Color = java.awt.Color;

	using Hashtable = java.util.Hashtable;

	using Map = java.util.Map;

	using SourceFileAttribute = IKVM.Attributes.SourceFileAttribute;

	using StringUtils = net.obteren.util.StringUtils;

	using NumberUtils = net.obteren.util.number.NumberUtils;

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlAnchorCloseTag : HtmlCloseTag
	{

		public HtmlAnchorCloseTag() : base("a")
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlAnchorOpenTag : HtmlOpenTag
	{

		public HtmlAnchorOpenTag(string href) : base("a", href)
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBgcolorAttribute : HtmlTagAttribute, ColorAttribute
	{
		private Color color;

		/// <summary>
		/// Tries three formats in turn: hex, then one of the sixteen names, then a CSS absolute rgb
		/// value. If none of them matches, color stays null and getColor returns null. A
		/// TemplateParseException from any converter goes to TRAP.trap() instead of propagating, so
		/// construction does not fail on bad color text.
		/// </summary>
		public HtmlBgcolorAttribute(string name, ParseModelHtmlTag parent) : base("bgcolor", name, parent)
		{
			try
			{
				if (StringUtils.isHtmlHexColorVal(name))
				{
					color = StringUtils.getColorFromHtmlHexColorString(name);
				}
				else if (HtmlColors.isHtmlNamedColor(name))
				{
					color = HtmlColors.getHtmlNamedColor(name);
				}
				else if (StringUtils.isCssAbsRGBColorVal(name))
				{
					color = StringUtils.getColorFromCssAbsRGBColorVal(name);
				}
			}
			catch (TemplateParseException)
			{
				net.obteren.env.TRAP.trap();
			}
		}

		public virtual Color getColor()
		{
			return color;
		}
	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBigCloseTag : HtmlCloseTag
	{

		public HtmlBigCloseTag() : base("big")
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBigOpenTag : HtmlOpenTag
	{

		public HtmlBigOpenTag(string style) : base("big", style)
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBodyCloseTag : HtmlCloseTag
	{

		public HtmlBodyCloseTag() : base("body")
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBodyOpenTag : HtmlOpenTag
	{

		public HtmlBodyOpenTag(string style) : base("body", style)
		{
		}

		/// <summary>
		/// Passes the element to the base class unchanged; overriding it gives body-specific
		/// handling a single place to go.
		/// </summary>
		public override void addElement(HtmlElement element)
		{

			base.addElement(element);
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBoldCloseTag : HtmlCloseTag
	{

		public HtmlBoldCloseTag() : base("b")
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBoldOpenTag : HtmlOpenTag
	{

		public HtmlBoldOpenTag(string style) : base("b", style)
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBorderAttribute : HtmlTagAttribute
	{
		private int widthTwips;

		/// <summary>
		/// The raw text is reduced to a pixel string and converted to twips. A bare number such as
		/// "2" becomes "2px". Any other value that is not a px size is cut to its leading number by
		/// getStartNumStr and has "px" appended. Null, blank, an unusable value or a conversion
		/// error all give a width of 0.
		/// </summary>
		public HtmlBorderAttribute(string name, ParseModelHtmlTag parent) : base("border", name, parent)
		{
			if (name != null && name.Trim().Length > 0)
			{
				name = name.Trim();
			}
			else
			{
				this.widthTwips = 0;
				return;
			}
			if (NumberUtils.isProbablyANumber(name))
			{
				name = name + "px";
			}
			if (!HtmlSize.isPxSize(name))
			{
				name = StringUtils.getStartNumStr(name);
				if (name == null)
				{
					this.widthTwips = 0;
					return;
				}
				name = name + "px";
			}
			try
			{
				// getPxSizeHalfPts returns half-points, and one half-point is 10 twips. The
				// product is truncated to int.
				this.widthTwips = (int)(10 * HtmlSize.getPxSizeHalfPts(name));
			}
			catch (TemplateParseException)
			{
				this.widthTwips = 0;
			}
		}

		public virtual int getWidthTwips()
		{
			return widthTwips;
		}
	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlBreakTag : HtmlSelfContainedTag
	{

		public HtmlBreakTag(string style) : base("br", style)
		{
		}

	}


	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlCaptionCloseTag : HtmlCloseTag
	{

		public HtmlCaptionCloseTag() : base("caption")
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlCaptionOpenTag : HtmlOpenTag
	{

		public HtmlCaptionOpenTag(string style) : base("caption", style)
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlCellSpanAttribute : HtmlTagAttribute
	{
		private int spanVal;

		/// <summary>
		/// Unlike the other attributes, this one takes its attribute name from the caller, so one
		/// class can serve several span attributes. Unparsable text, including null
		/// (Integer.parseInt throws NumberFormatException on null), gives 1. So do zero and
		/// negative values: "3" gives 3, while "0", "-2" and "abc" all give 1.
		/// </summary>
		protected internal HtmlCellSpanAttribute(string name, string value, ParseModelHtmlTag parent) : base(name, value, parent)
		{
			try
			{
				spanVal = java.lang.Integer.parseInt(value);
			}
			catch (java.lang.NumberFormatException)
			{
				spanVal = 1;
			}
			if (spanVal < 1)
			{
				spanVal = 1;
			}
		}

		[IKVM.Attributes.HideFromJava]
		protected HtmlCellSpanAttribute(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public virtual int getSpanValue()
		{
			return spanVal;
		}

		/// <summary>
		/// Sets the span directly without clamping it to 1, so after this call getSpanValue can
		/// return a value below 1.
		/// </summary>
		public virtual void cheatSetSpanValue(int val)
		{
			spanVal = val;
		}
	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlCiteCloseTag : HtmlCloseTag
	{

		public HtmlCiteCloseTag() : base("cite")
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlCiteOpenTag : HtmlOpenTag
	{

		public HtmlCiteOpenTag(string style) : base("cite", style)
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlClassAttribute : HtmlTagAttribute
	{

		public HtmlClassAttribute(string name, ParseModelHtmlTag parent) : base("class", name, parent)
		{
		}
	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal abstract class HtmlCloseTag : ParseModelHtmlTag
	{
		/// <summary>
		/// Stays null until setOpenTag is called; code that reads getOpenTag must allow for an
		/// unlinked close tag.
		/// </summary>
		private HtmlOpenTag openTag = null;

		/// <summary>
		/// A close tag carries no style or value, so null is passed to the base class.
		/// </summary>
		protected internal HtmlCloseTag(string tag) : base(tag, null)
		{
		}

		// Class initialisation (the IKVM static-init hook callers trigger).
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Protected | IKVM.Attributes.Modifiers.Static)]
		protected internal static void __clinit()
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected HtmlCloseTag(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public virtual void setOpenTag(HtmlOpenTag open)
		{
			openTag = open;
		}

		public virtual HtmlOpenTag getOpenTag()
		{
			return openTag;
		}
	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlCodeCloseTag : HtmlCloseTag
	{

		public HtmlCodeCloseTag() : base("code")
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlCodeOpenTag : HtmlOpenTag
	{

		public HtmlCodeOpenTag(string style) : base("code", style)
		{
		}

	}

	[Serializable, SourceFile("HtmlTokenizer.java")]
	internal class HtmlColorAttribute : HtmlTagAttribute
	{
		private Color color;

		/// <summary>
		/// Accepts only hex and named colors. Unlike the bgcolor attribute, it does not try the CSS
		/// rgb form, so such a value leaves color null.
		/// </summary>
		public HtmlColorAttribute(string name, ParseModelHtmlTag parent) : base("color", name, parent)
		{
			try
			{
				if (StringUtils.isHtmlHexColorVal(name))
				{
					color = StringUtils.getColorFromHtmlHexColorString(name);
				}
				else if (HtmlColors.isHtmlNamedColor(name))
				{
					color = HtmlColors.getHtmlNamedColor(name);
				}
			}
			catch (TemplateParseException)
			{
				net.obteren.env.TRAP.trap();
			}
		}

		public virtual Color getColor()
		{
			return color;
		}
	}

	/// <summary>
	/// Some utilities for dealing with HTML colors.
	/// </summary>
	[SourceFile("HtmlTokenizer.java")]
	internal abstract class HtmlColors
	{
		/// <summary>
		/// Keys are lower-case names and values are "#RRGGBB" strings. The table is filled once in
		/// the static constructor and only read afterwards.
		/// </summary>
		private static Map htmlColors;

		private const string EX_COLOR_NOT_EXIST = "An undefined color was requested.";

		private const string EX_COLOR_NULL_EMPTY = "A null or empty color name was encountered.";


		public const string COL_BLACK = "black";

		public const string COL_SILVER = "silver";

		public const string COL_GRAY = "gray";

		public const string COL_WHITE = "white";

		public const string COL_MAROON = "maroon";

		public const string COL_RED = "red";

		public const string COL_PURPLE = "purple";

		public const string COL_FUCHSIA = "fuchsia";

		public const string COL_GREEN = "green";

		public const string COL_LIME = "lime";

		public const string COL_OLIVE = "olive";

		public const string COL_YELLOW = "yellow";

		public const string COL_NAVY = "navy";

		public const string COL_BLUE = "blue";

		public const string COL_TEAL = "teal";

		public const string COL_AQUA = "aqua";

		static HtmlColors()
		{
			htmlColors = new Hashtable();
			htmlColors.put(COL_BLACK, "#000000");
			htmlColors.put(COL_SILVER, "#C0C0C0");
			htmlColors.put(COL_GRAY, "#808080");
			htmlColors.put(COL_WHITE, "#FFFFFF");
			htmlColors.put(COL_MAROON, "#800000");
			htmlColors.put(COL_RED, "#FF0000");
			htmlColors.put(COL_PURPLE, "#800080");
			htmlColors.put(COL_FUCHSIA, "#FF00FF");
			htmlColors.put(COL_GREEN, "#008000");
			htmlColors.put(COL_LIME, "#00FF00");
			htmlColors.put(COL_OLIVE, "#808000");
			htmlColors.put(COL_YELLOW, "#FFFF00");
			htmlColors.put(COL_NAVY, "#000080");
			htmlColors.put(COL_BLUE, "#0000FF");
			htmlColors.put(COL_TEAL, "#008080");
			htmlColors.put(COL_AQUA, "#00FFFF");
		}

		/// <summary>
		/// Trims and lower-cases the name before the lookup, so " Navy " matches. Null or
		/// whitespace-only input returns false without touching the table.
		/// </summary>
		public static bool isHtmlNamedColor(string color)
		{
			if (color == null || color.Trim().Length < 1)
			{
				return false;
			}
			return isHtmlColor(color.Trim().ToLower());
		}

		/// <summary>
		/// Normalizes the name the same way as isHtmlNamedColor, but a null name throws
		/// NullReferenceException at Trim. An unknown name throws TemplateParseException with
		/// parse-error type. A known name is looked up as its hex string and converted with the
		/// same helper used for "#RRGGBB" values.
		/// </summary>
		public static Color getHtmlNamedColor(string name)
		{
			name = name.Trim().ToLower();
			if (!isHtmlColor(name))
			{
				throw new TemplateParseException("An undefined color was requested. " + name + ".", TemplateParseException.TYPE_PARSE_ERROR);
			}
			return StringUtils.getColorFromHtmlHexColorString(get(name));
		}

		/// <summary>
		/// Exact-match lookup with no trimming or case folding, so "Red" returns false. Callers are
		/// expected to pass an already-normalized name, as the two methods above do.
		/// </summary>
		public static bool isHtmlColor(string color)
		{
			return htmlColors.containsKey(color);
		}

		/// <summary>
		/// Returns the hex string for a normalized name, or null when the key is absent, since
		/// Map.get returns null for missing keys.
		/// </summary>
		public static string get(string key)
		{
			return (string)htmlColors.get(key);
		}
	}
}
