using ikvm.runtime;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using net.obteren.chart.chartml;
using net.obteren.chart.chartml.graph;
using net.obteren.chart.datasource;
using net.obteren.document;
using net.obteren.env;
using net.obteren.format;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;
using net.obteren.util;
using static IKVM.Runtime.ByteCodeHelper;

namespace net.obteren.chart.chartdirector
{
	/// <summary>
	/// A driver to produce a chart from a data set. After construction, it configures ChartDirector with
	/// config information and data. Render is then called which renders the actual chart image and returns it.
	/// </summary>
	public class CDDriver : global::java.lang.Object
	{
	  /// <summary>
	/// Logger for this class </summary>
private static global::net.obteren.env.Logger log;
  
	/// <summary>
	/// DPI, output quality of file. </summary>
private ChartProvider.RenderOptions renderOptions;
  
        
		/// <summary>
	/// Doc header object for this template. It has the Word output settings for the
	/// doc (such as the theme (with its fonts and colors).
	/// </summary>
private global::net.obteren.document.DocHeader docHeader;
  
	/// <summary>
	/// Locale for current chart. </summary>
	/// <seealso cref= #getLocale </seealso>
	/// <seealso cref= #getDocHeader </seealso>
private global::java.util.Locale locale;
  
	/// <summary>
	/// Object to get chart XML. </summary>
private global::net.obteren.chart.chartml.IChartMLCarrier chartXmlData;
  
	/// <summary>
	/// Object to get chart data. </summary>
private global::net.obteren.chart.datasource.IChartDataSet data;

	/// <summary>
	/// Obteren chart type of chart currently being rendered by this driver. This is set before graphics are created. </summary>
	/// <seealso cref= CDChartDriver#getChartDirectorChartType(String) </seealso>
private string cdChartType;
  
	/// <summary>
	/// ChartDirector chart object. </summary>
private global::ChartDirector.BaseChart chart;

	/// <summary>
	/// Chart configuration specified in <seealso cref="ChartML"/>. </summary>
private global::net.obteren.chart.chartml.ChartML chartml;

	/// <summary>
	/// Legend-related data, if <seealso cref="ChartML"/> has a legend.
	/// </summary>
private global::net.obteren.chart.chartdirector.CDDriver.LegendData legendData;

	/// <summary>
	/// Chart title-related data, if <seealso cref="ChartML"/> has a chart title.
	/// </summary>
private global::net.obteren.chart.chartdirector.CDDriver.ChartTitleData chartTitleData;

	/// <summary>
	/// Obteren wrapper for chart axes. </summary>
private global::net.obteren.chart.chartdirector.CRAxisSet crAxes = new global::net.obteren.chart.chartdirector.CRAxisSet();

	/// <summary>
	/// All fonts available in this situation, cached here. </summary>
private global::java.awt.Font[] allFonts;
               
	/// <summary>
	/// Fonts we've already found during this run.
	/// Value is {@link Font} or null if the font has no match.
	/// </summary>
private java.util.HashMap resolvedFonts = new global::java.util.HashMap();
  
	/// <summary>
	/// Font styles we've already found during this run.
	/// Key is the originally requested font name. Value is the <seealso cref="String" /> style to use.
	/// </summary>
private java.util.HashMap resolvedFontStyles = new global::java.util.HashMap();

	/// <summary>
	/// A wrapper around the chart driver object. </summary>
private global::net.obteren.chart.chartdirector.CDChartDriver chartDriver;

	/// <summary>
	/// Chart width, or height, in pixels. </summary>
private int chartHeightPx;
private int chartWidthPx;

	/// <summary>
	/// Wrapper around the ChartDirector chart object. Set in <seealso cref="#render"/>. </summary>
public CDBaseChartWrapper chartWrapper;

	static CDDriver()
	{
	  log = global::net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<CDDriver>.Value);
	  global::ChartDirector.Chart.setLicenseCode("YOUR-CHARTDIRECTOR-LICENSE-CODE");
	}

        /// <returns> The DPI this document was rendered at. </returns>
public virtual int getDPI()
          {
              return renderOptions.dpi;
          }

        /// <returns> The data source for this chart. </returns>
        public virtual IChartDataSet getChartDataSet()
        {
            return data;
        }

        /// <returns> The chart markup. </returns>
        public virtual ChartML getChartML()
        {
            return chartml;
        }

        /// <returns> The chart axis set wrapper. </returns>
        public virtual CRAxisSet getCRAxisSet()
        {
            return crAxes;
        }

        /// <returns> {@code true} if the chart has a legend. </returns>
        public virtual bool hasLegend()
        {
            return legendData != null;
        }

		/// <summary>
	/// Returns the factor for scaling fonts etc.
	/// <para>
	/// For a 96 DPI rendering process, which ChartDirector appears hard-coded to, this will return 1.0.
	/// On the 150 DPI rendering process, this returns 150 / 96 = 1.5625.
	/// </para>
	/// </summary>
	/// <returns> A factor to scale font sizes by. </returns>
 protected internal virtual double getDpiScaleFactor()
          {
              // This uses floating-point division, so DPIs that do not divide evenly by 96 keep
              // their fraction.
              return renderOptions.dpi / 96.0;
          }

		/// <summary>
	/// Returns the locale the report is currently being rendered for (used for number formatting and such).
	/// </summary>
	/// <returns> The Locale, never null. </returns>
	public virtual global::java.util.Locale getLocale()
	{
	  return locale;
	}

	/// <summary>
	/// Returns the theme data for this report. </summary>
	/// <returns> The theme in effect. </returns>
	public virtual global::net.obteren.document.DocHeader getDocHeader()
	{
	  return docHeader;
	}

	/// <summary>
	/// Creates a driver to render a chart with the given configuration and data.
	/// The chart config specification is (in this version) fully contained in
	/// the ChartML config file, given the accepted chart types.
	/// </summary>
	/// <param name="icmlc"> The carrier object for obtaining the {@code ChartML} configuration. </param>
	/// <param name="icds">  The data to be rendered. </param>
	/// <param name="cpro">  Various render options.
	/// </param>
	/// <param name="dh">    Document head data, usually from template package.
	/// </param>
	/// <param name="l"> The locale to drive number formatting and such.
	///  </param>
public CDDriver(IChartMLCarrier icmlc, IChartDataSet icds, ChartProvider.RenderOptions cpro, DocHeader dh, Locale l)
	{
	  // The font list is taken once per driver and reused by every lookup during this render.
	  allFonts = GraphicsEnvironment.getLocalGraphicsEnvironment().getAllFonts();
		// A missing header or locale falls back to defaults so getDocHeader and getLocale never
		// return null. Render options are required and throw if null.
		docHeader = dh != null ? dh : new DocHeader();
		locale = l != null ? l : Locale.getDefault();
	  chartXmlData = icmlc;
	  data = icds;
	  renderOptions = (ChartProvider.RenderOptions) Objects.requireNonNull(cpro);
	}

