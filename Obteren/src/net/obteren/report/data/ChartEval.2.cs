using System;
namespace net.obteren.report.data
{
	
	using DataSourceException = net.obteren.env.DataSourceException;
	using IChartDataSet = net.obteren.chart.datasource.IChartDataSet;
	using BaseTag = net.obteren.tags.BaseTag;
	using ChartTag = net.obteren.tags.ChartTag;
	using TagException = net.obteren.tags.TagException;
	using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
	using Locale = java.util.Locale;
    using dotnetUtilities;
    using System.Runtime.CompilerServices;
    using net.obteren.chart.chartml.parse;
    /// <summary>
    /// Evaluator for a chart tag: fetches the chart's data set and attaches the chart titles to it.
    /// </summary>
    [Source("TagEval.java")]
    internal class ChartEval : TagEval
	{
		
		/// <summary>
		/// Only passes the tag, node stack and context to the base evaluator.
		/// </summary>
		[LineNumberTable(new byte[]{160, 144, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ChartEval(ChartTag tag, NodeStack nodes, Context ctx):base(tag, nodes, ctx)
		{
		}
		
		/// <summary> Evaluates the object the tag represents.  Expensive (may connect to a db, run 
		/// a complex equation, etc.  Extends the base class method to force return of this type.
		/// 
		/// </summary>
		/// <returns> the object the tag represents.
		/// </returns>
		/// <exception cref="net.obteren.tags.TagException">if problem with tag.</exception>
		/// <exception cref="net.obteren.env.DataSourceException">if problem with data source.</exception>
		[LineNumberTable(new byte[]{161, 3})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual IChartDataSet eval()
		{
			// The cast fails with an InvalidCastException if get returns something other than an
			// IChartDataSet.
			return (IChartDataSet) base._eval();
		}
		
		/// <summary> Evaluates the object the tag represents.  Expensive (may connect to a db, run 
		/// a complex equation, etc.  Current implementation runs the db query. 
		/// 
		/// </summary>
		/// <returns> the object the tag represents.
		/// </returns>
		/// <exception cref="net.obteren.tags.TagException">if problem with tag.
		/// </exception>
		/// <exception cref="net.obteren.env.DataSourceException">if problem with data source.
		/// </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override System.Object get()
		{
			Locale locale = net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			ChartTag tag = (ChartTag) this.tag;
			// The chart tag may override the report's data-retrieval locale.
			locale = tag.getLocale(locale);
			// The same locale is used for both the data and the titles, so labels and values are
			// formatted alike.
			IChartDataSet cds = top.getData(tag, nodes, locale);
			// Titles are set after the data is fetched, so cds must not be null here or this call
			// throws.
			cds.setTitles(new ChartTitles(top, nodes, tag, locale)); // store the chart titles
			return cds;
		}
	}
}
