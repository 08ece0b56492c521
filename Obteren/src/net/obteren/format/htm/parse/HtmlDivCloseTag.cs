/*
 * Represents the closing div tag. The parameterless constructor always passes the fixed name "div"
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
	internal class HtmlDivCloseTag : HtmlCloseTag
	{
		[LineNumberTable(new byte[] { 165, 235, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDivCloseTag() : base("div")
		{
		}

		[HideFromJava]
		protected HtmlDivCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
