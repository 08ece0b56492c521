/*
 * Turns one chart-type element into a Graph that carries shared settings plus a properties object
 * for its chart type. The constructor picks that object by the element's local name. It then reads
 * vary-colors, the chart-wide data labels, one data label set per series, and per-series shape
 * properties. At most one type-specific getter returns non-null, and for names outside the handled
 * ones all five return null. The ChartStyle is passed on to pie and data label parsing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using net.obteren.document.xml;
using net.obteren.env;
using net.obteren.xmlreport;
using net.obteren.logging;
using net.obteren.utils;
using net.obteren.utils.zip;
using net.obteren.xmlreport.dataset;
using java.@lang;
using java.io;
using java.util;
using net.obteren;
using net.obteren.env.xml;
using org.xml.sax;
using ikvm.@internal;
using net.obteren.format.chartml;
using net.obteren.format.drawingml.shape;
using net.obteren.format.chartml.graph;
using Integer = java.lang.Integer;

namespace net.obteren.format.chartml.graph
{
	public class Graph : java.lang.Object
	{
		public new const int DEFAULT_ROUNDED_CORNER_RADIUS = 45;
		
		private string name;
		
		private bool varyColors;
		
		private BarGraphProps barProps;
		
		private LineGraphProps lineProps;
		
		private AreaGraphProps areaProps;
		
		private PieGraphProperties pieProps;
		
		private BubbleGraphProps bubbleProps;
		
		private DataLabelProps dataLabelProps;
		
		/// <summary>
		/// Holds one DataLabelProps per c:ser/c:dLbls element, in document order; list position is
		/// not tied to the series' c:idx.
		/// </summary>
		private List dataLabelOverrides;
		
		/// <summary>
		/// Maps a c:idx value to the ShapeProps parsed from that series' c:spPr.
		/// </summary>
		private HashMap seriesShapeOverrides;
		
		public virtual string getName()
		{
			return this.name;
		}
		
		public virtual AreaGraphProps getAreaProps()
		{
			return this.areaProps;
		}
		
		public virtual List getDataLabelOverrides()
		{
			return this.dataLabelOverrides;
		}
		
		public virtual DataLabelProps getDataLabelProps()
		{
			return this.dataLabelProps;
		}
		
		public virtual BarGraphProps getBarProps()
		{
			return this.barProps;
		}
		
		public virtual bool isVaryColorsOneSer()
		{
			return this.varyColors;
		}
		
		public virtual ShapeProps getSeriesShapeOverride(int seriesIndex)
		{
			// Returns null for a series index that had no c:spPr, since HashMap.get yields null
			// for a missing key.
			return (ShapeProps) this.seriesShapeOverrides.get(Integer.valueOf(seriesIndex));
		}
		
		public virtual LineGraphProps getLineProps()
		{
			return this.lineProps;
		}
		
		public virtual PieGraphProperties getPieProps()
		{
			return this.pieProps;
		}
		
		public virtual BubbleGraphProps getBubbleProps()
		{
			return this.bubbleProps;
		}
		
		public Graph(TinyElement ndChart, ChartStyle style)
		{
			this.varyColors = false;
			this.dataLabelOverrides = new java.util.ArrayList();
			this.seriesShapeOverrides = new HashMap();
			// The local name, without the c: prefix, drives the dispatch below, for example
			// "barChart".
			this.name = ndChart.getLocalName();
			if ("barChart".Equals(this.name))
			{
				this.barProps = new BarGraphProps(ndChart);
			}
			else if ("lineChart".Equals(this.name) || "scatterChart".Equals(this.name))
			{
				this.lineProps = new LineGraphProps(ndChart);
			}
			else if ("areaChart".Equals(this.name))
			{
				this.areaProps = new AreaGraphProps(ndChart);
			}
			else if ("pieChart".Equals(this.name) || "doughnutChart".Equals(this.name) || "pie3DChart".Equals(this.name))
			{
				this.pieProps = new PieGraphProperties(ndChart, style);
			}
			else if ("bubbleChart".Equals(this.name))
			{
				this.bubbleProps = new BubbleGraphProps(ndChart);
			}
			TinyElement varyColorsNode = (TinyElement)ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors");
			string text;
			if (varyColorsNode != null)
			{
				text = varyColorsNode.getAttribute("val");
				// Only these exact lowercase strings count. "0", "false" or any other text leaves
				// varyColors false, as does a missing element.
				this.varyColors = ("1".Equals(text) || "on".Equals(text) || "true".Equals(text));
			}
			TinyElement dataLabelsNode = (TinyElement)ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLbls");
			if (dataLabelsNode != null)
			{
				// These are the chart-wide c:dLbls directly under the chart element, kept apart
				// from the per-series ones gathered next.
				this.dataLabelProps = new DataLabelProps(dataLabelsNode, style);
			}
			TinyList seriesLabelList = ndChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dLbls");
			Iterator iterator;
			if (seriesLabelList != null)
			{
				iterator = seriesLabelList.iterator();
				while (iterator.hasNext())
				{
					TinyElement ndDlbl = (TinyElement) iterator.next();
					this.dataLabelOverrides.add(new DataLabelProps(ndDlbl, style));
				}
			}
			TinyList seriesList = ndChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
			// seriesList may be null, which addSeriesShapeOverrides treats as having no series.
			this.addSeriesShapeOverrides(seriesList);
		}
		
		private void addSeriesShapeOverrides(TinyList seriesList)
		{
			if (seriesList == null)
			{
				return;
			}
			Iterator iterator = seriesList.iterator();
			while (iterator.hasNext())
			{
				TinyElement series = (TinyElement) iterator.next();
				TinyElement shapeNode = (TinyElement)series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
				if (shapeNode == null)
				{
				}
				else
				{
					ShapeProps shapeProps = (ShapeProps) BaseXmlProperty.createFromXml(shapeNode.getXmlString(), ClassLiteral<ShapeProps>.Value);
					TinyElement idxNode = (TinyElement)series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
					// The key is c:idx. If two series share one, the later series' shape replaces
					// the earlier one, whereas PieGraphProperties keeps the first.
					Integer key = Integer.valueOf(Integer.parseInt(idxNode.getAttribute("val")));
					if (shapeProps != null)
					{
						this.seriesShapeOverrides.put(key, shapeProps);
					}
				}
			}
		}
	}
}
