/*
 * Read access to a report run: its ProcessReport, destination document, body, header and locale;
 * Context and DataProcessor extend it.
 */
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.xmlreport;

namespace net.obteren.report.data
{
    public interface DataContext
    {
        ProcessReport getReport();

        DocBody getDestBody();

        java.util.Locale getLocale();

        Document getDestDoc();

        DocHeader getDestHeader();
    }

}
