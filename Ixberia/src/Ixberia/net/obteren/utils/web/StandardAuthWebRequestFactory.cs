using System;
using System.Net;
using System.Text;

namespace Ixberia.net.obteren.utils.web
{
	/// <summary>
	/// Provider of HTTP web requests with associated authentication.
	/// </summary>
	internal class StandardAuthWebRequestFactory : WebRequestFactory
	{
		/// <summary>
		/// Basic implementation of the creation. Override for custom behavior.
		/// </summary>
		/// <param name="uri"> The target URI for the request. </param>
		/// <param name="credentials">The target account's credentials.</param>
		/// <returns> Populated request with credentials </returns>
		public override HttpWebRequest CreateRequest(string uri, WrCredentials credentials)
		{
			// new Uri throws UriFormatException for relative or malformed strings.
			return this.CreateRequest(new Uri(uri), credentials);
		}


		/// <summary>
		/// Basic implementation of the HttpWebRequest creation. Override for custom behavior.
		/// </summary>
		/// <param name="uri"> The target URI for the request. </param>
		/// <param name="credentials">The target account's credentials.</param>
		/// <returns> A populated request with authentication </returns>
		public override HttpWebRequest CreateRequest(Uri uri, WrCredentials credentials)
		{
			// The cast holds only for http and https URIs. Credentials answer a server challenge,
			// while the Basic header below goes out with the first request.
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

			// set authentication based on URI
			request.Credentials = this.CreateRequestCredentials(uri, credentials);

			// try headers for http basic
			AddBasicAuthHttpHeader(request, credentials);

			return request;
		}


		/// <summary>
		/// Basic implementation of the creation. Override for custom behavior.
		/// </summary>
		/// <param name="uri"> uri The based URI for this request </param>
		/// <param name="credentials">The target account's credentials.</param>
		/// <returns> A populated ICredentials instance </returns>
		public override ICredentials CreateRequestCredentials(Uri uri, WrCredentials credentials)
		{
			CredentialCache creds = new CredentialCache();

			NetworkCredential credential = credentials.ConvertToNetworkCredentials();

			string[] authTypes = new string[] { "Basic", "Digest", "ntlm" };
			foreach (string authType in authTypes)
			{
				// One NetworkCredential is offered for Basic, Digest and NTLM challenges alike.
				creds.Add(uri, authType, credential);
				creds.Add(RequestUtils.CreateHostOnlyUri(uri), authType, credential);
			}

			return creds;
		}


		/// <summary>
		/// Decorate a request with HTTP 'Authorization' headers using basic authentication.
		/// </summary>
		/// <param name="request"> the request to add the header to </param>
		/// <param name="credentials">The target account's credentials.</param>
		private static void AddBasicAuthHttpHeader(HttpWebRequest request, WrCredentials credentials)
		{
			// Encoding.ASCII turns each non-ASCII character into '?'. Example: "bob" and "pw" give
			// "bob:pw", encoded as "Ym9iOnB3".
			string concat = string.Format("{0}:{1}", credentials.FullName, credentials.Password);
			string base64 = Convert.ToBase64String(Encoding.ASCII.GetBytes(concat));
			// Sent unconditionally, even when the server would pick Digest or NTLM.
			request.Headers.Add("Authorization", "Basic " + base64);
		}

	}
}
