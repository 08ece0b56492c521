/*
 * Holds the formatting properties of one table row and works out their effective values. Each
 * nullable field is an explicit setting, where null means "not set here". The getCalculated
 * methods resolve a value through PropertyChaining.getProperty, using one of the nested
 * PropertyElement readers and a default, then keep the result in a cache field. The matching
 * setter, assign, setDiffAsExplicit and clearCache reset that cache to null. An instance is tied
 * either to an ElementRow through parent or to a non-element IPropParent through propParent, and
 * this choice decides how getDocHeader and getTable find their answers. Calling
 * setAllCalculatedValues and then saveCacheValues turns resolved values into explicit ones
 * wherever no explicit value was set.
 */
using System;
using System.Runtime.Serialization;
namespace net.obteren.document.element.table
{
	[Serializable]
	public class ElementRowProps : net.obteren.document.element.table.ElementProps, net.obteren.document.IPropParent
	{
		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// The owning row. It stays null for instances built from an IPropParent, so getRow returns
		/// null and getTable finds nothing for them.
		/// </summary>
		internal net.obteren.document.element.table.ElementRow parent;

		/// <summary>
		/// Default passed to the property lookup in getCalculatedAlignment. It is created once in
		/// the static constructor and shared by every instance.
		/// </summary>
		private static readonly net.obteren.document.HorzAlignProperty DEFAULT_HORZ_ALIG;
		/// <summary>
		/// Explicit row settings. For each one, null means it is not set on this object, and the
		/// calculated getters then fall back to property chaining or a default.
		/// </summary>
		private java.lang.Boolean keepTogether;
		private java.lang.Boolean keepWithNext;
		private java.lang.Integer height;
		private java.lang.Boolean header;
		private net.obteren.document.HorzAlignProperty align;
		private java.lang.Integer rowStyle;
		private net.obteren.document.element.table.ElementTableProps @override;
		/// <summary>
		/// Plain ints with no "unset" state; they start at 0 and are never resolved through
		/// chaining.
		/// </summary>
		private int cellsBefore;
		private int twipsBefore;
		private int cellsAfter;
		private int twipsAfter;
		private java.lang.Integer cellSpacing;
		private net.obteren.document.ConditionalStyleProps conditionalStyleProps;
		/// <summary>
		/// Cached results of the getCalculated methods. Null means not yet computed or invalidated;
		/// the next getter call recomputes and stores the value.
		/// </summary>
		private net.obteren.document.element.CacheBoolean cacheKeepTogether;
		private net.obteren.document.element.CacheBoolean cacheKeepWithNext;
		private net.obteren.document.element.CacheBoolean cacheHeader;
		private net.obteren.document.HorzAlignProperty cacheAlign;
		private net.obteren.document.element.CacheInteger cacheCellSpacing;

		/// <summary>
		/// Binds the properties to a row; the ctor step gives the base width its starting value.
		/// </summary>
		public ElementRowProps(net.obteren.document.element.table.ElementRow parent)
		{
			this.parent = parent;
			ctor();
		}

		/// <summary>
		/// Copy constructor for a row: ctor runs first, then assign overwrites this object's fields
		/// with those of src and clears the caches.
		/// </summary>
		public ElementRowProps(net.obteren.document.element.table.ElementRow parent, net.obteren.document.element.table.ElementRowProps src) : base(src)
		{
			this.parent = parent;
			ctor();
			assign(src);
		}

		public ElementRowProps(net.obteren.document.IPropParent propParent) : base()
		{
			// Element and element-properties parents must use the row constructors, so this form
			// accepts only other IPropParent kinds and asserts otherwise.
			net.obteren.util.AssertException._assert(!(propParent is net.obteren.document.element.Element || propParent is net.obteren.document.element.table.ElementProps));
			this.propParent = propParent;
			ctor();
		}

		/// <summary>
		/// Same check as above, then the fields of src are copied in through assign.
		/// </summary>
		public ElementRowProps(net.obteren.document.IPropParent propParent, net.obteren.document.element.table.ElementRowProps src) : base(src)
		{
			net.obteren.util.AssertException._assert(!(propParent is net.obteren.document.element.Element || propParent is net.obteren.document.element.table.ElementProps));
			this.propParent = propParent;
			ctor();
			assign(src);
		}

