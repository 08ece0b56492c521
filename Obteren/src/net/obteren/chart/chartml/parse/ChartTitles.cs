/*
 * Holds four chart titles in a fixed array: slot 0 is the chart title and slots 1 to 3 are the X,
 * Y and Z axis titles. One constructor resolves the three axis titles by evaluating the tag's axis
 * label attributes as selects against the chart's data source. Another copies titles from a
 * caller's array. The getters read the slots directly.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.chart.chartml.parse
{
	
	public class ChartTitles : java.lang.Object
	{
		private const int TITLES_COUNT = 4;
		private const int CHART_TITLE_INDEX = 0;
		private const int X_AXIS_TITLE_INDEX = 1;
		private const int Y_AXIS_TITLE_INDEX = 2;
		private const int Z_AXIS_TITLE_INDEX = 3;
		
		/// <summary>
		/// Always four slots long, whichever constructor runs, so every getter index is in range;
		/// unset slots stay null.
		/// </summary>
		[IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
		private System.String[] titles;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 33, 115 })]
		private System.String retrieveTitleFromSelect(net.obteren.datasource.DataSourceNode contextNode, net.obteren.datasource.DataSourceNode[] nodeStack, net.obteren.tags.ChartTag chartTag, System.String @select, java.util.Locale locale)
		{
			// Evaluates the select expression with the chart tag's data source and the current
			// node context.
			System.Object v = net.obteren.chart.datasource.tag.ChartDataImpl.convertSelect(contextNode, chartTag.getDatasource(), @select, nodeStack, null, locale);
			// A null result stays null rather than becoming the text "null"; any other value is
			// turned into a string.
			return v == null?null:java.lang.Object.instancehelper_toString(v);
		}
	
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 183, 232, 59, 236, 71 })]
		public ChartTitles()
		{
			this.titles = new System.String[4];
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 5, 232, 45, 236, 84, 104, 63, 5, 170 })]
		public ChartTitles(net.obteren.datasource.DataSourceNode node, net.obteren.datasource.DataSourceNode[] nodeStack, net.obteren.tags.ChartTag chartTag, java.util.Locale locale)
		{
			this.titles = new System.String[4];
			int axis = 0;
			// Axis 0 to 2 maps to slot 1 to 3, so slot 0 (the chart title) is never set by this
			// constructor and getChartTitle returns null. The attribute name comes from the
			// "label-axis{0}" pattern filled with the axis number.
			for (int ind = 1; axis < 3; (axis)++, (ind)++)
			{
				this.titles[ind] = retrieveTitleFromSelect(node, nodeStack, chartTag, chartTag.getAttribute(net.obteren.tags.BaseTag.indexProperty("label-axis{0}", axis)), locale);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 16, 232, 34, 236, 95, 126 })]
		public ChartTitles(System.String[] titles)
		{
			this.titles = new System.String[4];
			// Copies at most four entries. A two-element input fills slots 0 and 1 and leaves 2
			// and 3 null; a six-element input drops its last two.
			java.lang.System.arraycopy(titles, 0, this.titles, 0, System.Math.Min(this.titles.Length, titles.Length));
		}
		
		[IKVM.Attributes.LineNumberTable(93)]
		public virtual System.String getChartTitle()
		{
			return titles[0];
		}
		
		[IKVM.Attributes.LineNumberTable(102)]
		public virtual System.String getXAxisTitle()
		{
			return titles[1];
		}
		
		[IKVM.Attributes.LineNumberTable(111)]
		public virtual System.String getYAxisTitle()
		{
			return titles[2];
		}
		
		[IKVM.Attributes.LineNumberTable(120)]
		public virtual System.String getZAxisTitle()
		{
			return titles[3];
		}
	}
}
