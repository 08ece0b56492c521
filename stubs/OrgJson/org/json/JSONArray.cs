// Replacement for JSON-java: org.json.JSONArray, the members the engine calls: an ordered list of JSON values (as
// JSONObject holds them).

namespace org.json
{
	public class JSONArray : java.lang.Object, java.lang.Iterable
	{
		private readonly java.util.ArrayList list = new java.util.ArrayList();

		public JSONArray()
		{
		}

		public virtual JSONArray put(object value)
		{
			// A null is stored here as NULL, so get returns NULL for it. JSON-java stores the null
			// itself, and its get then throws JSONException.
			list.add(value ?? JSONObject.NULL);
			return this;
		}

		/// <exception cref="JSONException">the index is outside the array</exception>
		public virtual object get(int index)
		{
			if (index < 0 || index >= list.size())
			{
				throw new JSONException("JSONArray[" + index + "] not found.");
			}
			return list.get(index);
		}

		public virtual int length()
		{
			return list.size();
		}

		public virtual java.util.Iterator iterator()
		{
			return list.iterator();
		}

		public virtual void forEach(java.util.function.Consumer action)
		{
			list.forEach(action);
		}

		public virtual java.util.Spliterator spliterator()
		{
			return list.spliterator();
		}

		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return new ikvm.lang.IterableEnumerator(this);
		}

		public override string toString()
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder("[");
			for (int i = 0; i < list.size(); i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				sb.Append(JSONObject.valueToString(list.get(i)));
			}
			return sb.Append(']').ToString();
		}
	}
}
