// Stand-in (stubs/) for the ChartDirector chart renderer: PlotArea, the rectangle of an XY chart that holds its
// layers, with its fill, edge and grid colours; only the members the engine calls.
namespace ChartDirector
{
	public class PlotArea : Box
	{
		internal int altFillColor = Chart.Transparent;
		internal int hGridColor = Chart.Transparent;
		internal int vGridColor = Chart.Transparent;

		internal PlotArea()
		{
		}

		public int getRightX()
		{
			return x + getWidth();
		}

		public int getBottomY()
		{
			return y + getHeight();
		}

		public void setGridColor(int hGridColor, int vGridColor, int minorHGridColor, int minorVGridColor)
		{
			this.hGridColor = hGridColor;
			this.vGridColor = vGridColor;
		}

		public void setGridWidth(int hGridWidth, int vGridWidth, int minorHGridWidth, int minorVGridWidth)
		{
		}

		/// <summary>The grid follows the first axes.</summary>
		public void setGridAxis(Axis xGridAxis, Axis yGridAxis)
		{
		}

		public new void setBackground(int color, int altColor, int edgeColor)
		{
			fillColor = color;
			altFillColor = altColor;
			this.edgeColor = edgeColor;
		}
	}
}
