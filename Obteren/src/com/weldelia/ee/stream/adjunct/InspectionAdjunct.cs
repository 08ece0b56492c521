namespace com.weldelia.ee.stream.adjunct
{
	using com.weldelia.ee.stream.feed;
	using com.weldelia.ee.stream.watch;
	using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using Trigger = com.weldelia.ee.stream.watch.Trigger;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using WatchMaker = com.weldelia.ee.stream.watch.WatchMaker;
	using net.sf.saxon.expr;
	using net.sf.saxon.pattern;
	using XPathException = net.sf.saxon.trans.XPathException;

	/// <summary>
	/// Stream adjunct for functions that inspect the items delivered by a consuming operand
	/// </summary>
	public abstract class InspectionAdjunct : StreamingAdjunct
	{
		/// <summary>
		/// Create a WatchMaker for the inspection expression
		/// </summary>
		/// <param name="parent"> the function call written in the stylesheet </param>
		/// <param name="select"> the supplied argument to the function, for example "."</param>
		/// <param name="forGrouping">true if this is a grouping pattern</param>
		/// <returns>the WatchMaker for evaluating select in the given context</returns>
		/// <exception cref="XPathException"> if the expression is not streamable in an XSLT 3.0 sense</exception>
		protected internal WatchMaker getInspectionWatchMaker(Expression parent, Expression select, bool forGrouping)
		{
			// A select that can be turned into a pattern is matched directly against each streamed
			// node.
			Pattern pattern = Streamability.toStreamingPattern(select, getConfiguration());
			// The inspection feed is always built from argument 0's feed maker, whichever operand
			// consumes.
			FeedMaker feedMaker = getFeedMaker(0);
			if (pattern != null)
			{
				return new PatternInspectionWatchMaker(feedMaker, pattern);
			}
			StreamingAdjunct adjunct = StreamingAdjunct.makeStreamingAdjunct(getConfiguration(), select);
			WatchMaker selectWatcher = adjunct.getWatchMaker(forGrouping);
			// A null watch maker gives the caller no way to watch, so it is treated as an error
			// here.
			if (selectWatcher == null)
			{
				throw new XPathException("No watch found for " + select.toShortString());
			}
			return new SelectInspectionWatchMaker(feedMaker, selectWatcher);
		}

		private static Trigger makeInspectionWatch(FeedMaker feedMaker, Pattern pattern, WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			// A new inspection feed is made for each watch, so every trigger gets its own state.
			ItemFeed inspectionFeed = feedMaker.makeItemFeed(watchManager, @out, context);
			return new Trigger(pattern, inspectionFeed, context);
		}

		private static Trigger makeInspectionSelectWatch(FeedMaker feedMaker, WatchMaker selectWatcher, WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			ItemFeed inspectionFeed = feedMaker.makeItemFeed(watchManager, @out, context);
			// Matching is delegated to the select expression's own watch, which sends its results
			// into the inspection feed.
			return selectWatcher.makeWatch(watchManager, inspectionFeed, context);
		}

		/// <summary>
		/// Create a WatchMaker for this transmission. An adjunct that can act as a spray should override
		/// this method. If the adjunct can act as a spray, the method should not be called unless it is acting
		/// as a spray.
		/// </summary>
		/// <param name="forGrouping">true if this transmission is used for grouping (that is, it contributes
		/// to the computation of grouping keys). </param>
		/// <returns> the WatchMaker for this transmission, or null if the adjunct prefers to use the default
		/// way of making a watch.
		/// </returns>
		/// <exception cref="XPathException"> if this feature is not available in this configuration, or if any other
		/// error occurs.
		/// </exception>
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			// Find the expression to be inspected

			Operand consumingOperand = null;

			// Only the first consuming operand is inspected; any later ones are ignored.
			java.util.Iterator operandIterator = getExpression().operands().iterator();
			while (operandIterator.hasNext())
			{
				Operand o = (Operand) operandIterator.next();
				if (Streamability.getSweep(o.getChildExpression()) == Sweep.CONSUMING)
				{
					consumingOperand = o;
					break;
				}
			}

			if (consumingOperand == null)
			{
				throw new XPathException("No consuming operand found");
			}

			Expression child = consumingOperand.getChildExpression();
			// Only incremental postures can be inspected node by node; returning null leaves it to
			// the default watch mechanism.
			if (Streamability.getPosture(child).isIncremental())
			{
				return getInspectionWatchMaker(getExpression(), child, forGrouping);
			}
			return null;

		}

		private sealed class PatternInspectionWatchMaker : WatchMaker
		{
			private readonly FeedMaker feedMaker;
			private readonly Pattern pattern;

			internal PatternInspectionWatchMaker(FeedMaker feedMaker, Pattern pattern)
			{
				this.feedMaker = feedMaker;
				this.pattern = pattern;
			}

			public Trigger makeWatch(WatchManager watchManager, ItemFeed @out, XPathContext context)
			{
				return makeInspectionWatch(feedMaker, pattern, watchManager, @out, context);
			}
		}

		private sealed class SelectInspectionWatchMaker : WatchMaker
		{
			private readonly FeedMaker feedMaker;
			private readonly WatchMaker selectWatcher;

			internal SelectInspectionWatchMaker(FeedMaker feedMaker, WatchMaker selectWatcher)
			{
				this.feedMaker = feedMaker;
				this.selectWatcher = selectWatcher;
			}

			public Trigger makeWatch(WatchManager watchManager, ItemFeed @out, XPathContext context)
			{
				return makeInspectionSelectWatch(feedMaker, selectWatcher, watchManager, @out, context);
			}
		}

	}
}
