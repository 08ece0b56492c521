/*
 * Holds a ListBody body plus raw XML text as a string.
 */
namespace net.obteren.document.atweb
{
	public class ElementFallbackFields : ElementFields
	{
		public ListBody body;
		public string xml;
	}
}
