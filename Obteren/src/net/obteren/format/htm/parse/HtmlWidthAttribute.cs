/*
 * Length attribute registered under the name "width", passing the raw property value and the
 * owning tag to HtmlLengthAttribute; the protected constructor forwards serialized data to the
 * base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlWidthAttribute : HtmlLengthAttribute
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 171, 161, 111 })]
		public HtmlWidthAttribute(string propValue, ParseModelHtmlTag parent)
			: base("width", propValue, parent)
		{
		}

		[HideFromJava]
		protected HtmlWidthAttribute(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
