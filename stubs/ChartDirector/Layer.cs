// Stand-in (stubs/) for the ChartDirector chart renderer: Layer, a set of data sets drawn one way (bars, lines,
// areas, boxes) in an XY chart; only the members the engine calls.
using System;
using System.Collections.Generic;

namespace ChartDirector
{
	public class Layer
	{
		internal readonly XYChart chart;
		internal readonly List<DataSet> dataSets = new List<DataSet>();
		internal int combineMethod = Chart.Overlay;
		internal double[] xData;
		internal int borderColor = -1;
		internal int borderWidth = 1;
		internal int legendMode;
		internal bool useYAxis2;
		internal int lineWidth = 1;
		internal double baseLine;
		internal TextBox dataLabelStyle;
		internal string dataLabelFormat;
		internal TextBox aggregateLabelStyle;
		internal string aggregateLabelFormat;
		internal readonly List<KeyValuePair<int[], TextBox>> customLabels = new List<KeyValuePair<int[], TextBox>>();

		internal Layer(XYChart chart)
		{
			this.chart = chart;
		}

		public DataSet addDataSet(double[] data)
		{
			DataSet ds = new DataSet(data, -1, null);
			dataSets.Add(ds);
			return ds;
		}

		public DataSet getDataSet(int i)
		{
			return i >= 0 && i < dataSets.Count ? dataSets[i] : null;
		}

		public int getDataSetCount()
		{
			return dataSets.Count;
		}

		public void setXData(double[] data)
		{
			xData = data;
		}

		public void setXData(DateTime[] data)
		{
			xData = new double[data.Length];
			for (int i = 0; i < data.Length; i++)
				xData[i] = Chart.CTime(data[i]);
		}

		public void setBorderColor(int color)
		{
			borderColor = color;
		}

		public void setBorderColor(int color, int effect)
		{
			borderColor = color;
			if (effect < 0)
				borderWidth = -effect - 1;
		}

		public void setLegend(int mode)
		{
			legendMode = mode;
		}

		public void setUseYAxis2()
		{
			useYAxis2 = true;
		}

		public void setLineWidth(int width)
		{
			lineWidth = width;
		}

		public void setBaseLine(double value)
		{
			baseLine = value;
		}

		public TextBox setDataLabelStyle(string font, double fontSize)
		{
			dataLabelStyle = new TextBox();
			dataLabelStyle.setFontStyle(font);
			dataLabelStyle.setFontSize(fontSize);
			return dataLabelStyle;
		}

		public void setDataLabelFormat(string format)
		{
			dataLabelFormat = format;
		}

		public TextBox setAggregateLabelStyle(string font, double fontSize)
		{
			aggregateLabelStyle = new TextBox();
			aggregateLabelStyle.setFontStyle(font);
			aggregateLabelStyle.setFontSize(fontSize);
			return aggregateLabelStyle;
		}

		public void setAggregateLabelFormat(string format)
		{
			aggregateLabelFormat = format;
		}

		/// <summary>A label for one point; its text is the format with {value} filled in.</summary>
		public TextBox addCustomDataLabel(int dataSet, int dataItem, string format, string font)
		{
			DataSet ds = getDataSet(dataSet);
			string text = format ?? "";
			if (ds != null)
				text = text.Replace("{value}", BaseChart.formatNumber(ds.getValue(dataItem)));
			TextBox tb = new TextBox(text);
			tb.setFontStyle(font);
			customLabels.Add(new KeyValuePair<int[], TextBox>(new[] { dataSet, dataItem }, tb));
			return tb;
		}

		/// <summary>Places this layer's points beside those of the other's data set (the stand-in draws them at the
		/// same x positions).</summary>
		public void alignLayer(Layer layer, int dataSet)
		{
		}

		public void moveBack()
		{
			chart.layers.Remove(this);
			chart.layers.Insert(0, this);
		}

		public int getXCoor(double value)
		{
			return chart.getXCoor(value);
		}

		public int getYCoor(double value)
		{
			return chart.valueCoor(value, useYAxis2 ? chart.yAxis2() : chart.yAxis());
		}

		/// <summary>The x value of point i: its x data, else its index.</summary>
		internal double xOf(int i)
		{
			return xData != null && i < xData.Length ? xData[i] : i;
		}

		internal int pointCount()
		{
			int n = 0;
			foreach (DataSet ds in dataSets)
				n = Math.Max(n, ds.data.Length);
			return n;
		}

		internal Axis yAxisOf(DataSet ds)
		{
			return useYAxis2 || ds.useYAxis2 ? chart.yAxis2() : chart.yAxis();
		}
	}
}
