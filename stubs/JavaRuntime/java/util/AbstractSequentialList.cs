// Replacement for the Java runtime (JDK): java.util.AbstractSequentialList, the index members written over listIterator(int).

namespace java.util
{
	[global::System.Serializable]
	public abstract class AbstractSequentialList : AbstractList
	{
		protected AbstractSequentialList()
		{
		}

		public abstract override ListIterator listIterator(int index);

		public override Iterator iterator()
		{
			return listIterator();
		}

		public override object get(int index)
		{
			Elements.CheckIndex(index, size());
			return listIterator(index).next();
		}

		public override object set(int index, object element)
		{
			Elements.CheckIndex(index, size());
			ListIterator it = listIterator(index);
			object old = it.next();
			it.set(element);
			return old;
		}

		public override void add(int index, object element)
		{
			Elements.CheckPosition(index, size());
			listIterator(index).add(element);
		}

		public override object remove(int index)
		{
			Elements.CheckIndex(index, size());
			ListIterator it = listIterator(index);
			object old = it.next();
			it.remove();
			return old;
		}
	}
}
