// Replacement for the Java runtime (JDK): java.util.Vector, handing on to a .NET List.

using System.Collections.Generic;

namespace java.util
{
	/// <summary>
	/// No method here takes a lock, whereas every method of Java's Vector is synchronized.
	/// </summary>
	[global::System.Serializable]
	public class Vector : AbstractList, List, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private readonly List<object> items = new List<object>();

		public Vector()
		{
		}

		public override int size()
		{
			return items.Count;
		}

		public override object get(int index)
		{
			Elements.CheckIndex(index, items.Count);
			return items[index];
		}

		public override object set(int index, object element)
		{
			Elements.CheckIndex(index, items.Count);
			object old = items[index];
			items[index] = element;
			return old;
		}

		public override void add(int index, object element)
		{
			Elements.CheckPosition(index, items.Count);
			modCount++;
			items.Insert(index, element);
		}

		public override object remove(int index)
		{
			Elements.CheckIndex(index, items.Count);
			modCount++;
			object old = items[index];
			items.RemoveAt(index);
			return old;
		}
	}
}
