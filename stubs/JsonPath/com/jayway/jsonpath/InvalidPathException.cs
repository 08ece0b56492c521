// Replacement for Jayway JsonPath: com.jayway.jsonpath.InvalidPathException, a path that cannot be compiled or evaluated.

using System.Runtime.Serialization;

namespace com.jayway.jsonpath
{
	[global::System.Serializable]
	public class InvalidPathException : JsonPathException
	{
		public InvalidPathException(string message)
			: base(message)
		{
		}

		public InvalidPathException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected InvalidPathException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
