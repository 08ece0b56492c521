// Replacement for the Java runtime (JDK): java.math.BigInteger, handing on to System.Numerics.BigInteger.

using System.Globalization;
using Big = System.Numerics.BigInteger;

namespace java.math
{
	[global::System.Serializable]
	public class BigInteger : java.lang.Number, java.lang.Comparable
	{
		private readonly Big value;

		internal BigInteger(Big value)
		{
			this.value = value;
		}

		// Decimal digits with an optional sign, as Java accepts them.
		public BigInteger(string val)
		{
			if (val == null)
			{
				throw new java.lang.NullPointerException();
			}
			int start = val.Length > 0 && (val[0] == '-' || val[0] == '+') ? 1 : 0;
			if (val.Length == start)
			{
				throw new java.lang.NumberFormatException("Zero length BigInteger");
			}
			// Only ASCII digits pass this check, unlike Java's constructor, which reads digits
			// with Character.digit and so also accepts other Unicode decimal digits such as
			// fullwidth ones.
			for (int i = start; i < val.Length; i++)
			{
				if (val[i] < '0' || val[i] > '9')
				{
					throw new java.lang.NumberFormatException("For input string: \"" + val + "\"");
				}
			}
			Big parsed = Big.Parse(val.Substring(start), NumberStyles.None, CultureInfo.InvariantCulture);
			this.value = val[0] == '-' ? -parsed : parsed;
		}

		// A sign (-1, 0, 1) and a big-endian magnitude.
		public BigInteger(int signum, byte[] magnitude)
		{
			if (signum < -1 || signum > 1)
			{
				throw new java.lang.NumberFormatException("Invalid signum value");
			}
			byte[] little = new byte[magnitude.Length + 1];
			for (int i = 0; i < magnitude.Length; i++)
			{
				little[i] = magnitude[magnitude.Length - 1 - i];
			}
			Big m = new Big(little);
			if (signum == 0 && !m.IsZero)
			{
				throw new java.lang.NumberFormatException("signum-magnitude mismatch");
			}
			this.value = signum < 0 ? -m : m;
		}

		public static BigInteger valueOf(long val)
		{
			return new BigInteger(new Big(val));
		}

		internal Big toBig()
		{
			return value;
		}

		public BigInteger add(BigInteger val)
		{
			return new BigInteger(value + val.value);
		}

		public BigInteger negate()
		{
			return new BigInteger(-value);
		}

		public int compareTo(BigInteger val)
		{
			return value.CompareTo(val.value);
		}

		public int compareTo(object o)
		{
			return compareTo((BigInteger)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		// The big-endian two's-complement bytes, the fewest that hold the value.
		public byte[] toByteArray()
		{
			byte[] little = value.ToByteArray();
			byte[] big = new byte[little.Length];
			for (int i = 0; i < little.Length; i++)
			{
				big[i] = little[little.Length - 1 - i];
			}
			return big;
		}

		public override int intValue()
		{
			return unchecked((int)(long)(value & ulong.MaxValue));
		}

		public override long longValue()
		{
			return unchecked((long)(ulong)(value & ulong.MaxValue));
		}

		public override float floatValue()
		{
			return (float)doubleValue();
		}

		public override double doubleValue()
		{
			return double.Parse(value.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		}

		public override bool equals(object obj)
		{
			return obj is BigInteger other && other.value == value;
		}

		public override int hashCode()
		{
			// This uses the .NET hash, so the numbers differ from Java's BigInteger.hashCode,
			// which is computed from the sign and the magnitude words.
			return value.GetHashCode();
		}

		public override string toString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
