/*
 * Holds a parsed height attribute by passing the fixed name "height" to the length base class. The
 * base does all the parsing, so the results land in its width-named fields.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlHeightAttribute : HtmlLengthAttribute
	{
		public HtmlHeightAttribute(string attributeValue, ParseModelHtmlTag parent) : base("height", attributeValue, parent)
		{
		}
		
		protected HtmlHeightAttribute(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
