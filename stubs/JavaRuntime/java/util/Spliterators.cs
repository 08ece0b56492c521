// Replacement for the Java runtime (JDK): java.util.Spliterators.

namespace java.util
{
	public static class Spliterators
	{
		public static Spliterator spliteratorUnknownSize(Iterator iterator, int characteristics)
		{
			if (iterator == null)
			{
				throw new java.lang.NullPointerException();
			}
			// The characteristics argument is ignored here; Java's returned spliterator reports
			// it.
			return java.lang.Iterable.__DefaultMethods.spliterator(new Once(iterator));
		}

		// An Iterable that gives out the one iterator it was made with.
		private sealed class Once : java.lang.Object, java.lang.Iterable
		{
			private readonly Iterator it;

			internal Once(Iterator iterator)
			{
				this.it = iterator;
			}

			public Iterator iterator()
			{
				return it;
			}

			public void forEach(java.util.function.Consumer action)
			{
				java.lang.Iterable.__DefaultMethods.forEach(this, action);
			}

			public Spliterator spliterator()
			{
				return java.lang.Iterable.__DefaultMethods.spliterator(this);
			}

			public global::System.Collections.IEnumerator GetEnumerator()
			{
				return new ikvm.lang.IterableEnumerator(this);
			}
		}
	}
}
