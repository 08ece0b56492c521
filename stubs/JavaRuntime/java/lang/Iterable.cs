// Replacement for the Java runtime (IKVM + JDK): java.lang.Iterable, also a .NET IEnumerable so foreach works over Java collections.

namespace java.lang
{
	public interface Iterable : global::System.Collections.IEnumerable
	{
		java.util.Iterator iterator();

		void forEach(java.util.function.Consumer action);

		java.util.Spliterator spliterator();

		public static void __forEach(Iterable iterable, java.util.function.Consumer action)
		{
			__DefaultMethods.forEach(iterable, action);
		}

		public static java.util.Spliterator __spliterator(Iterable iterable)
		{
			return __DefaultMethods.spliterator(iterable);
		}

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static void forEach(Iterable iterable, java.util.function.Consumer action)
			{
				if (action == null)
				{
					throw new NullPointerException();
				}
				for (java.util.Iterator it = iterable.iterator(); it.hasNext();)
				{
					action.accept(it.next());
				}
			}

			public static java.util.Spliterator spliterator(Iterable iterable)
			{
				return new IteratorSpliterator(iterable.iterator());
			}
		}

		// A sequential spliterator over an iterator.
		private sealed class IteratorSpliterator : Object, java.util.Spliterator
		{
			private readonly java.util.Iterator iterator;

			internal IteratorSpliterator(java.util.Iterator iterator)
			{
				this.iterator = iterator;
			}

			public bool tryAdvance(java.util.function.Consumer action)
			{
				if (action == null)
				{
					throw new NullPointerException();
				}
				if (!iterator.hasNext())
				{
					return false;
				}
				action.accept(iterator.next());
				return true;
			}
		}
	}
}
