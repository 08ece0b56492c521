namespace net.obteren.morph
{
	/// <summary>
	/// A java.util.Iterator over a .NET enumerator.
	/// </summary>
	public class JavaIterator : java.lang.Object, java.util.Iterator
	{
		private readonly System.Collections.IEnumerator enumerator;
		private bool hasPeeked;
		private bool more;

		public JavaIterator(System.Collections.IEnumerator enumerator)
		{
			this.enumerator = enumerator;
		}

		public virtual bool hasNext()
		{
			if (!hasPeeked)
			{
				more = enumerator.MoveNext();
				hasPeeked = true;
			}
			return more;
		}

		public virtual object next()
		{
			if (!hasNext())
				throw new java.util.NoSuchElementException();
			hasPeeked = false;
			return enumerator.Current;
		}

		/// <summary>Hands each remaining element to the action.</summary>
		public virtual void forEachRemaining(java.util.function.Consumer action)
		{
			while (hasNext())
				action.accept(next());
		}

		/// <summary>A .NET enumerator cannot remove from its collection.</summary>
		public virtual void remove()
		{
			throw new java.lang.UnsupportedOperationException("remove");
		}
	}
}
