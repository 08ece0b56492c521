// Replacement for iText 5 (com.itextpdf.text.AccessibleElementId) over iTextSharp.LGPLv2.Core: the identity of an
// element of a tagged document, by which its structure element is found.

namespace com.itextpdf.text
{
	public class AccessibleElementId : java.lang.Object, java.lang.Comparable
	{
		private static long next;

		private readonly long id;

		public AccessibleElementId()
		{
			id = global::System.Threading.Interlocked.Increment(ref next);
		}

		public override bool equals(object obj)
		{
			return obj is AccessibleElementId other && other.id == id;
		}

		public override int hashCode()
		{
			return id.GetHashCode();
		}

		public virtual int compareTo(object obj)
		{
			return id.CompareTo(((AccessibleElementId)obj).id);
		}

		int global::System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}

		public override string toString()
		{
			return java.lang.Long.toString(id);
		}
	}
}
