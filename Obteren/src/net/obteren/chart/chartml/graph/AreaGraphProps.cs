/*
 * Reads an area chart's grouping mode when constructed, and uses "standard" when the chart has no
 * c:grouping element.
 */
using net.obteren.env.xml;
using net.obteren.chart.chartml.graph;
namespace net.obteren.chart.chartml.graph
{
	public class AreaGraphProps
	{
		private string mode;

		public virtual string getGroupingMode()
		{
			return mode;
		}

		public AreaGraphProps(TinyElement ndAreaChart)
		{
			TinyElement tinyElement = (TinyElement)ndAreaChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping");
			if (tinyElement == null)
			{
				mode = "standard";
			}
			else
			{
				// The attribute text is kept as given, without checking it against known grouping
				// values.
				mode = tinyElement.getAttribute("val");
			}
		}
	}
}
