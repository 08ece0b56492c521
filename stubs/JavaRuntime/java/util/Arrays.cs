// Replacement for the Java runtime (JDK): java.util.Arrays, sorting, searching, filling and comparing arrays with Java's rules.

namespace java.util
{
	public static class Arrays
	{
		public static List asList(params object[] a)
		{
			if (a == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new Collections.FixedList(a, true);
		}

		// Natural order, stable (Java sorts objects with a merge sort).
		public static void sort(object[] a)
		{
			sort(a, null);
		}

		public static void sort(object[] a, Comparator c)
		{
			object[] sorted = Elements.Sorted(a, c);
			global::System.Array.Copy(sorted, a, sorted.Length);
		}

		// Java's order of doubles: -0.0 before 0.0, NaN last.
		public static void sort(double[] a)
		{
			global::System.Array.Sort(a, java.lang.Double.compare);
		}

		public static int binarySearch(double[] a, double key)
		{
			int low = 0;
			int high = a.Length - 1;
			while (low <= high)
			{
				int mid = (low + high) >> 1;
				int c = java.lang.Double.compare(a[mid], key);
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
			return -(low + 1);
		}

		public static object[] copyOfRange(object[] original, int from, int to)
		{
			int length = to - from;
			if (length < 0)
			{
				throw new java.lang.IllegalArgumentException(from + " > " + to);
			}
			if (from < 0 || from > original.Length)
			{
				throw new java.lang.ArrayIndexOutOfBoundsException(from);
			}
			var copy = (object[])global::System.Array.CreateInstance(original.GetType().GetElementType(), length);
			global::System.Array.Copy(original, from, copy, 0, global::System.Math.Min(original.Length - from, length));
			return copy;
		}

		public static bool equals(object[] a, object[] a2)
		{
			if (ReferenceEquals(a, a2))
			{
				return true;
			}
			if (a == null || a2 == null || a.Length != a2.Length)
			{
				return false;
			}
			for (int i = 0; i < a.Length; i++)
			{
				if (!Objects.equals(a[i], a2[i]))
				{
					return false;
				}
			}
			return true;
		}

		public static bool equals(byte[] a, byte[] a2)
		{
			if (ReferenceEquals(a, a2))
			{
				return true;
			}
			if (a == null || a2 == null || a.Length != a2.Length)
			{
				return false;
			}
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != a2[i])
				{
					return false;
				}
			}
			return true;
		}

		public static int hashCode(object[] a)
		{
			if (a == null)
			{
				return 0;
			}
			int hash = 1;
			foreach (object e in a)
			{
				hash = unchecked(31 * hash + Elements.Hash(e));
			}
			return hash;
		}

		public static void fill(object[] a, object val)
		{
			for (int i = 0; i < a.Length; i++)
			{
				a[i] = val;
			}
		}

		public static void fill(int[] a, int val)
		{
			for (int i = 0; i < a.Length; i++)
			{
				a[i] = val;
			}
		}

		public static void fill(double[] a, double val)
		{
			for (int i = 0; i < a.Length; i++)
			{
				a[i] = val;
			}
		}

		public static void fill(char[] a, char val)
		{
			for (int i = 0; i < a.Length; i++)
			{
				a[i] = val;
			}
		}

		public static void fill(byte[] a, int fromIndex, int toIndex, byte val)
		{
			Elements.CheckRange(fromIndex, toIndex, a.Length);
			for (int i = fromIndex; i < toIndex; i++)
			{
				a[i] = val;
			}
		}

		public static Spliterator spliterator(object[] array)
		{
			return asList(array).spliterator();
		}

		public static java.util.stream.Stream stream(object[] array)
		{
			return new java.util.stream.Pipeline(asList(array));
		}

		public static java.util.stream.LongStream stream(long[] array)
		{
			return new java.util.stream.LongPipeline(array);
		}
	}
}
