/*
 * Style ids for heading levels one to six. Headings has a blank entry at index 0 so that
 * Headings[n] is the id for level n; for example, Headings[2] is "Heading2".
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using java.lang;
	using IKVM.Attributes;

	internal abstract class DefaultStyleIds : Object
	{
		public const string H1 = "Heading1";


		public const string H2 = "Heading2";


		public const string H3 = "Heading3";


		public const string H4 = "Heading4";


		public const string H5 = "Heading5";


		public const string H6 = "Heading6";


		[ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] Headings;


		static DefaultStyleIds()
		{
			Headings = new string[]
			{
				"",
				H1,
				H2,
				H3,
				H4,
				H5,
				H6
			};
		}
	}
}
