namespace net.obteren.document.element
{
	/// <summary>
	/// Marks an element that is a copy of another made for the output (as a paragraph copied
	/// after a break), so importing treats it as content to move.
	/// </summary>
	public interface IElementCopy
	{
	}
}
