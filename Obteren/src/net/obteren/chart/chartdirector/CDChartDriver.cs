/*
 * Drives the rendering of one chart through the ChartDirector library and serves as the shared
 * base for the XY and pie drivers. Static tables map OpenXML chart element names to one of two
 * ChartDirector chart kinds, and createDriver turns that kind into the matching subclass bound to
 * a CDDriver. Each instance collects datasets, then derives fills, data label markup and fonts
 * from the base driver's chart markup, document theme, locale and DPI. Font choice goes through
 * one formatter shared by every instance and falls back step by step to fonts that the local
 * graphics environment reports. Subclasses supply startChart and the pre-layout and post-layout
 * rendering steps.
 */
using System;
namespace net.obteren.chart.chartdirector
{
	public abstract class CDChartDriver : java.lang.Object
	{
		public static net.obteren.env.Logger log;

		public const string CHART_TYPE_XY = "XYChart";

		public const string CHART_TYPE_PIE = "PieChart";

		/// <summary>
		/// Element names recognised as XY charts, filled once by the static constructor and
		/// afterwards only read by getChartDirectorChartType.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static)]
		private static java.util.ArrayList xyTypes;

		/// <summary>
		/// Pie element names, filled and used the same way as xyTypes.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static)]
		private static java.util.ArrayList pieTypes;

		/// <summary>
		/// Source of the chart markup, theme, locale, DPI and data for every derived value; set by
		/// the constructor.
		/// </summary>
		protected internal CDDriver baseDriver;

		/// <summary>
		/// No method in this class assigns this field, but getChartArea and applyBackground need it
		/// to be set.
		/// </summary>
		protected internal ChartDirector.BaseChart chart;

		/// <summary>
		/// Null until the first addDataSet call, whose dataset type decides which collection kind
		/// is created.
		/// </summary>
		protected internal CDDataSetTools.DataSetCollection datasets;

		/// <summary>
		/// Static, so it is shared by every instance; embedded fonts added by getFontWithGlyphs
		/// stay registered for later calls.
		/// </summary>
		private static net.obteren.xmlreport.TextFormatter formatter;

