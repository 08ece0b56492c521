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

		public static int getLength(object array)
		{
			return toArray(array).Length;
		}

		// The element at an index; Java boxes primitive elements into their wrapper classes.
		public static object get(object array, int index)
		{
			global::System.Array a = toArray(array);
			if (index < 0 || index >= a.Length)
			{
				throw new ArrayIndexOutOfBoundsException(index);
			}
			object value = a.GetValue(index);
			switch (value)
			{
				case int i: return Integer.valueOf(i);
				case long l: return Long.valueOf(l);
				case double d: return Double.valueOf(d);
				case float f: return Float.valueOf(f);
				case bool b: return Boolean.valueOf(b);
				case char c: return Character.valueOf(c);
				case short s: return Short.valueOf(s);
				case byte y: return Byte.valueOf(y);
				default: return value;
			}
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
