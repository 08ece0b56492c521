// Replacement for the Java runtime (JDK): org.xml.sax.XMLReader, a SAX parser.

namespace org.xml.sax
{
	public interface XMLReader
	{

		void setFeature(string name, bool value);

		void setContentHandler(ContentHandler handler);

		void parse(InputSource input);
	}
}
