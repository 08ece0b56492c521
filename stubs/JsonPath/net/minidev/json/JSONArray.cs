// Replacement for json-smart: net.minidev.json.JSONArray, a JSON array as a java.util.ArrayList; its text is its JSON
// (json-smart's default style: every string quoted, '/' written as "\/").

namespace net.minidev.json
{
	[global::System.Serializable]
	public class JSONArray : java.util.ArrayList
	{
		public JSONArray()
		{
		}

		// The JSON text of any list.
		public static string toJSONString(java.util.List list)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			JSONValue.write(sb, list);
			return sb.ToString();
		}

		public virtual string toJSONString()
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			JSONValue.write(sb, this);
			return sb.ToString();
		}

		public override string toString()
		{
			return toJSONString();
		}
	}
}
