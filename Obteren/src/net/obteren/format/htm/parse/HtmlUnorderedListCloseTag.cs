/*
 * Close tag named "ul", taking no arguments; the protected constructor hands .NET serialization
 * data to the base class to rebuild an instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlUnorderedListCloseTag : HtmlCloseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 168, 129, 109 })]
		public HtmlUnorderedListCloseTag()
			: base("ul")
		{
		}

		[HideFromJava]
		protected HtmlUnorderedListCloseTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
