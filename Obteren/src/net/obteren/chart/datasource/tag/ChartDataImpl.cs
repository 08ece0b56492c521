/*
 * Turns data-source selections into typed chart values and wraps the chart data set built from a
 * chart tag. convertSelect calls _convertSelect, which asks the node for the output of an OutTag
 * it builds, then converts numeric and date results according to the requested data type. If that
 * first read throws a DataSourceException, convertSelect retries once with the select prefixed by
 * a single quote. The constructor builds a ChartDataSetImpl, which getData returns, and
 * stringToNumber parses plain text into a Long or a Double.
 */
using System;
namespace net.obteren.chart.datasource.tag
{
	public class ChartDataImpl : java.lang.Object
	{
		/// <summary>
		/// Shared logger; ChartDataSetImpl.applyChartML also writes its warnings about failed XML
		/// loads here.
		/// </summary>
		public static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(net.obteren.chart.datasource.tag.ChartDataImpl));

		private net.obteren.xmlreport.ReportProperties properties;

		private net.obteren.chart.datasource.tag.ChartDataSetImpl chartData;

		public static object convertSelect(net.obteren.datasource.DataSourceNode node, string datasource, string select, net.obteren.datasource.DataSourceNode[] stack, string dataType, java.util.Locale locale)
		{
			// Only a DataSourceException triggers the retry; any other exception from the first
			// attempt propagates, and an exception from the second attempt always reaches the
			// caller.
			try
			{
				// try a simple read first
				return net.obteren.env.ObterenWrapper.unbox(net.obteren.chart.datasource.tag.ChartDataImpl._convertSelect(node, datasource, select, stack, dataType, locale));
			}
			catch (net.obteren.env.DataSourceException )
			{
			}

			// If that fails, try a string read
			return net.obteren.env.ObterenWrapper.unbox(net.obteren.chart.datasource.tag.ChartDataImpl._convertSelect(node, datasource, new System.Text.StringBuilder().Append("'").Append(select).ToString(), stack, dataType, locale));
		}

		private static object _convertSelect(net.obteren.datasource.DataSourceNode node, string datasource, string select, net.obteren.datasource.DataSourceNode[] stack, string dataType, java.util.Locale locale)
		{
			// An empty select returns the empty string without querying the node or looking at
			// dataType.
			if (select.Length == 0)
				return "";
			// Attributes for the OutTag: select is always set, while type and datasource are set
			// only when they are non-empty.
			java.util.HashMap hashmap = new java.util.HashMap();
			hashmap.put("select", select);
			if (dataType != null && dataType.Length > 0)
			{
				hashmap.put("type", dataType);
			}
			if (datasource.Length > 0)
			{
				hashmap.put("datasource", datasource);
			}
			// A null locale falls back to the report default, which is then used for both the
			// lookup and any parsing below.
			if (locale == null)
				locale = net.obteren.xmlreport.ObriTro.getDefaultLocale();
			try
			{
				object stringtaggable = net.obteren.env.ObterenWrapper.unbox(node.getOut(new net.obteren.tags.OutTag(hashmap, true, false), stack, locale, null));
				// A null result or an absent dataType returns the raw value without conversion.
				if (stringtaggable == null || dataType == null || dataType.Length == 0)
				{
					return stringtaggable;
				}
				// Numeric types keep a value that is already a Number; anything else is turned
				// into text and parsed by StringTagFormatter with the locale.
				if (dataType.Equals("NUMBER") || dataType.Equals("CURRENCY") || dataType.Equals("PERCENT"))
				{
					if (stringtaggable is java.lang.Number)
						return stringtaggable;
					return net.obteren.util.StringTagFormatter.dataToRaw(stringtaggable.ToString(), dataType, "", locale, false);
				}
				// All date-like results are normalised to IxriZa, so callers see one
				// date type whatever the data source returned.
				if (dataType.Equals("DATE") || dataType.Equals("TIME") || dataType.Equals("BOTH"))
				{
					if (stringtaggable is net.obteren.util.datetime.IxriZa)
						return stringtaggable;
					if (stringtaggable is java.util.Date)
					{
						return new net.obteren.util.datetime.IxriZa((java.util.Date) stringtaggable);
					}
					if (stringtaggable is java.util.Calendar)
					{
						return new net.obteren.util.datetime.IxriZa((java.util.Calendar) stringtaggable);
					}
					return net.obteren.util.StringTagFormatter.dataToRaw(stringtaggable.ToString(), dataType, "", locale, false);
				}
				// Any other dataType passes the value through unchanged.
				return stringtaggable;
			}
			catch (net.obteren.tags.TagException exception) {
				throw new net.obteren.env.DataSourceException(exception.getMessage(), exception, 21);
			}
			catch (Exception exception) {
				java.lang.Exception mapped = ikvm.runtime.Util.mapException(exception) as java.lang.Exception;
				if (mapped == null)
					throw;
				if (mapped is net.obteren.env.DataSourceException)
					throw (net.obteren.env.DataSourceException) mapped;
				throw new net.obteren.env.DataSourceException(mapped.getMessage(), mapped, 22);
			}
		}

		public ChartDataImpl(net.obteren.datasource.DataSourceNode node, net.obteren.tags.ChartTag tag, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties properties)
		{
			this.properties = properties;
			try {
				// A TagException while building the data set becomes a DataSourceException with
				// code 22; other exceptions propagate.
				chartData = new net.obteren.chart.datasource.tag.ChartDataSetImpl(node, tag, nodeStack, locale);
			} catch (net.obteren.tags.TagException exception) {
				throw new net.obteren.env.DataSourceException(exception.getMessage(), exception, 22);
			}
		}

		public virtual net.obteren.chart.datasource.IChartDataSet getData()
		{
			return chartData;
		}

		/// <summary>
		/// Null or empty text yields Long 0. Text without a dot goes to Long.decode, so "42" gives
		/// Long 42 and "0x10" gives Long 16. Text with a dot goes to Double.valueOf, so "1.5" gives
		/// Double 1.5.
		/// </summary>
		internal static java.lang.Number stringToNumber(string text)
		{
			try {
				if (text == null || text.Length == 0)
					return java.lang.Long.valueOf(0L);
				if (text.IndexOf('.') == -1)
					return java.lang.Long.decode(text);
				java.lang.Double double1 = java.lang.Double.valueOf(text);
				return double1;
			} catch (Exception exception) {
				// Java parse failures are rethrown as an IllegalArgumentException that quotes the
				// text; non-Java exceptions are rethrown unchanged.
				java.lang.Exception castedException = ikvm.runtime.Util.mapException(exception) as java.lang.Exception;
				if (castedException == null)
					throw;
				String string1 = new System.Text.StringBuilder().Append("Could not convert ").Append(text).Append(" to a number").ToString();
				throw new java.lang.IllegalArgumentException(string1, castedException);
			}
		}

		static ChartDataImpl()
		{
			/* empty */
		}
	}
}
