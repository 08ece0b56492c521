/*
 * Reads the grouping mode of an area chart element once, at construction, and exposes it through
 * getGroupingMode.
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
using net.obteren.format.drawingml.shape;
using net.obteren.format.chartml.graph;

namespace net.obteren.format.chartml.graph
{
	public class AreaGraphProps : java.lang.Object
	{
		private string mode;
		
		public virtual string getGroupingMode()
		{
			return this.mode;
		}
		
		public AreaGraphProps(TinyElement ndAreaChart)
		{
			// When c:grouping is absent the mode defaults to "standard"; otherwise the val
			// attribute is stored verbatim.
			TinyElement groupingNode = (TinyElement)ndAreaChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping");
			if (groupingNode == null)
			{
				this.mode = "standard";
				return;
			}
			this.mode = groupingNode.getAttribute("val");
		}
	}
}
