namespace net.obteren.chart.chartml
{
	/**
	 * c:xAx, c:yAx element of the linear chart. Gets the binding from chart://chartml/chart[]/c:xAx[]
	 * and chart://chartml/chart[]/c:yAx[]
	 */
	public class Axis : java.lang.Object
	{
		/**
		 * Shape properties. May be null.
		 */
		private global::net.obteren.format.drawingml.shape.ShapeProps shapeProps = null;

		/**
		 * Text properties for the axis.
		 */
		private global::net.obteren.env.xml.TinyElement ndTxPr = null;

		/**
		 * Default text properties for the axis.
		 */
		private global::net.obteren.format.drawingml.text.TextProperties defTxProps = null;

		/**
		 * Gridline settings. May be null.
		 */
		private global::net.obteren.chart.chartml.ChartML.AxisGridlines majorGridlines = null;

		/**
		 * Minor gridline settings. May be null.
		 */
		private global::net.obteren.chart.chartml.ChartML.AxisGridlines minorGridlines = null;

		/**
		 * "Specifies the major tick mark for this axis". "cross" if not specified. May be null.
		 */
		private string majorTickMark = null;

		/**
		 * "Specifies the minor tick mark for this axis".  May be null.
		 */
		private string minorTickMark = null;

		/**
		 * "Specifies how the tick labels associated with this tick mark shall be
		 * positioned on the parent chart".  May be null.
		 */
		private string tickLblPos = null;

		/**
		 * true unless tickLblPos = "none"
		 */
		private bool tickLblPosShown;

		/**
		 * "Worksheet columns or rows may be grouped together in groups of n data points. When this option is specified it
		 * determines the interval of categories are labeled in this axis group relative to those found in the other axes.
		 * The value shall be specified in insertion zero-based units, with n - 1 indicating that 1 out of every n categories
		 * shall be labeled".  May be null.
		 */
		private java.lang.Integer tickLblOffset = null;

		/**
		 * is NoFill
		 */
		private bool noFill;

		/**
		 * "Determines if the axis is deleted or not".  May be null.
		 */
		private string delete = null;

		/// <summary>
		/// This is derived from the raw delete value in the constructor. It is true only for "on",
		/// "1" or "true".
		/// </summary>
		private bool deleted;

		/**
		 * "Title of axis". May be null.
		 */
		private global::net.obteren.chart.chartml.XYAxisSet.AxisTitle title = null;

		/**
		 * "Axis number format". May be null.
		 */
		private global::net.obteren.chart.chartml.ChartML.NumberFormat numFmt = null;

		/**
		 * "Scaling - minimum value".  May be null.
		 */
		private java.lang.Double minValue = null;

		/**
		 * "Scaling - maximum value". May be null.
		 */
		private java.lang.Double maxValue = null;

		/**
		 * "Specifies the major time unit that will be used by the chart application, if
		 * the axis is a date axis. If the axis is not a date axis, this element has no effect". May be null.
		 */
		private java.lang.Double majorUnit = null;

		/**
		 * "Specifies the minor time unit m that will be used by the chart application, if
		 * the axis is a date axis. If the axis is not a date axis, this element has no effect". May be null.
		 */
		private java.lang.Double minorUnit = null;

		/**
		 * "Specifies the major time unit m that will be used by the chart application, if
		 * the axis is a date axis. If the axis is not a date axis, this element has no effect". May be null.
		 */
		private string majorTimeUnit = null;

		/**
		 * "Specifies the minor time unit m that will be used by the chart application, if
		 * the axis is a date axis. If the axis is not a date axis, this element has no effect". May be null.
		 */
		private string minorTimeUnit = null;

		/**
		 * "Specifies the base time unit that will be used by the chart application, if
		 * the axis is a date axis. If the axis is not a date axis, this element has no effect". May be null.
		 */
		internal string baseTimeUnit = null;

		/**
		 * "Specifies the number of categories before another category label is shown. The parent application
		 * shall use the specified frequency when rendering this chart. If a value is not specified, then
		 * the chart application shall determine the frequency in use". May be null.
		 */
		private java.lang.Integer labelInterval = null;

		/**
		 * "Specifies how this axis crosses the corresponding axis". The value "between" [Example:
		 * If this value is specified as "between", then the category axis would cross the value axis
		 * between category values.]. The value "midCat" [Example: If this
		 * value is specified as "midCat", then the value axis would cross the category axis at the
		 * midpoint of the first category.]. May be null.
		 */
		private string crossBetween = null;

