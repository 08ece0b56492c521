/*
 * Represents the closing dt tag. The parameterless constructor always passes the fixed name "dt"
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
	internal class HtmlDefnTermCloseTag : HtmlCloseTag
	{
		[LineNumberTable(new byte[] { 166, 21, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDefnTermCloseTag() : base("dt")
		{
		}

		[HideFromJava]
		protected HtmlDefnTermCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
