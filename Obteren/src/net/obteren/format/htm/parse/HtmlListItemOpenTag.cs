/*
 * Represents a parsed opening li tag, passing the fixed name "li" and its raw attribute text to
 * the open-tag base, which holds its children.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlListItemOpenTag : HtmlOpenTag
	{
		public HtmlListItemOpenTag(string attributeStr) : base("li", attributeStr)
		{
		}
		
		protected HtmlListItemOpenTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
