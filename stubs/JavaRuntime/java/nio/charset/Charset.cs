// Replacement for the Java runtime (JDK): java.nio.charset.Charset, a named character encoding handed on to System.Text.Encoding.

using System.Text;

namespace java.nio.charset
{
	public class Charset : java.lang.Object
	{
		private readonly string canonicalName;

		private readonly Encoding encoding;

		private Charset(string canonicalName, Encoding encoding)
		{
			this.canonicalName = canonicalName;
			this.encoding = encoding;
		}

		internal Encoding Encoding
		{
			get { return encoding; }
		}

		internal static Charset of(string canonicalName, Encoding encoding)
		{
			return new Charset(canonicalName, encoding);
		}

		// The .NET encoding for a Java charset name, or UnsupportedEncodingException as the java.io constructors throw.
		internal static Encoding encodingFor(string charsetName)
		{
			if (charsetName == null)
			{
				throw new java.lang.NullPointerException("charsetName");
			}
			Encoding e = lookup(charsetName);
			if (e == null)
			{
				throw new java.io.UnsupportedEncodingException(charsetName);
			}
			return e;
		}

		private static Encoding lookup(string charsetName)
		{
			// Spaces around a name are trimmed here, while Java rejects such a name as
			// unsupported.
			string name = charsetName.Trim().ToUpperInvariant();
			switch (name)
			{
				case "UTF-8":
				case "UTF8":
					return new UTF8Encoding(false);
				case "US-ASCII":
				case "ASCII":
					return Encoding.ASCII;
				case "ISO-8859-1":
				case "ISO8859_1":
				case "ISO8859-1":
				case "LATIN1":
					return Encoding.GetEncoding(28591);
				// Plain UTF-16 here neither writes nor heeds a byte-order mark, unlike Java's,
				// which writes a big-endian mark and honours one.
				case "UTF-16":
				case "UTF-16BE":
				case "UNICODEBIGUNMARKED":
					return new UnicodeEncoding(true, false);
				case "UTF-16LE":
				case "UNICODELITTLEUNMARKED":
					return new UnicodeEncoding(false, false);
			}
			if (name.StartsWith("CP") && int.TryParse(name.Substring(2), out int codePage))
			{
				name = "windows-" + codePage;
				if (codePage < 1250 || codePage > 1258)
				{
					name = "IBM" + codePage.ToString("000");
				}
			}
			try
			{
				return Encoding.GetEncoding(name);
			}
			catch (global::System.ArgumentException)
			{
				return null;
			}
		}

		public override string toString()
		{
			return canonicalName;
		}

		public override bool equals(object obj)
		{
			return obj is Charset other && other.canonicalName == canonicalName;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(canonicalName);
		}
	}
}
