namespace com.weldelia.ee.stream.feed
{
	using Controller = net.sf.saxon.Controller;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Item = net.sf.saxon.om.Item;
	using Location = net.sf.saxon.s9api.Location;
	using XPathException = net.sf.saxon.trans.XPathException;
	
	/// <summary>  Subclass of the ItemFeed class for use where its open() and close() methods will not be called.
	/// Used for the "following" and "preceding" feed that is needed to determine exit condition, which will be
	/// opened explicitly and which, having no content, will not  (and is not supplied with a terminator.
	/// </summary>
	
	public class NoOpenOrCloseFeed:ItemFeed
	{
		
		/// <summary>
		/// Same shape as NoOpenFeed, but both open() and close() are empty, so the downstream
		/// outputter is neither opened nor closed through this feed.
		/// </summary>
		public NoOpenOrCloseFeed(ItemFeed parentFeed, XPathContext context):base(parentFeed, context)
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
			// Start notifications are forwarded to the result feed rather than handled here; a
			// null getResult() would fail at this call.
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
			// Items pass straight through; whoever owns the next outputter is responsible for
			// opening and closing it, since this feed never does.
			getNextOutputter().append(item);
		}
		
		/// <summary> End notification of a construct that matches the XPath expression</summary>
		/// <param name="locationId">identifies the instruction whose XPath expression was matched
		/// </param>
		/// <exception cref="XPathException">if an error occurs in response to subordinate start or end constructs
		/// </exception>
		
		public override void  endSelectedParentNode(net.sf.saxon.s9api.Location locationId)
		{
			// Keeps start and end notifications balanced on the result feed; dropping this would
			// leave the result with an unclosed selected node.
			getResult().endSelectedParentNode(locationId);
		}
		/// <summary> Notification that the last node has been closed.
		/// </summary>
		/// <exception cref="XPathException">if an error occurs in the logic of resolving the
		/// document items.
		/// </exception>
		public override void  close()
		{
		}
	}
}
