// Replacement for the Java runtime (JDK): java.util.LinkedList, handing on to a .NET LinkedList.

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace java.util
{
	[global::System.Serializable]
	public class LinkedList : AbstractSequentialList, List, Deque, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private LinkedList<object> items = new LinkedList<object>();

		public LinkedList()
		{
		}

		public LinkedList(Collection c)
		{
			addAll(c);
		}

		protected LinkedList(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		public override int size()
		{
			return items.Count;
		}

		public override bool add(object e)
		{
			addLast(e);
			return true;
		}

		public override void clear()
		{
			modCount++;
			items.Clear();
		}

		public virtual void addFirst(object e)
		{
			modCount++;
			items.AddFirst(e);
		}

		public virtual void addLast(object e)
		{
			modCount++;
			items.AddLast(e);
		}

		public virtual object getFirst()
		{
			if (items.Count == 0)
			{
				throw new NoSuchElementException();
			}
			return items.First.Value;
		}

		public virtual object getLast()
		{
			if (items.Count == 0)
			{
				throw new NoSuchElementException();
			}
			return items.Last.Value;
		}

		public virtual object removeFirst()
		{
			object first = getFirst();
			modCount++;
			items.RemoveFirst();
			return first;
		}

		public virtual object removeLast()
		{
			object last = getLast();
			modCount++;
			items.RemoveLast();
			return last;
		}

		public virtual object peek()
		{
			return items.Count == 0 ? null : items.First.Value;
		}

		public virtual object peekFirst()
		{
			return peek();
		}

		public virtual void push(object e)
		{
			addFirst(e);
		}

		public virtual object pop()
		{
			return removeFirst();
		}

		public override object get(int index)
		{
			Elements.CheckIndex(index, items.Count);
			return NodeAt(index).Value;
		}

		private LinkedListNode<object> NodeAt(int index)
		{
			if (index < items.Count / 2)
			{
				LinkedListNode<object> node = items.First;
				for (int i = 0; i < index; i++)
				{
					node = node.Next;
				}
				return node;
			}
			else
			{
				LinkedListNode<object> node = items.Last;
				for (int i = items.Count - 1; i > index; i--)
				{
					node = node.Previous;
				}
				return node;
			}
		}

		public override ListIterator listIterator(int index)
		{
			Elements.CheckPosition(index, items.Count);
			return new Itr(this, index == items.Count ? null : NodeAt(index), index);
		}

		public virtual Iterator descendingIterator()
		{
			return new DescendingItr(this);
		}

		public override object[] toArray()
		{
			var array = new object[items.Count];
			items.CopyTo(array, 0);
			return array;
		}

		/// <summary>
		/// Neither this iterator nor DescendingItr keeps an expected modCount. A change made to the
		/// list other than through the iterator therefore throws no
		/// ConcurrentModificationException, unlike Java's LinkedList iterators.
		/// </summary>
		[global::System.Serializable]
		private sealed class Itr : java.lang.Object, ListIterator
		{
			private readonly LinkedList list;
			private LinkedListNode<object> nextNode;
			private LinkedListNode<object> lastReturned;
			private int index;

			internal Itr(LinkedList list, LinkedListNode<object> nextNode, int index)
			{
				this.list = list;
				this.nextNode = nextNode;
				this.index = index;
			}

			public bool hasNext()
			{
				return index < list.items.Count;
			}

			public object next()
			{
				if (nextNode == null)
				{
					throw new NoSuchElementException();
				}
				lastReturned = nextNode;
				nextNode = nextNode.Next;
				index++;
				return lastReturned.Value;
			}

			public bool hasPrevious()
			{
				return index > 0;
			}

			public object previous()
			{
				if (index <= 0)
				{
					throw new NoSuchElementException();
				}
				nextNode = nextNode == null ? list.items.Last : nextNode.Previous;
				lastReturned = nextNode;
				index--;
				return lastReturned.Value;
			}

			public int nextIndex()
			{
				return index;
			}

			public int previousIndex()
			{
				return index - 1;
			}

			public void remove()
			{
				if (lastReturned == null)
				{
					throw new java.lang.IllegalStateException();
				}
				if (lastReturned == nextNode)
				{
					nextNode = nextNode.Next;
				}
				else
				{
					index--;
				}
				list.items.Remove(lastReturned);
				list.modCount++;
				lastReturned = null;
			}

			public void set(object e)
			{
				if (lastReturned == null)
				{
					throw new java.lang.IllegalStateException();
				}
				lastReturned.Value = e;
			}

			public void add(object e)
			{
				if (nextNode == null)
				{
					list.items.AddLast(e);
				}
				else
				{
					list.items.AddBefore(nextNode, e);
				}
				list.modCount++;
				index++;
				lastReturned = null;
			}

			public void forEachRemaining(java.util.function.Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}

		[global::System.Serializable]
		private sealed class DescendingItr : java.lang.Object, Iterator
		{
			private readonly LinkedList list;
			private LinkedListNode<object> nextNode;
			private LinkedListNode<object> lastReturned;

			internal DescendingItr(LinkedList list)
			{
				this.list = list;
				this.nextNode = list.items.Last;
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
				nextNode = nextNode.Previous;
				return lastReturned.Value;
			}

			public void remove()
			{
				if (lastReturned == null)
				{
					throw new java.lang.IllegalStateException();
				}
				list.items.Remove(lastReturned);
				list.modCount++;
				lastReturned = null;
			}

			public void forEachRemaining(java.util.function.Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}
	}
}
