// Stand-in for PDFTron PDFNet for Java (com.pdftron.common.PDFNetException): a failure of the SDK.

namespace com.pdftron.common
{
	public class PDFNetException : java.lang.Exception
	{
		public PDFNetException(string message)
			: base(message)
		{
		}
	}
}
