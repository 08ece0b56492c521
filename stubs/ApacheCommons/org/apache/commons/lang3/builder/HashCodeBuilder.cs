// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.builder.HashCodeBuilder, the members the engine
// calls (total = total * multiplier + hash of each value).

namespace org.apache.commons.lang3.builder
{
	public class HashCodeBuilder : java.lang.Object
	{
		private readonly int multiplier;

		private int total;

		public HashCodeBuilder() : this(17, 37)
		{
		}

		// Both numbers must be odd, as in Commons Lang.
		public HashCodeBuilder(int initialOddNumber, int multiplierOddNumber)
		{
			if (initialOddNumber % 2 == 0)
			{
				throw new java.lang.IllegalArgumentException("HashCodeBuilder requires an odd initial value");
			}
			if (multiplierOddNumber % 2 == 0)
			{
				throw new java.lang.IllegalArgumentException("HashCodeBuilder requires an odd multiplier");
			}
			this.total = initialOddNumber;
			this.multiplier = multiplierOddNumber;
		}

		public virtual HashCodeBuilder appendSuper(int superHashCode)
		{
			unchecked
			{
				total = total * multiplier + superHashCode;
			}
			return this;
		}

		// A null adds 0, an array each of its elements, any other object its hashCode.
		public virtual HashCodeBuilder append(object value)
		{
			global::System.Array array = value as global::System.Array;
			if (array != null)
			{
				foreach (object element in array)
				{
					append(element);
				}
				return this;
			}
			return appendSuper(value == null ? 0 : java.lang.Object.instancehelper_hashCode(value));
		}

		public virtual HashCodeBuilder append(bool value)
		{
			return appendSuper(value ? 0 : 1);
		}

		public virtual HashCodeBuilder append(int value)
		{
			return appendSuper(value);
		}

		public virtual HashCodeBuilder append(long value)
		{
			return appendSuper((int)(value ^ (long)((ulong)value >> 32)));
		}

		public virtual HashCodeBuilder append(double value)
		{
			return append(java.lang.Double.doubleToLongBits(value));
		}

		public virtual HashCodeBuilder append(float value)
		{
			return appendSuper(java.lang.Float.floatToIntBits(value));
		}

		public virtual int toHashCode()
		{
			return total;
		}

		public override int hashCode()
		{
			return toHashCode();
		}
	}
}
