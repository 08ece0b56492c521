// Replacement for jsoup's org.jsoup.select.Elements (only the members the engine calls): a list of
// elements in document order.
namespace org.jsoup.select
{
	public class Elements : java.util.ArrayList
	{
		public Elements()
		{
		}

		/// <summary>
		/// The first element, or null when the list is empty.
		/// </summary>
		public virtual org.jsoup.nodes.Element first()
		{
			return isEmpty() ? null : (org.jsoup.nodes.Element)get(0);
		}
	}
}