		/// <summary>
		/// On a cache miss, resolves header through property chaining with FALSE as the default and
		/// caches it, so a lookup that finds nothing yields false.
		/// </summary>
		public virtual bool isCalculatedHeader()
		{
			if (cacheHeader != null)
				return cacheHeader.getValue().booleanValue();

			java.lang.Boolean header = (java.lang.Boolean)getObjectProperty(new HeaderElement(this), java.lang.Boolean.FALSE);
			cacheHeader = new net.obteren.document.element.CacheBoolean(header);
			return header.booleanValue();
		}

		/// <summary>
		/// Builds a new ElementTableProps from parent and the given props, then clears its style so
		/// the override carries only its own properties.
		/// </summary>
		public virtual void createOverride(net.obteren.document.element.table.ElementTableProps props)
		{
			@override = new net.obteren.document.element.table.ElementTableProps(parent, props);
			@override.setStyle(null);
		}

		/// <summary>
		/// Looks for a header in order: the Document above the row, then the section's
		/// findDocHeader, then propParent. It returns null only when all of these fail.
		/// </summary>
		public override net.obteren.document.DocHeader getDocHeader()
		{
			if (parent != null)
			{
				Document document = (Document)parent.getParentOfType(0);
				if (document != null)
					return document.getHeader();

				ElementSection elementSection = (ElementSection)parent.getParentOfType(20);
				if (elementSection != null)
					return elementSection.findDocHeader();
			}
			if (propParent == null)
				return null;

			return propParent.getDocHeader();
		}

		/// <summary>
		/// Row properties carry no named style and belong to no paragraph, sub-list or cell, so
		/// these overrides return null or false.
		/// </summary>
		public override string getStyleOrDefault()
		{
			return null;
		}

		public override bool isSubList()
		{
			return false;
		}

		public override ParaSubList getSubList()
		{
			return null;
		}

		public override ElementPara getPara()
		{
			return null;
		}

		/// <summary>
		/// Returns the row's enclosing ancestor cast to ElementTable, or null when the properties
		/// have no row.
		/// </summary>
		public override net.obteren.document.element.table.ElementTable getTable()
		{
			if (parent != null)
				return (net.obteren.document.element.table.ElementTable)parent.getParentOfType(15);

			return null;
		}

		public override net.obteren.document.element.table.ElementCell getCell()
		{
			return null;
		}

		public virtual java.lang.Boolean getKeepTogether()
		{
			return keepTogether;
		}

		/// <summary>
		/// Each setter of a resolved property drops its own cache so the next calculated read sees
		/// the new explicit value.
		/// </summary>
		public virtual void setKeepTogether(java.lang.Boolean keepTogether)
		{
			this.keepTogether = keepTogether;
			cacheKeepTogether = null;
		}

		public virtual java.lang.Boolean getKeepWithNext()
		{
			return keepWithNext;
		}

		public virtual void setKeepWithNext(java.lang.Boolean keepWithNext)
		{
			this.keepWithNext = keepWithNext;
			cacheKeepWithNext = null;
		}

		public virtual java.lang.Boolean getHeader()
		{
			return header;
		}

		public virtual void setHeader(java.lang.Boolean header)
		{
			this.header = header;
			cacheHeader = null;
		}

		public virtual net.obteren.document.HorzAlignProperty getAlign()
		{
			return align;
		}

		public virtual void setAlign(net.obteren.document.HorzAlignProperty align)
		{
			this.align = align;
			cacheAlign = null;
		}

		public virtual java.lang.Integer getCellSpacing()
		{
			return cellSpacing;
		}

		public virtual void setCellSpacing(java.lang.Integer cellSpacing)
		{
			this.cellSpacing = cellSpacing;
			cacheCellSpacing = null;
		}

		/// <summary>
		/// No cache stands behind this property, so the setter has nothing to invalidate.
		/// </summary>
		public virtual net.obteren.document.ConditionalStyleProps getConditionalStyleProps()
		{
			return conditionalStyleProps;
		}

		public virtual void setConditionalStyleProps(net.obteren.document.ConditionalStyleProps conditionalStyleProps)
		{
			this.conditionalStyleProps = conditionalStyleProps;
		}

		/// <summary>
		/// Static readers of the raw explicit fields, used by the nested PropertyElement classes
		/// when chaining visits another ElementRowProps.
		/// </summary>
		internal static java.lang.Boolean accessKeepTogether(net.obteren.document.element.table.ElementRowProps
			 _this)
		{
			return _this.keepTogether;
		}

