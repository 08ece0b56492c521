/*
 * Decides whether a call whose second argument is a predicate function can be streamed, and at run
 * time filters the streamed items through that function. computeStreamability applies the general
 * rules first and checks the predicate through checkPredicateFunction only when the result is
 * consuming and not grounded; a failed check downgrades the result to DUBIOUS_SWEEP. makeFilter
 * evaluates the function item once per feed and gives PredicateFilter a single one-slot argument
 * array that every matches call reuses.
 */
#pragma warning disable 1591,436
namespace com.weldelia.ee.stream.adjunct
{
	using net.sf.saxon.expr;
	using net.sf.saxon.expr.instruct;
	using net.sf.saxon.functions.hof;
	using net.sf.saxon.om;
	using net.sf.saxon.trans;
	using net.sf.saxon.value;
	using Component = net.sf.saxon.expr.Component;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using XPathException = net.sf.saxon.trans.XPathException;
	using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
	using Filter = com.weldelia.ee.stream.feed.FilteringFeed.Filter;
	using IKVM.Attributes;
	using Runtime = IKVM.Runtime;
	using System.Runtime.CompilerServices;
	
	
	public class FilterFnStreamer : FilteringAdjunct
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkPredicateFunction(Expression fn, java.util.List reasons)
		{
			if (fn is FunctionSequenceCoercer)
			{
				fn = ((FunctionSequenceCoercer) fn).getBaseExpression();
			}
			UserFunction targetFunction = null;
			if (fn is UserFunctionReference)
			{
				targetFunction = (UserFunction) ((UserFunctionReference) fn).getFixedTarget().getActor();
			}
			if (targetFunction == null)
			{
				// The message names the enclosing call (the parent expression), not the function
				// reference itself.
				reasons.add("Call to " + fn.getParentExpression().toShortString() + " is not streamable, because the predicate function is not statically known");
				return false;
			}
			// For functions in this namespace the definition is modified here rather than just
			// checked, so later analysis sees the changed parameter.
			if (targetFunction.getFunctionName().getURI().Equals("http://ns.weldelia.com/anonymous-type"))
			{
				UserFunctionParameter par0 = targetFunction.getParameterDefinitions()[0];
				par0.setFunctionStreamability(FunctionStreamability.INSPECTION);
				// Keeps the parameter's primary type and forces its cardinality to exactly one.
				par0.setRequiredType(new SequenceType(par0.getRequiredType().getPrimaryType(), StaticProperty.EXACTLY_ONE));
				Expression body = targetFunction.getBody();
				// The body is analysed with no context item, and it passes only if it is both
				// grounded and motionless.
				PostureAndSweep ps = Streamability.getStreamability(body, ContextItemStaticInfoEE.ABSENT, reasons);
				if (ps.getPosture() != Posture.GROUNDED || ps.getSweep() != Sweep.MOTIONLESS)
				{
					reasons.add("The body of the predicate function must be grounded and motionless");
					return false;
				}
			}
			else
			{
				// Other functions are never modified here; their declared streamability must
				// already be inspection.
				if (targetFunction.getDeclaredStreamability() != FunctionStreamability.INSPECTION)
				{
					reasons.add("Call to " + fn.getParentExpression().toShortString() + " is not streamable, because the predicate function is not declared with streamability='inspection'");
					return false;
				}
			}
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int matchesPredicate(Sequence[] seqParam, Function fn, XPathContext context, Item it, int depth)
		{
			// Slot 0 of the shared array is overwritten with each new item, so the array only ever
			// holds the current item.
			seqParam[0] = it;
			// The cast requires the function's first result item to be a BooleanValue.
			BooleanValue result = (BooleanValue) fn.call(context, seqParam).head();
			// Maps true to 1 and false to 0.
			return !result.getBooleanValue()?0:1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FilterFnStreamer()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			Expression fn = this.getExpression();
			java.lang.Iterable mainOperands = fn.operands();
			PostureAndSweep psMain = Streamability.generalStreamabilityRules(fn, mainOperands, contextInfo, reasons);
			if (psMain.getSweep() == Sweep.CONSUMING && psMain.getPosture() != Posture.GROUNDED)
			{
				// streamable ... unless predicate function is not streamable
				Expression func = ((SystemFunctionCall) fn).getArg(1);
				if (checkPredicateFunction(func, reasons))
				{
					return psMain;
				}
				else
				{
					return PostureAndSweep.DUBIOUS_SWEEP;
				}
			}
			else
			{
				return psMain;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Filter makeFilter(XPathContext context, com.weldelia.ee.stream.feed.ItemFeed @out)
		{
			Function fn = (Function) ((SystemFunctionCall) this.getExpression()).getArg(1).evaluateItem(context);
			Sequence[] paramArray = SequenceTool.makeSequenceArray(1);
			return new FilterFnStreamer.PredicateFilter(paramArray, fn, context);
		}
		
		private sealed class PredicateFilter : Filter
		{
			private readonly Sequence[] paramArray;
			private readonly Function fn;
			private readonly XPathContext context;
			
			internal PredicateFilter(Sequence[] paramArray, Function fn, XPathContext context)
			{
				this.paramArray = paramArray;
				this.fn = fn;
				this.context = context;
			}
			
			public int matches(Item it, int depth)
			{
				return FilterFnStreamer.matchesPredicate(this.paramArray, this.fn, this.context, it, depth);
			}
		}
	}
}
