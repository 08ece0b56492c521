/*
 * Links a page break to the elements of its previous and next pages.
 */
namespace net.obteren.document.element
{
	public interface IElementPageBreak
	{
		Element getPreviousPage();
		Element getNextPage();
		void setPreviousPage(Element e);
		void setNextPage(Element e);
	}

}
