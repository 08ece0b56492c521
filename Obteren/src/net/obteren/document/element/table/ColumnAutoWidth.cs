using System;
using System.Runtime.Serialization;
using System.Text;
using System.Resources;
using IKVM.Attributes;
using ikvm.runtime;
using Number = java.lang.Number;
using Throwable = java.lang.Throwable;
using ArrayIndexOutOfBoundsException = java.lang.ArrayIndexOutOfBoundsException;
using Character = java.lang.Character;
using Exception = java.lang.Exception;
using IllegalAccessException = java.lang.IllegalAccessException;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using Long = java.lang.Long;
using Object = java.lang.Object;
using RuntimeException = java.lang.RuntimeException;
using StringBuilder = java.lang.StringBuilder;
using AssertException = net.obteren.util.AssertException;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;
namespace net.obteren.document.element.table
{
    /// <summary>
    /// Width data for one table column used during automatic sizing. Widths are in TWIPS, or in
    /// percent for percentWidth. horizMerge maps a column order to the column merged into it.
    /// </summary>
    [Serializable]
    [ImplementsAttribute(new string[]{"java.io.Serializable"})]
    public class ColumnAutoWidth : java.lang.Object, java.io.Serializable.__Interface, ISerializable
    {
        public ColumnAutoWidth() :
        base()
        {
            // A new column starts with width type 'n' and all widths at 0, not -1.
            this.setWidthType('n');
            this.horizMerge = new java.util.TreeMap();
        }
        
        public ColumnAutoWidth(ColumnAutoWidth src) :
        base()
        {
            this.minWidth = src.minWidth;
            this.maxWidth = src.maxWidth;
            this.widthType = src.widthType;
            this.columnWidth = src.columnWidth;
            this.percentWidth = src.percentWidth;
            // A fresh map is made so the copy and the source can gain or lose merges
            // independently. The ColumnAutoWidth values themselves are shared, not duplicated.
            this.horizMerge = new java.util.TreeMap();
            
            java.util.Iterator iter = src.horizMerge.entrySet().iterator();
            while (iter.hasNext()) 
            {
                java.util.Map.Entry pairs = (java.util.Map.Entry) iter.next();
                this.horizMerge.put(pairs.getKey(), pairs.getValue());
            }
        }
        
        internal ColumnAutoWidth(int minWidth, int maxWidth, char widthType) :
        base()
        {
            /** column width type (null/unknown/pct/dxa).  */
            this.widthType = (char)(int) widthType;
            /** The column order this column is merged into. */
            this.horizMerge = new java.util.TreeMap();
            
            this.minWidth = minWidth;
            this.maxWidth = maxWidth;
        }
        
        /** Column width as calculated from 'colspan' (null if set by user). */
        private int columnWidth;
        /** Column width as calculated from 'pct' style. */
        private int percentWidth;
        /** Minimum width of this column in TWIPS (-1 if unknown). */
        private int minWidth;
        /** Maximum width of this column in TWIPS (-1 if unknown). */
        private int maxWidth;
        /** column width type as reported by the serializer (null/unknown/pct/dxa) */
        private char widthType;
        
        /** The column order this column has been merged into. */
        [Signature("Ljava/util/TreeMap<Ljava/lang/Integer;Lnet/obteren/document/element/table/ColumnAutoWidth;>;")]
        public java.util.TreeMap horizMerge = null;
        
        /**
         * Returns the resulting column width in TWIPS, or -1 if unset (as calculated from 'colspan').
         *
         * @return  the column width in TWIPS or -1.
         */
        public virtual int getColumnWidth()
        {
            return this.columnWidth;
        }
        
        public virtual void  setWidthType(char widthType)
        {
            this.widthType = (char)(int) widthType;
        }
        
        /**
         * Returns the type of width (via the HTML/CSS 'width-type' attribute). This is 'd' (if the width is in twips), 'p'.
         * (if the width is in pct) or -1 if not set.
         *
         * @return  the width type or null if unset (as set by 'pct' style).
         */
        public virtual char getWidthType()
        {
            return this.widthType;
        }
        
        /**
         * Returns the estimated min width of this column in TWIPS or -1 if not set.
         *
         * @return  the estimated min width of this column in TWIPS or -1.
         */
        public virtual int getMinWidth()
        {
            return this.minWidth;
        }
        
