namespace net.obteren.document.atweb
{
	/// <summary>
	/// Adds no members; it ends a cell.
	/// </summary>
	public class ElementCellEndFields : ElementPsuedoEndFields
	{
	}
}
