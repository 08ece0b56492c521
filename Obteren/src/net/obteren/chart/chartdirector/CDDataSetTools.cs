/*
 * Turns chart series read from an IGraphDataSet into per-series value arrays and axis ranges for
 * category charts and scatter charts. XYCategoryGraphDataSet passes each series' plot points to
 * CatValDataHelper. The helper aligns every series onto one shared category list, fills gaps with
 * null, sorts date categories and sums values per category. The dataset then keeps those arrays
 * together with per-series colors, dashes, line weights and a value range that includes error
 * bars. XYScatterGraphDataSet copies x, y and optional bubble values straight into double arrays
 * and tracks x and y ranges. The two collection classes gather datasets and, on their first range
 * query, compute combined ranges split by y-axis side and cache them, so every dataset must be
 * added before that first query.
 */
using System;
using Object = java.lang.Object;
namespace net.obteren.chart.chartdirector{
	
	/// <summary>
	/// Holds only the nested dataset types below and the shared logger; it has no instance members
	/// of its own.
	/// </summary>
	public abstract class CDDataSetTools:Object
	{
		/// <summary>
		/// Minimum contract a dataset must meet to go into a DataSetCollection, whose add reads the
		/// series count and the date flag.
		/// </summary>
		public abstract class DataSet:Object
		{
			public abstract int getMinOrder();
			
			public abstract int getNumSeries();
			
			public abstract int[] getIndexInOrder();
			
			public abstract System.String getSeries(int i);
			
			public abstract bool isDateBased();
		}
		/// <summary>
		/// Keeps datasets in add order, together with a running series total and a date flag that
		/// are updated only inside add.
		/// </summary>
		public class DataSetCollection:Object
		{
			virtual public bool isDateBased()
			{
				return areAnyDateBased;
			}
			virtual public int getNumSeries()
			{
				return numSeries;
			}
			virtual public void  add(CDDataSetTools.DataSet cddstds)
			{
				datasets.add(cddstds);
				// The count is read once, at add time; an XYCategoryGraphDataSet whose title list
				// and value list differ in length adds 0 here.
				numSeries += cddstds.getNumSeries();
				// The ternary and the comparison with 0 turn the OR back into a bool, so once any
				// added dataset is date based the flag stays true.
				areAnyDateBased = (areAnyDateBased || cddstds.isDateBased()?1:0) != 0;
			}
			/// <summary>
			/// Subclasses cast elements of this list back to their concrete dataset type.
			/// </summary>
			protected internal java.util.ArrayList datasets;
			private int numSeries;
			private bool areAnyDateBased;

