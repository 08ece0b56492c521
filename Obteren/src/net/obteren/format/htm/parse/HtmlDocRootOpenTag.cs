/*
 * Represents the opening html tag that holds the document's child elements but refuses text.
 * addElement drops any HtmlTextElement and forwards every other element to the base
 * implementation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlDocRootOpenTag : HtmlOpenTag
	{
		[LineNumberTable(new byte[] { 165, 17, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDocRootOpenTag(string text) : base("html", text)
		{
		}

		[LineNumberTable(new byte[] { 165, 21, 104, 97, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void addElement(HtmlElement elem)
		{
			// Text placed directly under the root is ignored without any error, and only non-text
			// elements reach base.addElement.
			if (elem is HtmlTextElement)
			{
				return;
			}
			base.addElement(elem);
		}

		[HideFromJava]
		protected HtmlDocRootOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
