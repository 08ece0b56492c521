/*
 * Open tag named "u" that passes its tag text to the base class along with the name; the protected
 * constructor restores an instance from serialized data.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlUnderlineOpenTag : HtmlOpenTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 168, 101, 110 })]
		public HtmlUnderlineOpenTag(string tag)
			: base("u", tag)
		{
		}

		[HideFromJava]
		protected HtmlUnderlineOpenTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
