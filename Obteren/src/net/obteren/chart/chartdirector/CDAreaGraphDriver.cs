/*
 * Builds one area layer in a ChartDirector XY chart for a single graph of the chart definition.
 * generateDataSets must run first: it wraps the graph's data and registers it with the XY chart
 * driver. addLayers then creates the layer, adds a data set per series, labels the x axis by
 * category type, scales the y axis and appends axis records to the base driver.
 * adjustAfterPackPlotArea runs afterwards and uses the layer, the y-value list and the category
 * arrays that addLayers stored to place data labels point by point.
 */
#pragma warning disable 1634, 1691
using System;
using System.Collections;
using ikvm.@internal;
using net.obteren.chart.chartml;
using net.obteren.chart.chartml.graph;
using net.obteren.chart.datasource;
using net.obteren.env;
using net.obteren.format;
using net.obteren.util.datetime;

namespace net.obteren.chart.chartdirector
{
	public class CDAreaGraphDriver:CDXYGraphDriver
	{
		static CDAreaGraphDriver()
		{
			log = net.obteren.env.Logger.getLogger(ClassLiteral<CDAreaGraphDriver>.Value);
		}
		
		public static net.obteren.env.Logger log;
		
		protected internal bool hasDataLabels;
		
		
		private ChartDirector.Axis yAxis;
		
		
		private ChartDirector.AreaLayer areaLayer;
		
		/// <summary>
		/// Y-value arrays appended by addDataSet in the same order as the data sets in areaLayer,
		/// so entry i matches areaLayer.getDataSet(i).
		/// </summary>
		private java.util.List seriesYVals;
		
		
		/// <summary>
		/// addLayers fills only the x array that matches the category type, and none of them when
		/// there are no categories.
		/// </summary>
		private System.String[] xValsStrArr;
		
		
		private IxriZa[] xValsDateArr;
		
		
		private double[] xValsDblArr;
		
		
		protected internal ChartDirector.TextBox dataLabelLayerLevel;
		
		
		private CDDataSetTools.XYCategoryGraphDataSet dstDataSet;
		
		protected internal CDAreaGraphDriver(net.obteren.chart.chartml.graph.Graph g, CDXYChartDriver cdxycd):base(g, cdxycd)
		{
			seriesYVals = new java.util.ArrayList();
			dataLabelLayerLevel = null;
		}
		
		/// <summary>
		/// c picks the series whose values and legend title are used, d the series whose fill
		/// colour is used, and e sends the data set to the second y axis. The title is set only
		/// when the chart has a legend and that series' entry isn't deleted. A colour stored with
		/// the data wins over the series formatting colour, and -1 skips setting any colour.
		/// </summary>
		private void  addDataSet(net.obteren.chart.chartml.ChartML a, ChartDirector.AreaLayer b, int c, int d, bool e)
		{
			int f = e?1:0;
			double[] g = dstDataSet.getSeriesYValsP(c);
			seriesYVals.add(g);
			ChartDirector.DataSet h = b.addDataSet(g);
			if (f != 0)
				h.setUseYAxis2();
			net.obteren.env.TRAP.trap();
			if (a.hasLegend() && !a.getLegend().isEntryDeleted(dstDataSet.getSeriesOrder(c)))
				h.setDataName((System.String) dstDataSet.getSeriesTitles().get(c));
			java.lang.Integer i = (java.lang.Integer) dstDataSet.getSeriesFillColors().get(d);
			int j = baseDriver.getSeriesFormatting(dstDataSet.getSeriesOrder(d)).fillColor;
			int k;
			if (i != null)
				k = i.intValue();
			else
				k = j;
			if (k != - 1)
				h.setDataColor(k);
		}
		
		/// <summary>
		/// Reads every data set's colour and assigns the colours back in reverse order, e.g. A, B,
		/// C become C, B, A.
		/// </summary>
		private void  reverseSeriesColorOrder()
		{
			java.util.ArrayList a = new java.util.ArrayList();
			for (int i = 0; i < areaLayer.getDataSetCount(); i++)
				a.add(java.lang.Integer.valueOf(areaLayer.getDataSet(i).getDataColor()));
			java.util.Collections.reverse(a);
			for (int i = 0; i < areaLayer.getDataSetCount(); i++)
			{
				ChartDirector.DataSet j = areaLayer.getDataSet(i);
				j.setDataColor(((java.lang.Integer) a.get(i)).intValue());
			}
		}
		
