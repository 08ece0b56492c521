// Replacement for Optimaize language-detector: com.optimaize.langdetect.text.TextObjectFactory, which cleans text for
// detection: web and e-mail addresses are removed, runs of white space become one space, and the text is cut at the
// maximum length.

namespace com.optimaize.langdetect.text
{
	public class TextObjectFactory : java.lang.Object
	{
		private static readonly global::System.Text.RegularExpressions.Regex ADDRESSES = new global::System.Text.RegularExpressions.Regex("https?://[^\\s]+|www\\.[^\\s]+|[\\w.+-]+@[\\w-]+(\\.[\\w-]+)+");

		private static readonly global::System.Text.RegularExpressions.Regex SPACES = new global::System.Text.RegularExpressions.Regex("\\s+");

		private readonly int maxTextLength;

		internal TextObjectFactory(int maxTextLength)
		{
			this.maxTextLength = maxTextLength;
		}

		public virtual TextObject forText(java.lang.CharSequence text)
		{
			string cleaned = SPACES.Replace(ADDRESSES.Replace(text.toString(), " "), " ").Trim();
			if (cleaned.Length > maxTextLength)
			{
				cleaned = cleaned.Substring(0, maxTextLength);
			}
			return new TextObject(cleaned);
		}
	}
}