	/// <returns> The markup builder for this chart driver. </returns>
public virtual CDLabelMarkupBuilder getMarkupBuilder()
          {
              // A new builder is made on each call and reads the chart driver's fill brush, so it
              // can only be used after render has created that driver.
              return new CDLabelMarkupBuilder(chartDriver.getFillBrush(), getDpiScaleFactor());
          }

	/// <summary>
	/// Sets up the chart title based off of the ChartML config. Must be
	/// called after pre-layout and before post-layout rendering.
	/// </summary>
	/// <param name="str"> The CDML-formatted string to set as the chart title. </param>
public virtual void setChartTitle(string str)
	{
	  chartTitleData = new ChartTitleData();
	  chartTitleData.setCDML(str);
	  ChartTitle ct = chartml.getChartTitle();
	  // Only the exact strings "on", "1" and "true" turn overlay on. Any other value, including
	  // different letter case, leaves it off.
	  chartTitleData.setTitleOverlay("on".Equals(ct.getTitleOverlay()) || "1".Equals(ct.getTitleOverlay()) || "true".Equals(ct.getTitleOverlay()));

	  chartTitleData.setEdgeModeManualLayout(ct.hasEdgeModeManualLayout());
	  if (ct.hasEdgeModeManualLayout())
	  {
		Double[] layout = ct.getEdgeModeManualLayout();
		Double x = layout[0];
		Double y = layout[1];

		// Manual layout values are fractions of the chart size. For example, x = 0.1 on a 600 px
		// chart places the title at 60 px.
		double absPositionX = getChartWidthPx() * x.doubleValue();
		double absPositionY = getChartHeightPx() * y.doubleValue();

		chartTitleData.setTitleBox(chart.addTitle2(global::ChartDirector.Chart.TopLeft, str));
		chartTitleData.getTitleBox().setPos(d2i(absPositionX), d2i(absPositionY));
	  }
	  else
	  {
		// add a title to the chart
		chartTitleData.setTitleBox(chart.addTitle(chartTitleData.getCDML()));
		chartTitleData.getTitleBox().setPos(0, d2i(CDUtils.inToPx(0.13, renderOptions.dpi)));
	  }
	  // A zero margin makes the title box's reported height match its text, which
	  // getLegendAutoPosition adds to the legend offset.
	  chartTitleData.getTitleBox().setMargin(0);

	  TextRunProperties titleDefTxProps = ct.getDefaultProps();
	  if (titleDefTxProps != null && titleDefTxProps.getFill() != null)
	  {
		BaseFill fill = titleDefTxProps.getFill();
		chartTitleData.getTitleBox().setFontColor(createFillColor(fill));
	  }
	}

