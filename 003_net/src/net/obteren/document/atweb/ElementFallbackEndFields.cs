namespace net.obteren.document.atweb
{
	/// <summary>
	/// Adds no members; it ends a fallback region.
	/// </summary>
	public class ElementFallbackEndFields : ElementPsuedoEndFields
	{
	}
}
