// Replacement for the Java runtime (JDK): javax.xml.transform.sax.SAXSource, XML read by a SAX reader from an input source.

namespace javax.xml.transform.sax
{
	public class SAXSource : java.lang.Object, Source
	{
		private org.xml.sax.XMLReader reader;

		private org.xml.sax.InputSource inputSource;

		public SAXSource(org.xml.sax.XMLReader reader, org.xml.sax.InputSource inputSource)
		{
			this.reader = reader;
			this.inputSource = inputSource;
		}

		public virtual org.xml.sax.XMLReader getXMLReader()
		{
			return reader;
		}

		public virtual org.xml.sax.InputSource getInputSource()
		{
			return inputSource;
		}

		public virtual string getSystemId()
		{
			return inputSource?.getSystemId();
		}
	}
}