		/**
		 * "Specifies the value that this axis crosses the other axis at". May be null.
		 */
		private java.lang.Double crossesAt = null;

		/**
		 * true for non-categorical axes.  Used when the categories ("name" in a barchart).
		 */
		private bool continuous;

		/**
		 * true for the axis on the left.
		 */
		private bool left = false;

		/**
		 * true for the axis on the right.
		 */
		private bool right = false;

		/**
		 * true for the axis on the bottom.
		 */
		private bool bottom = false;

		/**
		 * true for the axis on the top.
		 */
		private bool top = false;

		/**
		 * axis id (so ChartML can find hte auxilliary axis.
		 */
		private string axId = null;

		/**
		 * Returns true if this axis has continuous values (this, for instance, does
		 * not apply to NameAx, which is categorical) that are not dates.
		 *
		 * @return whether the axis is continuous.
		 */
		public virtual bool isContinuous()
		{
			return this.continuous;
		}

		/**
		 * hasNumFmt
		 */
		public virtual bool hasNumFmt()
		{
			return this.numFmt!=null;
		}

		/**
		 * GetNumFmt
		 */
		public virtual global::net.obteren.chart.chartml.ChartML.NumberFormat getNumFmt()
		{
			return this.numFmt;
		}

		/**
		 * hasMinValue
		 */
		public virtual bool hasMinValue()
		{
			return this.minValue!=null;
		}

		/**
		 * hasMaxValue
		 */
		public virtual bool hasMaxValue()
		{
			return this.maxValue!=null;
		}

		/**
		 * GetMinValue
		 */
		public virtual java.lang.Double getMinValue()
		{
			return this.minValue;
		}

		/**
		 * GetMaxValue
		 */
		public virtual java.lang.Double getMaxValue()
		{
			return this.maxValue;
		}

		/**
		 * hasMajorUnit
		 */
		public virtual bool hasMajorUnit()
		{
			return this.majorUnit!=null;
		}

		public virtual string getMajorTimeUnit()
		{
			return this.majorTimeUnit;
		}

		/**
		 * getMajorUnit
		 */
		public virtual java.lang.Double getMajorUnit()
		{
			return this.majorUnit;
		}

		public virtual void setMajorTimeUnit(string mtu)
		{
			this.majorTimeUnit = mtu;
		}

		public virtual bool hasBaseTimeUnit()
		{
			return this.baseTimeUnit!=null;
		}

		public virtual string getBaseTimeUnit()
		{
			return this.baseTimeUnit;
		}

		/**
		 * getMinorUnit
		 */
		public virtual java.lang.Double getMinorUnit()
		{
			return this.minorUnit;
		}

		/**
		 * true if this axis has values set in the spec.
		 *
		 * @return true if any of min, max, unit or timeUnit have been set.
		 */
		public virtual bool hasScaleOverrides()
		{
			// Min, max, major unit and major time unit count as overrides. A minor unit or minor
			// time unit alone does not.
			return this.hasMinValue() || this.hasMaxValue() || this.hasMajorUnit() || this.hasMajorTimeUnit();
		}

		/**
		 * hasMinorUnit
		 */
		public virtual bool hasMinorUnit()
		{
			return this.minorUnit!=null;
		}

		/**
		 * getCrossBetween
		 */
		public virtual string getCrossBetween()
		{
			return this.crossBetween;
		}

		/**
		 * hasCrossesAt
		 */
		public virtual bool hasCrossesAt()
		{
			return this.crossesAt!=null;
		}

		/**
		 * getCrossesAt
		 */
		public virtual double getCrossesAt()
		{
			// Call this only after hasCrossesAt returns true. Unboxing a null crossesAt throws.
			return this.crossesAt.doubleValue();
		}

		public virtual void setBaseTimeUnit(string value)
		{
			this.baseTimeUnit = value;
		}

		/**
		 * hasMajorGridlines
		 */
		public virtual bool hasMajorGridlines()
		{
			return this.majorGridlines!=null;
		}

		/**
		 * hasMinorGridlines
		 */
		public virtual bool hasMinorGridlines()
		{
			return this.minorGridlines!=null;
		}

		/**
		 * hasTitle
		 */
		public virtual bool hasTitle()
		{
			return this.title!=null;
		}

