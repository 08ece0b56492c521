using System;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// Names of the HTML tags the document builder treats as a group.
	/// </summary>
	internal sealed class HtmlTagNames : java.lang.Object
	{
		/// <summary>
		/// Tags that change the character formatting of the text inside them (and not the
		/// paragraph): each keeps a stack of the char runs it opened so nested uses close in order.
		/// </summary>
		public static readonly java.util.List CharAlteringTags = java.util.Arrays.asList(new string[] {
			"a", "abbr", "acronym", "b", "big", "cite", "code", "del", "dfn", "em", "font", "i", "ins", "kbd", "q", "s",
			"samp", "small", "span", "strike", "strong", "sub", "sup", "tt", "u", "var" });

		private HtmlTagNames()
		{
		}
	}
}
