// Stand-in (stubs/) for the ChartDirector chart renderer: BoxWhiskerLayer, boxes and whiskers between values (the
// engine draws error bars with it), only the members the engine calls.
namespace ChartDirector
{
	public class BoxWhiskerLayer : Layer
	{
		internal double[] boxTop, boxBottom, maxData, minData, midData;
		internal int fillColor, whiskerColor;
		internal double dataGap = 0.2;

		internal BoxWhiskerLayer(XYChart chart, double[] boxTop, double[] boxBottom, double[] maxData, double[] minData,
			double[] midData, int fillColor, int whiskerColor) : base(chart)
		{
			this.boxTop = boxTop;
			this.boxBottom = boxBottom;
			this.maxData = maxData;
			this.minData = minData;
			this.midData = midData;
			this.fillColor = fillColor;
			this.whiskerColor = whiskerColor;
		}

		public void setDataGap(double gap)
		{
			dataGap = gap;
		}
	}
}