		/**
		 * getTitle
		 */
		public virtual global::net.obteren.format.drawingml.text.RichTextBody getTitle()
		{
			// Call this only after hasTitle returns true, because title is null when the axis has
			// no c:title.
			return this.title.getTextBody();
		}

		/**
		 * hasLabelInterval
		 */
		public virtual bool hasLabelInterval()
		{
			return this.labelInterval!=null;
		}

		/**
		 * getLabelInterval
		 */
		public virtual java.lang.Integer getLabelInterval()
		{
			return this.labelInterval;
		}

		/**
		 * getTextBody
		 */
		public virtual global::net.obteren.env.xml.TinyElement getTextBody()
		{
			return this.ndTxPr;
		}

		/**
		 * getShapeProperties
		 */
		public virtual global::net.obteren.format.drawingml.shape.ShapeProps getShapeProperties()
		{
			return this.shapeProps;
		}

		/**
		 * hasAxisLabels
		 */
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool hasAxisLabels()
		{
			// isTickLblPosNone returns tickLblPosShown. So this is true when tick label position
			// is not "none" and the axis is not deleted.
			return this.isTickLblPosNone() && !this.isDelete();
		}

		/**
		 * hasMajorTickMarks
		 */
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool hasMajorTickMarks()
		{
			// majorTickMark defaults to "cross" when the element is absent, so a missing element
			// counts as having major tick marks.
			return !"none".Equals(this.getMajorTickMark());
		}

		/**
		 * hasMinorTickMarks
		 */
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool hasMinorTickMarks()
		{
			// Unlike major tick marks, a missing minor tick mark has no default and counts as
			// none.
			return this.getMinorTickMark()!=null && !"none".Equals(this.getMinorTickMark());
		}

		/**
		 * getTextProperties
		 */
		public virtual global::net.obteren.format.drawingml.text.TextProperties getTextProperties()
		{
			return this.defTxProps;
		}

		/**
		 * isTickLblPosNone
		 */
		public virtual bool isTickLblPosNone()
		{
			// This returns the shown flag, which is true when tickLblPos is anything other than
			// "none", including when it is absent.
			return this.tickLblPosShown;
		}

		/**
		 * isDelete
		 */
		public virtual bool isDelete()
		{
			return this.deleted;
		}

		/**
		 * hasMajorTimeUnit
		 */
		public virtual bool hasMajorTimeUnit()
		{
			return this.majorTimeUnit!=null;
		}

		/**
		 * true if the axis labels can be rotated.
		 *
		 * @return true if can rotate otherwise false.
		 */
		[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					161,
					28,
					120,
					159,
					30
				})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool canWrapAxisLabels()
		{
			// The axis text properties are never null, since the constructor falls back to the
			// global or a new TextProperties. Their body properties must still supply a rotation.
			double angle = global::net.obteren.chart.chartdirector.CDUtils.openXmlToCdAngle(this.getTextProperties().getBodyProperties().getRotation(), false);
			// Only a converted angle that is an exact multiple of 90 between -180 and 180 allows
			// wrapping. For example, 45 returns false. The comparisons are exact, so a value like
			// 89.999 also returns false.
			return angle==0.0 || angle==(-90.0) || angle==90.0 || angle==(-180.0) || angle==180.0;
		}

		/**
		 * getLabelPos
		 */
		public virtual string getLabelPos()
		{
			return this.tickLblPos;
		}

		/**
		 * getTickLabelOffset
		 */
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int getTickLabelOffset()
		{
			// Call this only when c:lblOffset was present. Otherwise tickLblOffset is null and
			// unboxing throws.
			return this.tickLblOffset.intValue();
		}

		/**
		 * getMajorTickMark
		 */
		public virtual string getMajorTickMark()
		{
			return this.majorTickMark;
		}

		/**
		 * getMinorTickMark
		 */
		public virtual string getMinorTickMark()
		{
			return this.minorTickMark;
		}

		/**
		 * isRight
		 */
		public virtual bool isRight()
		{
			return this.right;
		}

		/**
		 * isLeft
		 */
		public virtual bool isLeft()
		{
			return this.left;
		}