			public DataSetCollection()
			{
				datasets = new java.util.ArrayList();
				numSeries = 0;
			}
			virtual public int size()
			{
				return datasets.size();
			}
			virtual public CDDataSetTools.DataSet get(int i)
			{
				// The index follows add order, and an index out of range throws from the list.
				return (CDDataSetTools.DataSet) datasets.get(i);
			}
		}
		/// <summary>
		/// Category-chart data for one IGraphDataSet: parallel per-series lists (title, order, fill
		/// and border color, dash, line weight) indexed by series position, plus one value array
		/// per distinct series title, aligned to the shared categories list. Two series with the
		/// same title merge into one value array, which makes seriesYVals shorter than
		/// seriesTitles.
		/// </summary>
		public class XYCategoryGraphDataSet:CDDataSetTools.DataSet
		{
			virtual public System.String getyAxSide()
			{
				return this.yAxSide;
			}
			override public int getMinOrder()
			{
				// Starts at Int32.MaxValue, so a dataset with no series returns that value.
				int minOrder = System.Int32.MaxValue;
				
				java.util.Iterator _iterator = this.seriesOrder.iterator();
				while (_iterator.hasNext())
				{
					java.lang.Integer order = (java.lang.Integer) _iterator.next();
					minOrder = System.Math.Min(minOrder, order.intValue());
				}
				return minOrder;
			}
			override public int getNumSeries()
			{
				// When titles and value arrays differ in length, for example after duplicate
				// titles were merged, the dataset reports 0 series.
				if (this.seriesTitles.size() == this.seriesYVals.size())
				{
					return this.seriesTitles.size();
				}
				
				return 0;
			}
			override public int[] getIndexInOrder()
			{
				// seriesIndex maps a slot to a series index, and usedIndex records which slots
				// were already claimed, so that duplicates and gaps can be detected.
				int[] seriesIndex = new int[this.seriesOrder.size()];
				bool[] usedIndex = new bool[this.seriesOrder.size()];
				// Any error makes the method return the identity order in place of the computed
				// one.
				int hadError = 0;
				int minOrder = this.getMinOrder();
				
				net.obteren.env.TRAP.trap(0 != minOrder);
				for (int i = 0; i < this.seriesOrder.size(); i++)
				{
					// Series orders are turned into zero-based slots by subtracting the smallest
					// order. For example, orders {3,1,2} give minOrder 1 and seriesIndex {1,2,0}:
					// slot 0 holds series 1. An order at or above minOrder plus the series count
					// falls outside the array and is flagged as an error before any slot is written.
					int slot = ((java.lang.Integer) this.seriesOrder.get(i)).intValue() - minOrder;
					if ((slot < 0) || (slot >= this.seriesOrder.size()))
					{
						hadError = 1;
						continue;
					}
					// A duplicate slot is still written, so a later series overwrites an earlier
					// one until the fallback below replaces the whole array.
					seriesIndex[slot] = i;
					if (usedIndex[((java.lang.Integer) this.seriesOrder.get(i)).intValue() - minOrder])
					{
						hadError = 1;
					}
					else
					{
						usedIndex[((java.lang.Integer) this.seriesOrder.get(i)).intValue() - minOrder] = true;
					}
					if ((i < 0) || (i >= this.seriesOrder.size()))
					{
						hadError = 1;
					}
				}
				// With no range or duplicate error, every slot must also have been claimed; any
				// unclaimed slot counts as an error.
				if (0 == hadError)
				{
					bool[] boolArr = usedIndex;
					int boolArrLength = boolArr.Length;
					for (int i = 0; i < boolArrLength; i++)
					{
						if (!boolArr[i])
						{
							hadError = 1;
							break;
						}
					}
				}
				if (0 != hadError)
				{
					// Fallback order is list order: orders {1,1,3} give minOrder 1, a duplicate at
					// slot 0 for the second series, and so the result {0,1,2}.
					for (int i = 0; i < this.seriesOrder.size(); i++)
					{
						seriesIndex[i] = i;
					}
				}
				return seriesIndex;
			}
			public virtual java.util.ArrayList getCategories()
			{
				return categories;
			}
			virtual public int getCategoryType()
			{
				// Without three-column metadata, categoryType stays null and the type is reported
				// as string.
				return this.categoryType != null?this.categoryType.intValue():net.obteren.chart.datasource.ChartColumnMetaData.DATA_TYPE_STRING;
			}
			virtual public double[] getSeriesYValsP(int i)
			{
				// Each element of seriesYVals is a ValWithColor array with one entry per category,
				// in the order of getCategories.
				CDDataSetTools.ValWithColor[] valArr = (CDDataSetTools.ValWithColor[]) this.seriesYVals.get(i);
				java.lang.Double[] vals = new java.lang.Double[valArr.Length];
				for (int p = 0; p < valArr.Length; p++)
				{
					vals[p] = valArr[p].val;
				}
				// Null values are turned into 1.7e+308 before unboxing, because the primitive
				// array cannot hold null.
				net.obteren.chart.chartdirector.CDUtils.nullsToValue(1.7e+308, vals);
				return net.obteren.chart.chartdirector.CDUtils.toPrimitive(vals);
			}
			virtual public int getSeriesOrder(int i)
			{
				return ((java.lang.Integer) this.seriesOrder.get(i)).intValue();
			}
			public virtual java.util.ArrayList getSeriesTitles()
			{
				return seriesTitles;
			}
			public virtual java.util.ArrayList getSeriesFillColors()
			{
				return seriesFillColors;
			}
			override public System.String getSeries(int i)
			{
				// Returns null when there are no titles; otherwise an i out of range throws from
				// the list.
				if (this.seriesTitles.size() < 1)
				{
					return null;
				}
				return (System.String) this.seriesTitles.get(i);
			}
			virtual public double getMinVal()
			{
				// Returns 0 when no non-null y-value was read.
				return this.minVal != null?this.minVal.doubleValue():0;
			}
			public virtual System.String getXAxSide()
			{
				return this.xAxSide;
			}
			public virtual java.util.ArrayList getSeriesYVals()
			{
				return seriesYVals;
			}
			public virtual bool hasErrorBars()
			{
				// Both lists exist only when the helper kept them, and the helper drops them when
				// every error value is zero.
				bool b = this.seriesErrUps != null && this.seriesErrDowns != null;
				return b;
			}
			virtual public java.lang.Double[] getSeriesErrUps()
			{
				// The list is flat: with c categories, series i occupies entries i*c through
				// i*c+c-1.
				return (java.lang.Double[]) this.seriesErrUps.toArray(new java.lang.Double[this.seriesErrUps.size()]);
			}
			virtual public java.lang.Double[] getSeriesErrDowns()
			{
				return (java.lang.Double[]) this.seriesErrDowns.toArray(new java.lang.Double[this.seriesErrDowns.size()]);
			}
			virtual public double[] getStackedSeriesYValsP(int i)
			{
				// Returns the running stack for series 0 through i. Series 0 only sizes the
				// accumulator, because every array has one entry per category. For example, series
				// {1,2} and {3,null} with i=1 give {4, 1.7e+308}.
				CDDataSetTools.ValWithColor[] valArr = (CDDataSetTools.ValWithColor[]) this.seriesYVals.get(0);
				java.lang.Double[] vals = new java.lang.Double[valArr.Length];
				// Each category starts at 0, so the first pass just copies series 0.
				java.util.Arrays.fill(vals, java.lang.Double.valueOf(0.0));
				for (int p = 0; p <= i; p++)
				{
					valArr = (CDDataSetTools.ValWithColor[]) this.seriesYVals.get(p);
					for (int k = 0; k < valArr.Length; k++)
					{
						// A null value in any of the first i+1 series keeps the sum null, and the
						// nullsToValue step below turns it into the no-value marker.
						vals[k] = ((vals[k] == null) || (valArr[k].val == null))?null:java.lang.Double.valueOf(vals[k].doubleValue() + valArr[k].val.doubleValue());
					}
				}
				net.obteren.chart.chartdirector.CDUtils.nullsToValue(1.7e+308, vals);
				return net.obteren.chart.chartdirector.CDUtils.toPrimitive(vals);
			}
			virtual public java.lang.Double[] getSeriesErrUp(int i)
			{
				// Reads block i of the flat list; with 3 categories, series 1 reads entries 3, 4
				// and 5. Call this only when hasErrorBars is true, because the list is null
				// otherwise.
				java.lang.Double[] vals = new java.lang.Double[this.categories.size()];
				for (int p = 0; p < vals.Length; p++)
				{
					vals[p] = (java.lang.Double) this.seriesErrUps.get(vals.Length * i + p);
				}
				return vals;
			}
			virtual public java.lang.Double[] getSeriesErrDown(int i)
			{
				java.lang.Double[] vals = new java.lang.Double[this.categories.size()];
				for (int p = 0; p < vals.Length; p++)
				{
					vals[p] = (java.lang.Double) this.seriesErrDowns.get(vals.Length * i + p);
				}
				return vals;
			}
			/// <summary>
			/// Replaces series i with darr. Every new point reuses the color of the old first
			/// entry, so the series must have at least one category. The stored range is only ever
			/// widened, so old extremes remain after new values are written.
			/// </summary>
			virtual public void  updateSeries(double[] darr, int i)
			{
				CDDataSetTools.ValWithColor[] valArr = (CDDataSetTools.ValWithColor[]) this.seriesYVals.get(i);
				java.lang.Integer color = valArr[0].color;
				CDDataSetTools.ValWithColor[] newVals = new CDDataSetTools.ValWithColor[darr.Length];
				for (int k = 0; k < darr.Length; k++)
				{
					newVals[k] = new CDDataSetTools.ValWithColor(java.lang.Double.valueOf(darr[k]), color);
					// Values equal to the 1.7e+308 marker are stored but kept out of the range.
					if (darr[k] != 1.7e+308)
					{
						maxVal = java.lang.Double.valueOf(System.Math.Max(darr[k], maxVal.doubleValue()));
						minVal = java.lang.Double.valueOf(System.Math.Min(darr[k], minVal.doubleValue()));
					}
				}
				seriesYVals.set(i, newVals);
			}
			virtual public double getMaxVal()
			{
				return this.maxVal != null?this.maxVal.doubleValue():0;
			}
			override public bool isDateBased()
			{
				return getCategoryType() == net.obteren.chart.datasource.ChartColumnMetaData.DATA_TYPE_DATE;
			}
			public virtual java.util.ArrayList getSeriesBorderColors()
			{
				return seriesBorderColors;
			}
			public virtual java.util.ArrayList getSeriesDashes()
			{
				return seriesDashes;
			}
			public virtual java.util.ArrayList getSeriesLineWeights()
			{
				return seriesLineWeights;
			}
			public virtual java.util.HashMap getCategoryStackSums()
			{
				return categoryStackSums;
			}
			/// <summary>
			/// Smallest y minus its error-down over all non-null points (maxVal below is the
			/// largest y plus its error-up); null until a point is read.
			/// </summary>
			private java.lang.Double minVal;
			private java.lang.Double maxVal;
			/// <summary>
			/// Set only when the metadata has exactly three columns; while it is null, the
			/// constructor reads no plot points at all.
			/// </summary>
			private java.lang.Integer categoryType;
			private java.util.ArrayList categories;
			/// <summary>
			/// Maps each category to the sum of every series' non-null values in it, as produced by
			/// the helper.
			/// </summary>
			private java.util.HashMap categoryStackSums;
			private java.util.ArrayList seriesYVals;
			private java.util.ArrayList seriesErrUps;
			private java.util.ArrayList seriesErrDowns;
			private System.String yAxSide;
			private System.String xAxSide;
			private java.util.ArrayList seriesTitles;
			private java.util.ArrayList seriesOrder; //<Integer>
			private java.util.ArrayList seriesFillColors;
			private java.util.ArrayList seriesBorderColors;
			private java.util.ArrayList seriesDashes;
			private java.util.ArrayList seriesLineWeights;

