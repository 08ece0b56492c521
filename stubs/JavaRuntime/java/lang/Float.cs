// Replacement for the Java runtime (IKVM + JDK): java.lang.Float, the boxed Java float with Java parsing and text.

using System.Globalization;

namespace java.lang
{
	[global::System.Serializable]
	public sealed class Float : Number, Comparable
	{

		private readonly float value;

		public Float(float value)
		{
			this.value = value;
		}

		public static Float valueOf(float f)
		{
			return new Float(f);
		}

		public static Float valueOf(string s)
		{
			return new Float(parseFloat(s));
		}

		public static float parseFloat(string s)
		{
			// Narrows a parsed double, so a decimal string very close to the midpoint between two
			// floats can round twice and end one step away from Java, which rounds the text
			// straight to float.
			return (float)Double.parseDouble(s);
		}

		public static int compare(float f1, float f2)
		{
			if (f1 < f2)
			{
				return -1;
			}
			if (f1 > f2)
			{
				return 1;
			}
			int bits1 = floatToIntBits(f1);
			int bits2 = floatToIntBits(f2);
			return bits1 == bits2 ? 0 : (bits1 < bits2 ? -1 : 1);
		}

		public static int floatToIntBits(float value)
		{
			return float.IsNaN(value) ? 0x7fc00000 : floatToRawIntBits(value);
		}

		public static int floatToRawIntBits(float value)
		{
			return global::System.BitConverter.ToInt32(global::System.BitConverter.GetBytes(value), 0);
		}

		public static float intBitsToFloat(int bits)
		{
			return global::System.BitConverter.ToSingle(global::System.BitConverter.GetBytes(bits), 0);
		}

		// Java's text: the fewest digits that give the float back; plain from 10^-3 up to 10^7, else d.dddE±n.
		public static string toString(float f)
		{
			if (float.IsNaN(f))
			{
				return "NaN";
			}
			if (float.IsPositiveInfinity(f))
			{
				return "Infinity";
			}
			if (float.IsNegativeInfinity(f))
			{
				return "-Infinity";
			}
			if (f == 0)
			{
				return floatToRawIntBits(f) < 0 ? "-0.0" : "0.0";
			}
			string e = null;
			for (int precision = 6; precision <= 9; precision++)
			{
				e = ((double)f).ToString("E" + (precision - 1), CultureInfo.InvariantCulture);
				if (double.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out double back) && (float)back == f)
				{
					break;
				}
			}
			return Double.javaText(e, global::System.Math.Abs(f) >= 1e-3f && global::System.Math.Abs(f) < 1e7f);
		}

		public override int intValue()
		{
			return IKVM.Runtime.ByteCodeHelper.f2i(value);
		}

		public override long longValue()
		{
			return IKVM.Runtime.ByteCodeHelper.d2l(value);
		}

		public override float floatValue()
		{
			return value;
		}

		public override double doubleValue()
		{
			return value;
		}

		public override bool equals(object obj)
		{
			return obj is Float other && floatToIntBits(other.value) == floatToIntBits(value);
		}

		public override int hashCode()
		{
			return floatToIntBits(value);
		}

		public override string toString()
		{
			return toString(value);
		}

		public int compareTo(Float other)
		{
			return compare(value, other.value);
		}

		public int compareTo(object o)
		{
			return compareTo((Float)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}
	}
}
