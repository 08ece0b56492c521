/*
 * Streams a call to a user function whose first argument is the streamed operand. For
 * streamability, argument 0 is marked as transmission, and each later argument gets a usage
 * derived from its declared type. At run time the target component and function are resolved,
 * arguments from 1 up are evaluated and materialized before any items arrive, and the result is
 * handed to a FunctionCallFeed. This code never fills slot 0 of the argument array.
 */
#pragma warning disable 1591,436
namespace com.weldelia.ee.stream.adjunct
{
    using net.sf.saxon.expr;
    using net.sf.saxon.expr.instruct;
    using net.sf.saxon.om;
    using net.sf.saxon.trans;
    using XPathContext = net.sf.saxon.expr.XPathContext;
    using ArrayList = java.util.ArrayList;
    using Arrays = java.util.Arrays;
    using XPathException = net.sf.saxon.trans.XPathException;
    using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
    using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
    using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
    using IKVM.Attributes;
    using Runtime = IKVM.Runtime;
    using System.Runtime.CompilerServices;


    public partial class FilterFunctionCallAdjunct : TransmissionAdjunct
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FilterFunctionCallAdjunct()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
        {
            java.util.List list = reasons;
            // With a null reasons list, a local list is used so generalStreamabilityRules always
            // gets a non-null list; reasons gathered there are dropped.
            if (list == null)
            {
               list = new ArrayList();
            }
            UserFunctionCall fnCall = (UserFunctionCall)getExpression();
            UserFunction fn = fnCall.getFunction();
            Operand[] mainOperands = fnCall.getOperanda().copy();
            mainOperands[0].setUsage(OperandUsage.TRANSMISSION);
            for (int i = 1; i < mainOperands.Length; i++)
            {
                // For example, with three arguments, indexes 1 and 2 take usages from
                // typeDeterminedUsage applied to the primary types of their declared argument
                // types.
                mainOperands[i].setUsage(Operand.typeDeterminedUsage(fn.getArgumentType(i).getPrimaryType()));
            }
            return Streamability.generalStreamabilityRules(fnCall, java.util.Arrays.asList(mainOperands), contextInfo, list);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			UserFunctionCall fnCall = (UserFunctionCall) getExpression();

			Component newComponent = fnCall.getTargetComponent(context);

			UserFunction fn = fnCall.getTargetFunction(context);
			// The array is sized by the target function's arity, and the loop starts at 1, so for
			// arity 3 only indexes 1 and 2 are filled here.
			Sequence[] preparedArgs = SequenceTool.makeSequenceArray(fn.getArity());
			for (int i = 1; i < preparedArgs.Length; i++)
            {
				// Materializing evaluates each non-streamed argument fully, once, before streaming
				// begins.
				preparedArgs[i] = fnCall.getArg(i).iterate(context).materialize();
			}
			return new FunctionCallFeed(this, @out, context, preparedArgs, context, newComponent, @out, fn);
		}
	}
}
