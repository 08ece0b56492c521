/*
 * End marker subclass of ElementPsuedoEndFields that declares no fields.
 */
namespace net.obteren.document.atweb
{
	public class ElementContentControlEndFields : ElementPsuedoEndFields
	{
	}
}
