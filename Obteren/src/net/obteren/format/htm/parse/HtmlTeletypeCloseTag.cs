/*
 * Closing tag of tt. It passes only the tag name to the base class and adds no behaviour of its
 * own.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// Closing tag of tt (teletype text).
	/// </summary>
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlTeletypeCloseTag : HtmlCloseTag
	{
		public HtmlTeletypeCloseTag() : base("tt")
		{
		}

		[HideFromJava]
		protected HtmlTeletypeCloseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
