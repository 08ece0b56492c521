/*
 * Holds the bubble scale and the size meaning of a bubble chart element, both read once in the
 * constructor.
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
using net.obteren.format.chartml;
using net.obteren.format.chartml.graph;
using net.obteren.format.drawingml;
using Integer = java.lang.Integer;

namespace net.obteren.format.chartml.graph
{
	public class BubbleGraphProps : java.lang.Object
	{
		private int bubbleScale;
		
		private string sizeRepresents;
		
		public virtual string getSizeRepresents()
		{
			return this.sizeRepresents;
		}
		
		public virtual int getBubbleScale()
		{
			return this.bubbleScale;
		}
		
		public BubbleGraphProps(TinyElement ndBubbleChart)
		{
			// Defaults of 100 and "area" are set first, and each is replaced only when its element
			// exists, so a chart with neither element keeps both.
			this.bubbleScale = 100;
			this.sizeRepresents = "area";
			TinyElement bubbleScaleNode = (TinyElement)ndBubbleChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:bubbleScale");
			if (bubbleScaleNode != null)
			{
				string attribute = bubbleScaleNode.getAttribute("val");
				// A present c:bubbleScale must hold integer text, or parseInt throws.
				this.bubbleScale = Integer.parseInt(attribute);
			}
			TinyElement sizeRepresentsNode = (TinyElement)ndBubbleChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:sizeRepresents");
			if (sizeRepresentsNode != null)
			{
				// The val text is stored verbatim.
				this.sizeRepresents = sizeRepresentsNode.getAttribute("val");
			}
		}
	}
}
