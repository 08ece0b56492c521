using IKVM.Attributes;
using System;
using net.obteren.util.xml;


namespace net.obteren.document{


    /// <summary>
    /// This stores the XmlElement property of the object.  The fact it is dirty (has been modified) is 
    /// stored in this as well.
    /// </summary>

    [Serializable]
    public class XmlElementProperty:Property
    {
        private XmlElement value;
        private bool set;

        /// <summary>
        /// Returns the XmlElement value of this property.
        /// </summary>
        public virtual XmlElement getValue(){return this.value;}
        

        /// <summary>
        /// Sets the XmlElement value of this property and flags it as set.
        /// </summary>
        public virtual void setValue(XmlElement value)
        {
            // Any assignment counts as set, including null or the same element, so a later assign
            // will not overwrite it.
            this.value = value;
            this.set = true;
        }
        

        /// <summary>
        /// Constructs an XmlElement with no value.
        /// </summary>
        [LineNumberTable(new byte[] {159, 161, 104, 108, 103})]
        public XmlElementProperty(String tagName)
        {
            // Start with an empty element rather than null so reset can read the tag name back.
            value = new XmlElement(tagName);
            set = false;
        }
        

        /// <summary>
        /// Constructor - copies property of the input object to new Property.
        /// </summary>
        /// <param name="src">XmlElementProperty Object to construct new XmlElement from.  Cannot be null.</param>
        [LineNumberTable(new byte[] {159, 166, 104, 108, 108})]
        public XmlElementProperty(XmlElementProperty src)
        {
            // Shares the source's element instance rather than cloning it, so changes to the
            // element show in both properties.
            value = src.value;
            set = src.set;
        }
        

        /// <summary>
        /// Assigns the destination XmlElement from the source if the destination has not been set and the source has.
        /// </summary>
        /// <param name="src">XmlElementProperty to copy from.  Cannot be null.</param>
        [LineNumberTable(new byte[] {159, 172, 112, 142})]
        public virtual void  assign(XmlElementProperty src)
        {
            // Only fills a gap: a value already set here is kept even if the source differs.
            if (!set && src.set)
            {
                this.setValue(src.getValue());
            }
        }
        

        /// <summary>
        /// Assigns or merges the destination XmlElement from/with the source depending on the values.
        /// </summary>
        /// <param name="src">XmlElementProperty to copy from.  Cannot be null.</param>
        /// <param name="mode">The assign mode flags.  If COPY_NONE is set the value is not copied.
        /// </param>        
        [LineNumberTable(new byte[] {
            159, 185, 116, 161, 105, 132, 104, 143, 146, 98, 
            105, 108, 130, 123
        })]
        public virtual void  assign(XmlElementProperty src, int mode)
        {

            // calcAssignMode decides from both set flags and the mode whether anything happens; if
            // it declines, value and set stay untouched.
            if (!calcAssignMode(set, src.set, mode))
            {
                return ;
            }
            bool match;

            // When the mode does not ask for an equality check, the values are treated as
            // matching.
            if (!useEqual(mode))
            {
                match = true;
            }
            else if (value == null)
            {
                match = src.value == null;
            }
            else
            {
                // Uses the element's own equals, so this is a content comparison, unlike equals on
                // this class.
                match = value.equals(src.value);
            }

            bool done = false;
            // With COPY_NONE the value stays as it is, and only the set flag may change through
            // calcSet.
            if ((mode & COPY_NONE) == 0)
            {
                value = src.value;
                done = true;
            }

            // The new set flag depends on whether the values matched and whether a copy was done.
            set = calcSet(match, set, src.set, done, mode);

        }
        


        ///<summary>Reset is called to have the derived class return to it's begining state - 
        /// the way it looked right after it was constructed.
        /// </summary>
        [LineNumberTable(new byte[] {14, 123, 103})]
        public override void  reset()
        {
            XmlElementProperty mthis = this;
            // Keeps the tag name and drops any content, matching what the tag-name constructor
            // builds.
            mthis.value = value == null ? null : new XmlElement(value.getTagName());
            set = false;
        }
        
        [LineNumberTable(new byte[] {28, 108, 108})]
        public virtual void  setValue(XmlElementProperty src)
        {
            // Copies the set flag too, so an unset source leaves this unset even though the value
            // is replaced.
            value = src.value;
            set = src.set;
        }
        

        /// <returns> true if the value has been set</returns>
        public override Boolean isSet()
        {
            return set;
        }
        

        ///<summary>This sets the XmlElement of a property without flagging it as dirty (modified).  This is an internal call
        /// to Reports that should normally not be called by end users - setValue does a regular change and
        /// should be used in general by end developers. 
        /// </summary>
        /// <param name="value">XmlElement value of Property.</param>
        /// <seealso cref="setValue(XmlElement)">
        /// </seealso>
        public virtual void  setValueNoDirty(XmlElement value)
        {
            // The set flag is left as it was, so assign and isSet do not see this change.
            this.value = value;
        }


        /// <summary>
        /// Checks for equality.
        /// </summary>
        /// <param name="o">The <see cref="Object"/> to compare to.</param>
        /// <returns><see langword="true"/> if they are equal otherwise <see langword="false"/>.</returns>
        [LineNumberTable(new byte[] {
            41, 102, 147, 135, 112, 144
        })]
        public override Boolean equals(Object o)
        {
            XmlElementProperty mthis = this;

            if (this == o)
            {
                return true;
            }
            if (o == null || mthis.GetType() != o.GetType())
            {
                return false;
            }

            XmlElementProperty that = (XmlElementProperty) o;

            if (set != that.set)
            {
                return false;
            }
            // Compares element references, not content: two properties holding equal but distinct
            // elements are not equal.
            if (value != that.value)
            {
                return false;
            }


            return true;
        }
        
        [HideFromJava]
        protected XmlElementProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
        {
        }
    }
}
