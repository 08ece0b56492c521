// Replacement for the Java runtime (JDK): javax.xml.parsers.SAXParser, holding the SAX reader a SAXParserFactory made.

namespace javax.xml.parsers
{
	public class SAXParser : java.lang.Object
	{
		private readonly org.xml.sax.XMLReader reader;

		internal SAXParser(org.xml.sax.XMLReader reader)
		{
			this.reader = reader;
		}

		public virtual org.xml.sax.XMLReader getXMLReader()
		{
			return reader;
		}
	}
}
