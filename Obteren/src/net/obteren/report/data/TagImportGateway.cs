/*
 * Declares the two import calls: readImport turns two strings into a LoadStream and may throw any
 * exception, while importTemplate takes an InputStream with the current DocIterator and returns a
 * DocIterator.
 */
using net.obteren.xmlreport;

namespace net.obteren.report.data
{
    /// <summary>
    /// Opens the stream for an imported template.
    /// </summary>
    internal interface TagImportGateway
    {
        /// <exception cref="java.lang.Exception"> </exception>
        LoadStream readImport(string str1, string str2);

        net.obteren.document.DocIterator importTemplate(Context caller, net.obteren.xmlreport.xsnv.TemplateImportUtils utils, net.obteren.document.DocIterator iter, string src, java.io.InputStream inp, net.obteren.tags.ImportTag.StripMode stripMode, string type, string name, bool stripBefore, bool stripAfter, bool resetDocState, bool popAttr, string docId);
    }

}
