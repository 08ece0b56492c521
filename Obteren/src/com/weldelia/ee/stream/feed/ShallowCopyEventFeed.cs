using System;
namespace com.weldelia.ee.stream.feed
{
	
	
	using Controller = net.sf.saxon.Controller;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using XPathContextMajor = net.sf.saxon.expr.XPathContextMajor;
	using Loc = net.sf.saxon.expr.parser.Loc;
	using Outputter = net.sf.saxon.@event.Outputter;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Item = net.sf.saxon.om.Item;
	using NameOfNode = net.sf.saxon.om.NameOfNode;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using NodeName = net.sf.saxon.om.NodeName;
	using NamespaceBinding = net.sf.saxon.om.NamespaceBinding;
	using Sequence_ = net.sf.saxon.om.Sequence;
	using Location = net.sf.saxon.s9api.Location;
	using AxisIterator = net.sf.saxon.tree.iter.AxisIterator;
	using EmptyIterator = net.sf.saxon.tree.iter.EmptyIterator;
	using SingletonIterator = net.sf.saxon.tree.iter.SingletonIterator;
	using Mode = net.sf.saxon.trans.Mode;
	using XPathException = net.sf.saxon.trans.XPathException;
	using AnyType = net.sf.saxon.type.AnyType;
	using BuiltInAtomicType = net.sf.saxon.type.BuiltInAtomicType;
	using SchemaType = net.sf.saxon.type.SchemaType;
	using AtomicValue = net.sf.saxon.value.AtomicValue;
	/// <summary>
	/// A ShallowCopyEventFeed is used for input in cases where an xsl:copy is captured in streamed mode using event contains().
	/// In this case, the shallow copy instruction has itself captured the instance of copy current() (rather than just its attribute
	/// while ignoring its element children).
	/// </summary>
	
	public class ShallowCopyEventFeed:ItemFeed
	{
		
		/// <summary>
		/// Mode used to apply templates to the attributes of the copied element in open().
		/// </summary>
		private Mode mode;
		/// <summary> Create the element feed</summary>
		/// <param name="parentExpressionFeed"> - the feed that handles the other end of the tag pair for this feed.
		/// </param>
		
		public ShallowCopyEventFeed(Mode mode, ItemFeed parentExpressionFeed, net.sf.saxon.expr.XPathContext context):base((net.sf.saxon.expr.Expression) null, parentExpressionFeed, context)
		{
			// The base feed gets a null expression, so nothing here may rely on getExpression().
			this.mode = mode;
		}
		
		/// <summary> Open the feed, prefatory to the first call on startSelectedParentNode()</summary>
		/// <param name="terminator">  - supplies information about the exit condition for the consumer
		/// of this feed
		/// </param>
		/// <exception cref="XPathException">if an error occurs in the logic of opening
		/// </exception>
		
		public override void  open(com.weldelia.ee.stream.watch.Terminator terminator)
		{
			// The base open must run first so the context and next outputter are ready before
			// anything is written.
			base.open(terminator);
			net.sf.saxon.expr.XPathContext context = getContext();
			net.sf.saxon.@event.Outputter out_Renamed = getNextOutputter();
			// Assumes the context item is a node; a non-node context item makes this cast throw.
			NodeInfo current = (NodeInfo) context.getContextItem();
			if (current.getNodeKind() == net.sf.saxon.type.Type.DOCUMENT)
			{
				// For a document node only the document start is written; no namespaces or
				// attributes are copied, and close() ends it with endDocument to match.
				out_Renamed.startDocument(0);
				return ;
			}
			
			XPathContextMajor c2 = context.newContext();
			// The element is written with the node's own name and type annotation xs:anyType, so
			// the copy carries no schema type from the source.
			out_Renamed.startElement(net.sf.saxon.om.NameOfNode.makeName(current), net.sf.saxon.type.AnyType.getInstance(), net.sf.saxon.expr.parser.Loc.NONE, 0);
			java.util.Iterator nsIter = (java.util.Iterator) current.getAllNamespaces().iterator();
			while (nsIter.hasNext())
			{
				net.sf.saxon.om.NamespaceBinding ns = (net.sf.saxon.om.NamespaceBinding) nsIter.next();
				// All in-scope namespaces are declared on the copy, not just those the element
				// declares itself.
				out_Renamed.@namespace(ns.getPrefix(), ns.getURI(), 0);
			}
			net.sf.saxon.tree.iter.AxisIterator si = current.iterateAxis(net.sf.saxon.om.AxisInfo.ATTRIBUTE);
			// Attributes are processed by applying templates in the given mode, with the current
			// local and tunnel parameters, using a new context whose focus is the attribute
			// iterator.
			if (si != net.sf.saxon.tree.iter.EmptyIterator.ofNodes())
			{
				c2.trackFocus(si);
				mode.applyTemplates(context.getLocalParameters(), context.getTunnelParameters(), out_Renamed, c2, net.sf.saxon.expr.parser.Loc.NONE);
			}
		}
		
		/// <summary> Process an input item</summary>
		/// <param name="item">the input item
		/// </param>
		/// <exception cref="XPathException">if an error occurs in the logic of resolving the
		/// element's children.
		/// </exception>
		
		public override void  append(net.sf.saxon.om.Item item)
		{
			// Children streamed after open() are written inside the started element or document.
			getNextOutputter().append(item);
		}
		
		/// <summary> Notification that the last node has been closed.
		/// </summary>
		/// <exception cref="XPathException">if an error occurs in the logic of resolving the
		/// document items.
		/// </exception>
		
		public override void  close()
		{
			// The context item must still be the same node kind as in open(), otherwise the end
			// event will not match the start event.
			net.sf.saxon.expr.XPathContext context = getContext();
			NodeInfo current = (NodeInfo) context.getContextItem();
			if (current.getNodeKind() == net.sf.saxon.type.Type.DOCUMENT)
			{
				getNextOutputter().endDocument();
			}
			else
			{
				getNextOutputter().endElement();
			}
			// The base close runs last so the end event is emitted before the feed is torn down.
			base.close();
		}
	}
}
