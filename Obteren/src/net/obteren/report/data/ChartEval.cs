/*
 * Builds the data set for a ChartTag. get resolves a locale in two steps and fetches the chart
 * data from top with it. It then attaches ChartTitles made from the same inputs before returning
 * the set; eval casts the inherited _eval result to IChartDataSet.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.chart.chartml.parse;
using net.obteren.chart.datasource;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data
{
	[SourceFile("TagEval.java")]
	internal class ChartEval : TagEval
	{
		[LineNumberTable(new byte[] { 160, 83, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ChartEval(ChartTag chartTag, NodeStack nodeStack, Context context)
			: base(chartTag, nodeStack, context)
		{
		}

		[LineNumberTable(206)]
		[Throws(new string[] { "net.obteren.env.DataSourceException", "net.obteren.tags.TagException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual global::net.obteren.chart.datasource.IChartDataSet eval()
		{
			return (global::net.obteren.chart.datasource.IChartDataSet)_eval();
		}

		[LineNumberTable(new byte[] { 160, 101, 124, 108, 136, 116, 153 })]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override object get()
		{
			global::java.util.Locale specifiedLocaleForDataRetrieval = LocaleUtils.getSpecifiedLocaleForDataRetrieval(ctx.getReport(), ctx.getLocale());
			ChartTag chartTag = (ChartTag)tag;
			// The report-level data-retrieval locale goes to the chart tag, which returns the
			// locale used for this chart; the data and the titles both use that result.
			global::java.util.Locale locale = chartTag.getLocale(specifiedLocaleForDataRetrieval);
			global::net.obteren.chart.datasource.IChartDataSet data = top.getData(chartTag, nodes, locale);
			// Titles are set on the returned set, so this call throws if top.getData returns null.
			data.setTitles(new ChartTitles(top, nodes, chartTag, locale));
			return data;
		}
	}
}
