/*
 * Reads one chart axis element from DrawingML chart XML into flags and values that the rest of the
 * chart code queries. The constructor fills all state in one pass. It looks up each child element
 * under the chart namespace and keeps one of three things: the raw val attribute, a parsed number,
 * or a helper object built from the child's XML. The has accessors report whether an optional
 * element was present by testing its field for null, so callers check them before getters that
 * dereference, such as getTitle and getCrossesAt. Apart from the internal baseTimeUnit field, only
 * setMajorTimeUnit changes state after construction.
 */
using System;
using net.obteren.format.drawingml.text;
using net.obteren.format.drawingml.shape;
using net.obteren.document.xml;
using net.obteren.chart.chartdirector;
namespace net.obteren.format.chartml
{
	public class Axis
	{
		private const string CHART_NS = "http://schemas.openxmlformats.org/drawingml/2006/chart";
		private ShapeProps shapeProps;
		/// <summary>
		/// Raw c:txPr node kept alongside defTxProps, which is parsed from it; getTextBody hands
		/// back this node unparsed.
		/// </summary>
		private net.obteren.env.xml.TinyElement ndTxPr;
		private TextProperties defTxProps;
		private ChartML.AxisGridlines majorGridlines;
		private ChartML.AxisGridlines minorGridlines;
		private string majorTickMark;
		private string minorTickMark;
		private string tickLblPos;
		/// <summary>
		/// True when the label position is anything other than "none", despite the accessor name
		/// isTickLblPosNone that returns it.
		/// </summary>
		private bool tickLblPosNotNone;
		private bool noFill;
		private string delete;
		/// <summary>
		/// Boolean reading of the delete string; delete keeps the attribute text as written.
		/// </summary>
		private bool deleted;
		private XYAxisSet.AxisTitle title;
		private ChartML.NumberFormat numFmt;
		/// <summary>
		/// Boxed values stay null when the matching element is absent, which is what the has
		/// methods test.
		/// </summary>
		private java.lang.Double minValue;
		private java.lang.Double maxValue;
		private java.lang.Double majorUnit;
		private java.lang.Double minorUnit;
		private string majorTimeUnit;
		private string minorTimeUnit;
		private java.lang.Integer labelInterval;
		private string crossBetween;
		private java.lang.Double crossesAt;
		private bool continuous;
		private bool left;
		private bool right;
		private bool bottom;
		private bool top;
		private string axId;
		internal string baseTimeUnit;
		public virtual ChartML.AxisGridlines getMajorGridlines()
		{
			return majorGridlines;
		}
		public virtual ChartML.AxisGridlines getMinorGridlines()
		{
			return minorGridlines;
		}
		public virtual string getLabelPos()
		{
			return tickLblPos;
		}
		public virtual bool isNoFill()
		{
			return noFill;
		}
		public virtual string getDelete()
		{
			return delete;
		}
		public virtual bool isContinuous()
		{
			return continuous;
		}
		public virtual bool hasMinorTimeUnit()
		{
			return (minorTimeUnit != null ? 1 : 0) != 0;
		}
		public virtual bool hasNumFmt()
		{
			return (numFmt != null ? 1 : 0) != 0;
		}
		public virtual ChartML.NumberFormat getNumFmt()
		{
			return numFmt;
		}
		public virtual bool hasMinValue()
		{
			return (minValue != null ? 1 : 0) != 0;
		}
		public virtual bool hasMaxValue()
		{
			return (maxValue != null ? 1 : 0) != 0;
		}
		public virtual java.lang.Double getMinValue()
		{
			return minValue;
		}
		public virtual java.lang.Double getMaxValue()
		{
			return maxValue;
		}
		public virtual bool hasMajorUnit()
		{
			return (majorUnit != null ? 1 : 0) != 0;
		}
		public virtual string getMajorTimeUnit()
		{
			return majorTimeUnit;
		}
		public virtual java.lang.Double getMajorUnit()
		{
			return majorUnit;
		}
		/// <summary>
		/// Setting a non-null value makes hasMajorTimeUnit and hasScaleOverrides return true; null
		/// clears both unless another scale field is set.
		/// </summary>
		public virtual void setMajorTimeUnit(string mtu)
		{
			majorTimeUnit = mtu;
		}
		public virtual string getMinorTimeUnit()
		{
			return minorTimeUnit;
		}
		public virtual bool hasBaseTimeUnit()
		{
			return (baseTimeUnit != null ? 1 : 0) != 0;
		}
		public virtual string getBaseTimeUnit()
		{
			return baseTimeUnit;
		}
		public virtual java.lang.Double getMinorUnit()
		{
			return minorUnit;
		}
		/// <summary>
		/// Counts min, max, major unit and major time unit as overrides; minorUnit and
		/// minorTimeUnit do not affect the result.
		/// </summary>
		public virtual bool hasScaleOverrides()
		{
			return ((hasMinValue() || hasMaxValue() || hasMajorUnit() || hasMajorTimeUnit()) ? 1 : 0) != 0;
		}
		public virtual bool hasMinorUnit()
		{
			return (minorUnit != null ? 1 : 0) != 0;
		}
		public virtual string getCrossBetween()
		{
			return crossBetween;
		}
		public virtual bool hasMajorGridlines()
		{
			return (majorGridlines != null ? 1 : 0) != 0;
		}
		public virtual bool hasMinorGridlines()
		{
			return (minorGridlines != null ? 1 : 0) != 0;
		}
		public virtual bool hasTitle()
		{
			return (title != null ? 1 : 0) != 0;
		}
		/// <summary>
		/// Requires hasTitle to be true, because title is dereferenced directly.
		/// </summary>
		public virtual RichTextBody getTitle()
		{
			return title.getTextBody();
		}
		public virtual bool hasCrossesAt()
		{
			return (crossesAt != null ? 1 : 0) != 0;
		}
		/// <summary>
		/// Unboxes crossesAt, so hasCrossesAt must be checked first.
		/// </summary>
		public virtual double getCrossesAt()
		{
			return crossesAt.doubleValue();
		}
		public virtual bool hasLabelInterval()
		{
			return (labelInterval != null ? 1 : 0) != 0;
		}
		public virtual java.lang.Integer getLabelInterval()
		{
			return labelInterval;
		}
		public virtual net.obteren.env.xml.TinyElement getTextBody()
		{
			return ndTxPr;
		}
		public virtual ShapeProps getShapeProperties()
		{
			return shapeProps;
		}
		/// <summary>
		/// True only when the label position is not "none" and the axis is not deleted; for
		/// example, tickLblPos "nextTo" with delete "1" gives false.
		/// </summary>
		public virtual bool hasAxisLabels()
		{
			return ((isTickLblPosNone() && !isDelete()) ? 1 : 0) != 0;
		}
		/// <summary>
		/// majorTickMark is "cross" when the element is missing, so an axis without c:majorTickMark
		/// reports major tick marks.
		/// </summary>
		public virtual bool hasMajorTickMarks()
		{
			return (!string.Equals("none", getMajorTickMark()) ? 1 : 0) != 0;
		}
		/// <summary>
		/// Unlike major tick marks there is no default here, so a missing c:minorTickMark counts as
		/// no minor tick marks.
		/// </summary>
		public virtual bool hasMinorTickMarks()
		{
			return ((getMinorTickMark() != null && !string.Equals("none", getMinorTickMark())) ? 1 : 0) != 0;
		}
		public virtual TextProperties getTextProperties()
		{
			return defTxProps;
		}
		public virtual bool isTickLblPosNone()
		{
			return tickLblPosNotNone;
		}
		public virtual bool isDelete()
		{
			return deleted;
		}
		public virtual bool hasMajorTimeUnit()
		{
			return (majorTimeUnit != null ? 1 : 0) != 0;
		}
		/// <summary>
		/// Converts the label rotation with CDUtils.openXmlToCdAngle and allows wrapping only for
		/// exact angles 0, 90, -90, 180 or -180; any other angle, such as 45, gives false. The
		/// comparison is exact floating-point equality.
		/// </summary>
		public virtual bool canWrapAxisLabels()
		{
			double num = CDUtils.openXmlToCdAngle(getTextProperties().getBodyProperties().getRotation(), false);
			int num2 = (((num == 0.0) || (num == -90.0) || (num == 90.0) || (num == -180.0) || (num == 180.0)) ? 1 : 0);
			return num2 != 0;
		}
		public virtual string getMajorTickMark()
		{
			return majorTickMark;
		}
		public virtual string getMinorTickMark()
		{
			return minorTickMark;
		}
		public virtual bool isRight()
		{
			return right;
		}
		public virtual bool isLeft()
		{
			return left;
		}
		/// <summary>
		/// dateCanBeContiguous decides whether a date axis counts as continuous alongside a value
		/// axis. For example, dateAx gives true only when the flag is set, valAx always gives true,
		/// and catAx never does.
		/// </summary>
		public Axis(net.obteren.env.xml.TinyElement ndAxis, bool dateCanBeContiguous)
		{
			ndTxPr = null;
			majorGridlines = null;
			minorGridlines = null;
			majorTickMark = null;
			minorTickMark = null;
			tickLblPos = null;
			tickLblPosNotNone = false;
			noFill = false;
			delete = null;
			deleted = false;
			title = null;
			left = false;
			right = false;
			bottom = false;
			top = false;
			// Default text properties so getTextProperties returns an object even when the axis
			// has no c:txPr.
			defTxProps = new TextProperties();
			if (dateCanBeContiguous)
			{
				continuous = (string.Equals(ndAxis.getLocalName(), "dateAx") || string.Equals(ndAxis.getLocalName(), "valAx") ? 1 : 0) != 0;
			}
			else
			{
				continuous = string.Equals(ndAxis.getLocalName(), "valAx");
			}
			ndTxPr = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:txPr");
			if (ndTxPr != null)
			{
				// Rebuilds the text properties by reparsing the node's serialized XML rather than
				// reading the node in place.
				defTxProps = (TextProperties)BaseXmlProperty.createFromXml(ndTxPr.getXmlString(), ikvm.@internal.ClassLiteral<TextProperties>.Value);
			}
			net.obteren.env.xml.TinyElement ndMg = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:majorGridlines");
			if (ndMg != null)
			{
				// The second argument distinguishes major (true) from minor (false) gridlines.
				majorGridlines = new ChartML.AxisGridlines(ndMg, true);
			}
			net.obteren.env.xml.TinyElement ndMg2 = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:minorGridlines");
			if (ndMg2 != null)
			{
				minorGridlines = new ChartML.AxisGridlines(ndMg2, false);
			}
			net.obteren.env.xml.TinyElement ndMajor = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:majorTickMark");
			if (ndMajor == null)
			{
				majorTickMark = "cross";
			}
			else
			{
				majorTickMark = ndMajor.getAttribute("val");
			}
			net.obteren.env.xml.TinyElement ndMinor = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:minorTickMark");
			if (ndMinor != null)
			{
				minorTickMark = ndMinor.getAttribute("val");
			}
			net.obteren.env.xml.TinyElement ndTLP = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:tickLblPos");
			// The axis element must contain c:tickLblPos, because its node is used here without a
			// null check.
			tickLblPos = ndTLP.getAttribute("val");
			tickLblPosNotNone = (!string.Equals("none", tickLblPos) ? 1 : 0) != 0;
			net.obteren.env.xml.TinyElement ndSpPr = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:spPr");
			if (ndSpPr != null)
			{
				shapeProps = (ShapeProps)BaseXmlProperty.createFromXml(ndSpPr.getXmlString(), ikvm.@internal.ClassLiteral<ShapeProps>.Value);
				// Looks for noFill under the outline (a:ln) of the shape properties, in the
				// DrawingML main namespace. It is only checked when c:spPr exists, so the flag
				// stays false otherwise.
				net.obteren.env.xml.TinyElement ndNoFill = (net.obteren.env.xml.TinyElement)ndSpPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln/a:noFill");
				noFill = (ndNoFill != null ? 1 : 0) != 0;
			}
			net.obteren.env.xml.TinyElement ndDel = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:delete");
			if (ndDel != null)
			{
				delete = ndDel.getAttribute("val");
				// Only "on", "1" or "true" mark the axis deleted; any other value, such as "0" or
				// "false", leaves deleted false while delete still holds the text.
				deleted = (string.Equals("on", delete) || string.Equals("1", delete) || string.Equals("true", delete) ? 1 : 0) != 0;
			}
			net.obteren.env.xml.TinyElement ndAxId = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:axId");
			if (ndAxId != null)
			{
				axId = ndAxId.getAttribute("val");
			}
			net.obteren.env.xml.TinyElement ndTitle = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:title");
			if (ndTitle != null)
			{
				title = new XYAxisSet.AxisTitle(ndTitle);
			}
			net.obteren.env.xml.TinyElement ndNumFmt = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:numFmt");
			if (ndNumFmt != null)
			{
				numFmt = new ChartML.NumberFormat(ndNumFmt);
			}
			// min and max sit inside c:scaling, so the path goes through that element.
			net.obteren.env.xml.TinyElement ndMin = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:scaling/c:min");
			if (ndMin != null)
			{
				// Double.parseDouble throws on a val that is not a number, which aborts
				// construction; the same holds for the other numeric settings below.
				minValue = java.lang.Double.valueOf(java.lang.Double.parseDouble(ndMin.getAttribute("val")));
			}
			net.obteren.env.xml.TinyElement ndMax = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:scaling/c:max");
			if (ndMax != null)
			{
				maxValue = java.lang.Double.valueOf(java.lang.Double.parseDouble(ndMax.getAttribute("val")));
			}
			net.obteren.env.xml.TinyElement ndMajorInt = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:majorUnit");
			if (ndMajorInt != null)
			{
				majorUnit = java.lang.Double.valueOf(java.lang.Double.parseDouble(ndMajorInt.getAttribute("val")));
			}
			net.obteren.env.xml.TinyElement ndMinorInt = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:minorUnit");
			if (ndMinorInt != null)
			{
				minorUnit = java.lang.Double.valueOf(java.lang.Double.parseDouble(ndMinorInt.getAttribute("val")));
			}
			net.obteren.env.xml.TinyElement ndMajorSpan = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:majorTimeUnit");
			if (ndMajorSpan != null)
			{
				majorTimeUnit = ndMajorSpan.getAttribute("val");
			}
			net.obteren.env.xml.TinyElement ndMinorSpan = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:minorTimeUnit");
			if (ndMinorSpan != null)
			{
				minorTimeUnit = ndMinorSpan.getAttribute("val");
			}
			// Written to the internal baseTimeUnit field, the one field other code in the assembly
			// can also reach directly.
			net.obteren.env.xml.TinyElement ndBaseSpan = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:baseTimeUnit");
			if (ndBaseSpan != null)
			{
				baseTimeUnit = ndBaseSpan.getAttribute("val");
			}
			net.obteren.env.xml.TinyElement ndLabelInterval = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:tickLblSkip");
			if (ndLabelInterval != null)
			{
				// tickLblSkip is parsed as an integer, so a val such as "2" works but "2.5"
				// throws.
				labelInterval = java.lang.Integer.valueOf(java.lang.Integer.parseInt(ndLabelInterval.getAttribute("val")));
			}
			net.obteren.env.xml.TinyElement ndCrossBetween = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:crossBetween");
			if (ndCrossBetween != null)
			{
				crossBetween = ndCrossBetween.getAttribute("val");
			}
			net.obteren.env.xml.TinyElement ndCrossesAt = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:crossesAt");
			if (ndCrossesAt != null)
			{
				crossesAt = java.lang.Double.valueOf(java.lang.Double.parseDouble(ndCrossesAt.getAttribute("val")));
			}
			// The axis element must contain c:axPos. At most one of the four side flags becomes
			// true; a val other than l, r, b or t leaves all four false.
			net.obteren.env.xml.TinyElement ndPos = (net.obteren.env.xml.TinyElement)ndAxis.selectSingleNode("c", CHART_NS, "c:axPos");
			left = string.Equals("l", ndPos.getAttribute("val"));
			right = string.Equals("r", ndPos.getAttribute("val"));
			bottom = string.Equals("b", ndPos.getAttribute("val"));
			top = string.Equals("t", ndPos.getAttribute("val"));
		}
		public virtual bool isBottom()
		{
			return bottom;
		}
		public virtual bool isTop()
		{
			return top;
		}
		/// <summary>
		/// Left and right axes count as vertical; an axis whose axPos matched no side reports false
		/// here and from isBottom and isTop.
		/// </summary>
		public virtual bool isVertical()
		{
			return ((isRight() || isLeft()) ? 1 : 0) != 0;
		}
		public virtual string getAxId()
		{
			return axId;
		}
	}
}
