/*
 * Builds the axis layout of an x/y chart from ChartML nodes: which axis sits at the bottom, top,
 * left and right of the plot area. Each chart element names its axes through c:axId children.
 * IndAxProps and DepAxProps resolve the first and second id to Axis objects and report whether
 * each runs horizontally. IndDepAxProps uses that pair to fill its four slots, while
 * ScatterAxProps files both ids directly by side. The constructor seeds the slots from one chart,
 * and later charts passed to addChart only fill empty slots or, in IndDepAxProps, replace deleted
 * axes; competing live axes are mostly logged and ignored.
 */
using Thread = java.lang.Thread;
namespace net.obteren.chart.chartml
{
	using RichTextBody = net.obteren.format.drawingml.text.RichTextBody;
	using TextProperties = net.obteren.format.drawingml.text.TextProperties;
	using TextRunProperties = net.obteren.format.drawingml.shape.TextRunProperties;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using BaseXmlProperty = net.obteren.document.xml.BaseXmlProperty;
	
	public interface XYAxisSet
	{
		/// <summary>
		/// Merges the axes of another chart element in the same plot area into the set; neither
		/// implementation replaces a live, non-deleted axis already held.
		/// </summary>
		void  addChart(TinyElement te1, TinyElement te2, TextProperties tp);
		
		Axis getHorzAxBot();
		
		Axis getHorzAxTop();
		
		Axis getVertAxLeft();
		
		Axis getVertAxRight();
		
		public class AxisTitle
		{
			private RichTextBody body;
			
			public AxisTitle(TinyElement ndTitle)
			{
				// Looks for rich text at c:tx/c:rich under the title, with prefix c bound to the
				// chart namespace; when found, its XML is deserialized into the body.
				TinyElement rstr = (TinyElement) ndTitle.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx/c:rich");
				if (rstr != null)
					body = (RichTextBody) BaseXmlProperty.createFromXml(rstr.getXmlString(), typeof(RichTextBody));
				else
				{
					// With no rich text, the body is built with the text "Axis Title" at 10
					// points.
					TextRunProperties trp = new TextRunProperties();
					trp.setFontSizePts(10);
					body = RichTextBody.createBodyWithText("Axis Title", trp);
				}
			}
			
			public virtual RichTextBody getTextBody()
			{
				return body;
			}
		}
		
		public class DepAxProps:XYAxisSet.XYAxisProps
		{
			private bool horizontal;
			private Axis axis;
			
			public DepAxProps(TinyElement ndPlotArea, TinyElement ndChart, TextProperties globalTxPr)
			{
				// The dependent axis counts as vertical except in a bar chart whose c:barDir val
				// is "bar", where it becomes horizontal.
				horizontal = false;
				TinyElement nd;
				System.String dir;
				if ("barChart".Equals(ndChart.getLocalName()))
				{
					nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
					dir = nd.getAttribute("val");
					horizontal = "bar".Equals(dir);
				}

				// The second c:axId of the chart element names its dependent axis.
				nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				System.String axId = nd.getAttribute("val");
				// Selects the plot-area child that carries that id and also has a c:axPos; the
				// c:axPos test keeps chart-type elements, which hold c:axId children too, from
				// matching.
				TinyElement ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axId + "' and c:axPos]");
				this.axis = new Axis(ndAx, true, globalTxPr);
			}
			
