/*
 * Declares a WordMLControl whose constructors pass null to the base constructor and do nothing
 * else.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class separatorControl : WordMLControl
		{
			internal separatorControl(SyntheticAccess unused) : this()
			{
			}

			private separatorControl() : base(null)
			{
			}
		}
	}
}
