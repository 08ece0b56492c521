// Replacement for JSON-java: org.json.JSONObject, the members the engine calls. The names and values are kept in a
// java.util.HashMap, as JSON-java keeps them (its order is the map's, not the text's); a value is a JSONObject, a
// JSONArray, a string, a java.lang.Boolean, an Integer, Long or BigInteger, a Double, or NULL.

using JToken = global::Newtonsoft.Json.Linq.JToken;

namespace org.json
{
	public class JSONObject : java.lang.Object
	{
		// JSON's null as a value of an object or array; its text is "null".
		public static readonly object NULL = new Null();

		private readonly java.util.HashMap map = new java.util.HashMap();

		public JSONObject()
		{
		}

		public JSONObject(JSONTokener tokener) : this(tokener.text)
		{
		}

		/// <exception cref="JSONException">the text is not a JSON object</exception>
		public JSONObject(string source)
		{
			JToken token = parse(source);
			if (!(token is global::Newtonsoft.Json.Linq.JObject))
			{
				throw new JSONException("A JSONObject text must begin with '{'");
			}
			fill(this, (global::Newtonsoft.Json.Linq.JObject)token);
		}

		// An object of the map's entries (a null value is left out).
		public JSONObject(java.util.Map m)
		{
			if (m == null)
			{
				return;
			}
			java.util.Iterator it = m.entrySet().iterator();
			while (it.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
				if (entry.getValue() != null)
				{
					// The value is stored as given. JSON-java passes each value through wrap, so a
					// nested Map, Collection or array becomes a JSONObject or JSONArray there.
					map.put(java.lang.String.valueOf(entry.getKey()), entry.getValue());
				}
			}
		}

		public virtual java.util.Iterator keys()
		{
			return map.keySet().iterator();
		}

		/// <exception cref="JSONException">the object has no such key</exception>
		public virtual object get(string key)
		{
			object value = key == null ? null : map.get(key);
			if (value == null)
			{
				throw new JSONException("JSONObject[\"" + key + "\"] not found.");
			}
			return value;
		}

		// The value of the key, null when there is none.
		public virtual object opt(string key)
		{
			return key == null ? null : map.get(key);
		}

		public override string toString()
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder("{");
			java.util.Iterator it = keys();
			while (it.hasNext())
			{
				string key = (string)it.next();
				if (sb.Length > 1)
				{
					sb.Append(',');
				}
				sb.Append(quote(key)).Append(':').Append(valueToString(map.get(key)));
			}
			return sb.Append('}').ToString();
		}

		internal static string valueToString(object value)
		{
			if (value == null || value == NULL)
			{
				return "null";
			}
			if (value is string text)
			{
				return quote(text);
			}
			// A number is written with its Java toString, so a Double 1.0 gives "1.0". JSON-java
			// drops a fraction of zeros and gives "1".
			return java.lang.Object.instancehelper_toString(value);
		}

		internal static string quote(string text)
		{
			// Newtonsoft's escaping is not JSON-java's quote: JSON-java writes a / that follows <
			// as \/, and this does not.
			return global::Newtonsoft.Json.JsonConvert.ToString(text);
		}

		internal static JToken parse(string source)
		{
			try
			{
				using (global::Newtonsoft.Json.JsonTextReader reader = new global::Newtonsoft.Json.JsonTextReader(new global::System.IO.StringReader(source ?? "")))
				{
					reader.DateParseHandling = global::Newtonsoft.Json.DateParseHandling.None;
					reader.FloatParseHandling = global::Newtonsoft.Json.FloatParseHandling.Double;
					JToken token = JToken.ReadFrom(reader);
					while (reader.Read())
					{
						if (reader.TokenType != global::Newtonsoft.Json.JsonToken.Comment)
						{
							throw new JSONException("Unexpected text after the JSON value at " + reader.Path);
						}
					}
					return token;
				}
			}
			catch (global::Newtonsoft.Json.JsonException e)
			{
				throw new JSONException(e.Message, e);
			}
		}

		internal static void fill(JSONObject target, global::Newtonsoft.Json.Linq.JObject source)
		{
			foreach (global::Newtonsoft.Json.Linq.JProperty property in source.Properties())
			{
				target.map.put(property.Name, toValue(property.Value));
			}
		}

		internal static object toValue(JToken token)
		{
			switch (token.Type)
			{
				case global::Newtonsoft.Json.Linq.JTokenType.Object:
					JSONObject obj = new JSONObject();
					fill(obj, (global::Newtonsoft.Json.Linq.JObject)token);
					return obj;
				case global::Newtonsoft.Json.Linq.JTokenType.Array:
					JSONArray array = new JSONArray();
					foreach (JToken item in token.Children())
					{
						array.put(toValue(item));
					}
					return array;
				case global::Newtonsoft.Json.Linq.JTokenType.String:
					return (string)token;
				case global::Newtonsoft.Json.Linq.JTokenType.Boolean:
					return java.lang.Boolean.valueOf((bool)token);
				case global::Newtonsoft.Json.Linq.JTokenType.Integer:
					object integer = ((global::Newtonsoft.Json.Linq.JValue)token).Value;
					if (integer is global::System.Numerics.BigInteger big)
					{
						return new java.math.BigInteger(big.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
					}
					long number = global::System.Convert.ToInt64(integer, global::System.Globalization.CultureInfo.InvariantCulture);
					return number >= int.MinValue && number <= int.MaxValue ? (object)java.lang.Integer.valueOf((int)number) : java.lang.Long.valueOf(number);
				case global::Newtonsoft.Json.Linq.JTokenType.Float:
					return java.lang.Double.valueOf((double)token);
				case global::Newtonsoft.Json.Linq.JTokenType.Null:
				case global::Newtonsoft.Json.Linq.JTokenType.Undefined:
					return NULL;
				default:
					return token.ToString();
			}
		}

		private sealed class Null : java.lang.Object
		{
			public override bool equals(object o)
			{
				return o == null || o == this;
			}

			public override int hashCode()
			{
				return 0;
			}

			public override string toString()
			{
				return "null";
			}
		}
	}
}
