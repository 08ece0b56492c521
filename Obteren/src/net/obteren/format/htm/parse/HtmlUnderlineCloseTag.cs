/*
 * Close tag named "u", built with no arguments; the protected constructor rebuilds an instance
 * from .NET serialization data by handing it to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlUnderlineCloseTag : HtmlCloseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 168, 108, 109 })]
		public HtmlUnderlineCloseTag()
			: base("u")
		{
		}

		[HideFromJava]
		protected HtmlUnderlineCloseTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
