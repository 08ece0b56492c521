// Replacement for the Java runtime (JDK): java.text.Collator, locale-sensitive string order, handing on to System.Globalization.CompareInfo.

using System.Globalization;

namespace java.text
{
	public abstract class Collator : java.lang.Object, java.lang.Cloneable.__Interface
	{
		internal Collator()
		{
		}

		// Java's default strength (tertiary): accents and case count, after the letters.
		public static Collator getInstance(java.util.Locale desiredLocale)
		{
			return new CultureCollator(desiredLocale.toCulture().CompareInfo);
		}

		public abstract int compare(string source, string target);

		private sealed class CultureCollator : Collator
		{
			private readonly CompareInfo compareInfo;

			internal CultureCollator(CompareInfo compareInfo)
			{
				this.compareInfo = compareInfo;
			}

			public override int compare(string source, string target)
			{
				return global::System.Math.Sign(compareInfo.Compare(source, target, CompareOptions.None));
			}
		}
	}
}
