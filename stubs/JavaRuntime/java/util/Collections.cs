// Replacement for the Java runtime (JDK): java.util.Collections, sorting, reversing and the fixed and unmodifiable collections.

namespace java.util
{
	public static class Collections
	{
		public static bool addAll(Collection c, params object[] elements)
		{
			bool modified = false;
			foreach (object e in elements)
			{
				if (c.add(e))
				{
					modified = true;
				}
			}
			return modified;
		}

		public static List emptyList()
		{
			// Makes a new list on each call, unlike the JDK, which returns one shared empty list,
			// so two results here are never the same object.
			return new FixedList(new object[0], false);
		}

		public static Map emptyMap()
		{
			// Makes a new map on each call, where the JDK returns one shared empty map.
			return new EmptyMap();
		}

		public static List singletonList(object o)
		{
			return new FixedList(new object[] { o }, false);
		}

		public static List nCopies(int n, object o)
		{
			if (n < 0)
			{
				throw new java.lang.IllegalArgumentException("List length = " + n);
			}
			var elements = new object[n];
			for (int i = 0; i < n; i++)
			{
				elements[i] = o;
			}
			return new FixedList(elements, false);
		}

		public static List unmodifiableList(List list)
		{
			if (list == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new UnmodifiableList(list);
		}

		public static void sort(List list)
		{
			list.sort(null);
		}

		public static void sort(List list, Comparator c)
		{
			list.sort(c);
		}

		public static void reverse(List list)
		{
			for (int i = 0, j = list.size() - 1; i < j; i++, j--)
			{
				list.set(i, list.set(j, list.get(i)));
			}
		}

		public static Comparator reverseOrder()
		{
			return new Comparator.Lambda((a, b) => Elements.CompareNatural(b, a));
		}

		public static Comparator reverseOrder(Comparator cmp)
		{
			if (cmp == null)
			{
				return reverseOrder();
			}
			// Wraps the comparator even when it is itself a reversal, whereas the JDK gives back
			// the comparator it reversed; the order is the same.
			return new Comparator.Lambda((a, b) => cmp.compare(b, a));
		}

		public static object max(Collection coll)
		{
			return max(coll, null);
		}

		public static object max(Collection coll, Comparator comp)
		{
			Iterator it = coll.iterator();
			object candidate = it.next();
			while (it.hasNext())
			{
				object next = it.next();
				if (Elements.Compare(comp, next, candidate) > 0)
				{
					candidate = next;
				}
			}
			return candidate;
		}

		// A list over an array: fixed in size; set writes through to the array unless read-only.
		[global::System.Serializable]
		internal sealed class FixedList : AbstractList, java.io.Serializable.__Interface
		{
			private readonly object[] elements;
			private readonly bool settable;

			internal FixedList(object[] elements, bool settable)
			{
				this.elements = elements;
				this.settable = settable;
			}

			public override int size()
			{
				return elements.Length;
			}

			public override object get(int index)
			{
				Elements.CheckIndex(index, elements.Length);
				return elements[index];
			}

			public override object set(int index, object element)
			{
				if (!settable)
				{
					throw new java.lang.UnsupportedOperationException();
				}
				Elements.CheckIndex(index, elements.Length);
				object old = elements[index];
				elements[index] = element;
				return old;
			}

			public override object[] toArray()
			{
				return (object[])elements.Clone();
			}

			public override void sort(Comparator c)
			{
				if (!settable && elements.Length > 1)
				{
					throw new java.lang.UnsupportedOperationException();
				}
				object[] sorted = Elements.Sorted(elements, c);
				global::System.Array.Copy(sorted, elements, sorted.Length);
			}
		}

		[global::System.Serializable]
		private sealed class UnmodifiableList : AbstractList, java.io.Serializable.__Interface
		{
			private readonly List list;

			internal UnmodifiableList(List list)
			{
				this.list = list;
			}

			public override int size()
			{
				return list.size();
			}

			public override object get(int index)
			{
				return list.get(index);
			}

			public override bool contains(object o)
			{
				return list.contains(o);
			}

			public override int indexOf(object o)
			{
				return list.indexOf(o);
			}

			public override object[] toArray()
			{
				return list.toArray();
			}

			public override void sort(Comparator c)
			{
				throw new java.lang.UnsupportedOperationException();
			}

			public override bool equals(object o)
			{
				return ReferenceEquals(o, this) || list.equals(o);
			}

			public override int hashCode()
			{
				return list.hashCode();
			}
		}

		[global::System.Serializable]
		private sealed class EmptyMap : AbstractMap, java.io.Serializable.__Interface
		{
			public override Set entrySet()
			{
				return new FixedSet();
			}
		}

		[global::System.Serializable]
		private sealed class FixedSet : AbstractSet
		{
			public override Iterator iterator()
			{
				return emptyList().iterator();
			}

			public override int size()
			{
				return 0;
			}
		}
	}
}
