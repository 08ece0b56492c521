/*
 * Builds a table style on top of a paragraph style: the base is created with style type 3, and the
 * class adds its own table, row and cell property objects, a shared TableStyles reference and
 * Excel-only number format, font and alignment. Every constructor except the serialization one
 * ends with fresh props objects bound to this style, either empty through ctor() or built from a
 * source style's props. Border and background queries go to the cell props only. TableStyleProps
 * is a separate value holder: nullable flags that pick which conditional regions of a table style
 * apply (edges, corners, banding), with an unspecified flag treated as set. Its fields are set
 * only in constructors, and dupWithOverrides produces adjusted copies instead of changing an
 * instance.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.document;
using net.obteren.document.element;
using System.Runtime.Serialization;
using System.Linq;

namespace net.obteren.document
{
    [global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable", "net.windward.document.IBorderProps" })]
    [Serializable]
    public class TableStyle : ParaStyle, global::java.io.Serializable.__Interface, 
        global::net.obteren.document.IBorderProps
    {
        // These override the underlying table style with table border elements
        private global::net.obteren.document.element.table.ElementTableProps tableProps;

        // These override the underlying table style with table row elements
        private global::net.obteren.document.element.table.ElementRowProps rowProps;

        // These override the underlying table style with table cell elements
        private global::net.obteren.document.element.table.ElementCellProps cellProps;

        // The TableStyles this style draws from. The copy constructor shares this reference rather
        // than duplicating it, and getTblStyles hides it while ignoreTableStyles is set.
        private global::net.obteren.document.TableStyles tblStyles;

        // Only getTblStyles reads this. The stored tblStyles is kept, and equals and hashCode
        // ignore this flag entirely, so two styles differing only here compare equal.
        private bool ignoreTableStyles;

        // for when it's an Excel document
        private XlsNumberFormat numberFormat;

        // Null until setFont is called; the copy constructor duplicates it only when the source
        // has one.
        private XlsFont font;

        // Public and mutable, but every constructor apart from the serialization one assigns a new
        // CellAlignmentProperty, so normally it is not null.
        public CellAlignmentProperty alignment;

        // Creates an empty table style for a header: the base gets style type 3 and ctor()
        // supplies default props.
        [LineNumberTable(new byte[] { 14, 138, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyle(DocHeader hdr)
            : base(hdr, 3)
        {
            // Runs after the base constructor so the props objects are created with this style as
            // their owner.
            ctor();
        }

        // Only changes what getTblStyles returns; nothing else in this class consults the flag.
        public virtual void setIgnoreTableStyles(bool ignoreTableStyles)
        {
            this.ignoreTableStyles = ignoreTableStyles;
        }

        // Same defaults as the header constructor, but for a named style id within a document.
        [LineNumberTable(new byte[] { 2, 139, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyle(Document doc, string styleId)
            : base(doc, styleId, 3)
        {
            ctor();
        }

        // Copy constructor. It does not call ctor(); each props object is built from the source's
        // with this style as owner. ignoreTableStyles is not copied, so the copy starts with it
        // false. numberFormat and font stay null when the source has none.
        [LineNumberTable(new byte[] { 25, 138, 119, 119, 119, 140, 104, 113, 104, 113, 113 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyle(DocHeader header, TableStyle src)
            : base(header, src)
        {
            // Makes sure the static initialisation of ElementTableProps has run before the
            // instance is created; the same is done for the row and cell props below.
            ElementTableProps.__clinit();
            tableProps = new ElementTableProps(this,
                src.tableProps);

            ElementRowProps.__clinit();
            rowProps = new ElementRowProps(this, src.rowProps);

            ElementCellProps.__clinit();
            cellProps = new ElementCellProps(this, src.cellProps);

            // Shared by reference, so both styles see later changes made inside the same
            // TableStyles object.
            tblStyles = src.tblStyles;

            if(src.numberFormat != null)
                numberFormat = new XlsNumberFormat(src.numberFormat);

            if(src.font != null)
                font = new XlsFont(src.font);

            alignment = new CellAlignmentProperty(src.alignment);
        }

        // Converts a plain paragraph style. The base copies the paragraph data, then styleType is
        // set to 3 to match the other constructors, and ctor() supplies empty table, row and cell
        // props.
        [LineNumberTable(new byte[] { 45, 138, 103, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyle(DocHeader header, ParaStyle src)
            : base(header, src)
        {
            styleType = 3;

            ctor();
        }

        // While ignoreTableStyles is set, callers see no table styles at all even though tblStyles
        // is still held.
        public virtual TableStyles getTblStyles()
        {
            if(ignoreTableStyles)
                return null;

            return tblStyles;
        }

        public virtual ElementTableProps getTableProps()
        {
            return tableProps;
        }

        public virtual ElementRowProps getRowProps()
        {
            return rowProps;
        }

        public virtual ElementCellProps getCellProps()
        {
            return cellProps;
        }

        // Shared default set-up for the non-copy constructors; numberFormat, font and tblStyles
        // are left null.
        [LineNumberTable(new byte[] { 52, 108, 108, 108, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ctor()
        {
            tableProps = new ElementTableProps(this);

            rowProps = new ElementRowProps(this);

            cellProps = new ElementCellProps(this);

            alignment = new CellAlignmentProperty();
        }

        public virtual void setTblStyles(TableStyles _tblStyles)
        {
            tblStyles = _tblStyles;
        }

        // Reads only the cell props; table and row props are not consulted for the background.
        [LineNumberTable(167)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Background getCalculatedBackground()
        {
            return cellProps.getCalculatedBackground();
        }

        // Like the background, the border comes from the cell props, which is where setBorder
        // writes.
        [LineNumberTable(171)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BorderProperty getCalculatedBorder()
        {
            return cellProps.getCalculatedBorder();
        }

        // All seven borders go into the cell props, so getCalculatedBorder later reads values set
        // here.
        [LineNumberTable(new byte[] { 160, 74, 120 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setBorder(Border left, Border top, Border right, Border bottom, Border horizontal,
            Border vertical, Border between)
        {
            cellProps.setBorder(left, top, right, bottom, horizontal, vertical, between);
        }

        public virtual void setNumberFormat(XlsNumberFormat format)
        {
            numberFormat = format;
        }

        public virtual XlsNumberFormat getNumberFormat()
        {
            return numberFormat;
        }

        public virtual void setFont(XlsFont font)
        {
            this.font = font;
        }

        public virtual XlsFont getFont()
        {
            return font;
        }

        public virtual CellAlignmentProperty getAlignment()
        {
            return alignment;
        }

        // Runtime types must match exactly, so a subclass instance never equals a plain
        // TableStyle. Base fields are checked first. The three props objects are compared directly
        // without null checks, and the nullable fields are compared null-safely, so two nulls
        // match.
        [LineNumberTable(new byte[] { 160, 99, 102, 115, 139, 135, 117, 117, 117, 127, 8, 127, 8, 127, 8, 159, 8 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object o)
        {
            if(this == o)
                return true;

            if(o == null || GetType() != o.GetType())
                return false;

            if(!base.equals(o))
                return false;

            var other = (TableStyle)o;

            // Relies on tableProps, rowProps and cellProps being set, which every constructor but
            // the serialization one ensures.
            if((!tableProps.equals(other.tableProps)) || (!rowProps.equals(other.rowProps))
                || (!cellProps.equals(other.cellProps)))
                return false;

            if(tblStyles != null ? !tblStyles.equals(other.tblStyles) : other.tblStyles != null)
                return false;

            if(numberFormat != null ? !numberFormat.equals(other.numberFormat) : other.numberFormat != null)
                return false;

            if(font != null ? !font.equals(other.font) : other.font != null)
                return false;

            if(alignment != null ? !alignment.equals(other.alignment) : other.alignment != null)
                return false;

            return true;
        }

        // Uses the same fields as equals, so equal styles hash equally; ignoreTableStyles is left
        // out in both.
        [LineNumberTable(new byte[]
        {
            160, 118, 103, 113, 113, 113, 124, 124, 124, 124
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // Each field folds in as 31*hash + fieldHash, with null fields adding 0. For example,
            // a base hash of 2 and a tableProps hash of 5 give 67 after the first step. The int
            // arithmetic wraps on overflow unless checked arithmetic is enabled.
            int hash = base.hashCode();

            hash = 31*hash + tableProps.hashCode();
            hash = 31*hash + rowProps.hashCode();
            hash = 31*hash + cellProps.hashCode();
            hash = 31*hash + (tblStyles == null ? 0 : tblStyles.hashCode());
            hash = 31*hash + (numberFormat == null ? 0 : numberFormat.hashCode());
            hash = 31*hash + (font == null ? 0 : font.hashCode());
            hash = 31*hash + (alignment == null ? 0 : alignment.hashCode());

            return hash;
        }

        // Lets a TableStyle be passed wherever the Java Serializable interface type is expected.
        [HideFromJava]
        public static implicit operator global::java.io.Serializable(TableStyle val)
        {
            return global::java.io.Serializable.Cast(val);
        }

        #region Serialization ctor

        // The body is empty, so the fields of this class are not assigned here; only the base
        // constructor restores state.
        [HideFromJava]
        protected TableStyle(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Flags selecting the conditional parts of a table style for a region. Every flag is a
    /// nullable Boolean, and the checks below pass each one through nullOrTrue, so an unspecified
    /// flag counts as set.
    /// </summary>
    [global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
    public sealed class TableStyleProps : BaseStyleProps, global::java.io.Serializable.__Interface
    {
        // The first/last row/column flags of the base, under the hashed names this class reads them by.
        private global::java.lang.Boolean baqe
        {
        	get { return firstCol; }
        }
        private global::java.lang.Boolean baqf
        {
        	get { return firstRow; }
        }
        private global::java.lang.Boolean baqg
        {
        	get { return lastCol; }
        }
        private global::java.lang.Boolean baqh
        {
        	get { return lastRow; }
        }

        // Stored as given; in the six-argument constructor bandHorz is derived as its negation.
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        // ReSharper disable once InconsistentNaming
        private global::java.lang.Boolean dontRowBand;

        // Stored as given; in the six-argument constructor bandVert is derived as its negation.
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        // ReSharper disable once InconsistentNaming
        private global::java.lang.Boolean dontColBand;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        // ReSharper disable once InconsistentNaming
        private global::java.lang.Boolean rtl;

        // Start and end points of the region this applies to. They are null in the constructors
        // that take only flags, and they are replaced when dupWithOverrides(startp, endp) is used.
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        private PointInt startp;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        private PointInt endp;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        private global::java.lang.Boolean bandHorz;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        private global::java.lang.Boolean bandVert;

        // Null unless given by the full constructor, the column constructor or a dupWithOverrides
        // call with a style id.
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        // ReSharper disable once InconsistentNaming
        private string tblStyleId;

        // May return null, which the checks in this class treat as true.
        public global::java.lang.Boolean getFirstRow()
        {
            return baqf;
        }

        public global::java.lang.Boolean getFirstCol()
        {
            return baqe;
        }

        public global::java.lang.Boolean getLastCol()
        {
            return baqg;
        }

        public global::java.lang.Boolean getLastRow()
        {
            return baqh;
        }

        // Used by dupWithOverrides(startp, endp): it keeps every flag and the style id of the
        // source and swaps in the new range.
        [LineNumberTable(new byte[] { 63, 127, 1, 103, 135, 108, 108, 108, 108, 108, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TableStyleProps(TableStyleProps style, PointInt startp, PointInt endp)
            : base(style.getFirstCol(), style.getFirstRow(), style.getLastCol(), style.getLastRow())
        {
            this.startp = startp;
            this.endp = endp;

            dontRowBand = style.dontRowBand;
            dontColBand = style.dontColBand;
            bandHorz = style.bandHorz;
            bandVert = style.bandVert;
            rtl = style.rtl;
            tblStyleId = style.tblStyleId;
        }

        // Stores every argument exactly as passed, nulls included. The flag-and-range
        // dupWithOverrides builds its result with this constructor.
        [LineNumberTable(new byte[] { 79, 109, 104, 104, 104, 104, 104, 104, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps(global::java.lang.Boolean firstCol, global::java.lang.Boolean firstRow, global::java.lang.Boolean lastCol,
            global::java.lang.Boolean lastRow, global::java.lang.Boolean bandHorz, global::java.lang.Boolean bandVert, global::java.lang.Boolean dontRowBand,
            global::java.lang.Boolean dontColBand, global::java.lang.Boolean rtl, PointInt startp, PointInt endp, string tblStyleId)
            : base(firstCol, firstRow, lastCol, lastRow)
        {
            this.dontRowBand = dontRowBand;
            this.dontColBand = dontColBand;
            this.rtl = rtl;
            this.startp = startp;
            this.endp = endp;
            this.bandHorz = bandHorz;
            this.bandVert = bandVert;
            this.tblStyleId = tblStyleId;
        }

        // Null counts as set. For example, nullOrTrue(null) is true, nullOrTrue(TRUE) is true and
        // nullOrTrue(FALSE) is false.
        [LineNumberTable(215)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool nullOrTrue(global::java.lang.Boolean val)
        {
            return val == null || val.booleanValue();
        }

        // dontRowBand and dontColBand must be non-null because both are unboxed to derive the band
        // flags. For example, dontRowBand TRUE gives bandHorz FALSE, which turns off horizontal
        // banding.
        [LineNumberTable(new byte[] { 159, 187, 109, 104, 136, 120, 152, 103, 103, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps(global::java.lang.Boolean firstCol, global::java.lang.Boolean firstRow, global::java.lang.Boolean lastCol,
            global::java.lang.Boolean lastRow, global::java.lang.Boolean dontRowBand, global::java.lang.Boolean dontColBand)
            : base(firstCol, firstRow, lastCol, lastRow)
        {
            this.dontRowBand = dontRowBand;
            this.dontColBand = dontColBand;
            bandHorz = global::java.lang.Boolean.valueOf(!dontRowBand.booleanValue());
            bandVert = global::java.lang.Boolean.valueOf(!dontColBand.booleanValue());
            rtl = null;
            tblStyleId = null;
            endp = null;
            startp = null;
        }

        // Takes band flags directly; the dont-band flags, style id and range are left null.
        [LineNumberTable(new byte[] { 9, 109, 104, 104, 136, 103, 103, 103, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps(global::java.lang.Boolean firstCol, global::java.lang.Boolean firstRow, global::java.lang.Boolean lastCol,
            global::java.lang.Boolean lastRow, global::java.lang.Boolean bandHorz, global::java.lang.Boolean bandVert, global::java.lang.Boolean rtl)
            : base(firstCol, firstRow, lastCol, lastRow)
        {
            this.bandHorz = bandHorz;
            this.bandVert = bandVert;
            this.rtl = rtl;
            dontRowBand = null;
            dontColBand = null;
            tblStyleId = null;
            startp = null;
            endp = null;
        }

        // The base gets null for first and last row, so the corner and edge checks treat both rows
        // as set.
        [LineNumberTable(new byte[] { 23, 108, 103, 104, 136, 103, 103, 103, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps(global::java.lang.Boolean firstCol, global::java.lang.Boolean lastCol, global::java.lang.Boolean bandHorz,
            global::java.lang.Boolean bandVert, string styleId)
            : base(firstCol, null, lastCol, null)
        {
            this.bandHorz = bandHorz;
            this.bandVert = bandVert;
            tblStyleId = styleId;
            dontRowBand = null;
            dontColBand = null;
            rtl = null;
            startp = null;
            endp = null;
        }

        // First and last column are forced TRUE; the banding flags stay null, so every band check
        // returns true.
        [LineNumberTable(new byte[] { 37, 118, 103, 136, 103, 103, 103, 103, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps(global::java.lang.Boolean firstRow, global::java.lang.Boolean lastRow, PointInt startp, PointInt endp)
            : base(global::java.lang.Boolean.valueOf(true), firstRow, global::java.lang.Boolean.valueOf(true), lastRow)
        {
            this.startp = startp;
            this.endp = endp;
            dontRowBand = null;
            dontColBand = null;
            bandHorz = null;
            bandVert = null;
            rtl = null;
            tblStyleId = null;
        }

        // All four edge flags are TRUE and everything else is null, so every band, corner and edge
        // check for this object returns true.
        [LineNumberTable(new byte[] { 50, 127, 1, 103, 135, 103, 103, 103, 103, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps(PointInt startp, PointInt endp)
            : base(global::java.lang.Boolean.valueOf(true), global::java.lang.Boolean.valueOf(true),
                global::java.lang.Boolean.valueOf(true), global::java.lang.Boolean.valueOf(true))
        {
            this.startp = startp;
            this.endp = endp;
            dontRowBand = null;
            dontColBand = null;
            bandHorz = null;
            bandVert = null;
            rtl = null;
            tblStyleId = null;
        }

        [LineNumberTable(141)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps dupWithOverrides(PointInt startp, PointInt endp)
        {
            return new TableStyleProps(this, startp, endp);
        }

        // Each null argument keeps this object's current value. dontRowBand, dontColBand, rtl,
        // startp and endp are always carried over unchanged. For example, (null, FALSE, null,
        // null, null, null, "X") keeps firstCol, sets firstRow to FALSE and sets the style id to
        // "X".
        [LineNumberTable(146)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableStyleProps dupWithOverrides(global::java.lang.Boolean firstCol, global::java.lang.Boolean firstRow, global::java.lang.Boolean lastCol,
            global::java.lang.Boolean lastRow, global::java.lang.Boolean bandHorz, global::java.lang.Boolean bandVert, string styleId)
        {
            return new TableStyleProps(firstCol == null ? baqe : firstCol, firstRow == null ? baqf : firstRow,
                lastCol == null ? baqg : lastCol, lastRow == null ? baqh : lastRow, bandHorz == null ? this.bandHorz : bandHorz,
                bandVert == null ? this.bandVert : bandVert, dontRowBand, dontColBand, rtl, startp, endp, styleId == null ? tblStyleId : styleId);
        }

        // The first and second horizontal bands both read bandHorz, so they can never differ; the
        // vertical pair behaves the same way with bandVert.
        [LineNumberTable(164)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isBand1Horz()
        {
            return nullOrTrue(bandHorz);
        }

        [LineNumberTable(170)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isBand1Vert()
        {
            return nullOrTrue(bandVert);
        }

        [LineNumberTable(176)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isBand2Horz()
        {
            return nullOrTrue(bandHorz);
        }

        [LineNumberTable(182)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isBand2Vert()
        {
            return nullOrTrue(bandVert);
        }

        // A corner needs both of its edges set or unspecified. For example, firstRow null with
        // lastCol FALSE gives false.
        [LineNumberTable(188)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isNeCell()
        {
            return nullOrTrue(baqf) && nullOrTrue(baqg);
        }

        [LineNumberTable(194)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isNwCell()
        {
            return nullOrTrue(baqf) && nullOrTrue(baqe);
        }

        [LineNumberTable(200)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isSeCell()
        {
            return nullOrTrue(baqh) && nullOrTrue(baqg);
        }

        [LineNumberTable(206)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isSwCell()
        {
            return nullOrTrue(baqh) && nullOrTrue(baqe);
        }

        // Returns true whatever the flags hold.
        public bool isWholeTable()
        {
            return true;
        }

        public PointInt getStartp()
        {
            return startp;
        }

        public PointInt getEndp()
        {
            return endp;
        }

        // A cell on an edge gets that edge's flag, an unspecified one counting as set as for the
        // corners; a cell on no edge gets false.
        [LineNumberTable(new byte[]
        {
            159, 79, 137, 99, 105, 99, 105, 99, 105, 99,
            137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override global::java.lang.Boolean useStyle(bool firstRow, bool firstCol, bool lastRow, bool lastCol)
        {
            // Edges are checked in a fixed order: first row, first column, last row, last column.
            // A cell in both the first row and the first column therefore uses only the first-row
            // flag. For example, with firstRow FALSE and firstCol TRUE the result is FALSE.
            if(firstRow)
                return global::java.lang.Boolean.valueOf(nullOrTrue(baqf));

            if(firstCol)
                return global::java.lang.Boolean.valueOf(nullOrTrue(baqe));

            if(lastRow)
                return global::java.lang.Boolean.valueOf(nullOrTrue(baqh));

            if(lastCol)
                return global::java.lang.Boolean.valueOf(nullOrTrue(baqg));

            return global::java.lang.Boolean.valueOf(false);
        }

        // Raw stored value; it is null unless set through the six-argument or full constructor.
        public global::java.lang.Boolean getDontRowBand()
        {
            return dontRowBand;
        }

        public global::java.lang.Boolean getDontColBand()
        {
            return dontColBand;
        }

        public global::java.lang.Boolean getBandHorz()
        {
            return bandHorz;
        }

        public global::java.lang.Boolean getBandVert()
        {
            return bandVert;
        }

        // Lets a TableStyleProps be passed wherever the Java Serializable interface type is
        // expected.
        [HideFromJava]
        public static implicit operator global::java.io.Serializable(TableStyleProps val)
        {
            return global::java.io.Serializable.Cast(val);
        }
    }
}
