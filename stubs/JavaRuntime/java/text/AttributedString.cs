// Replacement for the Java runtime (JDK): java.text.AttributedString, text with attributes over ranges of it.

using System.Collections.Generic;

namespace java.text
{
	public class AttributedString : java.lang.Object
	{
		private readonly string text;
		private readonly List<Run> runs = new List<Run>();

		public AttributedString(string text)
		{
			if (text == null)
			{
				throw new java.lang.NullPointerException();
			}
			this.text = text;
		}

		public virtual void addAttribute(AttributedCharacterIterator.Attribute attribute, object value, int beginIndex, int endIndex)
		{
			if (attribute == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (beginIndex < 0 || endIndex > text.Length || beginIndex >= endIndex)
			{
				throw new java.lang.IllegalArgumentException("Invalid substring range");
			}
			runs.Add(new Run(attribute, value, beginIndex, endIndex));
		}

		public virtual AttributedCharacterIterator getIterator()
		{
			return new Iterator(text, runs.ToArray());
		}

		private sealed class Run
		{
			internal readonly AttributedCharacterIterator.Attribute attribute;
			internal readonly object value;
			internal readonly int begin;
			internal readonly int end;

			internal Run(AttributedCharacterIterator.Attribute attribute, object value, int begin, int end)
			{
				this.attribute = attribute;
				this.value = value;
				this.begin = begin;
				this.end = end;
			}
		}

		private sealed class Iterator : java.lang.Object, AttributedCharacterIterator
		{
			private const char DONE = '\uFFFF';

			private readonly string text;
			private readonly Run[] runs;
			private int index;

			internal Iterator(string text, Run[] runs)
			{
				this.text = text;
				this.runs = runs;
			}

			public char current()
			{
				return index < text.Length ? text[index] : DONE;
			}

			public char setIndex(int position)
			{
				if (position < 0 || position > text.Length)
				{
					throw new java.lang.IllegalArgumentException("Invalid index");
				}
				index = position;
				return current();
			}

			public int getBeginIndex()
			{
				return 0;
			}

			public int getEndIndex()
			{
				return text.Length;
			}

			// The last value set over a position wins, as in Java.
			private object valueAt(AttributedCharacterIterator.Attribute attribute, int position)
			{
				object value = null;
				foreach (Run run in runs)
				{
					if (run.attribute == attribute && position >= run.begin && position < run.end)
					{
						value = run.value;
					}
				}
				return value;
			}

			public object getAttribute(AttributedCharacterIterator.Attribute attribute)
			{
				return valueAt(attribute, index);
			}

			public int getRunLimit(AttributedCharacterIterator.Attribute attribute)
			{
				object value = valueAt(attribute, index);
				int limit = index + 1;
				while (limit < text.Length && object.Equals(valueAt(attribute, limit), value))
				{
					limit++;
				}
				return global::System.Math.Min(limit, text.Length);
			}
		}
	}
}
