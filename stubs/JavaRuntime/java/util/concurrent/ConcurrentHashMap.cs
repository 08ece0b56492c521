// Replacement for the Java runtime (JDK): java.util.concurrent.ConcurrentHashMap, a HashMap behind a lock that takes no null keys or values.

namespace java.util.concurrent
{
	[global::System.Serializable]
	public class ConcurrentHashMap : java.util.AbstractMap, java.util.Map, java.io.Serializable.__Interface
	{
		private readonly java.util.HashMap map;

		public ConcurrentHashMap()
		{
			map = new java.util.HashMap();
		}

		// The concurrency level only sized Java's lock stripes; one lock serves here.
		public ConcurrentHashMap(int initialCapacity, float loadFactor, int concurrencyLevel)
		{
			if (concurrencyLevel <= 0)
			{
				throw new java.lang.IllegalArgumentException();
			}
			map = new java.util.HashMap(initialCapacity, loadFactor);
		}

		public override int size()
		{
			lock (map)
			{
				return map.size();
			}
		}

		public override bool containsKey(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (map)
			{
				return map.containsKey(key);
			}
		}

		public override object get(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (map)
			{
				return map.get(key);
			}
		}

		public override object put(object key, object value)
		{
			if (key == null || value == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (map)
			{
				return map.put(key, value);
			}
		}

		public override object remove(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			lock (map)
			{
				return map.remove(key);
			}
		}

		public override void clear()
		{
			lock (map)
			{
				map.clear();
			}
		}

		// A snapshot of the entries: iterating it does not see later changes, as Java's weakly consistent view need not.
		public override java.util.Set entrySet()
		{
			lock (map)
			{
				return new java.util.HashSet(map.entrySet());
			}
		}
	}
}