		[IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/io/File;>;")]
		protected internal java.util.ArrayList filesToRemove;

		public abstract ChartDirector.BaseChart startChart(int i1, int i2);

		/// <exception cref="net.obteren.format.TemplateParseException"></exception>
		protected internal abstract void renderPrelayout();

		protected internal abstract void renderPostlayout();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void __clinit()
		{
		}

		/// <summary>
		/// The first dataset fixes the collection kind by exact class match, so a subclass of
		/// either dataset type matches neither. Later datasets of any type join that same
		/// collection. If the first one matches neither kind, datasets stays null, TRAP.trap is
		/// called, and the next call tries again.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 96, 104, 114, 109, 114, 171, 104, 142, 103})]
		public virtual void addDataSet(CDDataSetTools.DataSet cddstds)
		{
			if (datasets == null)
			{
				if (java.lang.Object.instancehelper_equals(java.lang.Object.instancehelper_getClass(cddstds), ikvm.@internal.ClassLiteral<CDDataSetTools.XYCategoryGraphDataSet>.Value))
					datasets = new CDDataSetTools.XYCategoryGraphDataSetCollection();
				else if (java.lang.Object.instancehelper_equals(java.lang.Object.instancehelper_getClass(cddstds), ikvm.@internal.ClassLiteral<CDDataSetTools.XYScatterGraphDataSet>.Value))
					datasets = new CDDataSetTools.XYScatterGraphDataSetCollection();
			}
			if (datasets != null)
				datasets.add(cddstds);
			else
				net.obteren.env.TRAP.trap();
		}

		/// <summary>
		/// Returns null until a dataset has been added.
		/// </summary>
		public virtual CDDataSetTools.DataSetCollection getDatasets()
		{
			return datasets;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(304)]
		public virtual ColorPalette getColorPalette()
		{
			// Builds a new palette, and through getFillBrush a new fill factory, on every call.
			return new ColorPalette(baseDriver.getChartML(), getFillBrush());
		}

		/// <summary>
		/// Converts through CDUtils.twipsToPx at the base driver's DPI, then drops the fractional
		/// part of the double result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(352)]
		public virtual int twipsToPx(int i)
		{
			return IKVM.Runtime.ByteCodeHelper.d2i(CDUtils.twipsToPx(i, baseDriver.getDPI()));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(312)]
		public virtual java.lang.Integer createFill(net.obteren.format.drawingml.color.BaseFill bf, java.awt.geom.Rectangle2D.Double rdd)
		{
			// The cast assumes the fill factory returns an Integer from this overload.
			return (java.lang.Integer)getFillBrush().createFill(bf, rdd);
		}

		/// <summary>
		/// Starts from the declared font, or the locale default when the declared name is null or
		/// blank, and swaps in an installed fallback if that font is missing. With no text to
		/// cover, that is the answer. Otherwise the formatter picks a font holding the text's
		/// glyphs, starting from it. If that yields nothing usable, it retries from the locale
		/// default and finally falls back to an installed font. Example: declared "   " with
		/// content "abc" makes the default the primary font, and the formatter's answer is returned
		/// if it is installed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {98, 103, 98, 112, 98, 104, 135, 107, 130, 105, 120, 105, 120, 98, 169})]
		internal static string resolveFontForText(java.util.Locale loc, string declared, string mixedContent, net.obteren.xmlreport.TextFormatter fmt)
		{
			string defaultFont = CDUtils.getDefaultFontName(loc);
			string primary = declared;
			if (primary == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(primary)))
				primary = defaultFont;
			if (!isFontAvailable(primary))
				primary = chooseAvailableFallback(defaultFont);
			if (mixedContent == null || java.lang.String.instancehelper_isEmpty(mixedContent))
				return primary;
			// Only reached with non-empty text; a refined name counts as unusable when it is null,
			// blank after trimming, or not installed.
			string refined = fmt.getFontWithGlyphs(primary, mixedContent);
			if (refined == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(refined)) || !isFontAvailable(refined))
			{
				string fromDefault = fmt.getFontWithGlyphs(defaultFont, mixedContent);
				if (fromDefault != null && !java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(fromDefault)) && isFontAvailable(fromDefault))
					return fromDefault;
				return chooseAvailableFallback(defaultFont);
			}
			return refined;
		}

		/// <summary>
		/// Matches by exact, case-sensitive equality against each installed font's face name or
		/// family name, so "arial" does not match "Arial". Each call reads the full font list
		/// again.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 72, 112, 98, 120, 124, 2, 198})]
		private static bool isFontAvailable(string name)
		{
			if (name == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(name)))
				return false;
			java.awt.Font[] all = java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getAllFonts();
			int fontCount = all.Length;
			for (int i = 0; i < fontCount; i++)
			{
				java.awt.Font f = all[i];
				if (java.lang.String.instancehelper_equals(name, f.getFontName()) || java.lang.String.instancehelper_equals(name, f.getFamily()))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Tries the preferred name, then three fixed names in order, then the first font the
		/// environment lists. When no fonts are listed at all, it returns the preferred name even
		/// though that font is unavailable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {120, 104, 130, 127, 0, 112, 105, 3, 198, 108, 102, 140})]
		private static string chooseAvailableFallback(string preferred)
		{
			if (isFontAvailable(preferred))
				return preferred;
			string[] tryNames = new string[] { "SansSerif", "Dialog", "Calibri" };
			foreach (string t in tryNames)
			{
				if (isFontAvailable(t))
					return t;
			}
			java.awt.Font[] all = java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getAllFonts();
			if (all.Length > 0)
				return all[0].getFontName();
			return preferred;
		}

		/// <summary>
		/// A new factory is built on every call from this driver and the document theme, after the
		/// factory's static setup call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(316)]
		public virtual CDFillBrushFactory getFillBrush()
		{
			CDFillBrushFactory.__clinit();
			return new CDFillBrushFactory(this, baseDriver.getDocHeader().getTheme());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(324)]
		public virtual CDLabelMarkupBuilder getMarkupBuilder()
		{
			return new CDLabelMarkupBuilder(getFillBrush(), baseDriver.getDpiScaleFactor());
		}

		/// <summary>
		/// Run properties come from the label's own text properties when it has them, otherwise
		/// from the chart style's data label style. If the chosen source has none, an empty buffer
		/// is returned. The flag and string pass straight to the markup builder, with 0 as its
		/// numeric argument.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 60, 66, 150, 107, 174, 135, 99, 136})]
		public virtual java.lang.StringBuffer getDatalabelStyleCdml(net.obteren.chart.chartml.DataLabelProps dlp, bool b, string str)
		{
			int i = (b?1:0);
			net.obteren.chart.chartml.ChartStyle.StyleDefinition asd = baseDriver.getChartML().getChartStyle().dataLabelStyle;
			net.obteren.format.drawingml.shape.TextRunProperties trp;
			if (dlp != null && dlp.hasDefTxProps())
				trp = dlp.getTextProperties().getRunProperties();
			else
				trp = asd.getTextProperties();
			if (trp == null)
				return new java.lang.StringBuffer();
			return getMarkupBuilder().processRunProperties(trp, (double)0f, (i != 0), str);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {38, 232, 57, 235, 72, 103})]
		public CDChartDriver(CDDriver cdd) : base()
		{
			filesToRemove = new java.util.ArrayList();
			this.baseDriver = cdd;
		}

		/// <summary>
		/// Builds a sample string from the first value of every plot point plus each series title,
		/// taking only graphs with exactly three column descriptions. It then asks the shared
		/// formatter for a font covering those characters, starting from the locale default. The
		/// result is returned directly, without the availability checks in resolveFontForText, and
		/// this method does not register embedded fonts itself.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {50, 108, 167, 134, 110, 110, 105, 102, 101, 122, 110, 105, 109, 135, 191, 19, 2, 98, 242, 59, 235, 72, 125, 229, 47, 233, 85, 114, 111})]
		public virtual string getDefaultLegendFont()
		{
			net.obteren.chart.datasource.IChartDataSet cds = baseDriver.getChartDataSet();
			java.util.List graphs = cds.graphs();
			string graphData = "";
			for (int d = 0; d < graphs.size(); d++)
			{
				net.obteren.chart.datasource.IGraphDataSet gds = (net.obteren.chart.datasource.IGraphDataSet)graphs.get(d);
				net.obteren.chart.datasource.ChartColumnMetaData[] cols = gds.getColumnMetaData();
				if (cols.Length != 3)
					continue;
				java.util.Iterator i = gds.getSeries().iterator();
				while (i.hasNext())
				{
					IChartSeries s = (IChartSeries)i.next();
					net.obteren.chart.datasource.IChartPlotPoint[] cps = s.getPlotPoints();
					for (int j = 0; j < cps.Length; j++)
					{
						net.obteren.chart.datasource.IChartPlotPoint cp = cps[j];
						// A plot point whose first value is not a string aborts the whole search
						// with a RuntimeException wrapping the cause.
						try
						{
							graphData = new java.lang.StringBuilder().append(graphData).append(cp.getString(0)).toString();
						}
						catch (net.obteren.util.IllegalOperationException ioe)
						{
							string message = "Unexpected non-string value.";
							throw new java.lang.RuntimeException(message, ioe);
						}
					}
					graphData = new java.lang.StringBuilder().append(graphData).append(s.getTitle()).toString();
				}
			}
			string defaultFont = CDUtils.getDefaultFontName(baseDriver.getLocale());
			string fn = formatter.getFontWithGlyphs(defaultFont, graphData);
			return fn;
		}

		/// <summary>
		/// Registers the document's embedded fonts with the shared formatter whenever the header
		/// lists any, then resolves with the driver's locale; str1 is the declared font and str2
		/// the text the font must cover.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {90, 108, 120, 144})]
		public virtual string getFontWithGlyphs(string str1, string str2)
		{
			net.obteren.document.DocHeader docHeader = baseDriver.getDocHeader();
			if (docHeader != null && docHeader.embedFonts != null && !docHeader.embedFonts.isEmpty())
				formatter.addEmbedFonts(docHeader.embedFonts);
			return resolveFontForText(baseDriver.getLocale(), str1, str2, formatter);
		}

		/// <summary>
		/// Keeps only scatter datasets, in collection order, in a new collection; the driver's own
		/// collection is unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 114, 102, 127, 1, 116, 98})]
		public virtual CDDataSetTools.XYScatterGraphDataSetCollection getScatterDatasets()
		{
			CDDataSetTools.XYScatterGraphDataSetCollection retSet = new CDDataSetTools.XYScatterGraphDataSetCollection();
			java.util.Iterator it = datasets.datasets.iterator();
			while (it.hasNext())
			{
				object o = it.next();
				if (o is CDDataSetTools.XYScatterGraphDataSet)
					retSet.add((CDDataSetTools.XYScatterGraphDataSet)o);
			}
			return retSet;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 122, 102, 127, 1, 104, 108, 98})]
		public virtual CDDataSetTools.XYCategoryGraphDataSetCollection getCategoryDatasets()
		{
			// Same filter as getScatterDatasets, keeping only category datasets.
			CDDataSetTools.XYCategoryGraphDataSetCollection retSet = new CDDataSetTools.XYCategoryGraphDataSetCollection();
			java.util.Iterator it = datasets.datasets.iterator();
			while (it.hasNext())
			{
				object o = it.next();
				if (o is CDDataSetTools.XYCategoryGraphDataSet)
					retSet.add((CDDataSetTools.DataSet)o);
			}
			return retSet;
		}

		/// <exception cref="java.lang.IllegalArgumentException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 138, 99, 112, 109, 102, 109, 102})]
		public static string getChartDirectorChartType(string str)
		{
			// Exact, case-sensitive lookup: "barChart" gives XYChart and "doughnutChart" gives
			// PieChart. An unlisted name such as "radarChart" gives null, which createDriver then
			// rejects. Null input throws instead.
			if (str == null)
			{
				string s = "OpenXML chart element cannot be null.";
				throw new java.lang.IllegalArgumentException(s);
			}
			if (CDChartDriver.xyTypes.contains(str))
				return CHART_TYPE_XY;
			if (CDChartDriver.pieTypes.contains(str))
				return CHART_TYPE_PIE;
			return null;
		}

		/// <exception cref="net.obteren.chart.chartdirector.CDChartDriver.UnsupportedChartDirectorChartTypeException"></exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 156, 109, 105, 109, 105})]
		public static CDChartDriver createDriver(string str, CDDriver cdd)
		{
			// Only the two constant strings are accepted; null or any other value, including a
			// null from getChartDirectorChartType, throws the unsupported-type exception.
			if (java.lang.String.instancehelper_equals(CDChartDriver.CHART_TYPE_XY, str))
				return new CDXYChartDriver(cdd);
			if (java.lang.String.instancehelper_equals(CDChartDriver.CHART_TYPE_PIE, str))
				return new CDPieChartDriver(cdd);
			string a = "Invalid chart type";
			throw new CDChartDriver.UnsupportedChartDirectorChartTypeException(a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(308)]
		public virtual java.lang.Integer createFill(net.obteren.format.drawingml.color.BaseFill bf)
		{
			// Same as the two-argument overload but without a bounding rectangle.
			return (java.lang.Integer)getFillBrush().createFill(bf);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(320)]
		public virtual CDFillBrushFactory getTextFillBrush()
		{
			// Like getFillBrush, but builds the text variant of the fill factory.
			CDFillBrushFactory.CDTextFillBrush.__clinit();
			return new CDFillBrushFactory.CDTextFillBrush(this, baseDriver.getDocHeader().getTheme());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(343)]
		public virtual java.lang.StringBuffer getDatalabelStyleCdml(net.obteren.chart.chartml.DataLabelProps dlp, bool b)
		{
			int i = (b?1:0);
			// No text is passed for font or markup selection.
			return getDatalabelStyleCdml(dlp, (i != 0), null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(347)]
		public virtual java.lang.StringBuffer getDatalabelStyleCdml(net.obteren.chart.chartml.DataLabelProps dlp)
		{
			// The flag defaults to true.
			return getDatalabelStyleCdml(dlp, true, null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 242, 102, 115, 115, 108, 108})]
		public virtual java.awt.geom.Rectangle2D.Double getChartArea()
		{
			// The local variable shadows the field, so the chart is reached through this.chart.
			// The rectangle always sits at the origin with the chart's full width and height.
			java.awt.geom.Rectangle2D.Double chart = new java.awt.geom.Rectangle2D.Double();
			chart.width = this.chart.getWidth();
			chart.height = this.chart.getHeight();
			chart.x = 0f;
			chart.y = 0f;
			return chart;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {160, 251, 110})]
		protected internal virtual void applyBackground(int i)
		{
			this.chart.setBackground(i);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {161, 5, 103, 110, 111, 110, 112, 183, 101, 102, 101, 102, 102, 102, 101, 134})]
		protected internal virtual string getEffectiveLegendPos(CDDriver.LegendData cddld)
		{
			// Takes the smallest of four distances, checked left, right, bottom, top, so ties go
			// to the earlier check. Example: left 0.7, width 0.2, top 0.1, height 0.3 give
			// distLeft 0.3, distRight 0.9, distTop 0.9 and distBottom 0.4, so "r" is returned. If
			// any percentage is NaN, the minimum is NaN, no comparison holds, and the final "r" is
			// returned.
			net.obteren.format.drawingml.shape.LayoutOverrides lo = cddld.getLayoutOverrides();
			double distLeft = (double)(1f - lo.getLeftPercent());
			double distRight = (double)(lo.getLeftPercent() + lo.getWidthPercent());
			double distTop = (double)(1f - lo.getTopPercent());
			double distBottom = (double)(lo.getTopPercent() + lo.getHeightPercent());
			double minDist = java.lang.Math.min(distBottom, java.lang.Math.min(distLeft, java.lang.Math.min(distRight, distTop)));
			if (minDist == distLeft)
				return "r";
			if (minDist == distRight)
				return "l";
			if (minDist == distBottom)
				return "t";
			if (minDist == distTop)
				return "b";
			return "r";
		}

		[IKVM.Attributes.LineNumberTable(new byte[] {3, 239, 73, 106, 112, 112, 112, 112, 144, 106, 112, 112, 240, 71})]
		static CDChartDriver()
		{
			// Runs once before the class is first used and sets the logger, the shared formatter
			// and both name tables that the lookup and font methods depend on.
			log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<CDChartDriver>.Value);
			xyTypes = new java.util.ArrayList();
			pieTypes = new java.util.ArrayList();
			formatter = new net.obteren.xmlreport.TextFormatter(0, null);
			// xyTypes = {"barChart","lineChart","areaChart","scatterChart","bubbleChart"}
			xyTypes.add("barChart");
			xyTypes.add("lineChart");
			xyTypes.add("areaChart");
			xyTypes.add("scatterChart");
			xyTypes.add("bubbleChart");
			// pieTypes = {"pieChart","pie3DChart","doughnutChart"}
			pieTypes.add("pieChart");
			pieTypes.add("pie3DChart");
			pieTypes.add("doughnutChart");
		}

		/// <summary>
		/// Thrown by createDriver when the chart kind is neither of the two constants.
		/// </summary>
		[System.Serializable]
		public class UnsupportedChartDirectorChartTypeException : net.obteren.env.ObterenException
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[] {160, 177, 104})]
			public UnsupportedChartDirectorChartTypeException() : base()
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[] {160, 181, 105})]
			public UnsupportedChartDirectorChartTypeException(string str) : base(str)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[] {160, 185, 106})]
			public UnsupportedChartDirectorChartTypeException(string str, System.Exception t) : base(str, t)
			{
			}

			[IKVM.Attributes.HideFromJava]
			protected UnsupportedChartDirectorChartTypeException(System.Runtime.Serialization.SerializationInfo arg_1, System.Runtime.Serialization.StreamingContext arg_2) : base(arg_1, arg_2)
			{
			}
		}
	}
}
