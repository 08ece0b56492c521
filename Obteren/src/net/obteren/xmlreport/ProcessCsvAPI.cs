using net.obteren.env;

namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to generate a CSV report. This is an extension of the ProcessReportAPI
    /// API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessCsvAPI : ProcessReportAPI
    {
        /// <summary>
        /// The line terminator written between CSV rows.
        /// </summary>
        string getNewline();

        /// <summary>
        /// Cell separator in csv (currently comma-delimetered or tab-delimited field output).
        /// If not set, will look for vertical tab seperator ('\t').  Ignored if fixed is true.
        /// </summary>
        /// <returns> cell separator.  </returns>
        char getCellSeparator();

        /// <summary>
        /// Determines whether fields are trimmed of whitespace before output.
        /// If false, then whitespace blocks around a field's content will be output/will remain.
        /// </summary>
        /// <returns> the trimWhitespace.  </returns>
        bool isTrimWhitespace();

        /// <summary>
        /// Returns the character that will qualify a field that needs quoting.
        /// If not set, will look for double quotes (""').
        /// </summary>
        /// <returns> the char used to denote a quoted field in a output file </returns>
        char getQuoteChar();

        /// <returns> the type of output report.  </returns>
        int getReportType();

        /// <summary>
        /// Determines whether fields are trimmed of whitespace before output.
        /// If false, then whitespace blocks around a field's content will be output/will remain.
        /// </summary>
        /// <param name="trimWhitespace"> the trimWhitespace to set </param>
        void setTrimWhitespace(bool b);

        /// <summary>
        /// Cell separator in csv (currently comma-delimetered field output).
        /// If not set, will look for vertical tab seperator ('\t').
        /// </summary>
        /// <param name="cellSeparator"> the cell separator. </param>
        void setCellSeparator(char ch);

        /// <summary>
        /// Sets the character that will qualify a field that needs quoting. If the field
        /// contains double quotes, they will be escaped by adding an extra double quote
        /// to the field. Leading and trailing whitelines and the cell separator are always quoted.
        /// If not set, will look for double quotes ('\"').
        /// </summary>
        /// <param name="ch"> the character used to denote a quoted field in a output file </param>
        void setQuoteChar(char ch);

        /// <summary>
        /// The line terminator written between rows; returned by getNewline.
        /// </summary>
        void setNewline(string str);
    }
}
