// Replacement for the Java runtime (JDK): javax.xml.parsers.ParserConfigurationException, thrown for a parser setting that cannot be had.

using System.Runtime.Serialization;

namespace javax.xml.parsers
{
	[global::System.Serializable]
	public class ParserConfigurationException : java.lang.Exception
	{
		public ParserConfigurationException()
		{
		}

		public ParserConfigurationException(string message)
			: base(message)
		{
		}

		public ParserConfigurationException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public ParserConfigurationException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected ParserConfigurationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
