/*
 * Turns DrawingML chart XML into semicolon-separated "key:value;" property strings and stores them
 * on a ChartTag. getAreaProperties reads fill and outline from a shape-properties element, and
 * calcAxis combines it with getTextProperties and the axis's own settings into per-axis attributes
 * keyed through ChartTag.indexProperty. rearrangeGroups reorders series groups so their order
 * follows the chart-type elements in the XML. getDataLabelPosition, getDataLabelFormat and
 * hasDataLabelPosition read data-label settings, checking the series-level c:dLbls and the
 * chart-level c:dLbls. The methods share static helpers and tables of the partial class, such as
 * CHART_NAMESPACE, sdf, allDispUnits and allDataLabelPos.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using java.lang;
using java.lang.reflect;
using java.util;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.pptx;
using net.obteren.util.sldx;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using org.w3c.dom;
using CharAttr=net.obteren.xmlreport.CharAttr;
using ChartTag=net.obteren.tags.ChartTag;
using Convert=net.obteren.util.Convert;
using DateFormat=java.text.DateFormat;
using docHeader=net.obteren.document.DocHeader;
using Double=java.lang.Double;
using Float=java.lang.Float;
using Image=System.Drawing.Image;
using Integer=java.lang.Integer;
using IOException=java.io.IOException;
using ParagraphAttr=net.obteren.xmlreport.ParagraphAttr;
using ParaStyle=net.obteren.xmlreport.ParaStyle;
using SAXException=org.xml.sax.SAXException;
using SimpleDateFormat=java.text.SimpleDateFormat;
using Thread=java.lang.Thread;

namespace net.obteren.format
{
	public partial class ChartUtils
	{
		/// <summary>
		/// Builds graph-color, gradient and line keys from the solidFill, gradFill and ln children
		/// of areaElement; returns an empty string when none of them yields a colour. When both
		/// solidFill and gradFill are present, both sets of keys are appended, solid ones first.
		/// </summary>
		static private string getAreaProperties(docHeader docHeader, TinyElement areaElement)
		{
			StringBuffer sb = new StringBuffer();
			// A solid fill gives a start colour plus "graph-gradient:solid;", and only when
			// getPropColor returns a non-empty colour.
			TinyElement fillElement = (TinyElement)areaElement.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:solidFill");
			if (fillElement != null)
			{
				string color = getPropColor(docHeader, fillElement);
				if (color != null && color.Length > 0)
				{
					sb.append("graph-color-start").append(":0x").append(color).append(';');
					sb.append("graph-gradient:solid;");
				}
			}
			fillElement = (TinyElement)areaElement.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:gradFill");
			if (fillElement != null)
			{
				// colours
				string color1 = null;
				string color2 = null;
				// Only the first and last gradient stops are used, and stops in between are
				// skipped by the loop. With a single stop, both colours come from that same stop.
				TinyList gsLst = fillElement.selectNodes("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:gsLst/a:gs");
				if (gsLst.size() > 0)
				{
					Iterator iter = gsLst.iterator();
					TinyElement gsElement = (TinyElement)iter.next();
					color1 = getPropColor(docHeader, gsElement);
					while (iter.hasNext())
						gsElement = (TinyElement)iter.next();
					color2 = getPropColor(docHeader, gsElement);
				}
				// If either stop gives no colour, no gradient keys are written at all.
				if (color1 != null && color2 != null)
				{
					// angle - nice and easy here - just 4 cases of graph right.
					int angle = 0;
					fillElement = (TinyElement)fillElement.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:lin");
					if (fillElement != null)
					{
						try
						{
							// The ang attribute is in 60000ths of a degree, so 5400000 becomes 90.
							// A missing a:lin or an unparsable value leaves the angle at 0.
							angle = Integer.parseInt(fillElement.getAttribute("ang")) / 60000;
						}
						catch (NumberFormatException e)
						{
							TRAP.trap();
						}
					}
					// Snaps the angle to the nearest quarter turn, for example 100 becomes 90 and
					// 200 becomes 180. Anything from 315 up wraps back to 0.
					if (angle < 45)
						angle = 0;
					else if (angle < 135)
						angle = 90;
					else if (angle < 225)
						angle = 180;
					else if (angle < 315)
						angle = 270;
					else
						angle = 0;
					string strDir = (angle == 0) || (angle == 180) ? "horizontal" : "vertical";
					// For 0 and 90 the stops are swapped, so the start colour is the last stop.
					// With ang 5400000 (90), graph-color-start is the last stop and
					// graph-color-end is the first.
					if ((angle == 0) || (angle == 90))
					{
						string col = color1;
						color1 = color2;
						color2 = col;
					}

					sb.append("graph-color-start").append(":0x").append(color1).append(';');
					sb.append("graph-color-end").append(":0x").append(color2).append(';');
					sb.append("graph-gradient:").append(strDir).append(';');
				}
			}
			// Outline keys are written only when a:ln has its own solidFill, and the width is read
			// only inside that branch too. The width is given in EMU and converted to twips. If w
			// fails to parse, an already appended line-color stays in the result.
			TinyElement lnEle = (TinyElement)areaElement.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:ln");
			if (lnEle != null)
			{
				TinyElement lineFillEle = (TinyElement)lnEle.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:solidFill");
				if (lineFillEle != null)
				{
					try
					{
						string lnclr = getPropColor(docHeader, lineFillEle);
						if (lnclr != null && lnclr.Length > 0)
							sb.append("line-color").append(":0x").append(lnclr).append(';');
						if (lnEle.containsAttribute("w"))
							sb.append("line-width:").append(Convert.emuToTwips((float)Integer.parseInt(lnEle.getAttribute("w"))))
								.
								append(';');
					}
					catch (NumberFormatException e)
					{
						TRAP.trap();
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes one axis's settings onto chart under keys built from axisIndex. It may set
		/// layout-axis{n}-number, format-axis{n}, label-axis{n} and format-axis{n}-label, and it
		/// always sets layout-axis{n}-options.
		/// </summary>
		static private void calcAxis(docHeader docHeader, ChartTag chart, TinyElement axisEle, int axisIndex)
		{
			TinyElement ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:numFmt");
			// "General" is skipped. ';' and ':' become '~' and '^' because the value sits inside a
			// "key:value;" string, so "0.0;-0.0" is stored as "format:0.0~-0.0;".
			if (ele != null && ele.containsAttribute("formatCode") && !ele.getAttribute("formatCode").Equals("General"))
			{
				string numfmt = ele.getAttribute("formatCode");
				numfmt = numfmt.Replace(';', '~');
				numfmt = numfmt.Replace(':', '^');
				chart.getAttributes().put(ChartTag.indexProperty("layout-axis{0}-number", axisIndex), "format:" + numfmt + ";");
			}

			// Text properties come first and area properties are appended after them, so both end
			// up in one format-axis string.
			string properties = "";
			ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:txPr");
			if (ele != null)
			{
				properties = getTextProperties(docHeader, ele);
				if (properties == null)
					properties = "";
			}
			ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:spPr");
			if (ele != null)
			{
				string area = getAreaProperties(docHeader, ele);
				if (area != null && area.Length > 0)
					properties += area;
			}
			if (properties != null && properties.Length > 0)
				chart.getAttributes().put(ChartTag.indexProperty("format-axis{0}", axisIndex), properties);

			string labelKey = ChartTag.indexProperty("label-axis{0}", axisIndex);
			// Title text comes from the runs under c:tx, and empty text stores no label. A c:title
			// with no c:tx gets the placeholder "Axis Title".
			ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:title/c:tx");
			if (ele != null)
			{
				string title = getRunText(ele);
				if (title.Length > 0)
					chart.getAttributes().put(labelKey, title);
				else
					TRAP.trap();
			}
			else if (axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:title") != null)
				chart.getAttributes().put(labelKey, "Axis Title");
			// Label formatting is stored only when the label attribute is present on the chart,
			// and it is taken from the rich text of the title.
			if (chart.containsAttribute(labelKey))
			{
				// if labels, get consolidated properties
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:title/c:tx/c:rich");
				if (ele != null)
				{
					string format = getTextProperties(docHeader, ele);
					if (format != null && format.Length > 0)
						chart.getAttributes().put(ChartTag.indexProperty("format-axis{0}-label", axisIndex), format);
				}
			}

			StringBuffer options = new StringBuffer();
			// Maps the two gridline elements to a mode: both present gives both, only major gives
			// major, only minor gives minor, and neither gives none.
			int majorgrid = axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:majorGridlines") == null ? 0 : 1;
			int minorgrid = axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:minorGridlines") == null ? 0 : 1;
			options.append("grid:").append(majorgrid != 0 && minorgrid != 0
				? "both"
				: majorgrid == 0
					? minorgrid == 0 ? "none" : "minor"
					: "major"
				).append(';');
			// Title placement comes from rot and vert on the title's a:bodyPr. rot is in 60000ths
			// of a degree, so -5400000 (-90 degrees) with horizontal text means rotated. When
			// either attribute is null or both are empty, axis 1 gets "below" and the other axes
			// get "default".
			if (axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:title") == null)
				options.append("title:none;");
			else
			{
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:title");
				ele = (TinyElement)ele.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, ".//a:bodyPr");
				if (ele == null)
					options.append("title:default;");
				else
				{
					string rot = ele.getAttribute("rot");
					string vert = ele.getAttribute("vert");
					if (rot == null || vert == null)
					{
						if (axisIndex == 1)
							options.append("title:below;");
						else
							options.append("title:default;");
					}
					else if (rot.Equals("-5400000") && vert.Equals("horz"))
						options.append("title:rotated;");
					else if (rot.Equals("0") && vert.Equals("wordArtVert"))
					{
						TRAP.trap();
						options.append("title:vertical;");
					}
					else if (rot.Equals("0") && vert.Equals("horz"))
						options.append("title:horizontal;");
					else if (rot.Length == 0 && vert.Length == 0 && axisIndex == 1)
						options.append("title:below;");
					else
						options.append("title:default;");
				}
			}
			// The axis is hidden when c:delete is on or the tick labels are "none". Otherwise a
			// maxMin orientation gives right-to-left.
			ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:delete");
			if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true))
				options.append("axis:none;");
			else
			{
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:tickLblPos");
				if ((ele != null) && (ele.getAttribute("val").Equals("none")))
					options.append("axis:none;");
				else
				{
					ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:orientation");
					if ((ele != null) && ele.getAttribute("val").Equals("maxMin"))
					{
						TRAP.trap();
						options.append("axis:right-to-left;");
					}
					else
						options.append("axis:default;");
				}
			}

			// Only category axes get tick-mark and label intervals, written with the raw val text,
			// plus reverse for maxMin orientation.
			if (axisEle.getLocalName().Equals(CHARTML_AX_CAT))
			{
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:tickMarkSkip");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true))
					options.append("tickInt:").append(ele.getAttribute("val")).append(';');
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:tickLblSkip");
				if ((ele != null) && ele.containsAttribute("val"))
					options.append("labelInt:").append(ele.getAttribute("val")).append(';');
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:orientation");
				if ((ele != null) && ele.getAttribute("val").Equals("maxMin"))
				{
					TRAP.trap();
					options.append("reverse:true;");
				}
			}

			// On date axes, min and max are Excel serial numbers converted by
			// IxriZa.fromExcelDatetime and formatted with sdf. Major and minor units are the
			// number followed directly by the time unit, so val 1 with "months" gives
			// "major:1months;".
			if (axisEle.getLocalName().Equals(CHARTML_AX_DATE))
			{
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:min");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true))
				{
					TRAP.trap();
					Float num = Float.valueOf(ele.getAttribute("val"));
					IxriZa serDate = IxriZa.fromExcelDatetime(((Number)num).floatValue(), true);
					string date = sdf.format(serDate);
					options.append("min:").append(date).append(';');
				}

				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:max");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true))
				{
					TRAP.trap();
					Float num = Float.valueOf(ele.getAttribute("val"));
					IxriZa serDate = IxriZa.fromExcelDatetime(((Number)num).doubleValue(), true);
					string date = sdf.format(serDate);
					options.append("max:").append(date).append(';');
				}

				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:majorUnit");
				TinyElement ele2 = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:majorTimeUnit");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true) && (ele2 != null) && ele2.containsAttribute("val"))
					options.append("major:").append(ele.getAttribute("val")).append(ele2.getAttribute("val")).
						append(';');

				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:minorUnit");
				ele2 = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:minorTimeUnit");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true) && (ele2 != null) && ele2.containsAttribute("val"))
				{
					TRAP.trap();
					options.append("minor:").append(ele.getAttribute("val")).append(ele2.getAttribute("val")).append(';');
				}

				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:orientation");
				if ((ele != null) && ele.getAttribute("val").Equals("maxMin"))
				{
					TRAP.trap();
					options.append("reverse:true;");
				}
			}

			// On value axes, min, max, major and minor are parsed as floats and written back. A
			// NumberFormatException from Float.parseFloat is not caught in this method.
			if (axisEle.getLocalName().Equals(CHARTML_AX_VAL))
			{
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:min");
				if ((ele != null) && (ele.getAttribute("val") != null) && (ele.getAttribute("val").Length > 0))
				{
					float val = Float.parseFloat(ele.getAttribute("val"));
					options.append("min:").append(val).append(';');
				}
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:max");
				if ((ele != null) && (ele.getAttribute("val") != null) && (ele.getAttribute("val").Length > 0))
				{
					float val = Float.parseFloat(ele.getAttribute("val"));
					options.append("max:").append(val).append(';');
				}
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:majorUnit");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true))
				{
					float val = Float.parseFloat(ele.getAttribute("val"));
					options.append("major:").append(val).append(';');
				}
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:minorUnit");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true))
				{
					float val = Float.parseFloat(ele.getAttribute("val"));
					options.append("minor:").append(val).append(';');
				}
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:orientation");
				if ((ele != null) && ele.getAttribute("val").Equals("maxMin"))
				{
					TRAP.trap();
					options.append("reverse:true;");
				}

				// The log base is copied as its raw val text.
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:scaling/c:logBase");
				if (ele != null)
					options.append("log:").append(ele.getAttribute("val")).append(';');
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:dispUnits/c:builtInUnit");
				if ((ele != null) && onOffAttribute(ele.getAttribute("val"), true))
				{
					// The built-in display unit is looked up in allDispUnits, and the trap fires
					// when the key is unknown.
					string dispUnit = (string)allDispUnits.get(ele.getAttribute("val"));
					TRAP.trap(dispUnit == null);
					options.append("display:").append(dispUnit).append(';');
				}
				// showUnits is true only when a c:dispUnitsLbl element exists, and false
				// otherwise, including on axes with no dispUnits.
				ele = (TinyElement)axisEle.selectSingleNode("c", CHART_NAMESPACE, "./c:dispUnits/c:dispUnitsLbl");
				if (ele != null)
				{
					TRAP.trap();
					options.append("showUnits:true;");
				}
				else
					options.append("showUnits:false;");
			}
			// The options string is always stored, even if it holds only defaults such as
			// "grid:none;title:none;axis:default;".
			chart.getAttributes().put(ChartTag.indexProperty("layout-axis{0}-options", axisIndex), options.ToString());
		}

		/// <summary>
		/// Moves series groups so that group k belongs to the k-th chart element. Each group is a
		/// list of series numbers, and a group matches when every series in it has the element's
		/// full type string. An unknown chart type still uses up a position.
		/// </summary>
		static private void rearrangeGroups(LinkedList groups, TinyList charts, ChartTag chart)
		{
			int chartgnum = 0;
			Iterator iter = charts.iterator();
			while (iter.hasNext())
			{
				TinyElement chartEle = (TinyElement)iter.next();
				string name = tagTypeFromChartMLType(chartEle);
				if (name == null)
					TRAP.trap();
				else
				{
					// The search starts at chartgnum, so groups already placed are not moved
					// again. An empty group matches any type.
					for (int i = chartgnum; i < groups.size(); i++)
					{
						LinkedList grp = (LinkedList)groups.get(i);
						bool matches = true;
						Iterator iter2 = grp.iterator();
						while (iter2.hasNext())
						{
							int serNo = ((Integer)iter2.next()).intValue();
							string typestr = chart.chartFullTypeStr(serNo);
							if (!name.Equals(typestr))
							{
								matches = false;
								break;
							}
						}
						if (matches)
						{
							// Removing at i and inserting at chartgnum shifts the groups in
							// between one place to the right. For elements [bar, line] and groups
							// [[2: line], [0, 1: bar]], the bar group is moved to the front,
							// giving [[0, 1], [2]].
							if (chartgnum != i)
								groups.add(chartgnum, groups.remove(i));
							break;
						}
					}
				}
				// chartgnum advances for every element, even when no group matched.
				chartgnum++;
			}
		}

		/// <summary>
		/// Gets the data labels for a single series.
		/// </summary>
		/// <param name="serEle">chart series element</param>
		/// <param name="chartLabelPosition">label position of the chart or header (if we can't find one).</param>
		/// <returns>string describing data label</returns>
		static private string getDataLabelPosition(TinyElement serEle, string chartLabelPosition)
		{
			// With none of the show flags set to 1, there are no labels at all, whatever c:dLblPos
			// says.
			if (!hasDataLabelPosition(serEle))
				return "label:none;";

			// calc label position from series unless it is not there in which case use chart's default.
			string pos1 = getCombinedAttribute(serEle, "c:dLblPos", null);
			// The series position is used first and the chartLabelPosition argument only when no
			// c:dLblPos is found. A value not found in allDataLabelPos throws a RuntimeException.
			if (pos1 == null)
				return "label:" + chartLabelPosition + ';';
			if (allDataLabelPos.containsKey(pos1))
				return "label:" + allDataLabelPos.get(pos1) + ';';
			throw new RuntimeException("unknown c:dLblPos val=" + pos1);
		}

		/// <summary>
		/// Builds the number format and label text template for a chart-type element. Each setting
		/// is read from the first series's c:dLbls first, and the chart-level c:dLbls is used only
		/// when the series value is missing or empty.
		/// </summary>
		static private string getDataLabelFormat(TinyElement docroot)
		{
			StringBuffer sb = new StringBuffer();

			string planguage = getSubAttr(docroot, "./c:ser/c:dLbls/c:numFmt", "formatCode");
			if ((planguage == null) || (planguage.Length == 0))
				planguage = getSubAttr(docroot, "./c:dLbls/c:numFmt", "formatCode");
			// An empty chart-level formatCode still writes "format:;", and ';' and ':' are escaped
			// as in calcAxis.
			if (planguage != null)
			{
				planguage = planguage.Replace(';', '~');
				planguage = planguage.Replace(':', '^');
				sb.append("format:").append(planguage).append(';');
			}

			TinyNode node = docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:ser/c:dLbls/c:separator");
			string sep = (node == null) ? null : node.getText();
			if ((sep == null) || (sep.Length == 0))
			{
				node = docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls/c:separator");
				sep = (node == null) ? null : node.getText();
			}
			// Without any separator text, parts are joined with a newline.
			if ((sep == null) || (sep.Length == 0))
				sep = "\n";
			StringBuffer text = new StringBuffer();

			// Parts always follow this fixed order: series name {S}, legend key {L}, category {C},
			// value {V}, percent {%}, bubble size {B}, leader lines {l}. For example, showCatName
			// and showVal give "text:{C}" followed by the separator and "{V};".
			planguage = getCombinedAttribute(docroot, "c:showSerName", null);
			if ((planguage != null) && onOffAttribute(planguage, true))
				text.append("{S}").append(sep);

			planguage = getCombinedAttribute(docroot, "c:showLegendKey", null);
			if ((planguage != null) && onOffAttribute(planguage, true))
				text.append("{L}").append(sep);

			planguage = getCombinedAttribute(docroot, "c:showCatName", null);
			if ((planguage != null) && onOffAttribute(planguage, true))
				text.append("{C}").append(sep);

			planguage = getCombinedAttribute(docroot, "c:showVal", null);
			if ((planguage != null) && onOffAttribute(planguage, true))
				text.append("{V}").append(sep);

			planguage = getCombinedAttribute(docroot, "c:showPercent", null);
			if ((planguage != null) && onOffAttribute(planguage, true))
				text.append("{%}").append(sep);

			planguage = getCombinedAttribute(docroot, "c:showBubbleSize", null);
			if ((planguage != null) && onOffAttribute(planguage, true))
				text.append("{B}").append(sep);

			planguage = getCombinedAttribute(docroot, "c:showLeaderLines", null);
			if ((planguage != null) && onOffAttribute(planguage, true))
				text.append("{l}").append(sep);

			if (text.length() > 0)
			{
				// Each part adds a trailing separator, so the last one is cut off by its length.
				// With no parts enabled, no text key is written.
				text.delete(text.length() - sep.Length, text.length());
				sb.append("text:").append(text).append(';');
			}
			return sb.ToString();
		}

		/// <summary>
		/// True when any of six show flags equals 1, at chart level or in the first matching
		/// series. showLeaderLines is not checked. Only attributes that compare equal to the number
		/// 1 in the XPath predicate match.
		/// </summary>
		static private bool hasDataLabelPosition(TinyElement docroot)
		{
			return (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls/c:showSerName[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls/c:showLegendKey[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls/c:showCatName[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls/c:showVal[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls/c:showPercent[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls/c:showBubbleSize[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:ser/c:dLbls/c:showSerName[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:ser/c:dLbls/c:showLegendKey[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:ser/c:dLbls/c:showCatName[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:ser/c:dLbls/c:showVal[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:ser/c:dLbls/c:showPercent[@val=1]") != null) ||
			       (docroot.selectSingleNode("c", CHART_NAMESPACE, "./c:ser/c:dLbls/c:showBubbleSize[@val=1]") != null);
		}
	}
}
