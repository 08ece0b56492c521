namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to generate a OpenXml report (docx, pptx, and xlsx). This is an extension of the
    /// ProcessReportAPI API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessOpenXmlAPI : ProcessReportAPI
    {
        /// <summary>
        /// Values of getCopyMetadata (the openxml.copy-metadata property "no-datasource" and
        /// "yes"): copy the template's metadata when no data source was applied, or always.
        /// </summary>
        public const int COPY_METADATA_NO_DATASOURCE = 1;

        public const int COPY_METADATA_YES = 2;

        /// <summary>
        /// Whether the template's metadata (document properties) is copied to the report: 0 never,
        /// COPY_METADATA_NO_DATASOURCE or COPY_METADATA_YES.
        /// </summary>
        int getCopyMetadata();

        void setCopyMetadata(int copy);

        /// <summary>
        /// These switches decide whether drawings, shapes and charts from the template are copied
        /// over, with charts kept as native charts.
        /// </summary>
        bool isCopyDrawings();

        void setCopyDrawings(bool b);

        bool isCopyShapes();

        void setCopyShapes(bool b);

        bool isChartsAsCharts();

        void setChartsAsCharts(bool b);

        bool isRecalculateOnOpen();

        /// <summary>
        /// Setting this to true will cause Excel to recalculate all formulas in the workbook upon opening. This is meant
        /// to mimic the "Automatic" calculation option, and functions much like the FullCalcOnLoad property. It only
        /// affects XSSF reports.
        /// </summary>
        void setRecalculateOnOpen(bool b);
    }

}
