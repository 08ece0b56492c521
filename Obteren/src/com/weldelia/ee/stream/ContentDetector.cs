/*
 * Wraps the next receiver, which is a WatchManager, and delays each start-element event in one
 * field until the following event shows whether the element has content. Any element start, text,
 * processing instruction or comment first flushes the held start with the content flag set. An end
 * tag flushes it without the flag, so an empty element's start reaches the next receiver just
 * before its end. The flag is decided only at that moment.
 */
using net.sf.saxon.om;
using net.sf.saxon.s9api;

#nullable disable

namespace com.weldelia.ee.stream
{
	/*A ContentDetector holds back each start-element event until the next event arrives, and then passes it on.
	If the element turns out to have content, the replayed start-element event is flagged accordingly. All other
	events are passed straight through.*/
	public class ContentDetector : net.sf.saxon.@event.ProxyReceiver
	{
		/// <summary>
		/// Holds at most one start-element event at a time, and is null when nothing is waiting to
		/// be replayed.
		/// </summary>
		private net.sf.saxon.@event.Event.StartElement pendingEvent;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ContentDetector(com.weldelia.ee.stream.watch.WatchManager nextReceiver)
			: base(nextReceiver)
		{
			pendingEvent = null;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void flush(bool item)
		{
			// After an endElement the field is already null, so nested end tags fall through here
			// without replaying anything.
			if (pendingEvent != null)
			{
				int properties = pendingEvent.getProperties();
				if (item)
				{
					// The bit is ORed into the recorded properties, so their other bits survive;
					// when item is false the properties are replayed unchanged.
					properties |= 262144;
				}
				// The event goes to nextReceiver and not to this object, so it is not caught and
				// buffered a second time.
				pendingEvent.replay(this.nextReceiver, properties);
				pendingEvent = null;
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void startElement(net.sf.saxon.om.NodeName elemName, net.sf.saxon.type.SchemaType type, net.sf.saxon.om.AttributeMap attributes, net.sf.saxon.om.NamespaceMap namespaces, Location location, int properties)
		{
			// A child element is content of the held parent, so the parent must be flushed first;
			// otherwise the next line would overwrite it and the parent's start event would be
			// lost.
			flush(item: true);
			pendingEvent = new net.sf.saxon.@event.Event.StartElement(elemName, type, attributes, namespaces, location, properties);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void endElement()
		{
			// Example: for <a/> the calls are startElement(a) and then endElement, so a is
			// replayed unflagged and its end follows at once.
			flush(item: false);
			this.nextReceiver.endElement();
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
		{
			flush(item: true);
			this.nextReceiver.characters(chars, locationId, properties);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void processingInstruction(string target, java.lang.CharSequence data, Location locationId, int properties)
		{
			flush(item: true);
			this.nextReceiver.processingInstruction(target, data, locationId, properties);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void comment(java.lang.CharSequence chars, Location locationId, int properties)
		{
			flush(item: true);
			this.nextReceiver.comment(chars, locationId, properties);
		}
	}
}
