/*
 * Chooses which template processor fills a report's document and reports that processor's version
 * label. Both methods read the report's "data.processor" property and apply the same substring
 * test, so the version always matches the processor that process would run. If the value contains
 * "DataNodeVisitor", process delegates to DataNodeVisitor; any other value goes to
 * XmlSubNodeVisitor. Either way, a TableForEachExpansionHandlerException is rethrown as a
 * DataSourceException.
 */
using System;

using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.format;
using net.obteren.format.htm;
using net.obteren.tags;
using net.obteren.report.data.exception;
using net.obteren.util;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.xsnv.processor;

using Exception = System.Exception;
using IOException = java.io.IOException;
using OutOfMemoryError = java.lang.OutOfMemoryError;
using System.IO;

namespace net.obteren.report.data
{
    abstract public class DataProcessorFactory
    {

        public static net.obteren.document.Document process(
            DataProcessor caller, java.util.Map dataProviders,
            net.obteren.document.Document src, ProcessReport report,
            net.obteren.datasource.DataSourceIterator batchIterator, java.util.Map batchParameters, 
            ProcessReport.PhoneHomeStats phoneHomeStats, ErrorHandler errorHandler)
        {
            String className = report.getProperties().getString("data.processor");
            // This is a case-sensitive substring match, not an equality test, so any class name
            // containing "DataNodeVisitor" selects this path. The property must be non-null here
            // because Contains is called on it directly.
            if (className.Contains("DataNodeVisitor"))
            {
                try
                {
                    return DataNodeVisitor.process(caller, dataProviders, src, report, batchIterator, batchParameters,
                                                   phoneHomeStats, errorHandler);
                }
                catch (TableForEachExpansionHandlerException e)
                {
                    // The original exception is kept as the inner cause and the code is set to
                    // UNKNOWN, so callers only need to catch DataSourceException from either
                    // processor.
                    throw new net.obteren.env.DataSourceException("Error in TableForEachExpansionHandler", e, net.obteren.env.DataSourceException.UNKNOWN);
                }
            }
            try
            {
                // This is the fallback for every property value that did not match above.
                return XmlSubNodeVisitor.process(caller, dataProviders, src, report, batchIterator, batchParameters,
                                                           phoneHomeStats, errorHandler);
            }
            catch (TableForEachExpansionHandlerException e)
            {
                throw new net.obteren.env.DataSourceException("Error in TableForEachExpansionHandler", e, net.obteren.env.DataSourceException.UNKNOWN);
            }
        }

        /// <summary> Get this processor's version.</summary>
        /// <param name="report">the report.</param>
        /// <returns> processor version.</returns>
        public static String version(ProcessReport report)
        {
            String className = report.getProperties().getString("data.processor");
            // This must stay in step with the test in process. For example, "x.DataNodeVisitor"
            // gives "XSNV-2", and any other name gives "XSNV".
            if (className.Contains("DataNodeVisitor"))
            {
                return "XSNV-2";
            }
            return "XSNV";
        }

    }
}
