// Replacement for the Java runtime (JDK): java.time.format.FormatStyle, the Java enum of localized date and time styles.

namespace java.time.format
{
	[global::System.Serializable]
	public sealed class FormatStyle : java.lang.Enum
	{
		public static readonly FormatStyle SHORT = new FormatStyle("SHORT", 3);

		private FormatStyle(string name, int ordinal)
			: base(name, ordinal)
		{
		}
	}
}
