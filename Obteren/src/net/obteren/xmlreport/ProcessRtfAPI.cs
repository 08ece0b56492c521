namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to generate an RTF report. This is an extension of the ProcessReportAPI
    /// API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessRtfAPI : ProcessReportAPI
    {
        /// <summary>
        /// True to copy the RTF groups the engine does not know into the report as they are.
        /// </summary>
        bool isCopyAllTags();

        void setCopyAllTags(bool copyAllTags);

        /// <summary>
        /// True to write each picture a second time in a form for readers that cannot read the
        /// first one.
        /// </summary>
        bool isExtraPict();

        void setExtraPict(bool extraPict);
    }
}
