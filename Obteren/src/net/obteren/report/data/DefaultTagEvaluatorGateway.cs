using System;
using System.IO;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.format.htm;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.xsnv;
using net.obteren.chart.datasource;

using Exception=System.Exception;
using IOException=java.io.IOException;
using Iterator=java.util.Iterator;

namespace net.obteren.report.data
{
    /// <summary>
    /// Builds a fresh evaluator per call from the shared node stack and context, so no evaluator
    /// state carries over between tags.
    /// </summary>
    internal class DefaultTagEvaluatorGateway : TagEvaluatorGateway
    {
        /// <summary>
        /// Shared with the tag handling that owns traversal; evaluators read the current data
        /// position from it, so its contents at call time decide the result.
        /// </summary>
        private NodeStack nodeStack;

        private Context context;

        internal DefaultTagEvaluatorGateway(NodeStack nodeStack, Context context)
        {
            this.nodeStack = nodeStack;
            this.context = context;
        }

        /// <summary>
        /// Evaluate the out tag to make a new bitmap. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> input stream with binary image in it.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual java.io.InputStream evaluateBitmap(OutTag tag)
        {
            // Each evaluate method creates a new evaluator bound to the current node stack and
            // context, then returns its single result.
            return new BitmapEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the out tag for a data value. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> resulting output
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual object evaluateOut(OutTag tag)
        {
            return new OutEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the out tag for a data value to write to an output stream. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> the value of the out tag as an input stream
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual InputDataContainer evaluateOutStream(OutTag tag)
        {
            return new OutStreamEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the for each tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> iterator over the resulting node set.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual net.obteren.datasource.DataSourceIterator evaluateForEach(ForEachTag tag)
        {
            return new ForEachEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the if tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> value of if.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual bool evaluateIf(IfTag tag)
        {
            return new IfEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the switch tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> value of switch. Should be checked against case's - may be undefined.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual Object evaluateSwitch(SwitchTag tag)
        {
            // The result is compared against evaluateCase results by the caller; an undefined
            // value matches no case.
            return new SwitchEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the case tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> value of that particular case.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual Object evaluateCase(CaseTag tag)
        {
            return new CaseEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the set tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> value of set.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual object evaluateSet(SetTag tag)
        {
            return new SetEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the query tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> new data source.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual object evaluateQuery(QueryTag tag)
        {
            // Returns a plain object rather than a typed data source, so callers must cast to what
            // the query evaluator produced.
            return new QueryEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the import tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> the import string, if any.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual System.String evaluateImport(ImportTag tag)
        {
            return new ImportEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the link tag. </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> the link text, if any.
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual System.String evaluateLink(BaseTag tag)
        {
            return new LinkEval(tag, nodeStack, context).eval();
        }

        /// <summary>
        /// Evaluate the chart tag.
        /// </summary>
        /// <param name="tag">node being processed.
        /// </param>
        /// <returns> the updated chart
        /// </returns>
        /// <exception cref="DataSourceException">Thrown if a data source error.
        /// </exception>
        /// <exception cref="net.obteren.tags.TagException">Thrown if a error in tag processing.
        /// </exception>
        public virtual net.obteren.chart.datasource.IChartDataSet evaluateChart(ChartTag tag)
        {
            return new ChartEval(tag, nodeStack, context).eval();
        }



    }
}
