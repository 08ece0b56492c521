// Replacement for the Java runtime (JDK): org.xml.sax.SAXNotRecognizedException, thrown for a feature or property name that a parser does not know.

using System.Runtime.Serialization;

namespace org.xml.sax
{
	[global::System.Serializable]
	public class SAXNotRecognizedException : SAXException
	{
		public SAXNotRecognizedException()
		{
		}

		public SAXNotRecognizedException(string message)
			: base(message)
		{
		}

		public SAXNotRecognizedException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public SAXNotRecognizedException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected SAXNotRecognizedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
