/*
 * Models a parsed img tag as a self-contained tag, fixing the name "img" and handing the raw
 * attribute string to the base class.
 */
using System;
using System.Runtime.Serialization;
using net.obteren.document.element;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlImageTag : HtmlSelfContainedTag
	{
		public HtmlImageTag(string attributeStr) : base("img", attributeStr)
		{
		}
		
		protected HtmlImageTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
