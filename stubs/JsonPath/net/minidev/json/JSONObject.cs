// Replacement for json-smart: net.minidev.json.JSONObject, a JSON object as a java.util.HashMap; its text is its JSON
// (json-smart's default style).

namespace net.minidev.json
{
	[global::System.Serializable]
	public class JSONObject : java.util.HashMap
	{
		// The JSON text of any map: its entries as members, values written as JSONArray writes them.
		public static string toJSONString(java.util.Map map)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			JSONValue.write(sb, map);
			return sb.ToString();
		}

		public virtual string toJSONString()
		{
			return toJSONString(this);
		}

		public override string toString()
		{
			return toJSONString();
		}
	}
}
