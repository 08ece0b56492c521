namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to generate a Power Point (pptx and pptm). This is an extension of the OpenXml
    /// API and ProcessReportAPI API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessPptxAPI : ProcessOpenXmlAPI
    {
        /// <returns> the type of output report.  </returns>
        int getReportType();
    }

}
