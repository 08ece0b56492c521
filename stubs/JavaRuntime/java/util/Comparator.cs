// Replacement for the Java runtime (JDK): java.util.Comparator, with the IKVM __DefaultMethods and the hashed static names as called.

namespace java.util
{
	/// <summary>
	/// Declares comparingInt as its only static factory; the JDK's comparing, comparingLong,
	/// comparingDouble, naturalOrder, nullsFirst and nullsLast are absent here.
	/// </summary>
	public interface Comparator
	{
		int compare(object o1, object o2);

		bool equals(object obj);

		Comparator reversed();

		Comparator thenComparing(Comparator other);

		Comparator thenComparing(java.util.function.Function keyExtractor, Comparator keyComparator);

		Comparator thenComparing(java.util.function.Function keyExtractor);

		Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor);

		Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor);

		Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor);

		public static Comparator comparingInt(java.util.function.ToIntFunction keyExtractor)
		{
			if (keyExtractor == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new Lambda((a, b) => java.lang.Integer.compare(keyExtractor.applyAsInt(a), keyExtractor.applyAsInt(b)));
		}

		public static Comparator __n0fc25931f46fc65a052dbe47(Comparator comparator)
		{
			return __DefaultMethods.reversed(comparator);
		}

		public static Comparator __n992a14a2cb15bee3f22bad92(Comparator comparator, Comparator other)
		{
			return __DefaultMethods.thenComparing(comparator, other);
		}

		public static Comparator __n992a14a2cb15bee3f22bad92(Comparator comparator, java.util.function.Function keyExtractor, Comparator keyComparator)
		{
			return __DefaultMethods.thenComparing(comparator, keyExtractor, keyComparator);
		}

		public static Comparator __n992a14a2cb15bee3f22bad92(Comparator comparator, java.util.function.Function keyExtractor)
		{
			return __DefaultMethods.thenComparing(comparator, keyExtractor);
		}

		public static Comparator __nb04b953c84fde04b7646fdaf(Comparator comparator, java.util.function.ToIntFunction keyExtractor)
		{
			return __DefaultMethods.thenComparingInt(comparator, keyExtractor);
		}

		public static Comparator __na9863834c1fecd6e3862a9ac(Comparator comparator, java.util.function.ToLongFunction keyExtractor)
		{
			return __DefaultMethods.thenComparingLong(comparator, keyExtractor);
		}

		public static Comparator __nf585929e0bbd59de4c59f838(Comparator comparator, java.util.function.ToDoubleFunction keyExtractor)
		{
			return __DefaultMethods.thenComparingDouble(comparator, keyExtractor);
		}

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static Comparator reversed(Comparator comparator)
			{
				// Always wraps anew, so reversing twice gives a double wrapper, while the JDK's
				// reversed goes through Collections.reverseOrder, which gives back the original
				// comparator.
				return new Lambda((a, b) => comparator.compare(b, a));
			}

			public static Comparator thenComparing(Comparator comparator, Comparator other)
			{
				if (other == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda((a, b) =>
				{
					int result = comparator.compare(a, b);
					return result != 0 ? result : other.compare(a, b);
				});
			}

			public static Comparator thenComparing(Comparator comparator, java.util.function.Function keyExtractor, Comparator keyComparator)
			{
				if (keyExtractor == null || keyComparator == null)
				{
					throw new java.lang.NullPointerException();
				}
				return thenComparing(comparator, new Lambda((a, b) => keyComparator.compare(keyExtractor.apply(a), keyExtractor.apply(b))));
			}

			public static Comparator thenComparing(Comparator comparator, java.util.function.Function keyExtractor)
			{
				if (keyExtractor == null)
				{
					throw new java.lang.NullPointerException();
				}
				return thenComparing(comparator, new Lambda((a, b) => Elements.CompareNatural(keyExtractor.apply(a), keyExtractor.apply(b))));
			}

			public static Comparator thenComparingInt(Comparator comparator, java.util.function.ToIntFunction keyExtractor)
			{
				return thenComparing(comparator, comparingInt(keyExtractor));
			}

			public static Comparator thenComparingLong(Comparator comparator, java.util.function.ToLongFunction keyExtractor)
			{
				if (keyExtractor == null)
				{
					throw new java.lang.NullPointerException();
				}
				return thenComparing(comparator, new Lambda((a, b) => java.lang.Long.compare(keyExtractor.applyAsLong(a), keyExtractor.applyAsLong(b))));
			}

			public static Comparator thenComparingDouble(Comparator comparator, java.util.function.ToDoubleFunction keyExtractor)
			{
				if (keyExtractor == null)
				{
					throw new java.lang.NullPointerException();
				}
				return thenComparing(comparator, new Lambda((a, b) => java.lang.Double.compare(keyExtractor.applyAsDouble(a), keyExtractor.applyAsDouble(b))));
			}
		}

		// The comparators made here and in java.util: a compare function with the default methods.
		[global::System.Serializable]
		internal class Lambda : java.lang.Object, Comparator
		{
			private readonly global::System.Func<object, object, int> function;

			internal Lambda(global::System.Func<object, object, int> function)
			{
				this.function = function;
			}

			public virtual int compare(object o1, object o2)
			{
				return function(o1, o2);
			}

			public Comparator reversed()
			{
				return __DefaultMethods.reversed(this);
			}

			public Comparator thenComparing(Comparator other)
			{
				return __DefaultMethods.thenComparing(this, other);
			}

			public Comparator thenComparing(java.util.function.Function keyExtractor, Comparator keyComparator)
			{
				return __DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return __DefaultMethods.thenComparing(this, keyExtractor);
			}

			public Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return __DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return __DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return __DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
		}
	}
}
