using net.obteren.env;

/*
 * ObriTroTestSuite
 */
namespace net.obteren
{
	/// <summary>The main ObriTro test suite.</summary>
	/// <remarks>The main ObriTro test suite.</remarks>
	public class TP2TestSuite
	{
		/// <summary>Sets up the tests.</summary>
		/// <remarks>Sets up the tests.</remarks>
		public static void setUp()
		{
			java.lang.System.setProperty("data.processor", "net.obteren.report.data.DataNodeVisitor");

		}
	}
}
