/*
 * Gathers the properties of a line or scatter chart group when constructed. It reads the grouping,
 * which defaults to "clustered". It builds one MarkerProps per series and places each at its
 * c:order position when that position is in range, or appends it otherwise. Series with an "auto"
 * marker get automatic symbols numbered in document order. getMarker then looks up a series by
 * that position and prefers a data point's own marker over the series marker.
 */
using net.obteren.format.drawingml.shape;
using net.obteren.chart.chartml.graph;
using net.obteren.env.xml;
using net.obteren.document.xml;
using net.obteren.env;
using java.lang;
using System.Collections.Generic;
using java.util;
using System;

namespace net.obteren.chart.chartml.graph
{
	public class LineGraphProps
	{
		private string mode;

		private ShapeProps lineStyle;

		/// <summary>
		/// Indexed by series order. It may hold null placeholders where a lower order was never
		/// filled.
		/// </summary>
		private List markers;

		public static Logger log;

		public virtual MarkerProps getMarker(int orderSeries, int indexDataPoint)
		{
			// A series order beyond the list gives null instead of an error.
			if (orderSeries >= markers.size())
			{
				return null;
			}
			MarkerProps markerProps = (MarkerProps)markers.get(orderSeries);
			// An index of -1 asks for the series-level marker.
			if (indexDataPoint == -1)
			{
				if (!markerProps.hasMarkers())
				{
					return null;
				}
				return markerProps;
			}
			else
			{
				// A data point's own marker wins. Without one, the series marker is used only if
				// it actually has markers.
				MarkerProps dataPointMarker = markerProps.getDataPointMarker(indexDataPoint);
				if (dataPointMarker != null)
				{
					return dataPointMarker;
				}
				if (!markerProps.hasMarkers())
				{
					return null;
				}
				return markerProps;
			}
		}

		public virtual string getGroupingMode()
		{
			return mode;
		}

		public virtual ShapeProps getLineStyle()
		{
			return lineStyle;
		}

		public LineGraphProps(TinyElement ndLineChart)
		{
			TinyElement tinyElement = (TinyElement)ndLineChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping");
			if (tinyElement == null)
			{
				mode = "clustered";
			}
			else
			{
				mode = tinyElement.getAttribute("val");
			}
			markers = new ArrayList();
			TinyList tinyList = ndLineChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
			// Counts only series whose symbol is "auto". For the symbols auto, circle, auto, the
			// first and third series get automatic indices 0 and 1.
			int autoMarkerIndex = 0;
			int seriesCount = 0;
			// The path starts with "//", which in XPath searches from the document root. The count
			// can therefore include series outside this chart group, and it bounds the order
			// values accepted below.
			TinyList allSeries = ndLineChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "//c:ser");
			if (allSeries != null)
			{
				Iterator seriesIterator = allSeries.iterator();
				while (seriesIterator.hasNext())
				{
					seriesIterator.next();
					seriesCount++;
				}
			}
			Iterator iterator = tinyList.iterator();
			while (iterator.hasNext())
			{
				TinyElement startNode = (TinyElement)iterator.next();
				MarkerProps markerProps = new MarkerProps(startNode);
				// Overwritten for every series, so the last series decides the stored line style,
				// or null when it has no c:spPr.
				lineStyle = getLineShapeProps(startNode);
				if ("auto".Equals(markerProps.getMarkerSymbol()))
				{
					markerProps.setAutoMarkerSymbol(autoMarkerIndex);
					autoMarkerIndex++;
				}
				TinyElement orderElement = (TinyElement)startNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:order");
				int seriesOrder = -1;
				if (orderElement != null && orderElement.containsAttribute("c:order", "http://schemas.openxmlformats.org/drawingml/2006/chart"))
				{
					seriesOrder = Convert.ToInt32(orderElement.getAttribute("c:order", "http://schemas.openxmlformats.org/drawingml/2006/chart"));
				}
				// When the order is in range, the list is padded with nulls up to that position.
				// For example, with order 2 and an empty list, two nulls are added, a third null
				// makes the size 3, and set then places the marker at index 2. When the order is
				// missing or out of range, the marker is appended at the end.
				if (seriesOrder >= 0 && seriesOrder < seriesCount)
				{
					while (seriesOrder >= markers.size())
					{
						markers.add(null);
					}
					this.markers.set(seriesOrder, markerProps);
				}
				else
				{
					this.markers.add(markerProps);
				}
			}
		}

		private ShapeProps getLineShapeProps(TinyElement item)
		{
			// The ".//" path matches any descendant c:spPr. This may be one nested deeper than the
			// series' own shape properties.
			TinyElement tinyElement = (TinyElement)item.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", ".//c:spPr");
			if (tinyElement != null)
			{
				return (ShapeProps)BaseXmlProperty.createFromXml(tinyElement.getXmlString(), typeof(ShapeProps));
			}
			// Returns null when the series has no c:spPr anywhere beneath it.
			return null;
		}

		static LineGraphProps()
		{
			// Created once for the class and shared by all instances.
			log = Logger.getLogger(typeof(LineGraphProps));
		}
	}
}
