using net.obteren.document.element;

namespace net.obteren.document.element.table
{
	/// <summary>
	/// Measures text for the sizing of table columns: the widths a text takes in the run
	/// properties given.
	/// </summary>
	public interface ITextMetricsHandler
	{
		/// <summary>
		/// The widths (in twips) of text in the run properties runProps: [0] the narrowest the
		/// text can be (its longest word), [1] its width on one line.
		/// </summary>
		int[] calculateWidth(ElementChar runProps, string text);
	}
}
