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
    }

}
