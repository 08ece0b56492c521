// Replacement for JSON-java: org.json.JSONTokener, the JSON text of a reader (read to its end) for JSONObject.

namespace org.json
{
	public class JSONTokener : java.lang.Object
	{
		internal readonly string text;

		public JSONTokener(java.io.Reader reader)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			try
			{
				int c;
				while ((c = reader.read()) != -1)
				{
					sb.Append((char)c);
				}
			}
			catch (java.io.IOException e)
			{
				throw new JSONException(e.getMessage(), e);
			}
			text = sb.ToString();
		}
	}
}
