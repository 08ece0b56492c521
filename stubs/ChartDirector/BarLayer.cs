// Stand-in (stubs/) for the ChartDirector chart renderer: BarLayer, a layer drawn as bars, only the members the
// engine calls.
namespace ChartDirector
{
	public class BarLayer : Layer
	{
		internal double barGap = 0.2;
		internal int minLabelSize;
		// One colour a bar (addBarLayer3), or null.
		internal int[] barColors;

		internal BarLayer(XYChart chart, int combineMethod) : base(chart)
		{
			this.combineMethod = combineMethod;
		}

		public void setBarGap(double gap)
		{
			barGap = gap;
		}

		/// <summary>Overlapping bars are drawn side by side.</summary>
		public void setOverlapRatio(double ratio, bool firstOnTop)
		{
		}

		public void setMinLabelSize(int size)
		{
			minLabelSize = size;
		}
	}
}
