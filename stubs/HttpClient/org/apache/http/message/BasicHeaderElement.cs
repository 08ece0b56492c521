// Replacement for Apache HttpClient 4: org.apache.http.message.BasicHeaderElement, one element of a header value with
// its parameters.

namespace org.apache.http.message
{
	public class BasicHeaderElement : java.lang.Object, org.apache.http.HeaderElement
	{
		private readonly string name;

		private readonly string value;

		private readonly org.apache.http.NameValuePair[] parameters;

		public BasicHeaderElement(string name, string value, org.apache.http.NameValuePair[] parameters)
		{
			this.name = name;
			this.value = value;
			this.parameters = parameters ?? new org.apache.http.NameValuePair[0];
		}

		public virtual string getName()
		{
			return name;
		}

		// The first parameter of that name, in any case; null when there is none.
		public virtual org.apache.http.NameValuePair getParameterByName(string name)
		{
			foreach (org.apache.http.NameValuePair parameter in parameters)
			{
				if (string.Equals(parameter.getName(), name, global::System.StringComparison.OrdinalIgnoreCase))
				{
					return parameter;
				}
			}
			return null;
		}
	}
}
