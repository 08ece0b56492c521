/*
 * Represents the closing dfn tag. The parameterless constructor always passes the fixed name "dfn"
 * to the close-tag base, and the class adds no state of its own.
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
	internal class HtmlDefnCloseTag : HtmlCloseTag
	{
		[LineNumberTable(new byte[] { 166, 7, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDefnCloseTag() : base("dfn")
		{
		}

		[HideFromJava]
		protected HtmlDefnCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
