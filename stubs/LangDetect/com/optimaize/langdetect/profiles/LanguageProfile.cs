// Replacement for Optimaize language-detector: com.optimaize.langdetect.profiles.LanguageProfile, what tells one
// language.

namespace com.optimaize.langdetect.profiles
{
	public interface LanguageProfile
	{
	}
}
