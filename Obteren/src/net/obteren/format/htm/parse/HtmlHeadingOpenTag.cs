/*
 * Base for parsed opening heading tags. Each subclass supplies its tag name and reports its own
 * level, and a shared static helper applies the default heading style.
 */
using System;
using System.Runtime.Serialization;
using net.obteren.document.element;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal abstract class HtmlHeadingOpenTag : HtmlOpenTag
	{
		public abstract int getLevel();
		
		public HtmlHeadingOpenTag(string tagName, string attributeStr) : base(tagName, attributeStr)
		{
		}
		
		public static void applyDefaultStyleToChar(ElementChar chars)
		{
			// The default heading style set here is bold only; no other character property is
			// changed.
			chars.setBold(ToggleProp.ON);
		}
		
		protected HtmlHeadingOpenTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
