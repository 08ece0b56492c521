// Replacement for the Java runtime (JDK): java.util.ArrayDeque, handing on to a .NET LinkedList (first element first).

using System.Collections.Generic;

namespace java.util
{
	[global::System.Serializable]
	public class ArrayDeque : AbstractCollection, Deque, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private readonly LinkedList<object> items = new LinkedList<object>();

		public ArrayDeque()
		{
		}

		public override int size()
		{
			return items.Count;
		}

		public override bool add(object e)
		{
			if (e == null)
			{
				throw new java.lang.NullPointerException();
			}
			items.AddLast(e);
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
			items.AddFirst(e);
		}

		public virtual object pop()
		{
			return remove();
		}

		public virtual object remove()
		{
			if (items.Count == 0)
			{
				throw new NoSuchElementException();
			}
			object first = items.First.Value;
			items.RemoveFirst();
			return first;
		}

		public virtual object peek()
		{
			return items.Count == 0 ? null : items.First.Value;
		}

		public override void clear()
		{
			items.Clear();
		}

		public override Iterator iterator()
		{
			// This iterator never checks for changes made to the deque outside it, whereas Java's
			// ArrayDeque iterators are fail-fast and throw ConcurrentModificationException.
			return new NodeIterator(items);
		}

		// An iterator over a .NET LinkedList that can remove what it returned.
		[global::System.Serializable]
		internal sealed class NodeIterator : java.lang.Object, Iterator
		{
			private readonly LinkedList<object> items;
			private LinkedListNode<object> nextNode;
			private LinkedListNode<object> lastReturned;

			internal NodeIterator(LinkedList<object> items)
			{
				this.items = items;
				this.nextNode = items.First;
			}

			public bool hasNext()
			{
				return nextNode != null;
			}

			public object next()
			{
				if (nextNode == null)
				{
					throw new NoSuchElementException();
				}
				lastReturned = nextNode;
				nextNode = nextNode.Next;
				return lastReturned.Value;
			}

			public void remove()
			{
				if (lastReturned == null)
				{
					throw new java.lang.IllegalStateException();
				}
				items.Remove(lastReturned);
				lastReturned = null;
			}

			public void forEachRemaining(java.util.function.Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}
	}
}
