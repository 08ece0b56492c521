/*
 * Splits a streamed sequence into groups and feeds each group to a grouping instruction's action.
 * A boundary tester decides, item by item, whether a new group begins. open builds two contexts: a
 * population context whose manual iterator advances for every arriving item, and a body context
 * whose manual group iterator exposes the current item, position, group and key to the action.
 * When the action ingests its input, each group start closes the previous group's feed and
 * grouping scope and opens a new feed built from the inversion's watch. Otherwise each boundary
 * just evaluates the action once on that item. The call order is open, then the item events, then
 * close, and setInversion must come before the first group starts in ingesting mode.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.adjunct;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.util;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.iter;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream.watch
{
	public class ForEachGroupPartitionAction : ItemFeed
	{
		/// <summary>
		/// Installs one ManualGroupIterator, starting empty at position 0, as both the current
		/// iterator and the current-group iterator of a fresh body context. startNewGroup and
		/// maybeStartNewGroup read it back from bodyContext by casting, so they depend on this
		/// setup.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			42, 113, 104, 108, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void makeBodyContext()
		{
			bodyContext = getContext().newContext();
			ManualGroupIterator iterator = new ManualGroupIterator(null, 0);
			bodyContext.setCurrentIterator(iterator);
			((XPathContextMajor)bodyContext).setCurrentGroupIterator(iterator);
		}

		/// <summary>
		/// Ends the previous group's scope and feed, removes any watch registered for that group,
		/// then opens a new grouping scope that captures the watches created while the new feed is
		/// built. The group iterator is advanced, so after a second boundary, for example, the
		/// position is 2 and the current group holds only firstNodeOfGroup.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 66, 104, 113, 113, 139, 104, 145, 113, 113,
			113, 103, 102, 103, 109, 150, 107, 114, 121, 103,
			104, 104, 135, 99, 104, 138, 206, 117, 136, 109,
			99, 167, 100, 145, 98, 119, 177, 145, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void startNewGroup(Item firstNodeOfGroup)
		{
			// This is null only before the first group, so the first call skips the teardown.
			if (currentGroupFeed != null)
			{
				watchManager.endGroupingScope(currentGroupingScope);
				watchManager.stopCapturingGroupingWatches(currentGroupingScope);
				currentGroupFeed.close();
			}
			if (thisGroupWatch != null)
			{
				watchManager.removeWatch(thisGroupWatch);
			}
			currentGroupingScope = watchManager.startGroupingScope();
			watchManager.startCapturingGroupingWatches(currentGroupingScope);
			ManualGroupIterator currentIterator = (ManualGroupIterator)bodyContext.getCurrentIterator();
			currentIterator.setContextItem(firstNodeOfGroup);
			currentIterator.incrementPosition();
			currentIterator.startNewCurrentGroup(firstNodeOfGroup);
			// For adjacent grouping, the key computed for the boundary item becomes the current
			// grouping key.
			if (boundaryTester is GroupAdjacentTester)
			{
				currentIterator.setCurrentGroupingKey(((GroupAdjacentTester)boundaryTester).getCurrentGroupingKey());
			}
			if (firstNodeOfGroup is FleetingNode)
			{
				NoOpenOrCloseFeed outputter = new NoOpenOrCloseFeed(getResult(), bodyContext);
				Trigger watch = getInversion().getWatch(watchManager, outputter, bodyContext);
				Pattern selection = watch.getSelection();
				ItemFeed action = watch.getAction();
				// Once set, this flag also makes later non-boundary parent nodes go to the group
				// feed (see startSelectedParentNode).
				if (selection.matchesCurrentGroup())
				{
					feedAppliesToWholeGroup = true;
				}
				int skipOpen = 0;
				// An anchor pattern lets the action receive the group's items directly. Any other
				// pattern is wrapped in a filter that tests each item beneath the current anchor
				// node.
				if (selection is AnchorPattern)
				{
					currentGroupFeed = action;
				}
				else
				{
					FilteringFeed.Filter filter = new GroupPatternFilter(this, selection);
					currentGroupFeed = new FilteringFeed(action, getContext(), filter);
					// For an ancestor-qualified pattern, the watch is handed to the watch manager
					// instead of being opened here. It is remembered so that the next group start
					// can remove it.
					if (selection is AncestorQualifiedPattern)
					{
						watchManager.addWatch(watch, true);
						skipOpen = 1;
						thisGroupWatch = watch;
					}
				}
				if (skipOpen == 0)
				{
					currentGroupFeed.open(getTerminator());
				}
			}
			else
			{
				// Items that are not streamed nodes go straight to the feed that serves the
				// current-group call inside the action.
				currentGroupFeed = new NoOpenOrCloseFeed(findCurrentGroupFeed(), bodyContext);
				currentGroupFeed.open(getTerminator());
			}
			// The captured watch list is kept so later members of the group can re-anchor
			// current-group triggers, and then the scope is marked inactive.
			currentGroupWatches = currentGroupingScope.watches;
			currentGroupingScope.isActive = false;
		}

		/// <summary>
		/// Used when the action does not ingest its input. At a boundary, the action is evaluated
		/// once with this item as context and its output is sent to the next outputter. Items
		/// inside a group produce nothing.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 106, 130, 99, 113, 103, 166, 114, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void maybeStartNewGroup(Item item, bool isStartNewGroup)
		{
			if (isStartNewGroup)
			{
				ManualIterator manualIterator = (ManualIterator)bodyContext.getCurrentIterator();
				manualIterator.setContextItem(item);
				manualIterator.incrementPosition();
				SequenceIterator sequenceIterator = action.iterate(bodyContext);
				ItemFeed.processItems(sequenceIterator, getNextOutputter());
			}
		}

		[LineNumberTable(new byte[]
		{
			61, 113, 103, 102, 103, 140, 107, 99, 103, 103,
			144, 118, 127, 1, 117, 167, 98, 108, 104, 176,
			144, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// The population iterator is advanced before notifyItem so the boundary tester sees
			// this node as its context item.
			ManualIterator manualIterator = (ManualIterator)populationContext.getCurrentIterator();
			manualIterator.setContextItem(node);
			manualIterator.incrementPosition();
			// Remembered as the anchor that matchesGroupPattern uses.
			anchorNode = node;
			bool flag = boundaryTester.notifyItem();
			Receiver result;
			if (actionIsConsuming)
			{
				if (flag)
				{
					startNewGroup(node);
					// endSelectedParentNode forwards the end event only when this flag is true,
					// keeping it paired with a forwarded start.
					closeAtEndElement = true;
					result = currentGroupFeed.startSelectedParentNode(node, locationId);
				}
				else
				{
					ManualGroupIterator manualGroupIterator = (ManualGroupIterator)bodyContext.getCurrentGroupIterator();
					manualGroupIterator.appendToCurrentGroup(node);
					// Triggers that match the current group are re-anchored on this node so their
					// patterns are tested beneath it.
					Iterator iterator = currentGroupWatches.iterator();
					while (iterator.hasNext())
					{
						Watch watch = (Watch)iterator.next();
						if (watch is Trigger && ((Trigger)watch).isMatchCurrentGroup())
						{
							watch.setAnchorNode(node);
						}
					}
					closeAtEndElement = feedAppliesToWholeGroup;
					if (feedAppliesToWholeGroup)
					{
						result = currentGroupFeed.startSelectedParentNode(node, locationId);
					}
					else
					{
						result = null;
					}
				}
			}
			else
			{
				maybeStartNewGroup(node, flag);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Same flow for items without a start and end event. In ingesting mode every item goes to
		/// the current group feed, after a group switch if it is a boundary.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			115, 113, 103, 102, 108, 104, 99, 135, 142, 138
		})]
		public override void append(Item node)
		{
			ManualIterator manualIterator = (ManualIterator)populationContext.getCurrentIterator();
			manualIterator.setContextItem(node);
			manualIterator.incrementPosition();
			bool flag = boundaryTester.notifyItem();
			if (actionIsConsuming)
			{
				if (flag)
				{
					startNewGroup(node);
				}
				currentGroupFeed.append(node);
			}
			else
			{
				maybeStartNewGroup(node, flag);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 141, 112, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void endSelectedParentNode(Location locationId)
		{
			if (currentGroupFeed != null && closeAtEndElement)
			{
				currentGroupFeed.endSelectedParentNode(locationId);
			}
		}

		/// <summary>
		/// The closed flag, which the constructor sets and open clears, ends the last group's scope
		/// and feed only once across repeated close calls. If no group ever started, only the base
		/// close runs.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 148, 112, 103, 113, 113, 139, 104
		})]
		public override void close()
		{
			if (currentGroupFeed != null && !closed)
			{
				closed = true;
				watchManager.endGroupingScope(currentGroupingScope);
				watchManager.stopCapturingGroupingWatches(currentGroupingScope);
				currentGroupFeed.close();
			}
			base.close();
		}

		/// <summary>
		/// Decides once whether the action ingests its input, which selects the per-group feed path
		/// over the evaluate-per-boundary path.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			18, 236, 55, 135, 167, 103, 199, 103, 108, 120,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ForEachGroupPartitionAction(WatchManager watchManager, ForEachGroup expression, ItemFeed result, XPathContext context)
			: base(expression, result, context)
		{
			closed = true;
			feedAppliesToWholeGroup = false;
			thisGroupWatch = null;
			currentGroupingScope = null;
			this.watchManager = watchManager;
			action = expression.getActionExpression();
			actionIsConsuming = Streamability.getSweep(action) == Sweep.INGESTING;
			populationContext = context.newMinorContext();
		}

		public virtual void setInversion(Inversion inversion)
		{
			this.inversion = inversion;
		}

		protected internal virtual Inversion getInversion()
		{
			return inversion;
		}

		/// <summary>
		/// Builds the inversion's watch over the result and walks the feed chain through getResult
		/// until reaching the feed whose expression is a current-group call. The loop has no other
		/// exit, so such a feed must be in the chain.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 121, 114, 121, 103, 109, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ItemFeed findCurrentGroupFeed()
		{
			NoOpenOrCloseFeed noOpenOrCloseFeed = new NoOpenOrCloseFeed(getResult(), bodyContext);
			Trigger watch = getInversion().getWatch(watchManager, noOpenOrCloseFeed, bodyContext);
			ItemFeed result;
			for (result = watch.getAction(); !(result.getExpression() is CurrentGroupCall); result = result.getResult())
			{
			}
			return result;
		}

		/// <summary>
		/// Returns 1 for a match beneath the remembered anchor node and 0 otherwise, as the filter
		/// expects. The position is ignored and the item must be a node.
		/// </summary>
		[LineNumberTable(210)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int matchesGroupPattern(Pattern pattern, Item item, int position)
		{
			return pattern.matchesBeneathAnchor((NodeInfo)item, anchorNode, bodyContext) ? 1 : 0;
		}

		/// <summary>
		/// The population iterator is installed before the boundary tester is built, so the tester
		/// is created over a context that already has its current iterator.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			34, 103, 102, 112, 124, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void open(Terminator terminator)
		{
			base.open(terminator);
			makeBodyContext();
			populationContext.setCurrentIterator(new ManualIterator());
			boundaryTester = ForEachGroupAdjunct.makeBoundaryTester((ForEachGroup)getExpression(), populationContext);
			closed = false;
		}

		private WatchManager watchManager;

		/// <summary>
		/// Created in open; for each item it reports whether that item begins a new group.
		/// </summary>
		private GroupBoundaryTester boundaryTester;

		protected internal XPathContext bodyContext;

		/// <summary>
		/// Receives the current group's items; it stays null until the first group starts in
		/// ingesting mode.
		/// </summary>
		private ItemFeed currentGroupFeed;

		[Signature("Ljava/util/List<Lcom/weldelia/ee/stream/watch/Watch;>;")]
		private List currentGroupWatches;

		private XPathContext populationContext;

		private Expression action;

		public bool feedAppliesToWholeGroup;

		private Inversion inversion;

		private bool actionIsConsuming;

		private bool closeAtEndElement;

		private NodeInfo anchorNode;

		/// <summary>
		/// The watch registered for the previous group, which the next group start removes.
		/// </summary>
		private Watch thisGroupWatch;

		private bool closed;

		private WatchManager.GroupingScope currentGroupingScope;

		/// <summary>
		/// Adapts matchesGroupPattern to the filter interface so FilteringFeed can test items
		/// against the selection pattern.
		/// </summary>
		private sealed class GroupPatternFilter : FilteringFeed.Filter
		{
			private readonly ForEachGroupPartitionAction owner;

			private readonly Pattern pattern;

			internal GroupPatternFilter(ForEachGroupPartitionAction owner, Pattern pattern)
			{
				this.owner = owner;
				this.pattern = pattern;
			}

			public int matches(Item item, int position)
			{
				return owner.matchesGroupPattern(pattern, item, position);
			}
		}
	}
}
