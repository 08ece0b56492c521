/*
 * Represents a colspan attribute on a parsed tag. The constructor fixes the attribute name to
 * "colspan" and passes the caller's value and owning tag on to the cell-span base class.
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
	internal class HtmlColspanAttribute : HtmlCellSpanAttribute
	{
		[LineNumberTable(new byte[] { 169, 219, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlColspanAttribute(string value, ParseModelHtmlTag parseModelHtmlTag) : base("colspan", value, parseModelHtmlTag)
		{
		}

		/// <summary>
		/// Deserialization constructor that restores the state through the base class.
		/// </summary>
		[HideFromJava]
		protected HtmlColspanAttribute(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
