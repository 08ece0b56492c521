using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// An SGML declaration such as &lt;!DOCTYPE ...&gt;; only its text (up to the first space) is kept. It passes null as the attribute text, as a comment does.
	/// </summary>
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class SgmlDeclarationTag : ParseModelHtmlTag
	{
		public SgmlDeclarationTag(string text) : base(text, null)
		{
		}

		[HideFromJava]
		protected SgmlDeclarationTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
