namespace com.weldelia.ee.stream.adjunct
{
	using com.weldelia.ee.stream.feed;
	using com.weldelia.ee.stream.om;
	using com.weldelia.ee.stream.watch;
	using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
	using GroundedItemFeed = com.weldelia.ee.stream.feed.GroundedItemFeed;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using WatchMaker = com.weldelia.ee.stream.watch.WatchMaker;
	using SystemFunctionCall = net.sf.saxon.expr.SystemFunctionCall;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Outputter = net.sf.saxon.@event.Outputter;
	using Location = net.sf.saxon.s9api.Location;
	using Item = net.sf.saxon.om.Item;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using NumericValue = net.sf.saxon.value.NumericValue;
	using XPathException = net.sf.saxon.trans.XPathException;

	/// <summary>
	/// Stream adjunct for the insert-before() function
	/// </summary>
	public class InsertBeforeStreamer : TransmissionAdjunct, FeedMaker
	{
		/// <summary>
		/// Index of the argument that consumes the stream; -1 until findConsumingArg has run.
		/// </summary>
		private int consumingArg = -1;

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
			// Recomputed here as well as in makeItemFeed, since either method may be called first.
			consumingArg = StreamingAdjunct.findConsumingArg(getExpression(), consumingArg);
			return base.getWatchMaker(forGrouping);
		}


		/// <summary>
		/// Make the ItemFeed containing the unstreamed code, to which SAX events will be sent
		/// </summary>
		/// <param name="watchManager">Manages the triggers (watches)</param>
		/// <param name="out">The ItemFeed to which the results of evaluating this transmission
		/// are to be written.</param>
		/// <param name="context">The dynamic context for evaluating this transmission</param>
		/// <returns> the ItemFeed to which SAX events will be sent. If this method is only
		/// applicable to streamed transmissions, or the problem doesn't occur until runtime,
		/// do the work in the startElement method instead.
		/// </returns>
		/// <exception cref="XPathException"> If an error must be reported at this stage
		/// rather than when events are sent</exception>
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			consumingArg = StreamingAdjunct.findConsumingArg(getExpression(), consumingArg);
			// Argument 0 is the streamed sequence, 2 is the inserted items; any other index uses
			// the default feed.
			if (consumingArg == 0)
			{
				return new InsertBeforeFeed1((SystemFunctionCall) getExpression(), @out, context);
			}
			else if (consumingArg == 2)
			{
				return new InsertBeforeFeed3((SystemFunctionCall) getExpression(), @out, context);
			}
			else
			{
				return getDefaultFeedMaker(consumingArg).makeItemFeed(watchManager, @out, context);
			}
		}

		/// <summary>
		/// This version applies when the only streamed argument is the first argument </summary>
		internal class InsertBeforeFeed1 : GroundedItemFeed
		{
			/// <summary>
			/// Count of items seen so far, 1-based once incremented; the insertion fires when it
			/// equals insertPosition.
			/// </summary>
			internal int position;
			internal int insertPosition;

			public InsertBeforeFeed1(SystemFunctionCall fn, ItemFeed @out, XPathContext context) : base(fn, @out, context)
			{
			}

			public override void open(Terminator t)
			{
				base.open(t);
				SystemFunctionCall call = (SystemFunctionCall) getExpression();
				// The position is truncated to int; a value of zero or less inserts before the
				// first item, as insert-before() requires.
				insertPosition = (int)((NumericValue)call.getArg(1).evaluateItem(getContext())).longValue();
				if (insertPosition <= 0)
				{
					// insert at the start
					doInsertion();
				}
			}

			private void doInsertion()
			{
				SystemFunctionCall call = (SystemFunctionCall) getExpression();
				// The inserted items are evaluated each time an insertion fires, but the position
				// checks let at most one fire per feed.
				SequenceIterator newItems = call.getArg(2).iterate(getContext());
				ItemFeed.processItems(newItems, getNextOutputter());
			}

			public override void append(Item item)
			{
				++position;
				// Position 3 means the new items go out just before the third streamed item, after
				// the first two.
				if (position == insertPosition)
				{
					// insert before the current item
					doInsertion();
				}
				getNextOutputter().append(item);
			}

			public override void close()
			{
				// Counts a virtual slot after the last item, so with 2 items a position of 3 or
				// more appends at the end; an empty input with position 1 still gets the
				// insertion.
				++position;
				if (position <= insertPosition)
				{
					// insert at last position, or beyond the end
					doInsertion();
				}
				getNextOutputter().close();
			}

			public override Receiver startSelectedParentNode(FleetingParentNode fleetingParentNode, Location location)
			{
				// A streamed parent node counts as one item, exactly like an atomic item passed to
				// append.
				++position;
				if (position == insertPosition)
				{
					// insert before the current item
					doInsertion();
				}
				return getResult().startSelectedParentNode(fleetingParentNode, location);
			}

			public override void endSelectedParentNode(Location location)
			{
				getResult().endSelectedParentNode(location);
			}
		}

		/// <summary>
		/// This version applies when the only streamed argument is the third argument </summary>
		internal class InsertBeforeFeed3 : GroundedItemFeed
		{
			private SequenceIterator arg0iter;

			public InsertBeforeFeed3(SystemFunctionCall fn, ItemFeed @out, XPathContext context) : base(fn, @out, context)
			{
			}

			public override void open(Terminator terminator)
			{
				base.open(terminator);
				SystemFunctionCall call = (SystemFunctionCall) getExpression();
				// Items of argument 0 before insertPos are sent at open, so the streamed
				// third-argument items that follow land at the insertion point.
				int insertPos = (int)((NumericValue)call.getArg(1).evaluateItem(getContext())).longValue();
				arg0iter = call.getArg(0).iterate(getContext());
				Outputter outputter = getNextOutputter();
				// For insertPos 3 this sends items 1 and 2; for insertPos 1 or less it sends
				// nothing.
				for (int i = 1; i < insertPos; i++)
				{
					Item item = arg0iter.next();
					if (item == null)
					{
						// Argument 0 ran out early, so nothing remains to be flushed at close and
						// the streamed items end up appended.
						arg0iter = null;
						break;
					}
					else
					{
						outputter.append(item);
					}
				}
			}

			public override void append(Item item)
			{
				getNextOutputter().append(item);
			}

			public override void close()
			{
				// The remaining items of argument 0 follow the inserted items; this must run
				// before base.close() ends the output.
				if (arg0iter != null)
				{
					ItemFeed.processItems(arg0iter, getNextOutputter());
				}
				base.close();
			}

			public override Receiver startSelectedParentNode(FleetingParentNode fleetingParentNode, Location location)
			{
				return getResult().startSelectedParentNode(fleetingParentNode, location);
			}

			public override void endSelectedParentNode(Location location)
			{
				getResult().endSelectedParentNode(location);
			}
		}

	}

}
