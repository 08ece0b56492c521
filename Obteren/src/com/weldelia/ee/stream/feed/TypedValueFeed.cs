/*
 * Atomizes items reaching the feed. Among complete items, atomic values pass through unchanged,
 * nodes and arrays are atomized, and anything else raises FOTY0013. A streaming node gets a
 * PendingTypedValue that gathers its text, sets that text as the node's string value and then
 * atomizes the node. The feed also takes events directly: depth counts the document and element
 * nodes now open, so text inside the outermost node builds up in one buffer and is appended as a
 * single StringValue when that node ends. Top-level text, attributes, namespaces, comments and
 * processing instructions are each appended at once as separate strings.
 */
using com.weldelia.ee.stream.om;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.feed
{
	public class TypedValueFeed : AbsorptionFeed
	{
		/// <summary>
		/// Zero means the next event is at top level; each document or element start adds one and
		/// each end removes one.
		/// </summary>
		private int depth;

		/// <summary>
		/// Only the start of an outermost node replaces this buffer, so text from every nested
		/// level lands in it.
		/// </summary>
		private FastStringBuffer buffer;

		internal class PendingTypedValue : AbsorptionFeed.PendingItem
		{
			public FastStringBuffer buffer;

			public FleetingParentNode node;

			public PendingTypedValue(int sequenceNr, FleetingParentNode node) : base(sequenceNr)
			{
				buffer = new FastStringBuffer(100);
				this.node = node;
			}

			public override Receiver getGatherer()
			{
				StringValueGatherer result = new StringValueGatherer(buffer);
				return result;
			}

			public override Sequence deliver()
			{
				FleetingParentNode fleetingParentNode = node;
				java.lang.CharSequence obj = java.lang.CharSequence.Cast(buffer);
				// The string value has to be set before atomize, so that the atomized value comes
				// from the gathered text.
				fleetingParentNode.setStringValue(obj);
				return node.atomize();
			}

			public override void rollback()
			{
				buffer.setLength(0);
			}
		}

		public TypedValueFeed(ItemFeed result, XPathContext context) : base(result, context)
		{
			depth = 0;
		}

		public override void startElement(NodeName elemName, SchemaType typeCode, Location location, int properties)
		{
			// Example: startElement a (depth 0 to 1, new buffer), characters "x", startElement b
			// (depth 2), characters "y", endElement b (depth 1), then endElement a (depth 0)
			// appends the single string "xy".
			if (depth == 0)
			{
				FastStringBuffer obj = new FastStringBuffer(256);
				buffer = obj;
			}
			depth++;
		}

		public override void characters(java.lang.CharSequence chars, Location location, int properties)
		{
			if (depth == 0)
			{
				// Text outside any open node becomes its own string item at once.
				StringValue s = new StringValue(chars);
				append(s);
			}
			else
			{
				buffer.cat(chars);
			}
		}

		protected internal override AbsorptionFeed.PendingItem makePendingItem(int sequenceNr, FleetingParentNode node)
		{
			return new TypedValueFeed.PendingTypedValue(sequenceNr, node);
		}

		protected internal override Sequence processGroundedItem(Item item)
		{
			if (item is AtomicValue)
			{
				return item;
			}
			else
			{
				if (item is NodeInfo)
				{
					AtomicSequence atomicSequence = item.atomize();
					return atomicSequence;
				}
				else
				{
					if (item is ArrayItem)
					{
						AtomicSequence atomicSequence2 = item.atomize();
						return atomicSequence2;
					}
					else
					{
						string message = new java.lang.StringBuilder().append("Cannot atomize item of type ").append(net.sf.saxon.type.Type.displayTypeName(item)).toString();
						XPathException e = new XPathException(message, "FOTY0013");
						dynamicError(e);
						return null;
					}
				}
			}
		}

		public override void startDocument(int properties)
		{
			if (depth == 0)
			{
				FastStringBuffer obj = new FastStringBuffer(256);
				buffer = obj;
			}
			depth++;
		}

		public override void endDocument()
		{
			this.depth--;
			if (depth == 0)
			{
				java.lang.CharSequence obj = java.lang.CharSequence.Cast(buffer);
				StringValue value = new StringValue(obj);
				append(value);
			}
		}

		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			// Attributes and namespaces held in the maps are dropped here, so only the element's
			// text adds to its value.
			startElement(elemName, type, location, properties);
		}

		public override void @namespace(string prefix, string namespaceUri, int properties)
		{
			if (depth == 0)
			{
				Location loc = Loc.NONE;
				// A top-level namespace node adds its URI as a string; inside an open node it adds
				// nothing.
				characters(java.lang.CharSequence.Cast(namespaceUri), loc, properties);
			}
		}

		public override void attribute(NodeName attName, SimpleType typeCode, java.lang.CharSequence value, Location location, int properties)
		{
			if (depth == 0)
			{
				// Attributes inside an open node are dropped, so they never enter the buffered
				// value.
				characters(value, location, properties);
			}
		}

		public override void startContent()
		{
		}

		public override void endElement()
		{
			this.depth--;
			if (depth == 0)
			{
				java.lang.CharSequence obj = java.lang.CharSequence.Cast(buffer);
				StringValue value = new StringValue(obj);
				append(value);
			}
		}

		public override void processingInstruction(string name, java.lang.CharSequence data, Location location, int properties)
		{
			if (depth == 0)
			{
				characters(data, location, properties);
			}
		}

		public override void comment(java.lang.CharSequence content, Location location, int properties)
		{
			if (depth == 0)
			{
				characters(content, Loc.NONE, properties);
			}
		}
	}
}
