/*
 * Supplies feeds for a next-iteration expression: getFeedMaker wraps the adjunct and its integer
 * argument in an IterationFeedMaker, and each makeItemFeed call builds a new NextIterationFeed
 * from the adjunct's expression, the output feed, the context and that integer.
 */
namespace com.weldelia.ee.stream.adjunct
{
	using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using NextIterationFeed = com.weldelia.ee.stream.feed.NextIterationFeed;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using XPathException = net.sf.saxon.trans.XPathException;
	
    public class NextIterationAdjunct : StreamingAdjunct
	{
		public NextIterationAdjunct()
		{
		}

		public override FeedMaker getFeedMaker(int arg)
		{
			return new NextIterationAdjunct.IterationFeedMaker(this, arg);
		}

		static NextIterationAdjunct()
		{
			StreamingAdjunct.aknu();
		}

		private class IterationFeedMaker : java.lang.Object, FeedMaker
		{
			internal int arg;
			internal NextIterationAdjunct adjunct;

			internal IterationFeedMaker(NextIterationAdjunct adjunct, int arg)
			{
				
				this.adjunct = adjunct;
				// The integer is kept unchanged and passed to every feed this maker creates.
				this.arg = arg;
			}

			public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
			{
				return new NextIterationFeed(this.adjunct.getExpression(), @out, context, this.arg);
			}
		}
	}

}
