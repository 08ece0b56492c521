/*
 * Style names for Normal and for heading levels one to six. Headings pads index 0 with a blank
 * entry so that Headings[n] gives the name for level n; for example, Headings[3] is "heading 3".
 * Normal is not in the array.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using java.lang;
	using IKVM.Attributes;

	internal abstract class DefaultStyleNames : Object
	{
		public const string Normal = "Normal";


		public const string H1 = "heading 1";


		public const string H2 = "heading 2";


		public const string H3 = "heading 3";


		public const string H4 = "heading 4";


		public const string H5 = "heading 5";


		public const string H6 = "heading 6";


		[ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] Headings;


		static DefaultStyleNames()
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
