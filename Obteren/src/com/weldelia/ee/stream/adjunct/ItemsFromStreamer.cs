using com.weldelia.ee.stream.feed;
using com.weldelia.ee.trans;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct{

/**
 * This is a streamer for a call on the items-from function. It provides the methods to
 * handle streaming
 */

public class ItemsFromStreamer : FilterFnStreamer {

    /**
     * Make a FilteringFeed.Filter for use in evaluating the underlying function call.
     *
     * @param context The XPath dynamic evaluation context.
     * @param out     An output to write to if the Filter needs one; otherwise null.
     * @return the Filter
     * @throws net.sf.saxon.trans.XPathException
     */
    public override FilteringFeed.Filter makeFilter(XPathContext context, ItemFeed @out)
    {
        // The predicate is evaluated once, when the filter is made, not once for each item.
        Function fn = (Function)((SystemFunctionCall)getExpression()).getArg(1).evaluateItem(context);
        Sequence[] actualArgs = SequenceTool.makeSequenceArray(1);
        return new FromFilter(actualArgs, fn, context);
    }

    /**
     * Filter that accepts the first item that satisfies the predicate and all items following it.
     */
    internal class FromFilter : FilteringFeed.Filter
    {
        internal bool started;
        internal Sequence[] actualArgs;
        internal Function fn;
        internal XPathContext context;

        internal FromFilter(Sequence[] actualArgs, Function fn, XPathContext context)
        {
            this.actualArgs = actualArgs;
            this.fn = fn;
            this.context = context;
            started = false;
        }

        /// <summary>
        /// Returns 0 until the predicate first holds, then 1 for that item and every later one.
        /// </summary>
        public virtual int matches(Item item, int position)
        {
            actualArgs[0] = item;
            // The short-circuit keeps the predicate from being called after the first match, so a
            // predicate with side effects runs only up to the first true result.
            if (started || ((BooleanValue)fn.call(context, actualArgs).head()).getBooleanValue())
            {
                started = true;
                return 1;
            }
            return 0;
        }
    }
}
}
