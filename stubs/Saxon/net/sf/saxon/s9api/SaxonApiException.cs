// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.SaxonApiException, a failure to build, compile or evaluate, with its XPath error code.

using System.Runtime.Serialization;

namespace net.sf.saxon.s9api
{
	[global::System.Serializable]
	public class SaxonApiException : java.lang.Exception
	{
		internal const string ERR = "http://www.w3.org/2005/xqt-errors";

		private readonly QName errorCode;

		public SaxonApiException(string message)
			: base(message)
		{
		}

		public SaxonApiException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		// An XPath error: code is its local name in the error namespace (FORG0001, XPST0003...).
		internal SaxonApiException(string code, string message, global::System.Exception cause)
			: base(message, cause)
		{
			errorCode = new QName("err", ERR, code);
		}

		protected SaxonApiException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// The error code, or null where the failure has none.
		public virtual QName getErrorCode()
		{
			return errorCode;
		}
	}
}
