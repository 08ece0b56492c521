/*
 * A close tag whose name is fixed to "pre", so it is built with no arguments and takes all its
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
	internal class HtmlPreCloseTag : net.obteren.format.htm.parse.HtmlCloseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlPreCloseTag()
			: base("pre")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		[HideFromJava]
		static HtmlPreCloseTag()
		{
			// Runs HtmlCloseTag's initialisation hook first; this type's own __clinit is empty.
			global::net.obteren.format.htm.parse.HtmlCloseTag.__clinit();
		}

		[HideFromJava]
		protected HtmlPreCloseTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
