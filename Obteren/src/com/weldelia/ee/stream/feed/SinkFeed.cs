namespace com.weldelia.ee.stream.feed
{
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using SinkOutputter = net.sf.saxon.@event.SinkOutputter;
	using XPathException = net.sf.saxon.trans.XPathException;
	using Item = net.sf.saxon.om.Item;
	
	/// <summary> Subclass of ItemFeed that discards all items written to it.
	/// </summary>
	
	public class SinkFeed:ItemFeed
	{
		
		/// <summary> Constructor to create a SinkFeed</summary>
		/// <param name="context">the dynamic context for the invocation
		/// </param>

        public SinkFeed(XPathContext context):base(new SinkOutputter(), context, true)
		{
		}
		
		/// <summary> Open the feed. No action is taken.</summary>
		/// <param name="terminator">  - supplies information about the exit condition for the consumer
		/// of this feed
		/// </param>
		
		public override void  open(com.weldelia.ee.stream.watch.Terminator terminator)
		{
		}
		
		/// <summary> Append an item to the feed. In this implementation the item is discarded.
		/// </summary>
		/// <param name="item">the item to be written
		/// </param>
		/// <exception cref="XPathException">if an error occurs
		/// </exception>
		public override void  append(Item item)
		{
		}
		
		/// <summary> Hook to enable optimizations for a receiver that can handle the sequence (item++)</summary>
		/// <returns> true if the item() method can handle a sequence of more than one item. False if the caller
		/// should decompose the sequence into individual items and call the item() method for each one.
		/// </returns>
		/// <exception cref="XPathException">if the receiver is unable to process the item, perhaps because
		/// it is closed
		/// </exception>
		
		public override bool handlesAppend()
		{
			// Returning true lets callers pass whole sequences to append(), which discards them,
			// so the items are never split up first.
			return true;
		}
	}
}