		internal static java.lang.Boolean accessKeepWithNext(net.obteren.document.element.table.ElementRowProps
			 _this)
		{
			return _this.keepWithNext;
		}

		internal static java.lang.Boolean accessHeader(net.obteren.document.element.table.ElementRowProps
			 _this)
		{
			return _this.header;
		}

		internal static net.obteren.document.HorzAlignProperty accessAlign(net.obteren.document.element.table.ElementRowProps
			 _this)
		{
			return _this.align;
		}

		internal static java.lang.Integer accessCellSpacing(net.obteren.document.element.table.ElementRowProps
			 _this)
		{
			return _this.cellSpacing;
		}

		static ElementRowProps()
		{
			DEFAULT_HORZ_ALIG = new net.obteren.document.HorzAlignProperty('*');
		}

		/// <summary>
		/// Serialization constructor. It adds nothing beyond the base and does not run ctor().
		/// </summary>
		protected ElementRowProps(SerializationInfo @in, StreamingContext ctx) : base(@in, ctx)
		{
		}

		/// <summary>
		/// Null for instances created from an IPropParent rather than a row.
		/// </summary>
		public override net.obteren.document.element.table.ElementRow getRow()
		{
			return parent;
		}

		public virtual int getCellsBefore()
		{
			return cellsBefore;
		}

		/// <summary>
		/// True always stores TRUE. False stores FALSE only if header was already set, so an unset
		/// header stays null and keeps resolving through chaining.
		/// </summary>
		public virtual void setHeader(bool header)
		{
			if (header)
				this.header = java.lang.Boolean.valueOf(true);
			else if (this.header != null)
				this.header = java.lang.Boolean.valueOf(false);

			cacheHeader = null;
		}

		public virtual java.lang.Integer getHeight()
		{
			return height;
		}

		public virtual java.lang.Integer getRowStyle()
		{
			return rowStyle;
		}

		/// <summary>
		/// No calculated form or cache exists for rowStyle, so the setter clears nothing.
		/// </summary>
		public virtual void setRowStyle(java.lang.Integer rowStyle)
		{
			this.rowStyle = rowStyle;
		}

		public virtual net.obteren.document.element.table.ElementTableProps getOverride()
		{
			return @override;
		}

		/// <summary>
		/// Shared by all four regular constructors: it sets the inherited width through setWidth.
		/// </summary>
		private void ctor()
		{
			setWidth(java.lang.Character.valueOf('u'), null);
		}

		/// <summary>
		/// Copies every field of this class from src and then clears all caches, because cached
		/// values derived for the old settings would otherwise survive. The override reference is
		/// shared with src, not rebuilt.
		/// </summary>
		public virtual void assign(net.obteren.document.element.table.ElementRowProps src)
		{
			base.assign(src);
			keepTogether = src.keepTogether;
			keepWithNext = src.keepWithNext;
			align = src.align;
			height = src.height;
			header = src.header;
			rowStyle = src.rowStyle;
			@override = src.@override;
			cellsBefore = src.cellsBefore;
			twipsBefore = src.twipsBefore;
			cellsAfter = src.cellsAfter;
			twipsAfter = src.twipsAfter;
			cellSpacing = src.cellSpacing;
			conditionalStyleProps = src.conditionalStyleProps;
			clearCache();
		}

		public virtual int getTwipsBefore()
		{
			return twipsBefore;
		}

		/// <summary>
		/// Asserts the value is non-negative. setTwipsAfter has no such check.
		/// </summary>
		public virtual void setTwipsBefore(int twipsBefore)
		{
			net.obteren.util.AssertException._assert(twipsBefore >= 0);
			this.twipsBefore = twipsBefore;
		}

		public virtual void setTwipsAfter(int twipsAfter)
		{
			this.twipsAfter = twipsAfter;
		}

		public virtual int getTwipsAfter()
		{
			return twipsAfter;
		}

		public virtual void setCellsAfter(int cellsAfter)
		{
			this.cellsAfter = cellsAfter;
		}

		public virtual int getCellsAfter()
		{
			return cellsAfter;
		}

		/// <summary>
		/// An unset height counts as 0; for example, height 300 gives 300.
		/// </summary>
		public virtual int getCalculatedHeight()
		{
			return height != null ? height.intValue() : 0;
		}

