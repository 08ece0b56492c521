// Replacement for Google Gson: com.google.gson.JsonArray, a JSON array.

namespace com.google.gson
{
	public sealed class JsonArray : JsonElement
	{
		internal JsonArray(global::Newtonsoft.Json.Linq.JArray array)
			: base(array)
		{
		}

		public int size()
		{
			return ((global::Newtonsoft.Json.Linq.JArray)token).Count;
		}

		// The element at the index; an index out of the array throws IndexOutOfBoundsException.
		public JsonElement get(int i)
		{
			global::Newtonsoft.Json.Linq.JArray array = (global::Newtonsoft.Json.Linq.JArray)token;
			if (i < 0 || i >= array.Count)
			{
				throw new java.lang.IndexOutOfBoundsException("Index: " + i + ", Size: " + array.Count);
			}
			return of(array[i]);
		}
	}
}
