// Replacement for Apache XML Graphics Commons (org.apache.xmlgraphics.ps.PSGenerator, which the Java 2D
// PostScript graphics hand out): writes PostScript text, one byte a character (ISO-8859-1), straight to the
// output stream, so that what was drawn is in the stream even before the document is finished.

using System.Globalization;
using System.Text;

namespace org.apache.xmlgraphics.java2d.ps
{
	public class PSGenerator : java.lang.Object
	{
		private readonly java.io.OutputStream @out;

		public PSGenerator(java.io.OutputStream @out)
		{
			this.@out = @out;
		}

		/// <summary>Writes text as it is (characters above 255 become '?').</summary>
		public virtual void write(string text)
		{
			byte[] bytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
			{
				bytes[i] = text[i] > 255 ? (byte)'?' : (byte)text[i];
			}
			@out.write(bytes, 0, bytes.Length);
		}

		/// <summary>Writes a line of text.</summary>
		public virtual void writeln(string text)
		{
			write(text + "\n");
		}

		/// <summary>A number as PostScript reads it: at most four decimals, no exponent.</summary>
		public virtual string formatDouble(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				return "0";
			}
			string text = global::System.Math.Round(value, 4).ToString("0.####", CultureInfo.InvariantCulture);
			return text == "-0" ? "0" : text;
		}

		/// <summary>A string literal: parentheses and backslashes escaped, other bytes outside printable ASCII as octal
		/// escapes, characters above 255 as '?'.</summary>
		public virtual string escapeString(string text)
		{
			StringBuilder sb = new StringBuilder("(");
			foreach (char c in text)
			{
				int b = c > 255 ? '?' : c;
				if (b == '(' || b == ')' || b == '\\')
				{
					sb.Append('\\').Append((char)b);
				}
				else if (b < 32 || b > 126)
				{
					sb.Append('\\').Append(System.Convert.ToString(b, 8).PadLeft(3, '0'));
				}
				else
				{
					sb.Append((char)b);
				}
			}
			return sb.Append(')').ToString();
		}

		public virtual void flush()
		{
			@out.flush();
		}
	}
}
