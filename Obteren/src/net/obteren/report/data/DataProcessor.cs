using java.io;

namespace net.obteren.report.data
{
    /// <summary>
    /// The DataProcessor object and all its methods.
    /// </summary>
    public interface DataProcessor : DataContext, net.obteren.xmlreport.NodeVisitor
    {
        /// <summary>
        /// Used when doing an import.
        /// </summary>
        void incrementImportDepth();

        /// <summary>
        /// Used when done doing an import.
        /// </summary>
        void decrementImportDepth();

        /// <summary>
        /// Where in the document processing has got to.
        /// </summary>
        net.obteren.format.DocumentPosition getDocumentPosition();

        /// <returns> the last tag encountered. </returns>
        net.obteren.tags.BaseTag getTagOn();

        /// <summary>
        /// Names of the imports now being processed. Each incrementImportDepth must be matched by a
        /// decrementImportDepth, or this stack and the depth drift apart.
        /// </summary>
        string[] getImportStack(bool b);

        /// <returns> the level of expand nesting (always .GE.
        /// 1 if credentials valid; any checks should take this into account). </returns>
        int getNestLevel();

        /// <summary>
        /// The stack of documents being processed.
        /// </summary>
        net.obteren.xmlreport.xsnv.DocumentStack getDocumentStack();

        /// <summary>
        /// Chooses how paragraphs emptied by tag removal are treated.
        /// </summary>
        void setRemoveParaSetting(net.obteren.xmlreport.XmlSubNodeVisitor.RemoveParaSetting xsnvrps);

    }

}