			public XYCategoryGraphDataSet(net.obteren.chart.datasource.IGraphDataSet igds)
			{
				categoryStackSums = new java.util.HashMap();
				seriesTitles = new java.util.ArrayList();
				seriesOrder = new java.util.ArrayList(); //<Integer>
				seriesFillColors = new java.util.ArrayList();
				seriesBorderColors = new java.util.ArrayList();
				seriesDashes = new java.util.ArrayList();
				seriesLineWeights = new java.util.ArrayList();
				CDDataSetTools.CatValDataHelper catValDataHelper = new CDDataSetTools.CatValDataHelper();
				this.yAxSide = igds.getGraphYAxSide();
				this.xAxSide = igds.getGraphXAxSide();
				net.obteren.chart.datasource.ChartColumnMetaData[] colMetaData = igds.getColumnMetaData();
				// The category type comes from the middle column, and only when there are exactly
				// three columns. Otherwise the point loop below never runs, which leaves the
				// categories and value arrays empty.
				net.obteren.chart.datasource.ChartColumnMetaData categoryMetaData = (colMetaData.Length == 3)?colMetaData[1]:null;
				if (categoryMetaData != null)
				{
					categoryType = java.lang.Integer.valueOf(categoryMetaData.getDataType());
				}
				// Each series appends exactly one entry to each per-series list, which keeps those
				// lists parallel by position.
				java.util.Iterator serIter = igds.getSeries().iterator();
				while (serIter.hasNext())
				{
					IChartSeries ser = (IChartSeries) serIter.next();
					System.String name = ser.getTitle();
					
					seriesTitles.add(name);
					seriesOrder.add(java.lang.Integer.valueOf(ser.getOrder()));
					// Colors arrive as hex strings and are parsed in base 16, for example "FF0000"
					// gives 16711680; a malformed string throws.
					java.lang.Integer fillColor = (ser.getFillColor() == null)?null:java.lang.Integer.valueOf(java.lang.Integer.parseInt(ser.getFillColor(), 16));
					seriesFillColors.add(fillColor);
					java.lang.Integer borderColor = (ser.getBorderColor() == null)?null:java.lang.Integer.valueOf(java.lang.Integer.parseInt(ser.getBorderColor(), 16));
					seriesBorderColors.add(borderColor);
					seriesDashes.add(ser.getDash());
					// An explicit weight is converted with Convert.emuToTwips. A line that is on
					// but has no weight gets null, and a series whose line is off gets 0.
					if (ser.getLineWeight() != null)
					{
						int weight = java.lang.Integer.parseInt(ser.getLineWeight());
						seriesLineWeights.add(java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(weight)));
					}
					else if (ser.isLineOn())
					{
						seriesLineWeights.add(null);
					}
					else
					{
						seriesLineWeights.add(java.lang.Integer.valueOf(0));
					}
					net.obteren.chart.datasource.IChartPlotPoint[] plotPts = ser.getPlotPoints();
					
					for (int p = 0; ((categoryType != null) && (p < plotPts.Length)); p++)
					{
						net.obteren.chart.datasource.IChartPlotPoint plotPt = plotPts[p];
						
						java.lang.Double yVal = null;
						try
						{
							// Column 0 holds the category and column 1 the y-value; a null y stays
							// null and later becomes a gap.
							if (plotPt.getObject(1) != null)
							{
								yVal = java.lang.Double.valueOf(plotPt.getDouble(1));
							}
						}
						catch (net.obteren.util.IllegalOperationException instanceErr)
						{
							net.obteren.util.IllegalOperationException iExc = instanceErr;
							System.String eMsg = "Unexpected non-double y-value.";
							throw new java.lang.RuntimeException(eMsg, iExc);
						}
						
						//if value = 0.0 for 100% chart one needs to show it as NO_VALUE
						//you will not see anything in chartdirector if value = 0.0 
						if ((yVal != null) && (java.lang.Double.compare(yVal.doubleValue(), 0.0) == 0) && "column:100-stacked".Equals(igds.getGraphFullType()))
						{
							if (log.isDebugEnabled())
							{
								log.debug("NoValue for zero Y in chart of type: " + igds.getGraphFullType());
							}
							yVal = java.lang.Double.valueOf(1.7e+308);
						}
						// The category object is passed unchanged, and the helper matches
						// categories by Equals.
						catValDataHelper.add(name, plotPt.getObject(0), yVal, plotPt.getColor(), plotPt.getErrUp(), plotPt.getErrDown());
						if (yVal != null)
						{
							// For example, y 10 with error-down 2 and error-up 3 contributes 8 to
							// the minimum and 13 to the maximum. A 1.7e+308 value set in the
							// 100-stacked case above also enters this range.
							double thisVal = yVal.doubleValue() - (((plotPt.getErrDown() != null)?plotPt.getErrDown().doubleValue():0));
							double thisMax = yVal.doubleValue() + (((plotPt.getErrUp() != null)?plotPt.getErrUp().doubleValue():0));
							if ((minVal == null) || (thisVal < minVal.doubleValue()))
							{
								minVal = java.lang.Double.valueOf(thisVal);
							}
							if ((maxVal == null) || (thisMax > maxVal.doubleValue()))
							{
								maxVal = java.lang.Double.valueOf(thisMax);
							}
						}
					}
				}
				// Must run after every point has been added: it fills gaps, sorts date categories
				// and builds the arrays read just below.
				catValDataHelper.generateValueArrays();
				this.categories = catValDataHelper.getCategories();
				this.seriesYVals = catValDataHelper.getSeriesValueArrays();
				this.seriesErrUps = catValDataHelper.getSeriesErrUps();
				this.seriesErrDowns = catValDataHelper.getSeriesErrDowns();
				java.lang.Double[] stackSums = catValDataHelper.getStackSums();
				// stackSums is indexed like categories, so this pairs each category with its
				// total.
				for (int i = 0; i < this.categories.size(); i++)
				{
					this.categoryStackSums.put(this.categories.get(i), stackSums[i]);
				}
			}
		}
		/// <summary>
		/// Combines XYCategoryGraphDataSets by y-axis side. Categories and stack sums are merged
		/// per side, and per-side ranges are computed, both on the first range query. Datasets of
		/// another type, or on a side other than "left" or "right", are skipped.
		/// </summary>
		public class XYCategoryGraphDataSetCollection:CDDataSetTools.DataSetCollection
		{
			/// <summary>
			/// Index 0 is left and index 1 is right; the same order indexes categoriesSide and
			/// categoryStackSumsSide.
			/// </summary>
			private static System.String[] _sides;
			
			/// <summary> Gets the minimum value of any series in left or right side.
			/// 
			/// </summary>
			/// <param name="str">Side to check - "left" or "right."
			/// </param>
			/// <returns> the minimum value of any series in left or right side.
			/// </returns>
			public virtual double getMinVal(System.String str)
			{
				// Any string other than "left" reads the right side. If no dataset on that side
				// has categories, the cached value is null and this call throws.
				findMinMaxVals();
				if ("left".Equals(str))
				{
					return this.minValLeft.doubleValue();
				}
				return this.minValRight.doubleValue();
			}
			
