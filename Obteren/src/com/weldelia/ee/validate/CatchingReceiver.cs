/*
 * Forwards each event of a Saxon receiver pipeline to the next receiver, but traps any
 * XPathException that the downstream stage throws. The first such exception is wrapped in an
 * XmlProcessingException and handed to the ErrorReporter, and it does not propagate to the caller.
 * After that, the failed flag makes every later event a no-op. As a result, only the first error
 * of a stream is reported.
 */
using java.lang;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;

namespace com.weldelia.ee.validate
{
	public class CatchingReceiver : ProxyReceiver
	{
		private ErrorReporter listener;
		/// <summary>
		/// Starts false and is only ever set to true, never reset, so a failure lasts for the
		/// lifetime of this instance.
		/// </summary>
		private bool failed;

		/// <summary>
		/// The listener is stored without a null check, so a null listener only surfaces when an
		/// exception is caught and report is called on it.
		/// </summary>
		public CatchingReceiver(Receiver next, ErrorReporter listener)
			: base(next)
		{
			this.failed = false;
			this.listener = listener;
		}

		public override void open()
		{
			// Once a failure has occurred, the event is dropped rather than sent to a receiver
			// that has already thrown.
			if (failed)
				return;

			try
			{
				base.open();
			}
			catch (XPathException x)
			{
				// The flag is set before reporting, so events stay suppressed even if report
				// itself throws.
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void close()
		{
			// After a failure, close is skipped as well, so the next receiver never receives
			// close.
			if (failed)
				return;

			try
			{
				base.close();
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void startDocument(int properties)
		{
			if (failed)
				return;

			try
			{
				base.startDocument(properties);
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void endDocument()
		{
			if (failed)
				return;

			try
			{
				base.endDocument();
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			if (failed)
				return;

			try
			{
				base.startElement(elemName, type, attributes, namespaces, location, properties);
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void endElement()
		{
			if (failed)
				return;

			try
			{
				base.endElement();
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void characters(CharSequence chars, Location locationId, int properties)
		{
			if (failed)
				return;

			try
			{
				base.characters(chars, locationId, properties);
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void processingInstruction(string target, CharSequence data, Location locationId, int properties)
		{
			if (failed)
				return;

			try
			{
				base.processingInstruction(target, data, locationId, properties);
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void comment(CharSequence chars, Location locationId, int properties)
		{
			if (failed)
				return;

			try
			{
				base.comment(chars, locationId, properties);
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}

		public override void append(Item item, Location locationId, int copyNamespaces)
		{
			// append follows the same rule: its item is discarded once failed is true.
			if (failed)
				return;

			try
			{
				base.append(item, locationId, copyNamespaces);
			}
			catch (XPathException x)
			{
				failed = true;
				listener.report(new XmlProcessingException(x));
			}
		}
	}
}
