namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to generate a text report. This is an extension of the ProcessReportAPI
    /// API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessTxtAPI : ProcessReportAPI
    {
        /// <summary>
        /// True to end a line where the text wraps (a soft end of line), false to write each
        /// paragraph as one line.
        /// </summary>
        bool isUseSoftEoln();

        void setUseSoftEoln(bool useSoftEoln);

        /// <summary>
        /// True to write the page headers and footers.
        /// </summary>
        bool isShowHeaders();

        void setShowHeaders(bool showHeaders);

        /// <summary>
        /// True to write a form feed at each page break.
        /// </summary>
        bool isBreakPage();

        void setBreakPage(bool breakPage);

        /// <summary>
        /// The font the text is measured in (where lines wrap).
        /// </summary>
        string getFont();

        void setFont(string font);

        /// <returns> the size of that font in twips (1/20 point). </returns>
        int getFontSize();

        void setFontSize(int fontSize);
    }
}