		/// <summary>
		/// i selects the graph in the chart data set. The wrapper is kept for addLayers and also
		/// added to the driver's collection, which addLayers reads later for the y range.
		/// </summary>
		public override void  generateDataSets(int i)
		{
			net.obteren.chart.datasource.IGraphDataSet a = (net.obteren.chart.datasource.IGraphDataSet) baseDriver.getBaseDriver().getChartDataSet().graphs().get(i);
			dstDataSet = new CDDataSetTools.XYCategoryGraphDataSet(a);
			baseDriver.addDataSet(dstDataSet);
		}
		
		public override void  addLayers()
		{
			ChartDirector.XYChart a = baseDriver.getChart();
			net.obteren.chart.chartml.ChartML b = baseDriver.getBaseDriver().getChartML();
			int c = baseDriver.getBaseDriver().getDPI();
			// The grouping mode maps to 1 for stacked and 4 for percentStacked; any other value
			// leaves 0, which takes the overlay paths below.
			int d = 0;
			System.String e = graph.getAreaProps().getGroupingMode();
			if (System.Object.Equals("stacked", e))
				d = 1;
			else if (System.Object.Equals("percentStacked", e))
			{
				d = 4;
				baseDriver.setPercentStacked(true);
			}
			// Only the side "right" selects the second y axis; any other value, including null,
			// selects the left one.
			if (!System.Object.Equals("right", dstDataSet.getyAxSide()))
				yAxis = a.yAxis();
			else
				yAxis = a.yAxis2();
			yAxis.setLabelFormat("{value}");
			areaLayer = a.addAreaLayer2(d);
			baseDriver.addOrderedLayer(dstDataSet.getMinOrder(), areaLayer);
			areaLayer.setBorderColor(-16777216);
			int f = dstDataSet.getNumSeries();
			int[] g = dstDataSet.getIndexInOrder();
			int h;
			// With d at 0, series are added last to first, each with the mirrored colour index f -
			// g[h] - 1, and the colours are reversed afterwards. E.g. with 3 series in order 0, 1,
			// 2, the data sets hold series 2, 1, 0 with colours 0, 1, 2, which reverse to 2, 1, 0,
			// so each series ends up with its own colour. Stacked modes add series in order with
			// the matching colour index.
			if (d == 0)
			{
				for (h = g.Length - 1; h >= 0; h--)
				{
					int i = f - g[h] - 1;
					addDataSet(b, areaLayer, g[h], i, yAxis == a.yAxis2());
				}
			}
			else
			{
				for (h = 0; h < g.Length; h++)
					addDataSet(b, areaLayer, g[h], g[h], yAxis == a.yAxis2());
			}
			if (d == 0)
				reverseSeriesColorOrder();
			java.util.ArrayList i1 = dstDataSet.getCategories();
			// With no categories the x axis gets no labels and, unless percent stacked, the y axis
			// gets no scale.
			if (dstDataSet.getCategories().size() > 0)
				switch (dstDataSet.getCategoryType())
				{
					
					case ChartColumnMetaData.DATA_TYPE_STRING:  {
							 {
								 // Java's toArray into a String[] throws ArrayStoreException if
								 // any category isn't a string; the fallback converts each one
								 // with ToString and keeps nulls.
								 try
								 {
									 xValsStrArr = (System.String[]) i1.toArray(new System.String[i1.size()]);
								 }
								 catch (java.lang.ArrayStoreException )
								 {
									 {
										 if (log.isDebugEnabled())
											 log.debug("Treating non-string data as string data in chart.");
										 xValsStrArr = new System.String[i1.size()];
										 for (int j = 0; j < i1.size(); j++)
										 {
											 System.Object k = i1.get(j);
											 xValsStrArr[j] = k != null?k.ToString():null;
										 }
									 }
								 }
							 }
							 a.xAxis().setLabels(xValsStrArr);
							 break;
						 }
					
					
					case ChartColumnMetaData.DATA_TYPE_DATE:  {
							 {
								 xValsDateArr = applyDateLabels(this, a, areaLayer, b, i1);
								 break;
							 }
						 }
					
					
					case ChartColumnMetaData.DATA_TYPE_NUMBER:  {
							 {
								 xValsDblArr = new double[i1.size()];
								 for (int j = 0; j < xValsDblArr.Length; j++)
									 xValsDblArr[j] = ((java.lang.Number) i1.get(j)).doubleValue();
								 a.xAxis().setLabels2(xValsDblArr);
								 break;
							 }
						 }
					
					
					default:  {
							 {
								 System.String j = "Invalid column type.";
								 java.lang.Throwable k = new java.lang.Throwable();
								 k.printStackTrace();
								 throw new java.lang.RuntimeException(j);
							 }
						 }
					
				}
			CDDataSetTools.XYCategoryGraphDataSetCollection j1 = (CDDataSetTools.XYCategoryGraphDataSetCollection) baseDriver.getDatasets();
			net.obteren.env.TRAP.trap(j1 == null);
			// Overlay takes this axis side's plain min and max from the collection, and stacked
			// takes the stacked totals. Percent stacking leaves both null and uses the fixed scale
			// below.
			java.lang.Double k1 = null;
			java.lang.Double l1 = null;
			if (dstDataSet.getCategories().size() > 0)
			{
				if (d == 0)
				{
					k1 = java.lang.Double.valueOf(j1.getMinVal(dstDataSet.getyAxSide()));
					l1 = java.lang.Double.valueOf(j1.getMaxVal(dstDataSet.getyAxSide()));
				}
				else if (d == 1)
				{
					k1 = java.lang.Double.valueOf(j1.getMinValStack(dstDataSet.getyAxSide()));
					l1 = java.lang.Double.valueOf(j1.getMaxValStack(dstDataSet.getyAxSide()));
				}
			}
			if (k1 != null && d != 4)
			{
				net.obteren.chart.chartml.Axis c1;
				double[] d1;
				if (yAxis != a.yAxis())
					c1 = b.getXYChartProps().getVertAxRight();
				else
					c1 = b.getXYChartProps().getVertAxLeft();
				// Without overrides the autoScale result is used as is. Otherwise each of min,
				// max, major and minor unit present in the axis definition replaces its computed
				// value, with the minor unit defaulting to a fifth of the chosen major. E.g. auto
				// {50, 0, 400} with only a max of 500 gives 0 to 500, major 50, minor 10.
				if (!c1.hasScaleOverrides())
				{
					d1 = AxisScaler.autoScale(l1.doubleValue(), k1.doubleValue());
					yAxis.setLinearScale(d1[1], d1[2], d1[0], d1[0] / 5);
				}
				else
				{
					d1 = AxisScaler.autoScale(l1.doubleValue(), k1.doubleValue());
					double e1 = d1[1];
					if (c1.hasMinValue())
						e1 = (double) c1.getMinValue().doubleValue();
					double f1 = d1[2];
					if (c1.hasMaxValue())
						f1 = (double) c1.getMaxValue().doubleValue();
					double g1 = d1[0];
					if (c1.hasMajorUnit())
						g1 = (double) c1.getMajorUnit().doubleValue();
					double h1 = g1 / 5;
					if (c1.hasMinorUnit())
						h1 = (double) c1.getMinorUnit().doubleValue();
					yAxis.setLinearScale(e1, f1, g1, h1);
				}
				// Each pass appends two CRAxis entries: an all-NaN one, then the autoScale min,
				// max, major and major/5.
				java.lang.Double m1 = java.lang.Double.valueOf(System.Double.NaN);
				baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(m1, m1, m1, m1));
				java.lang.Double n1 = java.lang.Double.valueOf(d1[1]);
				java.lang.Double o1 = java.lang.Double.valueOf(d1[2]);
				java.lang.Double p1 = java.lang.Double.valueOf(d1[0]);
				java.lang.Double q1 = java.lang.Double.valueOf(d1[0] / 5);
				baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(n1, o1, p1, q1));
			}
			else if (d == 4)
			{
				// Percent stacking uses 0 to 100 with ticks every 10, recorded with a minor unit
				// of 0.
				yAxis.setLinearScale(0, 100, 10);
				java.lang.Double m1 = java.lang.Double.valueOf(System.Double.NaN);
				baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(m1, m1, m1, m1));
				java.lang.Double n1 = java.lang.Double.valueOf(0);
				java.lang.Double o1 = java.lang.Double.valueOf(100);
				java.lang.Double p1 = java.lang.Double.valueOf(10);
				java.lang.Double q1 = java.lang.Double.valueOf(0);
				baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(n1, o1, p1, q1));
			}
			// Date-based collections give the bottom axis a date scale built from this graph's
			// categories, unboxed to IxriZa.
			if (j1.isDateBased())
			{
				net.obteren.chart.chartml.Axis c1 = b.getXYChartProps().getHorzAxBot();
				IxriZa[] d1 = new IxriZa[i1.size()];
				for (int e1 = 0; e1 < i1.size(); e1++)
					d1[e1] = (IxriZa) net.obteren.env.ObterenWrapper.unbox(i1.get(e1));
				setDateScale(a, c1, d1);
			}
			if (baseDriver.getBaseDriver().hasLegend())
				a.getLegend().setReverse();
		}
		
		public override void  setLegendKeyStyle()
		{
		}
		
		public override void  adjustAfterPackPlotArea()
		{
			ChartDirector.XYChart a = baseDriver.getChart();
			net.obteren.chart.chartml.ChartML b = baseDriver.getBaseDriver().getChartML();
			int c = baseDriver.getBaseDriver().getDPI();
			// d scales from 96 DPI, e.g. 144 DPI gives 1.5.
			double d = c / 96.0D;
			java.lang.Integer e = null;
			// e is the plot width per x-axis tick, e.g. 600 pixels over 12 ticks gives 50, raised
			// by 2% under J#. It stays null when the axis has no ticks.
			if (a.xAxis().getTicks().Length > 0)
			{
				int i1 = a.getPlotArea().getWidth();
				int j1 = a.xAxis().getTicks().Length;
				int k1;
				if (j1 == - 1)
					k1 = - 1 * i1;
				else
					k1 = i1 / j1;
				e = java.lang.Integer.valueOf(k1);
				double l1 = 1.02;
				if (net.obteren.env.SystemWrapper.isJSharp())
					e = java.lang.Integer.valueOf((int) (e.intValue() * l1));
			}
			CategoryValues f = new CategoryValues(this);
			// One empty text box placed at -9999, -9999 is shared by every label call.
			ChartDirector.TextBox g = a.addText(- 9999, - 9999, "");
			for (int i = 0; i < dstDataSet.getNumSeries(); i++)
			{
				net.obteren.chart.chartml.DataLabelProps h;
				// Dataset i holds the series that addLayers added i-th (last-first for plain areas).
				int[] n = dstDataSet.getIndexInOrder();
				System.String p = graph.getAreaProps().getGroupingMode();
				int o = (System.Object.Equals("stacked", p) || System.Object.Equals("percentStacked", p)) ? n[i] : n[n.Length - 1 - i];
				// A per-series override is used when one exists at that series' index, and otherwise the
				// graph-wide label settings apply.
				if (graph.getDataLabelOverrides().size() > o)
					h = (net.obteren.chart.chartml.DataLabelProps) graph.getDataLabelOverrides().get(o);
				else
					h = graph.getDataLabelProps();
				int j = i;
				ChartDirector.DataSet k;
				k = areaLayer.getDataSet(j);
				double[] l;
				// addDataSet filled seriesYVals and the layer's data sets together, so index i
				// names the same series in both.
				l = (double[]) seriesYVals.get(i);
				for (int m = 0; m < l.Length; m++)
				{
					// Points stored as 1.7e308 get no label.
					if (k.getValue(m) == 1.7e308)
					{
					}
					else
					{
						// f.get(m) gives the category of point m; per-point and text settings come
						// from h when it exists.
						DataLabelApplicator.applyDataLabelProps(graph, yAxis, areaLayer, a, j, m, l[m], dstDataSet.getSeries(o), f.get(m), b.getXYChartProps(), h != null?h.getPointLabelProps(m):null, e, d, false, g, baseDriver.getBaseDriver(), h != null?h.getTextProperties():null);
					}
				}
			}
		}
		/// <summary>
		/// Copies the x arrays when constructed, so it needs addLayers to have run first. get
		/// returns the date at index a if dates are set, else the boxed number, else the string.
		/// </summary>
		internal class CategoryValues:System.Object
		{
			internal CategoryValues(CDAreaGraphDriver enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
				strArry = enclosingInstance.xValsStrArr;
				dateArry = enclosingInstance.xValsDateArr;
				dblArry = enclosingInstance.xValsDblArr;
			}
			
			internal CDAreaGraphDriver enclosingInstance;
			
			internal System.String[] strArry;
			
			internal IxriZa[] dateArry;
			
			internal double[] dblArry;
			
			internal virtual System.Object get(int a)
			{
				if (dateArry != null)
					return dateArry[a];
				if (dblArry != null)
					return java.lang.Double.valueOf(dblArry[a]);
				return strArry[a];
			}
		}
	}
}
