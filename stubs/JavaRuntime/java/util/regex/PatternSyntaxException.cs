// Replacement for the Java runtime (JDK): java.util.regex.PatternSyntaxException, thrown by Pattern.compile for a bad pattern.

namespace java.util.regex
{
	[global::System.Serializable]
	public class PatternSyntaxException : java.lang.IllegalArgumentException
	{
		public PatternSyntaxException(string desc, string regex, int index)
			: base(desc + (index >= 0 ? " near index " + index : "") + global::System.Environment.NewLine + regex)
		{
		}
	}
}