			/// <summary> Gets the maximum value of any series in left or right side.
			/// 
			/// </summary>
			/// <param name="str">Side to check - "left" or "right."
			/// </param>
			/// <returns> the maximum value of any series in left or right side.
			/// </returns>
			public virtual double getMaxVal(System.String str)
			{
				findMinMaxVals();
				if ("left".Equals(str))
				{
					return this.maxValLeft.doubleValue();
				}
				return this.maxValRight.doubleValue();
			}
			
			/// <summary> Gets the minimum value of any category in left or right side in a stacked chart.
			/// 
			/// </summary>
			/// <param name="str">Side to check - "left" or "right."
			/// </param>
			/// <returns> the minimum value of any series in left or right side.
			/// </returns>
			public virtual double getMinValStack(System.String str)
			{
				findMinMaxVals();
				if ("left".Equals(str))
				{
					return this.minValStackLeft.doubleValue();
				}
				return this.minValStackRight.doubleValue();
			}
			
			/// <summary> Gets the maximum value of any category in left or right side in a stacked chart.
			/// 
			/// </summary>
			/// <param name="str">Side to check - "left" or "right."
			/// </param>
			/// <returns> the maximum value of any series in left or right side.
			/// </returns>
			public virtual double getMaxValStack(System.String str)
			{
				findMinMaxVals();
				if ("left".Equals(str))
				{
					return this.maxValStackLeft.doubleValue();
				}
				return this.maxValStackRight.doubleValue();
			}
			
			/// <summary> Retrieves the left side categories, or returns a blank ArrayList if
			/// the categories have not been loaded.
			/// 
			/// </summary>
			public virtual java.util.ArrayList getXLabels()
			{
				// categoriesSide is built only by loadCategories, which runs inside the range
				// queries, so before any range query this returns an empty list.
				if (this.categoriesSide == null)
				{
					return new java.util.ArrayList();
				}
				
				return this.categoriesSide[0];
			}
			private java.lang.Double minValLeft;
			private java.lang.Double maxValLeft;
			private java.lang.Double minValRight;
			private java.lang.Double maxValRight;
			private java.util.ArrayList categoriesLeft;
			private java.util.ArrayList categoriesRight;
			private java.util.HashMap categoryStackSumsLeft;
			private java.util.HashMap categoryStackSumsRight;
			private java.lang.Double minValStackLeft;
			private java.lang.Double maxValStackLeft;
			private java.lang.Double minValStackRight;
			private java.lang.Double maxValStackRight;
			/// <summary>
			/// Two-element array holding the left and right maps, so that loops can index by side.
			/// </summary>
			private java.util.HashMap[] categoryStackSumsSide;
			/// <summary>
			/// Created in loadCategories and holding the left and right category lists; null until
			/// then.
			/// </summary>
			private java.util.ArrayList[] categoriesSide;

			public XYCategoryGraphDataSetCollection()
			{
				categoryStackSumsLeft = new java.util.HashMap();
				categoryStackSumsRight = new java.util.HashMap();
				categoryStackSumsSide = new java.util.HashMap[]{ categoryStackSumsLeft, categoryStackSumsRight};
			}
			
			/// <summary>
			/// Runs loadCategories first, because the stack ranges read its merged sums. The work
			/// is guarded by minValLeft; if no left dataset has categories, that field stays null
			/// and everything is recomputed on each call.
			/// </summary>
			private void  findMinMaxVals()
			{
				loadCategories();
				if (this.minValLeft == null)
				{
					for (int s = 0; s < _sides.Length; s++)
					{
						// Only slot s of each array is used, and the arrays are recreated for
						// every side.
						java.lang.Double[] minArr = new java.lang.Double[2];
						java.lang.Double[] maxArr = new java.lang.Double[2];
						for (int p = 0; p < datasets.size(); p++)
						{
							if (!(datasets.get(p) is CDDataSetTools.XYCategoryGraphDataSet))
								continue;
							CDDataSetTools.XYCategoryGraphDataSet xyCatSet = (CDDataSetTools.XYCategoryGraphDataSet) datasets.get(p);
							if (!_sides[s].Equals(xyCatSet.getyAxSide()))
								continue;
							// Skipping datasets with no categories keeps their getMinVal and
							// getMaxVal default of 0 out of the range.
							if (xyCatSet.getCategories().size() > 0)
							{
								if ((minArr[s] == null) || (xyCatSet.getMinVal() < minArr[s].doubleValue()))
								{
									minArr[s] = java.lang.Double.valueOf(xyCatSet.getMinVal());
								}
								if ((maxArr[s] == null) || (xyCatSet.getMaxVal() > maxArr[s].doubleValue()))
								{
									maxArr[s] = java.lang.Double.valueOf(xyCatSet.getMaxVal());
								}
							}
						}
						if (s == 0)
						{
							this.minValLeft = minArr[s];
							this.maxValLeft = maxArr[s];
						}
						else
						{
							this.minValRight = minArr[s];
							this.maxValRight = maxArr[s];
						}
						minArr = new java.lang.Double[2];
						maxArr = new java.lang.Double[2];
						// Stack range is the minimum and maximum of the merged per-category sums
						// on this side; for example, sums {5,-2,9} give -2 and 9.
						java.util.Iterator keyIter = this.categoriesSide[s].iterator();
						while (keyIter.hasNext())
						{
							double val = ((java.lang.Double) categoryStackSumsSide[s].get(keyIter.next())).doubleValue();
							if ((minArr[s] == null) || (val < minArr[s].doubleValue()))
							{
								minArr[s] = java.lang.Double.valueOf(val);
							}
							if ((maxArr[s] == null) || (val > maxArr[s].doubleValue()))
							{
								maxArr[s] = java.lang.Double.valueOf(val);
							}
						}
						if (s == 0)
						{
							this.minValStackLeft = minArr[s];
							this.maxValStackLeft = maxArr[s];
						}
						else
						{
							this.minValStackRight = minArr[s];
							this.maxValStackRight = maxArr[s];
						}
					}
				}
			}
			
