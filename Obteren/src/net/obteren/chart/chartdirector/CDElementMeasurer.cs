/*
 * Measures chart text and the legend in pixels by letting ChartDirector lay them out on the
 * driver's chart, then converting the reported size from twips at the driver's DPI. Both text
 * measurements go through one helper, which adds a text box with the run's typeface, its
 * DPI-scaled size and the body rotation; the wrapped form also caps the box width. Each
 * measurement reads the driver's chart and DPI, so it needs the driver set by the two-argument
 * constructor.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.chart.chartml;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;

namespace net.obteren.chart.chartdirector
{
	public class CDElementMeasurer : ChartElementMeasurer
	{
		/// <summary>
		/// Supplies the chart that text boxes are added to, plus the base driver's DPI and scale
		/// factor; the one-argument constructor leaves it unset.
		/// </summary>
		private CDChartDriver driver;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 182, 103, 153, 127, 9, 140, 114,
			136
		})]
		private ChartDirector.TextBox createTextBox(TextProperties tp, string str)
		{
			TextRunProperties runProperties = tp.getRunProperties();
			// Point size is scaled to the output, e.g. 10 pt with a scale factor of 1.5 gives 15.
			double fontSize = (double)(runProperties.getFontSizePts() * driver.baseDriver.getDpiScaleFactor());
			ChartDirector.TextBox textBox = driver.chart.addText(-9999, -9999, str, runProperties.getTypeface().getValue(), fontSize);
			textBox.setBackground(-16777216, 0);
			// Rotation comes from the body properties and is converted as for an element outside
			// the plot area.
			int cdAngle = CDUtils.openXmlToCdAngle(tp.getBodyProperties().getRotation(), false);
			textBox.setFontAngle(cdAngle);
			return textBox;
		}

		[LineNumberTable(new byte[]
		{
			159, 159, 105, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CDElementMeasurer(CDChartDriver cdcd, ChartML cml)
			: base(cml)
		{
			driver = cdcd;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 164, 105
		})]
		public CDElementMeasurer(ChartML cml)
			: base(cml)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 168, 105
		})]
		public override java.awt.Dimension measureText(TextProperties tp, string str)
		{
			ChartDirector.TextBox textBox = createTextBox(tp, str);
			// Width and height are converted separately, and each is truncated to whole pixels.
			return new java.awt.Dimension(ByteCodeHelper.d2i(CDUtils.twipsToPx(textBox.getWidth(), driver.baseDriver.getDPI())), ByteCodeHelper.d2i(CDUtils.twipsToPx(textBox.getHeight(), driver.baseDriver.getDPI())));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 174, 105, 100, 135
		})]
		public override java.awt.Dimension measureText(TextProperties tp, string str, int w)
		{
			ChartDirector.TextBox textBox = createTextBox(tp, str);
			// A width of -1 leaves the box unbounded; any other value caps the box width before it
			// is measured.
			if (w != -1)
			{
				textBox.setMaxWidth(w);
			}
			return new java.awt.Dimension(ByteCodeHelper.d2i(CDUtils.twipsToPx(textBox.getWidth(), driver.baseDriver.getDPI())), ByteCodeHelper.d2i(CDUtils.twipsToPx(textBox.getHeight(), driver.baseDriver.getDPI())));
		}

		[LineNumberTable(new byte[]
		{
			5, 118, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.awt.Dimension measureLegend(Legend l)
		{
			// Size is read from the legend already placed on the driver's chart.
			int width = driver.chart.getLegend().getWidth();
			int height = driver.chart.getLegend().getHeight();
			// The legend size is converted at the driver's DPI, as the text measurements are.
			return new java.awt.Dimension(ByteCodeHelper.d2i(CDUtils.twipsToPx(width, driver.baseDriver.getDPI())), ByteCodeHelper.d2i(CDUtils.twipsToPx(height, driver.baseDriver.getDPI())));
		}
	}
}
