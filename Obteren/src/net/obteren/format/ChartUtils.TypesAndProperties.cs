/*
 * Converts ChartML chart elements into tag-style chart type strings such as "bar:3d-standard",
 * using small readers for grouping, bar shape and bar direction. It also turns DrawingML run and
 * fill markup into a semicolon-separated style string, and copies a chart tag's indexed axis
 * attributes onto a TinyChartML chart. Colors are resolved from an explicit sRGB value or from a
 * scheme color through the document theme, then adjusted by any tint, luminance and saturation
 * modifiers. updateChart runs the whole update through a ChartBuilder chain and serializes the
 * result.
 */
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.chartml;
using net.obteren.tags;

namespace net.obteren.format
{
	public partial class ChartUtils : java.lang.Object
	{
		/// <summary>
		/// Switches on the element's local name and returns a "family:variant" string; a local name
		/// matching no case leaves the result null. The six plain 2D types are delegated to
		/// ChartTypeConverter, while the 3D, bubble, of-pie, radar, stock and surface types are
		/// built here from child elements.
		/// </summary>
		private static string tagTypeFromChartMLType(TinyElement chartElement)
		{
			string str1 = null;
			var str2 = chartElement.getLocalName();
			switch (str2)
			{
			case CHARTML_TYPE_AREA:
			case CHARTML_TYPE_BAR:
			case CHARTML_TYPE_DOUGHNUT:
			case CHARTML_TYPE_LINE:
			case CHARTML_TYPE_PIE:
			case CHARTML_TYPE_SCATTER:
				try
				{
					str1 = ChartTypeConverter.tagGraphTypeStr(chartElement);
				}
				catch (ChartTypeConverter.ChartTypeConversionException exception)
				{
					TRAP.trap();
					// The converter's checked exception is rethrown unchecked, so callers never
					// have to handle a conversion failure.
					throw new RuntimeException("Unexpected chart type conversion exception.", exception);
				}
				break;
			case CHARTML_TYPE_AREA3D:
				// With no c:grouping child, getGrouping yields "standard", giving
				// "area:3d-standard".
				str1 = new StringBuilder().append("area:3d-").append(getGrouping(chartElement)).toString();
				break;
			case CHARTML_TYPE_BAR3D:
				// getShape returns null when there is no shape or it is unmapped, so "3d" is used
				// instead; for example barDir "col" with no shape and no grouping gives
				// "column:3d-standard".
				string str3 = getShape(chartElement);
				str1 = new StringBuilder()
					.append(!isColumn(chartElement) ? "bar" : "column").append(':')
					.append(str3 != null
						? str3
						: "3d").append('-').append(getGrouping(chartElement)).toString();
				break;
			case CHARTML_TYPE_BUBBLE:
				string subAttr = getSubAttr(chartElement, "./c:bubble3D", "val");
				TRAP.trap(subAttr != null);
				// Only a bubble3D value of exactly "1" selects "3d-standard"; a missing element or
				// any other text gives "standard".
				str1 = new StringBuilder().append("bubble:").append(subAttr == null || !subAttr.Equals("1")
					? "standard"
					: "3d-standard").toString();
				break;
			case CHARTML_TYPE_LINE3D:
				str1 = new StringBuilder().append("line:3d-").append(getGrouping(chartElement)).toString();
				break;
			case CHARTML_TYPE_OFPIE:
				string subAttr1 = getSubAttr(chartElement, "./c:ofPieType", "val");
				// Only the value "bar" gives "pie:bar"; a missing ofPieType or any other value
				// falls back to "pie:pie-pie".
				if (subAttr1 != null && subAttr1.Equals("bar"))
				{
					str1 = "pie:bar";
					break;
				}

				str1 = "pie:pie-pie";
				break;
			case CHARTML_TYPE_PIE3D:
				// Only the presence of an explosion value on a series matters, not its size, so
				// even "0" yields the exploded variant.
				if (getSubAttr(chartElement, "./c:ser/c:explosion", "val") != null)
				{
					str1 = "pie:3d-exploded";
					break;
				}

				str1 = "pie:3d-standard";
				break;
			case CHARTML_TYPE_RADAR:
				string subAttr2 = getSubAttr(chartElement, "./c:radarStyle", "val");
				// The raw radarStyle value is replaced by its entry in radarStyles; a missing
				// element or unmapped value ends as "standard".
				subAttr2 = (string) radarStyles.get(subAttr2);
				str1 = new StringBuilder()
					.append("radar:").append(subAttr2 != null
						? subAttr2
						: "standard").toString();
				break;
			case CHARTML_TYPE_STOCK:
				// The presence of c:upDownBars alone decides between "stock:ohlc" and "stock:hlc".
				if (chartElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart",
					    "./c:upDownBars") == null)
				{
					str1 = "stock:hlc";
					break;
				}

				str1 = "stock:ohlc";
				break;
			case CHARTML_TYPE_SURFACE:
				// The wireframe element counts only when its value is on.
				string subAttr3 = getSubAttr(chartElement, "./c:wireframe", "val");
				if (subAttr3 != null && onOffAttribute(subAttr3, true))
				{
					str1 = "surface:wireframe-contour";
					break;
				}

				// Whether or not c:bandFmts is present, the result is "surface:contour"; the two
				// paths differ only in the TRAP call.
				if (chartElement.selectSingleNode("./c:bandFmts") != null)
				{
					str1 = "surface:contour";
					break;
				}

				TRAP.trap();
				str1 = "surface:contour";
				break;
			case CHARTML_TYPE_SURFACE3D:
				// Same decision as the 2D surface case, but with "standard" instead of "contour"
				// as the variant.
				string subAttr4 = getSubAttr(chartElement, "./c:wireframe", "val");
				if (subAttr4 != null && onOffAttribute(subAttr4, true))
				{
					str1 = "surface:wireframe-standard";
					break;
				}

				if (chartElement.selectSingleNode("./c:bandFmts") != null)
				{
					str1 = "surface:standard";
					break;
				}

				TRAP.trap();
				str1 = "surface:standard";
				break;
			}

