// Replacement for the Java runtime (JDK): java.util.TreeMap, a .NET List of entries kept in Comparator or Comparable order of the keys.

using System.Collections.Generic;

namespace java.util
{
	/// <summary>
	/// A sorted List searched by binary search stands in for Java's red-black tree, so put and
	/// remove shift entries and take linear time, not logarithmic.
	/// </summary>
	[global::System.Serializable]
	public class TreeMap : AbstractMap, SortedMap, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private readonly Comparator order;

		private readonly List<SimpleEntry> entries = new List<SimpleEntry>();

		public TreeMap()
		{
		}

		public TreeMap(Comparator comparator)
		{
			this.order = comparator;
		}

		// The index of the key, or the complement of where it would go.
		private int Search(object key)
		{
			if (key == null && order == null)
			{
				throw new java.lang.NullPointerException();
			}
			int low = 0;
			int high = entries.Count - 1;
			while (low <= high)
			{
				int mid = (low + high) >> 1;
				int c = Elements.Compare(order, entries[mid].getKey(), key);
				if (c < 0)
				{
					low = mid + 1;
				}
				else if (c > 0)
				{
					high = mid - 1;
				}
				else
				{
					return mid;
				}
			}
			return ~low;
		}

		public override int size()
		{
			return entries.Count;
		}

		public override bool containsKey(object key)
		{
			return Search(key) >= 0;
		}

		public override object get(object key)
		{
			int index = Search(key);
			return index >= 0 ? entries[index].getValue() : null;
		}

		public override object put(object key, object value)
		{
			if (entries.Count == 0)
			{
				// Java checks the type (and null) of the first key by comparing it with itself.
				Elements.Compare(order, key, key);
			}
			int index = Search(key);
			if (index >= 0)
			{
				return entries[index].setValue(value);
			}
			entries.Insert(~index, new SimpleEntry(key, value));
			return null;
		}

		public override object remove(object key)
		{
			int index = Search(key);
			if (index < 0)
			{
				return null;
			}
			object old = entries[index].getValue();
			entries.RemoveAt(index);
			return old;
		}

		public override void clear()
		{
			entries.Clear();
		}

		/// <summary>
		/// The copy's setValue changes only the copy, whereas the entry Java returns throws
		/// UnsupportedOperationException.
		/// </summary>
		public virtual Map.Entry firstEntry()
		{
			return entries.Count == 0 ? null : new SimpleEntry(entries[0].getKey(), entries[0].getValue());
		}

		public virtual object lastKey()
		{
			if (entries.Count == 0)
			{
				throw new NoSuchElementException();
			}
			return entries[entries.Count - 1].getKey();
		}

		public override Set entrySet()
		{
			return new EntryView(this);
		}

		[global::System.Serializable]
		private sealed class EntryView : AbstractSet
		{
			private readonly TreeMap map;

			internal EntryView(TreeMap map)
			{
				this.map = map;
			}

			public override Iterator iterator()
			{
				return new EntryIterator(map);
			}

			public override int size()
			{
				return map.entries.Count;
			}

			public override void clear()
			{
				map.entries.Clear();
			}
		}

		/// <summary>
		/// Never throws ConcurrentModificationException, whereas Java's iterator fails fast when
		/// the map changes outside it.
		/// </summary>
		[global::System.Serializable]
		private sealed class EntryIterator : java.lang.Object, Iterator
		{
			private readonly TreeMap map;
			private int index;
			private SimpleEntry lastReturned;

			internal EntryIterator(TreeMap map)
			{
				this.map = map;
			}

			public bool hasNext()
			{
				return index < map.entries.Count;
			}

			public object next()
			{
				if (index >= map.entries.Count)
				{
					throw new NoSuchElementException();
				}
				lastReturned = map.entries[index++];
				return lastReturned;
			}

			public void remove()
			{
				if (lastReturned == null)
				{
					throw new java.lang.IllegalStateException();
				}
				map.entries.RemoveAt(--index);
				lastReturned = null;
			}

			public void forEachRemaining(java.util.function.Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}
	}
}
