/*
 * Collects a pie chart's drawing settings from its chart element: data label overrides, first
 * slice angle, explosion, hole size, per-point shape overrides and data label layout. The
 * constructor does all the parsing and puts defaults in place of missing elements, and the getters
 * only return the stored values. The explosion and data label settings come from single lookups
 * through c:ser paths rather than from each series in turn. addSeriesShapeOverrides gathers shape
 * overrides from data points first and whole series second, so a data point's shape keeps its
 * index when a series has the same index.
 */
using System;
using System.Collections.Generic;
using java.lang;
using java.io;
using java.util;
using ikvm.@internal;
using net.obteren.chart.chartml;
using net.obteren.env.xml;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;
using net.obteren.document.xml;

namespace net.obteren.chart.chartml.graph
{
	public class PieGraphProperties : java.lang.Object
	{
		private LabelLayoutProperties labelLayout;
		private DataLabelProps dlblOverrides;
		private double firstSliceAng;
		private int explosion;
		private double holeSize;
		/// <summary>
		/// Maps an Integer index to ShapeProps. It is created empty in the constructor, so
		/// getSectorStyleOverrides never returns null.
		/// </summary>
		private HashMap shapePropOverrides;
		/// <returns> The starting angle of the first slice in degrees, where 0 is the top of the pie. </returns>
		public virtual double getFirstSliceAng()
		{
			return firstSliceAng;
		}

		/// <returns> Any series point styles that should override the defaults for this chart. </returns>
		public virtual HashMap getSectorStyleOverrides()
		{
			return shapePropOverrides;
		}

		/// <returns> Context-wide data label overrides. </returns>
		public virtual DataLabelProps getDataLabelOverrides()
		{
			return dlblOverrides;
		}

		/// <returns> The hole size of the pie as a % from 10 to 90. </returns>
		public virtual double getHoleSize()
		{
			return holeSize;
		}

		/// <returns> The explosion amount of the pie as a % from 0 to 400. </returns>
		public virtual int getExplosion()
		{
			return explosion;
		}

		/// <returns> The layout properties for data labels. </returns>
		public virtual LabelLayoutProperties getLabelLayout()
		{
			return labelLayout;
		}

		/// <param name="ndPieChart"> The pie chart element. </param>
		public PieGraphProperties(TinyElement ndPieChart, ChartStyle style, TextProperties globalTxPr)
		{
			this.shapePropOverrides = new HashMap();
			TinyElement dataLabelsElement = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dLbls");
			bool hasDataLabels = dataLabelsElement != null;
			if (hasDataLabels)
			{
				dlblOverrides = new DataLabelProps(dataLabelsElement, style, globalTxPr);
			}
			TinyElement firstSliceElement = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:firstSliceAng");
			bool noFirstSlice = firstSliceElement == null;
			if (noFirstSlice)
			{
				// 0 when the chart omits c:firstSliceAng; otherwise val is parsed as a double.
				firstSliceAng = 0.0;
			}
			else
			{
				firstSliceAng = java.lang.Double.parseDouble(firstSliceElement.getAttribute("val"));
			}
			TinyElement explosionElement = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:explosion");
			bool noExplosion = explosionElement == null;
			if (noExplosion)
			{
				explosion = 0;
			}
			else
			{
				explosion = Integer.parseInt(explosionElement.getAttribute("val"));
			}
			TinyElement holeSizeElement = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:holeSize");
			bool noHoleSize = holeSizeElement == null;
			if (noHoleSize)
			{
				// Defaults to 50 when c:holeSize is absent. A present value is parsed as an
				// integer, so a decimal val throws NumberFormatException even though the field is
				// a double.
				holeSize = 50.0;
			}
			else
			{
				holeSize = Integer.parseInt(holeSizeElement.getAttribute("val"));
			}
			TinyList dataPointList = ndPieChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dPt");
			// Data points go first because addSeriesShapeOverrides keeps the first ShapeProps
			// stored for an index. The c:ser list then adds each series' own spPr under that
			// series' c:idx in the same map; e.g. a point with idx 2 and a series with idx 2 leave
			// the point's shape at key 2.
			addSeriesShapeOverrides(dataPointList);
			TinyList seriesList = ndPieChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
			addSeriesShapeOverrides(seriesList);
			// Same path as the data label lookup, so the same c:dLbls element is parsed a second
			// time as LabelLayoutProperties.
			TinyElement labelLayoutElement = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dLbls");
			bool hasLabelLayout = labelLayoutElement != null;
			if (hasLabelLayout)
			{
				labelLayout = (LabelLayoutProperties)BaseXmlProperty.createFromXml(labelLayoutElement.getXmlString(), ClassLiteral<LabelLayoutProperties>.Value);
			}
		}

		/// <param name="dataPointElements"> List of dPt data point elements. </param>
		private void addSeriesShapeOverrides(TinyList dataPointElements)
		{
			bool noElements = dataPointElements == null;
			if (!noElements)
			{
				Iterator iterator = dataPointElements.iterator();
				while (iterator.hasNext())
				{
					TinyElement dataPointElement = (TinyElement)iterator.next();
					TinyElement spPrElement = (TinyElement)dataPointElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
					bool noShapeProps = spPrElement == null;
					if (!noShapeProps)
					{
						ShapeProps shapeProps = (ShapeProps)BaseXmlProperty.createFromXml(spPrElement.getXmlString(), ClassLiteral<ShapeProps>.Value);
						TinyElement idxElement = (TinyElement)dataPointElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
						// Every element that has c:spPr needs a c:idx child with an integer val;
						// without c:idx, idxElement is null here.
						Integer pointIndex = Integer.valueOf(Integer.parseInt(idxElement.getAttribute("val")));
						// An index already in the map is skipped, so the first element seen for an
						// index wins.
						bool isNewOverride = shapeProps != null && this.shapePropOverrides.get(pointIndex) == null;
						if (isNewOverride)
						{
							this.shapePropOverrides.put(pointIndex, shapeProps);
						}
					}
				}
			}
		}
		public class DonutChartProps : java.lang.Object
		{
			public DonutChartProps()
			{
			}
		}
	}
}
