// Replacement for the Java runtime (JDK): javax.xml.stream.XMLStreamException, thrown when an XML stream cannot be read.

using System.Runtime.Serialization;

namespace javax.xml.stream
{
	[global::System.Serializable]
	public class XMLStreamException : java.lang.Exception
	{
		public XMLStreamException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected XMLStreamException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
