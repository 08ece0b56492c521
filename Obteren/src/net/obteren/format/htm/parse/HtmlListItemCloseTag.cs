/*
 * Represents the parsed closing li tag. It has no state and only fixes the name "li" for the
 * close-tag base.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlListItemCloseTag : HtmlCloseTag
	{
		public HtmlListItemCloseTag() : base("li")
		{
		}
		
		protected HtmlListItemCloseTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
