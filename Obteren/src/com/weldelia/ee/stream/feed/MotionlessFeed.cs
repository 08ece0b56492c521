/*
 * Evaluates its own expression against the stage's context instead of using the incoming item, and
 * sends the results downstream. The selected field links startSelectedParentNode to
 * endSelectedParentNode, so an end is forwarded only when a start was forwarded.
 */
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using Location = net.sf.saxon.s9api.Location;

namespace com.weldelia.ee.stream.feed
{
	public class MotionlessFeed : ItemFeed
	{
		private Expression expression;

		private bool selected;

		[LineNumberTable(new byte[] { 159, 166, 107, 103 })]
		public MotionlessFeed(Expression expression, ItemFeed result, XPathContext context) : base(expression, result, context)
		{
			this.expression = expression;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 186, 146, 106, 168, 103, 181, 174 })]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			SequenceIterator iter = this.expression.iterate(getContext());
			// Items are appended until the first FleetingParentNode, which is started downstream.
			// Items after it are not read.
			for (Item item; (item = iter.next()) != null; )
			{
				if (item is FleetingParentNode)
				{
					selected = true;
					return getResult().startSelectedParentNode((FleetingParentNode)item, locationId);
				}
				else
				{
					getResult().append(item);
				}
			}
			return null;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 18, 114, 110 })]
		public override void append(Item item)
		{
			SequenceIterator iter = this.expression.iterate(getContext());
			// The incoming item is not used; the whole result sequence goes to processItems with
			// the next outputter.
			processItems(iter, getNextOutputter());
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 24, 104, 108, 135 })]
		public override void endSelectedParentNode(Location locationId)
		{
			if (selected)
			{
				getResult().endSelectedParentNode(locationId);
				// Reset so a later end without a matching start is not forwarded.
				this.selected = false;
			}
		}
	};
}
