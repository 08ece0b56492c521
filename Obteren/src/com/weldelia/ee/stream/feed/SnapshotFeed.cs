/*
 * Makes standalone snapshot copies of items that reach an absorption feed, where each copy keeps
 * copies of its ancestors. A node that is still streaming gets a PendingSnapshotAction. That
 * action opens copies of the node's ancestors in a builder, takes in the node's events through
 * getGatherer, and on deliver closes the ancestors and returns the marked node. Items that are
 * already complete go through SnapshotFn.snapshotSingle instead. The copyAccumulators flag is true
 * after construction and false for feeds made by getWatch; it decides whether gathered events
 * first pass through an accumulator copier.
 */
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using java.util;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.tiny;

namespace com.weldelia.ee.stream.feed
{
	public class SnapshotFeed : AbsorptionFeed
	{
		internal class PendingSnapshotAction : AbsorptionFeed.PendingItem
		{
			public int sequence;

			public BuilderMonitor monitor;

			public List ancestorList;

			internal SnapshotFeed _SnapshotFeed;

			public PendingSnapshotAction(SnapshotFeed feed, int sequenceNr, FleetingParentNode node) : base(sequenceNr)
			{
				this._SnapshotFeed = feed;
				sequence = sequenceNr;
				// The ancestor list must exist before openAncestors uses it, and deliver reuses
				// the same list to close those ancestors in matching order.
				ancestorList = SnapshotFn.makeAncestorList(node);
				monitor = SnapshotFn.openAncestors(node, ancestorList, feed.getContext());
				// Marking the next node makes getMarkedNode return the copy of this node itself
				// rather than the outermost ancestor copy.
				monitor.markNextNode(node.getNodeKind());
			}

			public override Receiver getGatherer()
			{
				// The cast requires the monitor's next receiver to be a TinyBuilder, because the
				// accumulator copier takes both the monitor and the builder.
				TinyBuilder tinyBuilder = (TinyBuilder)monitor.getNextReceiver();
				if (_SnapshotFeed.copyAccumulators)
				{
					return new CopyOfFeed.AccumulatorCopier(_SnapshotFeed.watchManager, monitor, tinyBuilder);
				}
				return monitor;
			}

			public override Sequence deliver()
			{
				SnapshotFn.closeAncestors(ancestorList, monitor);
				return monitor.getMarkedNode();
			}

			public override void rollback()
			{
			}
		}

		private WatchManager watchManager;

		private bool copyAccumulators;

		public SnapshotFeed(WatchManager watchManager, ItemFeed result, XPathContext context) : base(result, context)
		{
			this.watchManager = watchManager;
			copyAccumulators = true;
		}

		public static Trigger getWatch(ItemFeed result, Pattern selection, WatchManager wm, XPathContext context)
		{
			SnapshotFeed feed = new SnapshotFeed(wm, result, context);
			// A feed built here never wraps its gatherer in an accumulator copier.
			feed.copyAccumulators = false;
			Trigger trigger = new Trigger(selection, feed, context);
			PipelineConfiguration pipelineConfiguration = wm.getPipelineConfiguration();
			trigger.setPipelineConfiguration(pipelineConfiguration);
			return trigger;
		}

		protected internal override AbsorptionFeed.PendingItem makePendingItem(int sequenceNr, FleetingParentNode node)
		{
			return new SnapshotFeed.PendingSnapshotAction(this, sequenceNr, node);
		}

		protected internal override Sequence processGroundedItem(Item item)
		{
			Sequence result = SnapshotFn.snapshotSingle(item);
			return result;
		}
	}
}
