/*
 * An open tag whose name is fixed to "q". The given attribute text is passed unchanged to
 * HtmlOpenTag.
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
	internal class HtmlQuoteOpenTag : net.obteren.format.htm.parse.HtmlOpenTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlQuoteOpenTag(string attributes)
			: base("q", attributes)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		[HideFromJava]
		static HtmlQuoteOpenTag()
		{
			// Runs HtmlOpenTag's initialisation hook first; this type's own __clinit is empty.
			global::net.obteren.format.htm.parse.HtmlOpenTag.__clinit();
		}

		[HideFromJava]
		protected HtmlQuoteOpenTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
