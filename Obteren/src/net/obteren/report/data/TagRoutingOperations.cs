/*
 * Declares one handler per tag kind for the document walk. Each call sees only a single tag, so
 * pairing a start tag with its end tag (foreach, if, switch, link) is left to the implementation.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.tags;

namespace net.obteren.report.data
{
    /// <summary>
    /// Where TagHandler.dispatchTag sends each kind of tag met while the document is walked; each
    /// returns the iterator to continue from.
    /// </summary>
    internal interface TagRoutingOperations
    {
        /// <summary>
        /// The returned iterator replaces the one passed in, so a handler can move the walk forward
        /// past content or back to an earlier position.
        /// </summary>
        DocIterator handleOut(OutTag tag, DocIterator iter);
        DocIterator handleForEach(ForEachTag tag, DocIterator iter);
        DocIterator handleEndForEach(EndForEachTag tag, DocIterator iter);
        DocIterator handleIf(IfTag tag, DocIterator iter);
        DocIterator handleElse(ElseTag tag, DocIterator iter);
        DocIterator handleEndIf(EndIfTag tag, DocIterator iter);
        DocIterator handleSwitch(SwitchTag tag, DocIterator iter);
        DocIterator handleCase(CaseTag tag, DocIterator iter);
        DocIterator handleEndSwitch(EndSwitchTag tag, DocIterator iter);
        DocIterator handleSet(SetTag tag, DocIterator iter);
        DocIterator handleQuery(QueryTag tag, DocIterator iter);
        DocIterator handleImport(ImportTag tag, DocIterator iter);
        DocIterator handleLink(LinkTag tag, DocIterator iter);
        DocIterator handleEndLink(EndLinkTag tag, DocIterator iter);
        DocIterator handleBookmark(BookmarkTag tag, DocIterator iter);
        /// <summary>
        /// Chart is the only handler that also receives a document element, besides the tag and the
        /// iterator.
        /// </summary>
        DocIterator handleChart(ChartTag tag, DocIterator iter, Element element);
    }
}
