/*
 * Streams a sort of nodes into document order. computeStreamability checks the base expression's
 * posture and sweep. In one case it stores a motionless scanning pattern on the base expression
 * under the "scanningPattern" property, and getWatchMaker later reads that property to hand
 * watching to the base expression's own adjunct. makeItemFeed chooses a feed by posture.
 * MixedPostureSorter passes streamed nodes straight through. AncestorArrangingFeed collects runs
 * of nodes where each one is an ancestor of the one before, then emits them outermost first and
 * skips repeats.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class DocumentSorterAdjunct : TransmissionAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class AncestorArrangingFeed : com.weldelia.ee.stream.feed.ItemFeed
		{
			/// <summary>
			/// Pops the current chain so that the outermost ancestor, which was pushed last, is
			/// written first. A node is skipped when it is the same object, compared by reference,
			/// as the last node emitted at its depth. Example: after X, P and R were emitted, the
			/// chain Y, P, R pops R and P, which match the recorded entries at depths 0 and 1, so
			/// only Y is written.
			/// </summary>
			[LineNumberTable(new byte[] { 125, 103, 109, 113, 104, 114, 103, 103, 142, 101 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			private void flush()
			{
				net.sf.saxon.@event.Outputter nextOut = getNextOutputter();
				while (!stack.isEmpty())
				{
					object popped = stack.pop();
					net.sf.saxon.om.NodeInfo node = (net.sf.saxon.om.NodeInfo)popped;
					int depth = depthOfNode(node);
					net.sf.saxon.om.NodeInfo top = (net.sf.saxon.om.NodeInfo)mostRecentAtDepth.get(depth);
					if (top == null || top != node)
					{
						nextOut.append(node);
						mostRecentAtDepth.put(depth, node);
					}
				}
			}

			[LineNumberTable(new byte[] { 160, 74, 98, 107, 134 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private int depthOfNode(net.sf.saxon.om.NodeInfo node)
			{
				// Counts the steps up to the top of the tree: a parentless node gets 0 and its
				// child gets 1.
				int i = 0;
				while (true)
				{
					net.sf.saxon.om.NodeInfo parent = node.getParent();
					node = parent;
					if (parent == null)
					{
						break;
					}
					i++;
				}
				return i;
			}

			/// <summary>
			/// Maps a depth to the last node emitted at that depth; it is kept across flushes so
			/// that ancestors shared by successive chains are written only once.
			/// </summary>
			[Signature("Lnet/sf/saxon/z/IntHashMap<Lnet/sf/saxon/om/NodeInfo;>;")]
			public net.sf.saxon.z.IntHashMap mostRecentAtDepth;

			/// <summary>
			/// Holds the current chain: each pushed node is an ancestor-or-self of the node below
			/// it.
			/// </summary>
			[Signature("Ljava/util/Stack<Lnet/sf/saxon/om/NodeInfo;>;")]
			public java.util.Stack stack;

			[LineNumberTable(new byte[] { 99, 234, 60, 107, 203 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public AncestorArrangingFeed(com.weldelia.ee.stream.feed.ItemFeed nextReceiver, net.sf.saxon.expr.XPathContext context)
				: base(nextReceiver, context)
			{
				mostRecentAtDepth = new net.sf.saxon.z.IntHashMap();
				stack = new java.util.Stack();
			}

			[LineNumberTable(new byte[] { 104, 103, 159, 6, 239, 69, 102, 107, 141 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void append(net.sf.saxon.om.Item node)
			{
				// Items are expected to be nodes. A node that is an ancestor-or-self of the stack
				// top extends the chain. Any other node first flushes the pending chain and then
				// starts a new chain of its own.
				net.sf.saxon.om.NodeInfo nd = (net.sf.saxon.om.NodeInfo)node;
				if (!stack.isEmpty() && net.sf.saxon.tree.util.Navigator.isAncestorOrSelf((net.sf.saxon.om.NodeInfo)nd, (net.sf.saxon.om.NodeInfo)stack.peek()))
				{
					stack.push(nd);
				}
				else
				{
					flush();
					stack = new java.util.Stack();
					stack.push(nd);
				}
			}

			[LineNumberTable(new byte[] { 120, 102, 104 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void close()
			{
				// Nodes still in the last chain must be written before the downstream feed is
				// closed, or they would be lost.
				flush();
				base.close();
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class MixedPostureSorter : com.weldelia.ee.stream.feed.ItemFeed
		{
			/// <summary>
			/// Adapts an Outputter to the ItemConsumer interface by forwarding each accepted item
			/// to it unchanged.
			/// </summary>
			[SpecialName]
			internal sealed class ItemAppender : net.sf.saxon.om.ItemConsumer
			{
				private readonly net.sf.saxon.@event.Outputter nextOutputter;

				internal ItemAppender(net.sf.saxon.@event.Outputter nextOutputter)
				{
					this.nextOutputter = nextOutputter;
				}

				public void accept(net.sf.saxon.om.Item nd)
				{
					nextOutputter.append(nd);
				}
			}

			[Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
			public java.util.List groundedItems;

			[LineNumberTable(new byte[]
			{
				160, 96, 234, 61, 203
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public MixedPostureSorter(com.weldelia.ee.stream.feed.ItemFeed nextReceiver, net.sf.saxon.expr.XPathContext context)
				: base(nextReceiver, context)
			{
				groundedItems = new java.util.ArrayList();
			}

			[LineNumberTable(215)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override net.sf.saxon.@event.Receiver startSelectedParentNode(com.weldelia.ee.stream.om.FleetingParentNode node, net.sf.saxon.s9api.Location location)
			{
				// Selected parent nodes are not handled here and go directly to the result feed;
				// endSelectedParentNode does the same for the closing event.
				return getResult().startSelectedParentNode(node, location);
			}

			/// <summary>
			/// Streamed (fleeting) nodes go straight to the next outputter in arrival order, and
			/// every other item is added to groundedItems.
			/// </summary>
			[LineNumberTable(new byte[] { 160, 106, 104, 142, 141 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void append(net.sf.saxon.om.Item item)
			{
				if (item is com.weldelia.ee.stream.om.FleetingNode)
				{
					getNextOutputter().append(item);
				}
				else
				{
					groundedItems.add(item);
				}
			}

			[LineNumberTable(new byte[] { 160, 115, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override void endSelectedParentNode(net.sf.saxon.s9api.Location location)
			{
				getResult().endSelectedParentNode(location);
			}
		}

		[LineNumberTable(46)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumentSorterAdjunct() : base()
		{
		}

		[LineNumberTable(108)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override net.sf.saxon.pattern.Pattern toStreamingPattern(net.sf.saxon.Configuration config)
		{
			// The pattern is built from the base expression, not from the sorter that wraps it.
			return Streamability.toStreamingPattern(((net.sf.saxon.expr.sort.DocumentSorter)getExpression()).getBaseExpression(), config);
		}

		[LineNumberTable(94)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string needsSorting()
		{
			// Builds the explanation added to the reasons list when a sort cannot be streamed.
			return new java.lang.StringBuilder().append("Expression ").append((object)((net.sf.saxon.expr.sort.DocumentSorter)getExpression()).getBaseExpression().toShortString()).append(" requires sorting nodes into document order").toString();
		}

		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[LineNumberTable(new byte[]
		{
			10, 108, 103, 105, 159, 1, 109, 99, 109, 159,
			12, 134, 104, 108, 130, 109, 159, 17, 166, 127,
			9, 121, 130, 99, 159, 22
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PostureAndSweep computeStreamability(com.weldelia.ee.trans.ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			net.sf.saxon.expr.sort.DocumentSorter exp = (net.sf.saxon.expr.sort.DocumentSorter)getExpression();
			net.sf.saxon.expr.Expression baseExpr = exp.getBaseExpression();
			PostureAndSweep pas = Streamability.getStreamability(baseExpr, contextInfo, reasons);
			// An average free-range sweep with a filtered posture may deliver nodes out of order.
			// It streams only if the base expression converts to a pattern that is motionless, so
			// nodes can be selected by scanning instead of being sorted.
			if (pas.getSweep() == Sweep.AVERAGE_FREE_RANGE && pas.getPosture() == Posture.FILTERED)
			{
				net.sf.saxon.pattern.Pattern pattern = toStreamingPattern(getConfiguration());
				if (pattern != null)
				{
					if (pattern.isMotionless())
					{
						// Records the pattern for getWatchMaker, which looks for this property to
						// decide whether it can supply a watch maker.
						baseExpr.setExtraProperty("scanningPattern", (object)pattern);
						return pas;
					}
					if (reasons != null)
					{
						reasons.add(needsSorting());
						reasons.add(new java.lang.StringBuilder().append("The expression ").append((object)exp.getBaseExpression()).append(" cannot be used as a scanning expression, because as a pattern, it is not motionless").toString());
					}
					return PostureAndSweep.Unclassified;
				}
				if (reasons != null)
				{
					reasons.add(needsSorting());
					reasons.add(new java.lang.StringBuilder().append("The expression ").append((object)baseExpr).append(" cannot be used as a scanning expression, because it is not valid as a pattern").toString());
				}
				return PostureAndSweep.Unclassified;
			}
			// In these cases the base result is returned unchanged. A filtered posture only
			// reaches this line with a different sweep, because the branch above catches the
			// average free-range case.
			if (pas.getSweep() == Sweep.FREE_RANGE || pas.getPosture() == Posture.GROUNDED || pas.getPosture() == Posture.MIX || pas.getPosture() == Posture.FILTERED || pas.getPosture() == Posture.MOTIONLESS)
			{
				return pas;
			}
			// Reasons may be null, so every branch checks it before adding.
			if (reasons != null)
			{
				reasons.add(new java.lang.StringBuilder().append("Expression ").append((object)exp.getBaseExpression().toShortString()).append(" requires sorting nodes into document order").toString());
			}
			return PostureAndSweep.Unclassified;
		}

		[LineNumberTable(new byte[]
		{
			63, 113, 109, 109, 39, 161
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping)
		{
			net.sf.saxon.expr.sort.DocumentSorter exp = (net.sf.saxon.expr.sort.DocumentSorter)getExpression();
			net.sf.saxon.expr.Expression content = exp.getBaseExpression();
			// The property is present only when computeStreamability took the motionless-pattern
			// branch. Watching is then done by the base expression's adjunct with forGrouping
			// false, whatever was passed in. Otherwise the result is null.
			if (content.getExtraProperty("scanningPattern") != null)
			{
				return com.weldelia.ee.stream.adjunct.StreamingAdjunct.makeStreamingAdjunct(getConfiguration(), content).getWatchMaker(false);
			}
			return null;
		}

		[LineNumberTable(new byte[] { 73, 124, 138 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			net.sf.saxon.expr.sort.DocumentSorter exp = (net.sf.saxon.expr.sort.DocumentSorter)getExpression();
			net.sf.saxon.expr.Expression baseExp = exp.getBaseExpression();
			// A mixed posture gets the pass-through sorter; every other posture gets the
			// ancestor-arranging feed.
			return Streamability.getPosture(baseExp) == Posture.MIX ? (com.weldelia.ee.stream.feed.ItemFeed)new DocumentSorterAdjunct.MixedPostureSorter(@out, context) : (com.weldelia.ee.stream.feed.ItemFeed)new DocumentSorterAdjunct.AncestorArrangingFeed(@out, context);
		}

		[LineNumberTable(132)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg)
		{
			// Only operand 0 is fed through this adjunct; any other operand uses the inherited
			// feed maker.
			com.weldelia.ee.stream.feed.FeedMaker feedMaker = (arg != 0) ? base.getFeedMaker(arg) : (com.weldelia.ee.stream.feed.FeedMaker)this;
			return feedMaker;
		}
	}
}
