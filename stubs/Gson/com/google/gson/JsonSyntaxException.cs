// Replacement for Google Gson: com.google.gson.JsonSyntaxException, text that is not JSON.

using System.Runtime.Serialization;

namespace com.google.gson
{
	[global::System.Serializable]
	public class JsonSyntaxException : java.lang.RuntimeException
	{
		public JsonSyntaxException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected JsonSyntaxException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
