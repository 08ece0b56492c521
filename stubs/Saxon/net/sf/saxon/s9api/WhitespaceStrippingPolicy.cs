// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.WhitespaceStrippingPolicy, which whitespace-only text nodes a document builder drops.

namespace net.sf.saxon.s9api
{
	public sealed class WhitespaceStrippingPolicy : java.lang.Object
	{
		// Every whitespace-only text node is dropped.
		public static readonly WhitespaceStrippingPolicy ALL = new WhitespaceStrippingPolicy();

		private WhitespaceStrippingPolicy()
		{
		}
	}
}
