/*
 * Streams its expression through the inherited transmission flow, supplying as the item feed a
 * CardinalityCheckingFeed that is built from the expression and passes items on to the given
 * output.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using IKVM.Attributes;
using XPathContext = net.sf.saxon.expr.XPathContext;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
	public class TreatFnStreamer : TransmissionAdjunct, FeedMaker
	{
		public TreatFnStreamer()
		{
		}

		[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new CardinalityCheckingFeed(getExpression(), @out, context);
		}
	}
}
