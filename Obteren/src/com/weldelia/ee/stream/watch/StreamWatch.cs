/*
 * Starts a streaming inversion at the top of the input. The watch matches only nodes of kind 9.
 * When such a node is selected, it builds the Trigger that the Inversion supplies and registers it
 * with the WatchManager. The selected node becomes both the context item and the Trigger's anchor,
 * and matched output flows through a DecomposingFeed into the manager's outputter. The watch keeps
 * no anchor and returns no receiver, so it consumes nothing of the node's content itself.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
namespace com.weldelia.ee.stream.watch
{
	public class StreamWatch : AbstractWatch
	{
		private Inversion action;

		private WatchManager watchManager;

		private XPathContext context;

		[LineNumberTable(new byte[] { 159, 165, 104, 103, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StreamWatch(Inversion action, WatchManager watchManager, XPathContext context)
		{
			this.action = action;
			this.watchManager = watchManager;
			this.context = context;
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(40)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool matchesNode(FleetingNode node, XPathContext context)
		{
			return node.getNodeKind() == 9;
		}

		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool matchesNodesOfKind(UType kind)
		{
			return kind.subsumes(UType.DOCUMENT);
		}

		public override void setAnchorNode(FleetingParentNode anchor)
		{
		}

		public override FleetingParentNode getAnchorNode()
		{
			return null;
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[] { 38, 103, 103, 108, 119, 116, 103, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// Wrapping the node in a ManualIterator makes it the current item of the shared
			// context. The watch that the inversion builds below is then created against this
			// node.
			Inversion inversion = action;
			ManualIterator item = new ManualIterator(node);
			context.setCurrentIterator(item);
			DecomposingFeed feed = new DecomposingFeed(watchManager.getOutputter(), context);
			Trigger trigger = inversion.getWatch(watchManager, feed, context);
			trigger.setAnchorNode(node);
			watchManager.addWatch(trigger, true);
			return null;
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endSelectedParentNode(Location locationId)
		{
		}
	}
}
