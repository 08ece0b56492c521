/*
 * Treats the same list of plot points as YPlotData but returns each point's high range value
 * instead of a column from its data list. A null point gives null, and a missing high value gives
 * 0.0.
 */
using System;
using IKVM.Runtime;


namespace net.obteren.chart.chartml.plotdata
{
	
	public class ErrPlotData:YPlotData
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Ljava/util/List<Lnet/obteren/chart/chartml/ChartConvert$PlotPointData;>;I)V")]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 163, 106 })]
		public ErrPlotData(java.util.List data, int finalIndexPlotPoints) : base(data, finalIndexPlotPoints)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 170, 114, 99, 98 })]
		public override System.Object get(int index)
		{
			net.obteren.chart.chartml.ChartConvert.PlotPointData d = (net.obteren.chart.chartml.ChartConvert.PlotPointData) data.get(index);
			if (d == null)
				return null;
			// A point with no rangeHigh yields Double 0.0 rather than null, so it plots as zero
			// instead of a gap.
			return java.lang.Double.valueOf(d.rangeHigh == null?0:d.rangeHigh.doubleValue());
		}
	}
}
