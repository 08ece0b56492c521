using net.obteren.document;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.xmlreport
{
    using DataSourceException = net.obteren.env.DataSourceException;
    using TagException = net.obteren.tags.TagException;
    using IOException = java.io.IOException;

    /// <summary>
    /// Visits each element in document order and may redirect the walk by returning a different
    /// iterator. close must be called after the last visit to flush pending output.
    /// </summary>
    public interface NodeVisitor
    {
        /// <exception cref="TagException"> </exception>
        /// <exception cref="DataSourceException"> </exception>
        /// <exception cref="IOException"> </exception>
        /// <exception cref="net.obteren.format.TemplateParseException"> </exception>
        /// <exception cref="OutputLimitationException"> </exception>
        /// <exception cref="net.obteren.env.xml.TinyException"> </exception>
        /// <exception cref="InvalidImportException"> </exception>
        /// <exception cref="net.obteren.report.data.exception.TableForEachExpansionHandlerException"> </exception>
        net.obteren.document.DocIterator visit(net.obteren.document.element.Element e, net.obteren.document.DocIterator di, int depth);

        /// <summary>
        /// Called after the document has been parsed to flush out any pending entries.
        /// </summary>
        /// <exception cref="TagException"> </exception>
        /// <exception cref="DataSourceException"> </exception>
        /// <exception cref="IOException"> </exception>
        /// <exception cref="net.obteren.format.TemplateParseException"> </exception>
        /// <exception cref="OutputLimitationException"> </exception>
        /// <exception cref="InvalidImportException"> </exception>
        /// <exception cref="net.obteren.report.data.exception.TableForEachExpansionHandlerException"> </exception>
        void close();
    }

}
