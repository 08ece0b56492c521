/*
 * End marker subclass of ElementPsuedoEndFields that declares no fields of its own.
 */
namespace net.obteren.document.atweb
{
	public class ElementAlternateContentEndFields : ElementPsuedoEndFields
	{
	}
}
