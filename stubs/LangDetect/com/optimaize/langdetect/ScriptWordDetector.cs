// Replacement for Optimaize language-detector (not one of its types): the detector LanguageDetectorBuilder builds.
// The writing system with most of the text's letters decides: a script one language writes (Hangul: Korean, Thai,
// Greek...) gives that language; Japanese kana among Han characters give Japanese, Han alone Chinese; in Arabic script
// the letters only Persian or Urdu write tell those apart from Arabic. In an alphabet several languages share (Latin,
// Cyrillic) the language whose most frequent words the text holds most often wins, if it has at least two such words
// and half again as many as the next language. Anything else is absent.

namespace com.optimaize.langdetect
{
	internal sealed class ScriptWordDetector : java.lang.Object, LanguageDetector
	{
		private readonly com.optimaize.langdetect.ngram.NgramExtractor extractor;

		private readonly com.optimaize.langdetect.profiles.BuiltInProfile[] profiles;

		internal ScriptWordDetector(com.optimaize.langdetect.ngram.NgramExtractor extractor, com.optimaize.langdetect.profiles.BuiltInProfile[] profiles)
		{
			this.extractor = extractor;
			this.profiles = profiles;
		}

		public com.google.common.@base.Optional detect(java.lang.CharSequence text)
		{
			string s = text.toString();
			global::System.Collections.Generic.Dictionary<Script, int> counts = new global::System.Collections.Generic.Dictionary<Script, int>();
			int letters = 0;
			foreach (char c in s)
			{
				Script script = Scripts.of(c);
				if (script == Script.NONE)
				{
					continue;
				}
				letters++;
				counts[script] = (counts.TryGetValue(script, out int n) ? n : 0) + 1;
			}
			if (letters == 0)
			{
				return com.google.common.@base.Optional.absent();
			}
			// Kana with Han is Japanese, whichever of the two is more frequent.
			int kana = counts.TryGetValue(Script.KANA, out int k) ? k : 0;
			int han = counts.TryGetValue(Script.HAN, out int h) ? h : 0;
			Script dominant = Script.NONE;
			int best = 0;
			foreach (global::System.Collections.Generic.KeyValuePair<Script, int> entry in counts)
			{
				int count = entry.Key == Script.KANA || entry.Key == Script.HAN ? kana + han : entry.Value;
				if (count > best)
				{
					best = count;
					dominant = entry.Key == Script.HAN && kana > 0 ? Script.KANA : entry.Key;
				}
			}
			if (best * 2 < letters)
			{
				return com.google.common.@base.Optional.absent();
			}
			global::System.Collections.Generic.List<com.optimaize.langdetect.profiles.BuiltInProfile> candidates = new global::System.Collections.Generic.List<com.optimaize.langdetect.profiles.BuiltInProfile>();
			foreach (com.optimaize.langdetect.profiles.BuiltInProfile profile in profiles)
			{
				if (profile.script == dominant)
				{
					candidates.Add(profile);
				}
			}
			com.optimaize.langdetect.profiles.BuiltInProfile chosen = candidates.Count == 1 && candidates[0].words.Count == 0 ? candidates[0] : null;
			if (chosen == null && candidates.Count > 1 && candidates.TrueForAll(p => p.words.Count == 0))
			{
				chosen = byMarkers(s, candidates);
			}
			else if (chosen == null && candidates.Count > 0)
			{
				chosen = byWords(s, candidates);
			}
			return chosen == null ? com.google.common.@base.Optional.absent() : com.google.common.@base.Optional.of(chosen.getLocale());
		}

		// The language whose own letters the text holds; the language without such letters when there are none.
		private static com.optimaize.langdetect.profiles.BuiltInProfile byMarkers(string text, global::System.Collections.Generic.List<com.optimaize.langdetect.profiles.BuiltInProfile> candidates)
		{
			com.optimaize.langdetect.profiles.BuiltInProfile plain = null;
			foreach (com.optimaize.langdetect.profiles.BuiltInProfile profile in candidates)
			{
				if (profile.markers == null)
				{
					plain = profile;
				}
				else if (text.IndexOfAny(profile.markers.ToCharArray()) >= 0)
				{
					return profile;
				}
			}
			return plain;
		}

		private com.optimaize.langdetect.profiles.BuiltInProfile byWords(string text, global::System.Collections.Generic.List<com.optimaize.langdetect.profiles.BuiltInProfile> candidates)
		{
			global::System.Collections.Generic.List<string> words = extractor.extractWords(text);
			com.optimaize.langdetect.profiles.BuiltInProfile first = null;
			int firstScore = 0;
			int secondScore = 0;
			foreach (com.optimaize.langdetect.profiles.BuiltInProfile profile in candidates)
			{
				int score = 0;
				foreach (string word in words)
				{
					if (profile.words.Contains(word))
					{
						score++;
					}
				}
				if (score > firstScore)
				{
					secondScore = firstScore;
					firstScore = score;
					first = profile;
				}
				else if (score > secondScore)
				{
					secondScore = score;
				}
			}
			return firstScore >= 2 && firstScore * 2 >= secondScore * 3 ? first : null;
		}
	}
}
