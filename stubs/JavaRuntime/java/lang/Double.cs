// Replacement for the Java runtime (IKVM + JDK): java.lang.Double, the boxed Java double with Java parsing and text.

using System.Globalization;
using System.Text.RegularExpressions;

namespace java.lang
{
	/// <summary>
	/// Boxed Java double; parseDouble accepts only decimal text, NaN and Infinity, so hexadecimal
	/// text such as 0x1.8p1, which Java accepts, throws NumberFormatException here.
	/// </summary>
	[global::System.Serializable]
	public sealed class Double : Number, Comparable
	{
		public const double NaN = double.NaN;

		// What Double.parseDouble accepts, after trimming: decimal with optional exponent and f/d suffix, NaN, Infinity.
		private static readonly Regex javaDecimal = new Regex("^[+-]?(NaN|Infinity|(([0-9]+\\.?[0-9]*|\\.[0-9]+)([eE][+-]?[0-9]+)?[fFdD]?))$", RegexOptions.CultureInvariant);

		private readonly double value;

		public Double(double value)
		{
			this.value = value;
		}

		public Double(string s)
		{
			this.value = parseDouble(s);
		}

		public static Double valueOf(double d)
		{
			return new Double(d);
		}

		public static Double valueOf(string s)
		{
			return new Double(parseDouble(s));
		}

		public static double parseDouble(string s)
		{
			if (s == null)
			{
				throw new NullPointerException();
			}
			string text = String.instancehelper_trim(s);
			if (text.Length == 0)
			{
				throw new NumberFormatException("empty String");
			}
			if (!javaDecimal.IsMatch(text))
			{
				throw Long.forInputString(s);
			}
			bool negative = text[0] == '-';
			string body = text[0] == '-' || text[0] == '+' ? text.Substring(1) : text;
			if (body == "NaN")
			{
				return double.NaN;
			}
			if (body == "Infinity")
			{
				return negative ? double.NegativeInfinity : double.PositiveInfinity;
			}
			char last = body[body.Length - 1];
			if (last == 'f' || last == 'F' || last == 'd' || last == 'D')
			{
				body = body.Substring(0, body.Length - 1);
			}
			double result = double.Parse(body, NumberStyles.Float, CultureInfo.InvariantCulture);
			return negative ? -result : result;
		}

		public static bool isNaN(double v)
		{
			return double.IsNaN(v);
		}

		public static bool isInfinite(double v)
		{
			return double.IsInfinity(v);
		}

		// Java's order: -0.0 before 0.0, NaN after everything and equal to itself.
		public static int compare(double d1, double d2)
		{
			if (d1 < d2)
			{
				return -1;
			}
			if (d1 > d2)
			{
				return 1;
			}
			long bits1 = doubleToLongBits(d1);
			long bits2 = doubleToLongBits(d2);
			return bits1 == bits2 ? 0 : (bits1 < bits2 ? -1 : 1);
		}

		public static long doubleToLongBits(double value)
		{
			return double.IsNaN(value) ? 0x7ff8000000000000L : global::System.BitConverter.DoubleToInt64Bits(value);
		}

		public static long doubleToRawLongBits(double value)
		{
			return global::System.BitConverter.DoubleToInt64Bits(value);
		}

		public static int hashCode(double value)
		{
			return Long.hashCode(doubleToLongBits(value));
		}

		// Java's text: the fewest digits that give the value back; plain from 10^-3 up to 10^7, else d.dddE±n.
		public static string toString(double d)
		{
			if (double.IsNaN(d))
			{
				return "NaN";
			}
			if (double.IsPositiveInfinity(d))
			{
				return "Infinity";
			}
			if (double.IsNegativeInfinity(d))
			{
				return "-Infinity";
			}
			if (d == 0)
			{
				return doubleToRawLongBits(d) < 0 ? "-0.0" : "0.0";
			}
			string e = null;
			for (int precision = 15; precision <= 17; precision++)
			{
				e = d.ToString("E" + (precision - 1), CultureInfo.InvariantCulture);
				if (double.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out double back) && back == d)
				{
					break;
				}
			}
			return javaText(e, global::System.Math.Abs(d) >= 1e-3 && global::System.Math.Abs(d) < 1e7);
		}

		// From .NET "E" text (-d.ddddE+xxx) to the Java form.
		internal static string javaText(string e, bool plain)
		{
			bool negative = e[0] == '-';
			if (negative)
			{
				e = e.Substring(1);
			}
			int ePos = e.IndexOf('E');
			int exponent = int.Parse(e.Substring(ePos + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
			string digits = e.Substring(0, ePos).Replace(".", "").TrimEnd('0');
			if (digits.Length == 0)
			{
				digits = "0";
			}
			var text = new global::System.Text.StringBuilder();
			if (negative)
			{
				text.Append('-');
			}
			if (plain)
			{
				if (exponent < 0)
				{
					text.Append("0.").Append('0', -exponent - 1).Append(digits);
				}
				else if (digits.Length <= exponent + 1)
				{
					text.Append(digits).Append('0', exponent + 1 - digits.Length).Append(".0");
				}
				else
				{
					text.Append(digits, 0, exponent + 1).Append('.').Append(digits, exponent + 1, digits.Length - exponent - 1);
				}
			}
			else
			{
				text.Append(digits[0]).Append('.').Append(digits.Length > 1 ? digits.Substring(1) : "0").Append('E').Append(exponent);
			}
			return text.ToString();
		}

		public override int intValue()
		{
			return IKVM.Runtime.ByteCodeHelper.d2i(value);
		}

		public override long longValue()
		{
			return IKVM.Runtime.ByteCodeHelper.d2l(value);
		}

		public override float floatValue()
		{
			return (float)value;
		}

		public override double doubleValue()
		{
			return value;
		}

		public bool isNaN()
		{
			return double.IsNaN(value);
		}

		public bool isInfinite()
		{
			return double.IsInfinity(value);
		}

		public override bool equals(object obj)
		{
			return obj is Double other && doubleToLongBits(other.value) == doubleToLongBits(value);
		}

		public override int hashCode()
		{
			return hashCode(value);
		}

		public override string toString()
		{
			return toString(value);
		}

		public int compareTo(Double other)
		{
			return compare(value, other.value);
		}

		public int compareTo(object o)
		{
			return compareTo((Double)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
