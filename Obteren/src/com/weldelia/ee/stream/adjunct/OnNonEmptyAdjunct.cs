/*
 * Buffers the output of the on-non-empty branch in the enclosing conditional block's tentative
 * content. On close it asks that block to flush the buffer only if the block turned out non-empty,
 * then closes the block feed. The same out feed serves as both the event source and the observer,
 * and it must be a ConditionalBlockFeed.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.@event;

namespace com.weldelia.ee.stream.adjunct
{
	public class OnNonEmptyAdjunct : TransmissionAdjunct
	{
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new ONEFeedToEventBuffer(this, @out, @out, context);
		}

		internal class ONEFeedToEventBuffer : FeedToEventBuffer
		{
			internal ONEFeedToEventBuffer(OnNonEmptyAdjunct onNonEmptyAdjunct, Outputter sourceEvents, ItemFeed observers, XPathContext context)
				: base(sourceEvents,  observers, context)


			{
				this.this_0 = onNonEmptyAdjunct;
				setBuffer(((ConditionalBlockAdjunct.ConditionalBlockFeed)getNextOutputter()).getTentativeContent());
			}

			public override void open(Terminator terminationNotifiee)
			{
				base.open(terminationNotifiee);
			}

			public override void close()
			{
				((ConditionalBlockAdjunct.ConditionalBlockFeed)getNextOutputter()).flushIfNonEmpty();
				getNextOutputter().close();
			}

			internal OnNonEmptyAdjunct this_0;
		}
	}
}
