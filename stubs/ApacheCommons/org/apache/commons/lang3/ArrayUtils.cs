// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.ArrayUtils, the members the engine calls, over System.Array.

namespace org.apache.commons.lang3
{
	public class ArrayUtils : java.lang.Object
	{
		public static bool contains(int[] array, int valueToFind)
		{
			return array != null && global::System.Array.IndexOf(array, valueToFind) >= 0;
		}

		public static bool contains(char[] array, char valueToFind)
		{
			return array != null && global::System.Array.IndexOf(array, valueToFind) >= 0;
		}

		// A new array of the same element type with element inserted at index (0..length); a null array gives an
		// array holding the element alone.
		public static object[] add(object[] array, int index, object element)
		{
			if (array == null)
			{
				if (index != 0)
				{
					throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Length: 0");
				}
				global::System.Array single = global::System.Array.CreateInstance(element == null ? typeof(object) : element.GetType(), 1);
				single.SetValue(element, 0);
				return (object[])single;
			}
			if (index < 0 || index > array.Length)
			{
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Length: " + array.Length);
			}
			object[] result = (object[])global::System.Array.CreateInstance(array.GetType().GetElementType(), array.Length + 1);
			global::System.Array.Copy(array, 0, result, 0, index);
			result[index] = element;
			global::System.Array.Copy(array, index, result, index + 1, array.Length - index);
			return result;
		}

		// The elements of both arrays in one new array; a null array counts as empty.
		public static double[] addAll(double[] array1, double[] array2)
		{
			if (array1 == null)
			{
				return array2 == null ? null : (double[])array2.Clone();
			}
			if (array2 == null)
			{
				return (double[])array1.Clone();
			}
			double[] result = new double[array1.Length + array2.Length];
			global::System.Array.Copy(array1, result, array1.Length);
			global::System.Array.Copy(array2, 0, result, array1.Length, array2.Length);
			return result;
		}

		// Unboxes every element; a null element throws NullPointerException.
		public static int[] toPrimitive(java.lang.Integer[] array)
		{
			if (array == null)
			{
				return null;
			}
			int[] result = new int[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == null)
				{
					throw new java.lang.NullPointerException();
				}
				result[i] = array[i].intValue();
			}
			return result;
		}

		public static java.lang.Double[] toObject(double[] array)
		{
			if (array == null)
			{
				return null;
			}
			java.lang.Double[] result = new java.lang.Double[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				result[i] = java.lang.Double.valueOf(array[i]);
			}
			return result;
		}
	}
}