	/// <summary>
	/// Applies the given string configuration to the legend. This should be
	/// called after pre-layout rendering but before post-layout rendering.
	/// </summary>
	/// <param name="a"> The name of the font ChartDirector should use for the legend. </param>
private void drawLegend(string a)
	{
	  if (log.isDebugEnabled())
	  {
		log.debug("Legend default typeface " + a);
	  }
	  legendData = new LegendData();
	  legendData.setLegendOverlay(chartml.getLegend().isLegendOverlay());
	  legendData.setLegendPos(chartml.getLegend().getLegendPos());
	  // Layout overrides are copied only for OVERRIDDEN, so every later OVERRIDDEN branch relies
	  // on this being non-null.
	  if ("OVERRIDDEN".Equals(legendData.getLegendPos()))
	  {
		legendData.setLayoutOverrides(chartml.getLegend().getLayoutOverrides());
	  }

	  double fontSize = 10;
	  int color = -65534;
	  TextProperties legendDefTxProps = chartml.getLegend().getDefTxProps();
	  if (legendDefTxProps != null)
	  {
		string szFontSize = legendDefTxProps.getRunProperties().getFontSize();
		if (!(szFontSize == null))
		{
		  fontSize = CDUtils.parseOpenXmlFontSz(szFontSize);
		}
		// Theme names like "+mn-lt" are mapped to real fonts before the glyph check, so the glyph
		// check tests an actual font.
		string typeface = legendDefTxProps.getRunProperties().getTypeface().getValue();
		if (!(typeface == null))
		{
		  a = convertThemeFontName(docHeader.getTheme(), locale, typeface);
		}
			TextRunProperties rProps = legendDefTxProps.getRunProperties();
		if (rProps != null)
		{
		  color = ((Integer) chartDriver.getTextFillBrush().createFill(rProps.getFill())).intValue();
		}
	  }

	  // Ensure that the font we use in the legend has all of the glyphs it needs.
	  string[] legendTitles = getLegendTitles();
	  StringBuilder allTitles = new StringBuilder();
	  foreach (string title in legendTitles)
	  {
		  if (title != null)
		  {
			  allTitles.append(title);
		  }
	  }
	  // This runs after any theme font has been swapped in, so the font that finally reaches the
	  // legend can draw every title.
	  a = chartDriver.getFontWithGlyphs(a, allTitles.toString());

	  string n = resolveFontStyle(a);

	  // Set the position in the chart for the legend. Last parameter in the below sets vertical alignment
	  // for the corner options. Negative is left aligned. Value of false is vertical align to the left of the
	  // chart if it's left and right if it's at the top or bottom.
	  object[] legendCoords;
	  if ("r".Equals(legendData.getLegendPos()))
	  {
		// The right legend is anchored 66 px from the right edge at 96 DPI (4 × 16.5), which
		// scales to about 103 px at 150 DPI.
		legendCoords = new object[] {Integer.valueOf(chartWidthPx - d2i(4 * 16.5 * getDpiScaleFactor())), Integer.valueOf(d2i(chartHeightPx / 2.0)), Boolean.TRUE};
	  }
	  else if ("l".Equals(legendData.getLegendPos()))
	  {
		legendCoords = new object[] {Integer.valueOf(d2i(CDUtils.inToPx(0.15, renderOptions.dpi))), Integer.valueOf(d2i(chartHeightPx / 2.0)), Boolean.TRUE};
	  }
	  else if ("t".Equals(legendData.getLegendPos()))
	  {
		legendCoords = new object[] {Integer.valueOf(d2i(chartWidthPx / 2.0)), Integer.valueOf(d2i(4 * getDpiScaleFactor())), Boolean.FALSE};
	  }
	  else if ("b".Equals(legendData.getLegendPos()))
	  {
		legendCoords = new object[] {Integer.valueOf(d2i(chartWidthPx / 2.0)), Integer.valueOf(d2i(chartHeightPx - (4 * getDpiScaleFactor()))), Boolean.FALSE};
	  }
	  else if ("tr".Equals(legendData.getLegendPos()))
	  {
		legendCoords = new object[] {Integer.valueOf(chartWidthPx - d2i(CDUtils.inToPx(0.75, renderOptions.dpi))), Integer.valueOf(d2i(chartHeightPx / 2.0)), Boolean.TRUE};
	  }
	  else if ("OVERRIDDEN".Equals(legendData.getLegendPos()))
	  {
		// What CD will try to do if you have left/right thru this legend block instead of above is computing the
		// number of columns, which it does incorrectly since it assumes that every entry is 1cm long (it will be
		// longer so fewer entries will be able to fit in the space we've provided).  There's no easy way around
		// it, so stick with what we know will work and move to the top corner of the legend block.
		Point pos = legendData.getLayoutOverrides().getPositionForShapeSize(chart.getWidth(), chart.getHeight());
		string convLegendPos = chartDriver.getEffectiveLegendPos(legendData);

		// A converted left or right position is laid out vertically. All other positions are laid
		// out horizontally.
		legendCoords = new object[] {Integer.valueOf(d2i(pos.getX())), Integer.valueOf(d2i(pos.getY())), Boolean.valueOf("r".Equals(convLegendPos) || "l".Equals(convLegendPos))};
	  }
	  else
	  {
		// Any position other than the six handled ones stops the render rather than falling back
		// to a default.
		throw new global::java.lang.RuntimeException("Invalid legend position: " + legendData.getLegendPos() + ".");
	  }
	  int xpos = ((Integer) legendCoords[0]).intValue();
	  int ypos = ((Integer) legendCoords[1]).intValue();
	  int legendVert = ((Boolean) legendCoords[2]).booleanValue() ? 1 : 0;

	  // base the default gap around the default font size
	  int iGap = d2i(CDUtils.ptToPx(fontSize, renderOptions.dpi) / 2.0);
	  int iLeftGap = CDUtils.ptToPx(fontSize, renderOptions.dpi); // should be equal to vertical gap size of c. line including the key rectangle
	  int iRightGap = iLeftGap;
	  global::ChartDirector.LegendBox aLegendBox = chart.addLegend(xpos, ypos, legendVert != 0);
	  adjustLegendEntryIconSize(aLegendBox);

	  if ("t".Equals(legendData.getLegendPos()) || "b".Equals(legendData.getLegendPos()))
	  {
		// The 0.75 is an arbitrary number. We break the legend into multiple columns, and too few breaks can cause
		// us to not fit all the content on the provided Shape block. More breaks will use more columns. Too many and
		// we won't use all of the horizontal space. Arbitrary.
	    aLegendBox.setWidth(d2i(0.75 * chartWidthPx));

		// want top/bottom legend aligned with the inside edge of chart plot area
		iGap = 0;
		iLeftGap = 0;

		if ("t".Equals(legendData.getLegendPos()))
		{
		  aLegendBox.setAlignment(global::ChartDirector.Chart.TopCenter);
		}
		else
		{
		  aLegendBox.setAlignment(global::ChartDirector.Chart.BottomCenter);
		}
	  } else if ("OVERRIDDEN".Equals(legendData.getLegendPos())) {
			// need to set box height to this.  We go to the trouble of using the original
			// width/height because centering and wrapping are dependent on width.  The real
			// side-effect is that dimensions are computed properly.
		    Dimension legendDimensions = legendData.getLayoutOverrides().getDimensionsForShapeSize(chart.getWidth(), chart.getHeight());
			aLegendBox.setWidth(legendDimensions.width);
			aLegendBox.setHeight(legendDimensions.height);
	  }
	  // Override spacings replace the default gaps. A -1 entry keeps the default computed above.
	  if ("OVERRIDDEN".Equals(legendData.getLegendPos())) { // custom legend injected
		Font font = getSpecifiedFont(a, fontSize);
			// Set column and line spacing to fit inside of given block
		double[] spacings = setCustomLegendSpacing(aLegendBox, legendData, legendTitles, font, legendVert != 0, CDUtils.ptToPx(fontSize, renderOptions.dpi));
		if (spacings[0] != -1) {
			iGap = d2i(spacings[0]);
		}
		if (spacings[1] != -1) {
			iLeftGap = d2i(spacings[1]);
		}
		if (spacings[2] != -1) {
			iRightGap = d2i(spacings[2]);
		}
	  } else {
		int lRows = 1;
		if (legendVert != 0)
		{
		  // Get a graphics object without actually using one of the main application window ones.
		  // Since we can't draw anything with this, we don't have to pay attention to its size.
		  BufferedImage img = new BufferedImage(1, 1, BufferedImage.TYPE_INT_RGB);

		  // We need to get the width of the legend so that we can get the correct # of rows. The best way to do
		  // this is by using the graphics defaults set up for this chart, which come determined by the
		  // docHeader.getTheme().setMinorTypeface(). Using the main application window graphics would be no different
		  // and we would have to worry about our
		  // docHeader typeface different. But using another new graphics
		  // tied to the actual image is safer.
		  Font font = getSpecifiedFont(a, fontSize);
		  FontMetrics fontMetrics = img.getGraphics().getFontMetrics(font);

		  double lWidest = getWidestTitle(legendTitles, fontMetrics, legendTitles.Length, 1);
		  // Rows are estimated as widest title over 35% of the chart width, rounded up. For
		  // example, 300 / (600 × 0.35) = 1.43 gives 2 rows.
		  lRows = d2i(Math.ceil(lWidest / (chartWidthPx * 0.35)));
		}
		// The vertical key spacing is multiplied by the estimated row count, which gives long
		// entries room to wrap.
		aLegendBox.setKeySpacing(d2i(CDUtils.inToPx(0.04, renderOptions.dpi)), d2i(CDUtils.inToPx(0.09375, renderOptions.dpi)) * lRows);
	  }

	  aLegendBox.setFontStyle(n);
	  aLegendBox.setFontSize(d2i(fontSize * getDpiScaleFactor()));
	  aLegendBox.setKeyBorder(global::ChartDirector.Chart.Transparent);
	  aLegendBox.setBackground(global::ChartDirector.Chart.Transparent, global::ChartDirector.Chart.Transparent);
	  aLegendBox.setMargin(iGap, iLeftGap, iRightGap, iRightGap);

	  aLegendBox.setFontColor(color);

	  // So the legend doesn't squeeze the chart
	  if ("r".Equals(legendData.getLegendPos()) || "l".Equals(legendData.getLegendPos()))
	  {
		// Side legends are capped at 35% of the chart width, the same share the row estimate above
		// assumes.
		aLegendBox.setMaxWidth(d2i(chartWidthPx * 0.35));
	  }

	  // Low performance text width calculator, just to decide # of columns.
	  if (legendVert == 0 && !"OVERRIDDEN".Equals(legendData.getLegendPos())) {
		// Get a graphics object without actually using one of the main application window ones.
		// Since we can't draw anything with this, we don't have to pay attention to its size.
		BufferedImage img = new BufferedImage(1, 1, BufferedImage.TYPE_INT_RGB);

		// We need to get the width of the legend so that we can get the correct # of rows. The best way to do
		// this is by using the graphics defaults set up for this chart, which come determined by the
		// docHeader.getTheme().setMinorTypeface(). Using the main application window graphics would be no different
		// and we would have to worry about our
		// docHeader typeface different. But using another new Graphics(Graphics2D) tied to the actual image is safer.
		Font font = getSpecifiedFont(a, fontSize);
		FontMetrics fontMetrics = img.getGraphics().getFontMetrics(font);
		// With one column per row this measures the widest single entry. If it exceeds the box
		// width, a different column mode is chosen.
		double legWidthSum = getWidestTitle(legendTitles, fontMetrics, legendTitles.Length, 1);
		if (legWidthSum > aLegendBox.getWidth()) {
		  aLegendBox.setCols(-2);
		} else {
		  aLegendBox.setCols(0);
		}
	  }
	}
 