			public virtual bool isHorz()
			{
				return horizontal;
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
		
		public interface AxisProps
		{
			Axis getAxis();
		}
		
		public interface XYAxisProps:AxisProps
		{
			bool isHorz();
		}
		
		public class IndAxProps:XYAxisSet.XYAxisProps
		{
			private bool horizontal;
			private Axis axis;
			
			public IndAxProps(TinyElement ndPlotArea, TinyElement ndChart, TextProperties globalTxPr)
			{
				// The independent axis defaults to horizontal; in a bar chart it stays horizontal
				// only when c:barDir val is "col". Example: barDir "bar" makes it vertical here,
				// while DepAxProps makes the dependent axis horizontal.
				horizontal = true;
				TinyElement nd;
				System.String dir;
				if ("barChart".Equals(ndChart.getLocalName()))
				{
					nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir");
					dir = nd.getAttribute("val");
					horizontal = "col".Equals(dir);
				}

				nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[1]");
				System.String axId = nd.getAttribute("val");
				TinyElement ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axId + "' and c:axPos]");
				// The second Axis argument is true unless ChartUtils reports the chart's x axis as
				// a category axis.
				this.axis = new Axis(ndAx, !ChartUtils.isXaxisCategory(ndChart), globalTxPr);
			}
			
			public virtual bool isHorz()
			{
				return horizontal;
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
		
		public class IndDepAxProps:XYAxisSet
		{

            /// <summary>
            /// Each slot stays null until an axis is placed, so the getters return null for an
            /// unused side.
            /// </summary>
            private Axis horzAxBot = null;
			
            private Axis horzAxTop = null;
			
            private Axis vertAxLeft = null;
			
            private Axis vertAxRight = null;
			
			public IndDepAxProps(TinyElement ndPlotArea, TinyElement ndChart, TextProperties globalTxPr)
			{
				XYAxisSet.IndAxProps ind = new XYAxisSet.IndAxProps(ndPlotArea, ndChart, globalTxPr);
				XYAxisSet.DepAxProps dep = new XYAxisSet.DepAxProps(ndPlotArea, ndChart, globalTxPr);
				// Only the independent axis's orientation decides the layout: if horizontal, ind
				// takes bottom or top and dep takes left or right; otherwise dep takes a
				// horizontal slot and ind a vertical one. Any axis not at the bottom counts as
				// top, and any not at the left counts as right.
				if (ind.isHorz())
				{
					if (ind.isBottom())
						horzAxBot = ind.getAxis();
					else
						horzAxTop = ind.getAxis();
					if (dep.isLeft())
						vertAxLeft = dep.getAxis();
					else
						vertAxRight = dep.getAxis();
				}
				else
				{
					if (dep.isBottom())
						horzAxBot = dep.getAxis();
					else
						horzAxTop = dep.getAxis();
					if (ind.isLeft())
						vertAxLeft = ind.getAxis();
					else
						vertAxRight = ind.getAxis();
				}
			}
			
			/// <summary> Add a chart to the axis set. A chart will likely have one or more axisId elements. When
			/// added to an axisSet it will check these and add position and sizing axis values as
			/// necessary. Many charts will have no axisId elements in which case this is a NOP.
			/// </summary>
			/// <param name="ndPlotArea">Chart.ml plot area element.
			/// </param>
			/// <param name="ndChart">Chart.ml chart element.
			/// </param>
			/// <param name="globalTxPr">Text properties for global property set.
			/// </param>
			public virtual void  addChart(TinyElement ndPlotArea, TinyElement ndChart, TextProperties globalTxPr)
			{
				// Builds fresh props from this chart's own c:axId pair, so its axes are compared
				// with the held slots side by side.
				XYAxisSet.IndAxProps ind = new XYAxisSet.IndAxProps(ndPlotArea, ndChart, globalTxPr);
				XYAxisSet.DepAxProps dep = new XYAxisSet.DepAxProps(ndPlotArea, ndChart, globalTxPr);
				if (ind.isHorz())
				{
					// With a horizontal ind, the dep axis competes for a vertical slot, and any
					// dep axis not on the right is filed on the left. An empty slot takes it, a
					// deleted occupant is replaced by a live axis, a deleted newcomer is dropped,
					// and with two live axes the first is kept and a warning logged.
					if (dep.isRight())
					{
						if (vertAxRight == null)
						{
							net.obteren.env.TRAP.trap();
							vertAxRight = dep.getAxis();
						}
						else if (!dep.getAxis().isDelete())
						{
							if (vertAxRight.isDelete())
							{
								net.obteren.env.TRAP.trap();
								vertAxRight = dep.getAxis();
							}
							else
							{
								net.obteren.env.TRAP.trap();
								ChartML.log.warn("chartml contains more than one vertical axes on the right. ignoring additional axis.");
							}
						}
						else
							net.obteren.env.TRAP.trap();
					}
					else if (vertAxLeft == null)
						vertAxLeft = dep.getAxis();
					else if (!dep.getAxis().isDelete())
					{
						if (vertAxLeft.isDelete())
						{
							net.obteren.env.TRAP.trap();
							vertAxLeft = dep.getAxis();
						}
						else
						{
							ChartML.log.warn("chartml contains more than one vertical axes on the left. ignoring additional axis.");
						}
					}
					else
						net.obteren.env.TRAP.trap();

					// The ind axis goes to its own side first. When that side holds a live axis
					// and the opposite side is empty or deleted, it moves across only if
					// ChartUtils.getXAxSide names that opposite side. Example: a second live
					// bottom axis with no top axis lands on top when getXAxSide returns "top";
					// otherwise it is ignored with a warning.
					if (ind.isBottom())
					{
						if (horzAxBot == null)
						{
							net.obteren.env.TRAP.trap();
							horzAxBot = ind.getAxis();
						}
						else if (!ind.getAxis().isDelete())
						{
							// Reached only for a live newcomer; a deleted one facing a filled
							// bottom slot falls through with nothing stored.
							if (horzAxBot.isDelete())
								horzAxBot = ind.getAxis();
							else if (horzAxTop == null || horzAxTop.isDelete())
							{
								if ("top".Equals(ChartUtils.getXAxSide(ndPlotArea, ndChart)))
								{
									net.obteren.env.TRAP.trap();
									horzAxTop = ind.getAxis();
								}
								else
								{
									ChartML.log.warn("chartml contains more than one horizontal axes on the bottom. ignoring additional axis.");
								}
							}
							else
							{
								ChartML.log.warn("chartml contains more than one horizontal axes on the bottom. ignoring additional axis.");
							}
						}
					}
					else if (horzAxTop == null)
					{
						net.obteren.env.TRAP.trap();
						horzAxTop = ind.getAxis();
					}
					else if (!ind.getAxis().isDelete())
					{
						if (horzAxTop.isDelete())
						{
							net.obteren.env.TRAP.trap();
							horzAxTop = ind.getAxis();
						}
						else if (horzAxBot == null || horzAxBot.isDelete())
						{
							// This mirrors the bottom case: a surplus live top axis moves to an
							// empty or deleted bottom slot only when getXAxSide returns "bottom".
							if ("bottom".Equals(ChartUtils.getXAxSide(ndPlotArea, ndChart)))
							{
								net.obteren.env.TRAP.trap();
								horzAxBot = ind.getAxis();
							}
							else
							{
								net.obteren.env.TRAP.trap();
								ChartML.log.warn("chartml contains more than one horizontal axes on the top. ignoring additional axis.");
							}
						}
						else
						{
							net.obteren.env.TRAP.trap();
							ChartML.log.warn("chartml contains more than one horizontal axes on the top. ignoring additional axis.");
						}
					}
				}
				else
				{
					// With a vertical ind, only the dep axis is placed, in a horizontal slot under
					// the same empty, deleted and first-wins rules; this chart's ind axis is not
					// added.
					if (dep.isTop())
					{
						if (horzAxTop == null)
						{
							net.obteren.env.TRAP.trap();
							horzAxTop = dep.getAxis();
						}
						else if (!dep.getAxis().isDelete())
						{
							if (horzAxTop.isDelete())
							{
								net.obteren.env.TRAP.trap();
								horzAxTop = dep.getAxis();
							}
							else
							{
								net.obteren.env.TRAP.trap();
								ChartML.log.warn("chartml contains more than one horizontal axes on the top. ignoring additional axis.");
							}
						}
						else
							net.obteren.env.TRAP.trap();
					}
					else if (horzAxBot == null)
					{
						net.obteren.env.TRAP.trap();
						horzAxBot = dep.getAxis();
					}
					else if (!dep.getAxis().isDelete())
					{
						if (horzAxBot.isDelete())
						{
							net.obteren.env.TRAP.trap();
							horzAxBot = dep.getAxis();
						}
						else
						{
							net.obteren.env.TRAP.trap();
							ChartML.log.warn("chartml contains more than one horizontal axes on the bottom. ignoring additional axis.");
						}
					}
					else
						net.obteren.env.TRAP.trap();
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
		
		public class ScatterAxProps:XYAxisSet
		{

            private Axis xAxisBot = null;
			
            private Axis xAxisTop = null;
			
            private Axis yAxisLeft = null;
			
            private Axis yAxisRight = null;
			
			public ScatterAxProps(TinyElement ndPlotArea, TinyElement ndChart, TextProperties globalTxPr)
			{
				// The first c:axId is taken as the x axis and the second as the y axis, both built
				// with true. Each is filed by its own side, with non-bottom meaning top and
				// non-left meaning right.
				TinyElement nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[1]");
				System.String axId = nd.getAttribute("val");
				TinyElement ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axId + "' and c:axPos]");
                Axis axis = new Axis(ndAx, true, globalTxPr);
				if (axis.isBottom())
					xAxisBot = axis;
				else
					xAxisTop = axis;

				nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				axId = nd.getAttribute("val");
				ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axId + "' and c:axPos]");
                axis = new Axis(ndAx, true, globalTxPr);
				if (axis.isLeft())
					yAxisLeft = axis;
				else
					yAxisRight = axis;
			}
			
			/// <summary> Add a chart to the axis set. A chart will likely have one or more axisId elements. When
			/// added to an axisSet it will check these and add position and sizing axis values as
			/// necessary. Many charts will have no axisId elements in which case this is a NOP.
			/// </summary>
			/// <param name="ndPlotArea">Chart.ml plot area element.
			/// </param>
			/// <param name="ndChart">Chart.ml chart element.
			/// </param>
			/// <param name="globalTxPr">Text properties for global property set.
			/// </param>
			public virtual void  addChart(TinyElement ndPlotArea, TinyElement ndChart, TextProperties globalTxPr)
			{
				TinyElement nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[1]");
				System.String axId = nd.getAttribute("val");
				TinyElement ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axId + "' and c:axPos]");
                Axis axis = new Axis(ndAx, true, globalTxPr);
				// A later axis only fills an empty slot on its matching side, and deleted axes are
				// not replaced. Example: a second bottom x axis finds xAxisBot set, fails the top
				// test because isTop is false, and is logged and ignored.
				if (xAxisBot == null && axis.isBottom())
					xAxisBot = axis;
				else if (xAxisTop == null && axis.isTop())
					xAxisTop = axis;
				else
				{
					ChartML.log.warn("chartml contains multiple xaxis on the same side in scatter chart. ignoring additional axis.");
					net.obteren.env.TRAP.trap();
				}

				nd = (TinyElement) ndChart.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId[2]");
				axId = nd.getAttribute("val");
				ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axId + "' and c:axPos]");
				axis = new Axis(ndAx, true, globalTxPr);
				// The y axis follows the same rule: a right axis is stored only while yAxisRight
				// is still null.
				if (yAxisLeft == null && axis.isLeft())
					yAxisLeft = axis;
				else if (yAxisRight == null && axis.isRight())
					yAxisRight = axis;
				else
				{
					ChartML.log.warn("chartml contains multiple yaxis on the same side in scatter chart. ignoring additional axis.");
					net.obteren.env.TRAP.trap();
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
	}
}
