/*
 * Parses a bar chart element into layout settings: grouping, bar direction, gap width, overlap,
 * and per-series fills used when a value is negative. The constructor does all the parsing, and
 * the getters only return what it stored. Two maps keyed by each series' c:idx value record which
 * series invert and the RGB fill they use. The constructor adds to both maps together, so
 * getInvertFill returns a color exactly when invertIfNegative returns true.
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
using Double = java.lang.Double;
using Integer = java.lang.Integer;
using Boolean = java.lang.Boolean;

namespace net.obteren.format.chartml.graph
{
	public class BarGraphProps : java.lang.Object
	{
		public new const int DEFAULT_ERROR_LINE_WIDTH_TWIPS = 15;
		
		private string mode;
		
		private string barDir;
		
		private int gapWidth;
		
		private int overlap;
		
		/// <summary>
		/// Maps a c:idx value to Boolean true; no false entries are ever stored.
		/// </summary>
		private HashMap invertIfNegativeSeries;
		
		/// <summary>
		/// Maps a c:idx value to a fill color, an int parsed from hex RGB text.
		/// </summary>
		private HashMap invertSolidFill;
		
		public virtual string getGroupingMode()
		{
			return this.mode;
		}
		
		/// <summary>
		/// True only when barDir is exactly "bar"; any other value, including one in different
		/// case, gives false.
		/// </summary>
		public virtual bool isBarOrientation()
		{
			return this.getBarDir().Equals("bar");
		}
		
		public virtual string getBarDir()
		{
			return this.barDir;
		}
		
		public virtual int getOverlap()
		{
			return this.overlap;
		}
		
		public virtual int getGapWidth()
		{
			return this.gapWidth;
		}
		
		public virtual bool invertIfNegative(int series)
		{
			// A series absent from the map counts as not inverted, and the containsKey test comes
			// first so a missing entry is never unboxed.
			return this.invertIfNegativeSeries.containsKey(Integer.valueOf(series)) && ((Boolean) this.invertIfNegativeSeries.get(Integer.valueOf(series))).booleanValue();
		}
		
		public virtual int getInvertFill(int series)
		{
			// -1 marks a series with no stored invert fill.
			if (this.invertSolidFill.containsKey(Integer.valueOf(series)))
			{
				return ((Integer) this.invertSolidFill.get(Integer.valueOf(series))).intValue();
			}
			return -1;
		}
		
		public BarGraphProps(TinyElement ndBarChart)
		{
			this.invertIfNegativeSeries = new HashMap();
			this.invertSolidFill = new HashMap();
			TinyElement groupingNode = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping");
			if (groupingNode == null)
			{
				// The default grouping, used when c:grouping is absent, is "clustered".
				this.mode = "clustered";
			}
			else
			{
				this.mode = groupingNode.getAttribute("val");
			}
			TinyElement barDirNode = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
			// The element is expected to contain c:barDir, because its attribute is read directly.
			this.barDir = barDirNode.getAttribute("val");
			TinyElement gapWidthNode = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:gapWidth");
			if (gapWidthNode == null)
			{
				// A missing c:gapWidth gives 150. A present one must hold integer text, or
				// parseInt throws.
				this.gapWidth = 150;
			}
			else
			{
				this.gapWidth = Integer.parseInt(gapWidthNode.getAttribute("val"));
			}
			TinyElement overlapNode = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:overlap");
			if (overlapNode == null)
			{
				// A missing c:overlap gives 0.
				this.overlap = 0;
			}
			else
			{
				this.overlap = Integer.parseInt(overlapNode.getAttribute("val"));
			}
			TinyList seriesList = ndBarChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
			// Each c:ser is examined in turn. A series without c:invertIfNegative, or with any val
			// other than "1", adds nothing.
			if (seriesList != null)
			{
				Iterator seriesIterator = seriesList.iterator();
				while (seriesIterator.hasNext())
				{
					TinyElement series = (TinyElement) seriesIterator.next();
					TinyElement invertNode = (TinyElement)series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:invertIfNegative");
					string invertValue;
					if (invertNode == null)
					{
					}
					else
					{
						invertValue = invertNode.getAttribute("val");
						if ("1".Equals(invertValue))
						{
							TinyElement idxNode = (TinyElement)series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
							// Keys use the series' c:idx value, not its position in the list, so
							// callers must pass that index to the getters.
							Integer key = Integer.valueOf(Integer.parseInt(idxNode.getAttribute("val")));
							// Each extension of this series is examined until an invert fill
							// is found.
							TinyList extList = series.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:extLst/c:ext");
							TinyElement invertFillNode = null;
							Iterator extIterator = extList.iterator();
							while (invertFillNode == null && extIterator.hasNext())
							{
								TinyElement extNode = (TinyElement) extIterator.next();
								invertFillNode = (TinyElement)extNode.selectSingleNode("c14", "http://schemas.microsoft.com/office/drawing/2007/8/2/chart", "c14:invertSolidFillFmt/c14:spPr");
							}
							// A series flagged "1" for which no c14 invert fill is found gets no
							// map entry, so invertIfNegative reports false for it.
							if (invertFillNode == null)
							{
							}
							else
							{
								ShapeProps shapeProps = (ShapeProps) BaseXmlProperty.createFromXml(invertFillNode.getXmlString(), ClassLiteral<ShapeProps>.Value);
								string rgb = shapeProps.getFill().getColor().getRgbProperty().getValue();
								// The fill's RGB text is read as base 16, so "FF0000" is stored as
								// 16711680.
								Integer fillColor = Integer.valueOf(Integer.parseInt(rgb, 16));
								this.invertIfNegativeSeries.put(key, Boolean.valueOf(true));
								this.invertSolidFill.put(key, fillColor);
							}
						}
					}
				}
			}
		}
	}
}