	/// <summary>
	/// Actually runs <seealso cref="#setPos"/> on the stored legend box.
	/// </summary>
private void positionLegend()
	{
	  string legendPos = getLegendData().getLegendPos();
	  global::ChartDirector.LegendBox aLegendBox = chart.getLegend();

	  LayoutOverrides bodyOverrides = chartml.getLegend().getLayoutOverrides();
	  Point autoPos;
	  if (bodyOverrides != null)
	  {
		autoPos = bodyOverrides.getPositionForShapeSize(chartWidthPx, chartHeightPx);
	  }
	  else
	  {
		// Without overrides the position comes from the laid-out box. Point (-1, -1) means the box
		// keeps the position ChartDirector gave it.
		autoPos = getLegendAutoPosition(legendPos, aLegendBox);
	  }

	  if (autoPos.x != -1 && autoPos.y != -1 && autoPos != null)
	  {
		aLegendBox.setPos(autoPos.x, autoPos.y);
	  }
	}

	/// <summary>
	/// Gets a numerical color code, specifying the color for the chart background. First checks the chart markup
	/// for a direct chart color specification. Failing this, it attempts to get the shape properties of the chart.
	/// </summary>
	/// <returns> A color ID (RGB always) for the chart background. </returns>
	/// <seealso cref= ChartML#getCABkgdClr() </seealso>
	/// <seealso cref= ChartML#getChartProps() </seealso>
 protected internal virtual int getBackgroundColor()
	{
	  if (chartml.hasCABkgdClr())
	  {
		// reduces to an rgb color
		return Integer.parseInt(chartml.getCABkgdClr(), 16);
	  }
	  else
	  {
		ShapeProps chartProps = chartml.getChartProps();
		if (chartProps != null && chartProps.getFill() != null)
		{
		  BaseFill baseFill = chartProps.getFill();
			return ((Integer)chartDriver.getFillBrush().createFill(baseFill)).intValue();
		}
		else
		{
		  return RgbColor.WHITE.getColor();
		}
	  }
	}

	/// <summary>
	/// Applies fill colors dependent on general chart properties and defined for various parts of the chart.
	/// (Does NOT include chart background color.)
	/// </summary>
 private void applyFillColorsPostLayout()
	{
	  if (chartml.hasLegend())
	  {
		ShapeProps legendProps = chartml.getLegend().getShapeProperties();
		applyShapeToCdBox(legendProps, chart.getLegend());
	  }
	}
 
	/// <summary>
	/// Draws the frame's borders and fill for whatever was previously created.
	/// </summary>
private void drawFrameBorders()
	{
	  // The border colour is stored without a leading "#", so one is added before it is parsed.
	  int borderColor = new RgbColor("#" + chartml.getBorderColor()).getColor();
	  int borderPxSize = d2i(CDUtils.twipsToPx(chartml.getBorderThicknessTwips(), renderOptions.dpi));

	  if (chartml.isRoundedCorners())
	  {
		chart.setRoundedFrame(global::ChartDirector.Chart.Transparent, 45);
	  }
	  // Rounded corners and the thick frame are independent. A no-line border still keeps rounded
	  // corners.
	  if (!chartml.isBorderNoLine())
	  {
		chart.setThickFrame(borderPxSize, borderColor);
	  }
	}
 
	/// <summary>
	/// Some fonts have themed names, derived through a "+[varName]" in the <seealso cref="ChartML"/> template.
	/// These must be converted to actual font names before loading.
	/// For example, "+mn-ea" becomes "Tahoma".
	/// </summary>
	/// <param name="t"> The current theme in use for the template. </param>
	/// <param name="l"> Locale, for multilingual formatting and such. Can be null. </param>
	/// <param name="str"> The font name, which must be checked, replaced if necessary, and printed out as-is otherwise. </param>
	/// <returns> The font name. </returns>
 public static string convertThemeFontName(net.obteren.document.Theme t, Locale l, string str)
	{
	  // Null, empty and names not starting with '+' come back unchanged. So do '+' codes not
	  // listed below.
	  if (net.obteren.util.StringUtils.isNullOrEmpty(str) || str[0] != '+')
	  {
		// typical case - non-themed font
		return str;
	  }

	  if (str.Equals("+mn-lt"))
	  {
		return t.getFontMinor("minorAscii", l);
	  }
	  if (str.Equals("+mn-cs"))
	  {
		TRAP.trap();
		return t.getFontMinor("minorBidi", l);
	  }
	  if (str.Equals("+mn-ea"))
	  {
		TRAP.trap();
		return t.getFontMinor("minorEastAsia", l);
	  }
	  if (str.Equals("+mj-lt"))
	  {
		TRAP.trap();
		return t.getFontMajor("majorAscii", l);
	  }
	  if (str.Equals("+mj-cs"))
	  {
		TRAP.trap();
		return t.getFontMajor("majorBidi", l);
	  }
	  if (str.Equals("+mj-ea"))
	  {
		TRAP.trap();
		return t.getFontMajor("majorEastAsia", l);
	  }
	  // reaching this point means the theme font is not correctly implemented -- we'll just go back to standard font
	  TRAP.trap();
	  return str;
	}

	/// <summary>
	/// Gets a list of legend titles from the chart data source. If the chart is supposed to have distinctly
	/// colored plot points, as determined by the graph's {@code varyColorsBySer} value, the titles for those
	/// plot points will be returned. Otherwise, the data source's list of series will be used. Series with
	/// a maximum of 1 plot points are exempt from the former rule and will produce the same behavior as the latter.
	/// </summary>
	/// <returns> A list of legend entries to render if this chart has a legend. </returns>
private string[] getLegendTitles()
	{
	  // Chart nodes and graph data sets are paired by index, up to the shorter list. A non-Graph
	  // node still uses up its index.
	  java.util.List graphs = data.graphs();
	  ArrayList nodes = chartml.getChartNodes();
	  for (int nodeNum = 0; nodeNum < nodes.size() && nodeNum < graphs.size(); nodeNum++)
	  {
		if (!(nodes.get(nodeNum) is Graph))
		{
		  continue;
		}

		Graph graphML = (Graph) nodes.get(nodeNum);
		IGraphDataSet graphDS = (IGraphDataSet) graphs.get(nodeNum);

		// Check whether the graph has varyColorsOneBySer. If so, the graph must have exactly one series and the
		// legend entries should consist of point labels (names) for that one series. Otherwise, hand it off
		// to the data source.
		if (graphML.isVaryColorsOneSer())
		{
		  if (graphDS.getNumSeries() == 1)
		  {
			java.util.ArrayList names = new java.util.ArrayList();
			try
			{
			  foreach (IChartPlotPoint plotPoint in ((IChartSeries) graphDS.getSeries().get(0)).getPlotPoints())
			  {
				names.add(plotPoint.getString(0));
			  }
			}
			catch (IllegalOperationException)
			{
			  // If the point strings can't be read, only this graph is skipped and the loop moves
			  // on.
			  continue;
			}
			if (!names.isEmpty())
			{
			  return (string[]) names.toArray(new string[0]);
			}
		  }
		}
	  }
	  // catches "else" above, varyColorsOneBySer being false, various failure and incorrect usage cases
	  return data.getLegendTitles();
	}
 
