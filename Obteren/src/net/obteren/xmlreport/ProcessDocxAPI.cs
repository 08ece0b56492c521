namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to generate a Word document (docx and docm). This is an extension of the OpenXml
    /// API and ProcessReportAPI API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessDocxAPI : ProcessOpenXmlAPI
    {
        /// <returns> the type of output report.  </returns>
        int getReportType();
    }

}
