/*
 * Collects pie, doughnut and 3D pie settings from a chart element: first slice angle, explosion,
 * hole size, data labels, label layout and per-index shape overrides. The constructor does all the
 * parsing, and the getters return what it stored. Shape overrides come from data points first and
 * then from series. An index that is already filled is never replaced, so a data point's fill wins
 * over a series fill with the same c:idx.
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
using Double = java.lang.Double;

namespace net.obteren.format.chartml.graph
{
	public class PieGraphProperties : java.lang.Object
	{
		public class DonutChartProps : java.lang.Object
		{
			public DonutChartProps()
			{
			}
		}
		
		private LabelLayoutProperties labelLayout;
		
		/// <summary>
		/// Built from the same c:ser/c:dLbls element that also feeds labelLayout, so both describe
		/// the same labels.
		/// </summary>
		private DataLabelProps dlblOverrides;
		
		private double firstSliceAng;
		
		private int explosion;
		
		/// <summary>
		/// Read from c:holeSize as an integer and widened to double; it is 50 when the element is
		/// absent.
		/// </summary>
		private double holeSize;
		
		private HashMap shapePropOverrides;
		
		public virtual double getFirstSliceAng()
		{
			return this.firstSliceAng;
		}
		
		/// <summary>
		/// Returns the stored map itself, keyed by c:idx values with ShapeProps values, so callers
		/// see and can change its entries.
		/// </summary>
		public virtual HashMap getSectorStyleOverrides()
		{
			return this.shapePropOverrides;
		}
		
		public virtual DataLabelProps getDataLabelOverrides()
		{
			return this.dlblOverrides;
		}
		
		public virtual double getHoleSize()
		{
			return this.holeSize;
		}
		
		public virtual int getExplosion()
		{
			return this.explosion;
		}
		
		public virtual LabelLayoutProperties getLabelLayout()
		{
			return this.labelLayout;
		}
		
		public PieGraphProperties(TinyElement ndPieChart, ChartStyle style)
		{
			this.shapePropOverrides = new HashMap();
			TinyElement dataLabelsNode = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dLbls");
			if (dataLabelsNode != null)
			{
				this.dlblOverrides = new DataLabelProps(dataLabelsNode, style);
			}
			TinyElement firstSliceNode = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:firstSliceAng");
			if (firstSliceNode == null)
			{
				// The angle defaults to 0 when c:firstSliceAng is absent. A present value is
				// parsed as a double, so fractional text is accepted.
				this.firstSliceAng = 0.0;
			}
			else
			{
				this.firstSliceAng = (double)Double.parseDouble(firstSliceNode.getAttribute("val"));
			}
			// Explosion comes from the single c:ser/c:explosion node returned, not one per series
			// or data point, and is 0 when absent.
			TinyElement explosionNode = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:explosion");
			if (explosionNode == null)
			{
				this.explosion = 0;
			}
			else
			{
				this.explosion = Integer.parseInt(explosionNode.getAttribute("val"));
			}
			TinyElement holeSizeNode = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:holeSize");
			if (holeSizeNode == null)
			{
				this.holeSize = 50.0;
			}
			else
			{
				// The text is parsed as an integer, so a value such as "50.5" throws instead of
				// being rounded.
				this.holeSize = (double)Integer.parseInt(holeSizeNode.getAttribute("val"));
			}
			// Data points are added first so that, under the keep-first rule in
			// addSeriesShapeOverrides, a c:dPt fill keyed 1 outranks a series fill also keyed 1.
			TinyList dataPointList = ndPieChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dPt");
			this.addSeriesShapeOverrides(dataPointList);
			TinyList seriesList = ndPieChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
			this.addSeriesShapeOverrides(seriesList);
			TinyElement labelLayoutNode = (TinyElement)ndPieChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:dLbls");
			if (labelLayoutNode != null)
			{
				// The same dLbls XML is parsed a second time, into layout properties.
				this.labelLayout = (LabelLayoutProperties) BaseXmlProperty.createFromXml(labelLayoutNode.getXmlString(), ClassLiteral<LabelLayoutProperties>.Value);
			}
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
					Integer key = Integer.valueOf(Integer.parseInt(idxNode.getAttribute("val")));
					// Keeps the first ShapeProps for each key: an index already present is
					// skipped, and a null parse result adds nothing.
					if (shapeProps != null && this.shapePropOverrides.get(key) == null)
					{
						this.shapePropOverrides.put(key, shapeProps);
					}
				}
			}
		}
	}
}
