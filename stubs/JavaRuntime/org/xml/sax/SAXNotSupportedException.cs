// Replacement for the Java runtime (JDK): org.xml.sax.SAXNotSupportedException, thrown for a feature value that a parser cannot take.

using System.Runtime.Serialization;

namespace org.xml.sax
{
	[global::System.Serializable]
	public class SAXNotSupportedException : SAXException
	{
		public SAXNotSupportedException(string message)
			: base(message)
		{
		}

		protected SAXNotSupportedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
