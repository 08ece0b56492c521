using java.io;
using net.obteren.xmlreport;

namespace net.obteren.format
{
    /// <summary>
    /// Reads a template stream into a Document. setProc has to be called before parse so the parser
    /// has its ProcessReport, and close should follow once parsing is done.
    /// </summary>
    public interface TemplateParser
    {
        /// <summary>
        /// The parse flags (the interface's constants, in the IKVM shape).
        /// </summary>
        public static class __Fields
        {
            /// <summary>
            /// No parse flags.
            /// </summary>
            public const int PARSE_FLAG_NONE = 0;

            /// <summary>
            /// Parse the report data.
            /// </summary>
            public const int PARSE_FLAG_WR_DATA = 1;
        }

        void setProc(ProcessReport pr);

        /// <exception cref="TemplateParseException"> </exception>
        /// <exception cref="IOException"> </exception>
        void parse(InputStream @is);

        /// <summary>
        /// Only meaningful after parse has finished.
        /// </summary>
        net.obteren.document.Document getDocument();

        ProcessReport getProc();

        void close();
    }

}
