/*
 * Stores the properties set directly on a table, such as margin, auto-fit, spacing, overlap,
 * style, direction, grid column widths and column breaks, and works out the effective value of
 * each through PropertyChaining, using a default when the chain gives nothing. Each
 * getCalculated/isCalculated method keeps its resolved value in a cache field, and the setters of
 * those properties, assign and setStyle clear the matching cache so the next read resolves again.
 * The nested PropertyElement classes let the chain read one raw field from any ElementTableProps
 * it visits. saveCacheValues and setDiffAsExplicit turn resolved values into explicit ones, and
 * take and deleteColumn split or trim the per-column lists.
 */
using java.io;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.util;
using net.obteren.xmlreport;

namespace net.obteren.document.element.table
{
	/// <summary>
	/// The XML properties of a table element, as well as an attempt to keep a calculated, cached value of as much
	/// as possible.
	/// </summary>
	[System.Serializable]
	public class ElementTableProps : ElementCellProps
	{
		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// Returns the parent only when it is an ElementTable; any other parent, or none, gives
		/// null.
		/// </summary>
		public override ElementTable getTable()
		{
			if (parent is ElementTable)
			{
				return (ElementTable)parent;
			}
			return null;
		}
		
		public virtual TableStyleProps getTblStyleProps()
		{
			return tblStyleProps;
		}
		
		/// <summary>
		/// ctor() must run before assign, because assign copies from src into the lists that ctor()
		/// creates and replaces some of them outright.
		/// </summary>
		public ElementTableProps(Element parent, ElementTableProps src) : base(parent, src)
		{
			this.parent = parent;
			ctor();
			assign(src);
		}
		
		/// <summary>
		/// Clears every cached value, base ones included, so the next getCalculated call resolves
		/// again using the new style.
		/// </summary>
		public virtual void setStyle(string style)
		{
			this.style = style;
			clearCache();
		}
		
		public ElementTableProps(Element parent) : base(parent)
		{
			this.parent = parent;
			ctor();
		}
		
		/// <summary>
		/// gridCols and columnBreaks become new lists, so a later take or deleteColumn on one
		/// object leaves the other unchanged. styles, tblstylePropsList, tblStyleProps and
		/// headerRowIndices refer to the same objects as src. Caches are cleared, not copied, so
		/// values are resolved again for this object.
		/// </summary>
		public virtual void assign(ElementTableProps src)
		{
			base.assign(src);
			leftMargin = src.leftMargin;
			cellSpacing = src.cellSpacing;
			tblStyleProps = src.tblStyleProps;
			gridCols = new ArrayList(src.gridCols);
			columnBreaks = new ArrayList(src.columnBreaks);
			styles = src.styles;
			tblstylePropsList = src.tblstylePropsList;
			autoFit = src.autoFit;
			textSpacing = src.textSpacing;
			overlap = src.overlap;
			style = src.style;
			ltr = src.ltr;
			headerRowIndices = src.headerRowIndices;
			clearCache();
		}
		
		public virtual List getGridCols()
		{
			return gridCols;
		}
		
		/// <summary>
		/// The first call resolves through the table chain with 0 passed as the default and stores
		/// the result in a CacheInteger. Later calls return that value until a setter or clearCache
		/// drops it.
		/// </summary>
		public virtual int getCalculatedCellSpacing()
		{
			if (cacheCellSpacing != null)
			{
				return cacheCellSpacing.getValue().intValue();
			}
			// CellSpacingElement reads the raw cellSpacing of each props object the chain visits.
			Integer integer = (Integer)getObjectProperty(new CellSpacingElement(this), Integer.valueOf(0));
			cacheCellSpacing = new CacheInteger(integer);
			return integer.intValue();
		}
		
