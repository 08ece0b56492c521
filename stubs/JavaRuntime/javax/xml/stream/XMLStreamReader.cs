// Replacement for the Java runtime (JDK): javax.xml.stream.XMLStreamReader, a pull parser (over System.Xml.XmlReader).

namespace javax.xml.stream
{
	public interface XMLStreamReader
	{
		void close();
	}

	// The reader XMLInputFactory makes; the JAXB replacement reads its System.Xml reader.
	internal sealed class SystemXmlStreamReader : java.lang.Object, XMLStreamReader
	{
		internal readonly global::System.Xml.XmlReader reader;

		internal SystemXmlStreamReader(global::System.Xml.XmlReader reader)
		{
			this.reader = reader;
		}

		public void close()
		{
			reader.Dispose();
		}
	}
}
