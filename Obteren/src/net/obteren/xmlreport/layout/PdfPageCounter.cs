/*
 * Decides, from a supplied page count and the elements before a given one, whether a page count
 * should be decremented. recordPdfProcessed stores the current count, and the next check compares
 * against that stored count.
 */
using java.util.function;
using net.obteren.document.element;
namespace net.obteren.xmlreport.layout
{
    internal class PdfPageCounter
    {
        private readonly IntSupplier currentPageCount;

        private int previousPdfPageCt;

        internal PdfPageCounter(IntSupplier currentPageCount)
        {
            // -1 means no count has been recorded yet; in that state a current count of 1 counts
            // as a page change.
            this.previousPdfPageCt = -1;
            this.currentPageCount = currentPageCount;
        }

        internal virtual bool shouldDecrementPageCount(Element prevElement)
        {
            int pageCount = this.currentPageCount.getAsInt();
            bool pageChanged;
            if (this.previousPdfPageCt != -1)
            {
                pageChanged = (this.previousPdfPageCt != pageCount);
            }
            else
            {
                pageChanged = (pageCount == 1);
            }

            bool result;
            if (pageChanged)
            {
                result = true;
            }
            else
            {

                // With no page change, walk backward over empty paragraphs starting before
                // prevElement. A break element, or a first element flagged as followed by a break,
                // makes the result false. A non-empty paragraph, any other element or the start of
                // the chain makes it true.
                Element element = prevElement.getPrev();

                bool breakFound = element != null && element.isBreakFollowing();

                while (!breakFound)
                {
                    if (element is ElementPara)
                    {
                        ElementPara elementPara = (ElementPara)element;
                        if (!elementPara.isEmpty())
                        {
                            break;
                        }
                        element = element.getPrev();
                    }
                    else
                    {
                        if (!(element is ElementBreak))
                        {
                            break;
                        }
                        breakFound = true;
                    }
                }
                result = !breakFound;
            }
            return result;
        }

        internal virtual void recordPdfProcessed()
        {
            this.previousPdfPageCt = this.currentPageCount.getAsInt();
        }
    }
}
