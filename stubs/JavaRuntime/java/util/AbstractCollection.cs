// Replacement for the Java runtime (JDK): java.util.AbstractCollection, the collection members written over iterator() and size().

namespace java.util
{
	[global::System.Serializable]
	public abstract class AbstractCollection : java.lang.Object, Collection
	{
		protected AbstractCollection()
		{
		}

		public abstract Iterator iterator();

		public abstract int size();

		public virtual bool isEmpty()
		{
			return size() == 0;
		}

		public virtual bool contains(object o)
		{
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (Objects.equals(o, it.next()))
				{
					return true;
				}
			}
			return false;
		}

		public virtual object[] toArray()
		{
			var list = new global::System.Collections.Generic.List<object>(size());
			for (Iterator it = iterator(); it.hasNext();)
			{
				list.Add(it.next());
			}
			return list.ToArray();
		}

		public virtual object[] toArray(object[] a)
		{
			return Elements.ToArray(toArray(), a);
		}

		public virtual bool add(object e)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual bool remove(object o)
		{
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (Objects.equals(o, it.next()))
				{
					it.remove();
					return true;
				}
			}
			return false;
		}

		public virtual bool addAll(Collection c)
		{
			bool modified = false;
			// Java iterates c directly; this stub adds from a snapshot taken by c.toArray(), so
			// changes to c during the loop are not seen.
			foreach (object e in c.toArray())
			{
				if (add(e))
				{
					modified = true;
				}
			}
			return modified;
		}

		public virtual bool removeAll(Collection c)
		{
			if (c == null)
			{
				throw new java.lang.NullPointerException();
			}
			bool modified = false;
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (c.contains(it.next()))
				{
					it.remove();
					modified = true;
				}
			}
			return modified;
		}

		public virtual bool removeIf(java.util.function.Predicate filter)
		{
			if (filter == null)
			{
				throw new java.lang.NullPointerException();
			}
			bool removed = false;
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (filter.test(it.next()))
				{
					it.remove();
					removed = true;
				}
			}
			return removed;
		}

		public virtual void clear()
		{
			for (Iterator it = iterator(); it.hasNext();)
			{
				it.next();
				it.remove();
			}
		}

		public virtual void forEach(java.util.function.Consumer action)
		{
			java.lang.Iterable.__DefaultMethods.forEach(this, action);
		}

		public virtual Spliterator spliterator()
		{
			return java.lang.Iterable.__DefaultMethods.spliterator(this);
		}

		public virtual java.util.stream.Stream stream()
		{
			return new java.util.stream.Pipeline(this);
		}

		public override string toString()
		{
			var text = new global::System.Text.StringBuilder("[");
			for (Iterator it = iterator(); it.hasNext();)
			{
				object e = it.next();
				text.Append(ReferenceEquals(e, this) ? "(this Collection)" : java.lang.String.valueOf(e));
				if (it.hasNext())
				{
					text.Append(", ");
				}
			}
			return text.Append(']').ToString();
		}

		// foreach over the collection walks its Java iterator.
		public global::System.Collections.IEnumerator GetEnumerator()
		{
			return new ikvm.lang.IterableEnumerator(this);
		}
	}
}
