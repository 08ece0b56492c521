/*
 * Represents the closing html tag. The parameterless constructor always passes the fixed name
 * "html" to the close-tag base, and the class adds no state of its own.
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
	internal class HtmlDocRootCloseTag : HtmlCloseTag
	{
		[LineNumberTable(new byte[] { 165, 30, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlDocRootCloseTag() : base("html")
		{
		}

		[HideFromJava]
		protected HtmlDocRootCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
