// Replacement for the Java runtime (JDK): org.xml.sax.SAXNotRecognizedException, thrown for a feature or property name that a parser does not know.

using System.Runtime.Serialization;

namespace org.xml.sax
{
	[global::System.Serializable]
	public class SAXNotRecognizedException : SAXException
	{
		public SAXNotRecognizedException(string message)
			: base(message)
		{
		}

		protected SAXNotRecognizedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
