using com.weldelia.ee.stream.feed;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct
{

	/// <summary>
	/// This outputter is used in the "redo" phase of an IndependentSortStreamer.
	/// <p>Events from the child element are buffered in memory; they are then used to
	/// reproduce the content/attributes of a new result element under the control of
	/// an agglomerator.</p>
	/// <p>In this version of the code a separate event buffer is used
	/// for each incoming top-level item, so this Outputter buffers only one
	/// item. An alternative, being considered for future releases, is to use
	/// a single buffer and to replay the events in document order, rather than
	/// in the order of the indexedInputs list. Although this would save allocation of
	/// event buffers it would introduce additional buffering as events that
	/// are available early in the input may have to wait to get through the
	/// agglomerator.</p>
	/// <p>Two separate output destinations can be set. The feed connects an
	/// outputter to the agglomerator output state machine. The "real" outputter receives the events
	/// only when the feed has not failed (because it has matched in the agglomerator).</p>
	/// </summary>
	public class FeedToEventBuffer : ItemFeed
	{
		/// <summary>
		/// All the events in the current buffer for this item
		/// </summary>
		[Signature("Ljava/util/List<Lnet/sf/saxon/event/OutputterEvent;>;")]
		private List buffer;
		/// <summary>
		/// This feed shares its failure state with the agglomerator. setHasFailed passes a failure
		/// on to it.
		/// </summary>
		private ItemFeed agglomerator;

		[LineNumberTable(new byte[] { 159, 170, 235, 60, 235, 69, 103 })]
		public FeedToEventBuffer(Outputter next, ItemFeed agglomerator, XPathContext context) : base(next,context,true)
		{
			// Each feed starts with its own list. setBuffer may replace it, and events recorded
			// before the swap stay in the old list.
			buffer = new ArrayList();
			this.agglomerator = agglomerator;
		}

		/// <summary>
		/// Set the buffer to be used to store events before they are copied to the real output
		/// </summary>
		/// <param name="buffer"> the buffer to use </param>
		[Signature("(Ljava/util/List<Lnet/sf/saxon/event/OutputterEvent;>;)V")]
		public virtual void setBuffer(List buffer)
		{
			// The given list is used directly from now on, so later events are added to the
			// caller's list and replay reads from it.
			this.buffer = buffer;
		}

		[LineNumberTable(new byte[] { 159, 180, 114 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void startDocument(int properties)
		{
			buffer.add(new OutputterEvent.StartDocument(properties));
		}

		[LineNumberTable(new byte[] { 159, 185, 113 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endDocument()
		{
			buffer.add(new OutputterEvent.EndDocument());
		}

		[LineNumberTable(new byte[] { 159, 191, 118 })]
		public override void startElement(NodeName elemName, SchemaType typeCode, Location location, int properties)
		{
			buffer.add(new OutputterEvent.StartElement(elemName, typeCode, location, properties));
		}

		[LineNumberTable(new byte[] { 4, 119, 123, 127, 16, 98, 124, 127, 0, 98, 113 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			// The attribute and namespace maps are flattened into separate events after
			// StartElement and closed with StartContent. Replay then gives the same sequence as
			// separate attribute, namespace and startContent calls.
			buffer.add(new OutputterEvent.StartElement(elemName, type, location, properties));
			Iterator iter = attributes.iterator();
			 while (iter.hasNext())
			{
				AttributeInfo att = (AttributeInfo) iter.next();
				buffer.add(new OutputterEvent.Attribute(att.getNodeName(), att.getType(), att.getValue(), att.getLocation(), att.getProperties()));
			}
			iter = namespaces.iterator();
			while (iter.hasNext())
			{
				NamespaceBinding ns = (NamespaceBinding) iter.next();
				// Namespace events take the element's properties, not values of their own.
				buffer.add(new OutputterEvent.Namespace(ns.getPrefix(), ns.getURI(), properties));
			}
			buffer.add(new OutputterEvent.StartContent());
		}

		[LineNumberTable(new byte[] { 159, 126, 170, 127, 9 })]
		public override void attribute(NodeName name, SimpleType type, CharSequence value, Location location, int properties)
		{
			CharSequence s = value;
			// The value is stored as a string.
			buffer.add(new OutputterEvent.Attribute(name, type, s.toString(), location, properties));
		}

		[LineNumberTable(new byte[] { 22, 116 })]
		public override void @namespace(string prefix, string uri, int properties)
		{
			buffer.add(new OutputterEvent.Namespace(prefix, uri, properties));
		}

		[LineNumberTable(new byte[] { 27, 113 })]
		public override void startContent()
		{
			buffer.add(new OutputterEvent.StartContent());
		}

		[LineNumberTable(new byte[] { 32, 113 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endElement()
		{
			buffer.add(new OutputterEvent.EndElement());
		}

		[LineNumberTable(new byte[] { 159, 121, 170, 127, 11 })]
		public override void characters(CharSequence chars, Location location, int properties)
		{
			CharSequence s = chars;
			buffer.add(new OutputterEvent.Text(s, location, properties));
		}

		[LineNumberTable(new byte[] { 159, 119, 74, 127, 13 })]
		public override void processingInstruction(string name, CharSequence data, Location location, int properties)
		{
			CharSequence s = data;
			buffer.add(new OutputterEvent.ProcessingInstruction(name, s, location, properties));
		}

		[LineNumberTable(new byte[] { 159, 118, 106, 127, 11 })]
		public override void comment(CharSequence content, Location location, int properties)
		{
			CharSequence s = content;
			buffer.add(new OutputterEvent.Comment(s, location, properties));
		}

		[LineNumberTable(new byte[] { 57, 120 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void append(Item item)
		{
			// Items are buffered with no location and default receiver options.
			buffer.add(new OutputterEvent.Append(item, Loc.NONE, ReceiverOption.NONE));
		}

		/// <summary>
		/// Empty stub method for close
		/// </summary>
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void close()
		{
		}

		/// <summary>
		/// Copy the buffers contents to the given output destination
		/// </summary>
		/// <param name="out"> the target </param>
		[LineNumberTable(new byte[] { 73, 104, 127, 1, 103, 130 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual void replay(Outputter @out)
		{
			// A failed feed replays nothing. The buffer is never cleared, so each call re-emits
			// every recorded event in recording order. Events reach an output only through replay,
			// because close does nothing.
			if (!hasFailed())
			{
				Iterator iter = buffer.iterator();
				while (iter.hasNext())
				{
					OutputterEvent event_ = (OutputterEvent) iter.next();
					event_.replay(@out);
				}
			}
		}

		[LineNumberTable(new byte[] { 87, 102, 109 })]
		public override void setHasFailed() 
		{
			// Failure also goes to the agglomerator, so the item is rejected there too and replay
			// of this buffer emits nothing.
			base.setHasFailed();
			agglomerator.setHasFailed();
		}

    }
}
