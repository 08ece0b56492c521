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
			if (token is global::Newtonsoft.Json.Linq.JArray array)
			{
				return new JsonArray(array);
			}
			return token is global::Newtonsoft.Json.Linq.JObject obj ? new JsonObject(obj) : new JsonElement(token);
		}

		public virtual JsonArray getAsJsonArray()
		{
			if (this is JsonArray array)
			{
				return array;
			}
			throw new java.lang.IllegalStateException("Not a JSON Array: " + toString());
		}

		// A primitive's value as text (a string without its quotes, a number or boolean as written).
		public virtual string getAsString()
		{
			if (token is global::Newtonsoft.Json.Linq.JValue value && value.Type != global::Newtonsoft.Json.Linq.JTokenType.Null)
			{
				return value.Type == global::Newtonsoft.Json.Linq.JTokenType.String ? (string)value.Value : value.ToString(global::Newtonsoft.Json.Formatting.None);
			}
			throw new java.lang.IllegalStateException("Not a JSON primitive: " + toString());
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
