// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.Array, handing on to System.Array.

namespace java.lang.reflect
{
	public static class Array
	{
		public static object newInstance(Class componentType, int length)
		{
			if (length < 0)
			{
				throw new NegativeArraySizeException(Integer.toString(length));
			}
			return global::System.Array.CreateInstance(componentType, length);
		}

		// The element at an index, a primitive one in its wrapper class as Java gives it.
		public static object get(object array, int index)
		{
			global::System.Array a = toArray(array);
			if (index < 0 || index >= a.Length)
			{
				throw new ArrayIndexOutOfBoundsException(index);
			}
			return AccessibleObject.box(a.GetValue(index));
		}

		private static global::System.Array toArray(object array)
		{
			if (array == null)
			{
				throw new NullPointerException();
			}
			if (!(array is global::System.Array a))
			{
				throw new IllegalArgumentException("Argument is not an array");
			}
			return a;
		}
	}
}
