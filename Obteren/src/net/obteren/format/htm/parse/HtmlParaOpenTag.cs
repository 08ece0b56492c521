/*
 * Represents a parsed opening p tag, passing the fixed name "p" and its raw attribute text to the
 * open-tag base, which holds its children.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlParaOpenTag : HtmlOpenTag
	{
		public HtmlParaOpenTag(string attributeStr) : base("p", attributeStr)
		{
		}
		
		protected HtmlParaOpenTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
