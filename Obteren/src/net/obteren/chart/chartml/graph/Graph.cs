/*
 * Describes one chart-type group of a chart, such as a bar, line or pie group, built from its
 * element. The local name chooses which of the five type-specific property objects is built. The
 * others stay null, and none is built for names not listed. It also reads varyColors, the
 * group-level data labels and each series' own data labels. Each series' c:spPr is parsed into
 * shape properties keyed by c:idx, which getters return to callers.
 */
using net.obteren.format.drawingml.shape;
using net.obteren.chart.chartml.graph;
using net.obteren.chart.chartml;
using net.obteren.document.xml;
using net.obteren.format.drawingml.text;
using net.obteren.env.xml;
using System.Collections.Generic;
using java.util;
using System;

namespace net.obteren.chart.chartml.graph
{
	public class Graph
	{
		public const int DEFAULT_ROUNDED_CORNER_RADIUS = 45;

		private string name;

		private bool varyColors;

		private BarGraphProps barProps;

		private LineGraphProps lineProps;

		private AreaGraphProps areaProps;

		private PieGraphProperties pieProps;

		private BubbleGraphProps bubbleProps;

		private DataLabelProps dataLabelProps;

		/// <summary>
		/// Holds one entry per series-level c:dLbls, in document order. It is not keyed by series
		/// index.
		/// </summary>
		private List dataLabelOverrides;

		/// <summary>
		/// Maps the c:idx of a series to the ShapeProps parsed from its c:spPr.
		/// </summary>
		private HashMap seriesShapeOverrides;

		public Graph(TinyElement ndChart, ChartStyle style, TextProperties globalTxPr)
		{
			varyColors = false;
			dataLabelOverrides = new ArrayList();
			seriesShapeOverrides = new HashMap();
			// Uses the local name, without prefix, so the comparisons below do not depend on the
			// prefix the file chose.
			name = ndChart.getLocalName();
			if ("barChart".Equals(name))
			{
				barProps = new BarGraphProps(ndChart);
			}
			else if ("lineChart".Equals(name) || "scatterChart".Equals(name))
			{
				// Scatter charts share the line properties, including their markers and line
				// style.
				lineProps = new LineGraphProps(ndChart);
			}
			else if ("areaChart".Equals(name))
			{
				areaProps = new AreaGraphProps(ndChart);
			}
			else if ("pieChart".Equals(name) || "doughnutChart".Equals(name) || "pie3DChart".Equals(name))
			{
				pieProps = new PieGraphProperties(ndChart, style, globalTxPr);
			}
			else if ("bubbleChart".Equals(name))
			{
				bubbleProps = new BubbleGraphProps(ndChart);
			}
			TinyElement varyColorsElement = (TinyElement)ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors");
			if (varyColorsElement != null)
			{
				string attribute = varyColorsElement.getAttribute("val");
				// Only "1", "on" and "true" turn this on. It stays false when the element is
				// missing or holds any other value.
				varyColors = ("1".Equals(attribute) || "on".Equals(attribute) || "true".Equals(attribute));
			}
			TinyElement dLbls = (TinyElement)ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLbls");
			if (dLbls != null)
			{
				// Stays null when the group has no c:dLbls of its own.
				dataLabelProps = new DataLabelProps(dLbls, style, globalTxPr);
			}
			// This path reaches only c:dLbls that are direct children of a series, never the
			// group-level one read above.
			TinyList tinyList = ndChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dLbls");
			if (tinyList != null)
			{
				Iterator iterator = tinyList.iterator();
				while (iterator.hasNext())
				{
					TinyElement tinyNode = (TinyElement)iterator.next();
					DataLabelProps item = new DataLabelProps(tinyNode, style, globalTxPr);
					dataLabelOverrides.add(item);
				}
			}
			TinyList elements = ndChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
			// Must run after seriesShapeOverrides is created at the top of the constructor, since
			// it fills that map.
			addSeriesShapeOverrides(elements);
		}

		private void addSeriesShapeOverrides(TinyList elements)
		{
			if (elements == null)
			{
				return;
			}
			Iterator iterator = elements.iterator();
			while (iterator.hasNext())
			{
				TinyElement ser = (TinyElement)iterator.next();
				TinyElement spPr = ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr") as TinyElement;
				if (spPr == null)
				{
					continue;
				}
				ShapeProps shapeProps = (ShapeProps)BaseXmlProperty.createFromXml(spPr.getXmlString(), typeof(ShapeProps));
				TinyElement tinyNode = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
				// A series with a c:spPr must also have a c:idx, whose value is used as the key.
				int seriesIndex = Convert.ToInt32(tinyNode.getAttribute("val"));
				if (shapeProps != null)
				{
					// If two series share a c:idx, the later one replaces the earlier.
					seriesShapeOverrides.put(seriesIndex, shapeProps);
				}
			}
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual LineGraphProps getLineProps()
		{
			return lineProps;
		}

		public virtual AreaGraphProps getAreaProps()
		{
			return areaProps;
		}

		public virtual List getDataLabelOverrides()
		{
			return dataLabelOverrides;
		}

		public virtual DataLabelProps getDataLabelProps()
		{
			return dataLabelProps;
		}

		public virtual BarGraphProps getBarProps()
		{
			return barProps;
		}

		public virtual bool isVaryColorsOneSer()
		{
			return varyColors;
		}

		public virtual ShapeProps getSeriesShapeOverride(int seriesIndex)
		{
			// Returns null for an index with no c:spPr override.
			return (ShapeProps)seriesShapeOverrides.get(seriesIndex);
		}

		public virtual PieGraphProperties getPieProps()
		{
			return pieProps;
		}

		public virtual BubbleGraphProps getBubbleProps()
		{
			return bubbleProps;
		}
	}
}
