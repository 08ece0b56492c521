// Replacement for the Java runtime (JDK): java.util.regex.PatternSyntaxException, thrown by Pattern.compile for a bad pattern.

namespace java.util.regex
{
	[global::System.Serializable]
	public class PatternSyntaxException : java.lang.IllegalArgumentException
	{
		private readonly string desc;
		private readonly string pattern;
		private readonly int index;

		public PatternSyntaxException(string desc, string regex, int index)
			: base(desc + (index >= 0 ? " near index " + index : "") + global::System.Environment.NewLine + regex)
		{
			this.desc = desc;
			this.pattern = regex;
			this.index = index;
		}

		public virtual string getDescription()
		{
			return desc;
		}

		public virtual string getPattern()
		{
			return pattern;
		}

		public virtual int getIndex()
		{
			return index;
		}
	}
}
