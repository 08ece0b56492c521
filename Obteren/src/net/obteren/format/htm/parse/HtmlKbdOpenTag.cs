/*
 * Represents a parsed opening kbd tag, passing the fixed name "kbd" and the raw attribute text to
 * the open-tag base.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlKbdOpenTag : HtmlOpenTag
	{
		public HtmlKbdOpenTag(string attributeStr) : base("kbd", attributeStr)
		{
		}
		
		protected HtmlKbdOpenTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
