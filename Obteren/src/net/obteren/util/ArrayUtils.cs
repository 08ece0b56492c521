namespace net.obteren.util
{
	/// <summary>
	/// Array helpers of the engine (the general ones come from commons-lang3's ArrayUtils).
	/// </summary>
	public class ArrayUtils : java.lang.Object
	{
		/// <summary>
		/// True when the array is null or holds fewer than minLength entries, so that index
		/// minLength - 1 cannot be read.
		/// </summary>
		public static bool isNullOrShort(object[] array, int minLength)
		{
			return array == null || array.Length < minLength;
		}

		public ArrayUtils()
		{
		}
	}
}
