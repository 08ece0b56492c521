// Replacement for the Java runtime (JDK): java.util.concurrent.ConcurrentLinkedDeque, a .NET LinkedList behind a lock.

using System.Collections.Generic;

namespace java.util.concurrent
{
	/// <summary>
	/// One lock on the list guards each operation here, whereas Java's ConcurrentLinkedDeque is
	/// lock-free and never blocks.
	/// </summary>
	[global::System.Serializable]
	public class ConcurrentLinkedDeque : java.util.AbstractCollection, java.util.Deque, java.io.Serializable.__Interface
	{
		private readonly LinkedList<object> items = new LinkedList<object>();

		public ConcurrentLinkedDeque()
		{
		}

		public override int size()
		{
			lock (items)
			{
				return items.Count;
			}
		}

		public override bool add(object e)
		{
			if (e == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (items)
			{
				items.AddLast(e);
			}
			return true;
		}

		public virtual void addFirst(object e)
		{
			push(e);
		}

		public virtual object peekFirst()
		{
			return peek();
		}

		public virtual object removeFirst()
		{
			return remove();
		}

		public virtual void push(object e)
		{
			if (e == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (items)
			{
				items.AddFirst(e);
			}
		}

		public virtual object pop()
		{
			return remove();
		}

		public virtual object remove()
		{
			lock (items)
			{
				if (items.Count == 0)
				{
					throw new java.util.NoSuchElementException();
				}
				object first = items.First.Value;
				items.RemoveFirst();
				return first;
			}
		}

		public virtual object peek()
		{
			lock (items)
			{
				return items.Count == 0 ? null : items.First.Value;
			}
		}

		public override void clear()
		{
			lock (items)
			{
				items.Clear();
			}
		}

		// A snapshot of the elements: iterating it does not see later changes.
		public override java.util.Iterator iterator()
		{
			lock (items)
			{
				return new java.util.ArrayList(java.util.Arrays.asList(System.Linq.Enumerable.ToArray(items))).iterator();
			}
		}
	}
}
