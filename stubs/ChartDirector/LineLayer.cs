// Stand-in (stubs/) for the ChartDirector chart renderer: LineLayer, a layer drawn as lines through its points
// (splines and scatter layers too), only the members the engine calls.
namespace ChartDirector
{
	public class LineLayer : Layer
	{
		internal int gapColor = Chart.Transparent;
		internal double[] symbolScale;

		internal LineLayer(XYChart chart) : base(chart)
		{
		}

		public void setDataCombineMethod(int method)
		{
			combineMethod = method;
		}

		/// <summary>Missing points are skipped; the gap line is not drawn.</summary>
		public void setGapColor(int color)
		{
			gapColor = color;
		}

		public void setSymbolScale(double[] scale)
		{
			symbolScale = scale;
		}
	}
}
