/*
 * A close tag whose name is fixed to "q", so it is built with no arguments and takes all its
 * behaviour from HtmlCloseTag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.format.htm.parse;

#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	[SourceFile("HtmlTokenizer.java")]
	[Serializable]
	internal class HtmlQuoteCloseTag : net.obteren.format.htm.parse.HtmlCloseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlQuoteCloseTag()
			: base("q")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		[HideFromJava]
		static HtmlQuoteCloseTag()
		{
			// Runs HtmlCloseTag's initialisation hook first; this type's own __clinit is empty.
			global::net.obteren.format.htm.parse.HtmlCloseTag.__clinit();
		}

		[HideFromJava]
		protected HtmlQuoteCloseTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
