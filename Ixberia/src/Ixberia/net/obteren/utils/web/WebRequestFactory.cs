using System.Net;

namespace Ixberia.net.obteren.utils.web
{
	/// <summary>
	/// Factory for creating HTTP web requests using authentication credentials.
	/// </summary>
	public abstract class WebRequestFactory
	{
		/// <summary>
		/// The default request factory. Application developers may override this to use alternate authentication mechanisms.
		/// </summary>
		public static WebRequestFactory DefaultRequestFactory = new StandardAuthWebRequestFactory();


		/// <summary>
		/// Create a request for the given URI using authentication.
		/// </summary>
		/// <param name="uri"> The target URI for the request. </param>
		/// <param name="credentials">The target account's credentials.</param>
		/// <returns> An HttpWebRequest for the uri. </returns>
		public abstract HttpWebRequest CreateRequest(string uri, WrCredentials credentials);

		/// <summary>
		///  Create a request for the given URI using authentication.
		/// </summary>
		/// <param name="uri"> The target URI for the request. </param>
		/// <param name="credentials">The target account's credentials.</param>
		/// <returns> An HttpWebRequest for the uri. </returns>
		public abstract HttpWebRequest CreateRequest(System.Uri uri, WrCredentials credentials);

		/// <summary>
		/// Create a standard authentication credential that will be served to authenticating servers matching the given URIs,
		/// authentication schemes, etc.
		/// </summary>
		/// <param name="uri"> uri The based URI for this request </param>
		/// <param name="credentials">The target account's credentials.</param>
		/// <returns> A populated ICredentials instance </returns>
		public abstract ICredentials CreateRequestCredentials(System.Uri uri, WrCredentials credentials);


	}
}
