/*
 * Turns each item reaching the feed into an xs:string holding its string value. A node that is
 * still streaming gets a PendingStringValue with its own buffer, and that buffer's gatherer
 * appends every character event to it. deliver wraps the buffer in a StringValue, while items that
 * are already complete take their string value straight away. close passes on to the next
 * outputter unless the feed has failed.
 */
using com.weldelia.ee.stream.om;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.tree.util;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.feed
{
	public class StringValueFeed : AbsorptionFeed
	{
		internal class PendingStringValue : AbsorptionFeed.PendingItem
		{
			public FastStringBuffer buffer;

			public FleetingParentNode node;

			internal StringValueFeed _StringValueFeed;

			public PendingStringValue(StringValueFeed feed, int sequenceNr, FleetingParentNode node) : base(sequenceNr)
			{
				this._StringValueFeed = feed;
				// Each pending item owns a separate buffer, so text from different pending nodes
				// is never mixed.
				buffer = new FastStringBuffer(100);
				this.node = node;
			}

			public override Receiver getGatherer()
			{
				StringValueGatherer result = new StringValueGatherer(buffer);
				return result;
			}

			public override Sequence deliver()
			{
				java.lang.CharSequence obj = java.lang.CharSequence.Cast(buffer);
				StringValue obj1 = StringValue.makeStringValue(obj);
				return obj1;
			}

			public override void rollback()
			{
				// Emptying the buffer discards the text gathered so far, so a later deliver starts
				// from nothing.
				buffer.setLength(0);
			}
		}

		public StringValueFeed(ItemFeed result, XPathContext context) : base(result, context)
		{
		}

		protected internal override AbsorptionFeed.PendingItem makePendingItem(int sequenceNr, FleetingParentNode node)
		{
			// Passes sequenceNr through, so the pending item keeps the number it was given.
			return new StringValueFeed.PendingStringValue(this, sequenceNr, node);
		}

		protected internal override Sequence processGroundedItem(Item item)
		{
			java.lang.CharSequence obj = item.getStringValueCS();
			StringValue value = StringValue.makeStringValue(obj);
			return value;
		}

		public override void close()
		{
			// After a failure the next outputter is left unclosed and nothing more is sent.
			if (hasFailed())
			{
				return;
			}
			else
			{
				Outputter obj = getNextOutputter();
				obj.close();
				return;
			}
		}
	}
}
