// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.builder.EqualsBuilder, the members the engine calls
// (equals of each pair, arrays element by element).

namespace org.apache.commons.lang3.builder
{
	public class EqualsBuilder : java.lang.Object
	{
		private bool equalsSoFar = true;

		public EqualsBuilder()
		{
		}

		public virtual EqualsBuilder appendSuper(bool superEquals)
		{
			equalsSoFar = equalsSoFar && superEquals;
			return this;
		}

		// Equal when both are null, the same object, or equal by the left one's equals; arrays are compared
		// element by element.
		public virtual EqualsBuilder append(object lhs, object rhs)
		{
			if (!equalsSoFar || ReferenceEquals(lhs, rhs))
			{
				return this;
			}
			if (lhs == null || rhs == null)
			{
				equalsSoFar = false;
				return this;
			}
			global::System.Array left = lhs as global::System.Array;
			if (left == null)
			{
				equalsSoFar = java.lang.Object.instancehelper_equals(lhs, rhs);
				return this;
			}
			global::System.Array right = rhs as global::System.Array;
			if (right == null || left.GetType() != right.GetType() || left.Length != right.Length)
			{
				equalsSoFar = false;
				return this;
			}
			for (int i = 0; i < left.Length && equalsSoFar; i++)
			{
				append(left.GetValue(i), right.GetValue(i));
			}
			return this;
		}

		public virtual EqualsBuilder append(bool lhs, bool rhs)
		{
			equalsSoFar = equalsSoFar && lhs == rhs;
			return this;
		}

		public virtual EqualsBuilder append(int lhs, int rhs)
		{
			equalsSoFar = equalsSoFar && lhs == rhs;
			return this;
		}

		public virtual EqualsBuilder append(long lhs, long rhs)
		{
			equalsSoFar = equalsSoFar && lhs == rhs;
			return this;
		}

		// Doubles compare by their bits, as Double.equals does (NaN equals NaN, 0.0 differs from -0.0).
		public virtual EqualsBuilder append(double lhs, double rhs)
		{
			return append(java.lang.Double.doubleToLongBits(lhs), java.lang.Double.doubleToLongBits(rhs));
		}

		public virtual EqualsBuilder append(float lhs, float rhs)
		{
			return append(java.lang.Float.floatToIntBits(lhs), java.lang.Float.floatToIntBits(rhs));
		}

		public virtual bool isEquals()
		{
			return equalsSoFar;
		}
	}
}
