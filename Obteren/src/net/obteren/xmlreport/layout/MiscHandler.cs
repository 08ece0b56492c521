using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// The end of a page: what was laid out on it and still waits for what follows (a
	/// keep-with-next paragraph, a pending row or block) is settled on it, and the lowest point
	/// reached on it is kept.
	/// </summary>
	internal class MiscHandler : java.lang.Object
	{
		private const byte STATUS_DEFAULT = 0;
		private const byte STATUS_ON_PAGE = 3;
		private const byte STATUS_ON_PAGE_PENDING = 4;

		/// <summary>
		/// Complete the page that starts at element startPos of the main body: its elements up to
		/// the one the iterator is on that still wait for a following element (or were never
		/// given a status) stay on it.
		/// </summary>
		/// <param name="docIt">the iterator of the layout</param>
		/// <param name="startPos">the index in the main body of the page's first element</param>
		/// <param name="stateOn">the layout state at the end of the page</param>
		/// <param name="lastPage">true for the last page of the document</param>
		public virtual void completePage(DocIterator docIt, int startPos, State stateOn, bool lastPage)
		{
			stateOn.updateMaxYPos(stateOn.yPos);
			TableIterator top = docIt.getTableIterator(0);
			ListBody body = top.getBody();
			if (body == null)
			{
				return;
			}
			int end = lastPage ? body.size() - 1 : java.lang.Math.min(body.size() - 1, top.previousIndex());
			for (int i = java.lang.Math.max(0, startPos); i <= end; i++)
			{
				settle((Element)body.get(i));
			}
		}

		/// <summary>An element (and its rows and paragraphs) waiting for the next one is on its page.</summary>
		private static void settle(Element elem)
		{
			if (elem.getStatus() == STATUS_ON_PAGE_PENDING || elem.getStatus() == STATUS_DEFAULT)
			{
				elem.setStatus(STATUS_ON_PAGE);
			}
			if (elem is ElementTable)
			{
				ElementTable table = (ElementTable)elem;
				for (int r = 0; r < table.getNumRows(); r++)
				{
					ElementRow row = table.getRow(r);
					if (row.getStatus() == STATUS_ON_PAGE_PENDING)
					{
						row.setStatus(STATUS_ON_PAGE);
					}
				}
			}
			else if (elem is ElementPara)
			{
				java.util.Iterator it = ((ElementPara)elem).getElementBody().iterator();
				while (it.hasNext())
				{
					Element child = (Element)it.next();
					if (child.getStatus() == STATUS_ON_PAGE_PENDING)
					{
						child.setStatus(STATUS_ON_PAGE);
					}
				}
			}
		}
	}
}
