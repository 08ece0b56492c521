/*
 * Exposes a list of x values as PlotData by handing size and get straight to that list. An index
 * out of range raises the list's own exception, and null elements are returned as they are.
 */
using System;
using IKVM.Runtime;


namespace net.obteren.chart.chartml.plotdata
{
	
	public class XPlotData : java.lang.Object, PlotData
	{
		[IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/Object;>;")]
		private java.util.List xVals;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/Object;>;)V")]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 163, 104, 103 })]
		public XPlotData(java.util.List xVals)
		{
			// Kept by reference, not copied, so later changes to the caller's list show through
			// here.
			this.xVals = xVals;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(27)]
		public virtual int size()
		{
			return xVals.size();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(32)]
		public virtual System.Object get(int index)
		{
			return xVals.get(index);
		}
	}
}
