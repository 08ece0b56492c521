/*
 * Passes every item and selected-parent-node event straight through to the next stage, but does
 * not forward close. As a result, the stage after it stays open when this one is closed. It never
 * consults the failed flag.
 */
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using IKVM.Attributes;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using Location = net.sf.saxon.s9api.Location;

namespace com.weldelia.ee.stream.feed
{
	public class NoCloseFeed : ItemFeed
	{
		[LineNumberTable(new byte[] { 159, 159, 106 })]
		public NoCloseFeed(ItemFeed parentFeed, XPathContext context) : base(parentFeed, context)
		{
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 167, 110 })]
		public override void open(Terminator terminator)
		{
			getResult().open(terminator);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable((ushort)30)]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// Returns whatever receiver the next stage returns for the node.
			return getResult().startSelectedParentNode(node, locationId);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 176, 110 })]
		public override void append(Item item)
		{
			// Uses the next outputter directly, without the cast to ItemFeed that getResult
			// performs.
			getNextOutputter().append(item);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 181, 110 })]
		public override void endSelectedParentNode(Location locationId)
		{
			getResult().endSelectedParentNode(locationId);
		}

		/// <summary>
		/// Empty, so closing this feed leaves the downstream stage open.
		/// </summary>
		public override void close()
		{
		}
	};
}
