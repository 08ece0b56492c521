using IKVM.Attributes;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.pattern;
using java.lang;
using java.util;


namespace com.weldelia.ee.stream
{
    public class StreamingPatternMaker : Object
    {
        /// <summary>
        /// Try to make a streaming pattern from the expression.
        /// </summary>
        /// <param name="expression">the expression to test</param>
        /// <param name="config">the Saxon configuration</param>
        /// <param name="reasonForFailure">if not null, a list to contain an explanation if we fail</param>
        /// <returns>the StreamingPattern, or null if the expression is not streamable</returns>
        [LineNumberTable(new byte[] {
        159, 171, 104, 99, 107, 159, 17, 130
    })]
        public static Pattern makeStreamingPattern(Expression expression, Configuration config, List reasonForFailure)
        {
            // A null result means the expression has no streamable pattern form.
            var selectStreaming = Streamability.toStreamingPattern(expression, config);
            if (selectStreaming == null)
            {
                // Only the first explanation is recorded, so an earlier, more specific reason from
                // a caller is never overwritten.
                if (reasonForFailure != null && reasonForFailure.isEmpty())
                    reasonForFailure.add("Cannot convert the " + expression.getExpressionName() +
                                         " expression to a streamed selection");
                // Callers treat null as "not streamable"; getWatchMaker passes no reason list and
                // returns no watch maker in that case.
                return null;
            }

            return selectStreaming;
        }
    }
}
