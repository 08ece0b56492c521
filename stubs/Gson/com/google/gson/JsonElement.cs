// Replacement for Google Gson: com.google.gson.JsonElement, a parsed JSON value (over a Newtonsoft.Json JToken).

namespace com.google.gson
{
	public class JsonElement : java.lang.Object
	{
		internal readonly global::Newtonsoft.Json.Linq.JToken token;

		internal JsonElement(global::Newtonsoft.Json.Linq.JToken token)
		{
			this.token = token;
		}

		internal static JsonElement of(global::Newtonsoft.Json.Linq.JToken token)
		{
			return token is global::Newtonsoft.Json.Linq.JObject obj ? new JsonObject(obj) : new JsonElement(token);
		}

		public virtual JsonObject getAsJsonObject()
		{
			if (this is JsonObject obj)
			{
				return obj;
			}
			throw new java.lang.IllegalStateException("Not a JSON Object: " + toString());
		}

		// The value as compact JSON text; a string keeps its quotes.
		public override string toString()
		{
			return token.ToString(global::Newtonsoft.Json.Formatting.None);
		}
	}
}
