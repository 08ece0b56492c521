// Replacement for Apache HttpClient 4: org.apache.http.message.BasicNameValuePair, a name with its value.

namespace org.apache.http.message
{
	/// <summary>
	/// Holds a name, which must not be null, and a value, which may be null.
	/// </summary>
	public class BasicNameValuePair : java.lang.Object, org.apache.http.NameValuePair
	{
		private readonly string name;

		private readonly string value;

		public BasicNameValuePair(string name, string value)
		{
			if (name == null)
			{
				throw new java.lang.IllegalArgumentException("Name may not be null");
			}
			this.name = name;
			this.value = value;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual string getValue()
		{
			return value;
		}

		public override string toString()
		{
			return value == null ? name : name + "=" + value;
		}
	}
}
