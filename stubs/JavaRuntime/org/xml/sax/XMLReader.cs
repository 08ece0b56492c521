// Replacement for the Java runtime (JDK): org.xml.sax.XMLReader, a SAX parser.

namespace org.xml.sax
{
	public interface XMLReader
	{
		bool getFeature(string name);

		void setFeature(string name, bool value);

		void setContentHandler(ContentHandler handler);

		ContentHandler getContentHandler();

		void parse(InputSource input);

		void parse(string systemId);
	}
}