		/// <summary>
		/// Same caching pattern as cell spacing, with true passed as the default.
		/// </summary>
		public virtual bool isCalculatedAutoFit()
		{
			if (cacheAutoFit != null)
			{
				return cacheAutoFit.getValue().booleanValue();
			}
			Boolean boolean = (Boolean)getObjectProperty(new AutoFitElement(this), Boolean.valueOf(true));
			cacheAutoFit = new CacheBoolean(boolean);
			return boolean.booleanValue();
		}
		
		/// <summary>
		/// The new object starts as a copy of this one. Each pass removes the entry at startColumn
		/// from this object's list and appends it to the new object, so the run moves across in
		/// order. endColumn is clamped to the list size: with 5 grid columns, take(3, 4) gives
		/// endColumn 5 and moves 2 entries. If startColumn is at or past endColumn, nothing moves.
		/// </summary>
		public virtual ElementTableProps take(int startColumn, int numColumns)
		{
			ElementTableProps elementTableProps = new ElementTableProps(parent, this);
			int endColumn = Math.min(gridCols.size(), startColumn + numColumns);
			TRAP.trap(endColumn > 0 && startColumn < endColumn);
			TRAP.trap(endColumn > 0 && startColumn >= endColumn);
			for (int i = startColumn; i < endColumn; i++)
			{
				elementTableProps.addGridCol(((Integer)gridCols.remove(startColumn)).intValue());
			}
			// columnBreaks is clamped against its own size, because its length can differ from
			// gridCols.
			endColumn = Math.min(columnBreaks.size(), startColumn + numColumns);
			TRAP.trap(endColumn > 0 && startColumn < endColumn);
			TRAP.trap(endColumn > 0 && startColumn >= endColumn);
			for (int j = startColumn; j < endColumn; j++)
			{
				elementTableProps.columnBreaks.add(columnBreaks.remove(startColumn));
			}
			return elementTableProps;
		}
		
		/// <summary>
		/// Returns the stored array itself, or null if it was never set, since ctor() starts it as
		/// null.
		/// </summary>
		public virtual int[] getHeaderRowIndices()
		{
			return headerRowIndices;
		}
		
		public virtual void setHeaderRowIndices(int[] headerRowIndices)
		{
			this.headerRowIndices = headerRowIndices;
		}
		
		/// <summary>
		/// Each list loses index indCol only when it is long enough, so an index past the end of
		/// one list leaves that list unchanged.
		/// </summary>
		public virtual void deleteColumn(int indCol)
		{
			if (gridCols.size() > indCol)
			{
				gridCols.remove(indCol);
			}
			if (columnBreaks.size() > indCol)
			{
				columnBreaks.remove(indCol);
			}
		}
		
		/// <summary>
		/// Fills the caches for spacing, margin, auto-fit, text spacing and overlap.
		/// </summary>
		public override void setAllCalculatedValues()
		{
			// The base runs first so the inherited caches are filled as well. Afterwards
			// saveCacheValues can turn every cached value into an explicit one.
			base.setAllCalculatedValues();
			getCalculatedCellSpacing();
			isCalculatedAutoFit();
			getCalculatedLeftMargin();
			getCalculatedTextSpacing();
			isCalculatedOverlap();
		}
		
		/// <summary>
		/// A field is filled only while it is still null, so explicit settings win. A cache that
		/// was never filled leaves its field null. Text spacing is cached as a bare EdgeProperty,
		/// so no unwrapping is needed.
		/// </summary>
		public override void saveCacheValues()
		{
			base.saveCacheValues();
			if (leftMargin == null)
			{
				leftMargin = ((cacheLeftMargin != null) ? cacheLeftMargin.getValue() : null);
			}
			if (autoFit == null)
			{
				autoFit = ((cacheAutoFit != null) ? cacheAutoFit.getValue() : null);
			}
			if (cellSpacing == null)
			{
				cellSpacing = ((cacheCellSpacing != null) ? cacheCellSpacing.getValue() : null);
			}
			if (textSpacing == null)
			{
				textSpacing = cacheTextSpacing;
			}
			if (overlap == null)
			{
				overlap = ((cacheOverlap != null) ? cacheOverlap.getValue() : null);
			}
		}
		
