// Replacement for the Java runtime (JDK): java.util.AbstractSet, set equality and hash over the collection members.

namespace java.util
{
	[global::System.Serializable]
	public abstract class AbstractSet : AbstractCollection, Set
	{
		protected AbstractSet()
		{
		}

		public override bool equals(object o)
		{
			if (ReferenceEquals(o, this))
			{
				return true;
			}
			if (!(o is Set other) || other.size() != size())
			{
				return false;
			}
			foreach (object e in other.toArray())
			{
				if (!contains(e))
				{
					return false;
				}
			}
			return true;
		}

		public override int hashCode()
		{
			int hash = 0;
			for (Iterator it = iterator(); it.hasNext();)
			{
				hash = unchecked(hash + Elements.Hash(it.next()));
			}
			return hash;
		}
	}
}
