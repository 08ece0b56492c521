using System;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// Tag names the HTML import groups by: the block level tags start a new paragraph (or table
	/// part) and end it when they close.
	/// </summary>
	public class Tag : java.lang.Object
	{
		public static readonly java.util.List blockLevelTags = java.util.Arrays.asList(new string[] {
			"div", "h1", "h2", "h3", "h4", "h5", "h6", "p", "pre", "table", "td", "th" });
	}
}
