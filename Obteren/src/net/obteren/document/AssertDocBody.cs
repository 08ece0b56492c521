using java.util;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.util;

namespace net.obteren.document
{
	/// <summary>
	/// Checks of a document body's structure, run before and after the steps that rewrite it:
	/// a body holds no null elements, and neither do the bodies inside it (of the cells of
	/// its tables, and of the elements that hold a body). A failed check throws
	/// AssertException.
	/// </summary>
	public sealed class AssertDocBody : java.lang.Object
	{
		private AssertDocBody()
		{
		}

		public static void verify(Document doc)
		{
			AssertException._assert(doc != null);
			verify(doc.getBody());
		}

		public static void verify(ListBody body)
		{
			AssertException._assert(body != null);
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				AssertException._assert(elem != null);
				if (elem is ElementTable)
				{
					ElementTable table = (ElementTable)elem;
					for (int r = 0; r < table.getNumRows(); r++)
					{
						ElementRow row = table.getRow(r);
						AssertException._assert(row != null);
						for (int c = 0; c < row.getNumCells(); c++)
						{
							ElementCell cell = row.getCell(c);
							AssertException._assert(cell != null);
							if (cell.getBody() != null)
							{
								verify(cell.getBody());
							}
						}
					}
				}
				else if (elem is IElementBody && ((IElementBody)elem).getElementBody() != null)
				{
					verify(((IElementBody)elem).getElementBody());
				}
			}
		}
	}
}
