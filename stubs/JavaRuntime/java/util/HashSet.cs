// Replacement for the Java runtime (JDK): java.util.HashSet, the keys of a HashMap (in insertion order).

namespace java.util
{
	/// <summary>
	/// Has neither of the JDK's capacity constructors, HashSet(int) and HashSet(int, float).
	/// </summary>
	[global::System.Serializable]
	public class HashSet : AbstractSet, Set, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private static readonly object Present = new object();

		private readonly HashMap map;

		public HashSet()
		{
			map = new HashMap();
		}

		public HashSet(Collection c)
		{
			map = new HashMap();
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

		public override bool isEmpty()
		{
			return map.isEmpty();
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
