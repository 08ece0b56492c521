using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace net.obteren.document.element
{
    /// <summary>
    /// Data for a document item that breaks an item (e.g. a page break, or a column break)
    /// in two.
    /// </summary>
    [Serializable]
    public partial class ElementBreak : Element, IElementParaBreak
    {
        /// <summary>
        /// Returns the break type of this element.
        /// </summary>
        /// <returns>the break type.</returns>
        public virtual int getBreak()
        {
            return breakType;
        }

        public ElementBreak(ElementBreak src)
            : base(src)
        {
            // All three break fields are copied. Equals compares exactly these, so a copy compares
            // equal to its source.
            breakType = src.breakType;
            inPrevPara = src.inPrevPara;
            inNextPara = src.inNextPara;
        }

        public virtual ElementBreak duplicate(int copyProps, int copyBody)
        {
            // Neither copyProps nor copyBody is consulted. The result is always a full copy made
            // through the copy constructor.
            return new ElementBreak(this);
        }

        /// <summary>
        /// Constructs a blank Data object.
        /// </summary>
        /// <param name="type"> the break type. </param>
        public ElementBreak(int type)
        {
            breakType = type;
        }

        /// <summary>
        /// Assigns this ElementBreak with the values in the argument.
        /// </summary>
        /// <param name="src"> the element to copy. </param>
        public virtual void assign(ElementBreak src)
        {
            // The base part is assigned first, and then the three break fields are overwritten, so
            // an assign leaves both levels matching src.
            base.assign(src);
            breakType = src.breakType;
            inPrevPara = src.inPrevPara;
            inNextPara = src.inNextPara;
        }

        /// <summary>
        /// Compares this ElementBreak with the argument and determines if the data is the same.
        /// </summary>
        /// <param name="o"> the object to compare to this. </param>
        /// <returns>true if this object and the argument contain the same data. </returns>
        public override bool equals(object o)
        {
            if (this == o)
                return true;
            // Comparing exact runtime types means an instance of a subclass never equals a plain
            // ElementBreak, even with identical field values.
            if (o == null || GetType() != o.GetType())
                return false;

            ElementBreak that = (ElementBreak) o;

            if (breakType != that.breakType)
                return false;
            if (inNextPara != that.inNextPara)
                return false;
            if (inPrevPara != that.inPrevPara)
                return false;

            return true;
        }

        /// <summary>
        /// Return a HashCode based on the data in the object.
        /// </summary>
        /// <returns>a HashCode for the object. </returns>
        public override int hashCode()
        {
            // The hash uses the same three fields as equals, so equal objects hash alike. For
            // example, type 1 with inPrevPara true and inNextPara false gives 1*31+1 = 32, then
            // 32*31+0 = 992.
            int result = breakType;
            result = 31 * result + (inPrevPara ? 1 : 0);
            result = 31 * result + (inNextPara ? 1 : 0);
            return result;
        }

        // ////////////////////////////////////////////////////////////////////////
        // public methods ////////////////////////////////////////////////////////
        /// <summary>
        /// Returns the type of element this is.<p/>
        /// 
        ///  </summary>
        /// <returns>The type of element. </returns>
        public override int getType()
        {
            // Element type code 1 identifies breaks to callers that switch on getType.
            return 1;
        }

        // general methods
        /// <summary>
        /// Sets the break type data or resulting action.
        /// </summary>
        /// <param name="breakType"> the new break type. </param>
        public virtual void setBreak(int breakType)
        {
            this.breakType = breakType;
        }

        /// <summary>
        /// Returns the inPrevPara data.<p/>
        /// </summary>
        /// <returns>the inPrevPara data, true or false. </returns>
        public virtual bool isInPrevPara()
        {
            return inPrevPara;
        }

        /// <summary>
        /// Sets the inPrevPara data indicating whether a macro or input that begins in an element previous to this should be
        /// processed by this break or not.
        /// </summary>
        /// <param name="inPrevPara"> the new value for inPrevPara. </param>
        public virtual void setInPrevPara(bool inPrevPara)
        {
            this.inPrevPara = inPrevPara;
        }

        /// <summary>
        /// Returns the inNextPara data.<p/>
        /// </summary>
        /// <returns>the inNextPara data, true or false. </returns>
        public virtual bool isInNextPara()
        {
            return inNextPara;
        }

        /// <summary>
        /// Sets the inNextPara data indicating whether a macro or input that continues on to a following element should be
        /// processed by this break or not.
        /// </summary>
        /// <param name="inNextPara"> the new value for inNextPara. </param>
        public virtual void setInNextPara(bool inNextPara)
        {
            // The flag is routed through an int and compared with zero. The stored result is the
            // same value that was passed in.
            int temp = inNextPara ? 1 : 0;
            this.inNextPara = temp != 0;
        }

        /// <summary>
        /// Returns true if this is a page break (hard page, soft page or break type 8).
        /// </summary>
        /// <returns>true if this is a page break. </returns>
        public virtual bool isPageBreak()
        {
            // Break codes 1, 2 and 8 count as page breaks. Code 8 is also soft, so it is the only
            // code that is both a page and a soft break.
            return (breakType == 1 || breakType == 2 || breakType == 8) ? true : false;
        }

        /// <summary>
        /// Returns true if this is a soft break.
        /// </summary>
        /// <returns>true if this is a soft break. </returns>
        public virtual bool isSoftBreak()
        {
            // Soft codes are 2, 3, 4, 5, 7 and 8. Codes 1 and 6 are the only hard codes checked
            // anywhere in this class.
            return (breakType == 7 || breakType == 3 || breakType == 5 || breakType == 2 || breakType == 4 || breakType == 8) ? true : false;
        }

        /// <summary>
        /// Returns true if this is a column break (hard column or soft column).
        /// </summary>
        /// <returns>true if this is a column break. </returns>
        public virtual bool isColumnBreak()
        {
            // Column breaks are 6 (hard) and 5 (soft). Code 5 is therefore both soft and a column
            // break.
            return (breakType == 6 || breakType == 5) ? true : false;
        }

        /// <summary>
        /// Returns true if this is a soft column break.
        /// </summary>
        /// <returns>true if this is a soft column break. </returns>
        public virtual bool isSoftColumnBreak()
        {
            return (breakType == 5) ? true : false;
        }

        /// <summary>
        /// Returns a String version of this object.
        /// </summary>
        /// <returns>A String version of this object. </returns>
        public override String toString()
        {
            switch (breakType)
            {
                case 1: return "{hardPage}";
                case 2: return "{softPage}";
                case 3: return "{softCell}";
                case 4: return "{softTable}";
                case 5: return "{softColumn}";
                case 6: return "{hardColumn}";
                case 7: return "{softBlock}";
            }
            // Any code without a case, including 8 and 0, falls through to the plain class name
            // rather than a braced tag.
            return "ElementBreak";
        }

        /// <summary>
        /// Return the queryable name of this element.
        /// </summary>
        /// <returns>the queryable name, "breaks" for breaks. </returns>
        public override String queryableName()
        {
            // Queries address every break under this one name, whatever its break type.
            return "breaks";
        }

        /// <summary>Constructs a Data object from the deserialized fields.</summary>
        /// <param name="fields">the deserialized values.</param>
        public ElementBreak(atweb.ElementBreakFields fields)
            : base(fields)
        {
            // A null field leaves the corresponding value at its default, so partially stored data
            // still builds an object.
            if (fields.breakType != null)
                breakType = fields.breakType.intValue();
            if (fields.inPrevPara != null)
                inPrevPara = fields.inPrevPara.booleanValue();
            if (fields.inNextPara != null)
                inNextPara = fields.inNextPara.booleanValue();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody) { return duplicate(copyProps, copyBody); }

        protected ElementBreak(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