			/// <summary> Retrieves the categories (x-axis or y-axis labels) of
			/// all the series in this dataset.
			/// </summary>
			private void  loadCategories()
			{
				// Runs once, guarded by categoriesLeft. For each side, categories from matching
				// datasets are appended in first-seen order, and a category seen again has its sum
				// added to the stored one. For example, left datasets with sums {A:3,B:4} and
				// {B:1,C:2} give categories A, B, C with sums 3, 5, 2.
				if (categoriesLeft == null)
				{
					categoriesLeft = new java.util.ArrayList();
					categoriesRight = new java.util.ArrayList();
					categoriesSide = new java.util.ArrayList[]{categoriesLeft, categoriesRight};
					for (int s = 0; s < _sides.Length; s++)
					{
						for (int p = 0; p < datasets.size(); p++)
						{
							if (!(datasets.get(p) is CDDataSetTools.XYCategoryGraphDataSet))
								continue;
							CDDataSetTools.XYCategoryGraphDataSet xyCatSet = (CDDataSetTools.XYCategoryGraphDataSet) datasets.get(p);
							if (!_sides[s].Equals(xyCatSet.getyAxSide()))
								continue;
							java.util.ArrayList catLabels = xyCatSet.getCategories();
							java.util.Iterator iter = catLabels.iterator();
							while (iter.hasNext())
							{
								System.Object thisCategory = iter.next();
								bool alreadyExists = false;
								for (int i = 0; i < categoriesSide[s].size(); i++)
								{
									System.Object checkCategory = categoriesSide[s].get(i);
									// Categories are matched with Equals in a linear scan over the
									// side's list; a null stored category never matches.
									if ((checkCategory != null) && (checkCategory.Equals(thisCategory)))
									{
										alreadyExists = true;
										// When a repeated Timestamp category has no stored sum
										// under itself, it is wrapped in IxriZa before the sums
										// are looked up and stored.
										if ((categoryStackSumsSide[s].get(thisCategory) == null) && (thisCategory is java.sql.Timestamp))
										{
											net.obteren.env.TRAP.trap();
											thisCategory = new net.obteren.util.datetime.IxriZa((java.sql.Timestamp) thisCategory);
										}
										double checkSum = ((java.lang.Double) categoryStackSumsSide[s].get(thisCategory)).doubleValue();
										double val = ((java.lang.Double) xyCatSet.getCategoryStackSums().get(thisCategory)).doubleValue();
										categoryStackSumsSide[s].put(thisCategory, java.lang.Double.valueOf(val + checkSum));
										break;
									}
								}
								if (!alreadyExists)
								{
									categoriesSide[s].add(thisCategory);
									categoryStackSumsSide[s].put(thisCategory, xyCatSet.getCategoryStackSums().get(thisCategory));
								}
							}
						}
					}
				}
			}
			
			/// <summary> Gets whether this dataset has any X values.</summary>
			/// <returns> Whether this dataset has any X values
			/// </returns>
			public virtual bool hasCustomXLabels()
			{
				// Reads categoriesSide directly, which exists only after a range query has run
				// loadCategories.
				return categoriesSide[0].size() > 0;
			}
			static XYCategoryGraphDataSetCollection()
			{
				_sides = new System.String[]{"left", "right"};
			}
		}
		/// <summary>
		/// One scatter or bubble dataset: parallel per-series style lists, plus double arrays of x,
		/// y and optional bubble size per series, and x and y ranges over the points that were
		/// read.
		/// </summary>
		public class XYScatterGraphDataSet:CDDataSetTools.DataSet
		{
			virtual public bool hasAllCoords()
			{
				return allCoords;
			}
			override public int getMinOrder()
			{
				int minOrder = System.Int32.MaxValue;
				java.util.Iterator it = this.seriesOrder.iterator();
				while (it.hasNext())
				{
					java.lang.Integer order = (java.lang.Integer) it.next();
					minOrder = System.Math.Min(minOrder, order.intValue());
				}
				return minOrder;
			}
			override public int getNumSeries()
			{
				return this.seriesTitles.size();
			}
			virtual public System.String getAxisSide()
			{
				return axisSide;
			}
			override public System.String getSeries(int i)
			{
				if (this.seriesTitles.size() < 1)
				{
					return null;
				}
				return (System.String) this.seriesTitles.get(i);
			}
			virtual public java.util.ArrayList getSeriesXVals()
			{
				return seriesXVals;
			}
			virtual public java.util.ArrayList getSeriesYVals()
			{
				return seriesYVals;
			}
			virtual public java.util.ArrayList getSeriesBubbleSizes()
			{
				return seriesBubbleSizes;
			}
			virtual public java.util.ArrayList getSeriesTitles()
			{
				return seriesTitles;
			}
			virtual public int getSeriesOrder(int i)
			{
				return ((java.lang.Integer) this.seriesOrder.get(i)).intValue();
			}
			override public int[] getIndexInOrder()
			{
				net.obteren.env.TRAP.trap();
				int[] seriesIndex = new int[this.seriesOrder.size()];
				int minOrder = this.getMinOrder();
				
				net.obteren.env.TRAP.trap(0 != minOrder);
				for (int i = 0; i < this.seriesOrder.size(); i++)
				{
					// The order minus minOrder is used directly as an array index, so orders must
					// be distinct and consecutive from their minimum. For example, orders {2,0,1}
					// give {1,2,0}.
					seriesIndex[((java.lang.Integer) this.seriesOrder.get(i)).intValue() - minOrder] = i;
				}
				return seriesIndex;
			}
			public virtual java.util.ArrayList getSeriesLineOn()
			{
				return seriesLineOn;
			}
			public virtual java.util.ArrayList getSeriesLineWeights()
			{
				return seriesLineWeights;
			}
			public virtual java.util.ArrayList getSeriesSmoothProps()
			{
				return seriesSmoothProps;
			}
			public virtual java.util.ArrayList getSeriesColors()
			{
				return seriesColors;
			}
			public virtual java.util.ArrayList getSeriesBorderColors()
			{
				return seriesBorderColors;
			}
			virtual public double getMinXVal()
			{
				// Throws if no point was read, because the field then stays null; the three
				// getters below behave the same way.
				return minXVal.doubleValue();
			}
			virtual public double getMaxXVal()
			{
				return maxXVal.doubleValue();
			}
			virtual public double getMinYVal()
			{
				return minYVal.doubleValue();
			}
			virtual public double getMaxYVal()
			{
				return maxYVal.doubleValue();
			}
			override public bool isDateBased()
			{
				return false;
			}
			private bool allCoords;
			private java.lang.Double minXVal;
			private java.lang.Double maxXVal;
			private java.lang.Double minYVal;
			private java.lang.Double maxYVal;
			private java.util.ArrayList seriesXVals;
			private java.util.ArrayList seriesYVals;
			private System.String axisSide;
			private java.util.ArrayList seriesBubbleSizes;
			private java.util.ArrayList seriesTitles;
			private java.util.ArrayList seriesOrder; //<Integer>
			private java.util.ArrayList seriesLineOn;
			private java.util.ArrayList seriesLineWeights;
			private java.util.ArrayList seriesSmoothProps; //<Boolean>
			private java.util.ArrayList seriesColors;
			private java.util.ArrayList seriesBorderColors;

