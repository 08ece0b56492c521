// Stand-in (stubs/) for the ChartDirector chart renderer: TextBoxImpl, the concrete text box the engine casts a
// legend to; it adds nothing to TextBox.
namespace ChartDirector
{
	public class TextBoxImpl : TextBox
	{
		internal TextBoxImpl()
		{
		}
	}
}
