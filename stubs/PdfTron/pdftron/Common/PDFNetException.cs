// Stand-in for PDFTron PDFNet (pdftron.Common.PDFNetException): a failure of the SDK.

namespace pdftron.Common
{
	public class PDFNetException : System.Exception
	{
		public PDFNetException(string message)
			: base(message)
		{
		}

		public PDFNetException(string message, System.Exception cause)
			: base(message, cause)
		{
		}
	}
}
