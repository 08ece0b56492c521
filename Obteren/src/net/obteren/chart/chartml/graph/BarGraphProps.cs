/*
 * Parses a bar chart element once, in the constructor, and keeps the results for the getters. It
 * reads the grouping, which defaults to "clustered", and the bar direction. It reads the gap width
 * and overlap, which default to 150 and 0. For each series whose invertIfNegative is "1", it looks
 * in the series' extension list for a c14 inverted solid fill. Only when that fill is found does
 * it record the series as inverted, together with the fill's RGB value, both keyed by the series'
 * c:idx.
 */
using net.obteren.chart.chartml;
using net.obteren.document.xml;
using net.obteren.env.xml;
using net.obteren.format.drawingml.shape;
using java.util;
using System;

namespace net.obteren.chart.chartml.graph
{
	public class BarGraphProps
	{
		public const int DEFAULT_ERROR_LINE_WIDTH_TWIPS = 15;

		private string mode;

		private string barDir;

		private int gapWidth;

		private int overlap;

		/// <summary>
		/// Keyed by the c:idx value of a series, not by its position in the chart.
		/// </summary>
		private java.util.HashMap invertIfNegativeBySeries;

		private java.util.HashMap invertSolidFill;

		public BarGraphProps(TinyElement ndBarChart)
		{
			invertIfNegativeBySeries = new HashMap();
			invertSolidFill = new HashMap();
			TinyElement groupingElement = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping");
			if (groupingElement == null)
			{
				mode = "clustered";
			}
			else
			{
				mode = groupingElement.getAttribute("val");
			}
			TinyElement barDirElement = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
			// There is no default for the bar direction, so the element is expected to be present.
			barDir = barDirElement.getAttribute("val");
			TinyElement gapWidthElement = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:gapWidth");
			if (gapWidthElement == null)
			{
				gapWidth = 150;
			}
			else
			{
				// Convert.ToInt32 throws on text that is not an integer, so the value must be
				// numeric.
				gapWidth = Convert.ToInt32(gapWidthElement.getAttribute("val"));
			}
			TinyElement overlapElement = (TinyElement)ndBarChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:overlap");
			if (overlapElement == null)
			{
				overlap = 0;
			}
			else
			{
				overlap = Convert.ToInt32(overlapElement.getAttribute("val"));
			}
			// Series are optional. With none, both per-series maps stay empty.
			TinyList tinyList = ndBarChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
			if (tinyList == null)
			{
				return;
			}
			Iterator iterator = tinyList.iterator();
			while (iterator.hasNext())
			{
				TinyElement ser = (TinyElement)iterator.next();
				TinyElement invertIfNegativeElement = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:invertIfNegative");
				if (invertIfNegativeElement == null)
				{
					continue;
				}
				string attribute = invertIfNegativeElement.getAttribute("val");
				// Only the exact text "1" counts here. Other true spellings such as "true" or "on"
				// leave the series uninverted.
				if ("1" == attribute)
				{
					TinyElement idxElement = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
					// A series that is inverted needs a c:idx element, because it supplies the map
					// key.
					int seriesIndex = Convert.ToInt32(idxElement.getAttribute("val"));
					TinyList extList = ser.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:extLst/c:ext");
					TinyElement invertSpPr = null;
					Iterator extIterator = extList.iterator();
					// Each extension of this series is checked until an inverted solid fill format
					// is found.
					while (invertSpPr == null && extIterator.hasNext())
					{
						TinyElement ext = (TinyElement)extIterator.next();
						invertSpPr = (TinyElement)ext.selectSingleNode("c14", "http://schemas.microsoft.com/office/drawing/2007/8/2/chart", "c14:invertSolidFillFmt/c14:spPr");
					}
					// A series marked invertIfNegative but lacking an inverted solid fill is
					// skipped completely. invertIfNegative then reports false for it.
					if (invertSpPr == null)
					{
						continue;
					}
					ShapeProps shapeProps = (ShapeProps)BaseXmlProperty.createFromXml(invertSpPr.getXmlString(), typeof(ShapeProps));
					string value = shapeProps.getFill().getColor().getRgbProperty().getValue();
					// The colour is read as hex text. For example, "FF0000" parses to 16711680.
					int rgb = (int)java.lang.Long.parseLong(value, 16);
					invertIfNegativeBySeries.put(seriesIndex, true);
					invertSolidFill.put(seriesIndex, rgb);
				}
			}
		}

		public virtual bool invertIfNegative(int series)
		{
			// Series with no entry report false.
			return invertIfNegativeBySeries.containsKey(series) && (bool)invertIfNegativeBySeries.get(series);
		}

		public virtual int getInvertFill(int series)
		{
			if (invertSolidFill.containsKey(series))
			{
				return (int)invertSolidFill.get(series);
			}
			// -1 means there is no inverted fill colour for that series.
			return -1;
		}

		public virtual string getGroupingMode()
		{
			return mode;
		}

		public virtual string getBarDir()
		{
			return barDir;
		}

		public virtual int getOverlap()
		{
			return overlap;
		}

		public virtual int getGapWidth()
		{
			return gapWidth;
		}

		public virtual bool isBarOrientation()
		{
			// True only for the direction "bar". Any other value, such as "col", gives false.
			return "bar".Equals(getBarDir());
		}
	}
}
