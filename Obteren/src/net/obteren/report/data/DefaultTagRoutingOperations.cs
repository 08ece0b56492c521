/*
 * Routes each template tag kind to the matching TagHandler method. Every method passes the
 * document iterator through and returns the iterator the handler gives back, so the caller resumes
 * traversal wherever the handler left it. This lets a handler skip or repeat parts of the
 * document. The only state is the handler supplied at construction, and it is shared by all calls.
 */
using System;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.tags;

using Exception = System.Exception;

namespace net.obteren.report.data
{
    internal class DefaultTagRoutingOperations : TagRoutingOperations
    {
        /// <summary>
        /// Every routing call goes to this handler. It is set once in the constructor and never
        /// replaced.
        /// </summary>
        private TagHandler tagHandler;

        internal DefaultTagRoutingOperations(TagHandler tagHandler)
        {
            this.tagHandler = tagHandler;
        }

        public virtual DocIterator handleOut(OutTag tag, DocIterator iter)
        {
            return tagHandler.handleOut(tag, iter);
        }

        public virtual DocIterator handleForEach(ForEachTag tag, DocIterator iter)
        {
            return tagHandler.handleForEach(tag, iter);
        }

        /// <summary>
        /// Closing tags have their own routes, so the handler sees both ends of a loop. The same
        /// applies to if, switch and link blocks.
        /// </summary>
        public virtual DocIterator handleEndForEach(EndForEachTag tag, DocIterator iter)
        {
            return tagHandler.handleEndForEach(tag, iter);
        }

        public virtual DocIterator handleIf(IfTag tag, DocIterator iter)
        {
            return tagHandler.handleIf(tag, iter);
        }

        /// <summary>
        /// Else and case tags are routed separately from their opening tags, so branch state must
        /// live in the handler.
        /// </summary>
        public virtual DocIterator handleElse(ElseTag tag, DocIterator iter)
        {
            return tagHandler.handleElse(tag, iter);
        }

        public virtual DocIterator handleEndIf(EndIfTag tag, DocIterator iter)
        {
            return tagHandler.handleEndIf(tag, iter);
        }

        public virtual DocIterator handleSwitch(SwitchTag tag, DocIterator iter)
        {
            return tagHandler.handleSwitch(tag, iter);
        }

        public virtual DocIterator handleCase(CaseTag tag, DocIterator iter)
        {
            return tagHandler.handleCase(tag, iter);
        }

        public virtual DocIterator handleEndSwitch(EndSwitchTag tag, DocIterator iter)
        {
            return tagHandler.handleEndSwitch(tag, iter);
        }

        public virtual DocIterator handleSet(SetTag tag, DocIterator iter)
        {
            return tagHandler.handleSet(tag, iter);
        }

        public virtual DocIterator handleQuery(QueryTag tag, DocIterator iter)
        {
            return tagHandler.handleQuery(tag, iter);
        }

        public virtual DocIterator handleImport(ImportTag tag, DocIterator iter)
        {
            return tagHandler.handleImport(tag, iter);
        }

        public virtual DocIterator handleLink(LinkTag tag, DocIterator iter)
        {
            return tagHandler.handleLink(tag, iter);
        }

        public virtual DocIterator handleEndLink(EndLinkTag tag, DocIterator iter)
        {
            return tagHandler.handleEndLink(tag, iter);
        }

        public virtual DocIterator handleBookmark(BookmarkTag tag, DocIterator iter)
        {
            return tagHandler.handleBookmark(tag, iter);
        }

        /// <summary>
        /// The element must be an ElementChart; any other type makes this cast throw
        /// InvalidCastException. A null reference passes through the cast unchanged.
        /// </summary>
        public virtual DocIterator handleChart(ChartTag tag, DocIterator iter, Element element)
        {
            return tagHandler.handleChart(tag, iter, (ElementChart)element);
        }
    }
}
