// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.builder.HashCodeBuilder, the members the engine
// calls (total = total * multiplier + hash of each value).

namespace org.apache.commons.lang3.builder
{
	public class HashCodeBuilder : java.lang.Object
	{
		private readonly int multiplier;

		private int total;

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
