// Replacement for the Java runtime (JDK): org.xml.sax.SAXException, thrown when an XML document cannot be parsed.

using System.Runtime.Serialization;

namespace org.xml.sax
{
	[global::System.Serializable]
	public class SAXException : java.lang.Exception
	{
		public SAXException(string message)
			: base(message)
		{
		}

		public SAXException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected SAXException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
