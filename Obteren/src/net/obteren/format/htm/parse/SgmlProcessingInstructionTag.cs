using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// A processing instruction such as &lt;?xml ...?&gt;; only its text (up to the first space) is kept. It passes null as the attribute text, as a comment does.
	/// </summary>
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class SgmlProcessingInstructionTag : ParseModelHtmlTag
	{
		public SgmlProcessingInstructionTag(string text) : base(text, null)
		{
		}

		[HideFromJava]
		protected SgmlProcessingInstructionTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
