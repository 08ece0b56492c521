// Replacement for the Java runtime (JDK): org.xml.sax.helpers.XMLReaderFactory, giving the SAX parser (over System.Xml).

namespace org.xml.sax.helpers
{
	public sealed class XMLReaderFactory : java.lang.Object
	{
		private XMLReaderFactory()
		{
		}

		// A namespace-aware parser, as SAX2 readers are by default.
		public static XMLReader createXMLReader()
		{
			return new SystemXmlReader(true);
		}
	}
}
