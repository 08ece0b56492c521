/*
 * Edits a DrawingML chart part held as XML text. The constructor parses the string into a document
 * and keeps its c:chart element. Each public setter finds or creates the elements it needs, then
 * rewrites one attribute or subtree, and buildString serializes the result. An absent element is
 * inserted at a child index found by counting which of its earlier siblings are present, so new
 * nodes follow the order the chart schema sets. Axes are chosen by axPos, series by their order
 * value, and chart groups by type, bar direction and axis side; DataLabelSettings and
 * ScaleSettings carry caller values into setDataLabels and setAxisScale.
 */
#pragma warning disable 1591

namespace net.obteren.chart.chartml
{
	/// <summary>
	/// Wraps one parsed chartSpace document. Every setter changes that document in place, so the
	/// effects of several calls add up until buildString is called. Most setters start from
	/// ndChart, so the input must contain /c:chartSpace/c:chart.
	/// </summary>
	public class TinyChartML : global::java.lang.Object
	{
		public static void __clinit()
		{
		}

		/// <summary>
		/// Counts the chart-group children of element; plotArea is the only argument passed. The
		/// XPath compares name() with prefixed names, so only groups written with the c prefix are
		/// counted. A null list counts as zero. setPlotBackgroundColor uses the count to place spPr
		/// after every group.
		/// </summary>
		private int getNumCharts(global::net.obteren.env.xml.TinyElement element)
		{
			global::net.obteren.env.xml.TinyList charts = element.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "*[name() = 'c:areaChart' or name() = 'c:area3DChart' or name() = 'c:barChart' or name() = 'c:bar3DChart' or name() = 'c:bubbleChart' or name() = 'c:doughnutChart' or name() = 'c:lineChart' or name() = 'c:line3DChart' or name() = 'c:ofPieChart' or name() = 'c:pieChart' or name() = 'c:pie3DChart' or name() = 'c:radarChart' or name() = 'c:scatterChart' or name() = 'c:stockChart' or name() = 'c:surfaceChart' or name() = 'c:surface3DChart']");
			if (charts == null)
				return 0;
			return charts.size();
		}

