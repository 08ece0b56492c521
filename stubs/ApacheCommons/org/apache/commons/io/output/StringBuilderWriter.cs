// Replacement for Apache Commons IO: org.apache.commons.io.output.StringBuilderWriter, a java.io.Writer that appends to
// a java.lang.StringBuilder.

namespace org.apache.commons.io.output
{
	/// <summary>
	/// Appends written text to one builder, a new one when given null.
	/// </summary>
	public class StringBuilderWriter : java.io.Writer
	{
		private readonly java.lang.StringBuilder builder;

		public StringBuilderWriter(java.lang.StringBuilder builder)
		{
			this.builder = builder ?? new java.lang.StringBuilder();
		}

		public override void write(char[] cbuf, int off, int len)
		{
			if (cbuf != null)
			{
				builder.append(cbuf, off, len);
			}
		}

		public override void write(string str)
		{
			if (str != null)
			{
				builder.append(str);
			}
		}

		public override void flush()
		{
		}

		public override void close()
		{
		}

		public override string toString()
		{
			return builder.toString();
		}
	}
}
