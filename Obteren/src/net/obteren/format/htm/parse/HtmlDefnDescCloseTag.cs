/*
 * Represents the closing dd tag. The parameterless constructor always passes the fixed name "dd"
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
	internal class HtmlDefnDescCloseTag : HtmlCloseTag
	{
		[LineNumberTable(new byte[] { 165, 249, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDefnDescCloseTag() : base("dd")
		{
		}

		[HideFromJava]
		protected HtmlDefnDescCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
