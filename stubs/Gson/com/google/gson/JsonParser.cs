// Replacement for Google Gson: com.google.gson.JsonParser, the member the engine calls.

namespace com.google.gson
{
	public sealed class JsonParser : java.lang.Object
	{
		public JsonParser()
		{
		}

		// Parses JSON text (leniently, as Gson); text that is not JSON throws JsonSyntaxException.
		public JsonElement parse(string json)
		{
			try
			{
				using (global::Newtonsoft.Json.JsonTextReader reader = new global::Newtonsoft.Json.JsonTextReader(new global::System.IO.StringReader(json)))
				{
					reader.DateParseHandling = global::Newtonsoft.Json.DateParseHandling.None;
					return JsonElement.of(global::Newtonsoft.Json.Linq.JToken.ReadFrom(reader));
				}
			}
			catch (global::Newtonsoft.Json.JsonException e)
			{
				throw new JsonSyntaxException(e.Message, e);
			}
		}
	}
}
