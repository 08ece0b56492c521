// Replacement for the Java runtime (JDK): java.util.LinkedHashMap, a HashMap in insertion (or access) order that may drop its eldest entry.

using System.Runtime.Serialization;

namespace java.util
{
	[global::System.Serializable]
	public class LinkedHashMap : HashMap, Map
	{
		public LinkedHashMap()
		{
		}

		public LinkedHashMap(int initialCapacity, float loadFactor, bool accessOrder)
			: base(initialCapacity, loadFactor)
		{
			this.accessOrder = accessOrder;
		}

		protected LinkedHashMap(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal override void afterInsert(Node eldest)
		{
			if (eldest != null && removeEldestEntry(eldest))
			{
				remove(eldest.getKey());
			}
		}

		// Java's removeEldestEntry is protected; the project's subclasses override it as public.
		public virtual bool removeEldestEntry(Map.Entry eldest)
		{
			return false;
		}
	}
}
