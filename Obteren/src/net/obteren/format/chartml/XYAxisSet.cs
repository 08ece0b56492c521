using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format.chartml
{
	using Logger = net.obteren.env.Logger;
	using TRAP = net.obteren.env.TRAP;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using TinyException = net.obteren.env.xml.TinyException;
	using BaseXmlProperty = net.obteren.document.xml.BaseXmlProperty;
	using RichTextBody = net.obteren.format.drawingml.text.RichTextBody;
	using TextRunProperties = net.obteren.format.drawingml.shape.TextRunProperties;

	public interface XYAxisSet
	{

		/// <summary>
		/// adds a chart to the axis definition. each chart in a plotarea can have a different axis
		/// and this handles checking and ignoring conflicts.
		/// </summary>
		/// <param name="te1"> the plotArea element that contains the chart </param>
		/// <param name="te2"> the chart to add </param>
		void addChart(TinyElement te1, TinyElement te2);

		// Horz is defined as having independant axis above below
		Axis getHorzAxBot();

		Axis getHorzAxTop();

		Axis getVertAxLeft();

		Axis getVertAxRight();

		/// <summary>
		/// Data model for scatter charts. Will be either be above/below or along side the graph.
		/// </summary>
		public class ScatterAxProps : object, XYAxisSet
		{
			private Axis xAxisBot;
			private Axis xAxisTop;
			private Axis yAxisLeft;
			private Axis yAxisRight;

			/// <summary>
			/// 
			/// </summary>
			/// <param name="ndPlotArea"> plot area element, will be used to retrieve axis info by id </param>
			/// <param name="ndChart"> must be a scatterChart node </param>
			public ScatterAxProps(TinyElement ndPlotArea, TinyElement ndChart)
			{
				// The first axId of a scatter chart is taken as the X axis and the second as the Y
				// axis; XPath positions are 1-based.
				TinyElement ndAxisId = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[1]");
				string axisId = ndAxisId.getAttribute("val");
				// Selects the plot area child whose axId matches and that also has an axPos, so
				// only axis elements qualify, not the chart that references the id.
				TinyElement axNode = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axisId + "' and c:axPos]");
				Axis ax = new Axis(axNode, true);
				// Any position other than bottom, including a left or right value, lands in the
				// top slot.
				if (ax.isBottom())
				{
					this.xAxisBot = ax;
				}
				else
				{
					this.xAxisTop = ax;
				}

				ndAxisId = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				axisId = ndAxisId.getAttribute("val");
				axNode = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axisId + "' and c:axPos]");
				ax = new Axis(axNode, true);
				// Any position other than left, including top or bottom, lands in the right slot.
				if (ax.isLeft())
				{
					this.yAxisLeft = ax;
				}
				else
				{
					this.yAxisRight = ax;
				}
			}

			public virtual void addChart(TinyElement ndPlotArea, TinyElement ndChart)
			{
				TinyElement ndAxisId = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[1]");
				string axisId = ndAxisId.getAttribute("val");
				TinyElement axNode = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axisId + "' and c:axPos]");
				Axis ax = new Axis(axNode, true);

				// A slot is filled only while empty; once both sides hold an axis, further X axes
				// are logged and dropped.
				if (this.xAxisBot == null && ax.isBottom())
				{
					this.xAxisBot = ax;
				}
				else if (this.xAxisTop == null && ax.isTop())
				{
					this.xAxisTop = ax;
				}
				else
				{
					ChartML.log.warn("chartml contains multiple xaxis on the same side in scatter chart. ignoring additional axis.");
					// Called after the warning and before the Y axis step; whether the Y axis is
					// still added depends on what TRAP.trap does.
					TRAP.trap();
				}

				ndAxisId = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				axisId = ndAxisId.getAttribute("val");
				axNode = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axisId + "' and c:axPos]");
				ax = new Axis(axNode, true);

				// Same first-come rule for Y: a third Y axis, or one whose side is already taken,
				// is ignored.
				if (this.yAxisLeft == null && ax.isLeft())
				{
					this.yAxisLeft = ax;
				}
				else if (this.yAxisRight == null && ax.isRight())
				{
					this.yAxisRight = ax;
				}
				else
				{
					ChartML.log.warn("chartml contains multiple yaxis on the same side in scatter chart. ignoring additional axis.");
					TRAP.trap();
				}
			}

			public virtual Axis getHorzAxBot()
			{
				return xAxisBot;
			}

			public virtual Axis getHorzAxTop()
			{
				return xAxisTop;
			}

			public virtual Axis getVertAxLeft()
			{
				return yAxisLeft;
			}

			public virtual Axis getVertAxRight()
			{
				return yAxisRight;
			}
		}

		/// <summary>
		/// title for an axis
		/// </summary>
		/// <seealso cref= c.Axis#getTitle()
		/// @since 9.4 </seealso>
		public class AxisTitle : object
		{
			/// <summary>
			/// title body </summary>
			private RichTextBody body;

			public AxisTitle(TinyElement ndTitle)
			{
				// Without a rich text body the title falls back to the literal text "Axis Title"
				// at 10 pt.
				TinyElement ndTxRich = (TinyElement) ndTitle.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx/c:rich");
				if (ndTxRich != null)
				{
					body = (RichTextBody) net.obteren.document.xml.BaseXmlProperty.createFromXml(ndTxRich.getXmlString(), typeof(RichTextBody));
				}
				else
				{
					TextRunProperties defaultTextRunProps = new TextRunProperties();
					defaultTextRunProps.setFontSizePts(10.0);
					this.body = net.obteren.format.drawingml.text.RichTextBody.createBodyWithText("Axis Title", defaultTextRunProps);
				}
			}

			/// <summary>
			/// returns the body of the title. </summary>
			// do not make this non-public or Sonar Java may be confused!
			public virtual RichTextBody getTextBody()
			{
				return body;
			}
		}


		/// <summary>
		/// Data model for a dep axis. Dep axis could be either vertical or horizontal.
		/// </summary>
		public class DepAxProps : object, XYAxisProps, AxisProps
		{
			private bool horz;
			private Axis axis;

			public DepAxProps(TinyElement ndPlotArea, TinyElement ndChart)
			{
				// Dep axis is vertical by default; only a bar chart with barDir "bar" makes it
				// horizontal.
				horz = false;
				if ("barChart".Equals(ndChart.getLocalName()))
				{
					TinyElement ndBarDir = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
					string barDir = ndBarDir.getAttribute("val");
					this.horz = "bar".Equals(barDir);
				}

				// The dependent axis is always the chart's second axId.
				TinyElement ndAxId = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				string axisId = ndAxId.getAttribute("val");
				TinyElement axNode = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axisId + "' and c:axPos]");

				this.axis = new Axis(axNode, true);
			}

			public virtual bool isHorz()
			{
				return this.horz;
			}

			public virtual bool isLeft()
			{
				return axis.isLeft();
			}

			public virtual bool isRight()
			{
				return axis.isRight();
			}

			public virtual bool isBottom()
			{
				return axis.isBottom();
			}

			public virtual bool isTop()
			{
				return axis.isTop();
			}

			public virtual Axis getAxis()
			{
				return axis;
			}
		}

		/// <summary>
		/// Data model for ind axis. Ind axis could be either vertical or horizontal.
		/// </summary>
		public class IndAxProps : object, XYAxisProps, AxisProps
		{
			private bool horz;
			private Axis axis;

			public IndAxProps(TinyElement ndPlotArea, TinyElement ndChart)
			{
				// Ind axis is horizontal by default; for a bar chart it stays horizontal only when
				// barDir is "col", the inverse of the dep axis rule.
				horz = true;
				if ("barChart".Equals(ndChart.getLocalName()))
				{
					TinyElement ndBarDir = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
					string barDir = ndBarDir.getAttribute("val");
					this.horz = "col".Equals(barDir);
				}

				// The independent axis is always the chart's first axId.
				TinyElement ndAxId = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[1]");
				string axisId = ndAxId.getAttribute("val");
				TinyElement axNode = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axisId + "' and c:axPos]");

				// A category X axis is built with the second argument false, unlike dep and
				// scatter axes, which always pass true.
				this.axis = new Axis(axNode, !(ChartUtils.isXaxisCategory(ndChart)));
			}

			public virtual bool isHorz()
			{
				return this.horz;
			}

			public virtual bool isLeft()
			{
				return axis.isLeft();
			}

			public virtual bool isBottom()
			{
				return axis.isBottom();
			}

			public virtual bool isTop()
			{
				return axis.isTop();
			}

			public virtual Axis getAxis()
			{
				return axis;
			}
		}

		/// <summary>
		/// Data model for either line/bar/area graph that has both ind & dep axis. it's possible to have both axis on
		/// each side (4 axis) or overlayed charts (area + line) which will have 2 different axis on a side.
		/// </summary>
		public class IndDepAxProps : object, XYAxisSet
		{
			private IndAxProps indAxProps;
			private IndAxProps indAx2Props;
			private DepAxProps depAxProps;
			private DepAxProps depAx2Props;
			private Axis horzAxBot;
			private Axis horzAxTop;
			private Axis vertAxLeft;
			private Axis vertAxRight;

			public IndDepAxProps(TinyElement ndPlotArea, TinyElement ndChart)
			{
				this.indAxProps = new IndAxProps(ndPlotArea, ndChart);
				this.depAxProps = new DepAxProps(ndPlotArea, ndChart);

				// Orientation of the ind axis decides which pair of sides each axis fills; the dep
				// axis always takes the other orientation.
				if (indAxProps.isHorz())
				{
					if (indAxProps.isBottom())
					{
						this.horzAxBot = indAxProps.getAxis();
					}
					else
					{
						this.horzAxTop = indAxProps.getAxis();
					}

					if (depAxProps.isLeft())
					{
						this.vertAxLeft = depAxProps.getAxis();
					}
					else
					{
						this.vertAxRight = depAxProps.getAxis();
					}
				}
				else
				{
					if (depAxProps.isBottom())
					{
						this.horzAxBot = depAxProps.getAxis();
					}
					else
					{
						this.horzAxTop = depAxProps.getAxis();
					}

					if (indAxProps.isLeft())
					{
						this.vertAxLeft = indAxProps.getAxis();
					}
					else
					{
						this.vertAxRight = indAxProps.getAxis();
					}
				}
			}

			public virtual void addChart(TinyElement ndPlotArea, TinyElement ndChart)
			{
				IndAxProps indAxProps1 = new IndAxProps(ndPlotArea, ndChart);
				DepAxProps depAxProps1 = new DepAxProps(ndPlotArea, ndChart);

				// Orientation is read from the first chart's ind axis, so an added chart is
				// assumed to share it.
				if (indAxProps.isHorz())
				{
					// A second vertical axis is accepted only on the side opposite the first; same
					// side is logged and ignored.
					if (depAxProps.isLeft() && depAxProps1.isRight())
					{
						// Set axis to right in the case we have a double axis chart --> eg. at right hand side, we will have price at top and quantity at bottom.
						this.vertAxRight = depAxProps1.getAxis();
						this.depAx2Props = depAxProps1;
					}
					else if (depAxProps.isRight() && depAxProps1.isLeft())
					{
						this.vertAxLeft = depAxProps1.getAxis();
						this.depAx2Props = depAxProps1;
					}
					else
					{
						ChartML.log.warn("chartml contains more than one vertical axes on a side. ignoring additional axis.");
					}

					// The added ind axis can also qualify through the side ChartUtils reports for
					// this chart, even if its own axPos does not say top.
					if (indAxProps.isBottom() && (indAxProps1.isTop() || "top".Equals(ChartUtils.getXAxSide(ndPlotArea, ndChart))))
					{
						this.horzAxTop = indAxProps1.getAxis();
						this.indAx2Props = indAxProps1;
					}
					else if (indAxProps.isTop() && (indAxProps1.isBottom() || "bottom".Equals(ChartUtils.getXAxSide(ndPlotArea, ndChart))))
					{
						this.horzAxBot = indAxProps1.getAxis();
						this.indAx2Props = indAxProps1;
					}
					else
					{
						ChartML.log.warn("chartml contains more than one horizontal axes on a side. ignoring additional axis.");
					}
				}
				else
				{
					// In this branch only the dep axis of the added chart is considered; its ind
					// axis is never stored.
					if (depAxProps.isBottom() && depAxProps1.isTop())
					{
						this.horzAxTop = depAxProps1.getAxis();
						this.depAx2Props = depAxProps1;
					}
					else if (depAxProps.isTop() && depAxProps1.isBottom())
					{
						this.horzAxBot = depAxProps1.getAxis();
						this.depAx2Props = depAxProps1;
					}
					else
					{
						ChartML.log.warn("chartml contains more than one horizontal axes on a side. ignoring additional axis.");
					}
				}
			}

			public virtual Axis getHorzAxBot()
			{
				return horzAxBot;
			}

			public virtual Axis getHorzAxTop()
			{
				return horzAxTop;
			}

			public virtual Axis getVertAxLeft()
			{
				return vertAxLeft;
			}

			public virtual Axis getVertAxRight()
			{
				return vertAxRight;
			}
		}

		public interface AxisProps
		{
			Axis getAxis();
		}

		public interface XYAxisProps : AxisProps
		{
			bool isHorz();
		}
	}
}
