namespace com.weldelia.ee.stream.feed
{
	using Controller = net.sf.saxon.Controller;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Item = net.sf.saxon.om.Item;
	using Location = net.sf.saxon.s9api.Location;
	using XPathException = net.sf.saxon.trans.XPathException;
	
	/// <summary> 
	/// Subclass of the ItemFeed class for use where its open() method will not be called.
	/// Used for the "following" feed that is needed to determine exit condition, but which
	/// must not be opened (and is not supplied with a terminator)
	/// </summary>
	
	public class NoOpenFeed:ItemFeed
	{
		
		/// <summary>
		/// The constructor only hands the parent feed and context to ItemFeed; this class adds no
		/// state of its own, so the overrides below are the whole difference from ItemFeed.
		/// </summary>
		public NoOpenFeed(ItemFeed parentFeed, XPathContext context):base(parentFeed, context)
		{
		}
		
		/// <summary> Open the feed, prefatory to the first call on startSelectedParentNode()</summary>
		/// <param name="terminator">  - supplies information about the exit condition for the consumer
		/// of this feed
		/// </param>
		/// <exception cref="XPathException">if an error occurs in the logic of opening
		/// </exception>
		
		public override void  open(com.weldelia.ee.stream.watch.Terminator terminator)
		{
		}
		/// <summary>
		/// Start notification of a construct that matches the XPath expression. 
		/// Note that this instruction also provides the context node for the evaluation of the XPath expression.
		/// This means that constructs such as for-each and xsl:apply-templates don't need to instantiate
		/// a new context node and then evaluate the XPath expression; rather, evaluation of the xpath
		/// expression proceeds in the context created automatically here.
		/// </summary>
		/// <param name="node">the matched node
		/// </param>
		/// <param name="locationId">identifies the instruction whose XPath expression was matched
		/// </param>
		/// <returns> the receiver to be used for processing instructions contained within the "node element",
		/// that is, used to process the paths of the node-set selected by the associated XPath expression.
		/// May be null if getResult()==null
		/// </returns>
		/// <exception cref="XPathException">if an error occurs in response to subordinate start or end constructs
		/// </exception>
		
		public override net.sf.saxon.@event.Receiver startSelectedParentNode(com.weldelia.ee.stream.om.FleetingParentNode node, net.sf.saxon.s9api.Location locationId)
		{
			// Start and end notifications bypass this feed and go straight to the result feed, so
			// getResult() must be non-null whenever a selected parent node is matched.
			return getResult().startSelectedParentNode(node, locationId);
		}
		
		/// <summary> Process an input item</summary>
		/// <param name="item">the input item
		/// </param>
		/// <exception cref="XPathException">if an error occurs in the logic of resolving the
		/// element's children.
		/// </exception>
		
		public override void  append(net.sf.saxon.om.Item item)
		{
			// Items go to the next outputter unchanged; this feed neither filters nor buffers, so
			// ordering is exactly the order of the calls.
			getNextOutputter().append(item);
		}
		
		/// <summary> End notification of a construct that matches the XPath expression</summary>
		/// <param name="locationId">identifies the instruction whose XPath expression was matched
		/// </param>
		/// <exception cref="XPathException">if an error occurs in response to subordinate start or end constructs
		/// </exception>
		
		public override void  endSelectedParentNode(net.sf.saxon.s9api.Location locationId)
		{
			// Must pair with the startSelectedParentNode call above on the same result feed,
			// otherwise the result sees an unbalanced start/end sequence.
			getResult().endSelectedParentNode(locationId);
		}
		/// <summary> Notification that the last node has been closed.
		/// </summary>
		/// <exception cref="XPathException">if an error occurs in the logic of resolving the
		/// document items.
		/// </exception>
		
		public override void  close()
		{
			// Although open() does nothing, close() still closes the next outputter, so the
			// downstream receiver is closed exactly once by this feed and must not be closed again
			// by the caller.
			getNextOutputter().close();
		}
	}
}
