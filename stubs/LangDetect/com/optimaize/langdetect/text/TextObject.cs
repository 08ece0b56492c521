// Replacement for Optimaize language-detector: com.optimaize.langdetect.text.TextObject, the text to detect, cleaned.

namespace com.optimaize.langdetect.text
{
	public class TextObject : java.lang.Object, java.lang.CharSequence.__Interface
	{
		private readonly string text;

		internal TextObject(string text)
		{
			this.text = text;
		}

		public override string toString()
		{
			return text;
		}
	}
}
