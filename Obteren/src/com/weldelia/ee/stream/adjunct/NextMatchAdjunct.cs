/*
 * Gives a next-match expression its streaming behaviour. For static analysis it places a synthetic
 * context-item operand, typed as any node with Posture.akek, before the expression's real operands
 * and applies the general streamability rules to that list. At run time NextMatchWatchMaker builds
 * a NextMatchAction for the expression, passes it the context's current mode and the watch
 * manager, and returns a Trigger that fires it on the anchor pattern.
 */
namespace com.weldelia.ee.stream.adjunct
{
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using NextMatchAction = com.weldelia.ee.stream.watch.NextMatchAction;
	using Trigger = com.weldelia.ee.stream.watch.Trigger;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using WatchMaker = com.weldelia.ee.stream.watch.WatchMaker;
	using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
	using AnchorPattern = net.sf.saxon.pattern.AnchorPattern;
	using AnyNodeTest = net.sf.saxon.pattern.AnyNodeTest;
	using ContextItemExpression = net.sf.saxon.expr.ContextItemExpression;
	using Expression = net.sf.saxon.expr.Expression;
	using ExpressionTool = net.sf.saxon.expr.parser.ExpressionTool;
	using Operand = net.sf.saxon.expr.Operand;
	using OperandRole = net.sf.saxon.expr.OperandRole;
	using OperandUsage = net.sf.saxon.expr.OperandUsage;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Mode = net.sf.saxon.expr.Component.M;
	using SequenceType = net.sf.saxon.value.SequenceType;
	using ArrayList = java.util.ArrayList;
	using Iterator = java.util.Iterator;
	using List = java.util.List;

	public class NextMatchAdjunct : StreamingAdjunct
	{
		public NextMatchAdjunct()
		{
		}

		public override com.weldelia.ee.stream.PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			ArrayList operands = new ArrayList();
			// The context item is modelled as an operand here, and it takes the expression's
			// location so diagnostics about it carry that location.
			ContextItemExpression contextItem = new ContextItemExpression();
			ExpressionTool.copyLocationInfo(this.getExpression(), contextItem);
			ContextItemStaticInfoEE.akqo();
			contextItem.setStaticInfo(new ContextItemStaticInfoEE(AnyNodeTest.getInstance(), false, Posture.akek));
			OperandRole.alvo();
			// Added first, with usage alvp and type aqqc, ahead of the expression's own operands,
			// which follow in their iteration order.
			operands.add(new Operand(this.getExpression(), contextItem, new OperandRole(0, OperandUsage.alvp, SequenceType.aqqc)));
			Iterator iterator = this.getExpression().operands().iterator();

			while (iterator.hasNext())
			{
				Operand operand = (Operand) iterator.next();
				operands.add(operand);
			}

			return Streamability.generalStreamabilityRules(this.getExpression(), operands, contextInfo, reasons);
		}

		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			return new NextMatchAdjunct.NextMatchWatchMaker(this);
		}

		static NextMatchAdjunct()
		{
			StreamingAdjunct.aknu();
		}

		private class NextMatchWatchMaker : java.lang.Object, WatchMaker
		{
			internal NextMatchAdjunct adjunct;

			internal NextMatchWatchMaker(NextMatchAdjunct adjunct)
			{
				this.adjunct = adjunct;
			}

			public virtual Trigger makeWatch(WatchManager watchManager, ItemFeed feed, XPathContext context)
			{
				// The mode is read when the watch is made, so each action gets the mode current in
				// the context it was built with.
				Mode mode = context.getCurrentMode();
				NextMatchAction.akqf();
				NextMatchAction action = new NextMatchAction(this.adjunct.getExpression(), feed, context);
				action.setMode(mode);
				action.setWatchManager(watchManager);
				return new Trigger(AnchorPattern.getInstance(), action, context);
			}
		}
	}
}
