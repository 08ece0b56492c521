// Replacement for the Java runtime (JDK): java.util.ArrayList, handing on to a .NET List.

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace java.util
{
	[global::System.Serializable]
	public class ArrayList : AbstractList, List, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private List<object> items;

		public ArrayList()
		{
			items = new List<object>();
		}

		public ArrayList(int initialCapacity)
		{
			if (initialCapacity < 0)
			{
				throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
			}
			items = new List<object>(initialCapacity);
		}

		public ArrayList(Collection c)
		{
			items = new List<object>(c.toArray());
		}

		protected ArrayList(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		// Runs the class initializer in IKVM; nothing is left to run here.
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}

		public override int size()
		{
			return items.Count;
		}

		public override bool isEmpty()
		{
			return items.Count == 0;
		}

		public override object get(int index)
		{
			Elements.CheckIndex(index, items.Count);
			return items[index];
		}

		public override object set(int index, object element)
		{
			Elements.CheckIndex(index, items.Count);
			object old = items[index];
			items[index] = element;
			return old;
		}

		public override bool add(object e)
		{
			modCount++;
			items.Add(e);
			return true;
		}

		public override void add(int index, object element)
		{
			Elements.CheckPosition(index, items.Count);
			modCount++;
			items.Insert(index, element);
		}

		public override object remove(int index)
		{
			Elements.CheckIndex(index, items.Count);
			modCount++;
			object old = items[index];
			items.RemoveAt(index);
			return old;
		}

		public override bool remove(object o)
		{
			int index = indexOf(o);
			if (index < 0)
			{
				return false;
			}
			remove(index);
			return true;
		}

		public override int indexOf(object o)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (Objects.equals(o, items[i]))
				{
					return i;
				}
			}
			return -1;
		}

		public override void clear()
		{
			modCount++;
			items.Clear();
		}

		public override bool addAll(Collection c)
		{
			object[] elements = c.toArray();
			modCount++;
			items.AddRange(elements);
			return elements.Length != 0;
		}

		public override bool addAll(int index, Collection c)
		{
			Elements.CheckPosition(index, items.Count);
			object[] elements = c.toArray();
			modCount++;
			items.InsertRange(index, elements);
			return elements.Length != 0;
		}

		public override void removeRange(int fromIndex, int toIndex)
		{
			Elements.CheckRange(fromIndex, toIndex, items.Count);
			modCount++;
			items.RemoveRange(fromIndex, toIndex - fromIndex);
		}

		public override bool removeAll(Collection c)
		{
			if (c == null)
			{
				throw new java.lang.NullPointerException();
			}
			// modCount rises by one here and in removeIf even when nothing is removed; Java's
			// ArrayList changes it in both only when elements go, and then by the count removed.
			modCount++;
			return items.RemoveAll(c.contains) != 0;
		}

		public override bool removeIf(java.util.function.Predicate filter)
		{
			if (filter == null)
			{
				throw new java.lang.NullPointerException();
			}
			modCount++;
			return items.RemoveAll(filter.test) != 0;
		}

		public override object[] toArray()
		{
			return items.ToArray();
		}

		public override void forEach(java.util.function.Consumer action)
		{
			if (action == null)
			{
				throw new java.lang.NullPointerException();
			}
			// The loop rereads items.Count but never checks modCount, so an action that changes
			// the list raises nothing, where Java's ArrayList.forEach throws
			// ConcurrentModificationException.
			for (int i = 0; i < items.Count; i++)
			{
				action.accept(items[i]);
			}
		}

		public override void sort(Comparator c)
		{
			object[] sorted = Elements.Sorted(items, c);
			items.Clear();
			items.AddRange(sorted);
			modCount++;
		}

		// A shallow copy: the elements themselves are not copied.
		public new virtual object clone()
		{
			var copy = (ArrayList)MemberwiseClone();
			copy.items = new List<object>(items);
			copy.modCount = 0;
			return copy;
		}
	}
}
