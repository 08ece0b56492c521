// Replacement for Google Gson: com.google.gson.JsonObject, a JSON object.

namespace com.google.gson
{
	public sealed class JsonObject : JsonElement
	{
		internal JsonObject(global::Newtonsoft.Json.Linq.JObject obj)
			: base(obj)
		{
		}

		// The member of that name; null when the object has none.
		public JsonElement get(string memberName)
		{
			global::Newtonsoft.Json.Linq.JProperty property = ((global::Newtonsoft.Json.Linq.JObject)token).Property(memberName, global::System.StringComparison.Ordinal);
			return property == null ? null : of(property.Value);
		}
	}
}