		/// <summary>
		/// After type and base checks, compares the four int fields and then the seven nullable
		/// fields, where two nulls count as equal. The override, conditionalStyleProps and the
		/// caches do not take part.
		/// </summary>
		public override bool equals(object o)
		{
			if (this == o)
				return true;

			if (o == null || GetType() != o.GetType())
				return false;

			if (!base.equals(o))
				return false;

			net.obteren.document.element.table.ElementRowProps that = (net.obteren.document.element.table.ElementRowProps)o;
			if (cellsBefore != that.cellsBefore)
				return false;

			if (twipsBefore != that.twipsBefore)
				return false;

			if (cellsAfter != that.cellsAfter)
				return false;

			if (twipsAfter != that.twipsAfter)
				return false;

			if (keepTogether != null ? !(keepTogether.equals(that.keepTogether)) : that.keepTogether != null)
				return false;

			if (keepWithNext != null ? !(keepWithNext.equals(that.keepWithNext)) : that.keepWithNext != null)
				return false;

			if (height != null ? !(height.equals(that.height)) : that.height != null)
				return false;

			if (header != null ? !(header.equals(that.header)) : that.header != null)
				return false;

			if (align != null ? !(align.equals(that.align)) : that.align != null)
				return false;

			if (rowStyle != null ? !(rowStyle.equals(that.rowStyle)) : that.rowStyle != null)
				return false;

			if (cellSpacing != null ? !(cellSpacing.equals(that.cellSpacing)) : that.cellSpacing != null)
				return false;

			return true;
		}

		/// <summary>
		/// Folds in the same fields that equals compares, as result = 31 * result + part, with null
		/// counting as 0, so equal objects get equal hashes.
		/// </summary>
		public override int hashCode()
		{
			int result = base.hashCode();
			result = 31 * result + (keepTogether == null ? 0 : keepTogether.hashCode());
			result = 31 * result + (keepWithNext == null ? 0 : keepWithNext.hashCode());
			result = 31 * result + (height == null ? 0 : height.hashCode());
			result = 31 * result + (header == null ? 0 : header.hashCode());
			result = 31 * result + (align == null ? 0 : align.hashCode());
			result = 31 * result + (rowStyle == null ? 0 : rowStyle.hashCode());
			result = 31 * result + cellsBefore;
			result = 31 * result + twipsBefore;
			result = 31 * result + cellsAfter;
			result = 31 * result + twipsAfter;
			result = 31 * result + (cellSpacing == null ? 0 : cellSpacing.hashCode());
			return result;
		}

		/// <summary>
		/// For each of align, cellSpacing, keepTogether and keepWithNext that is not set explicitly
		/// here, copies the desired object's calculated value whenever it differs from this
		/// object's calculated value. Example: cellSpacing is null and resolves to 0 here but to 40
		/// in desiredProperties, so cellSpacing becomes 40. Explicitly set fields are never
		/// touched.
		/// </summary>
		public virtual void setDiffAsExplicit(net.obteren.document.element.table.ElementRowProps
			 desiredProperties)
		{
			if (align == null && !(getCalculatedAlignment().equals(desiredProperties.getCalculatedAlignment
				())))
			{
				this.align = desiredProperties.getCalculatedAlignment();
			}
			if (cellSpacing == null && getCalculatedCellSpacing() != desiredProperties.getCalculatedCellSpacing
				())
			{
				this.cellSpacing = java.lang.Integer.valueOf(desiredProperties.getCalculatedCellSpacing
					());
			}
			if (keepTogether == null && getCalculatedKeepTogether() != desiredProperties.getCalculatedKeepTogether
				())
			{
				this.keepTogether = java.lang.Boolean.valueOf(desiredProperties.getCalculatedKeepTogether
					());
			}
			if (keepWithNext == null && getCalculatedKeepWithNext() != desiredProperties.getCalculatedKeepWithNext
				())
			{
				this.keepWithNext = java.lang.Boolean.valueOf(desiredProperties.getCalculatedKeepWithNext
					());
			}
			// The caches were filled by the comparisons above and may now disagree with the new
			// explicit values.
			clearCache();
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append("ElementRowProps{keepTogether=").append
				(keepTogether).append(", keepWithNext=").append(keepWithNext).append(", height=")
				.append(this.height).append(", header=").append(header).append(", align=").append
				(align).append(", cellsBefore=").append(cellsBefore).append(", twipsBefore=").append
				(twipsBefore).append(", cellsAfter=").append(cellsAfter).append(", twipsAfter=").
				append(twipsAfter).append(", cellSpacing=").append(cellSpacing).append('}').toString
				();
		}

