// Replacement for the Java runtime (JDK): java.util.EnumSet, a set of the constants of one enum, in their declared order.

namespace java.util
{
	/// <summary>
	/// Is concrete with only noneOf as a factory, unlike the JDK's abstract EnumSet with of, allOf,
	/// range, copyOf and complementOf.
	/// </summary>
	[global::System.Serializable]
	public class EnumSet : AbstractSet, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private readonly java.lang.Class elementType;

		private readonly TreeMap map = new TreeMap(new Comparator.Lambda((a, b) => ((java.lang.Enum)a).ordinal() - ((java.lang.Enum)b).ordinal()));

		private EnumSet(java.lang.Class elementType)
		{
			this.elementType = elementType;
		}

		public static EnumSet noneOf(java.lang.Class elementType)
		{
			if (elementType == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new EnumSet(elementType);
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
			return o is java.lang.Enum && elementType.isInstance(o) && map.containsKey(o);
		}

		public override bool add(object e)
		{
			if (e == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (!elementType.isInstance(e))
			{
				throw new java.lang.ClassCastException(e.GetType().FullName + " != " + elementType.getName());
			}
			return map.put(e, java.lang.Boolean.TRUE) == null;
		}

		public override bool remove(object o)
		{
			return contains(o) && map.remove(o) != null;
		}

		public override void clear()
		{
			map.clear();
		}
	}
}
