// Replacement for Optimaize language-detector: com.optimaize.langdetect.LanguageDetector, the member the engine calls.

namespace com.optimaize.langdetect
{
	public interface LanguageDetector
	{
		// The language of the text (an LdLocale) when it is told with confidence, else absent.
		com.google.common.@base.Optional detect(java.lang.CharSequence text);
	}
}
