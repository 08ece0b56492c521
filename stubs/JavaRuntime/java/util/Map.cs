// Replacement for the Java runtime (JDK): java.util.Map and Map.Entry.

namespace java.util
{
	public interface Map
	{
		int size();

		bool isEmpty();

		bool containsKey(object key);

		bool containsValue(object value);

		object get(object key);

		/// <summary>
		/// getOrDefault, replace, computeIfAbsent and forEach are abstract here, while Java's Map
		/// gives them default bodies.
		/// </summary>
		object getOrDefault(object key, object defaultValue);

		object put(object key, object value);

		object remove(object key);

		object replace(object key, object value);

		object computeIfAbsent(object key, java.util.function.Function mappingFunction);

		void putAll(Map m);

		void clear();

		Set keySet();

		Collection values();

		Set entrySet();

		void forEach(java.util.function.BiConsumer action);

		bool equals(object o);

		int hashCode();

		public interface Entry
		{
			object getKey();

			object getValue();

			object setValue(object value);

			// Orders entries by the natural order of their keys.
			public static Comparator comparingByKey()
			{
				return new Comparator.Lambda((a, b) => Elements.CompareNatural(((Entry)a).getKey(), ((Entry)b).getKey()));
			}
		}
	}
}
