/*
 * Represents a comment in the parsed markup as a parse-model tag built from the comment text
 * alone, with null passed as the second base-constructor argument.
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
	internal class HtmlCommentTag : ParseModelHtmlTag
	{
		[LineNumberTable(new byte[] { 164, 192, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlCommentTag(string text) : base(text, null)
		{
		}

		/// <summary>
		/// Deserialization constructor that restores the state through the base class.
		/// </summary>
		[HideFromJava]
		protected HtmlCommentTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
