using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport;
using java.io;

namespace net.obteren.format
{
    /// <summary>
    /// Definition of a class that takes an input and an output and maps the input to the output.
    /// </summary>
    public interface IOutputBuilderEngine
    {
        /// <summary>
        /// Before executing this, you should call build, which will prepare this object to receieve this method.
        /// </summary>
        /// <returns> true if can builder OutputStream for this result due to last call (assumes handle used on every build call). </returns>
        bool canBuild(ProcessReport pr);

        /// <summary>
        /// <ul>
        /// <li>Takes an input stream and writes to the output stream.</li>
        /// <li>This is the only method to be called on this class (other than construtors).</li>
        /// </ul>
        /// </summary>
        /// <param name="is"> Input stream which contains the template.</param>
        /// <param name="os"> Output string which to contain the populated report.</param>
        /// <exception cref="ObterenException"> Exception whilst reading and writing streams.</exception>
        void buildReport(ProcessReport pr, object source, InputStream @is, OutputStream os);

        /// <summary>
        /// Number of pages produced by the last buildReport.
        /// </summary>
        int getPageCount();
    }

}
