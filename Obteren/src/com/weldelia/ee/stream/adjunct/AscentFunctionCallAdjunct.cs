using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.oper;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
namespace com.weldelia.ee.stream.adjunct
{
	/// <summary>
	/// Adjunct for calls on functions that (a) have a motionless body, and (b)
	/// return nodes
	/// </summary>
	/// <remarks>
	/// Adjunct for calls on functions that (a) have a motionless body, and (b)
	/// return nodes. Such functions can be evaluated in checking code to "ascend" from a given matched
	/// node to one of its ancestors. Example: local:park() in
	/// /area[@type="park"] ![local:park()]</remarks>
    /// <version>26.3</version>
    public class AscentFunctionCallAdjunct : StreamingAdjunct
	{
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo
			, java.util.List reasons)
		{
			if (reasons == null)
			{
				reasons = new java.util.ArrayList();
			}
			UserFunctionCall call = (UserFunctionCall)getExpression();
			UserFunction function = call.getFunction();
			OperandArray operanda = call.getOperanda();
			// The first argument is treated as navigation because the function ascends from it;
			// the remaining arguments take the usage implied by their declared types.
			if (operanda.getNumberOfOperands() > 0)
			{
				operanda.getOperand(0).setUsage(OperandUsage.NAVIGATION);
			}
			for (int i = 1; i < operanda.getNumberOfOperands(); i++)
			{
				operanda.getOperand(i).setUsage(Operand.typeDeterminedUsage(function.getArgumentType(i
					).getPrimaryType()));
			}
			PostureAndSweep psFunctionCall = Streamability.generalStreamabilityRules(call, operanda
				, contextInfo, reasons);
			// Only a motionless call is accepted, because the function body must not move through
			// the stream.
			if (psFunctionCall.getSweep() != Sweep.MOTIONLESS)
			{
				reasons.add("The sweep of the function is not motionless");
				return PostureAndSweep.INAPPROPRIATE;
			}
			if (psFunctionCall.getPosture() == Posture.ROAMING)
			{
				reasons.add("The posture of the function is roaming");
				return PostureAndSweep.INAPPROPRIATE;
			}
			// A grounded call returns no streamed nodes, so the result is grounded and motionless.
			if (psFunctionCall.getPosture() == Posture.GROUNDED)
			{
				return PostureAndSweep.GROUNDED_MOTIONLESS;
			}
			TypeHierarchy th = getConfiguration().getTypeHierarchy();
			// A result type that may contain nodes gives a climbing posture; when it is
			// disjoint from node(), the result is grounded motionless.
			if (th.relationship(function.getResultType().getPrimaryType(), AnyNodeTest.getInstance
				()) != Affinity.DISJOINT)
			{
				return new PostureAndSweep(Posture.CLIMBING, Sweep.MOTIONLESS);
			}
			return PostureAndSweep.GROUNDED_MOTIONLESS;
		}
	}
}
