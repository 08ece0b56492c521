/*
 * An element whose only added field is a ListBody named body.
 */
namespace net.obteren.document.atweb
{
	public class ElementAlternateContentFields : ElementFields
	{
		public ListBody body;
	}
}
