// Replacement for the Java runtime (JDK): java.util.AbstractList, the list members written over get(int) and size().

namespace java.util
{
	[global::System.Serializable]
	public abstract class AbstractList : AbstractCollection, List
	{
		// Counts structural changes, so that iterators over sublists see them.
		[global::System.NonSerialized]
		protected internal int modCount;

		protected AbstractList()
		{
		}

		public abstract object get(int index);

		public override bool add(object e)
		{
			add(size(), e);
			return true;
		}

		public virtual object set(int index, object element)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual void add(int index, object element)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual object remove(int index)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		/// <summary>
		/// Java's AbstractList also has lastIndexOf; this stub does not.
		/// </summary>
		public virtual int indexOf(object o)
		{
			for (int i = 0, n = size(); i < n; i++)
			{
				if (Objects.equals(o, get(i)))
				{
					return i;
				}
			}
			return -1;
		}

		public override bool contains(object o)
		{
			return indexOf(o) >= 0;
		}

		public override void clear()
		{
			removeRange(0, size());
		}

		public virtual bool addAll(int index, Collection c)
		{
			Elements.CheckPosition(index, size());
			object[] elements = c.toArray();
			foreach (object e in elements)
			{
				add(index++, e);
			}
			return elements.Length != 0;
		}

		public override Iterator iterator()
		{
			return listIterator();
		}

		public virtual ListIterator listIterator()
		{
			return listIterator(0);
		}

		public virtual ListIterator listIterator(int index)
		{
			Elements.CheckPosition(index, size());
			return new Itr(this, index);
		}

		public virtual List subList(int fromIndex, int toIndex)
		{
			Elements.CheckRange(fromIndex, toIndex, size());
			return new SubList(this, fromIndex, toIndex);
		}

		public virtual void sort(Comparator c)
		{
			object[] sorted = Elements.Sorted(toArray(), c);
			for (int i = 0; i < sorted.Length; i++)
			{
				set(i, sorted[i]);
			}
			// Java's default List.sort leaves modCount alone; this stub increments it.
			modCount++;
		}

		// Java removeRange is protected; the project's subclasses override it as public.
		public virtual void removeRange(int fromIndex, int toIndex)
		{
			ListIterator it = listIterator(fromIndex);
			for (int i = fromIndex; i < toIndex; i++)
			{
				it.next();
				it.remove();
			}
		}

		public override bool equals(object o)
		{
			if (ReferenceEquals(o, this))
			{
				return true;
			}
			if (!(o is List other))
			{
				return false;
			}
			Iterator a = iterator();
			Iterator b = other.iterator();
			while (a.hasNext() && b.hasNext())
			{
				if (!Objects.equals(a.next(), b.next()))
				{
					return false;
				}
			}
			return !(a.hasNext() || b.hasNext());
		}

		public override int hashCode()
		{
			int hash = 1;
			for (Iterator it = iterator(); it.hasNext();)
			{
				hash = unchecked(31 * hash + Elements.Hash(it.next()));
			}
			return hash;
		}

		// A list iterator over get/set/add/remove by index.
		[global::System.Serializable]
		internal class Itr : java.lang.Object, ListIterator
		{
			/// <summary>
			/// Unlike Java's iterator, this one never compares modCount, so changing the list
			/// outside it throws no ConcurrentModificationException.
			/// </summary>
			private readonly AbstractList list;
			private int cursor;
			private int lastReturned = -1;

			internal Itr(AbstractList list, int index)
			{
				this.list = list;
				this.cursor = index;
			}

			public bool hasNext()
			{
				return cursor < list.size();
			}

			public object next()
			{
				if (cursor >= list.size())
				{
					throw new NoSuchElementException();
				}
				lastReturned = cursor;
				return list.get(cursor++);
			}

			public bool hasPrevious()
			{
				return cursor > 0;
			}

			public object previous()
			{
				if (cursor <= 0)
				{
					throw new NoSuchElementException();
				}
				lastReturned = --cursor;
				return list.get(cursor);
			}

			public int nextIndex()
			{
				return cursor;
			}

			public int previousIndex()
			{
				return cursor - 1;
			}

			public void remove()
			{
				if (lastReturned < 0)
				{
					throw new java.lang.IllegalStateException();
				}
				list.remove(lastReturned);
				cursor = lastReturned;
				lastReturned = -1;
			}

			public void set(object e)
			{
				if (lastReturned < 0)
				{
					throw new java.lang.IllegalStateException();
				}
				list.set(lastReturned, e);
			}

			public void add(object e)
			{
				list.add(cursor++, e);
				lastReturned = -1;
			}

			public void forEachRemaining(java.util.function.Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}

		// A view of a range of a list; changes go through to the list.
		[global::System.Serializable]
		internal sealed class SubList : AbstractList
		{
			/// <summary>
			/// Unlike Java's sublist, this view never checks modCount, so changes made straight to
			/// the backing list are not detected and can leave offset and count stale.
			/// </summary>
			private readonly AbstractList list;
			private readonly int offset;
			private int count;

			internal SubList(AbstractList list, int fromIndex, int toIndex)
			{
				this.list = list;
				this.offset = fromIndex;
				this.count = toIndex - fromIndex;
			}

			public override int size()
			{
				return count;
			}

			public override object get(int index)
			{
				Elements.CheckIndex(index, count);
				return list.get(offset + index);
			}

			public override object set(int index, object element)
			{
				Elements.CheckIndex(index, count);
				return list.set(offset + index, element);
			}

			public override void add(int index, object element)
			{
				Elements.CheckPosition(index, count);
				list.add(offset + index, element);
				count++;
			}

			public override object remove(int index)
			{
				Elements.CheckIndex(index, count);
				object removed = list.remove(offset + index);
				count--;
				return removed;
			}

			public override void removeRange(int fromIndex, int toIndex)
			{
				list.removeRange(offset + fromIndex, offset + toIndex);
				count -= toIndex - fromIndex;
			}
		}
	}
}