	/// <summary>
	/// Attempts to replace the given font with the system font specified by name, if it matches one.
	/// </summary>
	/// <param name="a"> The name or family of the font to be processed. </param>
	/// <returns> A key to use for the font. </returns>
internal virtual string resolveFontStyle(string a)
	{
	  if (net.obteren.util.StringUtils.isNullOrEmpty(a))
	  {
		return a;
	  }
	  if (resolvedFontStyles.containsKey(a))
	  {
		return (string) resolvedFontStyles.get(a);
	  }


	  string style = a;

	  // On .NET the lookup is skipped, so the style is always the requested name there.
	  if (!net.obteren.env.SystemWrapper.isDotNet())
	  {
		Font f = findSystemFont(a);

		if (f != null)
		{
		  try
		  {
			// This reflects into JDK internals to read the platform font name. Any failure is
			// swallowed, and the requested name is then used as the style.
			global::java.lang.Class clazz = global::java.lang.Class.forName("sun.font.FontUtilities");
			object fu = clazz.getDeclaredMethod("getFont2D", new global::java.lang.Class[] {global::ikvm.@internal.ClassLiteral<java.awt.Font>.Value}).invoke(null, new object[] {f});
			global::java.lang.reflect.Field plat = global::java.lang.Class.forName("sun.font.PhysicalFont").getDeclaredField("platName");
			plat.setAccessible(true);
			string platform = (string) plat.get(fu);
			if (!net.obteren.util.StringUtils.isNullOrEmpty(platform))
			{
			  style = platform;
			}
		  } catch (global::System.Exception) {
		  }
		}
	  }

	  // Results are cached whether or not the lookup changed anything, so each name is resolved at
	  // most once per driver.
	  resolvedFontStyles.put(a, style);
	  return style;
	}

	/// <summary>
	/// Sets the size of the samples in the chart legend. This is neccessary if there are line graphs, since
	/// ChartDirector will take up a lot of vertical room if the default value is not overwritten.
	/// </summary>
	/// <param name="a"> The legend box in question. After a call to this function it will have a different key size. </param>
private void adjustLegendEntryIconSize(global::ChartDirector.LegendBox a)
	{
	  a.setLineStyleKey();
	  // The key is 6 pt wide. If any graph is a line graph it becomes 18 pt wide so the line
	  // sample shows, while the height stays 6 pt.
	  int keySize = 6;
	  foreach (IGraphDataSet graphDS in data.graphs())
	  {
		if ("line".Equals(graphDS.getGraphBaseType()))
		{
		  keySize *= 3;
		  break;
		}
	  }
	  a.setKeySize(CDUtils.ptToPx(keySize, renderOptions.dpi), CDUtils.ptToPx(6, renderOptions.dpi));
	}

	/// <summary>
	/// Attempts to locate the specified font, if our allFonts array has it. Otherwise a new font of that name is created.
	/// </summary>
	/// <param name="a"> The name of the font. Should have some match in {@link #allFonts}.
	/// </param>
	/// <param name="b"> The specified size of the font. </param>
	/// <returns> The matching font, scaled for the DPI. </returns>
private Font getSpecifiedFont(string a, double b)
	{
	  if (log.isDebugEnabled())
	  {
		log.debug("Legend find font " + a + ":" + b);
	  }
	  Font f = findSystemFont(a);

	  if (f == null)
	  {
		// An unmatched name still gives a Font, which AWT may back with a fallback face, so the
		// text measurements still work.
		f = new Font(a, Font.PLAIN, d2i(b));
	  }

	  // The size is scaled by DPI here. Callers pass unscaled point sizes, so the measurements
	  // match the scaled legend font.
	  f = f.deriveFont((float) (b * getDpiScaleFactor()));

	  if (log.isDebugEnabled())
	  {
		log.debug("Legend found font " + f);
	  }
	  return f;
	}
 
	/// <summary>
	/// Sets legend layout and position, and font size and typeface, from custom legend overrides.
	/// </summary>
	/// <param name="lb"> ChartDirector instance of the legend. </param>
	/// <param name="ld"> Obteren chart data instance of the legend, from which layout values are pulled. </param>
	/// <param name="lt"> The text of each option. We mess with the font to make sure that we can get the correct length, and
	/// we assume there are no duplicate keys; pray our estimate of the length comes true. If it doesn't self-correcting
	/// will take effect (more columns if d.n.fit and the option is enabled).
	/// </param>
	/// <param name="st"> The text font </param>
	/// <param name="lb2">  Whether or not the legend is on its side. </param>
	/// <param name="ptot"> The conversion multiplier from points to pixels --  should be equal to dpi / 72. </param>
	/// <returns> The upper, lower (left, right) and upper (left, right) spacings, respectively (or -1 if not applicable)
	/// in an array. </returns>
private double[] setCustomLegendSpacing(global::ChartDirector.LegendBox lb, LegendData ld, string[] lt, Font st, bool lb2, double ptot)
	{
	  int lso2 = lb2 ? 1 : 0;
	  Dimension legendDim = ld.getLayoutOverrides().getDimensionsForShapeSize(chart.getWidth(), chart.getHeight());

	  BufferedImage img = new BufferedImage(1, 1, BufferedImage.TYPE_INT_RGB);
	  FontMetrics fontMetrics = img.getGraphics().getFontMetrics(st);
	  int largeMult = lso2 == 0 ? 1 : lt.Length;
	  int columns = lso2 == 0 ? lt.Length : 1;

	  if (lso2 == 0)
	  {
		// Columns are halved (rounded up) and rows doubled until the widest row fits. For example,
		// with 5 titles: columns 5→3→2→1 and rows 1→2→4→8, after which rows are clamped to 5.
		while (columns > 1 && getWidestTitle(lt, fontMetrics, largeMult, columns) > legendDim.width)
		{
		  largeMult *= 2;
		  // d2i truncates, so adding 0.5 rounds up. For example, 3 / 2.0 + 0.5 = 2.0 gives 2, and
		  // 5 / 2.0 + 0.5 = 3.0 gives 3.
		  columns = d2i(columns / 2.0 + 0.5);
		}
	  }
	  // Doubling can overshoot the entry count, so rows and columns are capped at the number of
	  // titles.
	  if (largeMult > lt.Length)
	  {
		largeMult = lt.Length;
	  }
	  if (columns > lt.Length)
	  {
		columns = lt.Length;
	  }
	  double leftOffsetDistance, upperSpacing, leftSpacing, rightSpacing, spaceAvail;
	  if (lso2 != 0)
	  {
		lb.setKeySize(st.getSize());
		// In a vertical legend every entry gets one row of font height. What is left over is split
		// above and below each entry. For example, height 200, size 12 and 5 entries give (200 −
		// 60) / 5 / 2 = 14.
		spaceAvail = legendDim.height - (st.getSize() * largeMult);

		upperSpacing = (spaceAvail / largeMult / 2);
		leftOffsetDistance = d2i(upperSpacing);

		float tmp = 0f;
		rightSpacing = tmp;
		leftSpacing = tmp;

		lb.setKeySpacing(d2i(upperSpacing), d2i(upperSpacing));
	  }
	  else
	  {
		lb.setCols(columns);
		lb.setHeight(st.getSize() * largeMult);
		// The free width is shared between columns, half on each side of an entry. The key width,
		// in pixels from the font size, is then added back for the right spacing, and subtracted
		// again to get the left spacing.
		spaceAvail = (double)(legendDim.width - getWidestTitle(lt, fontMetrics, largeMult, columns));
		upperSpacing = (spaceAvail / columns);
		double rightSpacingDistance = (upperSpacing / 2);
		double spaceAfterText = legendDim.height - (st.getSize() * largeMult);

		if (largeMult > 0)
		{
		  spaceAfterText = (double)(spaceAfterText / largeMult / 2);
		}
		leftOffsetDistance = d2i(spaceAfterText);


		rightSpacing = (double)(rightSpacingDistance + CDUtils.ptToPx(st.getSize(), renderOptions.dpi) / 2);
		leftSpacing = (double)(rightSpacing - CDUtils.ptToPx(st.getSize(), renderOptions.dpi));

		lb.setKeySpacing(d2i(rightSpacingDistance), d2i(spaceAfterText));
	  }

	  // The caller reads this order as iGap, iLeftGap and iRightGap, so changing the order changes
	  // which legend margins are set.
	  return new double[] {rightSpacing, leftSpacing, leftOffsetDistance};
	}

