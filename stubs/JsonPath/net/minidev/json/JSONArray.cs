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
