/*
 * Represents a parsed closing heading tag. The tag name is passed in by the caller rather than
 * fixed, so one class covers closing tags of different names.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlHeadingCloseTag : HtmlCloseTag
	{
		public HtmlHeadingCloseTag(string tagName) : base(tagName)
		{
		}
		
		protected HtmlHeadingCloseTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
