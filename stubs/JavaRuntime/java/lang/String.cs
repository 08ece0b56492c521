// Replacement for the Java runtime (IKVM + JDK): java.lang.String, the Java members of System.String as IKVM's instancehelper_* statics.

using System.Text.RegularExpressions;

namespace java.lang
{
	public static partial class String
	{
		public static int instancehelper_length(string s)
		{
			return s.Length;
		}

		public static bool instancehelper_isEmpty(string s)
		{
			return s.Length == 0;
		}

		public static char instancehelper_charAt(string s, int index)
		{
			if (index < 0 || index >= s.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
			return s[index];
		}

		public static bool instancehelper_equals(string s, object other)
		{
			return other is string t && string.Equals(s, t, global::System.StringComparison.Ordinal);
		}

		public static bool instancehelper_equalsIgnoreCase(string s, string other)
		{
			return other != null && s.Length == other.Length && compareIgnoringCase(s, other) == 0;
		}

		// Java's hash: s[0]*31^(n-1) + ... + s[n-1], wrapping in 32 bits.
		public static int instancehelper_hashCode(string s)
		{
			int h = 0;
			foreach (char c in s)
			{
				h = unchecked(31 * h + c);
			}
			return h;
		}

		// Lexicographic order of the UTF-16 code units, then of the lengths.
		public static int instancehelper_compareTo(string s, string other)
		{
			int n = global::System.Math.Min(s.Length, other.Length);
			for (int i = 0; i < n; i++)
			{
				if (s[i] != other[i])
				{
					return s[i] - other[i];
				}
			}
			return s.Length - other.Length;
		}

		public static int instancehelper_compareTo(string s, object other)
		{
			return instancehelper_compareTo(s, (string)other);
		}

		// Orders strings as compareToIgnoreCase does.
		public static readonly java.util.Comparator CASE_INSENSITIVE_ORDER = new java.util.Comparator.Lambda((a, b) => compareIgnoringCase((string)a, (string)b));

		public static int instancehelper_compareToIgnoreCase(string s, string other)
		{
			return compareIgnoringCase(s, other);
		}

		internal static int compareIgnoringCase(string s, string other)
		{
			int n = global::System.Math.Min(s.Length, other.Length);
			for (int i = 0; i < n; i++)
			{
				char c1 = s[i];
				char c2 = other[i];
				if (c1 != c2)
				{
					c1 = char.ToUpperInvariant(c1);
					c2 = char.ToUpperInvariant(c2);
					if (c1 != c2)
					{
						c1 = char.ToLowerInvariant(c1);
						c2 = char.ToLowerInvariant(c2);
						if (c1 != c2)
						{
							return c1 - c2;
						}
					}
				}
			}
			return s.Length - other.Length;
		}

		public static string instancehelper_concat(string s, string other)
		{
			return other.Length == 0 ? s : s + other;
		}

		public static bool instancehelper_contains(string s, CharSequence sequence)
		{
			return s.IndexOf(sequence.toString(), global::System.StringComparison.Ordinal) >= 0;
		}

		public static bool instancehelper_startsWith(string s, string prefix)
		{
			return s.StartsWith(prefix, global::System.StringComparison.Ordinal);
		}

		public static bool instancehelper_endsWith(string s, string suffix)
		{
			return s.EndsWith(suffix, global::System.StringComparison.Ordinal);
		}

		public static int instancehelper_indexOf(string s, int ch)
		{
			return instancehelper_indexOf(s, ch, 0);
		}

		public static int instancehelper_indexOf(string s, int ch, int fromIndex)
		{
			if (fromIndex < 0)
			{
				fromIndex = 0;
			}
			if (fromIndex >= s.Length)
			{
				return -1;
			}
			// A negative ch, or one above 0x10FFFF, makes char.ConvertFromUtf32 throw here, where
			// Java's indexOf returns -1.
			if (ch < char.MinValue || ch > char.MaxValue)
			{
				return s.IndexOf(char.ConvertFromUtf32(ch), fromIndex, global::System.StringComparison.Ordinal);
			}
			return s.IndexOf((char)ch, fromIndex);
		}

		public static int instancehelper_indexOf(string s, string str)
		{
			return s.IndexOf(str, global::System.StringComparison.Ordinal);
		}

		public static int instancehelper_indexOf(string s, string str, int fromIndex)
		{
			if (fromIndex < 0)
			{
				fromIndex = 0;
			}
			if (fromIndex > s.Length)
			{
				return str.Length == 0 ? s.Length : -1;
			}
			return s.IndexOf(str, fromIndex, global::System.StringComparison.Ordinal);
		}

		public static int instancehelper_lastIndexOf(string s, int ch)
		{
			return instancehelper_lastIndexOf(s, ch, s.Length - 1);
		}

		public static int instancehelper_lastIndexOf(string s, int ch, int fromIndex)
		{
			if (fromIndex < 0)
			{
				return -1;
			}
			if (fromIndex >= s.Length)
			{
				fromIndex = s.Length - 1;
			}
			if (s.Length == 0)
			{
				return -1;
			}
			// The cast keeps only the low 16 bits, so a supplementary code point is searched for
			// as a single wrong char, unlike Java, which looks for its surrogate pair.
			return s.LastIndexOf((char)ch, fromIndex);
		}

		public static int instancehelper_lastIndexOf(string s, string str)
		{
			return instancehelper_lastIndexOf(s, str, s.Length);
		}

		// The last occurrence starting at or before fromIndex.
		public static int instancehelper_lastIndexOf(string s, string str, int fromIndex)
		{
			if (fromIndex < 0)
			{
				return -1;
			}
			int start = global::System.Math.Min(fromIndex, s.Length - str.Length);
			for (int i = start; i >= 0; i--)
			{
				if (string.CompareOrdinal(s, i, str, 0, str.Length) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		public static string instancehelper_substring(string s, int beginIndex)
		{
			return instancehelper_substring(s, beginIndex, s.Length);
		}

		public static string instancehelper_substring(string s, int beginIndex, int endIndex)
		{
			if (beginIndex < 0)
			{
				throw new StringIndexOutOfBoundsException(beginIndex);
			}
			if (endIndex > s.Length)
			{
				throw new StringIndexOutOfBoundsException(endIndex);
			}
			if (endIndex < beginIndex)
			{
				throw new StringIndexOutOfBoundsException(endIndex - beginIndex);
			}
			return s.Substring(beginIndex, endIndex - beginIndex);
		}

		public static char[] instancehelper_toCharArray(string s)
		{
			return s.ToCharArray();
		}

		public static void instancehelper_getChars(string s, int srcBegin, int srcEnd, char[] dst, int dstBegin)
		{
			if (srcBegin < 0 || srcEnd > s.Length || srcBegin > srcEnd)
			{
				throw new StringIndexOutOfBoundsException(srcBegin < 0 ? srcBegin : srcEnd);
			}
			// A dst too short for the copy raises .NET's ArgumentOutOfRangeException from CopyTo,
			// not the IndexOutOfBoundsException Java throws.
			s.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
		}

		// Java trims every char up to and including the space, not the Unicode white space .NET trims.
		public static string instancehelper_trim(string s)
		{
			int start = 0;
			int end = s.Length;
			while (start < end && s[start] <= ' ')
			{
				start++;
			}
			while (end > start && s[end - 1] <= ' ')
			{
				end--;
			}
			return start == 0 && end == s.Length ? s : s.Substring(start, end - start);
		}

		public static string instancehelper_toLowerCase(string s)
		{
			// Lower-cases with invariant rules, where Java's no-argument toLowerCase uses the
			// default locale.
			return s.ToLowerInvariant();
		}

		public static string instancehelper_toUpperCase(string s)
		{
			// Java maps some chars to several, such as ß to SS, while ToUpperInvariant changes one
			// char at a time and keeps ß.
			return s.ToUpperInvariant();
		}

		public static string instancehelper_replace(string s, char oldChar, char newChar)
		{
			return s.Replace(oldChar, newChar);
		}

		public static string instancehelper_replace(string s, CharSequence target, CharSequence replacement)
		{
			string from = target.toString();
			string to = replacement.toString();
			if (from.Length == 0)
			{
				// Java puts the replacement before every char and at the end.
				var text = new global::System.Text.StringBuilder(to);
				foreach (char c in s)
				{
					text.Append(c).Append(to);
				}
				return text.ToString();
			}
			return s.Replace(from, to);
		}

		public static bool instancehelper_matches(string s, string regex)
		{
			return javaRegex(regex, true).IsMatch(s);
		}

		public static string instancehelper_replaceAll(string s, string regex, string replacement)
		{
			return javaRegex(regex, false).Replace(s, netReplacement(replacement));
		}

		public static string instancehelper_replaceFirst(string s, string regex, string replacement)
		{
			return javaRegex(regex, false).Replace(s, netReplacement(replacement), 1);
		}

		public static string[] instancehelper_split(string s, string regex)
		{
			return instancehelper_split(s, regex, 0);
		}

		// Java's split: a zero-width match at the start gives no leading empty string; limit 0 drops trailing empty strings.
		public static string[] instancehelper_split(string s, string regex, int limit)
		{
			var parts = new global::System.Collections.Generic.List<string>();
			bool limited = limit > 0;
			int index = 0;
			for (Match match = javaRegex(regex, false).Match(s); match.Success; match = match.NextMatch())
			{
				if (!limited || parts.Count < limit - 1)
				{
					if (index == 0 && match.Index == 0 && match.Length == 0)
					{
						continue;
					}
					parts.Add(s.Substring(index, match.Index - index));
					index = match.Index + match.Length;
				}
				else if (parts.Count == limit - 1)
				{
					parts.Add(s.Substring(index));
					index = match.Index + match.Length;
				}
			}
			if (index == 0)
			{
				return new string[] { s };
			}
			if (!limited || parts.Count < limit)
			{
				parts.Add(s.Substring(index));
			}
			if (limit == 0)
			{
				int size = parts.Count;
				while (size > 0 && parts[size - 1].Length == 0)
				{
					size--;
				}
				parts.RemoveRange(size, parts.Count - size);
			}
			return parts.ToArray();
		}

		private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<string, Regex> regexes = new global::System.Collections.Concurrent.ConcurrentDictionary<string, Regex>();

		// The Java pattern as a .NET regex (translated where the two syntaxes differ, as java.util.regex.Pattern does).
		private static Regex javaRegex(string regex, bool whole)
		{
			return regexes.GetOrAdd((whole ? "W" : "P") + regex, key =>
			{
				string translated = java.util.regex.Pattern.Translate(regex);
				return new Regex(whole ? "\\A(?:" + translated + ")\\z" : translated, RegexOptions.CultureInvariant);
			});
		}

		// A Java replacement string as a .NET one: "\x" is a literal x, "$n" a group, and other '$' are doubled.
		private static string netReplacement(string replacement)
		{
			var text = new global::System.Text.StringBuilder();
			for (int i = 0; i < replacement.Length; i++)
			{
				char c = replacement[i];
				if (c == '\\')
				{
					i++;
					if (i >= replacement.Length)
					{
						throw new IllegalArgumentException("character to be escaped is missing");
					}
					text.Append(replacement[i] == '$' ? "$$" : replacement[i].ToString());
				}
				else if (c == '$')
				{
					if (i + 1 >= replacement.Length)
					{
						throw new IllegalArgumentException("Illegal group reference: group index is missing");
					}
					// A '$' before any char is passed on; Java throws for a '$' not followed by a
					// digit or '{', while .NET keeps a reference that names no group as literal
					// text.
					text.Append('$');
				}
				else
				{
					text.Append(c);
				}
			}
			return text.ToString();
		}

		public static string format(string format, params object[] args)
		{
			return formatWith(global::System.Globalization.CultureInfo.CurrentCulture, format, args);
		}

		private static readonly Regex formatSpecifier = new Regex("%(\\d+\\$)?([-#+ 0,(<]*)?(\\d+)?(\\.\\d+)?([tT])?([a-zA-Z%])", RegexOptions.CultureInvariant);

		// Java's Formatter: %[index$][flags][width][.precision]conversion, with the number symbols of the culture.
		internal static string formatWith(global::System.Globalization.CultureInfo culture, string format, object[] args)
		{
			if (format == null)
			{
				throw new NullPointerException();
			}
			args = args ?? new object[] { null };
			var text = new global::System.Text.StringBuilder();
			int ordinary = 0;
			int last = -1;
			int index = 0;
			while (index < format.Length)
			{
				int percent = format.IndexOf('%', index);
				if (percent < 0)
				{
					text.Append(format, index, format.Length - index);
					break;
				}
				text.Append(format, index, percent - index);
				Match m = formatSpecifier.Match(format, percent);
				if (!m.Success || m.Index != percent)
				{
					string rest = percent + 1 < format.Length ? format.Substring(percent + 1, 1) : "%";
					throw new IllegalArgumentException("Unknown format conversion: '" + rest + "'");
				}
				index = m.Index + m.Length;
				string flags = m.Groups[2].Value;
				int width = m.Groups[3].Success ? int.Parse(m.Groups[3].Value, global::System.Globalization.CultureInfo.InvariantCulture) : -1;
				int precision = m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1), global::System.Globalization.CultureInfo.InvariantCulture) : -1;
				char conversion = m.Groups[6].Value[0];
				// Java's date and time conversions (%t, %T) are not supported and throw here.
				if (m.Groups[5].Success)
				{
					throw new IllegalArgumentException("Unknown format conversion: '" + m.Groups[5].Value + conversion + "'");
				}
				string value;
				if (conversion == '%')
				{
					value = "%";
				}
				else if (conversion == 'n')
				{
					text.Append(global::System.Environment.NewLine);
					continue;
				}
				else
				{
					int argIndex;
					if (flags.IndexOf('<') >= 0)
					{
						argIndex = last;
					}
					else if (m.Groups[1].Success)
					{
						argIndex = int.Parse(m.Groups[1].Value.TrimEnd('$'), global::System.Globalization.CultureInfo.InvariantCulture) - 1;
					}
					else
					{
						argIndex = ordinary++;
					}
					if (argIndex < 0 || argIndex >= args.Length)
					{
						throw new IllegalArgumentException("Format specifier '" + m.Value + "'");
					}
					last = argIndex;
					value = formatOne(culture, args[argIndex], char.ToLowerInvariant(conversion), flags, width, precision);
					if (char.IsUpper(conversion))
					{
						value = value.ToUpperInvariant();
					}
				}
				// Java throws MissingFormatWidthException for the '-' or '0' flag without a width,
				// while here those flags are silently ignored.
				if (width > value.Length)
				{
					bool zeroPad = flags.IndexOf('0') >= 0 && flags.IndexOf('-') < 0 && "doxXeEfgG".IndexOf(conversion) >= 0;
					if (zeroPad)
					{
						int signLength = value.Length > 0 && (value[0] == '-' || value[0] == '+' || value[0] == ' ' || value[0] == '(') ? 1 : 0;
						if (value.StartsWith("0x") || value.StartsWith("0X"))
						{
							signLength = 2;
						}
						value = value.Substring(0, signLength) + new string('0', width - value.Length) + value.Substring(signLength);
					}
					else if (flags.IndexOf('-') >= 0)
					{
						value = value.PadRight(width);
					}
					else
					{
						value = value.PadLeft(width);
					}
				}
				text.Append(value);
			}
			return text.ToString();
		}

		private static string formatOne(global::System.Globalization.CultureInfo culture, object arg, char conversion, string flags, int width, int precision)
		{
			switch (conversion)
			{
				case 'b':
					{
						string b = arg == null ? "false" : (arg is bool v ? (v ? "true" : "false") : (arg is Boolean w ? w.toString() : "true"));
						return precision >= 0 && precision < b.Length ? b.Substring(0, precision) : b;
					}
				case 'h':
					{
						string h = arg == null ? "null" : Integer.toHexString(Object.instancehelper_hashCode(arg));
						return precision >= 0 && precision < h.Length ? h.Substring(0, precision) : h;
					}
				case 's':
					{
						string str = valueOf(arg);
						return precision >= 0 && precision < str.Length ? str.Substring(0, precision) : str;
					}
				case 'c':
					{
						if (arg == null)
						{
							return "null";
						}
						switch (arg)
						{
							case char c: return c.ToString();
							case Character ch: return ch.charValue().ToString();
							case int i: return char.ConvertFromUtf32(i);
							case Integer ii: return char.ConvertFromUtf32(ii.intValue());
							case byte y: return ((char)y).ToString();
							case short sh: return ((char)sh).ToString();
						}
						// java.lang.Byte and java.lang.Short objects fall through to badConversion
						// here, while Java's %c accepts them; an invalid int code point throws
						// .NET's ArgumentOutOfRangeException instead of
						// IllegalFormatCodePointException.
						throw badConversion(conversion, arg);
					}
				case 'd':
				case 'o':
				case 'x':
					{
						if (arg == null)
						{
							return "null";
						}
						long l;
						int bits;
						switch (arg)
						{
							case int i: l = i; bits = 32; break;
							case long lv: l = lv; bits = 64; break;
							case short sh: l = sh; bits = 16; break;
							case byte y: l = (sbyte)y; bits = 8; break;
							case sbyte sy: l = sy; bits = 8; break;
							case Integer ii: l = ii.intValue(); bits = 32; break;
							case Long ll: l = ll.longValue(); bits = 64; break;
							case Short ss: l = ss.shortValue(); bits = 16; break;
							case Byte bb: l = (sbyte)bb.byteValue(); bits = 8; break;
							default: throw badConversion(conversion, arg);
						}
						if (conversion == 'd')
						{
							return formatInteger(culture, l, flags);
						}
						ulong u = bits == 64 ? unchecked((ulong)l) : unchecked((ulong)l) & ((1UL << bits) - 1);
						string digits = conversion == 'x' ? Long.toUnsignedString(u, 4) : Long.toUnsignedString(u, 3);
						if (flags.IndexOf('#') >= 0)
						{
							digits = (conversion == 'x' ? "0x" : "0") + digits;
						}
						return digits;
					}
				case 'e':
				case 'f':
				case 'g':
					{
						if (arg == null)
						{
							return "null";
						}
						double d;
						switch (arg)
						{
							case double dv: d = dv; break;
							case float fv: d = fv; break;
							case Double dd: d = dd.doubleValue(); break;
							case Float ff: d = ff.doubleValue(); break;
							case Number n when !(n is Integer || n is Long || n is Short || n is Byte): d = n.doubleValue(); break;
							default: throw badConversion(conversion, arg);
						}
						return formatFloating(culture, d, conversion, flags, precision < 0 ? 6 : precision);
					}
				// Conversions Java supports but this switch lacks, such as 'a', throw here.
				default:
					throw new IllegalArgumentException("Conversion = '" + conversion + "'");
			}
		}

		private static IllegalArgumentException badConversion(char conversion, object arg)
		{
			return new IllegalArgumentException(conversion + " != " + Class.of(arg.GetType()).getName());
		}

		// Sign, grouping and parentheses of a Java integral conversion.
		private static string formatInteger(global::System.Globalization.CultureInfo culture, long l, string flags)
		{
			bool negative = l < 0;
			string digits = negative ? (l == long.MinValue ? "9223372036854775808" : (-l).ToString(global::System.Globalization.CultureInfo.InvariantCulture)) : l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
			if (flags.IndexOf(',') >= 0)
			{
				digits = group(digits, culture.NumberFormat.NumberGroupSeparator);
			}
			return sign(negative, digits, flags);
		}

		private static string sign(bool negative, string digits, string flags)
		{
			if (negative)
			{
				return flags.IndexOf('(') >= 0 ? "(" + digits + ")" : "-" + digits;
			}
			if (flags.IndexOf('+') >= 0)
			{
				return "+" + digits;
			}
			return flags.IndexOf(' ') >= 0 ? " " + digits : digits;
		}

		private static string group(string digits, string separator)
		{
			var grouped = new global::System.Text.StringBuilder();
			for (int i = 0; i < digits.Length; i++)
			{
				if (i > 0 && (digits.Length - i) % 3 == 0)
				{
					grouped.Append(separator);
				}
				grouped.Append(digits[i]);
			}
			return grouped.ToString();
		}

		private static string formatFloating(global::System.Globalization.CultureInfo culture, double d, char conversion, string flags, int precision)
		{
			if (double.IsNaN(d))
			{
				return "NaN";
			}
			if (double.IsInfinity(d))
			{
				return d > 0 ? (flags.IndexOf('+') >= 0 ? "+Infinity" : "Infinity") : (flags.IndexOf('(') >= 0 ? "(Infinity)" : "-Infinity");
			}
			bool negative = d < 0 || (d == 0 && Double.doubleToRawLongBits(d) < 0);
			double magnitude = global::System.Math.Abs(d);
			if (conversion == 'g')
			{
				if (precision == 0)
				{
					precision = 1;
				}
				double rounded = magnitude == 0 ? 0 : double.Parse(magnitude.ToString("E" + (precision - 1), global::System.Globalization.CultureInfo.InvariantCulture), global::System.Globalization.CultureInfo.InvariantCulture);
				if (rounded != 0 && (rounded < 1e-4 || rounded >= global::System.Math.Pow(10, precision)))
				{
					conversion = 'e';
					precision = precision - 1;
				}
				else
				{
					int exponent = rounded == 0 ? 0 : (int)global::System.Math.Floor(global::System.Math.Log10(rounded));
					conversion = 'f';
					precision = global::System.Math.Max(0, precision - exponent - 1);
				}
			}
			string body;
			if (conversion == 'e')
			{
				string e = magnitude.ToString((precision == 0 ? "0" : "0." + new string('0', precision)) + "e+00", global::System.Globalization.CultureInfo.InvariantCulture);
				body = e.Replace(".", culture.NumberFormat.NumberDecimalSeparator);
			}
			else
			{
				body = magnitude.ToString("F" + precision, global::System.Globalization.CultureInfo.InvariantCulture);
				int point = body.IndexOf('.');
				string whole = point < 0 ? body : body.Substring(0, point);
				string fraction = point < 0 ? "" : body.Substring(point + 1);
				if (flags.IndexOf(',') >= 0)
				{
					whole = group(whole, culture.NumberFormat.NumberGroupSeparator);
				}
				body = fraction.Length > 0 || flags.IndexOf('#') >= 0 ? whole + culture.NumberFormat.NumberDecimalSeparator + fraction : whole;
			}
			return sign(negative, body, flags);
		}

		public static string valueOf(object obj)
		{
			return obj == null ? "null" : Object.instancehelper_toString(obj);
		}

		public static string valueOf(int i)
		{
			return Integer.toString(i);
		}

		public static string valueOf(long l)
		{
			return Long.toString(l);
		}

		public static string valueOf(double d)
		{
			return Double.toString(d);
		}

		public static string valueOf(bool b)
		{
			return b ? "true" : "false";
		}

		public static string valueOf(char c)
		{
			return c.ToString();
		}

		// The Java constructors of String.
		public static string newhelper(char[] value)
		{
			return new string(value);
		}

		public static string newhelper(char[] value, int offset, int count)
		{
			if (offset < 0 || count < 0 || offset > value.Length - count)
			{
				throw new StringIndexOutOfBoundsException(offset < 0 ? offset : offset + count);
			}
			return new string(value, offset, count);
		}

		public static string newhelper(byte[] bytes)
		{
			// Always UTF-8, where Java decodes with the platform's default charset.
			return global::System.Text.Encoding.UTF8.GetString(bytes);
		}

		public static byte[] instancehelper_getBytes(string s)
		{
			// Likewise UTF-8 rather than the default charset.
			return global::System.Text.Encoding.UTF8.GetBytes(s);
		}

		public static string newhelper(byte[] bytes, string charsetName)
		{
			return java.nio.charset.Charset.encodingFor(charsetName).GetString(bytes);
		}

		public static string newhelper(byte[] bytes, java.nio.charset.Charset charset)
		{
			return charset.Encoding.GetString(bytes);
		}

		public static byte[] instancehelper_getBytes(string s, string charsetName)
		{
			return java.nio.charset.Charset.encodingFor(charsetName).GetBytes(s);
		}

		public static byte[] instancehelper_getBytes(string s, java.nio.charset.Charset charset)
		{
			return charset.Encoding.GetBytes(s);
		}
	}
}
