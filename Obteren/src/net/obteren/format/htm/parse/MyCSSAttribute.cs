/*
 * Holds CSS property names as string constants, so callers share a single spelling for each
 * property. The class carries no state, and its only constructor is internal and empty.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	[SourceFile("HtmlParser.java")]
	internal class MyCSSAttribute : global::java.lang.Object
	{
		public const string ALIGN_CONTENT = "align-content";

		public const string BACKGROUND_COLOR = "background-color";

		public const string BORDER_STYLE = "border-style";

		public const string BORDER_COLLAPSE = "border-collapse";

		/// <summary>
		/// Border settings are split into style, collapse, color, spacing and width; no combined
		/// "border" name is defined.
		/// </summary>
		public const string BORDER_COLOR = "border-color";

		public const string BORDER_SPACING = "border-spacing";

		public const string BORDER_WIDTH = "border-width";

		public const string COLOR = "color";

		public const string COLUMN_WIDTH = "column-width";

		public const string FONT_FAMILY = "font-family";

		public const string FONT_SIZE = "font-size";

		public const string FONT_STYLE = "font-style";

		public const string FONT_VARIANT = "font-variant";

		public const string FONT_WEIGHT = "font-weight";

		public const string HEIGHT = "height";

		public const string LINE_HEIGHT = "line-height";

		/// <summary>
		/// Margins and paddings are named per side, and no shorthand "margin" or "padding" constant
		/// exists.
		/// </summary>
		public const string MARGIN_TOP = "margin-top";

		public const string MARGIN_BOTTOM = "margin-bottom";

		public const string MARGIN_LEFT = "margin-left";

		public const string MARGIN_RIGHT = "margin-right";

		public const string OPACITY = "opacity";

		public const string PADDING_TOP = "padding-top";

		public const string PADDING_BOTTOM = "padding-bottom";

		public const string PADDING_LEFT = "padding-left";

		public const string PADDING_RIGHT = "padding-right";

		public const string TABLE_LAYOUT = "table-layout";

		public const string TEXT_ALIGN = "text-align";

		public const string TEXT_DECORATION = "text-decoration";

		public const string TEXT_JUSTIFY = "text-justify";

		public const string VISIBILITY = "visibility";

		public const string VERTICAL_ALIGN = "vertical-align";

		/// <summary>
		/// Same text as the attribute name HtmlWidthAttribute passes to its base class, although
		/// this constant names a CSS property.
		/// </summary>
		public const string WIDTH = "width";

		public const string Z_INDEX = "z-index";

		/// <summary>
		/// The constants are compile-time values, so reading them needs no instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)247)]
		internal MyCSSAttribute()
		{
		}
	}
}
