// Replacement for Optimaize language-detector: com.optimaize.langdetect.ngram.NgramExtractor, which cuts text into the
// units a detector compares; here its words (runs of letters and apostrophes, in lower case).

namespace com.optimaize.langdetect.ngram
{
	public class NgramExtractor : java.lang.Object
	{
		internal NgramExtractor()
		{
		}

		internal global::System.Collections.Generic.List<string> extractWords(string text)
		{
			global::System.Collections.Generic.List<string> words = new global::System.Collections.Generic.List<string>();
			global::System.Text.StringBuilder word = new global::System.Text.StringBuilder();
			foreach (char c in text)
			{
				if (char.IsLetter(c) || char.IsDigit(c) && word.Length > 0 || c == '\'' && word.Length > 0)
				{
					word.Append(char.ToLowerInvariant(c));
					continue;
				}
				if (word.Length > 0)
				{
					words.Add(word.ToString().TrimEnd('\''));
					word.Length = 0;
				}
			}
			if (word.Length > 0)
			{
				words.Add(word.ToString().TrimEnd('\''));
			}
			return words;
		}
	}
}