		/**
		 * Represents a chart axis (xAx, xAx, yAx).
		 *
		 * @param ndAxis the axis XML element. One of (xAx, xAx, yAx).
		 * @param dateCanBeContiguous true if a date axis is treated as continuous.
		 * @param globalTxPr the default text properties. May be null.
		 * @exception RuntimeException;
		 */
		[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					159,
					129,
					130,
					232,
					33,
					135,
					103,
					103,
					103,
					103,
					103,
					103,
					103,
					103,
					103,
					103,
					231,
					76,
					103,
					103,
					103,
					231,
					69,
					209,
					99,
					159,
					17,
					150,
					127,
					1,
					104,
					159,
					1,
					123,
					99,
					141,
					123,
					99,
					141,
					124,
					100,
					141,
					146,
					124,
					100,
					146,
					124,
					114,
					156,
					124,
					100,
					188,
					124,
					100,
					124,
					125,
					174,
					124,
					100,
					114,
					191,
					33,
					124,
					100,
					146,
					124,
					100,
					141,
					124,
					100,
					205,
					104,
					174,
					124,
					100,
					121,
					132,
					127,
					2,
					100,
					247,
					69,
					124,
					100,
					121,
					100,
					127,
					2,
					100,
					247,
					69,
					124,
					100,
					121,
					100,
					127,
					2,
					100,
					247,
					69,
					124,
					100,
					121,
					100,
					127,
					2,
					100,
					215,
					124,
					100,
					114,
					124,
					100,
					146,
					124,
					100,
					146,
					124,
					100,
					156,
					124,
					100,
					146,
					124,
					100,
					156,
					124,
					124,
					124,
					124,
					124
				})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Axis(global::net.obteren.env.xml.TinyElement ndAxis, bool dateCanBeContiguous, global::net.obteren.format.drawingml.text.TextProperties globalTxPr)
		{
			// When dateCanBeContiguous is set, date axes are treated as continuous like value
			// axes. Otherwise only valAx is continuous.
			this.ndTxPr = null;
			this.majorGridlines = null;
			this.minorGridlines = null;
			this.majorTickMark = null;
			this.minorTickMark = null;
			this.tickLblPos = null;
			this.tickLblPosShown = false;
			this.tickLblOffset = null;
			this.noFill = false;
			this.delete = null;
			this.deleted = false;
			this.title = null;
			// The text properties default first to the chart-wide ones, then to an empty set. A
			// c:txPr on the axis replaces them completely below.
			this.defTxProps = globalTxPr==null ? new global::net.obteren.format.drawingml.text.TextProperties() : globalTxPr;
			if (dateCanBeContiguous)
			{
				this.continuous = "dateAx".Equals(ndAxis.getLocalName()) || "valAx".Equals(ndAxis.getLocalName());
			}
			else
			{
				this.continuous = "valAx".Equals(ndAxis.getLocalName());
			}
			this.ndTxPr = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
			// The axis c:txPr replaces the defaults as a whole rather than being merged with them.
			if (this.ndTxPr!=null)
			{
				this.defTxProps = (global::net.obteren.format.drawingml.text.TextProperties) global::net.obteren.document.xml.BaseXmlProperty.createFromXml(this.ndTxPr.getXmlString(), ikvm.@internal.ClassLiteral<global::net.obteren.format.drawingml.text.TextProperties>.Value);
			}
			global::net.obteren.env.xml.TinyElement ndGridline = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorGridlines");
			if (ndGridline!=null)
			{
				this.majorGridlines = new global::net.obteren.chart.chartml.ChartML.AxisGridlines(ndGridline, true);
			}
			global::net.obteren.env.xml.TinyElement ndGridline2 = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorGridlines");
			if (ndGridline2!=null)
			{
				this.minorGridlines = new global::net.obteren.chart.chartml.ChartML.AxisGridlines(ndGridline2, false);
			}
			global::net.obteren.env.xml.TinyElement ndTickType = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorTickMark");
			// A missing c:majorTickMark means "cross", which hasMajorTickMarks treats as shown.
			if (ndTickType==null)
			{
				this.majorTickMark = "cross";
			}
			else
			{
				this.majorTickMark = ndTickType.getAttribute("val");
			}
			global::net.obteren.env.xml.TinyElement ndTickType2 = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorTickMark");
			if (ndTickType2!=null)
			{
				this.minorTickMark = ndTickType2.getAttribute("val");
			}
			global::net.obteren.env.xml.TinyElement ndTickLblPos = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tickLblPos");
			// A missing c:tickLblPos leaves tickLblPos null. The next line then treats the labels
			// as shown.
			this.tickLblPos = ndTickLblPos==null ? null : ndTickLblPos.getAttribute("val");
			this.tickLblPosShown = !"none".Equals(this.tickLblPos);
			global::net.obteren.env.xml.TinyElement ndLblOffset = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:lblOffset");
			if (ndLblOffset!=null)
			{
				// Integer.valueOf throws NumberFormatException if the val attribute is not a plain
				// integer, and the constructor does not catch it. The same applies to tickLblSkip
				// and to the Double parses below.
				this.tickLblOffset = java.lang.Integer.valueOf(ndLblOffset.getAttribute("val"));
			}
			global::net.obteren.env.xml.TinyElement ndSpPr = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
			if (ndSpPr!=null)
			{
				this.shapeProps = (global::net.obteren.format.drawingml.shape.ShapeProps) global::net.obteren.document.xml.BaseXmlProperty.createFromXml(ndSpPr.getXmlString(), ikvm.@internal.ClassLiteral<global::net.obteren.format.drawingml.shape.ShapeProps>.Value);
				global::net.obteren.env.xml.TinyElement ndNoFill = (global::net.obteren.env.xml.TinyElement) ndSpPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln/a:noFill");
				// This records only whether the axis line has a:noFill. A noFill on the shape fill
				// itself does not count.
				this.noFill = ndNoFill!=null;
			}
			global::net.obteren.env.xml.TinyElement ndDel = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete");
			if (ndDel!=null)
			{
				this.delete = ndDel.getAttribute("val");
				// Any other value, such as "0" or "false", and a missing c:delete both leave the
				// axis not deleted.
				this.deleted = "on".Equals(this.delete) || "1".Equals(this.delete) || "true".Equals(this.delete);
			}
			global::net.obteren.env.xml.TinyElement ndAxId = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId");
			if (ndAxId!=null)
			{
				this.axId = ndAxId.getAttribute("val");
			}
			global::net.obteren.env.xml.TinyElement ndTitle = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:title");
			if (ndTitle!=null)
			{
				this.title = new global::net.obteren.chart.chartml.XYAxisSet.AxisTitle(ndTitle);
			}
			global::net.obteren.env.xml.TinyElement ndNumFmt = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numFmt");
			if (ndNumFmt!=null)
			{
				this.numFmt = new global::net.obteren.chart.chartml.ChartML.NumberFormat(ndNumFmt);
			}
			// Only value axes may borrow scaling from another value axis. Category and date axes
			// keep exactly what their own element says.
			bool isValueAxis = "valAx".Equals(ndAxis.getLocalName());
			global::net.obteren.env.xml.TinyElement ndMin;
			if ((ndMin = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:scaling/c:min")) != null)
			{
				this.minValue = java.lang.Double.valueOf(ndMin.getAttribute("val"));
			}
			else
			{
				if (isValueAxis)
				{
					// This takes the first c:valAx under the same parent, which may be this axis
					// itself. In that case it finds nothing new, since its own min was already
					// checked.
					ndMin = (global::net.obteren.env.xml.TinyElement) ndAxis.getParent().selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:valAx/c:scaling/c:min");
					if (ndMin != null)
					{
						this.minValue = java.lang.Double.valueOf(ndMin.getAttribute("val"));
					}
				}
			}
			global::net.obteren.env.xml.TinyElement ndMax;
			if ((ndMax = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:scaling/c:max")) != null)
			{
				this.maxValue = java.lang.Double.valueOf(ndMax.getAttribute("val"));
			}
			else
			{
				if (isValueAxis)
				{
					// The fallback works like min: the first sibling value axis supplies max only
					// when this axis has none of its own.
					ndMax = (global::net.obteren.env.xml.TinyElement) ndAxis.getParent().selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:valAx/c:scaling/c:max");
					if (ndMax != null)
					{
						this.maxValue = java.lang.Double.valueOf(ndMax.getAttribute("val"));
					}
				}
			}
			global::net.obteren.env.xml.TinyElement ndMajorUnit;
			if ((ndMajorUnit = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorUnit")) != null)
			{
				this.majorUnit = java.lang.Double.valueOf(ndMajorUnit.getAttribute("val"));
			}
			else
			{
				if (isValueAxis)
				{
					// The major unit is borrowed the same way, so value axes without their own
					// unit share the first value axis's unit.
					ndMajorUnit = (global::net.obteren.env.xml.TinyElement) ndAxis.getParent().selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:valAx/c:majorUnit");
					if (ndMajorUnit != null)
					{
						this.majorUnit = java.lang.Double.valueOf(ndMajorUnit.getAttribute("val"));
					}
				}
			}
			global::net.obteren.env.xml.TinyElement ndMinorUnit;
			if ((ndMinorUnit = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorUnit")) != null)
			{
				this.minorUnit = java.lang.Double.valueOf(ndMinorUnit.getAttribute("val"));
			}
			else
			{
				if (isValueAxis)
				{
					// The minor unit follows the same fallback as the major unit.
					ndMinorUnit = (global::net.obteren.env.xml.TinyElement) ndAxis.getParent().selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:valAx/c:minorUnit");
					if (ndMinorUnit != null)
					{
						this.minorUnit = java.lang.Double.valueOf(ndMinorUnit.getAttribute("val"));
					}
				}
			}
			// Time units are read only from this axis and never borrowed from a sibling.
			global::net.obteren.env.xml.TinyElement ndMajorTimeUnit = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:majorTimeUnit");
			if (ndMajorTimeUnit!=null)
			{
				this.majorTimeUnit = ndMajorTimeUnit.getAttribute("val");
			}
			global::net.obteren.env.xml.TinyElement ndMinorTimeUnit = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minorTimeUnit");
			if (ndMinorTimeUnit!=null)
			{
				this.minorTimeUnit = ndMinorTimeUnit.getAttribute("val");
			}
			global::net.obteren.env.xml.TinyElement ndBaseTimeUnit = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:baseTimeUnit");
			if (ndBaseTimeUnit!=null)
			{
				this.baseTimeUnit = ndBaseTimeUnit.getAttribute("val");
			}
			global::net.obteren.env.xml.TinyElement ndLabelInterval = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tickLblSkip");
			if (ndLabelInterval!=null)
			{
				this.labelInterval = java.lang.Integer.valueOf(ndLabelInterval.getAttribute("val"));
			}
			global::net.obteren.env.xml.TinyElement ndCrossBetween = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:crossBetween");
			if (ndCrossBetween!=null)
			{
				this.crossBetween = ndCrossBetween.getAttribute("val");
			}
			global::net.obteren.env.xml.TinyElement ndCrossesAt = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:crossesAt");
			if (ndCrossesAt!=null)
			{
				// This parses to a primitive and then boxes it. Bad text throws
				// NumberFormatException just as the other numeric reads do.
				this.crossesAt = java.lang.Double.valueOf(java.lang.Double.parseDouble(ndCrossesAt.getAttribute("val")));
			}
			// c:axPos must be present. If it is missing, the attribute reads below fail on a null
			// element.
			global::net.obteren.env.xml.TinyElement ndAxPos = (global::net.obteren.env.xml.TinyElement) ndAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axPos");
			// At most one of left, right, bottom and top is true. An unrecognised position leaves
			// all four false, so isVertical returns false.
			this.left = "l".Equals(ndAxPos.getAttribute("val"));
			this.right = "r".Equals(ndAxPos.getAttribute("val"));
			this.bottom = "b".Equals(ndAxPos.getAttribute("val"));
			this.top = "t".Equals(ndAxPos.getAttribute("val"));
		}

		/**
		 * getMajorGridline
		 */
		public virtual global::net.obteren.chart.chartml.ChartML.AxisGridlines getMajorGridlines()
		{
			return this.majorGridlines;
		}

		/**
		 * getMinorGridlines
		 */
		public virtual global::net.obteren.chart.chartml.ChartML.AxisGridlines getMinorGridlines()
		{
			return this.minorGridlines;
		}

		/**
		 * isNoFill
		 */
		public virtual bool isNoFill()
		{
			return this.noFill;
		}

		public virtual string getDelete()
		{
			return this.delete;
		}

		public virtual bool hasMinorTimeUnit()
		{
			return this.minorTimeUnit!=null;
		}

		public virtual string getMinorTimeUnit()
		{
			return this.minorTimeUnit;
		}

		/**
		 * isBottom
		 */
		public virtual bool isBottom()
		{
			return this.bottom;
		}

		/**
		 * isTop
		 */
		public virtual bool isTop()
		{
			return this.top;
		}

		/**
		 * isVertical
		 */
		public virtual bool isVertical()
		{
			// A top or bottom axis, or one with an unrecognised position, is not vertical.
			return this.isRight() || this.isLeft();
		}

		public virtual string getAxId()
		{
			return this.axId;
		}
	}
}
