/*
 * Sets up the streaming behaviour of apply-imports. Streamability is judged by the general rules,
 * with the context item added as an extra operand ahead of the expression's own operands. At run
 * time a trigger on the anchor pattern runs an ApplyImportsAction that carries the current mode
 * and the watch manager.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.pattern;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct
{
	public class ApplyImportsAdjunct : StreamingAdjunct
	{
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			// The list starts with a context-item operand that has the expression's location and
			// any-node static info. This lets the general rules weigh the context item together
			// with the real operands.
			ArrayList arrayList = new ArrayList(10);
			ContextItemExpression contextItemExpression = new ContextItemExpression();
			ExpressionTool.copyLocationInfo(getExpression(), contextItemExpression);
			contextItemExpression.setStaticInfo(new ContextItemStaticInfoEE(AnyNodeTest.getInstance(), false, Posture.akek));
			arrayList.add(new Operand(getExpression(), contextItemExpression, new OperandRole(0, OperandUsage.alvp, SequenceType.aqqc)));
			Iterator iterator = getExpression().operands().iterator();
			while (iterator.hasNext())
			{
				Operand operand = (Operand)iterator.next();
				arrayList.add(operand);
			}
			return Streamability.generalStreamabilityRules(getExpression(), arrayList, contextInfo, reasons);
		}

		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			return new ApplyImportsAdjunct.ApplyImportsWatchMaker(this);
		}

		internal class ApplyImportsWatchMaker : java.lang.Object, WatchMaker
		{
			internal ApplyImportsAdjunct outer;

			internal ApplyImportsWatchMaker(ApplyImportsAdjunct adjunct)
			{
				outer = adjunct;
			}

			public virtual Trigger makeWatch(WatchManager watchManager, ItemFeed output, XPathContext context)
			{
				// The mode is read from the context when the watch is made, then handed to the
				// action with the watch manager.
				net.sf.saxon.expr.Component.M currentMode = context.getCurrentMode();
				ApplyImportsAction applyImportsAction = new ApplyImportsAction(outer.getExpression(), output, context);
				applyImportsAction.setMode(currentMode);
				applyImportsAction.setWatchManager(watchManager);
				return new Trigger(AnchorPattern.getInstance(), applyImportsAction, context);
			}
		}
	}
}