        /**
         * Sets the estimated min width of this column in TWIPS or -1 if not set.
         *
         * @param minWidth  the estimated min width of this column in TWIPS or -1.
         */
        public virtual void  setMinWidth(int minWidth)
        {
            // The assertion rejects -1, so a width cannot be set back to "unknown" through this
            // setter.
            AssertException._assert(minWidth >= 0);
            this.minWidth = minWidth;
        }
        
        /**
         * Returns the estimated max width of this column in TWIPS or -1 if not set.
         *
         * @return  the estimated max width of this column in TWIPS or -1.
         */
        public virtual int getMaxWidth()
        {
            return this.maxWidth;
        }
        
        /**
         * Sets the estimated max width of this column in TWIPS or -1 if not set.
         *
         * @param maxWidth  the estimated max width of this column in TWIPS or null.
         */
        public virtual void  setMaxWidth(int maxWidth)
        {
            AssertException._assert(maxWidth >= 0);
            this.maxWidth = maxWidth;
        }
        
        /**
         * Sets the resulting column width in TWIPS (as calculated from 'colspan').
         *
         * @param columnWidth  the column width in TWIPS.
         */
        public virtual void  setColumnWidth(int columnWidth)
        {
            // Negative widths are rejected here as well. Only the constructors and scale can
            // change the value otherwise.
            AssertException._assert(columnWidth >= 0);
            this.columnWidth = columnWidth;
        }
        
        /**
         * Returns the resulting column width in percentage, or -1 if unset (as calculated from 'pct').
         *
         * @return  the column width in percentage or -1.
         */
        public virtual int getPercentWidth()
        {
            return this.percentWidth;
        }
        
        /**
         * Sets the resulting column width in percentage (as calculated from 'pct').
         *
         * @param percentWidth  the column width in percentage or -1 if unset.
         */
        public virtual void  setPercentWidth(int percentWidth)
        {
            // No range check is made, so -1, which marks "unset", is accepted.
            this.percentWidth = percentWidth;
        }
        
        public override bool equals(System.Object o)
        {
            if (this == o)
                return true;
            // The exact runtime type is compared, so a subclass never equals a ColumnAutoWidth.
            if (o == null || this.GetType() != o.GetType())
                return false;
            
            ColumnAutoWidth cw = (ColumnAutoWidth) o;
            
            if (this.columnWidth != cw.columnWidth)
                return false;
            if (this.percentWidth != cw.percentWidth)
                return false;
            if (this.maxWidth != cw.maxWidth)
                return false;
            if (this.minWidth != cw.minWidth)
                return false;
            // horizMerge is left out of equality, so columns with different merges can still be
            // equal.
            if (this.widthType != cw.widthType)
                return false;
            
            return true;
        }
        
        public override int hashCode()
        {
            // The hash uses the same five fields as equals, combined with the usual 31-multiplier
            // scheme. For example, min 1 and max 2 with the other fields 0 give 31*1+2=33 after
            // two steps.
            int result = this.minWidth;
            result = 31 * result + this.maxWidth;
            result = 31 * result + widthType;
            result = 31 * result + this.columnWidth;
            result = 31 * result + this.percentWidth;
            return result;
        }
        
        public override string toString()
        {
            return new StringBuilder("ColumnAutoWidth{").append("minWidth=").append(this.minWidth).append(", maxWidth=").append(this.maxWidth).append(", widthType=").append(this.widthType).append(", columnWidth=").append(this.columnWidth).append(", percentWidth=").append(this.percentWidth).append('}').toString();
        }
        
        // percentWidth and widthType are left alone, since only absolute TWIPS widths are scaled.
        // Columns in horizMerge are not scaled by this call.
        public virtual void  scale(double pct)
        {
            this.columnWidth = Element.scaleWidth(this.columnWidth, pct);
            this.maxWidth = Element.scaleWidth(this.maxWidth, pct);
            this.minWidth = Element.scaleWidth(this.minWidth, pct);
        }
        
        [HideFromJavaAttribute]
        public static implicit operator java.io.Serializable(ColumnAutoWidth o)
        {
            return java.io.Serializable.Cast(o);
        }
        
        [System.Security.SecurityCritical]
        [HideFromJavaAttribute]
        protected virtual void  GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The fields are written through the IKVM Java serialization bridge. The matching
            // constructor below reads them back in the same way.
            ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        void  ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }
        
        [HideFromJavaAttribute]
        protected ColumnAutoWidth(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
