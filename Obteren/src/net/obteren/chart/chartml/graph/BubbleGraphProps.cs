/*
 * Reads the c:bubbleScale and c:sizeRepresents val attributes of a bubble chart element into two
 * fields, which the getters return unchanged.
 */
using net.obteren.chart.chartml;
using net.obteren.env.xml;
using java.lang;
using System;

namespace net.obteren.chart.chartml.graph
{
	public class BubbleGraphProps
	{
		private int bubbleScale;

		private string sizeRepresents;

		public virtual string getSizeRepresents()
		{
			return sizeRepresents;
		}

		public virtual int getBubbleScale()
		{
			return bubbleScale;
		}

		/// <summary>
		/// Defaults are a bubble scale of 100 and sizes that represent area. Each default is kept
		/// when its element is absent.
		/// </summary>
		public BubbleGraphProps(TinyElement ndBubbleChart)
		{
			bubbleScale = 100;
			sizeRepresents = "area";
			TinyElement bubbleScaleElement = (TinyElement)ndBubbleChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:bubbleScale");
			if (bubbleScaleElement != null)
			{
				string attribute = bubbleScaleElement.getAttribute("val");
				// A val of "150" sets the scale to 150, while non-numeric text makes
				// Convert.ToInt32 throw.
				bubbleScale = Convert.ToInt32(attribute);
			}
			TinyElement sizeRepresentsElement = (TinyElement)ndBubbleChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:sizeRepresents");
			if (sizeRepresentsElement != null)
			{
				// The val text replaces the default as it stands, so callers see whatever string
				// the document holds.
				sizeRepresents = sizeRepresentsElement.getAttribute("val");
			}
		}
	}
}