			public XYScatterGraphDataSet(net.obteren.chart.datasource.IGraphDataSet igds)
			{
				this.allCoords = false;
				this.minXVal = null;
				this.maxXVal = null;
				this.minYVal = null;
				this.maxYVal = null;
				this.seriesXVals = new java.util.ArrayList();
				this.seriesYVals = new java.util.ArrayList();
				this.seriesBubbleSizes = null;
				this.seriesTitles = new java.util.ArrayList();
				this.seriesOrder = new java.util.ArrayList();
				this.seriesLineOn = new java.util.ArrayList();
				this.seriesLineWeights = new java.util.ArrayList();
				this.seriesSmoothProps = new java.util.ArrayList();
				this.seriesColors = new java.util.ArrayList();
				this.seriesBorderColors = new java.util.ArrayList();
				this.axisSide = igds.getGraphYAxSide();
				net.obteren.chart.datasource.ChartColumnMetaData[] colMetaData = igds.getColumnMetaData();
				// Points are read only when there are three or four metadata columns.
				this.allCoords = (colMetaData.Length == 3 || colMetaData.Length == 4)?true:false;
				// seriesBubbleSizes is null at this point, so only the column count decides
				// whether bubble sizes are collected.
				if ((null == seriesBubbleSizes) && (igds.getNumColumns() == 4))
				{
					seriesBubbleSizes = new java.util.ArrayList();
				}
				
				java.util.Iterator serIter = igds.getSeries().iterator();
				while (serIter.hasNext())
				{
					IChartSeries ser = (IChartSeries) serIter.next();
					seriesTitles.add(ser.getTitle());
					seriesOrder.add(java.lang.Integer.valueOf(ser.getOrder()));
					java.lang.Integer fillColor = (null == ser.getFillColor())?null:java.lang.Integer.valueOf(java.lang.Integer.parseInt(ser.getFillColor(), 16));
					seriesColors.add(fillColor);
					seriesLineOn.add(java.lang.Boolean.valueOf(ser.isLineOn()));
					java.lang.Integer borderColor = (null == ser.getBorderColor())?null:java.lang.Integer.valueOf(java.lang.Integer.parseInt(ser.getBorderColor(), 16));
					seriesBorderColors.add(borderColor);
					if (ser.getLineWeight() != null)
					{
						int weight = java.lang.Integer.parseInt(ser.getLineWeight());
						seriesLineWeights.add(java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(weight)));
					}
					else
					{
						seriesLineWeights.add(null);
					}
					
					if (ser.getSmoothProp() != null)
					{
						// Smooth is true only for the exact string "1"; a missing property stays
						// null.
						seriesSmoothProps.add(java.lang.Boolean.valueOf("1".Equals(ser.getSmoothProp())));
					}
					else
					{
						seriesSmoothProps.add(null);
					}
					
					net.obteren.chart.datasource.IChartPlotPoint[] plotPts = ser.getPlotPoints();
					// The arrays are sized to all points, so a skipped point keeps 0.0 at its
					// position.
					double[] xVals = new double[plotPts.Length];
					double[] yVals = new double[plotPts.Length];
					double[] bubVals = null;
					if (null != seriesBubbleSizes)
					{
						bubVals = new double[plotPts.Length];
					}
					int logged = 0;
					for (int p = 0; (allCoords && (p < plotPts.Length)); p++)
					{
						net.obteren.chart.datasource.IChartPlotPoint plotPt = plotPts[p];
						// A point missing x or y is skipped. Only the first such point is logged,
						// and logged is reset for each series.
						if (plotPt.getObject(0) == null || plotPt.getObject(1) == null)
						{
							if (logged == 0)
							{
								java.lang.StringBuffer sBuf = new java.lang.StringBuffer();
								sBuf.append("Encountered null coordinate value in a scatter chart data set. ");
								sBuf.append("Full type: " + igds.getGraphFullType() + ". Axis side: " + igds.getGraphYAxSide());
								log.warn(sBuf.ToString());
								logged = 1;
							}
							continue;
						}
						try
						{
							xVals[p] = plotPt.getDouble(0);
							yVals[p] = plotPt.getDouble(1);
							if (null != bubVals)
							{
								// When bubble sizes are collected, each point's size is read from
								// column 2.
								bubVals[p] = plotPt.getDouble(2);
							}
						}
						catch (net.obteren.util.IllegalOperationException instanceErr)
						{
							net.obteren.util.IllegalOperationException iExc = instanceErr;
							System.String eMsg = "Unexpected non-double scatter value.";
							throw new java.lang.RuntimeException(eMsg, iExc);
						}
						if ((minXVal == null) || (xVals[p] < minXVal.doubleValue()))
						{
							minXVal = java.lang.Double.valueOf(xVals[p]);
						}
						if ((maxXVal == null) || (xVals[p] > maxXVal.doubleValue()))
						{
							maxXVal = java.lang.Double.valueOf(xVals[p]);
						}
						if ((minYVal == null) || (yVals[p] < minYVal.doubleValue()))
						{
							minYVal = java.lang.Double.valueOf(yVals[p]);
						}
						if ((maxYVal == null) || (yVals[p] > maxYVal.doubleValue()))
						{
							maxYVal = java.lang.Double.valueOf(yVals[p]);
						}
					}
					seriesXVals.add(xVals);
					seriesYVals.add(yVals);
					if (null != seriesBubbleSizes)
					{
						seriesBubbleSizes.add(bubVals);
					}
				}
			}
		}
		/// <summary>
		/// Combines scatter datasets: the x range covers all of them, and the y range is split into
		/// "left" and everything else as right. The ranges are computed on the first query and then
		/// cached.
		/// </summary>
		public class XYScatterGraphDataSetCollection:CDDataSetTools.DataSetCollection
		{
			/// <summary> Gets the minimum value of any series across all sides.
			/// 
			/// </summary>
			/// <returns> the minimum value of any series
			/// </returns>
			public virtual double getMinXVal()
			{
				findMinMaxVals();
				return minXVal.doubleValue();
			}
			
			/// <summary> Gets the maximum value of any series across all sides.
			/// 
			/// </summary>
			/// <returns> the maximum value of any series
			/// </returns>
			public virtual double getMaxXVal()
			{
				findMinMaxVals();
				return maxXVal.doubleValue();
			}
			
			/// <summary> Gets the minimum value of any series in left or right side.
			/// 
			/// </summary>
			/// <param name="str">Side to check - "left" or "right."
			/// </param>
			/// <returns> the minimum value of any series in left or right side.
			/// </returns>
			public virtual double getMinYVal(System.String str)
			{
				// Throws when no qualifying dataset is on the requested side, because the cached
				// value stays null.
				findMinMaxVals();
				if ("left".Equals(str))
				{
					return minYValLeft.doubleValue();
				}
				return minYValRight.doubleValue();
			}
			
			/// <summary> Gets the maximum value of any series in left or right side.
			/// 
			/// </summary>
			/// <param name="str">Side to check - "left" or "right."
			/// </param>
			/// <returns> the maximum value of any series in left or right side.
			/// </returns>
			public virtual double getMaxYVal(System.String str)
			{
				findMinMaxVals();
				if ("left".Equals(str))
				{
					return maxYValLeft.doubleValue();
				}
				return maxYValRight.doubleValue();
			}
			private java.lang.Double minXVal;
			private java.lang.Double maxXVal;
			private java.lang.Double minYValLeft;
			private java.lang.Double minYValRight;
			private java.lang.Double maxYValLeft;
			private java.lang.Double maxYValRight;

			public XYScatterGraphDataSetCollection()
			{
			}
			
			/// <summary> Updates minimum and maximum dataset values.</summary>
			private void  findMinMaxVals()
			{
				if ((null == this.minYValLeft ^ null == this.maxYValLeft) && (null == this.minYValRight ^ null == this.maxYValRight) && (null == this.minXVal ^ null == this.maxXVal))
				{
					System.String msg = "Internal error: only one of max or min was set.";
					throw new java.lang.RuntimeException(msg);
				}
				// Only minYValLeft guards the scan; when no dataset is on the left side it stays
				// null and the scan repeats on every call.
				if (this.minYValLeft == null)
				{
					for (int i = 0; i < datasets.size(); i++)
					{
						// Every element must be an XYScatterGraphDataSet; any other type throws on
						// this cast.
						CDDataSetTools.XYScatterGraphDataSet xyScatSet = (CDDataSetTools.XYScatterGraphDataSet) datasets.get(i);
						// Datasets without full coordinates are skipped, so their null ranges are
						// never read.
						if (!xyScatSet.hasAllCoords())
							continue;
						if (minXVal == null || xyScatSet.getMinXVal() < minXVal.doubleValue())
						{
							this.minXVal = java.lang.Double.valueOf(xyScatSet.getMinXVal());
						}
						if (maxXVal == null || xyScatSet.getMaxXVal() > maxXVal.doubleValue())
						{
							this.maxXVal = java.lang.Double.valueOf(xyScatSet.getMaxXVal());
						}
						// Any side other than "left" counts as right.
						if ("left".Equals(xyScatSet.getAxisSide()))
						{
							if (minYValLeft == null || xyScatSet.getMinYVal() < minYValLeft.doubleValue())
							{
								this.minYValLeft = java.lang.Double.valueOf(xyScatSet.getMinYVal());
							}
							if (maxYValLeft == null || xyScatSet.getMaxYVal() > maxYValLeft.doubleValue())
							{
								this.maxYValLeft = java.lang.Double.valueOf(xyScatSet.getMaxYVal());
							}
						}
						else
						{
							if (minYValRight == null || xyScatSet.getMinYVal() < minYValRight.doubleValue())
							{
								this.minYValRight = java.lang.Double.valueOf(xyScatSet.getMinYVal());
							}
							if (maxYValRight == null || xyScatSet.getMaxYVal() > maxYValRight.doubleValue())
							{
								this.maxYValRight = java.lang.Double.valueOf(xyScatSet.getMaxYVal());
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Shared by the dataset constructors for their debug and warning messages.
		/// </summary>
		public static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<CDDataSetTools>.Value);
		/// <summary>
		/// Collects points into category-keyed maps, one per series title, then generateValueArrays
		/// turns them into aligned arrays where position p always refers to categories[p]. Call add
		/// for every point, then generateValueArrays once, then the getters. Before that step, the
		/// value, error and sum getters return null.
		/// </summary>
		private class CatValDataHelper:Object
		{
			/// <summary>
			/// One map per series, from category to ValWithErr, in the order titles were first
			/// seen.
			/// </summary>
			private java.util.ArrayList listOfSeries;
			/// <summary>
			/// Maps a series title to its position in listOfSeries.
			/// </summary>
			private java.util.HashMap serIndMap;
			/// <summary>
			/// Distinct categories in first-seen order; they are re-sorted only when the first one
			/// is a Date.
			/// </summary>
			private java.util.ArrayList categories;
			private java.util.ArrayList catValSetList;
			private java.util.ArrayList listOfSeriesValuesOnly;
			private java.util.ArrayList errUps;
			private java.util.ArrayList errDowns;
			private java.lang.Double[] stackSums;

			internal CatValDataHelper()
			{
				listOfSeries = new java.util.ArrayList();
				serIndMap = new java.util.HashMap();
				categories = new java.util.ArrayList();
				catValSetList = new java.util.ArrayList();
			}
			/// <summary>
			/// Gives every series an explicit null entry for each category it lacks, so that each
			/// series covers all categories.
			/// </summary>
			private void  addNulls()
			{
				java.util.Iterator it = this.listOfSeries.iterator();
				while (it.hasNext())
				{
					java.util.HashMap ser = (java.util.HashMap) it.next();
					java.util.Iterator cit = this.categories.iterator();
					while (cit.hasNext())
					{
						System.Object cat = cit.next();
						if (!ser.containsKey(cat))
						{
							ser.put(cat, null);
						}
					}
				}
			}
			/// <summary>
			/// Builds one CatValSet per category whose i-th entries come from series i, which lines
			/// series up across categories. For example, series A {x:1} and B {y:2} give x:[1,null]
			/// and y:[null,2].
			/// </summary>
			private void  loadCatValSets()
			{
				this.catValSetList.clear();
				java.util.Iterator it = this.categories.iterator();
				while (it.hasNext())
				{
					System.Object cat = it.next();
					CDDataSetTools.CatValSet cvs = new CDDataSetTools.CatValSet(cat);
					for (int p = 0; p < listOfSeries.size(); p++)
					{
						java.util.HashMap ser = (java.util.HashMap) listOfSeries.get(p);
						CDDataSetTools.ValWithErr val = (CDDataSetTools.ValWithErr) ser.get(cat);
						if (val != null)
						{
							cvs.add(val.val, val.color, val.errUp, val.errDown);
						}
						else
						{
							cvs.add(null, null, null, null);
						}
					}
					this.catValSetList.add(cvs);
				}
			}
			/// <summary>
			/// Also returns true for an empty list. Every element must be a non-null Double.
			/// </summary>
			private bool allZeroes(java.util.ArrayList list)
			{
				java.util.Iterator iter = list.iterator();
				while (iter.hasNext())
				{
					System.Object element = iter.next();
					double number = ((java.lang.Double) element).doubleValue();
					if (number != 0)
					{
						return false;
					}
				}
				return true;
			}
			/// <summary>
			/// A repeated title reuses its series, and a repeated category within one series
			/// replaces the earlier point.
			/// </summary>
			virtual public void  add(System.String name, System.Object category, java.lang.Double value, java.lang.Integer color, java.lang.Double errUp, java.lang.Double errDown)
			{
				java.lang.Integer serInd;
				if (!serIndMap.containsKey(name))
				{
					serInd = java.lang.Integer.valueOf(listOfSeries.size());
					serIndMap.put(name, serInd);
					listOfSeries.add(new java.util.HashMap());
				}
				else
				{
					serInd = (java.lang.Integer) serIndMap.get(name);
				}
				java.util.HashMap series = (java.util.HashMap) listOfSeries.get(serInd.intValue());
				// A null category is stored in the series map, but the scan below never matches a
				// null entry, so it is appended to categories each time.
				series.put(category, new CDDataSetTools.ValWithErr(value, color, errUp, errDown));
				bool catExists = false;
				
				for (int p = 0; p < categories.size(); p++)
				{
					System.Object existingCat = categories.get(p);
					if ((existingCat != null) && (existingCat.Equals(category)))
					{
						catExists = true;
						break;
					}
				}
				if (!catExists)
				{
					categories.add(category);
				}
			}
			virtual public void  generateValueArrays()
			{
				addNulls();
				loadCatValSets();
				// Only the first category's type is checked. For dates, the category sets are
				// sorted and categories is rewritten in the sorted order, which keeps both lists
				// aligned.
				bool datesAreThere = (categories.size() > 0) && (categories.get(0) is java.util.Date);
				if (datesAreThere)
				{
					java.util.Collections.sort(catValSetList, new CDDataSetTools.CatValSetComparator());
					for (int i = 0; i < categories.size(); i++)
					{
						CDDataSetTools.CatValSet thisCvs = (CDDataSetTools.CatValSet) catValSetList.get(i);
						categories.set(i, thisCvs.getCat());
					}
				}
				listOfSeriesValuesOnly = new java.util.ArrayList();
				errUps = new java.util.ArrayList();
				errDowns = new java.util.ArrayList();
				// One running total per category, starting at 0 and summing each series' non-null
				// value.
				stackSums = new java.lang.Double[categories.size()];
				for (int i = 0; i < stackSums.Length; i++)
				{
					stackSums[i] = java.lang.Double.valueOf(0.0);
				}
				for (int i = 0; i < this.listOfSeries.size(); i++)
				{
					CDDataSetTools.ValWithColor[] valsWithColors = new CDDataSetTools.ValWithColor[categories.size()];
					java.lang.Double[] errUpsArr = new java.lang.Double[categories.size()];
					java.lang.Double[] errDownsArr = new java.lang.Double[categories.size()];
					for (int p = 0; p < categories.size(); p++)
					{
						CDDataSetTools.CatValSet cvs = (CDDataSetTools.CatValSet) catValSetList.get(p);
						java.lang.Double val = cvs.getValue(i);
						valsWithColors[p] = new CDDataSetTools.ValWithColor(val, cvs.getColor(i));
						java.lang.Double errUp = cvs.getErrUp(i);
						java.lang.Double errDown = cvs.getErrDown(i);
						// Missing error values become 0, so every error-array entry is non-null.
						errUpsArr[p] = java.lang.Double.valueOf((errUp != null)?errUp.doubleValue():0);
						errDownsArr[p] = java.lang.Double.valueOf((errDown != null)?errDown.doubleValue():0);
						if (val != null)
						{
							java.lang.Double tmpStackSums = stackSums[p];
							if (null != tmpStackSums)
							{
								stackSums[p] = java.lang.Double.valueOf(tmpStackSums.doubleValue() + val.doubleValue());
							}
						}
					}
					listOfSeriesValuesOnly.add(valsWithColors);
					// errUpsArr[0] is non-null after the step above, so each series appends one
					// block of one entry per category to each flat list.
					if ((errUpsArr[0] != null) && (errDownsArr[0] != null))
					{
						for (int p = 0; p < errUpsArr.Length; p++)
						{
							errUps.add(errUpsArr[p]);
						}
						for (int p = 0; p < errDownsArr.Length; p++)
						{
							errDowns.add(errDownsArr[p]);
						}
					}
				}
				// When every error is zero, or there are none, both lists become null, which
				// hasErrorBars reports as no error bars.
				if (allZeroes(errUps) && allZeroes(errDowns))
				{
					errUps = null;
					errDowns = null;
				}
			}
			virtual public java.util.ArrayList getSeriesValueArrays()
			{
				return listOfSeriesValuesOnly;
			}
			virtual public java.util.ArrayList getSeriesErrUps()
			{
				return errUps;
			}
			virtual public java.util.ArrayList getSeriesErrDowns()
			{
				return errDowns;
			}
			virtual public java.util.ArrayList getCategories()
			{
				return categories;
			}
			virtual public java.lang.Double[] getStackSums()
			{
				return stackSums;
			}
		}
		/// <summary>
		/// One category's values, colors and errors across series; the i-th entries of all four
		/// lists belong to series i.
		/// </summary>
		private class CatValSet:Object
		{
			private System.Object cat;
			private java.util.ArrayList values;
			private java.util.ArrayList colors;
			private java.util.ArrayList errUps;
			private java.util.ArrayList errDowns;

			
			public CatValSet(System.Object cat)
			{
				values = new java.util.ArrayList();
				colors = new java.util.ArrayList();
				errUps = new java.util.ArrayList();
				errDowns = new java.util.ArrayList();
				this.cat = cat;
			}
			virtual public void  add(java.lang.Double value, java.lang.Integer color, java.lang.Double errUp, java.lang.Double errDown)
			{
				values.add(value);
				colors.add(color);
				errUps.add(errUp);
				errDowns.add(errDown);
			}
			virtual public System.Object getCat()
			{
				return cat;
			}
			virtual public java.lang.Double getValue(int i)
			{
				return (java.lang.Double) values.get(i);
			}
			virtual public java.lang.Integer getColor(int i)
			{
				return (java.lang.Integer) colors.get(i);
			}
			virtual public java.lang.Double getErrUp(int i)
			{
				return (java.lang.Double) errUps.get(i);
			}
			virtual public java.lang.Double getErrDown(int i)
			{
				return (java.lang.Double) errDowns.get(i);
			}
		}
		
		/// <summary>
		/// Orders CatValSets by category, choosing the comparison from the first argument's
		/// category type: ordinal string order, numeric order or Date order. The second category is
		/// cast to the same type, so mixed types throw.
		/// </summary>
		private class CatValSetComparator:Object, java.util.Comparator
		{
			/// <summary>
			/// This method and the six below forward to the default implementations of the
			/// Comparator interface.
			/// </summary>
			virtual public java.util.Comparator reversed()
			{
				return java.util.Comparator.__DefaultMethods.reversed(this);
			}
			virtual public java.util.Comparator thenComparing(java.util.Comparator other)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
			}
			virtual public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}
			virtual public java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}
			virtual public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}
			virtual public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}
			virtual public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
			virtual public int compare(System.Object a, System.Object b)
			{
				if (!(a is CDDataSetTools.CatValSet) || !(b is CDDataSetTools.CatValSet))
				{
					System.String msg = "Cannot compare CatValSet with non CatValSet object.";
					throw new java.lang.ClassCastException(msg);
				}
				CDDataSetTools.CatValSet oa = (CDDataSetTools.CatValSet) a;
				CDDataSetTools.CatValSet ob = (CDDataSetTools.CatValSet) b;
				System.Object ca = oa.getCat();
				System.Object cb = ob.getCat();
				if (ca is System.String)
				{
					return System.String.CompareOrdinal((System.String) ca, (System.String) cb);
				}
				if (ca is java.lang.Number)
				{
					// The difference is reduced to -1, 0 or 1; for example, 2.5 against 3 gives
					// -0.5 and so -1.
					double diff = ((java.lang.Number) ca).doubleValue() - ((java.lang.Number) cb).doubleValue();
					if (diff < 0)
					{
						return - 1;
					}
					if (diff > 0)
					{
						return 1;
					}
					return 0;
				}
				if (ca is java.util.Date)
				{
					return ((java.util.Date) ca).compareTo((java.util.Date) cb);
				}
				// A null first category fails every type test above and throws here.
				if (ca == null)
				{
					System.String msg = "Category cannot be null.";
					throw new java.lang.RuntimeException(msg);
				}
				throw new java.lang.RuntimeException("Invalid category data type: " + ikvm.extensions.ExtensionMethods.getClass(ca) + ".");
			}
			/// <summary>
			/// Comparator equality defers to object equality.
			/// </summary>
			bool java.util.Comparator.equals(object obj)
			{
				return Equals(obj);
			}
		}
		
		/// <summary>
		/// One point stored in the helper's per-series maps; any field may be null.
		/// </summary>
		internal class ValWithErr:Object
		{
			public java.lang.Double val;
			public java.lang.Integer color;
			public java.lang.Double errUp;
			public java.lang.Double errDown;
			
			public ValWithErr(java.lang.Double val, java.lang.Integer color, java.lang.Double errUp, java.lang.Double errDown)
			{
				this.val = val;
				this.color = color;
				this.errUp = errUp;
				this.errDown = errDown;
			}
		}
		/// <summary>
		/// One entry in a series value array; a null val marks a missing point until it is turned
		/// into 1.7e+308.
		/// </summary>
		internal class ValWithColor:Object
		{
			public java.lang.Double val;
			public java.lang.Integer color;
			public ValWithColor(java.lang.Double val, java.lang.Integer color)
			{
				this.val = val;
				this.color = color;
			}
		}
	}
}
