// Replacement for the Java runtime (JDK): the equality and hashing of keys, and the order, bounds and array copies of elements, as java.util sees them (internal).

using System.Collections.Generic;
using System.Linq;

namespace java.util
{
	internal static class Elements
	{
		internal static int Hash(object o)
		{
			return o == null ? 0 : java.lang.Object.instancehelper_hashCode(o);
		}

		// The natural order (Comparable): strings by UTF-16 code units, Java objects by compareTo, .NET values by CompareTo.
		internal static int CompareNatural(object a, object b)
		{
			if (a == null || b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (a is string s)
			{
				return java.lang.String.instancehelper_compareTo(s, b);
			}
			if (a is java.lang.Comparable c)
			{
				return c.compareTo(b);
			}
			if (a is global::System.IComparable ic)
			{
				return ic.CompareTo(b);
			}
			throw new java.lang.ClassCastException(a.GetType().FullName + " cannot be cast to java.lang.Comparable");
		}

		internal static int Compare(Comparator comparator, object a, object b)
		{
			return comparator == null ? CompareNatural(a, b) : comparator.compare(a, b);
		}

		// Java sorts are stable; OrderBy is a stable sort.
		internal static object[] Sorted(IEnumerable<object> items, Comparator comparator)
		{
			return items.OrderBy(x => x, new Order(comparator)).ToArray();
		}

		internal static void CheckIndex(int index, int size)
		{
			if (index < 0 || index >= size)
			{
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + size);
			}
		}

		internal static void CheckPosition(int index, int size)
		{
			if (index < 0 || index > size)
			{
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + size);
			}
		}

		internal static void CheckRange(int from, int to, int size)
		{
			if (from < 0 || to > size || from > to)
			{
				throw new java.lang.IndexOutOfBoundsException("fromIndex: " + from + ", toIndex: " + to + ", size: " + size);
			}
		}

		// Fills the caller's array when it is large enough (a null after the last element), else makes one of its element type.
		internal static object[] ToArray(object[] elements, object[] a)
		{
			if (a.Length < elements.Length)
			{
				a = (object[])global::System.Array.CreateInstance(a.GetType().GetElementType(), elements.Length);
			}
			global::System.Array.Copy(elements, a, elements.Length);
			if (a.Length > elements.Length)
			{
				a[elements.Length] = null;
			}
			return a;
		}

		// Keys of .NET dictionaries compared as Java compares them (equals/hashCode).
		[global::System.Serializable]
		internal sealed class Equality : IEqualityComparer<object>
		{
			internal static readonly Equality Instance = new Equality();

			public new bool Equals(object a, object b)
			{
				return Objects.equals(a, b);
			}

			public int GetHashCode(object o)
			{
				return Hash(o);
			}
		}

		[global::System.Serializable]
		internal sealed class Order : IComparer<object>
		{
			private readonly Comparator comparator;

			internal Order(Comparator comparator)
			{
				this.comparator = comparator;
			}

			public int Compare(object a, object b)
			{
				return Elements.Compare(comparator, a, b);
			}
		}
	}
}
