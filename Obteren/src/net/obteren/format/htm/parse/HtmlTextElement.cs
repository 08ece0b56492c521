using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// A run of text between two tags, as the tokenizer found it.
	/// </summary>
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlTextElement : HtmlElement
	{
		private string text;

		public HtmlTextElement(string text)
		{
			this.text = text;
		}

		public virtual string getText()
		{
			return text;
		}

		public virtual void setText(string text)
		{
			this.text = text;
		}

		public override string toString()
		{
			return text;
		}

		[HideFromJava]
		protected HtmlTextElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
