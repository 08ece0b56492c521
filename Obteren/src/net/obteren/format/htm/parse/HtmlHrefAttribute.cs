/*
 * Holds an href attribute of a parsed tag. It only fixes the attribute name to "href" and leaves
 * the value and parent handling to the base attribute class.
 */
using System;
using System.Runtime.Serialization;
using net.obteren.document.element;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlHrefAttribute : HtmlTagAttribute
	{
		public HtmlHrefAttribute(string attributeValue, ParseModelHtmlTag parent) : base("href", attributeValue, parent)
		{
		}
		
		protected HtmlHrefAttribute(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
