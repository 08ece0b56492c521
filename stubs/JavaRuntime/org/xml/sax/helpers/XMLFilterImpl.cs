// Replacement for the Java runtime (JDK): org.xml.sax.helpers.XMLFilterImpl, a reader that passes its parent's events on, subclassed by the project to change them.

namespace org.xml.sax.helpers
{
	public class XMLFilterImpl : java.lang.Object, XMLReader, ContentHandler
	{
		private XMLReader parent;

		private ContentHandler contentHandler;

		public XMLFilterImpl(XMLReader parent)
		{
			this.parent = parent;
		}

		public virtual void setFeature(string name, bool value)
		{
			if (parent == null)
			{
				throw new SAXNotRecognizedException("Feature: " + name);
			}
			parent.setFeature(name, value);
		}

		public virtual void setContentHandler(ContentHandler handler)
		{
			contentHandler = handler;
		}

		// Parses through the parent, receiving its events here.
		public virtual void parse(InputSource input)
		{
			if (parent == null)
			{
				throw new java.lang.NullPointerException("No parent for filter");
			}
			parent.setContentHandler(this);
			parent.parse(input);
		}

		public virtual void startDocument()
		{
			contentHandler?.startDocument();
		}

		public virtual void endDocument()
		{
			contentHandler?.endDocument();
		}

		public virtual void startPrefixMapping(string prefix, string uri)
		{
			contentHandler?.startPrefixMapping(prefix, uri);
		}

		public virtual void endPrefixMapping(string prefix)
		{
			contentHandler?.endPrefixMapping(prefix);
		}

		public virtual void startElement(string uri, string localName, string qName, Attributes atts)
		{
			contentHandler?.startElement(uri, localName, qName, atts);
		}

		public virtual void endElement(string uri, string localName, string qName)
		{
			contentHandler?.endElement(uri, localName, qName);
		}

		public virtual void characters(char[] ch, int start, int length)
		{
			contentHandler?.characters(ch, start, length);
		}

		public virtual void processingInstruction(string target, string data)
		{
			contentHandler?.processingInstruction(target, data);
		}
	}
}
