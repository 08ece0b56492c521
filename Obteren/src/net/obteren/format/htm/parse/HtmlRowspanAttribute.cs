/*
 * A cell-span attribute whose name is fixed to "rowspan". The value text and the owning tag go
 * unchanged to HtmlCellSpanAttribute.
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
	internal class HtmlRowspanAttribute : net.obteren.format.htm.parse.HtmlCellSpanAttribute
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlRowspanAttribute(string value, net.obteren.format.htm.parse.ParseModelHtmlTag tag)
			: base("rowspan", value, tag)
		{
		}

		/// <summary>
		/// Restores an instance from serialized data, with the base class doing all the work.
		/// </summary>
		[HideFromJava]
		protected HtmlRowspanAttribute(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