		/// <summary>
		/// Counts the category, date, series and value axis children, matched by prefixed name in
		/// the same way as getNumCharts. serAx is counted here even though getAxis never returns
		/// it, because every axis kind sits ahead of plotArea's spPr and needs its own slot.
		/// </summary>
		private int getNumAx(global::net.obteren.env.xml.TinyElement element)
		{
			global::net.obteren.env.xml.TinyList axes = element.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "*[name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:serAx' or name() = 'c:valAx']");
			if (axes == null)
				return 0;
			return axes.size();
		}

		/// <summary>
		/// Returns the chart's legend, creating it when absent. pos starts at 1 for the plotArea
		/// child, which the schema places ahead of legend, then adds one for each optional earlier
		/// sibling that is present. For example, a chart holding title, autoTitleDeleted and
		/// plotArea gives pos 3, so the legend lands right after plotArea. setLegendPos and both
		/// legend font setters call this, so whichever runs first creates the legend and the others
		/// reuse it.
		/// </summary>
		private global::net.obteren.env.xml.TinyElement getOrCreateLegend()
		{
			global::net.obteren.env.xml.TinyElement legend = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:legend");
			if (legend == null)
			{
				int pos = 1;
				if (this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title") != null)
					pos++;
				if (this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:autoTitleDeleted") != null)
					pos++;
				if (this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:pivotFmts") != null)
					pos++;
				if (this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:view3D") != null)
					pos++;
				if (this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:floor") != null)
					pos++;
				if (this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:sideWall") != null)
					pos++;
				if (this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:backWall") != null)
					pos++;
				legend = this.ndChart.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "legend");
			}
			return legend;
		}

		/// <summary>
		/// Counts the children of element that have local name `name` in namespace uri. The prefix
		/// "ns" is bound to uri only for this query, so the document's own prefix does not matter;
		/// for "ser" the expression is "ns:ser". A null list counts as zero. The count is used to
		/// step past repeated children such as legendEntry and ser when computing insert positions.
		/// </summary>
		private int getNumChild(global::net.obteren.env.xml.TinyElement element, string uri, string name)
		{
			global::net.obteren.env.xml.TinyList children = element.selectNodes("ns", uri, new global::java.lang.StringBuilder().append(new global::java.lang.StringBuilder().append(new global::java.lang.StringBuilder().append("ns").append(":").toString()).append(name).toString()).toString());
			if (children == null)
				return 0;
			return children.size();
		}

		/// <summary>
		/// Returns the first category, date or value axis in plotArea whose axPos val equals
		/// axisSide, or null when none matches; series axes are never returned. Every axis setter
		/// uses the result without a null check, so axisSide must name an axis the chart has. When
		/// two axes share a side, only the first in document order can be reached.
		/// </summary>
		private global::net.obteren.env.xml.TinyElement getAxis(string axisSide)
		{
			return (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='").append(axisSide).append("')]").toString());
		}

		/// <summary>
		/// Returns the min or max child of scaling, creating it after logBase and orientation when
		/// absent, with max ahead of min. Any old val is removed.
		/// </summary>
		private global::net.obteren.env.xml.TinyElement getOrCreateScalingBound(global::net.obteren.env.xml.TinyElement scaling, string name)
		{
			// The name is appended to "c:", so callers pass a bare local name, either "min" or
			// "max".
			global::net.obteren.env.xml.TinyElement bound = (global::net.obteren.env.xml.TinyElement)scaling.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("c:").append(name).toString());
			if (bound == null)
			{
				int pos = 0;
				if (scaling.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:logBase") != null)
					pos++;
				if (scaling.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:orientation") != null)
					pos++;
				// Only min checks for an existing max. When setAxisScale creates both in one call,
				// min comes first and is then pushed back by max. With only orientation present,
				// min goes in at index 1, then max also goes in at index 1, which gives
				// orientation, max, min.
				if ("min".Equals(name) && scaling.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:max") != null)
					pos++;
				bound = scaling.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", name);
			}
			// Clearing val here lets each caller add the new value with addAttribute without
			// leaving an old or duplicate one.
			if (bound.containsAttribute("val"))
				bound.removeAttribute("val");
			return bound;
		}

		/// <summary>
		/// Parses the chart XML from its UTF-8 bytes and keeps a reference to
		/// /c:chartSpace/c:chart. If that path is absent, ndChart stays null, and any setter that
		/// starts from it fails on first use.
		/// </summary>
		public TinyChartML(string sChartSpace)
		{
			this.docChartSpace = global::net.obteren.env.xml.TinyDocument.load(new global::java.io.ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(sChartSpace, "UTF8")));
			this.ndChart = (global::net.obteren.env.xml.TinyElement)this.docChartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart");
		}

		/// <summary>
		/// Serializes the document with all edits made so far. The instance can still be edited
		/// afterwards, and a later call serializes the later state.
		/// </summary>
		public virtual string buildString()
		{
			return this.docChartSpace.buildString(false);
		}

		/// <summary>
		/// Replaces the whole content of the chart title with one rich-text paragraph. The title is
		/// created as the first child of c:chart when absent. fontFace and fontPts are optional: a
		/// null leaves out the latin element or the sz attribute.
		/// </summary>
		public virtual void setChartTitle(string chartTitle, string fontFace, global::java.lang.Float fontPts)
		{
			global::net.obteren.env.xml.TinyElement title = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title");
			if (title == null)
				title = this.ndChart.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "title");
			global::net.obteren.env.xml.TinyList children = title.children();
			global::java.util.Iterator iter = children.iterator();
			// The loop does its work in the step expression: each child is removed as it is
			// returned, so everything under title is cleared before the rebuild and the loop body
			// stays empty.
			for (; iter.hasNext(); ((global::net.obteren.env.xml.TinyNode)iter.next()).remove())
			{
			}
			// Builds tx/rich, then bodyPr, then a single a:p whose pPr/defRPr comes before the
			// run. addElement appends, so the order of these calls is the order in the output.
			global::net.obteren.env.xml.TinyElement rich = title.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "tx").addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "rich");
			rich.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			global::net.obteren.env.xml.TinyElement para = rich.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "p");
			global::net.obteren.env.xml.TinyElement defRPr = para.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "pPr").addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "defRPr");
			if (!object.ReferenceEquals(fontFace, null))
				defRPr.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "latin").addAttribute("typeface", fontFace);
			// sz is in hundredths of a point: fontPts 14.5 gives 1450. The float product is
			// truncated to an int, so any fraction below a hundredth of a point is dropped.
			if (!object.ReferenceEquals(fontPts, null))
				defRPr.addAttribute("sz", new global::java.lang.Integer(global::IKVM.Runtime.ByteCodeHelper.f2i(fontPts.floatValue() * 100f)).toString());
			// The title text is stored as the text of a single a:r/a:t run.
			para.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "r").addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "t").setText(chartTitle);
		}

		/// <summary>
		/// Sets the chart border width on chartSpace/spPr/a:ln, creating spPr and ln when absent.
		/// pos starts at 1 for the c:chart child, which comes before spPr, and adds one for each
		/// optional earlier sibling. With lang and roundedCorners present, pos is 3.
		/// </summary>
		public virtual void setBorderThickness(int twips)
		{
			global::net.obteren.env.xml.TinyElement chartSpace = (global::net.obteren.env.xml.TinyElement)this.docChartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace");
			global::net.obteren.env.xml.TinyElement spPr = (global::net.obteren.env.xml.TinyElement)chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
			if (spPr == null)
			{
				int pos = 1;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:date1904") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:lang") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:roundedCorners") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:style") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:clrMapOvr") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:pivotSource") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:protection") != null)
					pos++;
				spPr = chartSpace.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "spPr");
			}
			// ln is placed after any xfrm, geometry and fill already in spPr. Each else-if chain
			// counts at most one, because custGeom and prstGeom are alternatives and so are the
			// six fill kinds. For an spPr holding only the solidFill from setBackgroundColor, pos
			// is 1, so ln follows the fill.
			global::net.obteren.env.xml.TinyElement line = (global::net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
			if (line == null)
			{
				int pos = 0;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:xfrm") != null)
					pos++;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:custGeom") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstGeom") != null)
					pos++;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:gradFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pattFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:grpFill") != null)
					pos++;
				line = spPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "ln");
			}
			// w is replaced rather than added twice. Its value is the number Convert.twipsToEmu
			// returns for twips, written as a decimal string.
			if (line.containsAttribute("w"))
				line.removeAttribute("w");
			line.addAttribute("w", new global::java.lang.StringBuilder().append(string.Empty).append(global::net.obteren.util.Convert.twipsToEmu(twips)).toString());
		}

		/// <summary>
		/// Sets the border colour using the same spPr and ln lookup as setBorderThickness, so width
		/// and colour set in either order share one ln. The colour goes into ln/solidFill/srgbClr,
		/// and each of those is created as the first child of its parent when absent. color is
		/// written exactly as given.
		/// </summary>
		public virtual void setBorderColor(string color)
		{
			global::net.obteren.env.xml.TinyElement chartSpace = (global::net.obteren.env.xml.TinyElement)this.docChartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace");
			global::net.obteren.env.xml.TinyElement spPr = (global::net.obteren.env.xml.TinyElement)chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
			if (spPr == null)
			{
				int pos = 1;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:date1904") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:lang") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:roundedCorners") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:style") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:clrMapOvr") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:pivotSource") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:protection") != null)
					pos++;
				spPr = chartSpace.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "spPr");
			}
			global::net.obteren.env.xml.TinyElement line = (global::net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
			if (line == null)
			{
				int pos = 0;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:xfrm") != null)
					pos++;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:custGeom") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstGeom") != null)
					pos++;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:gradFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pattFill") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:grpFill") != null)
					pos++;
				line = spPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "ln");
			}
			// When ln has no solidFill, one is inserted at index 0 of ln; ln's other children stay
			// where they are.
			global::net.obteren.env.xml.TinyElement fill = (global::net.obteren.env.xml.TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
			if (fill == null)
				fill = line.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "solidFill");
			global::net.obteren.env.xml.TinyElement rgb = (global::net.obteren.env.xml.TinyElement)fill.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:srgbClr");
			if (rgb == null)
				rgb = fill.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "srgbClr");
			// Removing val first makes a repeated call overwrite the colour instead of adding a
			// second val attribute.
			if (rgb.containsAttribute("val"))
				rgb.removeAttribute("val");
			rgb.addAttribute("val", color);
		}

		/// <summary>
		/// Sets the chart area fill at chartSpace/spPr/solidFill/srgbClr. spPr is found or created
		/// exactly as in the border setters, so all three share one spPr.
		/// </summary>
		public virtual void setBackgroundColor(string color)
		{
			global::net.obteren.env.xml.TinyElement chartSpace = (global::net.obteren.env.xml.TinyElement)this.docChartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace");
			global::net.obteren.env.xml.TinyElement spPr = (global::net.obteren.env.xml.TinyElement)chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
			if (spPr == null)
			{
				int pos = 1;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:date1904") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:lang") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:roundedCorners") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:style") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:clrMapOvr") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:pivotSource") != null)
					pos++;
				if (chartSpace.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:protection") != null)
					pos++;
				spPr = chartSpace.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "spPr");
			}
			global::net.obteren.env.xml.TinyElement fill = (global::net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
			// solidFill's position counts only xfrm and one geometry, so the fill lands ahead of
			// any ln. If setBorderThickness ran first, spPr holds only ln, and the fill goes in at
			// index 0 before it. If this runs first, the later ln counts the fill and goes in at
			// index 1. Either order gives fill, then ln.
			if (fill == null)
			{
				int pos = 0;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:xfrm") != null)
					pos++;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:custGeom") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstGeom") != null)
					pos++;
				fill = spPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "solidFill");
			}
			global::net.obteren.env.xml.TinyElement rgb = (global::net.obteren.env.xml.TinyElement)fill.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:srgbClr");
			if (rgb == null)
				rgb = fill.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "srgbClr");
			if (rgb.containsAttribute("val"))
				rgb.removeAttribute("val");
			rgb.addAttribute("val", color);
		}

		/// <summary>
		/// Sets the plot area fill at plotArea/spPr/solidFill/srgbClr, following the same fill and
		/// colour steps as setBackgroundColor. plotArea is read from ndChart without a null check,
		/// so the chart must have one.
		/// </summary>
		public virtual void setPlotBackgroundColor(string color)
		{
			global::net.obteren.env.xml.TinyElement plotArea = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:plotArea");
			global::net.obteren.env.xml.TinyElement spPr = (global::net.obteren.env.xml.TinyElement)plotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
			if (spPr == null)
			{
				// spPr goes after layout, every chart group, every axis and dTable. For layout,
				// one barChart and two axes, pos is 1 + 1 + 2 = 4.
				int pos = 0;
				if (plotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:layout") != null)
					pos++;
				// These are counts, not flags, because a plot area can hold several chart groups
				// and several axes, and each one takes its own slot ahead of spPr.
				pos += this.getNumCharts(plotArea);
				pos += this.getNumAx(plotArea);
				if (plotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dTable") != null)
					pos++;
				spPr = plotArea.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "spPr");
			}
			global::net.obteren.env.xml.TinyElement fill = (global::net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
			if (fill == null)
			{
				int pos = 0;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:xfrm") != null)
					pos++;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:custGeom") != null)
					pos++;
				else if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstGeom") != null)
					pos++;
				fill = spPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "solidFill");
			}
			global::net.obteren.env.xml.TinyElement rgb = (global::net.obteren.env.xml.TinyElement)fill.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:srgbClr");
			if (rgb == null)
				rgb = fill.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "srgbClr");
			if (rgb.containsAttribute("val"))
				rgb.removeAttribute("val");
			rgb.addAttribute("val", color);
		}

		/// <summary>
		/// Sets legendPos on the legend, creating the legend when absent. A missing legendPos child
		/// is created as the first child of the legend.
		/// </summary>
		public virtual void setLegendPos(string pos)
		{
			// getOrCreateLegend may create the legend right here, so setting a position on a chart
			// without a legend also adds one.
			global::net.obteren.env.xml.TinyElement legend = this.getOrCreateLegend();
			global::net.obteren.env.xml.TinyElement legendPos = (global::net.obteren.env.xml.TinyElement)legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:legendPos");
			// A new legendPos becomes the first child of the legend. Existing legendEntry, layout
			// and text children keep their places after it.
			if (legendPos == null)
				legendPos = legend.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "legendPos");
			legendPos.removeAttribute("val");
			// pos is written exactly as given; nothing checks it against a set of allowed
			// positions.
			legendPos.addAttribute("val", pos);
		}

		/// <summary>
		/// Removes the legend together with its position, entries and text settings; the call does
		/// nothing when there is no legend. A later legend setter starts again from a fresh, empty
		/// legend.
		/// </summary>
		public virtual void removeLegend()
		{
			global::net.obteren.env.xml.TinyElement legend = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:legend");
			if (legend != null)
				legend.remove();
		}

		/// <summary>
		/// Sets the legend font by walking legend/txPr/a:p/a:pPr/a:defRPr/a:latin, creating each
		/// absent level at its ordered position, then replacing typeface. setLegendFontSize walks
		/// the same path to defRPr, so face and size end up on one defRPr whatever the call order.
		/// </summary>
		public virtual void setLegendFontFace(string fontFace)
		{
			global::net.obteren.env.xml.TinyElement legend = this.getOrCreateLegend();
			global::net.obteren.env.xml.TinyElement txPr = (global::net.obteren.env.xml.TinyElement)legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
			if (txPr == null)
			{
				// txPr goes after legendPos, every legendEntry, then layout, overlay and spPr. For
				// example, legendPos, two legendEntry elements and overlay give pos 4.
				int pos = 0;
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:legendPos") != null)
					pos++;
				pos += this.getNumChild(legend, "http://schemas.openxmlformats.org/drawingml/2006/chart", "legendEntry");
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:layout") != null)
					pos++;
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:overlay") != null)
					pos++;
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr") != null)
					pos++;
				txPr = legend.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "txPr");
				// A new txPr gets bodyPr as its first child, so the paragraph inserted below has
				// something to follow.
				txPr.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			}
			global::net.obteren.env.xml.TinyElement para = (global::net.obteren.env.xml.TinyElement)txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p");
			if (para == null)
			{
				// pos starts at 1 to step past that bodyPr. An lstStyle, when present, sits
				// between bodyPr and the paragraph and adds one more.
				int pos = 1;
				if (txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lstStyle") != null)
					pos++;
				para = txPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "p");
			}
			global::net.obteren.env.xml.TinyElement pPr = (global::net.obteren.env.xml.TinyElement)para.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pPr");
			// pPr is inserted as the first child of a:p, ahead of any runs or end-paragraph
			// properties.
			if (pPr == null)
				pPr = para.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "pPr");
			global::net.obteren.env.xml.TinyElement defRPr = (global::net.obteren.env.xml.TinyElement)pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:defRPr");
			if (defRPr == null)
			{
				// defRPr goes after the spacing, bullet and tab children of pPr. Each else-if
				// chain counts one slot for a group of alternatives, such as buClrTx or buClr. For
				// example, lnSpc, buSzPct and tabLst give pos 3.
				int pos = 0;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lnSpc") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcBef") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcAft") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClrTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClr") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPct") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPts") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFontTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFont") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buNone") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buAutoNum") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buChar") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buBlip") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:tabLst") != null)
					pos++;
				defRPr = pPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "defRPr");
			}
			global::net.obteren.env.xml.TinyElement latin = (global::net.obteren.env.xml.TinyElement)defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:latin");
			if (latin == null)
			{
				// latin goes after ln, one fill, one effect container, highlight, one underline
				// line and one underline fill. For example, solidFill and uLn present give pos 2,
				// so latin follows both.
				int pos = 0;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:gradFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pattFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:grpFill") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:effectLst") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:effectDag") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:highlight") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uLnTx") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uLn") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uFillTx") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uFill") != null)
					pos++;
				latin = defRPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "latin");
			}
			// An existing typeface is removed before the new one is added, so repeated calls
			// replace the font.
			if (latin.containsAttribute("typeface"))
				latin.removeAttribute("typeface");
			latin.addAttribute("typeface", fontFace);
		}

		/// <summary>
		/// Walks the same legend path as setLegendFontFace down to defRPr, then sets sz to pts
		/// times 100, truncated: 9 gives 900 and 10.25 gives 1025. No latin element is created
		/// here.
		/// </summary>
		public virtual void setLegendFontSize(float pts)
		{
			global::net.obteren.env.xml.TinyElement legend = this.getOrCreateLegend();
			global::net.obteren.env.xml.TinyElement txPr = (global::net.obteren.env.xml.TinyElement)legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
			if (txPr == null)
			{
				// The txPr position is counted exactly as in setLegendFontFace. Whichever of the
				// two runs first creates txPr with its bodyPr, and the other reuses it.
				int pos = 0;
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:legendPos") != null)
					pos++;
				pos += this.getNumChild(legend, "http://schemas.openxmlformats.org/drawingml/2006/chart", "legendEntry");
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:layout") != null)
					pos++;
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:overlay") != null)
					pos++;
				if (legend.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr") != null)
					pos++;
				txPr = legend.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "txPr");
				txPr.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			}
			global::net.obteren.env.xml.TinyElement para = (global::net.obteren.env.xml.TinyElement)txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p");
			if (para == null)
			{
				int pos = 1;
				if (txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lstStyle") != null)
					pos++;
				para = txPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "p");
			}
			global::net.obteren.env.xml.TinyElement pPr = (global::net.obteren.env.xml.TinyElement)para.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pPr");
			if (pPr == null)
				pPr = para.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "pPr");
			global::net.obteren.env.xml.TinyElement defRPr = (global::net.obteren.env.xml.TinyElement)pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:defRPr");
			if (defRPr == null)
			{
				int pos = 0;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lnSpc") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcBef") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcAft") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClrTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClr") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPct") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPts") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFontTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFont") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buNone") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buAutoNum") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buChar") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buBlip") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:tabLst") != null)
					pos++;
				defRPr = pPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "defRPr");
			}
			if (defRPr.containsAttribute("sz"))
				defRPr.removeAttribute("sz");
			defRPr.addAttribute("sz", new global::java.lang.Integer(global::IKVM.Runtime.ByteCodeHelper.f2i(pts * 100f)).toString());
		}

		/// <summary>
		/// Replaces the text of the title on the axis at axisSide. title's position starts at 3 for
		/// axId, scaling and axPos, which come first, and adds delete, majorGridlines and
		/// minorGridlines when present. With delete and majorGridlines, pos is 5.
		/// </summary>
		public virtual void setAxisTitle(string axisSide, string axisTitle)
		{
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyElement title = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title");
			if (title == null)
			{
				int pos = 3;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines") != null)
					pos++;
				title = axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "title");
			}
			global::net.obteren.env.xml.TinyElement tx = (global::net.obteren.env.xml.TinyElement)title.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx");
			if (tx == null)
				tx = title.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "tx");
			global::net.obteren.env.xml.TinyElement rich = (global::net.obteren.env.xml.TinyElement)tx.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:rich");
			// Both rich and strRef are removed, so the title ends up with only the new rich text
			// and no cell reference. Removing rich also drops any font set earlier on this title,
			// so call setAxisTitleFontFace and setAxisTitleFontSize after this method.
			if (rich != null)
				rich.remove();
			global::net.obteren.env.xml.TinyNode strRef = tx.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:strRef");
			if (strRef != null)
				strRef.remove();
			rich = tx.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "rich");
			// The new paragraph has no pPr. The axis title font setters later insert one at index
			// 0, ahead of the a:r run.
			rich.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			global::net.obteren.env.xml.TinyElement text = rich.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "p").addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "r").addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "t");
			text.setText(axisTitle);
		}

		/// <summary>
		/// Sets the axis title font on title/tx/rich/a:p/a:pPr/a:defRPr/a:latin, reusing whatever
		/// setAxisTitle built and creating any absent level. If the axis had no title, this creates
		/// one that holds an empty paragraph and no text run.
		/// </summary>
		public virtual void setAxisTitleFontFace(string axisSide, string fontFace)
		{
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyElement title = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title");
			if (title == null)
			{
				// The title is placed as in setAxisTitle: after the three leading axis children
				// and any delete and gridline elements.
				int pos = 3;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines") != null)
					pos++;
				title = axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "title");
			}
			global::net.obteren.env.xml.TinyElement tx = (global::net.obteren.env.xml.TinyElement)title.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx");
			if (tx == null)
				tx = title.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "tx");
			global::net.obteren.env.xml.TinyElement rich = (global::net.obteren.env.xml.TinyElement)tx.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:rich");
			// Unlike setAxisTitle, an existing rich is kept, so its text survives. A new rich gets
			// bodyPr first so the paragraph can follow it.
			if (rich == null)
			{
				rich = tx.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "rich");
				rich.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			}
			global::net.obteren.env.xml.TinyElement para = (global::net.obteren.env.xml.TinyElement)rich.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p");
			if (para == null)
			{
				// pos starts at 1 for bodyPr, and lstStyle adds one when present; for rich built
				// by setAxisTitle, the paragraph already exists and this branch is skipped.
				int pos = 1;
				if (rich.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lstStyle") != null)
					pos++;
				para = rich.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "p");
			}
			global::net.obteren.env.xml.TinyElement pPr = (global::net.obteren.env.xml.TinyElement)para.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pPr");
			if (pPr == null)
				pPr = para.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "pPr");
			global::net.obteren.env.xml.TinyElement defRPr = (global::net.obteren.env.xml.TinyElement)pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:defRPr");
			if (defRPr == null)
			{
				// The defRPr slot is counted the same way as for the legend, and each group of
				// bullet alternatives takes at most one slot.
				int pos = 0;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lnSpc") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcBef") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcAft") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClrTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClr") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPct") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPts") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFontTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFont") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buNone") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buAutoNum") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buChar") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buBlip") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:tabLst") != null)
					pos++;
				defRPr = pPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "defRPr");
			}
			global::net.obteren.env.xml.TinyElement latin = (global::net.obteren.env.xml.TinyElement)defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:latin");
			if (latin == null)
			{
				// latin's slot counts ln, a fill, an effect container, highlight and the two
				// underline pairs, as in setLegendFontFace.
				int pos = 0;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:gradFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pattFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:grpFill") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:effectLst") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:effectDag") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:highlight") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uLnTx") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uLn") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uFillTx") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uFill") != null)
					pos++;
				latin = defRPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "latin");
			}
			if (latin.containsAttribute("typeface"))
				latin.removeAttribute("typeface");
			latin.addAttribute("typeface", fontFace);
		}

		/// <summary>
		/// Sets the axis title size on the same title/tx/rich/a:p/a:pPr/a:defRPr path as
		/// setAxisTitleFontFace. sz is fontPts times 100, truncated: 12 gives 1200.
		/// </summary>
		public virtual void setAxisTitleFontSize(string axisSide, float fontPts)
		{
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyElement title = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title");
			if (title == null)
			{
				// The title slot is computed as in setAxisTitle, so all three axis title setters
				// agree on where a new title goes.
				int pos = 3;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines") != null)
					pos++;
				title = axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "title");
			}
			global::net.obteren.env.xml.TinyElement tx = (global::net.obteren.env.xml.TinyElement)title.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx");
			if (tx == null)
				tx = title.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "tx");
			global::net.obteren.env.xml.TinyElement rich = (global::net.obteren.env.xml.TinyElement)tx.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:rich");
			if (rich == null)
			{
				rich = tx.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "rich");
				rich.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			}
			global::net.obteren.env.xml.TinyElement para = (global::net.obteren.env.xml.TinyElement)rich.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p");
			if (para == null)
			{
				int pos = 1;
				if (rich.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lstStyle") != null)
					pos++;
				para = rich.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "p");
			}
			global::net.obteren.env.xml.TinyElement pPr = (global::net.obteren.env.xml.TinyElement)para.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pPr");
			if (pPr == null)
				pPr = para.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "pPr");
			global::net.obteren.env.xml.TinyElement defRPr = (global::net.obteren.env.xml.TinyElement)pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:defRPr");
			if (defRPr == null)
			{
				// The defRPr position is found as in the other font setters, so face and size set
				// in either order share one defRPr.
				int pos = 0;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lnSpc") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcBef") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcAft") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClrTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClr") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPct") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPts") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFontTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFont") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buNone") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buAutoNum") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buChar") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buBlip") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:tabLst") != null)
					pos++;
				defRPr = pPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "defRPr");
			}
			if (defRPr.containsAttribute("sz"))
				defRPr.removeAttribute("sz");
			defRPr.addAttribute("sz", new global::java.lang.Integer(global::IKVM.Runtime.ByteCodeHelper.f2i(fontPts * 100f)).toString());
		}

		/// <summary>
		/// Sets the number format of the axis labels. numFmt goes after axId, scaling and axPos,
		/// which make the base of 3, and after any delete, gridlines and title. For example, delete
		/// and title present give pos 5. formatCode is written as given.
		/// </summary>
		public virtual void setAxisFormatCode(string axisSide, string formatCode)
		{
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyElement numFmt = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:numFmt");
			if (numFmt == null)
			{
				int pos = 3;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title") != null)
					pos++;
				numFmt = axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "numFmt");
			}
			if (numFmt.containsAttribute("formatCode"))
				numFmt.removeAttribute("formatCode");
			numFmt.addAttribute("formatCode", formatCode);
		}

		/// <summary>
		/// Sets the font of the axis tick labels through axis/txPr, which is separate from the axis
		/// title's rich text. txPr comes after the three leading children and up to nine optional
		/// ones. With numFmt, majorTickMark and tickLblPos present, pos is 3 + 3 = 6.
		/// </summary>
		public virtual void setAxisFontFace(string axisSide, string fontFace)
		{
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyElement txPr = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
			if (txPr == null)
			{
				int pos = 3;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numFmt") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorTickMark") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorTickMark") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tickLblPos") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr") != null)
					pos++;
				txPr = axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "txPr");
				// A new txPr gets bodyPr first, matching the paragraph position counted below.
				txPr.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			}
			global::net.obteren.env.xml.TinyElement para = (global::net.obteren.env.xml.TinyElement)txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p");
			if (para == null)
			{
				int pos = 1;
				if (txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lstStyle") != null)
					pos++;
				para = txPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "p");
			}
			global::net.obteren.env.xml.TinyElement pPr = (global::net.obteren.env.xml.TinyElement)para.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pPr");
			if (pPr == null)
				pPr = para.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "pPr");
			global::net.obteren.env.xml.TinyElement defRPr = (global::net.obteren.env.xml.TinyElement)pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:defRPr");
			if (defRPr == null)
			{
				// The defRPr slot is counted as for the legend: spacing, one slot per bullet
				// group, then tabLst.
				int pos = 0;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lnSpc") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcBef") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcAft") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClrTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClr") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPct") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPts") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFontTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFont") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buNone") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buAutoNum") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buChar") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buBlip") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:tabLst") != null)
					pos++;
				defRPr = pPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "defRPr");
			}
			global::net.obteren.env.xml.TinyElement latin = (global::net.obteren.env.xml.TinyElement)defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:latin");
			if (latin == null)
			{
				// latin's position follows the same ordered list of earlier defRPr children used
				// by the other font-face setters.
				int pos = 0;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:gradFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pattFill") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:grpFill") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:effectLst") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:effectDag") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:highlight") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uLnTx") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uLn") != null)
					pos++;
				if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uFillTx") != null)
					pos++;
				else if (defRPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:uFill") != null)
					pos++;
				latin = defRPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "latin");
			}
			if (latin.containsAttribute("typeface"))
				latin.removeAttribute("typeface");
			latin.addAttribute("typeface", fontFace);
		}

		public virtual void setAxisFontColor(string axisSide, string color)
		{
		}

		/// <summary>
		/// Sets the tick-label size through the same axis/txPr path as setAxisFontFace. sz is pts
		/// times 100, truncated: 8.5 gives 850.
		/// </summary>
		public virtual void setAxisFontSize(string axisSide, float pts)
		{
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyElement txPr = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
			if (txPr == null)
			{
				// The txPr slot matches setAxisFontFace, so face and size set in either order
				// share one txPr and one defRPr.
				int pos = 3;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numFmt") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorTickMark") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorTickMark") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tickLblPos") != null)
					pos++;
				if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr") != null)
					pos++;
				txPr = axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "txPr");
				txPr.addElement("http://schemas.openxmlformats.org/drawingml/2006/main", "bodyPr");
			}
			global::net.obteren.env.xml.TinyElement para = (global::net.obteren.env.xml.TinyElement)txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p");
			if (para == null)
			{
				int pos = 1;
				if (txPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lstStyle") != null)
					pos++;
				para = txPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "p");
			}
			global::net.obteren.env.xml.TinyElement pPr = (global::net.obteren.env.xml.TinyElement)para.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:pPr");
			if (pPr == null)
				pPr = para.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "pPr");
			global::net.obteren.env.xml.TinyElement defRPr = (global::net.obteren.env.xml.TinyElement)pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:defRPr");
			if (defRPr == null)
			{
				// The defRPr slot is counted as in setAxisFontFace, and an existing sz is replaced
				// below.
				int pos = 0;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lnSpc") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcBef") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:spcAft") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClrTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buClr") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPct") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buSzPts") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFontTx") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buFont") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buNone") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buAutoNum") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buChar") != null)
					pos++;
				else if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:buBlip") != null)
					pos++;
				if (pPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:tabLst") != null)
					pos++;
				defRPr = pPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "defRPr");
			}
			if (defRPr.containsAttribute("sz"))
				defRPr.removeAttribute("sz");
			defRPr.addAttribute("sz", new global::java.lang.Integer(global::IKVM.Runtime.ByteCodeHelper.f2i(pts * 100f)).toString());
		}

		/// <summary>
		/// Writes the axis scaling bounds and tick units from the settings, skipping every value
		/// left null. Numeric and date bounds both write the single min and max elements, so a
		/// date bound overwrites a numeric one when both kinds are set.
		/// </summary>
		public virtual void setAxisScale(string axisSide, global::net.obteren.chart.chartml.TinyChartML.ScaleSettings scale)
		{
			// scaling is read without a null check, so the axis on axisSide must already have a
			// c:scaling child.
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyElement scaling = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:scaling");
			// A null from a ScaleSettings getter means the value was never set, and that bound is
			// skipped.
			if (!object.ReferenceEquals(scale.getMinNum(), null))
			{
				// min and max are reused when present, or placed after logBase and orientation.
				global::net.obteren.env.xml.TinyElement min = this.getOrCreateScalingBound(scaling, "min");
				min.addAttribute("val", scale.getMinNum().toString());
			}
			if (!object.ReferenceEquals(scale.getMaxNum(), null))
			{
				global::net.obteren.env.xml.TinyElement max = this.getOrCreateScalingBound(scaling, "max");
				max.addAttribute("val", scale.getMaxNum().toString());
			}
			if (!object.ReferenceEquals(scale.getMinDate(), null))
			{
				global::net.obteren.env.xml.TinyElement minDate = this.getOrCreateScalingBound(scaling, "min");
				// A date bound is written as the double that getExcelDatetime(true) returns,
				// formatted by Double.toString; a result of 45000.5 would be written "45000.5".
				minDate.addAttribute("val", global::java.lang.Double.toString(scale.getMinDate().getExcelDatetime(true)));
			}
			if (!object.ReferenceEquals(scale.getMaxDate(), null))
			{
				global::net.obteren.env.xml.TinyElement maxDate = this.getOrCreateScalingBound(scaling, "max");
				maxDate.addAttribute("val", global::java.lang.Double.toString(scale.getMaxDate().getExcelDatetime(true)));
			}
			if (!object.ReferenceEquals(scale.getMajorInc(), null))
			{
				// majorUnit is appended at the end of the axis with addElement and is not looked
				// up first. Each call that has majorInc set adds another majorUnit, so calling
				// twice leaves two of them. Double.toString writes 2 as "2.0".
				global::net.obteren.env.xml.TinyElement majorUnit = axis.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "majorUnit");
				majorUnit.addAttribute("val", global::java.lang.Double.toString(scale.getMajorInc().doubleValue()));
				// The time unit is written only inside this branch, so a date unit given without a
				// major increment is ignored.
				if (scale.getMajorIncDateUnit() != null)
				{
					global::net.obteren.env.xml.TinyElement majorTimeUnit = axis.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "majorTimeUnit");
					majorTimeUnit.addAttribute("val", scale.getMajorIncDateUnit());
				}
			}
			if (!object.ReferenceEquals(scale.getMinorInc(), null))
			{
				// minorUnit and minorTimeUnit follow the same rules as the major pair: they are
				// appended on every call and written only when minorInc is set.
				global::net.obteren.env.xml.TinyElement minorUnit = axis.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "minorUnit");
				minorUnit.addAttribute("val", global::java.lang.Double.toString(scale.getMinorInc().doubleValue()));
				if (scale.getMinorIncDateUnit() != null)
				{
					global::net.obteren.env.xml.TinyElement minorTimeUnit = axis.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "minorTimeUnit");
					minorTimeUnit.addAttribute("val", scale.getMinorIncDateUnit());
				}
			}
		}

		/// <summary>
		/// Turns the gridlines of the axis on axisSide on or off. A gridline element that is wanted
		/// and already exists is left untouched, with its formatting. One that is not wanted is
		/// removed along with its formatting.
		/// </summary>
		public virtual void setGridLinesOnOff(string axisSide, bool isMajorGridlineOn, bool isMinorGridlineOn)
		{
			int majorOn = isMajorGridlineOn ? 1 : 0;
			int minorOn = isMinorGridlineOn ? 1 : 0;
			global::net.obteren.env.xml.TinyElement axis = this.getAxis(axisSide);
			global::net.obteren.env.xml.TinyNode major = axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines");
			if (majorOn != 0)
			{
				if (major == null)
				{
					// majorGridlines goes after axId, scaling and axPos, plus delete when present,
					// so it lands at index 3 or 4.
					int pos = axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null ? 4 : 3;
					axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "majorGridlines");
				}
			}
			else if (major != null)
				major.remove();
			global::net.obteren.env.xml.TinyNode minor = axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines");
			if (minorOn != 0)
			{
				if (minor == null)
				{
					int pos = 3;
					if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete") != null)
						pos++;
					// After the major step, majorGridlines exists exactly when majorOn is 1, so
					// adding majorOn counts that element. With delete present and major on,
					// minorGridlines goes in at index 5.
					if (majorOn != 0)
						pos++;
					axis.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "minorGridlines");
				}
			}
			else if (minor != null)
				minor.remove();
		}

		/// <summary>
		/// Sets a series line colour on ser/spPr/a:ln/solidFill/srgbClr. The series is the first
		/// c:ser anywhere in the document whose c:order val equals serNum, so serNum is an order
		/// value, not a list index. If no series matches, series is null and is used without a
		/// check.
		/// </summary>
		public virtual void setSeriesLineColor(int serNum, string lineColor)
		{
			global::net.obteren.env.xml.TinyElement series = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("//c:ser[c:order/@val='").append(serNum).append("']").toString());
			global::net.obteren.env.xml.TinyElement spPr = (global::net.obteren.env.xml.TinyElement)series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
			if (spPr == null)
			{
				// spPr goes after idx and order, which gives index 2, or after tx as well when
				// present, which gives index 3.
				int pos = series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx") != null ? 3 : 2;
				spPr = series.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "spPr");
			}
			global::net.obteren.env.xml.TinyElement line = (global::net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
			if (line == null)
			{
				int pos = 0;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:xfrm") != null)
					pos++;
				// Either geometry kind takes the single slot after xfrm.
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:custGeom") != null || spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstGeom") != null)
					pos++;
				// The loop stops at the first fill kind it finds, so at most one fill slot is
				// counted. An spPr holding xfrm and gradFill gives pos 2.
				string[] fills = new string[] { "noFill", "solidFill", "gradFill", "blipFill", "pattFill", "grpFill" };
				for (int i = 0; i < fills.Length; i++)
				{
					if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", new global::java.lang.StringBuilder().append("a:").append(fills[i]).toString()) != null)
					{
						pos++;
						break;
					}
				}
				line = spPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "ln");
			}
			global::net.obteren.env.xml.TinyElement fill = (global::net.obteren.env.xml.TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
			if (fill == null)
				fill = line.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
			global::net.obteren.env.xml.TinyElement rgb = (global::net.obteren.env.xml.TinyElement)fill.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:srgbClr");
			if (rgb == null)
				rgb = fill.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "a:srgbClr");
			if (rgb.containsAttribute("val"))
				rgb.removeAttribute("val");
			rgb.addAttribute("val", lineColor);
		}

		/// <summary>
		/// Sets a series fill colour on ser/spPr/solidFill/srgbClr, finding the series by its order
		/// value as setSeriesLineColor does. solidFill is placed after xfrm and geometry only, so
		/// it lands before any ln, whichever of the two setters runs first.
		/// </summary>
		public virtual void setSeriesFillColor(int serNum, string fillColor)
		{
			global::net.obteren.env.xml.TinyElement series = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("//c:ser[c:order/@val='").append(serNum).append("']").toString());
			global::net.obteren.env.xml.TinyElement spPr = (global::net.obteren.env.xml.TinyElement)series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
			if (spPr == null)
			{
				int pos = series.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx") != null ? 3 : 2;
				spPr = series.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "spPr");
			}
			global::net.obteren.env.xml.TinyElement fill = (global::net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
			if (fill == null)
			{
				int pos = 0;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:xfrm") != null)
					pos++;
				if (spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:custGeom") != null || spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstGeom") != null)
					pos++;
				fill = spPr.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/main", "solidFill");
			}
			global::net.obteren.env.xml.TinyElement rgb = (global::net.obteren.env.xml.TinyElement)fill.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:srgbClr");
			if (rgb == null)
				rgb = fill.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/main", "a:srgbClr");
			if (rgb.containsAttribute("val"))
				rgb.removeAttribute("val");
			rgb.addAttribute("val", fillColor);
		}

		/// <summary>
		/// Finds the chart group that matches the base type, bar direction and axis side, then
		/// writes its data-label settings. The first match in document order wins. When nothing
		/// matches, a trap is raised, a fatal message is logged and nothing is written.
		/// </summary>
		public virtual void setDataLabels(string chartBaseType, string chartSubtype, string axSide, global::net.obteren.chart.chartml.TinyChartML.DataLabelSettings labelSettings)
		{
			// noAxis is read only for a group without a second axId. It is never assigned, so such
			// a group always passes the side test.
			object noAxis = null;
			// The result is used as the element name searched under plotArea and is compared below
			// with "barChart", "areaChart" and the other group names.
			string chartmlType = ChartUtils.chartmlType(chartBaseType);
			global::net.obteren.env.xml.TinyElement chartNode = null;
			global::net.obteren.env.xml.TinyList charts = this.ndChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("c:plotArea/c:").append(chartmlType).toString());
			global::java.util.Iterator iter = charts.iterator();
			while (iter.hasNext())
			{
				global::net.obteren.env.xml.TinyElement chart = (global::net.obteren.env.xml.TinyElement)iter.next();
				int isSide;
				// The pie test uses chartBaseType, not chartmlType. Any group found for "pie"
				// passes the side test without an axis lookup.
				if ("pie".Equals(chartBaseType))
					isSide = 1;
				else
				{
					// axId[2] is the group's second axis id. The axis with that id is looked up,
					// and its axPos decides the side, so that axis and its axPos must exist.
					global::net.obteren.env.xml.TinyElement axId = (global::net.obteren.env.xml.TinyElement)chart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
					if (axId != null)
					{
						string axIdVal = axId.getAttribute("val");
						global::net.obteren.env.xml.TinyElement axis = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axId/@val = '").append(axIdVal).append("')]").toString());
						global::net.obteren.env.xml.TinyElement axPos = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axPos");
						isSide = (axSide.Equals(axPos.getAttribute("val"))) ? 1 : 0;
					}
					else
						isSide = (!object.ReferenceEquals(noAxis, null)) ? 0 : 1;
				}
				int isSubtype = 1;
				// Only barChart groups check direction. For "column", barDir must be "col"; for
				// any other base type it must be something else. For example, "bar" with barDir
				// "bar" gives isSubtype 1.
				if ("barChart".Equals(chartmlType))
				{
					global::net.obteren.env.xml.TinyElement barDir = (global::net.obteren.env.xml.TinyElement)chart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
					string barDirVal = barDir.getAttribute("val");
					if ("column".Equals(chartBaseType))
						isSubtype = ("col".Equals(barDirVal)) ? 1 : 0;
					else
						isSubtype = ("col".Equals(barDirVal)) ? 0 : 1;
				}
				// The loop stops at the first group in document order that passes both tests;
				// later matching groups are not touched.
				if (isSide != 0 && isSubtype != 0)
				{
					chartNode = chart;
					break;
				}
			}
			// TRAP.trap receives true only when no group matched.
			global::net.obteren.env.TRAP.trap(((!object.ReferenceEquals(chartNode, null)) ? 0 : 1) != 0);
			if (object.ReferenceEquals(chartNode, null))
			{
				// chartSubtype appears only in this message; it plays no part in choosing the
				// group.
				global::net.obteren.chart.chartml.TinyChartML.log.fatal(new global::java.lang.StringBuilder().append("Found no matching chart type, subtype, side to set data labels. Looking for ").append(chartBaseType).append(", ").append(chartSubtype).append(", ").append(axSide).append(".").toString());
				return;
			}
			global::net.obteren.env.xml.TinyElement dLbls = (global::net.obteren.env.xml.TinyElement)chartNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLbls");
			if (dLbls == null)
			{
				// dLbls goes after the group's leading settings and all its series. Area counts
				// grouping and varyColors; bar starts at 1 for barDir; pie and doughnut count
				// varyColors; line and scatter start at 1 for their first required child. Any
				// other type gets index 0. For example, a bar group with barDir, grouping,
				// varyColors and three ser gives pos 6.
				int pos = 0;
				if ("areaChart".Equals(chartmlType))
				{
					if (chartNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping") != null)
						pos++;
					if (chartNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors") != null)
						pos++;
					pos += this.getNumChild(chartNode, "http://schemas.openxmlformats.org/drawingml/2006/chart", "ser");
				}
				else if ("barChart".Equals(chartmlType))
				{
					pos = 1;
					if (chartNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping") != null)
						pos++;
					if (chartNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors") != null)
						pos++;
					pos += this.getNumChild(chartNode, "http://schemas.openxmlformats.org/drawingml/2006/chart", "ser");
				}
				else if ("pieChart".Equals(chartmlType) || "doughnutChart".Equals(chartmlType))
				{
					if (chartNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors") != null)
						pos++;
					pos += this.getNumChild(chartNode, "http://schemas.openxmlformats.org/drawingml/2006/chart", "ser");
				}
				else if ("lineChart".Equals(chartmlType) || "scatterChart".Equals(chartmlType))
				{
					pos = 1;
					if (chartNode.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors") != null)
						pos++;
					pos += this.getNumChild(chartNode, "http://schemas.openxmlformats.org/drawingml/2006/chart", "ser");
				}
				dLbls = chartNode.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "dLbls");
			}
			global::net.obteren.env.xml.TinyElement dLblPos = (global::net.obteren.env.xml.TinyElement)dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLblPos");
			// dLblPos is inserted as the first child of dLbls, and its val is replaced with
			// getLabelPos.
			if (dLblPos == null)
				dLblPos = dLbls.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "dLblPos");
			if (dLblPos.containsAttribute("val"))
				dLblPos.removeAttribute("val");
			dLblPos.addAttribute("val", labelSettings.getLabelPos());
			global::net.obteren.env.xml.TinyElement showVal = (global::net.obteren.env.xml.TinyElement)dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showVal");
			if (showVal == null)
			{
				// showVal, showCatName, showPercent and showSerName are each inserted right after
				// showLegendKey, or at index 0 without it. Since they share one index, later ones
				// land ahead of earlier ones. On a fresh dLbls the order becomes showSerName,
				// showPercent, showCatName, showVal, dLblPos.
				int pos = 0;
				if (dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showLegendKey") != null)
					pos++;
				showVal = dLbls.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "showVal");
			}
			if (showVal.containsAttribute("val"))
				showVal.removeAttribute("val");
			// Each flag is written as "1" when true and "0" when false.
			showVal.addAttribute("val", (!labelSettings.isShowVal()) ? "0" : "1");
			global::net.obteren.env.xml.TinyElement showCatName = (global::net.obteren.env.xml.TinyElement)dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showCatName");
			if (showCatName == null)
			{
				int pos = 0;
				if (dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showLegendKey") != null)
					pos++;
				showCatName = dLbls.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "showCatName");
			}
			if (showCatName.containsAttribute("val"))
				showCatName.removeAttribute("val");
			showCatName.addAttribute("val", (!labelSettings.isShowCategory()) ? "0" : "1");
			global::net.obteren.env.xml.TinyElement showPercent = (global::net.obteren.env.xml.TinyElement)dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showPercent");
			if (showPercent == null)
			{
				int pos = 0;
				if (dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showLegendKey") != null)
					pos++;
				showPercent = dLbls.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "showPercent");
			}
			if (showPercent.containsAttribute("val"))
				showPercent.removeAttribute("val");
			showPercent.addAttribute("val", (!labelSettings.isShowPercent()) ? "0" : "1");
			global::net.obteren.env.xml.TinyElement showSerName = (global::net.obteren.env.xml.TinyElement)dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showSerName");
			if (showSerName == null)
			{
				int pos = 0;
				if (dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showLegendKey") != null)
					pos++;
				showSerName = dLbls.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "showSerName");
			}
			if (showSerName.containsAttribute("val"))
				showSerName.removeAttribute("val");
			showSerName.addAttribute("val", (!labelSettings.isShowSeries()) ? "0" : "1");
			global::net.obteren.env.xml.TinyElement separator = (global::net.obteren.env.xml.TinyElement)dLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:separator");
			// separator is appended at the end of dLbls when it is missing. An old separator is
			// emptied first, so the new text replaces its text.
			if (separator == null)
				separator = dLbls.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "separator");
			else
				separator.setText("");
			// The separator text is added as a CDATA section, so characters in it are not read as
			// markup.
			separator.addCDATA(labelSettings.getSeparator());
		}

		/// <summary>
		/// Sets gap width on the first barChart group whose second axis sits on axSide and whose
		/// barDir fits chartBaseType, using the same tests as setDataLabels. Here every group must
		/// have a second axId, and when nothing matches the method returns silently with no log.
		/// </summary>
		public virtual void setBarGapWidth(string chartBaseType, string axSide, string gapWidthPercentage)
		{
			global::net.obteren.env.xml.TinyElement barChart = null;
			global::net.obteren.env.xml.TinyList charts = this.ndChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:plotArea/c:barChart");
			global::java.util.Iterator iter = charts.iterator();
			while (iter.hasNext())
			{
				global::net.obteren.env.xml.TinyElement chart = (global::net.obteren.env.xml.TinyElement)iter.next();
				global::net.obteren.env.xml.TinyElement axId = (global::net.obteren.env.xml.TinyElement)chart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				string axIdVal = axId.getAttribute("val");
				global::net.obteren.env.xml.TinyElement axis = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axId/@val = '").append(axIdVal).append("')]").toString());
				global::net.obteren.env.xml.TinyElement axPos = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axPos");
				int isSide = (axSide.Equals(axPos.getAttribute("val"))) ? 1 : 0;
				global::net.obteren.env.xml.TinyElement barDir = (global::net.obteren.env.xml.TinyElement)chart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
				string barDirVal = barDir.getAttribute("val");
				int isSubtype;
				if ("column".Equals(chartBaseType))
					isSubtype = ("col".Equals(barDirVal)) ? 1 : 0;
				else
					isSubtype = ("col".Equals(barDirVal)) ? 0 : 1;
				if (isSide != 0 && isSubtype != 0)
				{
					barChart = chart;
					break;
				}
			}
			if (object.ReferenceEquals(barChart, null))
				return;
			global::net.obteren.env.xml.TinyElement gapWidth = (global::net.obteren.env.xml.TinyElement)barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:gapWidth");
			if (gapWidth == null)
			{
				// gapWidth goes after barDir (the base of 1), grouping, varyColors, every series
				// and dLbls. With barDir, grouping, two ser and dLbls, pos is 5.
				int pos = 1;
				if (barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping") != null)
					pos++;
				if (barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors") != null)
					pos++;
				pos += this.getNumChild(barChart, "http://schemas.openxmlformats.org/drawingml/2006/chart", "ser");
				if (barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLbls") != null)
					pos++;
				gapWidth = barChart.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "gapWidth");
			}
			if (gapWidth.containsAttribute("val"))
				gapWidth.removeAttribute("val");
			// gapWidthPercentage is written as given.
			gapWidth.addAttribute("val", gapWidthPercentage);
		}

		/// <summary>
		/// Sets overlap on the matching bar group, chosen exactly as in setBarGapWidth; the method
		/// returns silently when no group matches.
		/// </summary>
		public virtual void setBarOverlap(string chartBaseType, string axSide, string overlap)
		{
			global::net.obteren.env.xml.TinyElement barChart = null;
			global::net.obteren.env.xml.TinyList charts = this.ndChart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:plotArea/c:barChart");
			global::java.util.Iterator iter = charts.iterator();
			while (iter.hasNext())
			{
				global::net.obteren.env.xml.TinyElement chart = (global::net.obteren.env.xml.TinyElement)iter.next();
				global::net.obteren.env.xml.TinyElement axId = (global::net.obteren.env.xml.TinyElement)chart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				string axIdVal = axId.getAttribute("val");
				global::net.obteren.env.xml.TinyElement axis = (global::net.obteren.env.xml.TinyElement)this.ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", new global::java.lang.StringBuilder().append("c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axId/@val = '").append(axIdVal).append("')]").toString());
				global::net.obteren.env.xml.TinyElement axPos = (global::net.obteren.env.xml.TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axPos");
				int isSide = (axSide.Equals(axPos.getAttribute("val"))) ? 1 : 0;
				global::net.obteren.env.xml.TinyElement barDir = (global::net.obteren.env.xml.TinyElement)chart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
				string barDirVal = barDir.getAttribute("val");
				int isSubtype;
				if ("column".Equals(chartBaseType))
					isSubtype = ("col".Equals(barDirVal)) ? 1 : 0;
				else
					isSubtype = ("col".Equals(barDirVal)) ? 0 : 1;
				if (isSide != 0 && isSubtype != 0)
				{
					barChart = chart;
					break;
				}
			}
			if (object.ReferenceEquals(barChart, null))
				return;
			global::net.obteren.env.xml.TinyElement overlapNode = (global::net.obteren.env.xml.TinyElement)barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:overlap");
			if (overlapNode == null)
			{
				// overlap also counts gapWidth, so setBarGapWidth and setBarOverlap give gapWidth
				// then overlap in either order. If overlap came first, gapWidth's count leaves it
				// out and gapWidth is inserted at overlap's index, pushing overlap back one.
				int pos = 1;
				if (barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping") != null)
					pos++;
				if (barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors") != null)
					pos++;
				pos += this.getNumChild(barChart, "http://schemas.openxmlformats.org/drawingml/2006/chart", "ser");
				if (barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLbls") != null)
					pos++;
				if (barChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:gapWidth") != null)
					pos++;
				overlapNode = barChart.insertElement(pos, "http://schemas.openxmlformats.org/drawingml/2006/chart", "overlap");
			}
			if (overlapNode.containsAttribute("val"))
				overlapNode.removeAttribute("val");
			overlapNode.addAttribute("val", overlap);
		}

		public virtual void turnOffDataLabels(string chartBaseType, string chartSubtype, string axSide)
		{
		}

		static TinyChartML()
		{
			// Sets up the class logger, which setDataLabels uses when no chart group matches.
			log = global::net.obteren.env.Logger.getLogger(global::ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::net.obteren.chart.chartml.TinyChartML).TypeHandle));
		}

		private static global::net.obteren.env.Logger log;

		/// <summary>
		/// Holds the parsed chartSpace. Every setter edits it in place and buildString serializes
		/// it. It is internal, so other code in the assembly can reach it.
		/// </summary>
		internal global::net.obteren.env.xml.TinyDocument docChartSpace;

		/// <summary>
		/// The chart element cached by the constructor. Lookups for title, legend, plotArea, axes
		/// and chart groups start from here.
		/// </summary>
		private global::net.obteren.env.xml.TinyElement ndChart;

		internal class DmlMain_CT_CatAx : global::java.lang.Object
		{
			private DmlMain_CT_CatAx()
			{
				this.children = new global::net.obteren.chart.chartml.TinyChartML.UriName[] { new global::net.obteren.chart.chartml.TinyChartML.UriName("http://schemas.openxmlformats.org/drawingml/2006/chart", "delete") };
			}

			public virtual global::net.obteren.env.xml.TinyElement getOrCreate(string uri, string name, global::net.obteren.env.xml.TinyElement parent)
			{
				global::net.obteren.env.xml.TinyElement element = (global::net.obteren.env.xml.TinyElement)parent.selectSingleNode("ns", uri, new global::java.lang.StringBuilder().append("ns:").append(name).toString());
				if (element != null)
					return element;
				int pos = 0;
				int index = 0;
				for (; index < this.children.Length; index++)
				{
					if (this.children[index].getName().Equals(name))
						element = parent.insertElement(pos, uri, name);
				}
				return element;
			}

			private readonly global::net.obteren.chart.chartml.TinyChartML.UriName[] children;
		}

		/// <summary>
		/// An unchanging pair of namespace URI and local name.
		/// </summary>
		internal class UriName : global::java.lang.Object
		{
			public UriName(string uri, string name)
			{
				this.uri = uri;
				this.name = name;
			}

			public virtual string getName()
			{
				return this.name;
			}

			public virtual string getUri()
			{
				return this.uri;
			}

			private readonly string name;

			private readonly string uri;
		}

		/// <summary>
		/// Carries the data-label choices that setDataLabels reads. The flags start false, so a
		/// flag never set is written as "0". labelPos and separator stay null until set.
		/// </summary>
		public class DataLabelSettings : global::java.lang.Object
		{
			public virtual string getLabelPos()
			{
				return this.labelPos;
			}

			public virtual void setLabelPos(string labelPos)
			{
				this.labelPos = labelPos;
			}

			public virtual bool isShowVal()
			{
				return this.showVal;
			}

			public virtual void setShowVal(bool showVal)
			{
				this.showVal = showVal;
			}

			public virtual bool isShowCategory()
			{
				return this.showCategory;
			}

			public virtual void setShowCategory(bool showCategory)
			{
				this.showCategory = showCategory;
			}

			public virtual bool isShowPercent()
			{
				return this.showPercent;
			}

			public virtual void setShowPercent(bool showPercent)
			{
				this.showPercent = showPercent;
			}

			public virtual bool isShowSeries()
			{
				return this.showSeries;
			}

			public virtual void setShowSeries(bool showSeries)
			{
				this.showSeries = showSeries;
			}

			public virtual string getSeparator()
			{
				return this.separator;
			}

			public virtual void setSeparator(string separator)
			{
				this.separator = separator;
			}

			private string labelPos;

			private bool showVal;

			private bool showCategory;

			private bool showPercent;

			private bool showSeries;

			private string separator;
		}

		/// <summary>
		/// Holds optional scale values for setAxisScale. Each numeric value is a nullable Double,
		/// and null means unset, so that bound or unit is skipped.
		/// </summary>
		public class ScaleSettings : global::java.lang.Object
		{
			public virtual global::java.lang.Double getMinNum()
			{
				return this.minNum;
			}

			public virtual global::java.lang.Double getMaxNum()
			{
				return this.maxNum;
			}

			public virtual global::net.obteren.util.datetime.IxriZa getMinDate()
			{
				return this.minDate;
			}

			public virtual global::net.obteren.util.datetime.IxriZa getMaxDate()
			{
				return this.maxDate;
			}

			public virtual global::java.lang.Double getMajorInc()
			{
				return this.majorInc;
			}

			public virtual string getMajorIncDateUnit()
			{
				return this.majorIncDateUnit;
			}

			public virtual global::java.lang.Double getMinorInc()
			{
				return this.minorInc;
			}

			public virtual string getMinorIncDateUnit()
			{
				return this.minorIncDateUnit;
			}

			public ScaleSettings()
			{
			}

			public virtual void setMajorInc(double majorInc)
			{
				// Boxes the primitive argument. These numeric setters take a double, so once set,
				// a value cannot be put back to null through them.
				this.majorInc = global::java.lang.Double.valueOf(majorInc);
			}

			public virtual void setMinorInc(double minorInc)
			{
				this.minorInc = global::java.lang.Double.valueOf(minorInc);
			}

			public virtual void setMinNum(double minNum)
			{
				this.minNum = global::java.lang.Double.valueOf(minNum);
			}

			public virtual void setMaxNum(double maxNum)
			{
				this.maxNum = global::java.lang.Double.valueOf(maxNum);
			}

			/// <summary>
			/// The date setters accept any reference, null included, and null makes setAxisScale
			/// skip that bound again.
			/// </summary>
			public virtual void setMinDate(global::net.obteren.util.datetime.IxriZa minDate)
			{
				this.minDate = minDate;
			}

			public virtual void setMaxDate(global::net.obteren.util.datetime.IxriZa maxDate)
			{
				this.maxDate = maxDate;
			}

			/// <summary>
			/// The date unit is written only when the matching increment is also set; see
			/// setAxisScale.
			/// </summary>
			public virtual void setMajorIncDateUnit(string majorIncDateUnit)
			{
				this.majorIncDateUnit = majorIncDateUnit;
			}

			public virtual void setMinorIncDateUnit(string minorIncDateUnit)
			{
				this.minorIncDateUnit = minorIncDateUnit;
			}

			private global::java.lang.Double majorInc;

			private global::java.lang.Double minorInc;

			private global::java.lang.Double minNum;

			private global::java.lang.Double maxNum;

			private global::net.obteren.util.datetime.IxriZa minDate;

			private global::net.obteren.util.datetime.IxriZa maxDate;

			private string majorIncDateUnit;

			private string minorIncDateUnit;
		}
	}
}
#pragma warning restore 1591
