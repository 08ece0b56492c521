using System;
using java.io;
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using com.weldelia.ee.stream.adjunct;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;

#nullable disable

namespace com.weldelia.ee.stream
{
	/// <summary>
	/// An Inversion represents a streaming route derived from an expression.
	/// <p>Structurally, an Inversion consists of an ordered list of PushAction objects. The first element in the list belongs
	/// to the outermost expression, and each following element belongs to a streamed subexpression. Each PushAction object
	/// is either a watch action, creating a watch, or an item-feed action, creating a feed for a streamed sequence.
	/// A complete route consists of zero or more item-feed actions followed by a watch action.</p></summary>
	public class Inversion : java.lang.Object
	{
		public class PushAction : java.lang.Object
		{
			public Expression expression;
			public int streamingChildSequence;

			public StreamingAdjunct adjunct;

			/**
			 * The push method is one of MATCH or ITEM
			 */
			public int pushMethod;

			/**
			 * If the push method is ITEM, the feedMaker is an object that can create an ItemFeed
			 */
			public FeedMaker feedMaker;

			/**
			 *         If the push method is MATCH, the watch maker is an object that can create a watch
			 */
			public WatchMaker watchMaker;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public PushAction()
			{
			}

			/**
			 * Get the expression which this action represents (typically an Axis Expression)
			 *
			 * @return the expression
			 */
			public virtual Expression getExpression()
			{
				return expression;
			}
		}

		/*The route chain contains a list of actions to be taken*/
		private List route;

		/*Build the route for an expression, or return the one already cached on the expression*/
		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Inversion invertExpression(Expression exp, bool forGrouping)
		{
			// Only 1 or 0; it is turned back into a bool at each use.
			int rootMethod = (forGrouping ? true : false) ? 1 : 0;
			// The result is cached on the expression under "inversion", so a second call with a
			// different forGrouping returns the route built by the first call.
			Inversion inversion = (Inversion)exp.getExtraProperty("inversion");
			if (inversion != null)
			{
				return inversion;
			}
			inversion = new Inversion();
			if (Streamability.getSweep(exp) == Sweep.akfi)
			{
				PushAction watchAction = makePushAction(exp, rootMethod != 0);
				inversion.append(watchAction);
				// A watch ends the route at once; only an item-feed action goes on to descend into
				// its streamed operand.
				if (watchAction.watchMaker == null)
				{
					processChildExpressions(exp, watchAction, inversion, rootMethod != 0);
				}
				List route = inversion.getRoute();
				// Route order is outermost first, so the last action is the innermost one, and it
				// must be a watch (8) rather than an item feed (16).
				if (((PushAction)route.get(route.size() - 1)).pushMethod != 8)
				{
					/*The route must end with a watch: it cannot end with an ItemFeed.*/
					XPathException xpe = new XPathException("No streamable path found in expression "
						+ exp.toShortString(), "SXST0060");
					xpe.setLocator(exp.getLocation());
					throw xpe;
				}
			}
			else if (Streamability.getSweep(exp) == Sweep.akfh)
			{
				// The route is always empty here, since the inversion was created just above, so
				// this branch always appends the single empty-sequence watch.
				if (inversion.getRoute().isEmpty())
				{
					PushAction watchAction = new PushAction();
					watchAction.watchMaker = new EmptySequenceWatchMaker(exp);
					watchAction.pushMethod = 8;
					watchAction.expression = Literal.makeEmptySequence();
					inversion.append(watchAction);
				}
			}
			else
			{
				// Only the two sweeps above are accepted; any other sweep is treated as a state
				// that should not be reached.
				throw new IllegalStateException();
			}
			exp.setExtraProperty("inversion", inversion);
			return inversion;
		}

		/*Compile, using the supplied WatchManager, a streaming route into a Watch followed by a series of ItemFeeds*/
		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Trigger getWatch(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed parentFeed, XPathContext context)
		{
			// Actions are walked outermost first; each item feed wraps the feed before it, so the
			// returned watch sits at the end of the whole chain.
			List actions = getRoute();
			java.util.Iterator iterator = actions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				PushAction action = (PushAction)iterator.next();
				int actionType = action.pushMethod;
				FeedMaker feedMaker = action.feedMaker;
				Expression expression = action.getExpression();
				if (actionType == 16)
				{
					if (feedMaker == null)
					{
						XPathException err = new XPathException("Streaming is not possible for " + expression.getExpressionName()
							+ " expression. (No feedMaker available for item feed)", "SXST0060");
						err.setLocator(expression.getLocation());
						throw err;
					}
					// The new feed becomes the parent passed on to the next action.
					parentFeed = feedMaker.makeItemFeed(watchManager, parentFeed, context);
				}
				else if (actionType == 8)
				{
					WatchMaker watchMaker = action.watchMaker;
					if (watchMaker == null)
					{
						XPathException err = new XPathException("Streaming is not possible for " + expression.getExpressionName()
							+ " expression. (Internal error: watch action with no watch maker)", "SXST0060");
						err.setLocator(expression.getLocation());
						throw err;
					}
					// we've reached the end; this is the watch action
					return watchMaker.makeWatch(watchManager, parentFeed, context);
				}
				else
				{
					string mes = "unknown push method " + actionType;
					throw new IllegalStateException(mes);
				}
			}

