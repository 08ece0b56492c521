/*
 * String constants naming the text-decoration values this parser refers to.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using java.lang;
	using IKVM.Attributes;

	internal abstract class CssTextDecorationAttributeValueNames : Object
	{
		public const string UNDERLINE = "underline";


		public const string ITALIC = "italic";
	}
}
