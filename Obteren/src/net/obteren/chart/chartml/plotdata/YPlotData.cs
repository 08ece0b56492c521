/*
 * Presents one column of a list of plot points as PlotData. For each point, get returns the entry
 * at finalIndexPlotPoints in the point's data list, and getXVal returns entry 0. A null point
 * yields null from both. Subclasses such as ErrPlotData reuse the point list but override get.
 */
using System;
using IKVM.Runtime;


namespace net.obteren.chart.chartml.plotdata
{
	
	public class YPlotData : java.lang.Object, PlotData
	{
		[IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/chart/chartml/ChartConvert$PlotPointData;>;")]
		internal protected java.util.List data;
		/// <summary>
		/// Position in each point's data list that get returns; it is never checked against that
		/// list's length.
		/// </summary>
		private int finalIndexPlotPoints;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Ljava/util/List<Lnet/obteren/chart/chartml/ChartConvert$PlotPointData;>;I)V")]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 164, 104, 103, 103 })]
		public YPlotData(java.util.List data, int finalIndexPlotPoints)
		{
			this.data = data;
			this.finalIndexPlotPoints = finalIndexPlotPoints;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(29)]
		public virtual int size()
		{
			// Counts null points as well, so size matches the index range that get accepts.
			return data.size();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 177, 114, 99, 98 })]
		public virtual System.Object get(int index)
		{
			net.obteren.chart.chartml.ChartConvert.PlotPointData d = (net.obteren.chart.chartml.ChartConvert.PlotPointData) data.get(index);
			if (d == null)
				return null;
			// With finalIndexPlotPoints 2 and a point whose data is [x, a, b], this returns b; a
			// point with fewer than three entries throws.
			return d.data.get(finalIndexPlotPoints);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 185, 114, 99, 98 })]
		public virtual System.Object getXVal(int index)
		{
			net.obteren.chart.chartml.ChartConvert.PlotPointData d = (net.obteren.chart.chartml.ChartConvert.PlotPointData) data.get(index);
			if (d == null)
				return null;
			// Entry 0 holds the x value and does not depend on finalIndexPlotPoints.
			return d.data.get(0);
		}
	}
}
