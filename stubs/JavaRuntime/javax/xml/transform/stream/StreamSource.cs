// Replacement for the Java runtime (JDK): javax.xml.transform.stream.StreamSource, XML read from a byte stream, a reader or a system id.

namespace javax.xml.transform.stream
{
	public class StreamSource : java.lang.Object, Source
	{
		private java.io.InputStream inputStream;

		private string systemId;

		public StreamSource(java.io.InputStream inputStream)
		{
			this.inputStream = inputStream;
		}

		public StreamSource(java.io.File f)
		{
			this.systemId = f.toURI().toASCIIString();
		}

		public virtual java.io.InputStream getInputStream()
		{
			return inputStream;
		}

		public virtual string getSystemId()
		{
			return systemId;
		}
	}
}
