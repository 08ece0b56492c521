/*
 * Builds the runtime flow that streams an expression's input through an item feed supplied by a
 * subclass. makeTransmissionFlow finds the operand that drives the stream, turns it into a match
 * pattern and wraps the subclass feed in a Trigger for that pattern. If the operand yields no
 * pattern, it asks that operand's own transmission adjunct to build the flow, so flows nest one
 * feed inside another. getWatchMaker offers a TransmissionWatchMaker only when the expression's
 * posture is incremental, and that maker calls makeTransmissionFlow once the watch manager, output
 * feed and context are available.
 */
using System;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using IKVM.Attributes;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
	public abstract class TransmissionAdjunct : StreamingAdjunct, FeedMaker
	{
		// Subclasses return the feed that applies this expression's own processing to each
		// streamed item and passes results on to @out.
		public abstract ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, net.sf.saxon.expr.XPathContext context);
		
		[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
		public virtual Trigger makeTransmissionFlow(WatchManager watchManager, Expression exp, ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			Expression expression = null;
			java.util.Iterator iterator = exp.operands().iterator();
			// First pass: a consuming operand evaluated with the same focus as exp is the one that
			// reads the streamed input, so it is preferred over any transmission operand.
			for (;;)
			{
				if (!iterator.hasNext())
					break;
				Operand operand = (Operand)iterator.next();
				if (Streamability.getSweep(operand.getChildExpression()) == Sweep.CONSUMING && operand.hasSameFocus())
				{
					expression = operand.getChildExpression();
					break;
				}
			}
			if (expression == null)
			{
				// Second pass, reached only when no consuming operand exists: take the first
				// same-focus operand whose usage is transmission.
				iterator = exp.operands().iterator();
				while (iterator.hasNext())
				{
					Operand operand = (Operand)iterator.next();
					if (operand.hasSameFocus() && OperandUsage.TRANSMISSION == operand.getUsage())
					{
						expression = operand.getChildExpression();
						break;
					}
				}
			}
			Pattern pattern = null;
			// Neither pass found an operand; a step whose left side is a user function parameter,
			// such as a child or descendant step from that parameter, is turned directly into a
			// pattern.
			if (expression == null && exp is SimpleStepExpression)
			{
				SimpleStepExpression simpleStepExpression = (SimpleStepExpression)exp;
				Expression lhsExpression = simpleStepExpression.getLhsExpression();
				if (lhsExpression is LocalVariableReference && ((LocalVariableReference)lhsExpression).getBinding() is net.sf.saxon.expr.instruct.UserFunctionParameter)
				{
					AxisExpression axisExpression = (AxisExpression)simpleStepExpression.getRhsExpression();
					int axis = axisExpression.getAxis();
					if (axis == net.sf.saxon.om.AxisInfo.CHILD)
					{
						// Child axis: the pattern matches nodes passing the step's node test whose
						// parent matches the anchor.
						pattern = new AncestorQualifiedPattern(new NodeTestPattern(axisExpression.getNodeTest()), AnchorPattern.getInstance(), net.sf.saxon.om.AxisInfo.PARENT);
					}
					else if (axis == net.sf.saxon.om.AxisInfo.DESCENDANT)
					{
						// Descendant axis: matches nodes passing the node test that have some
						// ancestor matching the anchor.
						pattern = new AncestorQualifiedPattern(new NodeTestPattern(axisExpression.getNodeTest()), AnchorPattern.getInstance(), net.sf.saxon.om.AxisInfo.ANCESTOR);
					}
				}
			}
			// Without an operand, only a pattern built by the step case above lets construction
			// continue.
			if (expression == null && !(pattern is AncestorQualifiedPattern))
			{
				String messageStr = "No transmission watch for " + exp.toShortString();
				String errorCodeStr = "SXST0067";
				net.sf.saxon.s9api.Location location = exp.getLocation();
				throw new XPathException(messageStr, errorCodeStr, location);
			}
			if (expression != null && !(pattern is AncestorQualifiedPattern))
			{
				// A step-derived pattern is kept; otherwise the chosen operand is converted to a
				// streaming pattern, which may give null and send control to the delegation branch
				// below.
				pattern = Streamability.toStreamingPattern(expression, context.getConfiguration());
			}
			// The feed is created before branching, so in the delegation case it becomes the
			// output of the operand's flow: items pass through the operand's processing, then this
			// feed, then @out.
			ItemFeed feed = makeItemFeed(watchManager, @out, context);
			if (pattern != null)
			{
				return new Trigger(pattern, feed, context);
			}
			else
			{
				// Delegation recurses through nested operands until one produces a pattern or an
				// operand has no transmission adjunct, which raises the error below.
				StreamingAdjunct adjunct = StreamingAdjunct.makeStreamingAdjunct(getConfiguration(), expression);
				if (adjunct is TransmissionAdjunct)
				{
					return ((TransmissionAdjunct) adjunct).makeTransmissionFlow(watchManager, expression, feed, context);
				}
				String messageStr = "No transmission filter available for " + expression.toShortString();
				String errorCodeStr = "SXST0067";
				net.sf.saxon.s9api.Location location = exp.getLocation();
				throw new XPathException(messageStr, errorCodeStr, location);
			}
		}
		
		public TransmissionAdjunct()
		{
		}
		
		[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			// Any posture that is not incremental returns null, so no watch maker is offered for
			// this expression.
			Posture posture = Streamability.getPosture(getExpression());
			if (posture.isIncremental())
			{
				return new TransmissionWatchMaker(this);
			}
			return null;
		}

		// Holds the adjunct so flow construction can wait until makeWatch supplies the watch
		// manager, output feed and context, using the adjunct's own expression as the starting
		// point.
		internal class TransmissionWatchMaker : java.lang.Object, WatchMaker
		{
			internal TransmissionAdjunct adjunct;

			internal TransmissionWatchMaker(TransmissionAdjunct adjunct)
			{
				this.adjunct = adjunct;
			}
			
			[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
			public virtual Trigger makeWatch(WatchManager wm, ItemFeed @out, net.sf.saxon.expr.XPathContext xpc)
			{
				return adjunct.makeTransmissionFlow(wm, adjunct.getExpression(), @out, xpc);
			}
		}
	}
}