		/// <summary>
		/// Requires the exact same runtime type and base equality. Each nullable field then matches
		/// only an equal value, or null against null. After that gridCols and columnBreaks are
		/// compared by list equality. The styles lists, tblStyleProps, headerRowIndices and the
		/// caches take no part.
		/// </summary>
		public override bool equals(object o)
		{
			ElementTableProps elementTableProps = this;
			bool result = this == o;
			if (result)
			{
				result = true;
			}
			else
			{
				if (o == null || elementTableProps.GetType() != o.GetType())
				{
					result = false;
				}
				else
				{
					if (!base.equals(o))
					{
						result = false;
					}
					else
					{
						ElementTableProps other = (ElementTableProps)o;
						if (leftMargin != null)
						{
							if (!leftMargin.equals(other.leftMargin))
							{
								return false;
							}
						}
						else
						{
							if (other.leftMargin != null)
							{
								return false;
							}
						}
						if (autoFit != null)
						{
							if (!autoFit.equals(other.autoFit))
							{
								return false;
							}
						}
						else
						{
							if (other.autoFit != null)
							{
								return false;
							}
						}
						if (textSpacing != null)
						{
							if (!textSpacing.equals(other.textSpacing))
							{
								return false;
							}
						}
						else
						{
							if (other.textSpacing != null)
							{
								return false;
							}
						}
						if (cellSpacing != null)
						{
							if (!cellSpacing.equals(other.cellSpacing))
							{
								return false;
							}
						}
						else
						{
							if (other.cellSpacing != null)
							{
								return false;
							}
						}
						if (style != null)
						{
							if (!style.Equals(other.style))
							{
								return false;
							}
						}
						else
						{
							if (other.style != null)
							{
								return false;
							}
						}
						if (ltr != null)
						{
							if (!ltr.equals(other.ltr))
							{
								return false;
							}
						}
						else
						{
							if (other.ltr != null)
							{
								return false;
							}
						}
						if (overlap != null)
						{
							if (!overlap.equals(other.overlap))
							{
								return false;
							}
						}
						else
						{
							if (other.overlap != null)
							{
								return false;
							}
						}
						if (!gridCols.equals(other.gridCols))
						{
							result = false;
						}
						else
						{
							if (!columnBreaks.equals(other.columnBreaks))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Combines the same fields equals compares with the multiply-by-31 scheme, using 0 for
		/// null, so objects that are equal get equal hashes as long as the base hashes agree.
		/// </summary>
		public override int hashCode()
		{
			int hash = base.hashCode();
			hash = 31 * hash + ((leftMargin != null) ? leftMargin.hashCode() : 0);
			hash = 31 * hash + ((autoFit != null) ? autoFit.hashCode() : 0);
			hash = 31 * hash + ((textSpacing != null) ? textSpacing.hashCode() : 0);
			hash = 31 * hash + ((cellSpacing != null) ? cellSpacing.hashCode() : 0);
			hash = 31 * hash + ((style != null) ? java.lang.String.instancehelper_hashCode(style) : 0);
			hash = 31 * hash + ((ltr != null) ? ltr.hashCode() : 0);
			hash = 31 * hash + ((overlap != null) ? overlap.hashCode() : 0);
			hash = 31 * hash + gridCols.hashCode();
			return 31 * hash + columnBreaks.hashCode();
		}
		
		/// <summary>
		/// For each property still unset here, resolves the effective value for this object and for
		/// desiredProperties and, if they differ, writes the desired value explicitly. Example:
		/// this resolves cell spacing 0 and desired resolves 120, so cellSpacing becomes 120; if
		/// both resolve 0 the field stays null and keeps inheriting. Values already set here are
		/// left alone.
		/// </summary>
		public virtual void setDiffAsExplicit(ElementTableProps desiredProperties)
		{
			base.setDiffAsExplicit(desiredProperties);
			if (autoFit == null && isCalculatedAutoFit() != desiredProperties.isCalculatedAutoFit())
			{
				autoFit = Boolean.valueOf(desiredProperties.isCalculatedAutoFit());
			}
			if (textSpacing == null && !getCalculatedTextSpacing().equals(desiredProperties.getCalculatedTextSpacing()))
			{
				textSpacing = desiredProperties.getCalculatedTextSpacing();
			}
			if (cellSpacing == null && getCalculatedCellSpacing() != desiredProperties.getCalculatedCellSpacing())
			{
				cellSpacing = Integer.valueOf(desiredProperties.getCalculatedCellSpacing());
			}
			if (leftMargin == null && getCalculatedLeftMargin() != desiredProperties.getCalculatedLeftMargin())
			{
				leftMargin = Integer.valueOf(desiredProperties.getCalculatedLeftMargin());
			}
			if (overlap == null && isCalculatedOverlap() != desiredProperties.isCalculatedOverlap())
			{
				overlap = Boolean.valueOf(desiredProperties.isCalculatedOverlap());
			}
			// The comparisons above filled caches with values from before these writes, so they
			// are dropped.
			clearCache();
		}
		
		/// <summary>
		/// Shared by all constructors: each list starts as an empty ArrayList, so add and remove
		/// never see null.
		/// </summary>
		private void ctor()
		{
			gridCols = new ArrayList();
			columnBreaks = new ArrayList();
			styles = new ArrayList();
			tblstylePropsList = new ArrayList();
			headerRowIndices = null;
		}
		
		/// <summary>
		/// After this, every getCalculated/isCalculated call resolves again through the chain.
		/// </summary>
		public override void clearCache()
		{
			base.clearCache();
			cacheLeftMargin = null;
			cacheAutoFit = null;
			cacheCellSpacing = null;
			cacheTextSpacing = null;
			cacheOverlap = null;
		}
		
		/// <summary>
		/// Uses the plain object processor with outerIn true; text spacing uses
		/// EdgeProperty.processEdge with outerIn false instead.
		/// </summary>
		private object getObjectProperty(PropertyElement propElement, object defaultValue)
		{
			return getProperty(propElement, defaultValue, (PropertyChaining.ProcessProperty)PropertyChaining.processObject, true);
		}
		
		/// <summary>
		/// Every lookup on this class starts at this object with the PROPERTY_TABLE chain kind.
		/// </summary>
		public override object getProperty(PropertyElement propElement, object defaultValue, PropertyChaining.ProcessProperty processProp, bool outerIn)
		{
			return PropertyChaining.getProperty(this, PropertyChaining.PROPERTY_TABLE, propElement, defaultValue, processProp, outerIn);
		}
		
		/// <summary>
		/// Appends one grid column width, in twips, after the existing ones.
		/// </summary>
		public virtual void addGridCol(int twips)
		{
			gridCols.add(Integer.valueOf(twips));
		}
		
		/// <summary>
		/// Same caching pattern as cell spacing, with 0 passed as the default.
		/// </summary>
		public virtual int getCalculatedLeftMargin()
		{
			if (cacheLeftMargin != null)
			{
				return cacheLeftMargin.getValue().intValue();
			}
			Integer integer = (Integer)getObjectProperty(new LeftMarginElement(this), Integer.valueOf(0));
			cacheLeftMargin = new CacheInteger(integer);
			return integer.intValue();
		}
		
		public virtual EdgeProperty getCalculatedTextSpacing()
		{
			EdgeProperty result;
			if (cacheTextSpacing != null)
			{
				result = cacheTextSpacing;
			}
			else
			{
				// Uses EdgeProperty.processEdge as the processor and outerIn false. The default
				// has all four edges at 0. The result is cached as is, because a null cache
				// already means the value has not been resolved.
				EdgeProperty edgeProperty = (EdgeProperty)getProperty(new TextSpacingElement(this), ElementTableProps.DEFAULT_TEXT_SPACING, (PropertyChaining.ProcessProperty)EdgeProperty.processEdge, false);
				cacheTextSpacing = edgeProperty;
				result = edgeProperty;
			}
			return result;
		}
		
		/// <summary>
		/// Same caching pattern as auto-fit, with true passed as the default.
		/// </summary>
		public virtual bool isCalculatedOverlap()
		{
			if (cacheOverlap != null)
			{
				return cacheOverlap.getValue().booleanValue();
			}
			Boolean boolean = (Boolean)getObjectProperty(new OverlapElement(this), Boolean.valueOf(true));
			cacheOverlap = new CacheBoolean(boolean);
			return boolean.booleanValue();
		}
		
		/// <summary>
		/// Only for owners that are neither an Element nor ElementProps; those go through the
		/// Element constructors, and any other owner fails the assertion.
		/// </summary>
		public ElementTableProps(IPropParent propParent) : base(propParent)
		{
			bool assert = !(propParent is Element) && !(propParent is ElementProps);
			AssertException._assert(assert);
			this.propParent = propParent;
			ctor();
		}
		
		/// <summary>
		/// Same check as the IPropParent constructor, then copies src as the Element copy
		/// constructor does.
		/// </summary>
		public ElementTableProps(IPropParent propParent, ElementTableProps src) : base(propParent, src)
		{
			bool assert = !(propParent is Element) && !(propParent is ElementProps);
			AssertException._assert(assert);
			this.propParent = propParent;
			ctor();
			assign(src);
		}
		
		/// <summary>
		/// Clears only the auto-fit cache, so other cached values stay.
		/// </summary>
		public virtual void setAutoFit(bool v)
		{
			int i = v ? 1 : 0;
			autoFit = Boolean.valueOf(i != 0);
			cacheAutoFit = null;
		}
		
		/// <summary>
		/// Stores the caller's list as given, not a copy, so the caller's later changes show here.
		/// It must be an ArrayList or the cast fails, and no cache is cleared.
		/// </summary>
		public virtual void setGridCols(List cols)
		{
			gridCols = (ArrayList)cols;
		}
		
		/// <summary>
		/// Returns the live columnBreaks list, so changes made through it alter this object.
		/// </summary>
		public virtual List getCellBreaks()
		{
			return columnBreaks;
		}
		
		/// <summary>
		/// Unlike setGridCols, this stores a copy of cols.
		/// </summary>
		public virtual void setCellBreaks(ArrayList cols)
		{
			TRAP.trap();
			columnBreaks = new ArrayList(cols);
		}
		
		public virtual void addToTblStylesList(StringProperty tbs)
		{
			styles.add(tbs);
		}
		
		/// <summary>
		/// An index at or past the end gives null instead of throwing.
		/// </summary>
		public virtual StringProperty getFromTblStylesList(int i)
		{
			StringProperty result;
			if (i < styles.size())
			{
				result = (StringProperty)styles.get(i);
			}
			else
			{
				result = null;
			}
			return result;
		}
		
		public virtual void addToTblStylesPropsList(TableStyleProps tbs)
		{
			tblstylePropsList.add(tbs);
		}
		
		public virtual TableStyleProps getFromTblStylesPropsList(int i)
		{
			TableStyleProps result;
			if (i < tblstylePropsList.size())
			{
				result = (TableStyleProps)tblstylePropsList.get(i);
			}
			else
			{
				result = null;
			}
			return result;
		}
		
		/// <summary>
		/// Unlike the getter, i must already be a valid index, because ArrayList.set cannot extend
		/// the list.
		/// </summary>
		public virtual void setFromTblStylesPropsList(int i, TableStyleProps styleProps)
		{
			tblstylePropsList.set(i, styleProps);
		}
		
		/// <summary>
		/// Each edge given here overrides the existing one through dupWithOverrides; as with
		/// setTextSpacing(EdgeProperty), the cached value is cleared here.
		/// </summary>
		public virtual void setTextSpacing(Integer left, Integer top, Integer right, Integer bottom)
		{
			// With no explicit spacing yet, the four values are used as they are.
			if (textSpacing == null)
			{
				textSpacing = new EdgeProperty(left, top, right, bottom);
			}
			else
			{
				textSpacing = textSpacing.dupWithOverrides(left, top, right, bottom);
			}
			cacheTextSpacing = null;
		}
		
		/// <summary>
		/// Looks for a Document ancestor of the parent first and uses its header. If there is none,
		/// it asks an ElementSection ancestor. Only when neither is found, or there is no parent,
		/// is propParent asked.
		/// </summary>
		public override DocHeader getDocHeader()
		{
			if (parent != null)
			{
				Document document = (Document)parent.getParentOfType(0);
				if (document != null)
				{
					return document.getHeader();
				}
				ElementSection elementSection = (ElementSection)parent.getParentOfType(20);
				if (elementSection != null)
				{
					return elementSection.findDocHeader();
				}
			}
			return (propParent == null) ? null : propParent.getDocHeader();
		}
		
		/// <summary>
		/// No default is substituted here: gives null when no style is set.
		/// </summary>
		public override string getStyleOrDefault()
		{
			return style;
		}
		
		public virtual string getStyle()
		{
			return style;
		}
		
		/// <summary>
		/// Table-level props have no paragraph, row or cell, so these three return null.
		/// </summary>
		public override ElementPara getPara()
		{
			return null;
		}
		
		public override ElementRow getRow()
		{
			return null;
		}
		
		public override ElementCell getCell()
		{
			return null;
		}
		
		/// <summary>
		/// textSpacing and gridCols are left out of the text.
		/// </summary>
		public override string toString()
		{
			return new StringBuilder().append("ElementTableProps{leftMargin=").append(leftMargin).append(", autoFit=").append(autoFit).append(", cellSpacing=").append(cellSpacing).append(", style='").append(style).append('\'').append(", ltr=").append(ltr).append(", overlap=").append(overlap).append(", columnBreaks=").append(columnBreaks).append('}').toString();
		}
		
		public virtual Integer getLeftMargin()
		{
			return leftMargin;
		}
		
		/// <summary>
		/// Each setter of a cached property clears only its own cache.
		/// </summary>
		public virtual void setLeftMargin(Integer leftMargin)
		{
			this.leftMargin = leftMargin;
			cacheLeftMargin = null;
		}
		
		public virtual Boolean getAutoFit()
		{
			return autoFit;
		}
		
		public virtual void setAutoFit(Boolean autoFit)
		{
			this.autoFit = autoFit;
			cacheAutoFit = null;
		}
		
		public virtual Integer getCellSpacing()
		{
			return cellSpacing;
		}
		
		public virtual void setCellSpacing(Integer cellSpacing)
		{
			this.cellSpacing = cellSpacing;
			cacheCellSpacing = null;
		}
		
		public virtual EdgeProperty getTextSpacing()
		{
			return textSpacing;
		}
		
		public virtual void setTextSpacing(EdgeProperty textSpacing)
		{
			this.textSpacing = textSpacing;
			cacheTextSpacing = null;
		}
		
		public virtual Boolean getOverlap()
		{
			return overlap;
		}
		
		public virtual void setOverlap(Boolean overlap)
		{
			this.overlap = overlap;
			cacheOverlap = null;
		}
		
		/// <summary>
		/// Builds the all-zero default that getCalculatedTextSpacing passes to the chain.
		/// </summary>
		static ElementTableProps()
		{
			ElementTableProps.DEFAULT_TEXT_SPACING = new EdgeProperty(Integer.valueOf(0), Integer.valueOf(0), Integer.valueOf(0), Integer.valueOf(0));
		}

		private static EdgeProperty DEFAULT_TEXT_SPACING;

		/// <summary>
		/// Nullable explicit values: null means the property is not set on this object and is
		/// resolved from the chain.
		/// </summary>
		private Integer leftMargin;

		private Boolean autoFit;

		private Integer cellSpacing;

		private EdgeProperty textSpacing;

		private string style;

		/// <summary>
		/// StringProperty entries, read by index through getFromTblStylesList.
		/// </summary>
		private ArrayList styles;

		public TableStyleProps tblStyleProps;

		/// <summary>
		/// TableStyleProps entries; replace them by index only at existing positions.
		/// </summary>
		private ArrayList tblstylePropsList;

		public Boolean ltr;

		private Boolean overlap;

		/// <summary>
		/// Integer widths in twips, one per grid column, in order.
		/// </summary>
		private ArrayList gridCols;

		/// <summary>
		/// Per-column entries trimmed alongside gridCols by take and deleteColumn.
		/// </summary>
		private ArrayList columnBreaks;

		private int[] headerRowIndices;

		/// <summary>
		/// Cache fields: null means the value has not been resolved yet.
		/// </summary>
		private CacheInteger cacheLeftMargin;

		private CacheBoolean cacheAutoFit;

		private CacheInteger cacheCellSpacing;

		private EdgeProperty cacheTextSpacing;

		private CacheBoolean cacheOverlap;
		
		/// <summary>
		/// Gives the raw autoFit of a props object on the chain, or null for any other kind of
		/// IPropParent.
		/// </summary>
		internal class AutoFitElement : PropertyElement
		{
			internal ElementTableProps outer;

			internal AutoFitElement(ElementTableProps outer)
			{
				this.outer = outer;
			}
			
			public override object getElement(IPropParent propParent)
			{
				object result;
				if (propParent is ElementTableProps)
				{
					result = ((ElementTableProps)propParent).autoFit;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		
		/// <summary>
		/// Gives the raw cellSpacing of an ElementTableProps, or null otherwise.
		/// </summary>
		internal class CellSpacingElement : PropertyElement
		{
			internal ElementTableProps outer;

			internal CellSpacingElement(ElementTableProps outer)
			{
				this.outer = outer;
			}
			
			public override object getElement(IPropParent propParent)
			{
				object result;
				if (propParent is ElementTableProps)
				{
					result = ((ElementTableProps)propParent).cellSpacing;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		
		/// <summary>
		/// Gives the raw leftMargin of an ElementTableProps, or null otherwise.
		/// </summary>
		internal class LeftMarginElement : PropertyElement
		{
			internal ElementTableProps outer;

			internal LeftMarginElement(ElementTableProps outer)
			{
				this.outer = outer;
			}
			
			public override object getElement(IPropParent propParent)
			{
				object result;
				if (propParent is ElementTableProps)
				{
					result = ((ElementTableProps)propParent).leftMargin;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		
		/// <summary>
		/// Gives the raw overlap of an ElementTableProps, or null otherwise.
		/// </summary>
		internal class OverlapElement : PropertyElement
		{
			internal ElementTableProps outer;

			internal OverlapElement(ElementTableProps outer)
			{
				this.outer = outer;
			}
			
			public override object getElement(IPropParent propParent)
			{
				object result;
				if (propParent is ElementTableProps)
				{
					result = ((ElementTableProps)propParent).overlap;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		
		/// <summary>
		/// Gives the raw textSpacing of an ElementTableProps, or null otherwise.
		/// </summary>
		internal class TextSpacingElement : PropertyElement
		{
			internal ElementTableProps outer;

			internal TextSpacingElement(ElementTableProps outer)
			{
				this.outer = outer;
			}
			
			public override object getElement(IPropParent propParent)
			{
				object result;
				if (propParent is ElementTableProps)
				{
					result = ((ElementTableProps)propParent).textSpacing;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
	}
}