			//  No nodes needed from the stream...
			NodeTestPattern.aong();
			// Reached only when the route has no watch action, for example an empty route.
			// ErrorType matches no node, so this trigger never fires on the stream.
			return new com.weldelia.ee.stream.watch.Trigger(new net.sf.saxon.pattern.NodeTestPattern(net.sf.saxon.type.ErrorType.getInstance()), parentFeed, context);
		}

		/*Write a description of the route, from its last action to its first*/
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void explain(ExpressionPresenter @out)
		{
			@out.startElement("streamingRoute");
			// Printed innermost first, the reverse of the route order.
			for (int i = route.size() - 1; i >= 0; i += -1)
			{
				PushAction action = (PushAction)route.get(i);
				@out.startSubsidiaryElement("expression");
				@out.emitAttribute("name", action.getExpression() != null ? action.getExpression().getExpressionName() : "*unknown*");
				@out.emitAttribute("method", getMethodName(action.pushMethod));
				@out.endSubsidiaryElement();
			}
			@out.endElement();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Inversion()
		{
			route = new ArrayList();
		}

		/*Create the push action for a single expression: a watch if one can be made, otherwise an item feed*/
		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Inversion.PushAction makePushAction(Expression exp, bool rootMethod)
		{
			int extraBit = rootMethod ? 1 : 0;
			net.sf.saxon.Configuration config = exp.getConfiguration();
			Operand cop = Streamability.getConsumingOperand(exp);
			PushAction action = new PushAction();
			action.expression = exp;
			action.adjunct = StreamingAdjunct.makeStreamingAdjunct(config, exp);
			// A watch from the adjunct is preferred; an item feed is chosen only when no watch
			// exists and a consuming operand does.
			action.watchMaker = action.adjunct.getWatchMaker(extraBit != 0);
			if (action.watchMaker != null)
			{
				exp.setEvaluationMethod(8);
				action.pushMethod = 8;
				return action;
			}
			else if (cop != null)
			{
				action.pushMethod = 16;
				exp.setEvaluationMethod(16);
				return action;
			}
			else
			{
				ArrayList badOnes = new ArrayList();
				Pattern pattern = StreamingPatternMaker.makeStreamingPattern(exp, config, badOnes);
				if (pattern != null)
				{
					// The warning is logged only outside grouping.
					if (extraBit == 0)
					{
						config.getLogger().warning("** Warning: implicit copy generated for " + exp.toShortString() + " at line "
							+ exp.getLocation().getLineNumber() + " **");
					}
					// Matching against the current group applies only to a current-group() call
					// inside grouping.
					bool matchCurrentGroup = exp is net.sf.saxon.functions.CurrentGroupCall && extraBit != 0;
					action.watchMaker = new ImplicitCopyWatchMaker(pattern, matchCurrentGroup);
					action.pushMethod = 8;
					return action;
				}
				string mes = "No watch found for " + exp.toShortString();
				// Raised when none of a watch, an item feed or an implicit-copy pattern is
				// possible.
				throw new XPathException(mes);
			}
		}

		/*Append another action to the route*/
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void append(Inversion.PushAction action)
		{
			route.add(action);
		}

		/*Process the (zero or more) child expressions of a streaming expression that require streaming.*/
		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void processChildExpressions(Expression exp, Inversion.PushAction parentAction, Inversion inversion,
			bool extraWatch)
		{
			int extraBit = extraWatch ? 1 : 0;
			// The counter counts every operand, not just same-focus ones, so the index given to
			// getFeedMaker is the operand's position in operands().
			int sequence = 0;
			Expression streamedChild = null;
			java.util.Iterator iter = exp.operands().iterator();
			while (iter.hasNext())
			{
				Operand o = (Operand)iter.next();
				// distinguish operands that are evaluated with the same focus, and that read
				// the tree structure (rather than reading text node values or atomic values); by the same focus
				// we mean the same focus as the parent expression.
				Expression child = o.getChildExpression();
				if (o.hasSameFocus())
				{
					// Process the child to generate streamed actions
					Sweep childSweep = Streamability.getSweep(child);
					if (childSweep == Sweep.akfi)
					{
						// A route is one linear chain, so only one same-focus operand may read
						// descendants; a second one is rejected.
						if (streamedChild != null)
						{
							XPathException err = new XPathException("Expression " + exp.getExpressionName()
								+ " has more than one subexpression that reads descendants. The first is " + streamedChild + "; the second is "
								+ child, "SXST0060");
							err.setLocator(exp.getLocation());
							throw err;
						}
						PushAction childAction = makePushAction(child, extraBit != 0);
						inversion.append(childAction);
						// This replaces any feed maker set earlier in the loop, including one set
						// for a context-item operand.
						parentAction.feedMaker = parentAction.adjunct.getFeedMaker(sequence);
						parentAction.streamingChildSequence = sequence;
						if (childAction.watchMaker == null)
						{
							processChildExpressions(child, childAction, inversion, extraBit != 0);
						}
						streamedChild = child;
					}
					else if (child is ContextItemExpression)
					{
						PushAction action = new PushAction();
						action.expression = child;
						action.pushMethod = 8;
						action.watchMaker = new ContextItemWatchMaker();
						inversion.append(action);
						parentAction.feedMaker = parentAction.adjunct.getFeedMaker(sequence);
						parentAction.streamingChildSequence = sequence;
					}
					else if (childSweep != Sweep.akfh)
					{
						throw new IllegalStateException();
					}
				}
				// Incremented for every operand, including ones that are skipped.
				sequence++;
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		private static Trigger makeMotionlessWatch(Expression exp, com.weldelia.ee.stream.watch.WatchManager wm, com.weldelia.ee.stream.feed.ItemFeed f, XPathContext ctx)
		{
			com.weldelia.ee.stream.feed.MotionlessFeed feed = new com.weldelia.ee.stream.feed.MotionlessFeed(exp, f, ctx);
			return new com.weldelia.ee.stream.watch.Trigger(net.sf.saxon.pattern.AnchorPattern.getInstance(), feed, ctx);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		private static Trigger makeCopyOfWatch(com.weldelia.ee.stream.watch.WatchManager wm, com.weldelia.ee.stream.feed.ItemFeed f, XPathContext ctx)
		{
			com.weldelia.ee.stream.feed.CopyOfFeed feed = new com.weldelia.ee.stream.feed.CopyOfFeed(wm, f, ctx);
			return new com.weldelia.ee.stream.watch.Trigger(net.sf.saxon.pattern.AnchorPattern.getInstance(), feed, ctx);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		private static Trigger makePatternWatch(Pattern pattern, bool matchCurrentGroup, com.weldelia.ee.stream.watch.WatchManager wm, com.weldelia.ee.stream.feed.ItemFeed f, XPathContext ctx)
		{
			int extraBit = matchCurrentGroup ? 1 : 0;
			Trigger watch = com.weldelia.ee.stream.feed.CopyOfFeed.getWatch(f, pattern, wm, ctx);
			watch.setMatchCurrentGroup(extraBit != 0);
			return watch;
		}

		/**
		 * Copy the inversion (initially to enable the result to be modified without affecting the original)
		 * @return  a new copy: [note, the contents are shared]
		 */
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Inversion copy()
		{
			Inversion copy = new Inversion();
			// Only the list is new; the PushAction objects are shared, so changing an action in
			// the copy also changes it in the original.
			copy.route.addAll(route);
			return copy;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void prepend(Inversion.PushAction action)
		{
			// Inserts at the front, so the action becomes the new outermost step.
			route.add(0, action);
		}

		/*Write a description of the route using a new ExpressionPresenter for the given configuration*/
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void explain(net.sf.saxon.Configuration config)
		{
			ExpressionPresenter explanation = new ExpressionPresenter(config);
			explain(explanation);
			explanation.close();
		}

		/**
		 * The route chain contains a list of actions to be taken
		 * @return the route as a list of push actions
		 */
		public virtual List getRoute()
		{
			return route;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string getMethodName(int method)
		{
			switch (method)
			{
				case 8:
				{
					return "watch";
				}
				case 16:
				{
					return "itemFeed";
				}
				default:
				{
					// Unknown codes are printed as their number.
					return "" + method;
				}
			}
		}

		private sealed class EmptySequenceWatchMaker : WatchMaker
		{
			private readonly Expression expression;

			internal EmptySequenceWatchMaker(Expression exp)
			{
				expression = exp;
			}

			public Trigger makeWatch(com.weldelia.ee.stream.watch.WatchManager wm, com.weldelia.ee.stream.feed.ItemFeed parentFeed, XPathContext context)
			{
				return Inversion.makeMotionlessWatch(expression, wm, parentFeed, context);
			}
		}

		private sealed class ContextItemWatchMaker : WatchMaker
		{
			internal ContextItemWatchMaker()
			{
			}

			public Trigger makeWatch(com.weldelia.ee.stream.watch.WatchManager wm, com.weldelia.ee.stream.feed.ItemFeed parentFeed, XPathContext context)
			{
				return Inversion.makeCopyOfWatch(wm, parentFeed, context);
			}
		}

		private sealed class ImplicitCopyWatchMaker : WatchMaker
		{
			private readonly Pattern pattern;

			private readonly bool matchCurrentGroup;

			internal ImplicitCopyWatchMaker(Pattern pattern, bool matchCurrentGroup)
			{
				this.pattern = pattern;
				this.matchCurrentGroup = matchCurrentGroup;
			}

			public Trigger makeWatch(com.weldelia.ee.stream.watch.WatchManager wm, com.weldelia.ee.stream.feed.ItemFeed parentFeed, XPathContext context)
			{
				return Inversion.makePatternWatch(pattern, matchCurrentGroup, wm, parentFeed, context);
			}
		}
	}
}
