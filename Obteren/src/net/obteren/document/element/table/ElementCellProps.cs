/*
 * Holds the formatting values for a table cell: alignment, vertical alignment, padding, border,
 * background, text direction, wrap, number format, fit and per-index cell styles. Values not set
 * here are resolved by chaining through enclosing levels with PropertyChaining. The nine
 * inheritable properties each pair an explicit field with a cache field. A getCalculated method
 * returns its cache when present; otherwise it builds a small PropertyElement that reads the same
 * field from each ElementCellProps the chain visits, resolves it against a default, and stores the
 * result. The setters for those nine drop only their own cache, while assign, setDiffAsExplicit
 * and clearCache drop all of them. setAllCalculatedValues fills every cache so that
 * saveCacheValues can turn resolved values into explicit ones.
 */
namespace net.obteren.document.element.table {
    [System.Serializable]
    [IKVM.Attributes.ImplementsAttribute(new string[] {"net.obteren.document.IBorderProps"})]
    public class ElementCellProps : ElementProps, IBorderProps {
        /// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
        public static void __clinit()
        {
        }

        // Explicit values set on this object; null means unset here, so the matching getCalculated
        // method falls back to enclosing levels and then to a default.
        private HorzAlignProperty alignment;
        private VertAlignProperty vertAlignment;
        private net.obteren.document.element.drawing.EdgeProperty padding;
        private BorderProperty border;
        private Background background;
        private TextDirection textDirection;
        // Boxed so that null (unset) stays distinct from false; the same holds for numFormat and
        // fitText.
        private java.lang.Boolean wrapText;
        private java.lang.Integer numFormat;
        // Not chained and not cached; assign copies it by reference, and none of the calculated
        // getters read it.
        private ConditionalStyleProps conditionalStyleProps;
        // Style numbers by index, created lazily by setCellStyle; slots skipped over by
        // setCellStyle hold null.
        [IKVM.Attributes.SignatureAttribute("Ljava/util/List<Ljava/lang/Integer;>;")]
        private java.util.List listCellStyles;
        private java.lang.Boolean fitText;
        // Not chained and not cached; getFontSizeScale reads it directly and substitutes 1.0 when
        // it is null.
        private java.lang.Float fontSizeScale;
        // Resolved-value caches, one per inheritable property; null means not yet resolved. Object
        // results are cached directly, while boolean and integer results are held in CacheBoolean
        // and CacheInteger wrappers.
        private HorzAlignProperty cacheAlignment;
        private VertAlignProperty cacheVertAlignment;
        private net.obteren.document.element.drawing.EdgeProperty cachePadding;
        private BorderProperty cacheBorder;
        private Background cacheBackground;
        private TextDirection cacheTextDirection;
        private CacheBoolean cacheWrapText;
        private CacheInteger cacheNumFormat;
        private CacheBoolean cacheFitText;
        // Owning element, used for chaining and for ancestor lookups; it stays null for props
        // built with an IPropParent, and then getCell, getRow and getTable return null.
        protected internal Element parent;
        // Fallbacks handed to the resolver when no level in the chain sets the property.
        private static readonly HorzAlignProperty DEFAULT_HORZ_ALIG;
        private static readonly VertAlignProperty DEFAULT_VERT_ALIG_WORD;
        private static readonly VertAlignProperty DEFAULT_VERT_ALIG_EXCEL;
        private static readonly net.obteren.document.element.drawing.EdgeProperty DEFAULT_PADDING;
        // Shared by all instances and only read after the static constructor fills it, so cells in
        // the same position reuse one processor object.
        private static BorderProperty.ProcessBorder[] conditionalProcessBorders;
        private static BorderProperty.ProcessBorder processTableBorder;
        // Default for getCalculatedNumFormat, kept as one boxed instance.
        private static readonly java.lang.Integer INTEGER_0;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 164, 104, 147, 247, 72, 108})]
        public virtual int getCalculatedNumFormat() {
            // Cached results are kept in wrapper objects so that a resolved value can be told
            // apart from "not yet resolved" by a null check.
            if (cacheNumFormat != null)
                return cacheNumFormat.getValue().intValue();
            {
                // Falls back to 0 when no enclosing level sets a number format.
                java.lang.Integer numFormat = (java.lang.Integer)getObjectProperty(new net.obteren.document.element.table.ElementCellProps.NumFormatPropertyElement(this), INTEGER_0);
                // This value is returned on later calls until setNumFormat, assign,
                // setDiffAsExplicit or clearCache drops it; the intValue unboxing expects the
                // resolver to hand back a non-null Integer.
                this.cacheNumFormat = new CacheInteger(numFormat);
                return numFormat.intValue();
            }
        }

        // Because the IPropParent constructors leave parent null, this returns null for such
        // props, and getCalculatedBorder relies on that to take its table path.
        [IKVM.Attributes.LineNumberTable(804)]
        public override ElementCell getCell() {
            // The parent is cast directly, so props whose parent is not a cell will fail here.
            return (ElementCell)parent;
        }

        // Walks the ancestors of the parent element with getParentOfType and casts what it finds;
        // getRow follows the same pattern.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {162, 158, 104, 115})]
        public override ElementTable getTable() {
            // Returns null for props with no element parent, for example those built from an
            // IPropParent.
            return parent != null ? (ElementTable)parent.getParentOfType(15) : null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {160, 155, 104, 135})]
        public virtual net.obteren.document.element.drawing.EdgeProperty getCalculatedPadding() {
            if (cachePadding != null)
                return cachePadding;
            // Padding is resolved with the edge-merging processor and inner-to-outer order, unlike
            // the object properties, which pass true for outerIn.
            net.obteren.document.element.drawing.EdgeProperty padding = (net.obteren.document.element.drawing.EdgeProperty)getProperty(new net.obteren.document.element.table.ElementCellProps.PaddingPropertyElement(this), DEFAULT_PADDING, (PropertyChaining.ProcessProperty)net.obteren.document.element.drawing.EdgeProperty.processEdge, false);
            // The cached EdgeProperty is handed out by reference, so every later caller shares the
            // same object.
            this.cachePadding = padding;
            return padding;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {160, 72, 104, 135})]
        public virtual HorzAlignProperty getCalculatedAlignment() {
            if (cacheAlignment != null)
                return cacheAlignment;
            // Uses the plain object resolver; DEFAULT_HORZ_ALIG is returned when no level in the
            // chain has an alignment.
            HorzAlignProperty alignment = (HorzAlignProperty)getObjectProperty(new net.obteren.document.element.table.ElementCellProps.AlignmentPropertyElement(this), DEFAULT_HORZ_ALIG);
            this.cacheAlignment = alignment;
            return alignment;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {160, 113, 104, 167, 102, 103, 107, 134})]
        public virtual VertAlignProperty getCalculatedVerticalAlignment() {
            if (cacheVertAlignment != null)
                return cacheVertAlignment;
            // The default vertical alignment differs by output: spreadsheet templates align to the
            // bottom, other documents to the top. The doc header decides, so a props object not
            // yet attached to a document falls back to the top.
            VertAlignProperty def = DEFAULT_VERT_ALIG_WORD;
            DocHeader excelTemplate = this.getDocHeader();
            if (excelTemplate != null && excelTemplate.isExcelTemplate())
                def = DEFAULT_VERT_ALIG_EXCEL;
            // The default chosen above is cached together with the result, so a later change to
            // the template flag only takes effect after the cache is dropped.
            VertAlignProperty vertAlignment = (VertAlignProperty)getObjectProperty(new net.obteren.document.element.table.ElementCellProps.VertAlignmentPropertyElement(this), def);
            this.cacheVertAlignment = vertAlignment;
            return vertAlignment;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {162, 3, 104, 147, 247, 72, 108})]
        public virtual bool getCalculatedFitText() {
            if (cacheFitText != null)
                return cacheFitText.getValue().booleanValue();
            {
                // Resolves to false when no level sets fitText.
                java.lang.Boolean fitText = (java.lang.Boolean)getObjectProperty(new net.obteren.document.element.table.ElementCellProps.FitTextPropertyElement(this), java.lang.Boolean.FALSE);
                this.cacheFitText = new CacheBoolean(fitText);
                return fitText.booleanValue();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {160, 253, 104, 167, 103, 107, 255, 9, 74, 103, 103, 102, 102, 108, 102, 239, 61, 232, 69, 255, 0, 75})]
        public virtual BorderProperty getCalculatedBorder() {
            if (cacheBorder != null)
                return cacheBorder;
            ElementCell thisCell = this.getCell();
            // A props object with no owning cell, or one that is table-level props, resolves
            // borders with every edge treated as outer, since there is no position within a table
            // to condition on.
            if (thisCell == null || this is ElementTableProps) {
                // Table path: the border is resolved with processTableBorder and cached exactly as
                // on the cell path.
                BorderProperty border = (BorderProperty)getProperty(new net.obteren.document.element.table.ElementCellProps.TableBorderPropertyElement(this), BorderProperty.DEFAULT_NONE, net.obteren.document.element.table.ElementCellProps.processTableBorder, false);
                this.cacheBorder = border;
                return border;
            }
            // Below this point the cell is assumed to belong to a row and the row to a table;
            // getRow and getTable are not null-checked.
            ElementRow thisRow = thisCell.getRow();
            // Example: in a table of three rows, the row at index 2 is the last row because 2 == 3
            // - 1. A middle cell in that row gives 0 + 0 + 0 + 8 = 8.
            ElementTable thisTable = thisRow.getTable();
            // The index packs four edge flags into 0..15: first cell adds 1, first row 2, last
            // cell 4, last row 8. A lone cell in a one-row table gets 1+2+4+8 = 15; an interior
            // cell gets 0. The lookup table is filled for every combination in the static
            // constructor.
            BorderProperty.ProcessBorder pb = net.obteren.document.element.table.ElementCellProps.conditionalProcessBorders[borderPositionToIndex(thisCell.isFirstCell(), thisRow.getRowIndex() == 0, thisCell.isLastCell(), thisRow.getRowIndex() == thisTable.getNumRows() - 1)];
            // The result is cached before return, so a later change in the cell's position (rows
            // added or removed) is not seen until clearCache or a border setter runs.
            cacheBorder = (BorderProperty)getProperty(new net.obteren.document.element.table.ElementCellProps.CellBorderPropertyElement(this), BorderProperty.DEFAULT_NONE, pb, false);
            // Subsequent calls return this cached object without looking at the cell's position
            // again.
            return cacheBorder;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {160, 213, 104, 135})]
        public virtual Background getCalculatedBackground() {
            if (cacheBackground != null)
                return cacheBackground;
            // Background.DEFAULT_NONE is the fallback when no level in the chain sets a
            // background.
            Background background = (Background)getObjectProperty(new net.obteren.document.element.table.ElementCellProps.BackgroundPropertyElement(this), Background.DEFAULT_NONE);
            this.cacheBackground = background;
            return background;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 93, 104, 135})]
        public virtual TextDirection getCalculatedTextDirection() {
            if (cacheTextDirection != null)
                return cacheTextDirection;
            // TextDirection.defaultTextDirection is the fallback when nothing in the chain sets a
            // direction.
            TextDirection textDirection = (TextDirection)getObjectProperty(new net.obteren.document.element.table.ElementCellProps.TextDirectionPropertyElement(this), TextDirection.defaultTextDirection);
            this.cacheTextDirection = textDirection;
            return textDirection;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 205, 104, 98, 110, 98})]
        public virtual java.lang.Integer getCellStyle(int index) {
            // Out-of-range and missing lists both read as "no style set" rather than throwing.
            if (listCellStyles == null)
                return null;
            // A negative index is not checked here and reaches the list's own get.
            if (index >= listCellStyles.size())
                return null;
            // This can still return null for an index inside the list when that slot was only
            // filled as padding by setCellStyle.
            return (java.lang.Integer)listCellStyles.get(index);
        }

        // Returns the value set on this object only, not the resolved one; getCalculatedAlignment
        // gives the resolved value. The plain getters below behave the same way.
        public virtual HorzAlignProperty getAlignment() {
            return this.alignment;
        }

        public virtual VertAlignProperty getVertAlignment() {
            return this.vertAlignment;
        }

        // Null here means unset, in which case getCalculatedNumFormat resolves through the chain
        // and falls back to 0.
        public virtual java.lang.Integer getNumFormat() {
            return this.numFormat;
        }

        public virtual TextDirection getTextDirection() {
            return this.textDirection;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 127, 104, 147, 103, 117, 243, 72, 108})]
        public virtual bool getCalculatedWrapText() {
            if (cacheWrapText != null)
                return cacheWrapText.getValue().booleanValue();
            {
                DocHeader excelTemplate = this.getDocHeader();
                // Wrapping defaults to on unless the document is a spreadsheet template; with no
                // doc header it is on.
                java.lang.Boolean defWrapText = java.lang.Boolean.valueOf(excelTemplate == null || !excelTemplate.isExcelTemplate());
                // The default only applies when no level sets wrapText, and it is cached with the
                // result as in the vertical alignment getter.
                java.lang.Boolean wrapText = (java.lang.Boolean)getObjectProperty(new net.obteren.document.element.table.ElementCellProps.WrapTextPropertyElement(this), defWrapText);
                // Boxed into a CacheBoolean so that a resolved false is not mistaken for "not yet
                // resolved".
                this.cacheWrapText = new CacheBoolean(wrapText);
                return wrapText.booleanValue();
            }
        }

        // Null means unset here, which is distinct from an explicit false.
        public virtual java.lang.Boolean getWrapText() {
            return this.wrapText;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 242, 104, 139, 110, 111, 110, 143, 110})]
        public virtual void setCellStyle(int index, java.lang.Integer cellStyle) {
            // No cache is kept for cell styles, so this method clears nothing.
            if (listCellStyles == null)
                listCellStyles = new java.util.ArrayList();
            // Pads with nulls so the list can be set at any index. Example: setting index 3 on an
            // empty list adds nulls at 0..2 and then the value at 3.
            while (listCellStyles.size() < index)
                listCellStyles.add(null);
            // After padding, the size is at least index: an equal size appends, a larger size
            // overwrites. Example: on a list of size 5, index 2 replaces slot 2 without growing
            // the list.
            if (listCellStyles.size() == index)
                listCellStyles.add(cellStyle);
            else
                listCellStyles.set(index, cellStyle);
        }

        // Starts with no explicit values and empty caches, so every calculated getter resolves
        // through the chain starting at this parent.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {58, 104, 103})]
        public ElementCellProps(Element parent) {
            this.parent = parent;
        }

        // Copies src's explicit values through assign and attaches them to the new parent, so
        // resolved values come from the new position and not from src's.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {77, 105, 103, 105})]
        public ElementCellProps(Element parent, ElementCellProps src) : base(src) {
            this.parent = parent;
            this.assign(src);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {102, 135, 108, 108, 108, 108, 108, 104, 107, 178, 140, 108, 108, 108, 140, 104})]
        public virtual void assign(ElementCellProps src) {
            // Copies only the explicitly set values and then clears the cache, so the copy
            // re-resolves inherited values against its own parent.
            base.assign(src);
            // Cached values from src are not carried over; only the explicit fields move across.
            this.alignment = src.alignment;
            this.vertAlignment = src.vertAlignment;
            this.padding = src.padding;
            this.wrapText = src.wrapText;
            this.numFormat = src.numFormat;
            // The cell style list is copied into a new list so later edits on either object do not
            // touch the other; the other fields share references with the source.
            if (src.listCellStyles != null) {
                this.listCellStyles = new java.util.ArrayList();
                this.listCellStyles.addAll(src.listCellStyles);
            }

            this.background = src.background;
            this.border = src.border;
            this.textDirection = src.textDirection;
            this.fitText = src.fitText;
            // conditionalStyleProps is shared by reference as well and has no cache of its own.
            this.conditionalStyleProps = src.conditionalStyleProps;
            // Caches must be dropped after assignment, since values cached earlier may no longer
            // match the new explicit ones.
            this.clearCache();
        }

        // No cache is involved, because getFontSizeScale reads the field directly.
        public virtual void setFontSizeScale(java.lang.Float fontSizeScale) {
            this.fontSizeScale = fontSizeScale;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {162, 183, 102, 115, 139, 135, 127, 8, 127, 8, 127, 8, 127, 8, 127, 8, 127, 6, 98, 127, 8, 127, 8, 127, 8, 124, 104, 122, 112, 63, 7, 198})]
        public override bool equals(object o) {
            // Compares only explicitly set values, not cached or inherited ones, so two cells that
            // render the same can still be unequal.
            if (this == o) return true;
            // Requires the exact same runtime type, so an instance never equals an instance of a
            // subclass, even when the fields match.
            if (o == null || this.GetType() != o.GetType())
                return false;
            // The inherited fields are compared first, through base.equals.
            if (!base.equals(o))
                return false;
            net.obteren.document.element.table.ElementCellProps that = (net.obteren.document.element.table.ElementCellProps)o;
            // Each field check counts two nulls as equal and a null against a non-null as unequal.
            if (alignment != null ? !alignment.equals(that.alignment) : that.alignment != null)
                return false;
            if (vertAlignment != null ? !vertAlignment.equals(that.vertAlignment) : that.vertAlignment != null)
                return false;
            if (padding != null ? !padding.equals(that.padding) : that.padding != null)
                return false;
            if (border != null ? !border.equals(that.border) : that.border != null)
                return false;
            if (background != null ? !background.equals(that.background) : that.background != null)
                return false;
            if (textDirection != null ? !textDirection.equals(that.textDirection) : that.textDirection != null)
                return false;
            if (wrapText != null ? !wrapText.equals(that.wrapText) : that.wrapText != null)
                return false;
            if (numFormat != null ? !numFormat.equals(that.numFormat) : that.numFormat != null)
                return false;
            if (fitText != null ? !fitText.equals(that.fitText) : that.fitText != null)
                return false;
            // A null list and an empty list are treated as different.
            if ((listCellStyles != null) != (that.listCellStyles != null))
                return false;
            // Compares elements pairwise with Objects.equals, so a null gap matches only a null
            // gap at the same index.
            if (listCellStyles != null) {
                if (listCellStyles.size() != that.listCellStyles.size())
                    return false;
                for (int i = 0; i < listCellStyles.size(); i++) {
                    if (!java.util.Objects.equals(listCellStyles.get(i), that.listCellStyles.get(i)))
                        return false;
                }
            }

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {162, 211, 103, 124, 124, 124, 124, 124, 124, 124, 124, 124, 124, 124})]
        public override int hashCode() {
            // Folds each field with the usual multiply-by-31 scheme; null fields add 0. Fields
            // hashed here must stay in step with those compared in equals.
            int result = base.hashCode();
            result = 31 * result + (alignment == null ? 0 : alignment.hashCode());
            result = 31 * result + (vertAlignment == null ? 0 : vertAlignment.hashCode());
            result = 31 * result + (padding == null ? 0 : padding.hashCode());
            result = 31 * result + (border == null ? 0 : border.hashCode());
            result = 31 * result + (background == null ? 0 : background.hashCode());
            result = 31 * result + (textDirection == null ? 0 : textDirection.hashCode());
            result = 31 * result + (wrapText == null ? 0 : wrapText.hashCode());
            result = 31 * result + (numFormat == null ? 0 : numFormat.hashCode());
            // A List hash depends on the order and values of its elements, which matches the
            // element-wise comparison in equals; a null list contributes 0.
            result = 31 * result + (listCellStyles == null ? 0 : listCellStyles.hashCode());
            result = 31 * result + (fitText == null ? 0 : fitText.hashCode());
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(853)]
        public override string toString() {
            // Prints only the explicit fields, and unset ones appear as null.
            return new java.lang.StringBuilder().append("ElementCellProps{alignment=").append(alignment).append(", vertAlignment=").append(vertAlignment).append(", padding=").append(padding).append(", border=").append(border).append(", background=").append(background).append(", textDirection=").append(textDirection).append(", wrapText=").append(wrapText).append('}').toString();
        }

        // Drops every resolved value, so the next getCalculated call resolves again through the
        // chain; the explicit values stay as they are, and base.clearCache runs first for the
        // inherited caches.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {163, 42, 134, 103, 103, 103, 103, 103, 103, 103, 103, 103})]
        public override void clearCache() {
            base.clearCache();
            this.cacheAlignment = null;
            this.cacheVertAlignment = null;
            this.cachePadding = null;
            this.cacheBorder = null;
            this.cacheBackground = null;
            this.cacheTextDirection = null;
            this.cacheWrapText = null;
            this.cacheNumFormat = null;
            this.cacheFitText = null;
        }

        // pct is passed on unchanged to Element.scaleWidth and to BorderProperty.scale.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {163, 62, 127, 10, 157, 104, 147})]
        public virtual void scale(double pct) {
            // Only widths of type 'd' are scaled; other width types are left unchanged.
            if (this.width != null && this.width.getType() != null && this.width.getType().charValue() == 'd')
                setWidthAndTwips(Element.scaleWidth(this.width.getWidth().intValue(), (double)pct));
            // Scales only the explicit border; an inherited border is not affected, and the cache
            // is not cleared here.
            if (this.border != null)
                this.border = this.border.scale((double)pct);
        }

        // Calls each calculated getter only to fill its cache and discards the results. Running
        // this before saveCacheValues gives that method a resolved value to copy for all nine
        // properties.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {163, 15, 103, 103, 103, 103, 103, 103, 103, 103, 103})]
        public virtual void setAllCalculatedValues() {
            this.getCalculatedAlignment();
            this.getCalculatedVerticalAlignment();
            this.getCalculatedPadding();
            this.getCalculatedBorder();
            this.getCalculatedBackground();
            this.getCalculatedTextDirection();
            this.getCalculatedWrapText();
            this.getCalculatedNumFormat();
            this.getCalculatedFitText();
        }

        // Turns resolved values into explicit ones for each field that is still unset and leaves
        // explicit values alone. A field whose cache is empty stays null, and the caches
        // themselves are not cleared.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {163, 27, 116, 116, 116, 116, 116, 116, 127, 5, 127, 5, 127, 5})]
        public virtual void saveCacheValues() {
            if (alignment == null)
                alignment = this.cacheAlignment;
            if (vertAlignment == null)
                vertAlignment = this.cacheVertAlignment;
            if (padding == null)
                padding = this.cachePadding;
            if (border == null)
                border = this.cacheBorder;
            if (background == null)
                background = this.cacheBackground;
            if (textDirection == null)
                textDirection = this.cacheTextDirection;
            // Boolean and integer caches are unwrapped here; a missing wrapper leaves the field
            // null.
            if (wrapText == null)
                wrapText = this.cacheWrapText == null ? null : this.cacheWrapText.getValue();
            if (numFormat == null)
                numFormat = this.cacheNumFormat == null ? null : this.cacheNumFormat.getValue();
            if (fitText == null)
                fitText = this.cacheFitText == null ? null : this.cacheFitText.getValue();
        }

        // Static reader used by AlignmentPropertyElement to fetch the explicit alignment of
        // whichever props the chain is visiting; the other *Of readers below do the same for their
        // own fields.
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static HorzAlignProperty alignmentOf(ElementCellProps x) {
            return x.alignment;
        }

        // Shared resolver for the single-value properties, using PropertyChaining.processObject
        // with outerIn set to true. Padding and border bypass it because they pass their own
        // processors.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(689)]
        private object getObjectProperty(PropertyElement propElement, object defaultValue) {
            return this.getProperty(propElement, defaultValue, (PropertyChaining.ProcessProperty)PropertyChaining.processObject, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {162, 106, 104, 114, 99, 105, 115, 99, 137, 104, 98})]
        public override DocHeader getDocHeader() {
            // The doc header is looked up first through the owning document, then through an
            // enclosing section, and only then through propParent; an element with neither a
            // document nor a section ancestor falls through to propParent.
            if (parent != null) {
                // A Document ancestor takes precedence, so a section's header is consulted only
                // when no Document is found.
                Document doc = (Document)parent.getParentOfType(0);
                if (doc != null)
                    return doc.getHeader();
                ElementSection section = (ElementSection)parent.getParentOfType(20);
                if (section != null)
                    return section.findDocHeader();
            }

            // Returns null when the props are neither under an element that leads to a header nor
            // given a propParent.
            return propParent == null ? null : propParent.getDocHeader();
        }

        // Overridable entry point; each calculated getter reaches it, either directly or through
        // getObjectProperty.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(708)]
        public virtual object getProperty(PropertyElement propElement, object defaultValue, PropertyChaining.ProcessProperty processProp, bool outerIn) {
            // Delegates chaining to PropertyChaining, passing this object and the fixed level 5 as
            // the starting point.
            return PropertyChaining.getProperty(this, PropertyChaining.PROPERTY_CELL, propElement, defaultValue, processProp, outerIn);
        }

        // Returns a bit mask in the range 0..15; the bit order must match the order of flags
        // passed to ProcessBorder in the static constructor, or cells would pick the wrong edge
        // rule.
        private static int borderPositionToIndex(bool a, bool b, bool c, bool d) {
            // Example: a and c true with b and d false gives 1 + 4 = 5.
            return (a ? 1 : 0) + (b ? 2 : 0) + (c ? 4 : 0) + (d ? 8 : 0);
        }

        // The four-edge overload below forwards to this method with null for horizontal, vertical
        // and between.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 80, 104, 152, 124, 103})]
        public virtual void setBorder(Border left, Border top, Border right, Border bottom, Border horizontal, Border vertical, Border between) {
            // Merging into an existing border keeps edges that the new call leaves unset; a fresh
            // border is built only when none was set.
            if (border == null)
                border = new BorderProperty(left, top, right, bottom, horizontal, vertical, between);
            else
                border = border.dupWithOverrides(left, top, right, bottom, horizontal, vertical, between);
            // Clearing the cached border makes the next read pick up the change.
            cacheBorder = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {65, 104, 121, 103})]
        public ElementCellProps(IPropParent propParent) {
            // This constructor is for non-element parents only; elements and element props must
            // use the Element constructors.
            net.obteren.util.AssertException._assert(!(propParent is Element || propParent is ElementProps));
            // parent stays null, so getCell, getRow and getTable return null, and getDocHeader
            // asks propParent.
            this.propParent = propParent;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {89, 105, 121, 103, 105})]
        public ElementCellProps(IPropParent propParent, ElementCellProps src) : base(src) {
            net.obteren.util.AssertException._assert(!(propParent is Element || propParent is ElementProps));
            this.propParent = propParent;
            // Applies the same guard as the single-argument form and then copies src's explicit
            // values, leaving the caches empty.
            this.assign(src);
        }

        // Hands the serialization data to the base constructor and does nothing else.
        [IKVM.Attributes.HideFromJavaAttribute]
        protected ElementCellProps(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }

        // Each setter drops only its own cache. Other props objects that already resolved this
        // value through the chain keep their caches until they are cleared separately.
        public virtual void setAlignment(HorzAlignProperty alignment) {
            this.alignment = alignment;
            this.cacheAlignment = null;
        }

        public virtual void setVertAlignment(VertAlignProperty vertAlignment) {
            this.vertAlignment = vertAlignment;
            this.cacheVertAlignment = null;
        }

        // Returns the explicit padding only; getCalculatedPadding gives the resolved padding.
        public virtual net.obteren.document.element.drawing.EdgeProperty getPadding() {
            return this.padding;
        }

        public virtual void setPadding(net.obteren.document.element.drawing.EdgeProperty padding) {
            this.padding = padding;
            this.cachePadding = null;
        }

        // Boxed arguments let a caller pass null for an edge.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {160, 197, 104, 146, 118, 103})]
        public virtual void setPadding(java.lang.Integer left, java.lang.Integer top, java.lang.Integer right, java.lang.Integer bottom) {
            // As with borders, an existing padding is merged with the overrides instead of
            // replaced.
            if (this.padding == null)
                this.padding = new net.obteren.document.element.drawing.EdgeProperty(left, top, right, bottom);
            else
                this.padding = this.padding.dupWithOverrides(left, top, right, bottom);
            // Only the padding cache is dropped; the other resolved values stay cached.
            this.cachePadding = null;
        }

        public virtual Background getBackground() {
            return this.background;
        }

        // Replaces the background outright and drops only its cache.
        public virtual void setBackground(Background background) {
            this.background = background;
            this.cacheBackground = null;
        }

        public virtual BorderProperty getBorder() {
            return this.border;
        }

        // Replaces the border outright, unlike the edge overloads, which build on an existing
        // border.
        public virtual void setBorder(BorderProperty border) {
            this.border = border;
            this.cacheBorder = null;
        }

        // Forwards to the seven-edge overload with null for horizontal, vertical and between.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 63, 112})]
        public virtual void setBorder(Border left, Border top, Border right, Border bottom) {
            setBorder(left, top, right, bottom, null, null, null);
        }

        public virtual void setTextDirection(TextDirection textDirection) {
            this.textDirection = textDirection;
            this.cacheTextDirection = null;
        }

        // Passing null returns wrapping to its inherited or default value on the next resolve.
        public virtual void setWrapText(java.lang.Boolean wrapText) {
            this.wrapText = wrapText;
            this.cacheWrapText = null;
        }

        // Passing null makes the number format inherit again, with a fallback of 0.
        public virtual void setNumFormat(java.lang.Integer numFormat) {
            this.numFormat = numFormat;
            this.cacheNumFormat = null;
        }

        // Returns the live list rather than a copy, so edits made through it change this object;
        // the result is null if no style was ever set or copied in.
        [IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Ljava/lang/Integer;>;")]
        public virtual java.util.List getListCellStyles() {
            return this.listCellStyles;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {161, 223, 104, 99, 98, 113, 109, 110})]
        public virtual java.lang.Integer getCalculatedCellStyle(int index) {
            // An explicit per-cell style wins; otherwise the style comes from the worksheet column
            // at the cell's column index plus the offset.
            java.lang.Integer cs = this.getCellStyle(index);
            if (cs != null)
                return cs;
            // Walks back over consecutive tables to reach the element before the first one, which
            // is cast to a worksheet; the cell must sit in a table that follows a worksheet in
            // that chain.
            ElementTable table = getCell().getRow().getTable();
            // Example: with worksheet W followed by tables T1 and T2, a cell in T2 steps back to
            // T1 and stops there, because T1's previous element is W, whose grid is then read.
            while (table.getPrev() is ElementTable)
                table = (ElementTable)table.getPrev();
            // The column looked up is the cell's column index plus index, and the result is not
            // cached, so each call reads the grid again.
            return java.lang.Integer.valueOf(((net.obteren.document.element.excel.ElementWorksheet)table.getPrev()).getTableGrid().getColumn(getCell().getColumnIndex() + index).getStyle());
        }

        public virtual java.lang.Boolean getFitText() {
            return this.fitText;
        }

        // Drops only the fitText cache; passing null makes the value inherit again, with a
        // fallback of false.
        public virtual void setFitText(java.lang.Boolean fitText) {
            this.fitText = fitText;
            this.cacheFitText = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(665)]
        public virtual java.lang.Float getFontSizeScale() {
            // An unset scale reads as 1.0, which means no scaling.
            return java.lang.Float.valueOf(this.fontSizeScale == null ? 1.0f : this.fontSizeScale.floatValue());
        }

        public virtual ConditionalStyleProps getConditionalStyleProps() {
            return this.conditionalStyleProps;
        }

        // No cache is tied to this field, so nothing is cleared here.
        public virtual void setConditionalStyleProps(ConditionalStyleProps conditionalStyleProps) {
            this.conditionalStyleProps = conditionalStyleProps;
        }

        // Cell props report no style, sub list or paragraph; these overrides return fixed null or
        // false values.
        public override string getStyleOrDefault() {
            return null;
        }

        public override bool isSubList() {
            return false;
        }

        public override ParaSubList getSubList() {
            return null;
        }

        public override ElementPara getPara() {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {162, 168, 104, 115})]
        public override ElementRow getRow() {
            // Returns null when there is no parent element, as with props built from an
            // IPropParent.
            return parent != null ? (ElementRow)parent.getParentOfType(16) : null;
        }

        // For each property unset here whose resolved value differs from desiredProperties'
        // resolved value, stores the desired value explicitly. Properties already set here, or
        // already resolving to the same value, are left inheriting. The cell style list is handled
        // differently, as noted below.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {162, 245, 123, 108, 123, 108, 123, 108, 112, 107, 146, 118, 113, 118, 113, 123, 108, 123, 108, 123, 108, 118, 113, 104})]
        public virtual void setDiffAsExplicit(ElementCellProps desiredProperties) {
            // Example: if this cell resolves alignment A through its table and desiredProperties
            // resolves B, alignment becomes B; if both resolve B, alignment stays null.
            if (alignment == null && !getCalculatedAlignment().equals(desiredProperties.getCalculatedAlignment()))
                alignment = desiredProperties.getCalculatedAlignment();
            if (background == null && !getCalculatedBackground().equals(desiredProperties.getCalculatedBackground()))
                background = desiredProperties.getCalculatedBackground();
            if (border == null && !getCalculatedBorder().equals(desiredProperties.getCalculatedBorder()))
                border = desiredProperties.getCalculatedBorder();
            // The cell style list is copied whenever this object has none and the other has one,
            // without a comparison.
            if (listCellStyles == null && desiredProperties.listCellStyles != null) {
                listCellStyles = new java.util.ArrayList();
                listCellStyles.addAll(desiredProperties.listCellStyles);
            }

            // Boolean and integer properties are compared as primitives, and the desired value is
            // boxed anew before it is stored.
            if (fitText == null && getCalculatedFitText() != desiredProperties.getCalculatedFitText())
                fitText = java.lang.Boolean.valueOf(desiredProperties.getCalculatedFitText());
            if (numFormat == null && getCalculatedNumFormat() != desiredProperties.getCalculatedNumFormat())
                numFormat = java.lang.Integer.valueOf(desiredProperties.getCalculatedNumFormat());
            if (padding == null && !getCalculatedPadding().equals(desiredProperties.getCalculatedPadding()))
                padding = desiredProperties.getCalculatedPadding();
            if (textDirection == null && !getCalculatedTextDirection().equals(desiredProperties.getCalculatedTextDirection()))
                textDirection = desiredProperties.getCalculatedTextDirection();
            if (vertAlignment == null && !getCalculatedVerticalAlignment().equals(desiredProperties.getCalculatedVerticalAlignment()))
                vertAlignment = desiredProperties.getCalculatedVerticalAlignment();
            if (wrapText == null && getCalculatedWrapText() != desiredProperties.getCalculatedWrapText())
                wrapText = java.lang.Boolean.valueOf(desiredProperties.getCalculatedWrapText());
            // Clears the cache because the resolved values were cached during the comparisons
            // above, before the new explicit values were set.
            this.clearCache();
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static VertAlignProperty vertAlignmentOf(ElementCellProps x) {
            return x.vertAlignment;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static net.obteren.document.element.drawing.EdgeProperty paddingOf(ElementCellProps x) {
            return x.padding;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static Background backgroundOf(ElementCellProps x) {
            return x.background;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static BorderProperty borderOf(ElementCellProps x) {
            return x.border;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static TextDirection textDirectionOf(ElementCellProps x) {
            return x.textDirection;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static java.lang.Boolean wrapTextOf(ElementCellProps x) {
            return x.wrapText;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static java.lang.Integer numFormatOf(ElementCellProps x) {
            return x.numFormat;
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Static)]
        [IKVM.Attributes.LineNumberTable(29)]
        internal static java.lang.Boolean fitTextOf(ElementCellProps x) {
            return x.fitText;
        }

        // Builds the defaults and the border processors once, before any instance is used.
        [IKVM.Attributes.LineNumberTable(new byte[] {31, 140, 108, 140, 255, 10, 70, 108, 105, 105, 102, 102, 63, 17, 38, 38, 41, 233, 161, 56, 238, 160, 159})]
        static ElementCellProps() {
            DEFAULT_HORZ_ALIG = new HorzAlignProperty('*');
            DEFAULT_VERT_ALIG_WORD = new VertAlignProperty('t');
            DEFAULT_VERT_ALIG_EXCEL = new VertAlignProperty('b');
            // Default padding sets left and right to 108 and top and bottom to 0.
            DEFAULT_PADDING = new net.obteren.document.element.drawing.EdgeProperty(java.lang.Integer.valueOf(108), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(108), java.lang.Integer.valueOf(0));
            // Sixteen entries, one per combination of the four edge flags, so every index
            // borderPositionToIndex can produce has a preallocated processor.
            conditionalProcessBorders = new BorderProperty.ProcessBorder[16];
            // The four nested loops visit all 16 flag combinations, passing each flag to
            // ProcessBorder in the same order that borderPositionToIndex weights them. For
            // example, entry 6 holds the processor built with (false, true, true, false).
            for (int i = 0; i <= 1; i++) {
                for (int ii = 0; ii <= 1; ii++) {
                    for (int iii = 0; iii <= 1; iii++) {
                        for (int iiii = 0; iiii <= 1; iiii++)
                            conditionalProcessBorders[borderPositionToIndex(i == 1, ii == 1, iii == 1, iiii == 1)] = new BorderProperty.ProcessBorder(i == 1, ii == 1, iii == 1, iiii == 1);
                    }
                }
            }

            // Used for props with no cell position: all four edges count as outer.
            processTableBorder = new BorderProperty.ProcessBorder(true, true, true, true);
            // Boxed zero shared by every getCalculatedNumFormat call that falls back to the
            // default.
            INTEGER_0 = java.lang.Integer.valueOf(0);
        }

        // Tells PropertyChaining how to read alignment from each level it visits: any
        // ElementCellProps yields its explicit field, and any other IPropParent yields null.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedAlignment", "()Lnet.obteren.document.HorzAlignProperty;")]
        internal class AlignmentPropertyElement : PropertyElement {
            /// <summary>
            /// Reference to the props that created this element; getElement reads from its argument
            /// and not from outer.
            /// </summary>
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(189)]
            internal AlignmentPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {160, 78, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.alignmentOf((ElementCellProps)ele) : null;
            }
        }

        // Reads fitText from each ElementCellProps in the chain and gives null for any other
        // level.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedFitText", "()Z")]
        internal class FitTextPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(632)]
            internal FitTextPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {162, 9, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.fitTextOf((ElementCellProps)ele) : null;
            }
        }

        // Reads the explicit vertical alignment from each ElementCellProps visited and null from
        // anything else.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedVerticalAlignment", "()Lnet.obteren.document.VertAlignProperty;")]
        internal class VertAlignmentPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(236)]
            internal VertAlignmentPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {160, 125, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.vertAlignmentOf((ElementCellProps)ele) : null;
            }
        }

        // Supplies each level's explicit padding to the edge processor used by
        // getCalculatedPadding; non-cell levels give null.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedPadding", "()Lnet.obteren.document.element.drawing.EdgeProperty;")]
        internal class PaddingPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(272)]
            internal PaddingPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {160, 161, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.paddingOf((ElementCellProps)ele) : null;
            }
        }

        // Reads the explicit background from each ElementCellProps in the chain and gives null
        // otherwise.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedBackground", "()Lnet.obteren.document.Background;")]
        internal class BackgroundPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(330)]
            internal BackgroundPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {160, 219, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.backgroundOf((ElementCellProps)ele) : null;
            }
        }

        // Reads the same explicit border as CellBorderPropertyElement but ignores row props, so
        // the table path of getCalculatedBorder sees no row overrides.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedBorder", "()Lnet.obteren.document.BorderProperty;")]
        internal class TableBorderPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(373)]
            internal TableBorderPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {161, 6, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.borderOf((ElementCellProps)ele) : null;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedBorder", "()Lnet.obteren.document.BorderProperty;")]
        internal class CellBorderPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(391)]
            internal CellBorderPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {161, 24, 104, 110, 117, 115})]
            public override object getElement(IPropParent ele) {
                // Cell-level props give their own explicit border, just as on the table path.
                if (ele is ElementCellProps)
                    return net.obteren.document.element.table.ElementCellProps.borderOf((ElementCellProps)ele);
                // Row-level props take part in border chaining only through their override; a row
                // with no override contributes nothing.
                return ele is ElementRowProps && ((ElementRowProps)ele).getOverride() != null ? ((ElementRowProps)ele).getOverride().getBorder() : null;
            }
        }

        // Reads the explicit text direction from each ElementCellProps and null from other levels.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedTextDirection", "()Lnet.obteren.document.TextDirection;")]
        internal class TextDirectionPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(466)]
            internal TextDirectionPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {161, 99, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.textDirectionOf((ElementCellProps)ele) : null;
            }
        }

        // Reads the explicit wrapText from each ElementCellProps visited; a null result leaves the
        // choice to other levels or to the default.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedWrapText", "()Z")]
        internal class WrapTextPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(502)]
            internal WrapTextPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {161, 135, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.wrapTextOf((ElementCellProps)ele) : null;
            }
        }

        // Reads the explicit numFormat from each ElementCellProps in the chain and null from any
        // other level.
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.EnclosingMethod(null, "getCalculatedNumFormat", "()I")]
        internal class NumFormatPropertyElement : PropertyElement {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal net.obteren.document.element.table.ElementCellProps outer;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(537)]
            internal NumFormatPropertyElement(net.obteren.document.element.table.ElementCellProps outer) {
                this.outer = outer;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {161, 170, 104, 110})]
            public override object getElement(IPropParent ele) {
                return ele is ElementCellProps ? net.obteren.document.element.table.ElementCellProps.numFormatOf((ElementCellProps)ele) : null;
            }
        }
    }
}
