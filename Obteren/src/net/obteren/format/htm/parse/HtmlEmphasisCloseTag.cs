using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlEmphasisCloseTag : HtmlCloseTag
	{
		/// <summary>
		/// Closing tag for "em"; the tag name is fixed, so no arguments are needed.
		/// </summary>
		[LineNumberTable(new byte[] { 166, 35, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlEmphasisCloseTag() : base("em")
		{
		}

		[HideFromJava]
		protected HtmlEmphasisCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