		/// <summary>
		/// Same pattern as isCalculatedHeader: cache hit first, otherwise resolve with FALSE as the
		/// default and cache the result.
		/// </summary>
		public virtual bool getCalculatedKeepWithNext()
		{
			if (cacheKeepWithNext != null)
				return cacheKeepWithNext.getValue().booleanValue();

			java.lang.Boolean keepWithNext = (java.lang.Boolean)getObjectProperty(new KeepWithNextElement(this), java.lang.Boolean.FALSE);
			cacheKeepWithNext = new net.obteren.document.element.CacheBoolean(keepWithNext);
			return keepWithNext.booleanValue();
		}

		public virtual bool getCalculatedKeepTogether()
		{
			if (cacheKeepTogether != null)
				return cacheKeepTogether.getValue().booleanValue();

			java.lang.Boolean keepTogether = (java.lang.Boolean)getObjectProperty(new KeepTogetherElement(this), java.lang.Boolean.FALSE);
			cacheKeepTogether = new net.obteren.document.element.CacheBoolean(keepTogether);
			return keepTogether.booleanValue();
		}

		public virtual void setCellsBefore(int cellsBefore)
		{
			this.cellsBefore = cellsBefore;
		}

		/// <summary>
		/// True if any nullable setting is explicit, or an override exists that reports isSet. The
		/// int fields and conditionalStyleProps are not considered.
		/// </summary>
		public override bool isSet()
		{
			return !(keepTogether == null && keepWithNext == null && height == null
				 && header == null && align == null && rowStyle == null &&
				 cellSpacing == null && (@override == null || !@override.isSet()));
		}

		/// <summary>
		/// Fills four caches by calling their getters; header is left out, so its cache is filled
		/// only if isCalculatedHeader was called.
		/// </summary>
		public virtual void setAllCalculatedValues()
		{
			getCalculatedKeepTogether();
			getCalculatedKeepWithNext();
			getCalculatedAlignment();
			getCalculatedCellSpacing();
		}

		/// <summary>
		/// Promotes cached values into unset explicit fields. A field whose cache is empty stays
		/// null, and fields that are already explicit are kept.
		/// </summary>
		public virtual void saveCacheValues()
		{
			if (keepTogether == null)
			{
				keepTogether = cacheKeepTogether == null ? (java.lang.Boolean
					) null : cacheKeepTogether.getValue();
			}
			if (keepWithNext == null)
			{
				keepWithNext = cacheKeepWithNext == null ? (java.lang.Boolean
					) null : cacheKeepWithNext.getValue();
			}
			if (header == null)
			{
				header = cacheHeader == null ? null : cacheHeader
					.getValue();
			}
			if (align == null)
			{
				align = cacheAlign;
			}
			if (cellSpacing == null)
			{
				cellSpacing = cacheCellSpacing == null ? (java.lang.Integer
					) null : cacheCellSpacing.getValue();
			}
		}

		/// <summary>
		/// height has no cache; getCalculatedHeight reads the field directly.
		/// </summary>
		public virtual void setHeight(java.lang.Integer height)
		{
			this.height = height;
		}

		/// <summary>
		/// Clears the base caches too, then every cache of this class.
		/// </summary>
		public override void clearCache()
		{
			base.clearCache();
			cacheKeepTogether = null;
			cacheKeepWithNext = null;
			cacheHeader = null;
			cacheAlign = null;
			cacheCellSpacing = null;
		}

		/// <summary>
		/// Shared lookup for all calculated getters: it passes the process-object instance from
		/// PropertyChaining and outerIn true.
		/// </summary>
		private object getObjectProperty(net.obteren.document.PropertyElement propElement, object defaultValue)
		{
			PropertyChaining.ProcessProperty processProp = (PropertyChaining.ProcessProperty)PropertyChaining.processObjectInstance;
			return getProperty(propElement, defaultValue, processProp, true);
		}

		public virtual object getProperty(net.obteren.document.PropertyElement propElement, object defaultValue, PropertyChaining.ProcessProperty processProp, bool outerIn)
		{
			// Routes every lookup through PropertyChaining under the row property kind, with this
			// object as the starting point.
			return PropertyChaining.getProperty(this, PropertyChaining.PROPERTY_ROW, propElement, defaultValue, processProp, outerIn);
		}

