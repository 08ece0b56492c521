// Replacement for Jayway JsonPath: com.jayway.jsonpath.JsonPathException, the base of JsonPath's failures.

using System.Runtime.Serialization;

namespace com.jayway.jsonpath
{
	[global::System.Serializable]
	public class JsonPathException : java.lang.RuntimeException
	{
		public JsonPathException(string message)
			: base(message)
		{
		}

		public JsonPathException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected JsonPathException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
