using System;
namespace com.weldelia.ee.stream.feed
{
	
	
	using Block = net.sf.saxon.expr.instruct.Block;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Loc = net.sf.saxon.expr.parser.Loc;
	using RegularSequence = net.sf.saxon.expr.RegularSequence;
	using Item = net.sf.saxon.om.Item;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using Sequence = net.sf.saxon.om.Sequence;
	using FastStringBuffer = net.sf.saxon.tree.util.FastStringBuffer;
	using XPathException = net.sf.saxon.trans.XPathException;
	using StringValue = net.sf.saxon.value.StringValue;
	
	/// <summary> Feed that constructs the simple content of nodes</summary>
	
	
	public class SimpleContentFeed:AbsorptionFeed
	{
		/// <summary> Construct a SimpleContentFeed</summary>
		/// <param name="result">the feed to contain the results of atomization
		/// </param>
		
		public SimpleContentFeed(ItemFeed result):base(result, null)
		{
		}
		
		/// <summary> Make a pending item for use by this class</summary>
		/// <param name="sequenceNr">sequence number to identify the grounding
		/// </param>
		/// <param name="node">the node being grounded
		/// </param>
		/// <returns> the pending item
		/// </returns>
		protected internal override PendingItem makePendingItem(int sequenceNr, com.weldelia.ee.stream.om.FleetingParentNode node)
		{
			// Every pending item gets a PendingContent, which gathers the string value of an
			// element or document node as it streams.
			return new PendingContent(sequenceNr, node);
		}
		
		/// <summary> Detect the fact that the grounded object is a grounded item, and process it accordingly</summary>
		/// <param name="item">the item being grounded
		/// </param>
		/// <returns> the grounded sequence if this object has now been grounded; null otherwise
		/// </returns>
		/// <exception cref="XPathException">if an error occurs
		/// </exception>
		protected internal override net.sf.saxon.om.Sequence processGroundedItem(net.sf.saxon.om.Item item)
		{
			// A text node with an empty string value contributes nothing: it yields an empty
			// sequence instead of a zero-length atomic value.
			if (item is NodeInfo &&((NodeInfo) item).getNodeKind() == net.sf.saxon.type.Type.TEXT)
			{
				java.lang.CharSequence text = item.getStringValueCS();
				if (text.length() == 0)
				{
					return net.sf.saxon.value.EmptySequence.getInstance();
				}
				else
				{
					return item.atomize();
				}
			} else if (item is net.sf.saxon.value.AtomicValue)
			{
				// Atomic values are already simple content and pass through unchanged.
				return item;
			}
			else if (item is net.sf.saxon.om.NodeInfo)
			{
				// Other nodes are reduced to their typed value.
				return item.atomize();
			}
			else
			{
				// Any other item, such as a function item, cannot be atomized; the error is raised
				// with code FOTY0013 and marked as a type error.
				XPathException err = new XPathException("Cannot atomize item of type " + net.sf.saxon.type.Type.displayTypeName(item), "FOTY0013", getExpression().getLocation());
				err.setIsTypeError(true);
				throw err;
			}
		}
		
		/// <summary> PendingItem with an added buffer for the pending content, and a slot to hold the node where it occurs</summary>
		internal class PendingContent:AbsorptionFeed.PendingItem
		{
			public net.sf.saxon.tree.util.FastStringBuffer buffer;
			public com.weldelia.ee.stream.om.FleetingParentNode node;
			
			/// <summary>Construct PendingContent </summary>
			/// <param name="sequenceNr">Sequence number - identifies this item to its grounder </param>
			/// <param name="node">The node used to construct the PendingContent object </param>
			
			public PendingContent(int sequenceNr, com.weldelia.ee.stream.om.FleetingParentNode node):base(sequenceNr)
			{
				// Starts with room for 100 characters and grows as needed.
				buffer = new net.sf.saxon.tree.util.FastStringBuffer(100);
				this.node = node;
			}
			
			/// <summary> Get an object capable of gathering the result</summary>
			
			public override net.sf.saxon.@event.Receiver getGatherer()
			{
				return new StringValueGatherer(buffer);
			}
			
			/// <summary> Deliver the result of grounding this pending item</summary>
			/// <exception cref="XPathException">if an error occurs
			/// </exception>
			
			public override net.sf.saxon.om.Sequence deliver()
			{
				// The grounded node must be either an element or a document node; any other kind
				// fails the cast below.
				if (node is com.weldelia.ee.stream.om.FleetingElementNode)
				{
					com.weldelia.ee.stream.om.FleetingElementNode element = (com.weldelia.ee.stream.om.FleetingElementNode) node;
					// The gathered text becomes the node's string value before atomizing, so the
					// result reflects everything streamed into the buffer.
					element.setStringValue(buffer);
					return element.atomize();
				}
				else
				{
					com.weldelia.ee.stream.om.FleetingDocumentNode doc = (com.weldelia.ee.stream.om.FleetingDocumentNode) node;
					doc.setStringValue(buffer);
					return doc.atomize();
				}
			}
			
			/// <summary> Rollback - necessary in some error recovery situations only when content needs to be
			/// grounded twice.
			/// </summary>
			
			public override void  rollback()
			{
				// Emptying the buffer lets the same content be gathered again from scratch without
				// duplicating text.
				buffer.setLength(0);
			}
		}
	}
}
