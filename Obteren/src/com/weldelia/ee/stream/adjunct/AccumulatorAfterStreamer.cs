/*
 * Builds the streaming pieces for an expression that reads an accumulator's after-value. The watch
 * maker inspects the context item. The item feed drops every item it is given and instead
 * evaluates the expression when the selected parent node ends, sending the results to its output.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.s9api;

namespace com.weldelia.ee.stream.adjunct
{
	public class AccumulatorAfterStreamer : InspectionAdjunct, FeedMaker
	{
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			return getInspectionWatchMaker(getExpression(), new ContextItemExpression(), forGrouping);
		}

		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new AccumulatorAfterStreamer.AccumulatorAfterFeed(this, getExpression(), @out, context);
		}

		internal class AccumulatorAfterFeed : ItemFeed
		{
			internal AccumulatorAfterStreamer outer;

			internal AccumulatorAfterFeed(AccumulatorAfterStreamer streamer, Expression expression, ItemFeed result, XPathContext context) : base(expression, result, context)
			{
				outer = streamer;
			}

			/// <summary>
			/// Items passed in are dropped, so this feed's output comes only from
			/// endSelectedParentNode.
			/// </summary>
			public override void append(Item item)
			{
			}

			public override void endSelectedParentNode(Location location)
			{
				processItems(getExpression().iterate(getContext()), getResult());
			}
		}
	}
}
