/*
 * Represents an opening dt tag. The constructor fixes the name "dt" and passes along the caller's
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
	internal class HtmlDefnTermOpenTag : HtmlOpenTag
	{
		[LineNumberTable(new byte[] { 166, 14, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDefnTermOpenTag(string text) : base("dt", text)
		{
		}

		[HideFromJava]
		protected HtmlDefnTermOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
