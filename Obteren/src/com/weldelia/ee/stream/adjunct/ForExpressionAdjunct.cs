using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using net.sf.saxon.expr;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using System.Collections.Generic;
using java.util;

namespace com.weldelia.ee.stream.adjunct
{
    /// <summary>
    /// Adjunct for handling "for" expressions. Note that such an expression is handled by its container.
    /// </summary>
    public class ForExpressionAdjunct : StreamingAdjunct, FeedMaker
    {
        /// <summary>
        /// Compute the streamability of a for-expression
        /// </summary>
        /// <param name="contextInfo">A description of the context item</param>
        /// <param name="reasons">If not-null, then if the construct is not streamable, the list is populated by information explaining why not</param>
        /// <returns>the posture and sweep of the expression</returns>
        public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
        {

            // Only a grounded input sequence can be streamed; otherwise the reason is reported.
            ForExpression f1 = (ForExpression)getExpression();
            // The reasons list is passed on so that explanations from the input sequence are
            // collected as well.
            Posture posture = Streamability.getStreamability(f1.getSequence(), contextInfo, reasons).getPosture();
            if (posture == Posture.GROUNDED)
            {
                return base.computeStreamability(contextInfo, reasons);
            }
            if (reasons != null)
            {
                // A variable in the generated namespace was made by the compiler, so its name
                // means nothing to the user and the sequence expression is shown instead.
                string var = f1.getVariableQName().getURI().Equals(NamespaceConstant.SAXON_GENERATED_VARIABLE) ?
                        f1.getSequence().toShortString() : "bound to the variable $" + f1.getVariableName();
                reasons.add("The expression " + var + " is capable of delivering streamed nodes (line " +
                        getExpression().getLocation().getLineNumber() + ")");
            }
            return PostureAndSweep.ROAMING_AND_FREE_RANGING;
        }

        /// <summary>
        /// Method that generates an ItemFeed to implement the instruction invocation
        /// </summary>
        /// <param name="watchManager">The Watchmaker</param>
        /// <param name="out">the ItemFeed used for any new output</param>
        /// <param name="context">The XPath dynamic context for evaluating the instruction</param>
        /// <returns>an ItemFeed which will consume the instruction's result</returns>
        public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
        {
            return new ForExpressionFeed(getExpression(), @out, context);
        }

        public class ForExpressionFeed : ItemFeed
        {
            public ForExpressionFeed(Expression expr, ItemFeed @out, XPathContext context) : base(expr, @out, context)
            {
            }

            public override void append(Item item)
            {
                // Binding the item into the range variable's slot before iterating makes the
                // action see this item; each call overwrites the previous binding.
                getContext().setLocalVariable(((ForExpression)getExpression()).getLocalSlotNumber(), item);
                SequenceIterator iter = ((ForExpression)getExpression()).getAction().iterate(getContext());
                // The action's results for one item are all passed on before the next item
                // arrives, keeping output in input order.
                processItems(iter, getNextOutputter());
            }
        }
    }
}
