// Replacement for Apache HttpClient 4: org.apache.http.client.methods.HttpPost, a POST request with its body.

namespace org.apache.http.client.methods
{
	public class HttpPost : HttpRequestBase
	{
		private org.apache.http.HttpEntity entity;

		/// <summary>
		/// Unlike Apache's HttpPost, this stub has no constructor without a URI or with a string
		/// URI.
		/// </summary>
		public HttpPost(java.net.URI uri)
			: base(uri)
		{
		}

		public override string getMethod()
		{
			return "POST";
		}

		public virtual void setEntity(org.apache.http.HttpEntity entity)
		{
			this.entity = entity;
		}

		internal override org.apache.http.HttpEntity getRequestEntity()
		{
			return entity;
		}

		internal static java.net.URI toUri(string uri)
		{
			try
			{
				return new java.net.URI(uri);
			}
			catch (java.net.URISyntaxException e)
			{
				throw new java.lang.IllegalArgumentException(e.getMessage(), e);
			}
		}
	}
}
