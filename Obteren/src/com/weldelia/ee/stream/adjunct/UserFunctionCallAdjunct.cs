/*
 * Classifies calls to user functions for streaming from the target function's declared
 * streamability category, and refuses to stream such calls at run time. computeStreamability
 * assigns operand usages, with later arguments getting a usage derived from their declared types
 * and the first argument getting one set by the category, then applies the general streamability
 * rules. getWatchMaker returns null, and makeItemFeed throws for every category.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.trans;
using IKVM.Attributes;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
	public class UserFunctionCallAdjunct : StreamingAdjunct, FeedMaker
	{
		public UserFunctionCallAdjunct()
		{
		}
		
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			// A null reasons argument is replaced by a local list so the rules below can append
			// unconditionally; those reasons are then dropped.
			java.util.List ownReasons = reasons;
			if (ownReasons == null)
			{
				ownReasons = new java.util.ArrayList();
			}
			UserFunctionCall userFunctionCall = (UserFunctionCall)getExpression();
			UserFunction targetFunction = userFunctionCall.getFunction();
			FunctionStreamability funDeclaredStreamability = targetFunction.getDeclaredStreamability();
			Operand[] transformedOperations = userFunctionCall.getOperanda().copy();
			// Index 0 is the argument whose usage depends on the category; each later argument
			// gets a usage derived from the primary type of its declared type.
			for (int i = 1; i < transformedOperations.Length; i++)
			{
				transformedOperations[i].setUsage(Operand.typeDeterminedUsage(targetFunction.getArgumentType(i).getPrimaryType()));
			}
			// The unclassified, absorbing and shallow-descent categories end in an AssertionError
			// rather than producing a result.
			if (funDeclaredStreamability == FunctionStreamability.UNCLASSIFIED)
			{
				throw new java.lang.AssertionError();
			}
			if (funDeclaredStreamability == FunctionStreamability.ABSORBING)
			{
				throw new java.lang.AssertionError();
			}
			if (funDeclaredStreamability == FunctionStreamability.ASCENT)
			{
				transformedOperations[0].setUsage(OperandUsage.INSPECTION);
				PostureAndSweep postureAndSweep = Streamability.generalStreamabilityRules(userFunctionCall, java.util.Arrays.asList(transformedOperations), contextInfo, ownReasons);
				// Ascent accepts only a classified, motionless result: grounded stays grounded,
				// and any other posture becomes free-ranging. For example, general rules giving
				// striding and motionless yield free-ranging and motionless, while any consuming
				// sweep yields absorbing consumption.
				if (postureAndSweep.getPosture() == Posture.UNCLASSIFIED || postureAndSweep.getSweep() != Sweep.MOTIONLESS)
				{
					return PostureAndSweep.ABSORBING_CONSUMPTION;
				}
				if (postureAndSweep.getPosture() == Posture.GROUNDED)
				{
					return PostureAndSweep.GROUNDED;
				}
				return new PostureAndSweep(Posture.FREE_RANGING, Sweep.MOTIONLESS);
			}
			if (funDeclaredStreamability == FunctionStreamability.FILTER)
			{
				// Filter transmits the first argument, so the general rules' result is returned
				// unchanged.
				transformedOperations[0].setUsage(OperandUsage.TRANSMISSION);
				return Streamability.generalStreamabilityRules(userFunctionCall, java.util.Arrays.asList(transformedOperations), contextInfo, ownReasons);
			}
			if (funDeclaredStreamability == FunctionStreamability.INSPECTION)
			{
				transformedOperations[0].setUsage(OperandUsage.INSPECTION);
				return Streamability.generalStreamabilityRules(userFunctionCall, java.util.Arrays.asList(transformedOperations), contextInfo, ownReasons);
			}
			if (funDeclaredStreamability == FunctionStreamability.SHALLOW_DESCENT)
			{
				throw new java.lang.AssertionError();
			}
			// Any remaining category is recorded as unimplemented and treated as absorbing
			// consumption.
			string message = "Saxon 9.8 does not implement streamability = " + funDeclaredStreamability;
			ownReasons.@add(message);
			return PostureAndSweep.ABSORBING_CONSUMPTION;
		}
		
		[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			return null;
		}
		
		[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			// The target is resolved at run time through the context, and every category below
			// ends in an exception.
			UserFunction targetFunction = ((UserFunctionCall)getExpression()).getTargetFunction(context);
			FunctionStreamability funDeclaredStreamability = targetFunction.getDeclaredStreamability();
			if (funDeclaredStreamability == FunctionStreamability.UNCLASSIFIED)
			{
				throw new java.lang.AssertionError();
			}
			else
			{
				string messageStr = "Streamed calls on functions with streamability = " + funDeclaredStreamability + " are currently not supported";
				string errorCodeStr = "SXST0062";
				throw new XPathException(messageStr, errorCodeStr);
			}
		}
	}
}
