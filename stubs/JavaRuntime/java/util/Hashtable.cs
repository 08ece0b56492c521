// Replacement for the Java runtime (JDK): java.util.Hashtable, a HashMap that takes no null keys or values.

namespace java.util
{
	/// <summary>
	/// Extends AbstractMap and locks nothing, unlike the JDK's Hashtable, which extends Dictionary
	/// and has synchronized methods.
	/// </summary>
	[global::System.Serializable]
	public class Hashtable : AbstractMap, Map, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private readonly HashMap map;

		public Hashtable()
		{
			map = new HashMap();
		}

		public override int size()
		{
			return map.size();
		}

		public override bool isEmpty()
		{
			return map.isEmpty();
		}

		public override bool containsKey(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			return map.containsKey(key);
		}

		public override bool containsValue(object value)
		{
			if (value == null)
			{
				throw new java.lang.NullPointerException();
			}
			return map.containsValue(value);
		}

		public override object get(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			return map.get(key);
		}

		public override object put(object key, object value)
		{
			if (key == null || value == null)
			{
				throw new java.lang.NullPointerException();
			}
			return map.put(key, value);
		}

		public override object remove(object key)
		{
			if (key == null)
			{
				throw new java.lang.NullPointerException();
			}
			return map.remove(key);
		}

		public override void clear()
		{
			map.clear();
		}

		public override Set entrySet()
		{
			return map.entrySet();
		}
	}
}
