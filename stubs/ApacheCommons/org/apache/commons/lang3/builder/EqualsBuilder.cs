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

		public virtual bool isEquals()
		{
			return equalsSoFar;
		}
	}
}
