namespace net.obteren.document.atweb
{
	/// <summary>
	/// End marker for a fallback region; links back to the fallback region it ends.
	/// </summary>
	public class ElementFallbackEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.word.ElementFallback fallback;
	}
}
