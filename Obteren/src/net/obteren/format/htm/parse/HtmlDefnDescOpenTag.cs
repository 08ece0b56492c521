/*
 * Represents an opening dd tag. The constructor fixes the name "dd" and passes along the caller's
 * text, leaving all other behavior to the open-tag base class.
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
	internal class HtmlDefnDescOpenTag : HtmlOpenTag
	{
		[LineNumberTable(new byte[] { 165, 242, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDefnDescOpenTag(string text) : base("dd", text)
		{
		}

		[HideFromJava]
		protected HtmlDefnDescOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