	/// <returns> The width of the widest row in the legend, with at most the given number of columns and the given
	/// number of rows. Vertical text is not supported. </returns>
private double getWidestTitle(string[] sss, FontMetrics fm, int rows, int columns)
	{
	  double maxTitleSize = 0;
	  for (int i = 0; i < rows; i++)
	  {
		// Row i holds entries i*columns up to the next row, and a short last row is taken as it
		// is. For example, with 5 titles and 2 columns, row 2 is only title 4.
		int itemNo = i*columns;
		if (itemNo > sss.Length)
		{
		  continue;
		}
		string tempTitle = string.Join(" ", (string[]) java.util.Arrays.copyOfRange(sss, itemNo, Math.min(itemNo + columns, sss.Length)));
		// Each column also gets one font-size-worth of pixels for its key icon. That is why a
		// single entry measures wider than its text alone.
		double widthSum = fm.stringWidth(tempTitle) + (CDUtils.ptToPx(fm.getFont().getSize(), renderOptions.dpi) * columns);

		if (widthSum > maxTitleSize)
		{
		  maxTitleSize = widthSum;
		}
	  }
	  return maxTitleSize;
	}

	/// <summary>
	/// Retrieves the AWT {@link Font} object corresponding to the given name or family.
	/// In practice, the name will be something like <code>Lucida Sans Unicode</code> and the family
	/// will be something like <code>Lucida Sans</code>. <seealso cref="Font#getFontName()"/> describes fonts.
	/// <para>This method also caches results so that all instances of a font will produce a single object reference.</para>
	/// </summary>
	/// <param name="a"> The name or family to search for. </param>
	/// <returns> The AWT object, or null if not found. </returns>
internal virtual Font findSystemFont(string a)
	{
	  if (net.obteren.util.StringUtils.isNullOrEmpty(a))
	  {
		return null;
	  }

	  if (resolvedFonts.containsKey(a))
	  {
		return (Font) resolvedFonts.get(a);
	  }

	  foreach (Font f in allFonts)
	  {
		// The first font in allFonts whose full name or family matches wins, so the order of the
		// enumerated fonts decides any ties.
		if (a.Equals(f.getFontName()) || a.Equals(f.getFamily()))
		{
		  resolvedFonts.put(a, f);
		  return f;
		}
	  }

	  // Misses are cached as null too. containsKey above then stops the font list from being
	  // scanned again for an unknown name.
	  resolvedFonts.put(a, null);
	  return null;
	}

	/// <returns> the data about the legend, or null if not present in this chart. </returns>
public virtual LegendData getLegendData()
	{
	  return legendData;
	}
 
	/// <summary>
	/// Gets the automatic position for a legend, if the chart does not have one overridden. This aims to mimic
	/// the behavior in Microsoft Office Word.
	/// </summary>
	/// <param name="a"> The legend position in ChartML file. </param>
	/// <param name="b"> The ChartDirector legend box instance. </param>
	/// <returns> A point object, -1 as X or Y coordinates if not to be overridden. </returns>
	/// <seealso cref= net.obteren.chart.chartml.Legend#getLegendPos() </seealso>
private Point getLegendAutoPosition(string a, global::ChartDirector.LegendBox b)
	{
	  Point posA = new Point(-1, -1);

	  if ("r".Equals(a) || "l".Equals(a) || "t".Equals(a))
	  {
		int iyPos = b.getTopY();
		int legendHeight = b.getHeight();

		if ("r".Equals(a) || "l".Equals(a))
		{
		  // Side legends are centred on their anchor by moving up half their height, and never
		  // above the top edge.
		  iyPos = Math.max(iyPos - d2i(legendHeight / 2.0), 0);
		}

		// An overlaid title does not push the legend down. A non-overlaid one adds its height, and
		// for a top legend its top offset too.
		if (hasChartTitleData() && !getChartTitleData().isTitleOverlay())
		{
		  global::ChartDirector.TextBox titleBox = getChartTitleData().getTitleBox();
		  if ("t".Equals(a))
		  {
			iyPos += titleBox.getTopY() + titleBox.getHeight();
		  }
		  else
		  {
			iyPos += titleBox.getHeight();
		  }
		}

		posA.x = b.getLeftX();
		posA.y = iyPos;
	  }

	  if ("r".Equals(a))
	  {
		// The box is moved first, so the width read next belongs to the repositioned legend.
		b.setPos(posA.x, posA.y);
		int legendWidth = b.getWidth();
		int legendPadding = d2i(8 * getDpiScaleFactor());

		// The right legend is kept 8 px (scaled by DPI) from the right edge. For example, 600 −
		// 120 − 8 = 472 at 96 DPI.
		posA.x = (chartWidthPx - legendWidth - legendPadding);
		posA.y = b.getTopY();
	  }

	  return posA;
	}
 
	/// <returns> Whether or not this driver has data on the chart title. </returns>
	/// <seealso cref= #getChartTitleData() </seealso>
public virtual bool hasChartTitleData()
	{
	  return chartTitleData != null;
	}

