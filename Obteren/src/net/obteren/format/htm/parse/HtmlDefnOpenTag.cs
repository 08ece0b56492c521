/*
 * Represents an opening dfn tag. The constructor fixes the name "dfn" and passes along the
 * caller's text, leaving all other behavior to the open-tag base.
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
	internal class HtmlDefnOpenTag : HtmlOpenTag
	{
		[LineNumberTable(new byte[] { 166, 0, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDefnOpenTag(string text) : base("dfn", text)
		{
		}

		[HideFromJava]
		protected HtmlDefnOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
