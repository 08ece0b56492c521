// Replacement for the Java runtime (JDK): java.util.function.Predicate, with the IKVM __DefaultMethods and the hashed static names as called.

namespace java.util.function
{
	/// <summary>
	/// Java's static Predicate.isEqual and Predicate.not have no counterpart here.
	/// </summary>
	public interface Predicate
	{
		bool test(object t);

		Predicate and(Predicate other);

		Predicate negate();

		Predicate or(Predicate other);

		public static Predicate __n25bf7eae7cd432260432898c(Predicate predicate, Predicate other)
		{
			return __DefaultMethods.and(predicate, other);
		}

		public static Predicate __nb80c15481f5b7b3aabb3d495(Predicate predicate)
		{
			return __DefaultMethods.negate(predicate);
		}

		public static Predicate __n5ac97d0c1e6e613eb5ff74ff(Predicate predicate, Predicate other)
		{
			return __DefaultMethods.or(predicate, other);
		}

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static Predicate and(Predicate predicate, Predicate other)
			{
				if (other == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda(t => predicate.test(t) && other.test(t));
			}

			public static Predicate negate(Predicate predicate)
			{
				return new Lambda(t => !predicate.test(t));
			}

			public static Predicate or(Predicate predicate, Predicate other)
			{
				if (other == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda(t => predicate.test(t) || other.test(t));
			}
		}

		internal sealed class Lambda : java.lang.Object, Predicate
		{
			private readonly global::System.Func<object, bool> function;

			internal Lambda(global::System.Func<object, bool> function)
			{
				this.function = function;
			}

			public bool test(object t)
			{
				return function(t);
			}

			public Predicate and(Predicate other)
			{
				return __DefaultMethods.and(this, other);
			}

			public Predicate negate()
			{
				return __DefaultMethods.negate(this);
			}

			public Predicate or(Predicate other)
			{
				return __DefaultMethods.or(this, other);
			}
		}
	}
}
