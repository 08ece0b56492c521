// Replacement for the Java runtime (JDK): javax.xml.parsers.DocumentBuilderFactory, making DOM parsers (over System.Xml.XmlDocument).

using SystemXmlReader = org.xml.sax.helpers.SystemXmlReader;

namespace javax.xml.parsers
{
	public class DocumentBuilderFactory : java.lang.Object
	{
		protected DocumentBuilderFactory()
		{
		}

		public static DocumentBuilderFactory newInstance()
		{
			return new DocumentBuilderFactory();
		}

		public virtual DocumentBuilder newDocumentBuilder()
		{
			return new DocumentBuilder(SystemXmlReader.defaultFeatures(false));
		}
	}
}
