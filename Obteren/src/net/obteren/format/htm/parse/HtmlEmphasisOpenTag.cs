using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlEmphasisOpenTag : HtmlOpenTag
	{
		/// <summary>
		/// Opening "em" tag; the name is fixed and the raw tag text is passed through.
		/// </summary>
		[LineNumberTable(new byte[] { 166, 28, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlEmphasisOpenTag(string text) : base("em", text)
		{
		}

		[HideFromJava]
		protected HtmlEmphasisOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
