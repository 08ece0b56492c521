using System;
using net.obteren.document.element.drawing;

namespace net.obteren.document.element
{
    /// <summary>
    ///     Represents an element with "absolute" position properties/. This includes the properties wrap mode,
    ///     position relative to the paragraph, anchor, position on the page, and space from text.
    ///     This is used for Floating Pictures and Text Boxes (which are positioned), and also use some of the
    ///     properties for specifying alignment.
    /// </summary>
    [Serializable]
    public abstract class ElementAbsPosition : ElementPosition
    {
        /// <summary>
        ///     Top of inline here.
        /// </summary>
        public java.lang.Integer top;

        /// <summary>
        ///     Left of inline here.
        /// </summary>
        public java.lang.Integer left;

        /// <summary>
        ///     Position horizontal is to. Default PositionHorizontal.HORZ_REL_CHAR.
        /// </summary>
        public HorzPositionRelativeProperty positionHorizontalRelative;

        /// <summary>
        ///     Position vertical is to. Default PositionHorizontal.VERT_REL_PARA.
        /// </summary>
        public VertPositionRelativeProperty positionVerticalRelative;

        /// <summary>
        ///     Position to align on. Default PositionHorizontalAlign.HORZ_LEFT.
        /// </summary>
        public HorzAlignProperty positionHorizontal;

        /// <summary>
        ///     Position to align on. Default PositionVerticalAlign.VERT_TOP.
        /// </summary>
        public VertAlignProperty positionVertical;

        /// <summary>
        ///     Padding around inline blocks. Default 0.
        /// </summary>
        public EdgeProperty padding;

        /// <summary>
        /// If this multiple blocks are in the same container, only one (the highest priority) can have a
        /// wrap other than inline (the others are forced to be inline). If w10:wrap is present, it is always used.
        /// otherwise priority is w10:wrap, mso:wrap, inline (zLayer for Pictures).
        /// </summary>
        public net.obteren.document.element.drawing.WrapProperty w10Wrap;

        /// <summary>
        /// If this multiple blocks are in the same container, only one (the highest priority) can have a
        /// wrap other than inline (the others are forced to be inline). If w10:wrap is not present, then this
        /// is used with msoWrap otherwise it is ignored. If both this and inline wrap are present, then
        /// inline wins (zLayer for Pictures).
        /// </summary>
        public net.obteren.document.element.drawing.WrapProperty msoWrap;

        /// <summary>
        /// True if allowed to overlap other floating elements (Picture only). Default false.
        /// </summary>
        public java.lang.Boolean allowOverlap;

        /// <summary>
        /// These defaults are shared static instances and are returned directly by the getters, so
        /// every element without its own value gets the same object.
        /// </summary>
        static readonly WrapProperty WRAP_INLINE = new WrapProperty(105);
        static readonly HorzPositionRelativeProperty defaultPositionHorizontalRelative =
            new HorzPositionRelativeProperty(0);
        static readonly HorzPositionRelativeProperty defaultPptxPositionHorizontalRelative =
            new HorzPositionRelativeProperty(2);
        static readonly VertPositionRelativeProperty defaultPositionVerticalRelative =
            new VertPositionRelativeProperty(0);
        static readonly VertPositionRelativeProperty defaultPptxPositionVerticalRelative =
            new VertPositionRelativeProperty(2);
        static readonly HorzAlignProperty defaultHorizontal =
            new HorzAlignProperty('!');
        static readonly VertAlignProperty defaultVertical =
            new VertAlignProperty('!');
        /// <summary>
        /// Left and right padding default to 180 and top and bottom to 0. getPadding() returns this
        /// shared instance when nothing is set, so callers must not change what they get back.
        /// </summary>
        static readonly EdgeProperty defaultPadding = new EdgeProperty(java.lang.Integer.valueOf(180),
            java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(180), java.lang.Integer.valueOf(0));

        protected internal bool createdFromTag;
        bool absPositioned;

