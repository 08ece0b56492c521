namespace net.obteren.document.atweb
{
	/// <summary>
	/// End marker for a cell; links back to the cell it ends.
	/// </summary>
	public class ElementCellEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.table.ElementCell cell;
	}
}
