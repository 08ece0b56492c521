// Replacement for the Java runtime (IKVM + JDK): ikvm.lang.IterableEnumerator, a .NET enumerator over a java.lang.Iterable for foreach.

namespace ikvm.lang
{
	public sealed class IterableEnumerator : System.Collections.IEnumerator
	{
		private readonly java.lang.Iterable iterable;
		private java.util.Iterator iterator;
		private object current;

		public IterableEnumerator(java.lang.Iterable iterable)
		{
			this.iterable = iterable;
		}

		public object Current
		{
			get { return current; }
		}

		public bool MoveNext()
		{
			if (iterator == null)
			{
				iterator = iterable.iterator();
			}
			if (iterator.hasNext())
			{
				current = iterator.next();
				return true;
			}
			current = null;
			return false;
		}

		public void Reset()
		{
			iterator = null;
			current = null;
		}
	}
}
