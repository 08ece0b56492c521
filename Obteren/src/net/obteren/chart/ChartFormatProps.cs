namespace net.obteren.chart
{
	using tags = net.obteren.tags;

	using java.text;
	using java.util;
	using java.awt;

	/// <summary> A class used to store the format props on the chart </summary>
	public class ChartFormatProps : System.Object
	{
		/// <summary>Default alignment. </summary>
		public const int ALIGN_DEFAULT = - 1;
		/// <summary>Center the text.</summary>
		public const int ALIGN_CENTER = 0;
		/// <summary>Left justify the text.</summary>
		public const int ALIGN_LEFT = 1;
		/// <summary>Right justify the text.</summary>
		public const int ALIGN_RIGHT = 2;

		/// <summary>No number format selected. </summary>
		public const int NUM_FORMAT_DEFAULT = - 1;
		/// <summary>Number format corresponding to NumberFormat.getCurrencyInstance(locale). </summary>
		public const int NUM_FORMAT_CURRENCY = 1;
		/// <summary>Number format corresponding to NumberFormat.getInstance(locale). </summary>
		public const int NUM_FORMAT_INTEGER = 2;
		/// <summary>Number format corresponding to NumberFormat.getNumberInstance(locale). </summary>
		public const int NUM_FORMAT_NUMBER = 3;
		/// <summary>Number format corresponding to NumberFormat.getPercentInstance(locale). </summary>
		public const int NUM_FORMAT_PERCENTAGE = 4;
		/// <summary>Number format corresponding to DateFormat.getDateInstance(DateFormat.SHORT, locale). </summary>
		public const int NUM_FORMAT_DATE_SHORT = 5;
		/// <summary>Number format corresponding to DateFormat.getDateInstance(DateFormat.MEDIUM, locale). </summary>
		public const int NUM_FORMAT_DATE_MEDIUM = 6;
		/// <summary>Number format corresponding to DateFormat.getDateInstance(DateFormat.LONG, locale). </summary>
		public const int NUM_FORMAT_DATE_LONG = 7;
		/// <summary>Number format corresponding to DateFormat.getTimeInstance(DateFormat.SHORT, locale); </summary>
		public const int NUM_FORMAT_TIME_SHORT = 8;
		/// <summary>Number format corresponding to DateFormat.getTimeInstance(DateFormat.MEDIUM, locale); </summary>
		public const int NUM_FORMAT_TIME_MEDIUM = 9;
		/// <summary>Number format corresponding to DateFormat.getTimeInstance(DateFormat.LONG, locale); </summary>
		public const int NUM_FORMAT_TIME_LONG = 10;
		/// <summary>Number format corresponding to DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT, locale). </summary>
		public const int NUM_FORMAT_DATETIME_SHORT = 11;
		/// <summary>Number format corresponding to DateFormat.getDateTimeInstance(DateFormat.MEDIUM, DateFormat.MEDIUM, locale). </summary>
		public const int NUM_FORMAT_DATETIME_MEDIUM = 12;
		/// <summary>Number format corresponding to DateFormat.getDateTimeInstance(DateFormat.LONG, DateFormat.LONG, locale). </summary>
		public const int NUM_FORMAT_DATETIME_LONG = 13;
		
		/// <summary>No gradient selected. </summary>
		public const int GRADIENT_DEFAULT = - 1;
		/// <summary>No gradient, solid fill.</summary>
		public const int GRADIENT_SOLID = 1;
		/// <summary>Gradient moving to the left.</summary>
		public const int GRADIENT_HORIZONTAL = 2;
		/// <summary>Gradient moving to the top. </summary>
		public const int GRADIENT_VERTICAL = 3;
		/// <summary>Gradient moving to the left and right from center. </summary>
		public const int GRADIENT_CENTERED_HORIZONTAL = 4;
		/// <summary>Gradient moving to the top and bottom from center.</summary>
		public const int GRADIENT_CENTERED_VERTICAL = 5;
		
		/// <summary>The current font. </summary>
		private Font font;
		/// <summary>The current font color. </summary>
		private Color fontColor;
        /// <summary>Alignment. </summary>
        private int align;
		/// <summary>The current number format. </summary>
		private int numFormat;
        /// <summary>Gradient type. </summary>
        private int graphGradient;
        /// <summary>Color of the graph - start. </summary>
        private Color graphColorStart;
        /// <summary>Color of the graph - end. </summary>
        private Color graphColorEnd;
        /// <summary>Width of the data lines. </summary>
        private int lineWidth;
        /// <summary>Color of the data lines. </summary>
        private Color lineColor;
        /// <summary>Width of the bar for a bar chart. </summary>
        private int barWidth;
        /// <summary>Distance between two bars in a bar chart (between 2 bars of different series) as a % of the base width. </summary>
        private int barSpacing;
        /// <summary>Amount two overlap two bars in a bar chart (between 2 bars of different series) as a % of the width of the space between the 2 bars. </summary>
        private int seriesOverlap;
        /// <summary>Distance between two bar groups in a bar chart as a % of the width of the bar. </summary>
        private int gapWidth;
		
		/// <summary>Reads and returns the specified attribute from the tag, validating that it exists, and is not blank. </summary>
		/// <param name="tag">the tag to read from </param>
		/// <param name="key">the key to read
		/// </param>
		/// <returns> the attribute value or null
		/// </returns>
        public static System.String readAttribute(tags.BaseTag tag, System.String key)
		{
			// Absent and blank are treated alike: both give null, so callers need only one null
			// check.
			if (!tag.containsAttribute(key))
				return null;
			
			// Whitespace-only values trim to length 0 and so also come back as null.
			System.String val = tag.getAttribute(key).Trim();
			if (val.Length == 0)
				return null;
			
			return val;
		}
		
        /// <summary>Create the properties with their default values. </summary>
        private ChartFormatProps()
		{
            // Null and the -1 defaults mean "not set", so getters can tell the chart to keep its
            // own value.
            font = null;
            fontColor = null;
            align = ChartFormatProps.ALIGN_DEFAULT;
            numFormat = ChartFormatProps.NUM_FORMAT_DEFAULT;
            graphGradient = ChartFormatProps.GRADIENT_DEFAULT;
            graphColorStart = null;
            graphColorEnd = null;
            // The line width shares the -1 "not set" value, which getLineWidth passes through
            // unchanged.
            lineWidth = ChartFormatProps.GRADIENT_DEFAULT;
            lineColor = null;
            // The bar defaults are 100% width, 100% spacing, no overlap and a 150% gap between
            // groups.
            barWidth = 100;
            barSpacing = 100;
            seriesOverlap = 0;
            gapWidth = 150;
		}
		
        /// <summary>Early java versions don't have a good way of breaking up a string of key-value pairs. </summary>
        public static System.String[][] BreakOutPairs(System.String props)
		{
			ArrayList pairs = new ArrayList();
            System.String tok;
            int i;

			// Empty segments, such as the one after a trailing ';', are skipped by StringTokenizer
			// and add no pair.
			StringTokenizer tokenizer = new StringTokenizer(props, ";");
			while (tokenizer.hasMoreElements())
			{
				tok = tokenizer.nextToken();
				// Every segment must hold a ':'; without one, i is -1 and Substring throws. Only
				// the first ':' splits, so "a:b:c" gives key "a" and value "b:c".
				i = tok.IndexOf(':');
				// Keys keep their case here, unlike getPropertyAttributes, which lowercases them.
				pairs.add(new System.String[]{tok.Substring(0, (i) - (0)).Trim(), tok.Substring(i + 1).Trim()});
			}

            return (System.String[][])pairs.toArray(new System.String[0][]);
		}
		
        /// <summary> </summary>
		public static ChartFormatProps getPropertyAttributes(tags.ChartTag tag, Font origFont, System.String key)
		{
			/* short-circut the usually case where neither exists */
			System.String pairs = net.obteren.chart.ChartFormatProps.readAttribute(tag, key);
			// Returns null, not an object full of defaults, when the attribute is absent or blank,
			// so callers must handle null.
			if (pairs == null || pairs.Length == 0)
				return null;

			// The style starts from the original font, so "bold:on" adds to an italic original and
			// keeps both.
			int style = (origFont == null)?0:origFont.getStyle();
			System.String newFont = null;
			float newSize = - 1;
			// A new Font is built only if some font setting appears; otherwise font stays null
			// even when other settings are given.
			int changeStyle = 0;
            ChartFormatProps fileProps = new ChartFormatProps();

			StringTokenizer tokenizer = new StringTokenizer(pairs, ";");
			while (tokenizer.hasMoreElements())
			{
				System.String tok = tokenizer.nextToken();
				
				int i = tok.IndexOf(':');
				// The key parameter is reused here for each segment's key; the attribute name it
				// carried has already been read.
				key = tok.Substring(0, (i) - (0)).Trim().ToLower();
				System.String value = tok.Substring(i + 1).Trim();
				
				// The bold/italic checks match the raw segment exactly, so "bold: on" or "Bold:on"
				// is not recognised, and its key "bold" matches no later branch, so it is ignored.
				if (tok.Equals("bold:on"))
				{
					style |= Font.BOLD;
					changeStyle = 1;
				}
				else if (tok.Equals("italic:on"))
				{
					style |= Font.ITALIC;
					changeStyle = 1;
				}
				else if (tok.Equals("bold:off"))
				{
					// -1 - BOLD equals ~BOLD, so this clears only the bold bit and leaves italic
					// as it was.
					style &= - 1 - Font.BOLD;
					changeStyle = 1;
				}
				else if (tok.Equals("italic:off"))
				{
					style &= - 1 - Font.ITALIC;
					changeStyle = 1;
				}
                else if (key.Equals("align"))
                {
                    // Values are matched case-sensitively; any other value leaves the alignment
                    // unchanged.
                    if (value.Equals("left"))
                        fileProps.align = ChartFormatProps.ALIGN_LEFT;
                    else if (value.Equals("center"))
                        fileProps.align = ChartFormatProps.ALIGN_CENTER;
                    else if (value.Equals("right"))
                        fileProps.align = ChartFormatProps.ALIGN_RIGHT;
                }
				else if (key.Equals("font"))
				{
					newFont = value;
					changeStyle = 1;
				}
				else if (key.Equals("font-size"))
				{
					// A value that is not a float throws NumberFormatException out of the whole
					// call; a size of zero or below counts as unset further on.
					newSize = java.lang.Float.parseFloat(value);
					changeStyle = 1;
				}
				else if (key.Equals("font-color"))
				{
					// Color.decode takes forms such as "#ff0040"; a value it cannot decode throws
					// NumberFormatException.
					fileProps.fontColor = Color.decode(value);
				}
				else if (key.Equals("number-format"))
				{
					// Later segments override earlier ones, so with two number-format entries the
					// last valid one wins.
					if (value.Equals("currency"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_CURRENCY;
					else if (value.Equals("integer"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_INTEGER;
					else if (value.Equals("number"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_NUMBER;
					else if (value.Equals("percentage"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_PERCENTAGE;
					else if (value.Equals("date-short"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_DATE_SHORT;
					else if (value.Equals("date-medium"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_DATE_MEDIUM;
					else if (value.Equals("date-long"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_DATE_LONG;
					else if (value.Equals("time-short"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_TIME_SHORT;
					else if (value.Equals("time-medium"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_TIME_MEDIUM;
					else if (value.Equals("time-long"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_TIME_LONG;
					else if (value.Equals("datetime-short"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_DATETIME_SHORT;
					else if (value.Equals("datetime-medium"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_DATETIME_MEDIUM;
					else if (value.Equals("datetime-long"))
						fileProps.numFormat = ChartFormatProps.NUM_FORMAT_DATETIME_LONG;
					else
						net.obteren.env.TRAP.trap();
							// unknown number-format specified! First code check against list of available - user input is always wrong.
				}
				else if (key.Equals("graph-gradient"))
				{
					// An unknown value leaves any earlier gradient in place after the trap call
					// returns.
					if (value.Equals("solid"))
                        fileProps.graphGradient = ChartFormatProps.GRADIENT_SOLID;
					else if (value.Equals("horizontal"))
                        fileProps.graphGradient = ChartFormatProps.GRADIENT_HORIZONTAL;
					else if (value.Equals("vertical"))
                        fileProps.graphGradient = ChartFormatProps.GRADIENT_VERTICAL;
					else if (value.Equals("centered-horizontal"))
                        fileProps.graphGradient = ChartFormatProps.GRADIENT_CENTERED_HORIZONTAL;
					else if (value.Equals("centered-vertical"))
                        fileProps.graphGradient = ChartFormatProps.GRADIENT_CENTERED_VERTICAL;
					else
						net.obteren.env.TRAP.trap();
						// unknown graph-gradient specified! First code check against list of available - user input is always wrong.
				}
				else if (key.Equals("graph-color-start"))
				{
					fileProps.graphColorStart = Color.decode(value);
				}
				else if (key.Equals("graph-color-end"))
				{
					fileProps.graphColorEnd = Color.decode(value);
				}
				else if (key.Equals("line-width"))
				{
					// Int32.Parse throws FormatException on a value such as "2px"; the same holds
					// for the bar settings below.
					fileProps.lineWidth = System.Int32.Parse(value);
				}
				else if (key.Equals("line-color"))
				{
					fileProps.lineColor = Color.decode(value);
				}
				else if (key.Equals("bar-width"))
				{
					fileProps.barWidth = System.Int32.Parse(value);
				}
				else if (key.Equals("bar-spacing"))
				{
					fileProps.barSpacing = System.Int32.Parse(value);
				}
				else if (key.Equals("series-overlap"))
				{
					fileProps.seriesOverlap = System.Int32.Parse(value);
				}
				else if (key.Equals("gap-width"))
				{
					fileProps.gapWidth = System.Int32.Parse(value);
				}
			}

			// Missing parts come from the original font, or from helvetica at size 24 when there
			// is none.
			if (changeStyle != 0)
			{
                if (newFont == null)
                    newFont = (origFont == null) ? "helvetica" : origFont.getFamily();

                if (newSize <= 0)
                    newSize = (origFont == null) ? 24 : origFont.getSize();

                // The size is rounded to the nearest whole point, e.g. 11.6 becomes 12 and 11.4
                // becomes 11; negative sizes never reach here.
                fileProps.font = new Font(newFont, style, (int) (newSize + 0.5));
			}
			
            return fileProps;
		}
		
        /// <summary> </summary>
        /// <param name="key">
        /// </param>
        /// <returns> string, string of pairs
        /// </returns>
		public static System.String[][] getOverrides(net.obteren.tags.BaseTag tag, System.String key)
		{
			// An absent or blank attribute gives an empty array rather than null, so callers can
			// loop over the result directly.
			System.String pairs = net.obteren.chart.ChartFormatProps.readAttribute(tag, key);
			if (pairs == null || pairs.Length == 0)
				return new System.String[0][];
			return BreakOutPairs(pairs);
		}
		
		/// <summary>
		/// Using the align tag, get the alignment of the text in the chart - this only applies to title and legend. 
		/// "align: left;"
		/// </summary>
		/// <returns> One of ALIGN_*.
		/// </returns>
		public virtual int getAlign()
		{
            return align;
		}
		
		/// <summary>Using the font tag, get the font for the text in the chart - this only applies to title and legend - 
		/// axis text must have font specified at the dataset level.  This is in standard CSS format: "font-style: italic; 
		/// font-size: 24pt; font-weight: bold; ". 
		/// </summary>
		public virtual Font getFont()
		{
			return font;
		}
		
		/// <summary>Using the font-color tag, set the color for the text in the chart - this only applies to title and legend  - 
		/// axis text must have color specified at the dataset level. "font-color: #ff0040;"</summary>
		public virtual Color getFontColor()
		{
			return fontColor;
		}
		
		/// <summary>
		/// Using the numformat tag, set the format for the values in the chart - this only applies to axis. 
		/// "number-format: number; ". 
		/// </summary>
		/// <param name="locale">
		/// </param>
		/// <returns> The format for the values, or null if none is set.
		/// </returns>
		public virtual Format getNumFormat(java.util.Locale locale)
		{
			// NUM_FORMAT_DEFAULT and any unlisted value give null, meaning the chart's own format
			// is kept.
			switch (numFormat)
			{
				
				case NUM_FORMAT_CURRENCY: 
					// A new Format instance is created on each call, so callers may change it
					// without affecting other callers.
					return NumberFormat.getCurrencyInstance(locale);
				
				case NUM_FORMAT_INTEGER: 
					return NumberFormat.getInstance(locale);
				
				case NUM_FORMAT_NUMBER: 
					return NumberFormat.getNumberInstance(locale);
				
				case NUM_FORMAT_PERCENTAGE: 
					return NumberFormat.getPercentInstance(locale);
				
				case NUM_FORMAT_DATE_SHORT: 
					return DateFormat.getDateInstance(DateFormat.SHORT, locale);
				
				case NUM_FORMAT_DATE_MEDIUM: 
					return DateFormat.getDateInstance(DateFormat.MEDIUM, locale);
				
				case NUM_FORMAT_DATE_LONG: 
					return DateFormat.getDateInstance(DateFormat.LONG, locale);
				
				case NUM_FORMAT_TIME_SHORT: 
					return DateFormat.getTimeInstance(DateFormat.SHORT, locale);
				
				case NUM_FORMAT_TIME_MEDIUM: 
					return DateFormat.getTimeInstance(DateFormat.MEDIUM, locale);
				
				case NUM_FORMAT_TIME_LONG: 
					return DateFormat.getTimeInstance(DateFormat.LONG, locale);
				
				case NUM_FORMAT_DATETIME_SHORT: 
					return DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT, locale);
				
				case NUM_FORMAT_DATETIME_MEDIUM: 
					return DateFormat.getDateTimeInstance(DateFormat.MEDIUM, DateFormat.MEDIUM, locale);
				
				case NUM_FORMAT_DATETIME_LONG: 
					return DateFormat.getDateTimeInstance(DateFormat.LONG, DateFormat.LONG, locale);
				
				default: 
					return null;
				
			}
		}
		
        /// <summary>Using the graph-gradient tag, get the gradient to use for the graph.  "graph-gradient: solid; ".
        /// </summary>
        /// <returns> One of GRADIENT_xxx.
        /// </returns>
		public virtual int getGraphGradient()
		{
			return graphGradient;
		}
		
        /// <summary>Using the graph-color-start tag, get the starting color of gradient to use for the graph or 
        /// the solid color to use if the gradient is set to GRADIENT_SOLID.  "graph-color-start: #ff0040; ".
        /// </summary>
        /// <returns> Starting color of the graph.
        /// </returns>
		public virtual Color getGraphColorStart()
		{
			return graphColorStart;
		}
		
        /// <summary>Using the graph-color-end tag, set the ending color of gradient to use for the graph .  
        /// "graph-color-end: #0040ff; ".
        /// </summary>
        /// <returns> Ending color of the graph.
        /// </returns>
		public virtual Color getGraphColorEnd()
		{
			return graphColorEnd;
		}
		
        /// <summary>Using the line-width tag, get the width of the data lines in pixels.  Ignored by pie charts.  
        /// "line-width: 72; " is one inch.
        /// 
        /// </summary>
        /// <returns>Width of the line for the graph (if graph allows this property).
        /// </returns>
		public virtual float getLineWidth()
		{
            // Zero and negative values, including the -1 "not set" default, are returned as they
            // are.
            if (lineWidth <= 0)
                return lineWidth;

            // java can't handle a thin line and leaves it out of the chart.
            if (lineWidth < NUM_FORMAT_TIME_LONG)
                return 1;

            // From 10 up the width is (w + 10) / 20, e.g. 10 gives 1.0, 30 gives 2.0 and 72 gives
            // 4.1.
            return (float) ((lineWidth + NUM_FORMAT_TIME_LONG) / 20.0);
		}
		
        /// <summary>Using the line-color tag to get the color of the data lines (if not set/0 use start color). Ignored by pie charts.  
        /// "line-color: #ff0040; ".
        /// </summary>
        /// <returns>Color for the line for the graph (if graph allows this property).
        /// </returns>
		public virtual Color getLineColor()
		{
			return lineColor;
		}
		
        /// <summary>Get the width of a bar in a bar chart: width of a bar is bar-width percent of the distance from the last bar to this bar.  
        /// Ignored for other chart types. "bar-width: 80; ".  80% seems to work best.
        /// </summary>
        /// <returns> Width of a bar in a bar chart.
        /// </returns>
		public virtual int getBarWidth()
		{
			return barWidth;
		}
		
        /// <summary>Get the % of the distance between two bars in a bar chart that is bar: distance between two bars in a bar chart 
        /// is bar-spacing percent of the base width for two columns of bars.  
        /// Ignored for other chart types. "bar-spacing: 20; ".  bar-width + bar-spacing should = 100% for a normal bar chart.
        /// </summary>
        /// <returns> Spacing between bars in a bar chart.
        /// </returns>
		public virtual int getBarSpacing()
		{
			return barSpacing;
		}
		
        /// <summary>Get the % of the distance between two bars in a bar chart that the bars overlap. Ignored for other chart types.
        /// "series-overlap: 20; ".  15 seems to work well.
        /// </summary>
        /// <returns> Overlap of the bars in a bar chart.
        /// </returns>
		public virtual int getSeriesOverlap()
		{
			return seriesOverlap;
		}
		
        /// <summary>Get the % of the distance between two bar groups in a bar chart: if the groups were not overlapping, gap-width is the distance 
        /// between two bars as a percent of the width of the bars (100% would space the bars to the width of a bar, 200% twice that), and 
        /// with the overlap it is the distance to overlap instead.  
        /// Ignored for other chart types. "gap-width: 200; ".  greater than 100% seems to work best.
        /// </summary>
        /// <returns> Gap between bar groups in a bar chart.
        /// </returns>
		public virtual int getGapWidth()
		{
			return gapWidth;
		}
	}
}