			return str1;
		}

		/// <summary>
		/// Returns the barLineTypes mapping of the c:grouping value, falling back to "standard"
		/// when the element is missing or its value is unmapped.
		/// </summary>
		public static string getGrouping(TinyElement chartElement)
		{
			var subAttr = getSubAttr(chartElement, "./c:grouping", "val");
			if (subAttr == null)
			{
				return "standard";
			}

			string str1 = (string) barLineTypes.get(subAttr);
			if (str1 != null && str1.Length >= 0)
			{
				return str1;
			}

			TRAP.trap();
			return "standard";
		}

		/// <summary>
		/// Unlike getGrouping, returns null rather than a default, so the caller chooses its own
		/// fallback.
		/// </summary>
		public static string getShape(TinyElement chartElement)
		{
			var subAttr = getSubAttr(chartElement, "./c:shape", "val");
			if (subAttr == null)
			{
				return null;
			}

			subAttr = (string) barShapes.get(subAttr);
			if (subAttr != null && subAttr.Length >= 0)
			{
				return subAttr;
			}

			return null;
		}

		/// <summary>
		/// Only a barDir value of exactly "col" counts as a column; a missing barDir means a
		/// horizontal bar.
		/// </summary>
		public static bool isColumn(TinyElement chartElement)
		{
			var subAttr = getSubAttr(chartElement, "./c:barDir", "val");
			if (subAttr != null && subAttr.Equals("col"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// An a:srgbClr child is read as hex by prefixing "0x", and a parse failure returns null.
		/// Only when there is no srgbClr and a header is given is an a:schemeClr looked up in the
		/// theme's color map. A null color ends the method with null.
		/// </summary>
		private static string getPropColor(DocHeader header, TinyElement solidFillElement)
		{
			RgbColor rgbColor = null;
			var tinyElement = (TinyElement) solidFillElement.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:srgbClr");
			if (tinyElement != null)
			{
				try
				{
					var attribute = tinyElement.getAttribute("val");
					rgbColor = new RgbColor(new StringBuilder().append("0x").append(attribute).toString());
				}
				catch (NumberFormatException)
				{
					TRAP.trap();
					return null;
				}
			}
			else if (header != null)
			{
				tinyElement = (TinyElement) solidFillElement.selectSingleNode("a",
					"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:schemeClr");
				if (tinyElement != null)
				{
					var attribute = tinyElement.getAttribute("val");
					rgbColor = header.getTheme().getColorFromClrMap(attribute);
				}
			}

			if (rgbColor == null)
			{
				return null;
			}

			// tinyElement is the srgbClr or schemeClr element found above, and the modifiers are
			// its children. It is non-null here because rgbColor can only be set once one of them
			// was found.
			var tinyElement1 = (TinyElement) tinyElement.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:tint");
			// Each modifier round-trips through HSL and they apply in a fixed order (tint, lumMod,
			// lumOff, satMod, satOff), so reordering these blocks changes the resulting color.
			if (tinyElement1 != null)
			{
				var hslColor = new HSLColor(rgbColor);
				hslColor.setTintPercentage(tinyElement1.getAttribute("val"));
				rgbColor = hslColor.getRGBColor();
			}

			tinyElement1 = (TinyElement) tinyElement.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:lumMod");
			if (tinyElement1 != null)
			{
				var hslColor = new HSLColor(rgbColor);
				// Integer.parseInt is not guarded here, so a non-numeric modifier value propagates
				// a NumberFormatException to the caller.
				hslColor.applyLumMod(Integer.parseInt(tinyElement1.getAttribute("val")));
				rgbColor = hslColor.getRGBColor();
			}

			tinyElement1 = (TinyElement) tinyElement.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:lumOff");
			if (tinyElement1 != null)
			{
				var hslColor = new HSLColor(rgbColor);
				hslColor.applyLumOff(Integer.parseInt(tinyElement1.getAttribute("val")));
				rgbColor = hslColor.getRGBColor();
			}

			tinyElement1 = (TinyElement) tinyElement.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:satMod");
			if (tinyElement1 != null)
			{
				var hslColor = new HSLColor(rgbColor);
				hslColor.applySatModRestricted(Integer.parseInt(tinyElement1.getAttribute("val")));
				rgbColor = hslColor.getRGBColor();
			}

			tinyElement1 = (TinyElement) tinyElement.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:satOff");
			if (tinyElement1 != null)
			{
				TRAP.trap();
				var hslColor = new HSLColor(rgbColor);
				hslColor.applySatOff(Integer.parseInt(tinyElement1.getAttribute("val")));
				rgbColor = hslColor.getRGBColor();
			}

			return rgbColor.toHexString();
		}

		/// <summary>
		/// Rewrites newStyle in place: its "key:value;" pairs are parsed into a map, run properties
		/// then override them, and the buffer is rebuilt from the map.
		/// </summary>
		private static void textProps(DocHeader header, TinyElement runTag, StringBuffer newStyle)
		{
			var properties = new HashMap();
			var stringTokenizer = new StringTokenizer(newStyle.toString(), ";", false);
			while (stringTokenizer.hasMoreTokens())
			{
				var str = stringTokenizer.nextToken();
				var num = str.IndexOf(':');
				// Tokens without a colon are dropped, and a repeated key keeps its last value.
				if (num != -1)
				{
					properties.put(str.Substring(0, num).Trim(), str.Substring(num + 1).Trim());
				}
			}

			if (runTag.containsAttribute("sz"))
			{
				// sz is in hundredths of a point, so sz="1200" becomes font-size "12.0".
				properties.put("font-size",
					Float.toString(Integer.parseInt(runTag.getAttribute("sz")) / 100f));
			}

			if (runTag.containsAttribute("b"))
			{
				properties.put("bold", onOffAttribute(runTag.getAttribute("b"), false) ? "on" : "off");
			}

			if (runTag.containsAttribute("i"))
			{
				properties.put("italic", onOffAttribute(runTag.getAttribute("i"), false) ? "on" : "off");
			}

			var tinyElement = (TinyElement) runTag.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:latin");
			if (tinyElement != null && tinyElement.containsAttribute("typeface"))
			{
				properties.put("font", tinyElement.getAttribute("typeface"));
			}

			tinyElement = (TinyElement) runTag.selectSingleNode("a",
				"http://schemas.openxmlformats.org/drawingml/2006/main", "./a:solidFill");
			if (tinyElement != null)
			{
				var propColor = getPropColor(header, tinyElement);
				// The color is stored with a "0x" prefix; doAxisSide strips two leading characters
				// from font-color for the same reason.
				if (propColor != null && propColor.Length > 0)
				{
					properties.put("font-color", new StringBuilder().append("0x").append(propColor).toString());
				}
			}

			// HashMap iteration order is unspecified, so the rebuilt string may list keys in a
			// different order than the input.
			newStyle.delete(0, newStyle.length());
			var enumerator = properties.entrySet().iterator();

			while (enumerator.hasNext())
			{
				var next = (Map.Entry) enumerator.next();
				newStyle.append(next.getKey()).append(':').append(next.getValue()).append(';');
			}
		}

		/// <summary>
		/// Precedence is series-level c:ser/c:dLbls, then chart-level c:dLbls, then attrDefault.
		/// attrName is appended to the path as is, so the caller must pass the prefixed element
		/// name.
		/// </summary>
		private static string getCombinedAttribute(TinyElement element, string attrName, string attrDefault)
		{
			var tinyElement = (TinyElement) element.selectSingleNode("c",
				"http://schemas.openxmlformats.org/drawingml/2006/chart",
				new StringBuilder().append("./c:dLbls/").append(attrName).toString());
			if (tinyElement != null)
			{
				attrDefault = tinyElement.getAttribute("val");
			}

			tinyElement = (TinyElement) element.selectSingleNode("c",
				"http://schemas.openxmlformats.org/drawingml/2006/chart",
				new StringBuilder().append("./c:ser/c:dLbls/").append(attrName).toString());
			if (tinyElement != null)
			{
				return tinyElement.getAttribute("val");
			}

			return attrDefault;
		}

		public static string updateChart(string chartXmlString, net.obteren.tags.ChartTag tag,
			net.obteren.chart.ChartDataSet chartData, int templateOfficeVersion)
		{
			// Each setter returns the builder for chaining; the built object's adsg member
			// produces the output XML through buildString(false).
			return
				new ChartUtils.ChartBuilder().setChartXml(chartXmlString).setTag(tag).setChartDataSet(chartData)
					.setTemplateOfficeVersion(templateOfficeVersion).build().adsg.buildString(false);
		}

		/// <summary>
		/// Reads up to five indexed tag attributes for one axis (number format, options, font
		/// format, title text, title font format) and applies each one that is present to chartAxis
		/// on the chart.
		/// </summary>
		private static void doAxisSide(ChartTag tag, TinyChartML chart, string chartAxis, int axis)
		{
			var numberKey = net.obteren.tags.BaseTag.indexProperty("layout-axis{0}-number", axis);
			if (tag.containsAttribute(numberKey))
			{
				var attribute = tag.getAttribute(numberKey);
				var str1 = "General";
				// Takes the text after "format:" up to the next ';' or the end; 7 is the length of
				// "format:". '~' and '^' stand in for ';' and ':', which would otherwise split the
				// attribute, so "format:0.00~-0.00" becomes "0.00;-0.00". With no "format:",
				// "General" is applied.
				var num1 = attribute.IndexOf("format:");
				if (num1
				    != -1)
				{
					var num2 = attribute
						.IndexOf(';',
							num1);
					if (num2 == -1)
					{
						num2 = attribute.Length;
					}
					str1 = attribute
						.Substring(num1 + 7, num2 - (num1 + 7));
					str1 = str1.Replace('~',
						';');
					str1 = str1.Replace('^',
						':');
				}

				chart.setAxisFormatCode(chartAxis, str1);
			}

			// Cleared by "title:none" in the options; the options are read before label-axis so
			// this can suppress the axis title below.
			var flag = true;
			var index = net.obteren.tags.BaseTag.indexProperty("layout-axis{0}-options", axis);
			if (tag.containsAttribute(index))
			{
				TinyChartML.ScaleSettings scaleSettings = null;
				var attribute = tag.getAttribute(index);
				var stringTokenizer = new StringTokenizer(attribute, ";");
				while (stringTokenizer.hasMoreTokens())
				{
					var token = stringTokenizer.nextToken();
					var num = token.IndexOf(':');
					// Tokens with no colon or an empty value after it are skipped.
					if (num == -1 || token.Length - 1 == num)
					{
						TRAP.trap();
					}
					else
					{
						var str1 = token.Substring(0, num);
						var str2 = token.Substring(num + 1);
						// Computed for every token but read only by min, max, major and minor; a
						// null result means those numeric settings are not applied.
						var seconds = net.obteren.chart.chartdirector.CDXYGraphDriver.
							convertUnitsToSeconds(str2);
						if ("grid".Equals(str1))
						{
							// "both" turns on major and minor gridlines; any other value turns off
							// whichever kind it does not name.
							var flag1 = "both".Equals(str2) || "major".Equals(str2);
							var minorGridLinesOn = "both".Equals(str2) || "minor".Equals(str2);
							chart.setGridLinesOnOff(chartAxis, flag1, minorGridLinesOn);
						}
						else if ("title".Equals(str1))
						{
							flag = !"none".Equals(str2);
						}
						else if ("min".Equals(str1))
						{
							// ScaleSettings is created lazily, so setAxisScale is called only when
							// at least one scale key appears. For a data type other than date or
							// number, min and max create it without setting a value.
							if (scaleSettings == null)
							{
								scaleSettings = new TinyChartML.ScaleSettings();
							}

							var type = tag.getDataType(axis);
							if ("date".Equals(type))
							{
								try
								{
									TRAP.trap();
									scaleSettings.setMinDate(net.obteren.util.datetime.IxriZa.parse(str2));
								}
								catch (java.text.ParseException ex)
								{
									// An unparseable date stops the whole update with a
									// RuntimeException, unlike the skipped malformed tokens.
									throw new RuntimeException(ex);
								}
							}
							else if ("number".Equals(type) && seconds != null)
							{
								scaleSettings.setMinNum(seconds.doubleValue());
							}
						}
						else if ("max".Equals(str1))
						{
							if (scaleSettings == null)
							{
								scaleSettings = new TinyChartML.ScaleSettings();
							}

							var type = tag.getDataType(axis);
							if ("date".Equals(type))
							{
								try
								{
									scaleSettings.setMaxDate(net.obteren.util.datetime.IxriZa.parse(str2));
								}
								catch (java.text.ParseException ex)
								{
									throw new RuntimeException(ex);
								}
							}
							else if ("number".Equals(type) && seconds != null)
							{
								scaleSettings.setMaxNum(seconds.doubleValue());
							}
						}
						else if ("major".Equals(str1))
						{
							if (seconds != null)
							{
								if (scaleSettings == null)
								{
									scaleSettings = new TinyChartML.ScaleSettings();
								}

								scaleSettings.setMajorInc(seconds.doubleValue());
							}
						}
						else if ("minor".Equals(str1))
						{
							if (seconds != null)
							{
								if (scaleSettings == null)
								{
									scaleSettings = new TinyChartML.ScaleSettings();
								}

								scaleSettings.setMinorInc(seconds.doubleValue());
							}
						}
						else if ("majorUnits".Equals(str1))
						{
							if (scaleSettings == null)
							{
								scaleSettings = new TinyChartML.ScaleSettings();
							}

							scaleSettings.setMajorIncDateUnit(str2);
						}
						else
						{
							// Unrecognised keys are ignored.
							if (!"minorUnits".Equals(str1))
							{
								continue;
							}

							if (scaleSettings == null)
							{
								scaleSettings = new TinyChartML.ScaleSettings();
							}

							scaleSettings.setMinorIncDateUnit(str2);
						}
					}
				}

				if (scaleSettings != null)
				{
					chart.setAxisScale(chartAxis, scaleSettings);
				}
			}

			var formatKey = net.obteren.tags.BaseTag.indexProperty("format-axis{0}", axis);
			if (tag.containsAttribute(formatKey))
			{
				var attribute = tag.getAttribute(formatKey);
				var stringTokenizer = new StringTokenizer(attribute, ";");
				while (stringTokenizer.hasMoreTokens())
				{
					var token = stringTokenizer.nextToken();
					var num = token.IndexOf(':');
					if (num == -1 || token.Length - 1 == num)
					{
						TRAP.trap();
					}
					else
					{
						var str1 = token.Substring(0, num);
						var str2 = token.Substring(num + 1);
						if ("font".Equals(str1))
						{
							chart.setAxisFontFace(chartAxis, str2);
						}
						else if ("font-color".Equals(str1))
						{
							// Drops the first two characters, the "0x" prefix, so "0xFF0000"
							// becomes "FF0000".
							chart.setAxisFontColor(chartAxis, str2.Substring(2));
						}
						else if ("font-size".Equals(str1))
						{
							// parseFloat is not guarded, so a bad font-size throws
							// NumberFormatException out of this method.
							chart.setAxisFontSize(chartAxis, java.lang.Float.parseFloat(str2));
						}
					}
				}
			}

			var labelKey = net.obteren.tags.BaseTag.indexProperty("label-axis{0}", axis);
			// The title is set only when the options did not say "title:none".
			if (flag && tag.containsAttribute(labelKey))
			{
				var attribute = tag.getAttribute(labelKey);
				chart.setAxisTitle(chartAxis, attribute);
			}

			var labelFormatKey = net.obteren.tags.BaseTag.indexProperty("format-axis{0}-label",
				axis);
			// Only font and font-size apply to the axis title; other keys, including font-color,
			// are ignored.
			if (tag.containsAttribute(labelFormatKey))
			{
				var attribute = tag.getAttribute(labelFormatKey);
				var stringTokenizer = new StringTokenizer(attribute, ";");
				while (stringTokenizer.hasMoreTokens())
				{
					var token = stringTokenizer.nextToken();
					var num = token.IndexOf(':');
					if (num == -1 || token.Length - 1 == num)
					{
						TRAP.trap();
					}
					else
					{
						var str1 = token.Substring(0, num);
						var str2 = token.Substring(num + 1);
						if ("font".Equals(str1))
						{
							chart.setAxisTitleFontFace(chartAxis, str2);
						}
						else if ("font-size".Equals(str1))
						{
							chart.setAxisTitleFontSize(chartAxis, java.lang.Float.parseFloat(str2));
						}
					}
				}
			}
		}

		public ChartUtils()
		{
		}
	}
}
