// Replacement for the Java runtime (JDK): org.xml.sax.InputSource, where a parser reads an XML document from.

namespace org.xml.sax
{
	public class InputSource : java.lang.Object
	{
		private java.io.InputStream byteStream;

		private java.io.Reader characterStream;

		private string systemId;

		private string encoding;

		public InputSource()
		{
		}

		public InputSource(string systemId)
		{
			this.systemId = systemId;
		}

		public InputSource(java.io.InputStream byteStream)
		{
			this.byteStream = byteStream;
		}

		public InputSource(java.io.Reader characterStream)
		{
			this.characterStream = characterStream;
		}

		public virtual java.io.InputStream getByteStream()
		{
			return byteStream;
		}

		public virtual java.io.Reader getCharacterStream()
		{
			return characterStream;
		}

		public virtual string getSystemId()
		{
			return systemId;
		}

		public virtual void setEncoding(string encoding)
		{
			this.encoding = encoding;
		}

		public virtual string getEncoding()
		{
			return encoding;
		}
	}
}
