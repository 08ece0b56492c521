/*
 * Lowercase CSS property names recognised by CssAttribute.CreateAttribute. That method lowercases
 * its input before comparing, so these names must stay lowercase to match.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using java.lang;
	using IKVM.Attributes;

	internal abstract class CssAttributeNames : Object
	{
		public const string BACKGROUND_COLOR = "background-color";


		public const string COLOR = "color";


		public const string FONT_FAMILY = "font-family";


		public const string FONT_SIZE = "font-size";


		public const string WIDTH = "width";


		public const string TEXT_DECORATION = "text-decoration";
	}
}
