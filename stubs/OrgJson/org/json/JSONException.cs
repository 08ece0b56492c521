// Replacement for JSON-java: org.json.JSONException, thrown for text that is not the JSON asked for and for a key an
// object does not have.

namespace org.json
{
	[global::System.Serializable]
	public class JSONException : java.lang.RuntimeException
	{
		public JSONException(string message) : base(message)
		{
		}

		public JSONException(string message, global::System.Exception cause) : base(message, cause)
		{
		}

		protected JSONException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
