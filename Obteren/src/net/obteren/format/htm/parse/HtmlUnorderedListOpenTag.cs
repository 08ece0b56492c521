/*
 * Open tag named "ul" that passes its tag text to the base class and filters the children it
 * accepts; the protected constructor restores an instance from serialized data.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlUnorderedListOpenTag : HtmlOpenTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 168, 115, 110 })]
		public HtmlUnorderedListOpenTag(string tag)
			: base("ul", tag)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 168, 120, 104, 97, 105 })]
		public override void addElement(HtmlElement htmlElement)
		{
			// Text elements are silently ignored here, so only non-text children reach the base
			// class's addElement.
			if (htmlElement is HtmlTextElement)
			{
				return;
			}
			base.addElement(htmlElement);
		}

		[HideFromJava]
		protected HtmlUnorderedListOpenTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