	/// <returns> {@link ChartTitleData} for this chart, or null if the chart has no title or otherwise doesn't support it. </returns>
public virtual ChartTitleData getChartTitleData()
	{
	  return chartTitleData;
	}
 
	/// <summary>
	/// Applies the shape's properties to the ChartDirector box rendered in this chart.
	/// This includes colors from its fill and outline's fill.
	/// </summary>
	/// <seealso cref= #createFillColor(BaseFill, Rectangle2D.Double) </seealso>
private void applyShapeToCdBox(ShapeProps a, global::ChartDirector.Box b)
	{
	  Rectangle2D.Double boxRectangle = chartWrapper.cdBoxToRectangle(b);

	  int fillColor = createFillColor(a.getFill(), boxRectangle);
	  OutlineProps border = a.getOutlineProps();
	  if (border != null)
	  {
		int borderColor = createFillColor(border.getFill(), boxRectangle);
		// The outline width is converted from twips to pixels at the render DPI and then made into
		// a flat ChartDirector border.
		int transWidth = d2i(CDUtils.twipsToPx(border.getWidthTwips(), getDPI()));
		int flatWidth = global::ChartDirector.Chart.flatBorder(transWidth);

		b.setBackground(fillColor, borderColor, flatWidth);
	  }
	  else
	  {
		b.setBackground(fillColor, DrawingColorProperty.TRANSPARENT);
	  }
	}

	/// <summary>
	/// Uses the chart driver's fill brush to get the color id of the fill within the given bounds.
	/// </summary>
private int createFillColor(BaseFill a, Rectangle2D.Double b)
	{
		return ((Integer)chartDriver.getFillBrush().createFill(a, b)).intValue();
	}

	/// <returns> The chart width in pixels, derived from {@link ChartProvider.RenderOptions#widthTwips}. </returns>
public virtual int getChartWidthPx()
	{
	  // This reads only the render options, so it leaves out the border width that render adds to
	  // the cached size.
	  return d2i(CDUtils.twipsToPx(renderOptions.widthTwips, renderOptions.dpi));
	}

	/// <returns> The chart height in pixels, derived from {@link ChartProvider.RenderOptions#heightTwips}. </returns>
public virtual int getChartHeightPx()
	{
	  return d2i(CDUtils.twipsToPx(renderOptions.heightTwips, renderOptions.dpi));
	}
 
	/// <summary>
	/// Uses the chart driver's fill brush to get the proper color id.
	/// </summary>
 private int createFillColor(BaseFill a)
	{
		return ((Integer)chartDriver.getFillBrush().createFill(a)).intValue();
	}

	/// <returns> The wrapper around the ChartDirector chart. </returns>
public virtual CDBaseChartWrapper getChart()
	{
	  return chartWrapper;
	}

	/// <summary>
	/// Creates a new instance with the specified parameters.
	/// </summary>
	/// <param name="icmlc"> The carrier object for obtaining the {@code ChartML} configuration. </param>
	/// <param name="icds"> The data to be rendered. </param>
	/// <param name="i1"> The chart width in twips. </param>
	/// <param name="i2"> The chart height in twips. </param>
	/// <param name="i3"> The chart resolution desired. </param>
	/// <param name="dh"> The document theme data. </param>
	/// <param name="l"> The locale to drive number formatting and such. </param>
public CDDriver(IChartMLCarrier icmlc, IChartDataSet icds, int i1, int i2, int i3, DocHeader dh, Locale l) : this(icmlc, icds, new ChartProvider.RenderOptions(i1, i2, i3), dh, l)
	{
	}

	/// <summary>
	/// Prepare the chart and draw it to an image stream.
	/// </summary>
	/// <param name="i"> The image type of the newly rendered chart. </param>
	/// <exception cref="TemplateParseException"> If the chart has no nodes or its type is not supported. </exception>
public virtual ByteArrayInputStream render(int i)
	{
	  // The markup is parsed on each call to render, not in the constructor, so every field set
	  // below depends on this step and render has to run before the layout helpers are used.
	  chartml = new ChartML(chartXmlData, docHeader);

	  // width/height + white space
	  chartWidthPx = d2i(CDUtils.twipsToPx(renderOptions.widthTwips, renderOptions.dpi));
	  chartHeightPx = d2i(CDUtils.twipsToPx(renderOptions.heightTwips, renderOptions.dpi));

	  // The border width is added on top of the twips-derived size, so these cached fields can be
	  // larger than getChartWidthPx/getChartHeightPx, which work only from the render options.
	  chartWidthPx += chartml.getBorderWidthPx();
	  chartHeightPx += chartml.getBorderWidthPx();

	  // An empty node list would make the cast of node 0 below fail, so it is turned into a
	  // TemplateParseException that carries the raw chart XML.
	  if (chartml.getChartNodes().size() == 0)
	  {
		throw new global::net.obteren.format.TemplateParseException("No chart nodes in chartml.\n\n" + chartXmlData.getChartXml(), global::net.obteren.format.TemplateParseException.TYPE_PARSE_ERROR);
	  }

	  // Only the first node picks the chart type, and it must be a Graph or the cast throws.
	  string baseChartType = ((Graph) chartml.getChartNodes().get(0)).getName();
	  cdChartType = CDChartDriver.getChartDirectorChartType(baseChartType);
	  // Graph specific actions, including legends, need to be configured here so we can use dependent
	  // metrics in a later method.
	  try
	  {
		// The chart driver has to exist before the title and legend steps, because both read its
		// brushes, its default font and its glyph lookup.
		chartDriver = CDChartDriver.createDriver(cdChartType, this);
	  }
	  catch (CDChartDriver.UnsupportedChartDirectorChartTypeException u)
	  {
		CDChartDriver.UnsupportedChartDirectorChartTypeException e = u;
		throw new global::net.obteren.format.TemplateParseException("Charts of type " + baseChartType + " are not yet supported in this version of ObriTro.", e, global::net.obteren.format.TemplateParseException.TYPE_PARSE_ERROR);
	  }

	  chart = chartDriver.startChart(chartWidthPx, chartHeightPx);
	  chart.setAntiAlias(renderOptions.antiAlias, global::ChartDirector.Chart.AntiAlias);
	  chartWrapper = new CDBaseChartWrapper(chart);
		// The title is added before renderPrelayout so the chart driver's layout can allow for the
		// space the title box takes.
		if (chartml.hasChartTitle())
	  {
		ChartTitle ct = chartml.getChartTitle();

		string str = getMarkupBuilder().parseChartMLTextBody(ct.getTextBody(), false);
		setChartTitle(str);
	  }
	  chartDriver.renderPrelayout();



	  // The legend is configured after pre-layout but before layoutLegend, so ChartDirector sizes
	  // the box with the font, spacing and column settings made in drawLegend.
	  if (chartml.hasLegend())
	  {
		drawLegend(chartDriver.getDefaultLegendFont());
	  }

	  // Get the positioning of the chart.
	  chart.layoutLegend();
	  chartDriver.renderPostlayout();

	  // The final position can only be worked out after renderPostlayout, because
	  // getLegendAutoPosition reads the laid-out box's top, left, width and height.
	  if (hasLegend())
	  {
		positionLegend();
	  }

	  // start background
	  // this needs chart size but legend size does not change after the chart is chartDriver.renderPostlayout()
	  chartDriver.applyBackground(getBackgroundColor());
	  // end background
	  // colors apply post-layout
	  applyFillColorsPostLayout();

	  if (chartml.hasUserShapes())
	  {
		ChartML.UserShapes us = chartml.getUserShapes();
		if (us.hasTextBoxes())
		{
		  ArrayList boxes = us.getTextBoxes();
		  foreach (net.obteren.chart.chartml.TextBox box in boxes)
		  {
			// Text box anchors are fractions of the final chart size. For example, 0.25 on a 600
			// px wide chart gives x = 150.
			int boxX = d2i(box.getFromX() * chart.getWidth());
			int boxY = d2i(box.getFromY() * chart.getHeight());
			string text = getMarkupBuilder().parseChartMLTextBody(box.getNdTxBody(), false, 10);

			// 10 pt text minimum - for text boxes built with pen and ruler, this is the font size
			chart.addText(boxX, boxY, text, "", 10 * getDpiScaleFactor());
		  }
		}
	  }

	  // Frame borders are drawn last, just before the image is made, so they are not covered by
	  // fills applied earlier.
	  drawFrameBorders();
	  ByteArrayInputStream chartFile = ChartDirectorWrapper.makeChart(chart, i, renderOptions.dpi);
	  // Temporary files are removed only after makeChart has produced the bytes. A failed delete
	  // is ignored so it cannot throw away a finished image.
	  foreach (File file in chartDriver.filesToRemove)
	  {
		try
		{
		  file.delete();
		}
		catch (global::java.lang.Exception)
		{
		  TRAP.trap();
		}
	  }
	  return chartFile;
	}

