// Replacement for Jayway JsonPath: com.jayway.jsonpath.spi.json.JsonSmartJsonProvider, the default provider. JSON text
// (leniently: single quotes, unquoted names) is parsed by Newtonsoft.Json into json-smart's objects: an object is a
// java.util.LinkedHashMap, an array a net.minidev.json.JSONArray, a whole number an Integer, Long or BigInteger by
// size, another number a Double, true/false a Boolean, a string a string.

namespace com.jayway.jsonpath.spi.json
{
	public class JsonSmartJsonProvider : java.lang.Object, JsonProvider
	{
		public JsonSmartJsonProvider()
		{
		}

		public virtual object parse(java.io.InputStream jsonStream, string charset)
		{
			java.io.ByteArrayOutputStream bytes = new java.io.ByteArrayOutputStream();
			byte[] buffer = new byte[4096];
			int n;
			while ((n = jsonStream.read(buffer)) != -1)
			{
				bytes.write(buffer, 0, n);
			}
			string text;
			try
			{
				text = java.lang.String.newhelper(bytes.toByteArray(), charset);
			}
			catch (java.io.UnsupportedEncodingException e)
			{
				throw new com.jayway.jsonpath.JsonPathException(e.getMessage(), e);
			}
			global::Newtonsoft.Json.Linq.JToken token;
			try
			{
				using (global::Newtonsoft.Json.JsonTextReader reader = new global::Newtonsoft.Json.JsonTextReader(new global::System.IO.StringReader(text)))
				{
					reader.DateParseHandling = global::Newtonsoft.Json.DateParseHandling.None;
					reader.FloatParseHandling = global::Newtonsoft.Json.FloatParseHandling.Double;
					token = global::Newtonsoft.Json.Linq.JToken.ReadFrom(reader);
				}
			}
			catch (global::Newtonsoft.Json.JsonException e)
			{
				throw new com.jayway.jsonpath.InvalidJsonException(e.Message, e);
			}
			return toJava(token);
		}

		internal static object toJava(global::Newtonsoft.Json.Linq.JToken token)
		{
			switch (token.Type)
			{
				case global::Newtonsoft.Json.Linq.JTokenType.Object:
					java.util.LinkedHashMap map = new java.util.LinkedHashMap();
					foreach (global::Newtonsoft.Json.Linq.JProperty property in ((global::Newtonsoft.Json.Linq.JObject)token).Properties())
					{
						map.put(property.Name, toJava(property.Value));
					}
					return map;
				case global::Newtonsoft.Json.Linq.JTokenType.Array:
					net.minidev.json.JSONArray array = new net.minidev.json.JSONArray();
					foreach (global::Newtonsoft.Json.Linq.JToken item in (global::Newtonsoft.Json.Linq.JArray)token)
					{
						array.add(toJava(item));
					}
					return array;
				case global::Newtonsoft.Json.Linq.JTokenType.Integer:
					object value = ((global::Newtonsoft.Json.Linq.JValue)token).Value;
					if (value is global::System.Numerics.BigInteger big)
					{
						return new java.math.BigInteger(big.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
					}
					long l = global::System.Convert.ToInt64(value, global::System.Globalization.CultureInfo.InvariantCulture);
					return l >= int.MinValue && l <= int.MaxValue ? (object)java.lang.Integer.valueOf((int)l) : java.lang.Long.valueOf(l);
				case global::Newtonsoft.Json.Linq.JTokenType.Float:
					return java.lang.Double.valueOf(global::System.Convert.ToDouble(((global::Newtonsoft.Json.Linq.JValue)token).Value, global::System.Globalization.CultureInfo.InvariantCulture));
				case global::Newtonsoft.Json.Linq.JTokenType.Boolean:
					return java.lang.Boolean.valueOf((bool)((global::Newtonsoft.Json.Linq.JValue)token).Value);
				case global::Newtonsoft.Json.Linq.JTokenType.Null:
				case global::Newtonsoft.Json.Linq.JTokenType.Undefined:
					return null;
				default:
					return global::System.Convert.ToString(((global::Newtonsoft.Json.Linq.JValue)token).Value, global::System.Globalization.CultureInfo.InvariantCulture);
			}
		}
	}
}
