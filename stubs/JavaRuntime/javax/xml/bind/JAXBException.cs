// Replacement for the Java runtime (JDK): javax.xml.bind.JAXBException, a failure to read or write bound XML.

using System.Runtime.Serialization;

namespace javax.xml.bind
{
	[global::System.Serializable]
	public class JAXBException : java.lang.Exception
	{
		public JAXBException(string message)
			: base(message)
		{
		}

		public JAXBException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected JAXBException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
