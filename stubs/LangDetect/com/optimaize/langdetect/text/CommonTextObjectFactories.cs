// Replacement for Optimaize language-detector: com.optimaize.langdetect.text.CommonTextObjectFactories, the member the
// engine calls.

namespace com.optimaize.langdetect.text
{
	public sealed class CommonTextObjectFactories : java.lang.Object
	{
		private CommonTextObjectFactories()
		{
		}

		// For longer texts: the first 10,000 characters are read.
		public static TextObjectFactory forDetectingOnLargeText()
		{
			return new TextObjectFactory(10000);
		}
	}
}
