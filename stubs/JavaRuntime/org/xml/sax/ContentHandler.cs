// Replacement for the Java runtime (JDK): org.xml.sax.ContentHandler, the receiver of a document's parse events.

namespace org.xml.sax
{
	public interface ContentHandler
	{
		void startDocument();

		void endDocument();

		void startPrefixMapping(string prefix, string uri);

		void endPrefixMapping(string prefix);

		void startElement(string uri, string localName, string qName, Attributes atts);

		void endElement(string uri, string localName, string qName);

		void characters(char[] ch, int start, int length);

		void processingInstruction(string target, string data);
	}
}