	/// <returns> The chart driver. </returns>
	public virtual CDChartDriver getChartDriver()
	{
	  return chartDriver;
	}
	
	/// <summary>
	/// Configuration of the chart title per ChartML settings.
	/// </summary>
	/// <seealso cref= CDDriver#hasChartTitleData() </seealso>
	/// <seealso cref= CDDriver#getChartTitleData() </seealso>
public class ChartTitleData : global::java.lang.Object
{
	  /// <summary>
	  /// The text of the chart title as CDML.
	  /// </summary>
	private string cdml;
	  /// <summary>
	  /// Whether the chart title is overlaid on the chart. </summary>
	private bool titleOverlay;
	  /// <summary>
	  /// If set to {@code true}, there's a direct layout specification to help produce the location
	  /// for the chart title. </summary>
	private bool edgeModeManualLayout;
	  /// <summary>
	  /// The rendered chart title box, if any specified. </summary>
	private global::ChartDirector.TextBox titleBox;

public ChartTitleData()
	  {
		  titleOverlay = false;
		  titleBox = null;
	  }

	  /// <returns> Whether or not the chart title is to be overlaid with anything else. </returns>
public virtual bool isTitleOverlay()
	  {
		  return titleOverlay;
	  }

	  /// <summary>
	  /// Updates the {@link #titleOverlay} flag. </summary>
	  /// <param name="b"> The new value. </param>
public virtual void setTitleOverlay(bool b)
	  {
		  int val = b ? 1 : 0;
		  titleOverlay = val != 0;
	  }

	  /// <returns> Whether the title has a manual layout position in its ChartML data. </returns>
public virtual bool isEdgeModeManualLayout()
	  {
		  return edgeModeManualLayout;
	  }

	  /// <summary>
	  /// Sets the edge mode layout flag; see {@link #isEdgeModeManualLayout()}  for details </summary>
	  /// <param name="b"> The new flag value. </param>
public virtual void setEdgeModeManualLayout(bool b)
	  {
		  int val = b ? 1 : 0;
		  edgeModeManualLayout = val != 0;
	  }

	  /// <returns> The graphics object for the rendered title box, if present. </returns>
public virtual global::ChartDirector.TextBox getTitleBox()
	  {
		  return titleBox;
	  }

	  /// <summary>
	  /// Updates this class with a new title box object, presumably from a new value for the chart title. </summary>
	  /// <param name="tb"> The new TextBox object. </param>
public virtual void setTitleBox(global::ChartDirector.TextBox tb)
	  {
		  titleBox = tb;
	  }

	  /// <returns> The CDML text of the chart title. </returns>
public virtual string getCDML()
	  {
		  return cdml;
	  }

	  /// <summary>
	  /// Update the CDML value that is being processed as the chart title. </summary>
	  /// <param name="str"> The new value. </param>
public virtual void setCDML(string str)
	  {
		  cdml = str;
	  }
}

  /// <summary>
  /// Configuration of the legend, from the ChartML fields.
  /// </summary>
  /// <seealso cref= CDDriver#getLegendData() </seealso>
public class LegendData : global::java.lang.Object
  {
	/// <summary>
	/// The legend position, ostensibly one of 'tr', 'r', 'l', 't', 'b' or 'OVERRIDDEN'. See
	/// <seealso cref="net.obteren.chart.chartml.Legend#getLegendPos()"/>.
	/// </summary>
	private string legendPos;
	/// <summary>
	/// The flag for whether to treat a legend as an overlay or not.
	/// </summary>
	private bool legendOverlay;
	/// <summary>
	/// Layout data for the legend.
	/// </summary>
	private net.obteren.format.drawingml.shape.LayoutOverrides layoutOverrides;

	/// <returns> The {@link LayoutOverrides} supported in the current legend. </returns>
	  public virtual net.obteren.format.drawingml.shape.LayoutOverrides getLayoutOverrides()
	  {
		  return layoutOverrides;
	  }

public LegendData()
	  {
	  }

	  /// <summary>
	  /// Sets the <seealso cref="#legendOverlay"/> flag. </summary>
	  /// <param name="b"> The new flag value. </param>
public virtual void setLegendOverlay(bool b)
	  {
		  int val = b ? 1 : 0;
		  legendOverlay = val != 0;
	  }

	  /// <summary>
	  /// Sets the legend position; see {@link #legendPos} for valid parameters. </summary>
	  /// <param name="str"> The new string value. </param>
public virtual void setLegendPos(string str)
	  {
		  legendPos = str;
	  }

	  /// <returns> The <seealso cref="#legendPos"/> value, see there for paramerters. </returns>
public virtual string getLegendPos()
	  {
		  return legendPos;
	  }

	  /// <summary>
	  /// Sets the layout overrides for this legend. </summary>
	  /// <param name="lo"> The new override object to use. </param>
public virtual void setLayoutOverrides(net.obteren.format.drawingml.shape.LayoutOverrides lo)
	  {
		  layoutOverrides = lo;
	  }

	  /// <returns> Whether or not this legend's <seealso cref="#isLegendOverlay()"/> value was set to true. </returns>
public virtual bool isLegendOverlay()
	  {
		  return legendOverlay;
	  }
}
    }
}
