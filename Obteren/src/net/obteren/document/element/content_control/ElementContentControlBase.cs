using System;

namespace net.obteren.document.element.content_control
{
    /// <summary>
    /// Base for content control elements; keeps the sdtPr and sdtEndPr XML verbatim along with the
    /// mode and populated state.
    /// </summary>
    [Serializable]
    public abstract class ElementContentControlBase : Element
    {
        /// <summary>
        /// Mode values; MODE_TAG means the kind of control is not yet known.
        /// </summary>
        public const int MODE_TAG = 0;
        public const int MODE_CELL = 1;
        public const int MODE_INLINE = 2;
        public const int MODE_BLOCK = 3;
        public const int MODE_ROW = 4;

        protected internal ElementContentControlBase() : base()
        {
        }

        /// <summary>Construct a new instance of ElementContentControl .</summary>
        /// <param name="mode">1 if this is cell, 2 if inline, 3 if block, 4 if row, 0 is we don't know (tag) yet.</param>
        /// <param name="sdtPr">the xml of the sdtPr element, verbatim.</param>
        /// <param name="sdtEndPr">the xml of the sdtEndPr element, verbatim.</param>
        public ElementContentControlBase( int mode, String sdtPr, String sdtEndPr ) : base ()
        {
            this.mode = mode;
            this.sdtPr = sdtPr;
            this.sdtEndPr = sdtEndPr;
        }

        /// <summary>Copy constructor.</summary>
        /// <param name="src">The source to make this a copy of.</param>
        protected internal ElementContentControlBase( ElementContentControlBase src ) : base( src )
        {
            // The XML strings are shared with the source, not copied; charFormatting and para are
            // not carried over.
            mode = src.mode;
            sdtPr = src.sdtPr;
            sdtEndPr = src.sdtEndPr;
            populated = src.populated;
        }

        public virtual String getSdtPr()
        {
            return sdtPr;
        }

        public virtual String getSdtEndPr()
        {
            return sdtEndPr;
        }

        public virtual int getMode()
        {
            return mode;
        }

        public virtual ElementChar getCharFormatting()
        {
            return charFormatting;
        }

        public virtual void setCharFormatting( ElementChar formatting )
        {
            charFormatting = formatting;
        }

        public virtual bool isPopulated()
        {
            return populated;
        }

        public virtual void setPopulated( bool populated )
        {
            this.populated = populated;
        }

        public virtual bool isDynamic()
        {
            return false;
        }

        /// <summary>
        /// Returns null until setPara has been called.
        /// </summary>
        public virtual ElementPara getPara()
        {
            return para;
        }

        public virtual void setPara( ElementPara para )
        {
            this.para = para;
        }

        /// <param name="o">A ElementContentControl.</param>
        public override bool equals( Object o )
        {
            if( this == o ) return true;
            // The exact runtime type must match, so different subclasses are never equal.
            if( o == null || this.GetType() != o.GetType() ) return false;

            ElementContentControlBase that = (ElementContentControlBase)o;

            if( mode != that.mode ) return false;
            if( populated != that.populated ) return false;
            // Throws if sdtPr or sdtEndPr is null on this instance.
            if( !sdtEndPr.Equals( that.sdtEndPr ) ) return false;
            if( !sdtPr.Equals( that.sdtPr ) ) return false;

            return true;
        }

        public override int hashCode()
        {
            // Combined with a multiplier of 31 over the same fields equals compares; null XML
            // strings throw here.
            int hashCode = sdtPr.GetHashCode();
            hashCode = 31 * hashCode + sdtEndPr.GetHashCode();
            hashCode = 31 * hashCode + mode;
            hashCode = 31 * hashCode + ( ( populated ) ? 1 : 0 );
            return hashCode;
        }

        /// <summary>The xml of the sdtPr element, verbatim.</summary>
        protected internal String sdtPr;

        /// <summary>The xml of the element sdtEndPr, verbatim.</summary>
        protected internal String sdtEndPr;

        /// <summary>All content contains must have one of the the modes.</summary>
        protected internal int mode;

        /// <summary>Whether this element has had its contents populated.</summary>
        protected internal bool populated;

        // The run formatting and the paragraph the control was found in.
        private ElementChar charFormatting;

        private ElementPara para;

        [IKVM.Attributes.HideFromJava]
        protected ElementContentControlBase( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
        {
        }
    }
}
