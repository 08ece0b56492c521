/*
 * Base class for adjuncts whose streaming comes down to testing each item: a subclass supplies
 * makeFilter, and makeItemFeed wraps the downstream feed in a FilteringFeed that consults that
 * filter.
 */
#pragma warning disable 1591,436
namespace com.weldelia.ee.stream.adjunct
{
	using net.sf.saxon.expr;
	using net.sf.saxon.om;
	using net.sf.saxon.trans;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using XPathException = net.sf.saxon.trans.XPathException;
	using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
	using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
	using Filter = com.weldelia.ee.stream.feed.FilteringFeed.Filter;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using IKVM.Attributes;
	using Runtime = IKVM.Runtime;
	using System.Runtime.CompilerServices;
    using net.sf.saxon.functions.hof;

    using net.sf.saxon.value;

    using net.sf.saxon.expr.instruct;


    public abstract class FilteringAdjunct : TransmissionAdjunct, FeedMaker
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FilteringAdjunct()
		{
		}
		
		/// <summary>
		/// Called once for each makeItemFeed call, with that call's context and downstream feed.
		/// </summary>
		public abstract Filter makeFilter(XPathContext xpc, ItemFeed @if);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			// A new filter is made for every feed, so any state a filter holds is not shared
			// between feeds.
			Filter filter = this.makeFilter(context, @out);
			return new com.weldelia.ee.stream.feed.FilteringFeed(@out, context, filter);
		}
    }
}
