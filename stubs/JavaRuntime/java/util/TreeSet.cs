// Replacement for the Java runtime (JDK): java.util.TreeSet, the keys of a TreeMap (in Comparable order).

namespace java.util
{
	/// <summary>
	/// Implements neither SortedSet nor NavigableSet, both of which Java's TreeSet implements.
	/// </summary>
	[global::System.Serializable]
	public class TreeSet : AbstractSet, Set, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private static readonly object Present = new object();

		private readonly TreeMap map;

		public TreeSet()
		{
			map = new TreeMap();
		}

		public TreeSet(Collection c)
		{
			map = new TreeMap();
			addAll(c);
		}

		public override Iterator iterator()
		{
			return map.keySet().iterator();
		}

		public override int size()
		{
			return map.size();
		}

		public override bool contains(object o)
		{
			return map.containsKey(o);
		}

		public override bool add(object e)
		{
			return map.put(e, Present) == null;
		}

		public override bool remove(object o)
		{
			return map.remove(o) == Present;
		}

		public override void clear()
		{
			map.clear();
		}
	}
}
