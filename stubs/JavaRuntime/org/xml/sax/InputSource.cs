// Replacement for the Java runtime (JDK): org.xml.sax.InputSource, where a parser reads an XML document from.

namespace org.xml.sax
{
	public class InputSource : java.lang.Object
	{
		private java.io.InputStream byteStream;

		private string systemId;
		public InputSource(string systemId)
		{
			this.systemId = systemId;
		}

		public InputSource(java.io.InputStream byteStream)
		{
			this.byteStream = byteStream;
		}

		public virtual java.io.InputStream getByteStream()
		{
			return byteStream;
		}

		public virtual string getSystemId()
		{
			return systemId;
		}
	}
}
