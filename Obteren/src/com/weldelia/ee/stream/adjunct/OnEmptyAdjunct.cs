/*
 * Passes items and node events downstream only when the enclosing conditional block has produced
 * nothing, and drops them otherwise. During open the feed reads an emptiness flag from its next
 * outputter, which must be a ConditionalBlockAdjunct.ConditionalBlockFeed. Each later append, node
 * start and end, and each document, element, attribute, namespace, text, comment and
 * processing-instruction event is then either forwarded or discarded by that one flag. If the
 * downstream feed has any other type, the casts in open and makeItemFeed throw
 * InvalidCastException.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.type;

namespace com.weldelia.ee.stream.adjunct{
	public class OnEmptyAdjunct : TransmissionAdjunct, FeedMaker
	{
		internal class OnEmptyFeed : ItemFeed
		{
			public OnEmptyFeed(Expression exp, ConditionalBlockAdjunct.ConditionalBlockFeed @out, XPathContext context)

				: base(exp, (ItemFeed)@out, context)
			{
            }

			/// <summary>
			/// Defaults to false and is set only in open, so events that arrive before open are
			/// dropped.
			/// </summary>
			internal bool isEmpty;

			public override void open(Terminator terminationNotifiee)
			{
				base.open(terminationNotifiee);
				// The flag is read once. Content the block gains afterwards does not change it, so
				// the whole on-empty branch is passed or dropped as a unit.
				isEmpty = ((ConditionalBlockAdjunct.ConditionalBlockFeed)getNextOutputter()).isEmpty();
			}
			
			public override Receiver startSelectedParentNode(FleetingParentNode node, Location loc)
			{
				// When the block was non-empty, this returns null instead of the base receiver, so
				// no content is routed for this node.
				return ! isEmpty ? null : base.startSelectedParentNode(node, loc);
			}

			public override void append(Item item)
			{
				if (isEmpty)
				{
					// Items skip the base append and go straight to the next outputter, which is
					// the conditional block feed.
					getNextOutputter().append(item);
				}
			}
			
			public override void endSelectedParentNode(Location loc)
			{
				if (isEmpty)
				{
					base.endSelectedParentNode(loc);
				}
			}

			public override void close()
			{
				base.close();
            }

			public override void startDocument(int properties)
			{
				if (isEmpty)
				{
					base.startDocument(properties);
				}
			}

			public override void endDocument()
			{
				if (isEmpty)
				{
					base.endDocument();
					return;
				}
			}

			public override void startElement(NodeName elemName, SchemaType type, Location location, int properties)
			{
				if (isEmpty)
				{
					base.startElement(elemName, type, location, properties);
				}
			}


			public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
			{
				if (isEmpty)
				{
					base.startElement(elemName, type, attributes, namespaces, location, properties);
				}
			}

			public override void @namespace(string str, string longstr, int features)
			{
				if (isEmpty)
				{
					base.@namespace(str, longstr, features);
				}
			}

			public override void attribute(NodeName attName, SimpleType typeCode, java.lang.CharSequence value, Location location, int properties)
			{
				if (isEmpty)
				{
					base.attribute(attName, typeCode, value, location, properties);
				}
			}

			public override void startContent()
			{
				if (isEmpty)
				{
					base.startContent();
				}
			}
			
			public override void endElement()
			{
				if (isEmpty)
				{
					base.endElement();
				}
			}

			public override void characters(java.lang.CharSequence chars, Location location, int properties)
			{
				if (isEmpty)
				{
					base.characters(chars, location, properties);
				}
			}

			public override void processingInstruction(string target, java.lang.CharSequence data, Location location, int properties)
			{
				if (isEmpty)
				{
					base.processingInstruction(target, data, location, properties);
				}
			}

			public override void comment(java.lang.CharSequence content, Location location, int properties)
			{
				if (isEmpty)
				{
					base.comment(content, location, properties);
				}
			}
			
		}
		
		/// <summary>
		/// The out feed must be the enclosing ConditionalBlockFeed, or the cast fails. The watch
		/// manager is not used.
		/// </summary>
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new OnEmptyFeed(getExpression(), (ConditionalBlockAdjunct.ConditionalBlockFeed)@out, context);
		}
	}



}
