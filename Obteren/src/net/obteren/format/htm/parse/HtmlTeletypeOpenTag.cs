using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// Opening tag of tt (teletype text); the attribute text goes to the base class.
	/// </summary>
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlTeletypeOpenTag : HtmlOpenTag
	{
		public HtmlTeletypeOpenTag(string style) : base("tt", style)
		{
		}

		[HideFromJava]
		protected HtmlTeletypeOpenTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
