/*
 * ElementChartBaseFields subclass that declares no fields; all of its chart data comes from the
 * base.
 */
namespace net.obteren.document.atweb
{
	public class ElementChartNativeFields : ElementChartBaseFields
	{
	}
}
