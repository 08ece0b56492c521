/*
 * Implements an XPath extension function whose call always fails: it reads the configuration and
 * the first argument, then raises an XPathException with code SXJS0001 and a message saying the
 * function is supported only in Saxon-JS.
 */
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;

namespace com.weldelia.functions.extfn
{
    /// <summary>
    /// Extension function saxon:parse-XPath: Provided and found in functions-extfn
    /// </summary>
    public class ParseXPath : net.sf.saxon.functions.SystemFunction
    {
        public override Sequence call(XPathContext context, Sequence[] arguments)
        {
            Controller controller = context.getController();
            Configuration config = controller.getConfiguration();

            // The first argument's first item is cast to AtomicValue, so a non-atomic item raises
            // a cast exception before the XPathException below.
            AtomicValue xpath = (AtomicValue)arguments[0].head();

            string error = "saxon:parse-XPath() is only supported in Saxon-JS";
            string errorCode = "SXJS0001";
            // Every path through call ends here, so it never returns a sequence.
            throw new XPathException(error, errorCode);
        }
    }
}
