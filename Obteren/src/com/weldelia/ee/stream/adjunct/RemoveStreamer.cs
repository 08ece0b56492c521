/*
 * Streams a remove call by dropping the item whose arityBelowTarget equals the index from the
 * call's second argument, and passing every other item.
 */
using com.weldelia.ee.stream.feed;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct
{
	public class RemoveStreamer : FilteringAdjunct, FeedMaker
	{
		internal sealed class RemoveFilter : FilteringFeed.Filter
		{
			private readonly int removeIndex;
			public RemoveFilter(int removeIndex)
			{
				this.removeIndex = removeIndex;
			}
			public int matches(Item item, int arityBelowTarget)
			{
				// For example, with index 2 only an item reported with arityBelowTarget 2 is
				// rejected.
				return arityBelowTarget == this.removeIndex ? 0 : 1;
			}
		}


		public override FilteringFeed.Filter makeFilter(XPathContext context, ItemFeed @out)
		{
			SystemFunctionCall systemFunctionCall = (SystemFunctionCall)this.getExpression();
			// The index is evaluated once per filter, in the given context, and narrowed from long
			// to int.
			IntegerValue integerValue = (IntegerValue)systemFunctionCall.getArg(1).evaluateItem(context);
			return  new RemoveFilter((int)integerValue.longValue());
		}

        public override FeedMaker getFeedMaker(int arg)
        {
            // Only argument 0 is streamed through this filter. Any other argument gets the default
            // feed maker.
            FeedMaker result = (arg != 0) ? this.getDefaultFeedMaker(arg) : this;
            return result;
        }
	}
}