        /// <summary>
        /// Returns the width of this element.
        /// </summary>
        /// <returns>the width</returns>
        public abstract int getWidth();

        /// <summary>
        /// Returns the height of this element.
        /// </summary>
        /// <returns>the height</returns>
        public abstract int getHeight();

        /// <summary>
        /// This flag makes any element count as absolutely positioned, whatever its type or wrap.
        /// </summary>
        public virtual void setAbsPositioned(bool value) {
            absPositioned = value;
        }


        /// <summary>
        /// Sees if two objects are equal.
        /// </summary>
        /// <param name="o">the other objects.</param>
        /// <returns>true if they are equal.</returns>
        public override bool equals(object o)
        {
            // Equality compares the stored fields, not the getters, so an unset value and a value
            // equal to its default count as different. allowOverlap, createdFromTag and
            // absPositioned play no part in equality.
            if (this == o)
                return true;
            // The exact runtime type must match, so a subclass instance never equals an instance
            // of its base class even when all fields agree.
            if (o == null || GetType() != o.GetType())
                return false;
            if (!base.equals(o))
                return false;

            var that = (ElementAbsPosition) o;

            if (top != null ? !top.equals(that.top) : that.top != null)
                return false;
            if (left != null ? !left.equals(that.left) : that.left != null)
                return false;
            if (positionHorizontalRelative != null ? !positionHorizontalRelative.equals(that.positionHorizontalRelative) : that.positionHorizontalRelative != null)
                return false;
            if (positionVerticalRelative != null ? !positionVerticalRelative.equals(that.positionVerticalRelative) : that.positionVerticalRelative != null)
                return false;
            if (positionHorizontal != null ? !positionHorizontal.equals(that.positionHorizontal) : that.positionHorizontal != null)
                return false;
            if (positionVertical != null ? !positionVertical.equals(that.positionVertical) : that.positionVertical != null)
                return false;
            if (padding != null ? !padding.equals(that.padding) : that.padding != null)
                return false;
            if (w10Wrap != null ? !w10Wrap.equals(that.w10Wrap) : that.w10Wrap != null)
                return false;
            if (msoWrap != null ? !msoWrap.equals(that.msoWrap) : that.msoWrap != null)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the left coordinate.
        /// </summary>
        /// <returns>the left</returns>
        public virtual int getLeft()
        {
            // An unset coordinate counts as 0, so getRect() still has a position for elements that
            // were never placed.
            return left != null ? left.intValue() : 0;
        }

        /// <summary>
        /// Returns the top coordinate.
        /// </summary>
        /// <returns>the top</returns>
        public virtual int getTop()
        {
            return top != null ? top.intValue() : 0;
        }

        /// <summary>
        /// Gets the WrapProperty. If there are both w10Wrap and msoWrap objects, we combine them
        /// (since AllowOverlap now needs to flow down to msoWrap even if we use w10Wrap).
        /// </summary>
        /// <returns>the WrapProperty to use.</returns>
        public virtual WrapProperty getWrap()
        {
            // With neither wrap set the default wrap is returned, so this method never returns
            // null as long as defaultWrap() does not.
            if (w10Wrap == null && msoWrap == null)
                return defaultWrap();

            if (w10Wrap == null)
                return msoWrap;

            if (msoWrap == null)
                return w10Wrap;

            // When both wraps are set, neither one is returned as is; they are merged so the
            // settings of each reach the caller, with w10Wrap not simply replacing msoWrap.
            return WrapProperty.combine(w10Wrap, msoWrap);
        }


        /// <summary>
        /// Returns the position to the left is placed relative to.
        /// If this position is not at the top-level, traverse the parents until we find a top-level container
        /// if we don't find one, return the default PositionHorizontalRelative value.
        /// </summary>
        /// <returns>the position to left of this object is relative to, assuming it's a valid top object, else
        /// value of PositionHorizontalRelative.HORZ_REL_CHAR</returns>
        public virtual HorzPositionRelativeProperty getPositionHorizontalRelative()
        {
            // This overload always uses the word-processing default when no value is set.
            // Presentation code must call the overload that takes a flag.
            return getPositionHorizontalRelative(false);
        }

        /// <summary>
        /// Returns the position the top is placed relative to.
        /// If this position is not at the top-level, traverse the parents until we find a top-level container
        /// if we don't find one, return the default PositionVerticalRelative value.
        /// </summary>
        /// <returns>the position the top of this object is relative to, assuming it's a valid top object, else
        /// value of PositionVerticalRelative.VERT_REL_PARA</returns>
        public virtual VertPositionRelativeProperty getPositionVerticalRelative()
        {
            return getPositionVerticalRelative(false);
        }


        /// <summary>
        /// Returns horizontal alignment of element.
        /// </summary>
        /// <returns>the alignment</returns>       
        public virtual HorzAlignProperty getPositionHorizontal()
        {
            if (positionHorizontal == null)
                return defaultHorizontal;

            // A value of '*' on a table means the alignment is taken from the table's own
            // properties each time it is asked for, so it follows later changes to those
            // properties. On any other element '*' is returned unchanged.
            if (positionHorizontal.getValue() == '*' && this is net.obteren.document.element.table.ElementTable)
                return ((net.obteren.document.element.table.ElementTable) this).getProps().getCalculatedAlignment();

            return positionHorizontal;
        }


        /// <summary>
        /// Returns vertical alignment of element.
        /// </summary>
        /// <returns>the alignment</returns>       
        public virtual VertAlignProperty getPositionVertical()
        {
            if (positionVertical == null)
                return defaultVertical;

            // Same rule as the horizontal case: on a table, '*' means the vertical alignment is
            // taken from the table's own properties.
            if (positionVertical.getValue() == '*' && this is net.obteren.document.element.table.ElementTable)
                return ((net.obteren.document.element.table.ElementTable)this).getProps().getCalculatedVerticalAlignment();

            return positionVertical;
        }

        /// <summary>
        /// Gets the position of this element - top, left, width and height as Rectangle.
        /// </summary>
        /// <returns>our position as a Rectangle</returns>
        public virtual RectangleInt getRect()
        {
            return new RectangleInt(getLeft(), getTop(), getWidth(), getHeight());
        }

        /// <summary>
        /// Word-processing and presentation documents use different defaults for an unset relative
        /// position. The isPptx flag picks between them, and an explicitly set value always wins.
        /// </summary>
        public virtual HorzPositionRelativeProperty getPositionHorizontalRelative(bool isPptx)
        {
            if (positionHorizontalRelative == null)
            {
                if (isPptx) return defaultPptxPositionHorizontalRelative;

                return defaultPositionHorizontalRelative;
            }
            return positionHorizontalRelative;
        }

        public virtual VertPositionRelativeProperty getPositionVerticalRelative(bool isPptx)
        {
            if (positionVerticalRelative == null)
            {
                if (isPptx) return defaultPptxPositionVerticalRelative;

                return defaultPositionVerticalRelative;
            }
            return positionVerticalRelative;
        }

        /// <summary>
        /// Returns the default WrapProperty.
        /// </summary>
        /// <returns>the WrapProperty to use as default. NEVER null.</returns>
        protected internal virtual WrapProperty defaultWrap()
        {
            // Subclasses can override this. isInline() and isAbsPositioned() both depend on it
            // when no wrap is set.
            return WRAP_INLINE;
        }


        public ElementAbsPosition()
        {
            createdFromTag = false;
            absPositioned = false;
        }

        /// <summary>
        /// Builds the position from its stored state; a property that is null stays unset, so its
        /// default applies.
        /// </summary>
        protected internal ElementAbsPosition(net.obteren.document.atweb.ElementAbsPositionFields fields)
            : base(fields)
        {
            top = fields.top;
            left = fields.left;
            positionHorizontalRelative = fields.positionHorizontalRelative;
            positionVerticalRelative = fields.positionVerticalRelative;
            positionHorizontal = fields.positionHorizontal;
            positionVertical = fields.positionVertical;
            padding = fields.padding;
            w10Wrap = fields.w10Wrap;
            msoWrap = fields.msoWrap;
            allowOverlap = fields.allowOverlap;
            createdFromTag = fields.createdFromTag != null && fields.createdFromTag.booleanValue();
            absPositioned = fields.absPositioned != null && fields.absPositioned.booleanValue();
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementAbsPosition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
        public static void __clinit()
        {
        }
 

        /// <summary>
        /// Clones the specified element position.
        /// </summary>
        /// <param name="src">the source position.</param>
        public ElementAbsPosition(ElementAbsPosition src) 
            : base(src)
        {
            createdFromTag = false;
            absPositioned = false;

            // The property objects are copied by reference, so the copy and its source share the
            // same instances.
            top = src.top;
            left = src.left;
            positionHorizontalRelative = src.positionHorizontalRelative;
            positionVerticalRelative = src.positionVerticalRelative;
            positionHorizontal = src.positionHorizontal;
            positionVertical = src.positionVertical;
            padding = src.padding;
            w10Wrap = src.w10Wrap;
            msoWrap = src.msoWrap;
            allowOverlap = src.allowOverlap;
            // The two flags were reset above and are then taken from the source here, so a clone
            // keeps the source's created-from-tag and positioned state.
            createdFromTag = src.createdFromTag;
            absPositioned = src.absPositioned;
        }

        /// <summary>
        /// Assigns a clone of another element position to this one. We don't assign the height and width because
        /// conceptually those aren't part of the position.
        /// </summary>
        /// <param name="src">the source ElementAbsPosition to clone.</param>
        public virtual void assign(ElementAbsPosition src) 
        {
            // Unlike assignProps, this also copies the base class's state and both flags.
            base.assign(src);

            top = src.top;
            left = src.left;
            positionHorizontalRelative = src.positionHorizontalRelative;
            positionVerticalRelative = src.positionVerticalRelative;
            positionHorizontal = src.positionHorizontal;
            positionVertical = src.positionVertical;
            padding = src.padding;
            w10Wrap = src.w10Wrap;
            msoWrap = src.msoWrap;
            allowOverlap = src.allowOverlap;
            createdFromTag = src.createdFromTag;
            absPositioned = src.absPositioned;
        }


        /// <summary>
        /// Assigns a clone of another element position's properties to this one. We don't assign the height and 
        /// width because  conceptually those aren't part of the position. Also, we don't assign createdFromTag 
        /// since our new layout mechanism relies on the following, and hence if you assign formats to a table 
        /// then it knows they are native.
        /// </summary>
        /// <param name="src">the source ElementAbsPosition to clone.</param>
        public virtual void assignProps(ElementAbsPosition src) 
        {
            // createdFromTag and absPositioned are left as they are, and so is the base class's
            // state; only the positioning properties are replaced.
            top = src.top;
            left = src.left;
            positionHorizontalRelative = src.positionHorizontalRelative;
            positionVerticalRelative = src.positionVerticalRelative;
            positionHorizontal = src.positionHorizontal;
            positionVertical = src.positionVertical;
            padding = src.padding;
            w10Wrap = src.w10Wrap;
            msoWrap = src.msoWrap;
            allowOverlap = src.allowOverlap;
        }

        /// <summary>
        /// Gets the entire rectangle needed to display this inline block once it has been positioned. If you use
        /// allowOverlaps (as paragraphs on it's side for text around vertical graphs), you can't add the element
        /// to the page if it overlaps anything already there. So we need to know the space here so none of our block
        /// overlaps it, even though the rest of the block may overlap.
        /// If this element overlaps anything, the block may not hit the parent boundaries.
        /// This really only applies to text computing the positions. The container of the elmement is responsible
        /// for getting this data from all the Elements it contains and forwarding it to the top most container
        /// for it to compute positions.
        /// </summary>
        /// <returns>the occupied rectangle</returns>
        public virtual RectangleInt getBlockPosition() 
        {
            // By default the block position and the taken position are both just the element's own
            // rectangle; subclasses can widen either one.
            return getRect();
        }

        /// <summary>
        /// Gets the entire rectangle for this element occupied by the element itself.
        /// If the element overlaps anything, the position will be moved to not overlap.
        /// This really only applies to text computing the positions. The container of the elmement is responsible
        /// for getting this data from all the Elements it contains and forwarding it to the top most container
        /// for it to compute positions.
        /// </summary>
        /// <returns>the occupied rectangle</returns>
        public virtual RectangleInt getTakenPosition() 
        {
            return getRect();
        }

        /// <summary>
        /// Returns the padding around this block (used for inlines only).
        /// </summary>
        /// <returns>the padding</returns>
        public virtual EdgeProperty getPadding()
        {
            if (padding == null)
                return defaultPadding;

            return padding;
        }

        /// <summary>
        /// Expands the padding (if needed) to accomadate the specified sizes.
        /// </summary>
        /// <param name="left">the left padding</param>
        /// <param name="top">the top padding</param>
        /// <param name="right">the rightpadding</param>
        /// <param name="bottom">the bottom padding</param>
        public virtual void setPadding(java.lang.Integer left, java.lang.Integer top, java.lang.Integer right, java.lang.Integer bottom)
        {
            // When padding is already set, the new values are applied to a duplicate and the field
            // is replaced. Any EdgeProperty that other elements share through assign or the copy
            // constructor keeps its old values.
            if (padding == null)
                padding = new EdgeProperty(left, top, right, bottom);
            else
                padding = padding.dupWithOverrides(left, top, right, bottom);
        }

        /// <summary>
        /// Gets the Microsoft specific Wrap property.
        /// </summary>
        /// <returns>the Wrap property</returns>
        public virtual WrapProperty getMsoWrap()
        {
            if (msoWrap != null)
                return msoWrap;

            return defaultWrap();
        }

        /// <summary>
        /// Gets the Office 2010 specific Wrap property.
        /// </summary>
        /// <returns>the Wrap property</returns>
        public virtual WrapProperty getW10Wrap()
        {
            if (w10Wrap != null)
                return w10Wrap;

            return defaultWrap();
        }

        /// <summary>
        /// Returns true if we are an inline block (rendered as part of the paragraph).
        /// </summary>
        /// <returns>true if we are an inline block (rendered as part of the paragraph).</returns>
        public virtual bool isInline()
        {
            // Type 105 is the code held by WRAP_INLINE, the default wrap, so an element with
            // neither w10Wrap nor msoWrap set counts as inline.
            return getWrap().getType() == WrapProperty.TYPE_INLINE;
        }

        /// <summary>
        /// Returns true if we are allowed to occupy the same position as other elements in line or floating.
        /// </summary>
        /// <returns>true if we are allowed to occupy the same position as other elements in line or floating.</returns>
        public virtual bool getAllowOverlap()
        {
            // Unset means no overlap, which matches the documented default of false.
            return allowOverlap != null ? allowOverlap.booleanValue() : false;
        }

        /// <summary>
        /// Checks if we were created from a DOCX tag rather than a manually created object.
        /// Note that if you assignProps a source position inlineBox Tag, then you are also created from a tag.
        /// This is primarily used to see if padding can be overridden when parsing. Parsing only gets called
        /// when the tag's data changes. When it does change, all the padding, positioning, etc is recalculated.
        /// This is necessary because what is parsed may not include other tags that need to modify the positioning.
        /// Note that when it is manually changed in the API we know that it does not need to be recalculated.
        /// </summary>
        /// <returns>true if it was created from an actual DOCX tag</returns>
        public virtual bool isCreatedFromTag()
        {
            return createdFromTag;
        }

        /// <summary>
        /// Checks if we were created from a DOCX tag rather than a manually created object.
        /// Note that if you assignProps a source position inlineBox Tag, then you are also created from a tag.
        /// This is primarily used to see if padding can be overridden when parsing. Parsing only gets called
        /// when the tag's data changes. When it does change, all the padding, positioning, etc is recalculated.
        /// This is necessary because what is parsed may not include other tags that need to modify the positioning.
        /// Note that when it is manually changed in the API we know that it does not need to be recalculated.
        /// </summary>
        /// <param name="createdFromTag">the creation status</param>
        public virtual void setCreatedFromTag(bool createdFromTag)
        {
            this.createdFromTag = createdFromTag;
        }


        public virtual bool isAbsPositioned() {
            if (absPositioned)
                return true;

            // For every element other than a picture, only the absPositioned flag makes it
            // positioned; its wrap is not consulted.
            if (!(this is ElementPict))
                return false;

            // getWrap() never returns null here, because with no wrap set it falls back to
            // defaultWrap(). The null check only matters if an override returns null.
            net.obteren.document.element.drawing.WrapProperty wrap = getWrap();
            // Only pictures are treated as absolutely positioned by their wrap alone; any wrap
            // other than inline (type 105) makes a picture positioned even when absPositioned was
            // never set.
            return !(wrap == null || wrap.getType() == WrapProperty.TYPE_INLINE);
        }

        /// <summary>
        /// Gets the hash code of this Position.
        /// </summary>
        /// <returns>the hash code</returns>
        public override int hashCode() 
        {
            // This uses the same fields as equals() and leaves out the same three, so equal
            // objects always get equal hash codes. Keep the two in step when adding a field.
            int result = base.hashCode();
            result = 31 * result + (top == null ? 0 : top.hashCode());
            result = 31 * result + (left == null ? 0 : left.hashCode());
            result = 31 * result + (positionHorizontalRelative == null ? 0 : positionHorizontalRelative.hashCode());
            result = 31 * result + (positionVerticalRelative == null ? 0 : positionVerticalRelative.hashCode());
            result = 31 * result + (positionHorizontal == null ? 0 : positionHorizontal.hashCode());
            result = 31 * result + (positionVertical == null ? 0 : positionVertical.hashCode());
            result = 31 * result + (padding == null ? 0 : padding.hashCode());
            result = 31 * result + (w10Wrap == null ? 0 : w10Wrap.hashCode());
            result = 31 * result + (msoWrap == null ? 0 : msoWrap.hashCode());

            return result;
        }
        
        /// <summary>
        /// Get a string representation for debug. NOTE: You really shouldn't call this in production code since
        /// Java handles the string construction whether needed or not.
        /// </summary>
        /// <returns>the debug string.</returns>
        public override String toString()
        {
            // allowOverlap, positionHorizontal and positionVertical do not appear in the debug
            // string.
            return new org.apache.commons.lang3.builder.ToStringBuilder(this)
                .append("left", left)
                .append("top", top)
                .append("w10Wrap", w10Wrap)
                .append("msoWrap", msoWrap)
                .append("padding", padding)
                .append("posX", positionHorizontalRelative)
                .append("posY", positionVerticalRelative)
                .appendSuper(base.toString())
                .toString();
        }

        /// <summary>
        /// Scale item.
        /// </summary>
        public override void scale(ElementSection section, double pct)
        {
            base.scale(section, pct);

            // Coordinates are rounded half up after scaling. For example, left 1000 at pct 0.3333
            // gives 333.3 + 0.5, which truncates to 333. Values that are unset stay unset instead
            // of becoming 0. Padding is not scaled here.
            if (left != null)
                left = java.lang.Integer.valueOf((int) (left.intValue() * pct + .5));
            if (top != null)
                top = java.lang.Integer.valueOf((int)(top.intValue() * pct + .5));
        }
    }
}
