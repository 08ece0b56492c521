/*
 * Declares a WordMLControl with a single private constructor that passes null to its base.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class scrgbClrControl : WordMLControl
		{
			private scrgbClrControl() : base(null)
			{
			}
		}
	}
}