		/// <summary>
		/// Returns the cached alignment if present. Otherwise it resolves with DEFAULT_HORZ_ALIG as
		/// the fallback and caches the same object it returns.
		/// </summary>
		public virtual net.obteren.document.HorzAlignProperty getCalculatedAlignment()
		{
			if (cacheAlign != null)
				return cacheAlign;

			net.obteren.document.HorzAlignProperty retval = (net.obteren.document.HorzAlignProperty
				)getObjectProperty(new AlignElement(this), DEFAULT_HORZ_ALIG);
			cacheAlign = retval;
			return retval;
		}

		/// <summary>
		/// Resolves on a cache miss with 0 as the default, caches the boxed result, and returns its
		/// int value.
		/// </summary>
		public virtual int getCalculatedCellSpacing()
		{
			if (cacheCellSpacing != null)
				return cacheCellSpacing.getValue().intValue();

			java.lang.Integer cellSpacing = (java.lang.Integer)getObjectProperty(new CellSpacingElement(this), java.lang.Integer.valueOf(0));
			cacheCellSpacing = new net.obteren.document.element.CacheInteger(cellSpacing);
			return cellSpacing.intValue();
		}

		/// <summary>
		/// Reads the explicit header from whatever IPropParent chaining offers. Any parent that is
		/// not ElementRowProps gives null, which lets the lookup move on or use its default.
		/// </summary>
		internal class HeaderElement : net.obteren.document.PropertyElement
		{
			internal ElementRowProps outer;

			internal HeaderElement(ElementRowProps outer)
			{
				this.outer = outer;
			}

			public override object getElement(net.obteren.document.IPropParent parent)
			{
				if (parent is net.obteren.document.element.table.ElementRowProps)
					return net.obteren.document.element.table.ElementRowProps.accessHeader((ElementRowProps)
						parent);

				return null;
			}
		}

		/// <summary>
		/// Same reader shape as HeaderElement, for keepTogether.
		/// </summary>
		internal class KeepTogetherElement : net.obteren.document.PropertyElement
		{
			internal ElementRowProps outer;

			internal KeepTogetherElement(ElementRowProps outer)
			{
				this.outer = outer;
			}

			public override object getElement(net.obteren.document.IPropParent parent)
			{
				if (parent is net.obteren.document.element.table.ElementRowProps)
					return net.obteren.document.element.table.ElementRowProps.accessKeepTogether((ElementRowProps)
						parent);

				return null;
			}
		}

		/// <summary>
		/// Same reader shape, for keepWithNext.
		/// </summary>
		internal class KeepWithNextElement : net.obteren.document.PropertyElement
		{
			internal ElementRowProps outer;

			internal KeepWithNextElement(ElementRowProps outer)
			{
				this.outer = outer;
			}

			public override object getElement(net.obteren.document.IPropParent parent)
			{
				if (parent is net.obteren.document.element.table.ElementRowProps)
					return net.obteren.document.element.table.ElementRowProps.accessKeepWithNext((ElementRowProps)
						parent);

				return null;
			}
		}

		/// <summary>
		/// Same reader shape, for align; a null result leads to DEFAULT_HORZ_ALIG when nothing else
		/// supplies a value.
		/// </summary>
		internal class AlignElement : net.obteren.document.PropertyElement
		{
			internal ElementRowProps outer;

			internal AlignElement(ElementRowProps outer)
			{
				this.outer = outer;
			}

			public override object getElement(net.obteren.document.IPropParent parent)
			{
				if (parent is net.obteren.document.element.table.ElementRowProps)
					return net.obteren.document.element.table.ElementRowProps.accessAlign((ElementRowProps)
						parent);

				return null;
			}
		}

		/// <summary>
		/// Same reader shape, for cellSpacing; the default of 0 comes from
		/// getCalculatedCellSpacing.
		/// </summary>
		internal class CellSpacingElement : net.obteren.document.PropertyElement
		{
			internal ElementRowProps outer;

			internal CellSpacingElement(ElementRowProps outer)
			{
				this.outer = outer;
			}

			public override object getElement(net.obteren.document.IPropParent parent)
			{
				if (parent is net.obteren.document.element.table.ElementRowProps)
					return net.obteren.document.element.table.ElementRowProps.accessCellSpacing((ElementRowProps)
						parent);

				return null;
			}
		}
	}
}
