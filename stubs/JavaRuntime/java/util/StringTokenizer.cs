// Replacement for the Java runtime (JDK): java.util.StringTokenizer, splitting a string at any of a set of delimiter characters.

namespace java.util
{
	public class StringTokenizer : java.lang.Object
	{
		private readonly string str;
		private readonly bool retDelims;
		private string delimiters;
		private int currentPosition;

		public StringTokenizer(string str)
			: this(str, " \t\n\r\f", false)
		{
		}

		public StringTokenizer(string str, string delim)
			: this(str, delim, false)
		{
		}

		public StringTokenizer(string str, string delim, bool returnDelims)
		{
			if (str == null)
			{
				throw new java.lang.NullPointerException();
			}
			this.str = str;
			this.delimiters = delim;
			this.retDelims = returnDelims;
		}

		private bool isDelimiter(char c)
		{
			// Delimiters are matched one UTF-16 char at a time; Java's StringTokenizer matches a
			// supplementary delimiter as one code point.
			return delimiters != null && delimiters.IndexOf(c) >= 0;
		}

		private int skipDelimiters(int position)
		{
			if (delimiters == null)
			{
				throw new java.lang.NullPointerException();
			}
			while (!retDelims && position < str.Length && isDelimiter(str[position]))
			{
				position++;
			}
			return position;
		}

		private int scanToken(int position)
		{
			int start = position;
			while (position < str.Length && !isDelimiter(str[position]))
			{
				position++;
			}
			if (retDelims && start == position && position < str.Length)
			{
				position++;
			}
			return position;
		}

		public virtual bool hasMoreTokens()
		{
			return skipDelimiters(currentPosition) < str.Length;
		}

		public virtual bool hasMoreElements()
		{
			return hasMoreTokens();
		}

		public virtual string nextToken()
		{
			currentPosition = skipDelimiters(currentPosition);
			if (currentPosition >= str.Length)
			{
				throw new NoSuchElementException();
			}
			int start = currentPosition;
			currentPosition = scanToken(currentPosition);
			return str.Substring(start, currentPosition - start);
		}

		public virtual string nextToken(string delim)
		{
			delimiters = delim;
			return nextToken();
		}
	}
}
