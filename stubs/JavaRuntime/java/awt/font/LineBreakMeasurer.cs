// Replacement for the Java runtime (JDK): java.awt.font.LineBreakMeasurer, which cuts styled text into lines that fit a width, at word breaks.

using global::System.Collections.Generic;

namespace java.awt.font
{
	public sealed class LineBreakMeasurer : java.lang.Object
	{
		private readonly List<TextLayout.Run> runs;
		private readonly string text;
		private readonly FontRenderContext frc;
		private int position;

		public LineBreakMeasurer(java.text.AttributedCharacterIterator text, FontRenderContext frc)
		{
			runs = TextLayout.readRuns(text);
			global::System.Text.StringBuilder all = new global::System.Text.StringBuilder();
			foreach (TextLayout.Run run in runs)
			{
				all.Append(run.text);
			}
			this.text = all.ToString();
			this.frc = frc;
		}

		// The runs of the text from start to end.
		private List<TextLayout.Run> slice(int start, int end)
		{
			List<TextLayout.Run> slice = new List<TextLayout.Run>();
			int runStart = 0;
			foreach (TextLayout.Run run in runs)
			{
				int runEnd = runStart + run.text.Length;
				int from = global::System.Math.Max(start, runStart);
				int to = global::System.Math.Min(end, runEnd);
				if (from < to)
				{
					slice.Add(run.with(run.text.Substring(from - runStart, to - from)));
				}
				runStart = runEnd;
			}
			return slice;
		}

		private bool fits(int end, float wrappingWidth)
		{
			int spaces;
			return new TextLayout(slice(position, end), frc).visibleAdvance(out spaces) <= wrappingWidth;
		}

		// The next line: as many words as fit (the spaces after them hang at its end), or as many characters when one word does not fit; null at the end.
		public TextLayout nextLayout(float wrappingWidth)
		{
			if (position >= text.Length)
			{
				return null;
			}
			int best = fits(text.Length, wrappingWidth) ? text.Length : -1;
			int lastFit = -1;
			for (int i = position + 1; best < 0 && i <= text.Length; i++)
			{
				bool wordEnd = i == text.Length || (char.IsWhiteSpace(text[i - 1]) && !char.IsWhiteSpace(text[i]));
				if (!wordEnd)
				{
					continue;
				}
				if (!fits(i, wrappingWidth))
				{
					best = lastFit;
					break;
				}
				lastFit = i;
			}
			if (best < 0)
			{
				best = position + 1;
				while (best < text.Length && fits(best + 1, wrappingWidth))
				{
					best++;
				}
			}
			TextLayout layout = new TextLayout(slice(position, best), frc);
			position = best;
			return layout;
		}
	}
}
