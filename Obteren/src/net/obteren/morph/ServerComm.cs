namespace net.obteren.morph
{
	/// <summary>
	/// STAND-IN for the licence server connection (the licence, phone-home and usage server
	/// cannot be had here). It contacts no server: every authorize or usage request is answered
	/// with a refusal, so a licence the server has to authorize is never authorized.
	/// </summary>
	public class ServerComm
	{
		/// <summary>The answer the stand-in gives to every request.</summary>
		private const string REFUSAL = "<AuthorizeResponse><Success>false</Success><Message>The license server refused the request.</Message></AuthorizeResponse>";

		/// <summary>Starts a request to the licence server at the address (the request is not sent).</summary>
		public static AsyncState BeginLicenseQuery(string uri, string request)
		{
			return new AsyncState(uri, request);
		}

		/// <summary>The server's answer: always a refusal.</summary>
		public static string WaitForLicenseQuery(AsyncState state)
		{
			return REFUSAL;
		}

		/// <summary>A request under way.</summary>
		public class AsyncState
		{
			internal readonly string uri;
			internal readonly string request;

			internal AsyncState(string uri, string request)
			{
				this.uri = uri;
				this.request = request;
			}
		}
	}
}
