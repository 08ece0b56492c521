// Replacement for Jayway JsonPath: com.jayway.jsonpath.InvalidJsonException, JSON text that cannot be parsed.

using System.Runtime.Serialization;

namespace com.jayway.jsonpath
{
	[global::System.Serializable]
	public class InvalidJsonException : JsonPathException
	{
		public InvalidJsonException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected InvalidJsonException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
