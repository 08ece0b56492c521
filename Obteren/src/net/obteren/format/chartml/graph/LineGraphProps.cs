/*
 * Reads a line or scatter chart's grouping and its marker settings in the constructor and exposes
 * them through getters. Marker symbol, size and shape all come from the one c:ser/c:marker element
 * that selectSingleNode returns, not from a marker per series.
 */
using System;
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
	public class LineGraphProps : java.lang.Object
	{
		private string mode;
		
		private string markerSymbol;
		
		private int size;
		
		private ShapeProps shapeProps;
		
		public virtual string getGroupingMode()
		{
			return this.mode;
		}
		
		public LineGraphProps(TinyElement ndLineChart)
		{
			TinyElement groupingNode = (TinyElement)ndLineChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping");
			if (groupingNode == null)
			{
				// The default grouping, used when c:grouping is absent, is "clustered".
				this.mode = "clustered";
			}
			else
			{
				this.mode = groupingNode.getAttribute("val");
			}
			TinyElement markerNode = (TinyElement)ndLineChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:marker");
			// With no marker element, markerSymbol and shapeProps stay null and size stays 0. The
			// default size of 5 applies only when a marker exists without c:size.
			if (markerNode != null)
			{
				TinyElement symbolNode = (TinyElement)markerNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:symbol");
				if (symbolNode != null)
				{
					// The val is stored verbatim, and a marker without c:symbol leaves
					// markerSymbol null.
					this.markerSymbol = symbolNode.getAttribute("val");
				}
				TinyElement sizeNode = (TinyElement)markerNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:size");
				if (sizeNode != null)
				{
					this.size = Integer.parseInt(sizeNode.getAttribute("val"));
				}
				else
				{
					this.size = 5;
				}
				TinyElement shapeNode = (TinyElement)markerNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
				if (shapeNode != null)
				{
					// The marker's own c:spPr is parsed from its XML text into ShapeProps.
					this.shapeProps = (ShapeProps) BaseXmlProperty.createFromXml(shapeNode.getXmlString(), ClassLiteral<ShapeProps>.Value);
				}
			}
		}
		
		public virtual string getMarkerSymbol()
		{
			return this.markerSymbol;
		}
		
		public virtual int getSize()
		{
			return this.size;
		}
		
		public virtual ShapeProps getShapeProps()
		{
			return this.shapeProps;
		}
	}
}
