/*
 * Streams the not() function: for each makeItemFeed call it supplies a new BooleanFnFeed.Negative
 * over its expression, writing to the given output feed.
 */
namespace com.weldelia.ee.stream.adjunct
{
	using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
	using BooleanFnFeed = com.weldelia.ee.stream.feed.BooleanFnFeed;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using Expression = net.sf.saxon.expr.Expression;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using XPathException = net.sf.saxon.trans.XPathException;
	
	public class NotFnStreamer : InspectionAdjunct, FeedMaker
	{
		public NotFnStreamer()
		{
		}

		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new BooleanFnFeed.Negative(this.getExpression(), @out, context);
		}

		static NotFnStreamer()
		{
			InspectionAdjunct.akkb();
		}
	}
}
