#pragma warning disable 1591

using java = global::java;
using ikvm = global::ikvm;
namespace net.obteren.document.element
{
    /// <summary>
    /// This represents paragraph elements.
    /// </summary>
    [global::System.Serializable()]
    [global::IKVM.Attributes.Implements(new string[] {
        "net.obteren.document.IElementBody",
        "net.obteren.document.element.IElementPageBreak",
        "net.obteren.document.ICachePropParent"})]
    public partial class ElementPara : global::net.obteren.document.element.ElementLine, global::net.obteren.document.IElementBody, global::net.obteren.document.element.IElementPageBreak, global::net.obteren.document.ICachePropParent
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void __clinit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            55, 232, 22, 236, 107, 104
        })]
        public ElementPara()
        {
            // startAt is set before ctor() runs so that every construction path leaves it at 1.
            startAt = new global::net.obteren.document.IntProperty(1);
            // ctor() builds body, props and rect and then calls reset(), which puts the bullet,
            // counters and flags back to their import defaults.
            ctor();
        }

        /// <returns> the paraProps property.
        /// </returns>
        //-----------------------------------------------
        public virtual global::net.obteren.document.element.ElementParaProps getProps()
        {
            return props;
        }

        /// <returns> the Body property of this element;
        /// note that if this element does not have a body,
        /// <code>null</code> will be returned.
        /// </returns>
        //----------------------------------------------
        public virtual global::net.obteren.document.ListBody getElementBody()
        {
            return body;
        }

        /// <returns> true if the element is "empty" - basically nothing can be drawn--
        /// this is for engine purposes only
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 212, 117, 98, 110, 98
        })]
        public virtual bool isEmpty()
        {
            // A missing or empty body counts as empty, so callers can treat an unbuilt paragraph
            // the same as a blank one.
            if (body == null || body.size() == 0)
                return true;
            // With more than one element there must be something other than the leading character,
            // so the paragraph can be drawn.
            if (body.size() > 1)
                return false;
            // With exactly one element the paragraph is empty only when that element is an
            // ElementChar. Any other lone element, such as a tag or a block, counts as content.
            return body.getFirst() is global::net.obteren.document.element.ElementChar;
        }

        /// <summary> copy constructor.
        /// param>src the <code>Element</code>
        /// to copy.
        /// throws>Exception
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            102, 233, 159, 167, 236, 160, 90, 108,
            108, 113, 108, 108, 108, 108, 108, 108,
            104, 113, 104, 145, 152, 108, 194, 215,
            115
        })]
        public ElementPara(global::net.obteren.document.element.ElementPara src, int copyProps, int copyBody) : 
            base(src)
        {
            // The copy constructor does not copy startAt; the copy always starts at 1.
            startAt = new global::net.obteren.document.IntProperty(1);
            bullet = src.bullet;
            bulletX = src.bulletX;
            // The rectangle is copied, not shared, so later layout of the copy cannot move the
            // source's bounding box.
            rect = new global::net.obteren.document.RectangleInt(src.rect);
            collapsed = src.collapsed;
            numLines = src.numLines;
            pageNum = src.pageNum;
            styleApplied = src.styleApplied;
            cacheValuesSaved = src.cacheValuesSaved;
            finalFormatProcessCount = src.finalFormatProcessCount;
            // The OpenXML property elements are copied only when the source has them. Otherwise
            // they stay null until lazyCreatePropProp() creates them on demand.
            if (src.pPr != null)
                pPr = new global::net.obteren.env.xml.TinyElementProperty(src.pPr);
            if (src.endParaRPr != null)
                endParaRPr = new global::net.obteren.env.xml.TinyElementProperty(src.endParaRPr);
            // Modes 0, 1, 2 and 3 assign props here. Any other copyProps value leaves props as
            // set by the base constructor.
            switch (copyProps)
            {
                case 0: {
                        // Mode 0 gives the copy fresh default properties owned by this paragraph
                        // instead of the source's formatting.
                        props = new global::net.obteren.document.element.ElementParaProps(this);
                    }
                    break;
                case 1: 
                case 2: 
                case 3: {
                        global::net.obteren.document.element.ElementParaProps.__clinit();
                        // Modes 1, 2 and 3 copy the source's properties into a new ElementParaProps
                        // owned by this paragraph, so edits to either paragraph do not leak into
                        // the other.
                        props = new global::net.obteren.document.element.ElementParaProps(this, src.props);
                    }
                    break;
            }
            // The body is copied last, after props and rect exist, because copyBody receives this
            // paragraph as the new parent. The copyBody value decides how much of the source body
            // is carried over.
            body = global::net.obteren.document.element.Element.copyBody(this, src.body, copyBody);
        }

        #pragma warning disable 0109

        /// <summary> Create a new Element which is identical in every way but for the reference id.
        /// param>copyProps how to copy the propertues - <code>Element.DUP_NONE</code>, <code>Element.DUP_PROPS</code>, <code>Element.DUP_XML</code>, <code>Element.DUP_PROPS_XML</code>
        /// param>copyBody how to copy the properties - <code>Element.BODY_NONE</code>, <code>Element.BODY_TEXT</code>, <code>Element.BODY_TO_TEXT</code>, <code>Element.BODY_CELL_PARTIAL</code>
        /// return>the copy</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(250)]
        public virtual global::net.obteren.document.element.ElementPara duplicate(int copyProps, int copyBody)
        {
            // duplicate() is the typed entry point for the copy constructor and uses the same
            // copyProps/copyBody rules.
            return new global::net.obteren.document.element.ElementPara(this, copyProps, copyBody);
        }

        /// <summary> Return the element bounding box (if one is available) in drawing units (twips),
        /// not pixels.
        /// 
        /// </summary> <returns>the bounding box
        /// </returns>
        public virtual global::net.obteren.document.RectangleInt getRect()
        {
            // The rectangle is live, not a copy. Callers that change it change this paragraph's
            // layout.
            return rect;
        }

        /// <summary> Get all the text (yes, elements like tabs not converted to a tab) as the user
        /// would see it.
        /// 
        /// </summary> <returns>  the text for this text run, so if the text run is empty, a zero length string will be returned.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 158, 102, 121, 103, 104, 116, 104,
            152, 130
        })]
        public virtual global::System.String getAllText()
        {
            // The text is built by walking the whole body with DocIterator, so text inside nested
            // elements is included in document order.
            global::java.lang.StringBuilder t = new global::java.lang.StringBuilder();
            global::net.obteren.document.DocIterator.__clinit();
            for (var it = new global::net.obteren.document.DocIterator(body); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = it.next();
                // Text runs are added exactly as stored.
                if (elem is global::net.obteren.document.element.ElementText)
                    t.append(((global::net.obteren.document.element.ElementText)elem).getText());
                else
                {
                    // Tags contribute their text after it is passed through XmlParser.encode.
                    // Elements that are neither text nor tags, such as breaks and blocks, add
                    // nothing, and an empty body gives a zero-length string.
                    if (elem is global::net.obteren.tags.BaseTag)
                        t.append(global::net.obteren.util.XmlParser.encode(((global::net.obteren.tags.BaseTag)elem).safeToText(), true));
                }
            }

            return t.toString();
        }

        /// <summary> Does all the creation work.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 204, 108, 108, 107, 103, 104
        })]
        private void  ctor()
        {

            // The body is created with this paragraph as its parent element, so elements added
            // later can reach the paragraph.
            body = new global::net.obteren.document.ListBody(this);
            props = new global::net.obteren.document.element.ElementParaProps(this);
            rect = new global::net.obteren.document.RectangleInt();
            cacheValuesSaved = false;
            // reset() runs last because it replaces props and zeroes rect, so both must already
            // exist.
            reset();
        }

        /// <summary> Copy properties from one element to this one for all common properties
        /// param>src the element to copy from.
        /// throws>Exception
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 4, 103, 137, 108, 140, 108, 108,
            108, 140, 113
        })]
        public virtual void  assign(global::net.obteren.document.element.ElementPara src)
        {
            // The base class copies its part first; then the paragraph properties and XML
            // properties are merged in with the given mode.
            base.assign(src);
            this.assign(src, 47);
            bullet = src.bullet;
            bulletX = src.bulletX;
            numLines = src.numLines;
            pageNum = src.pageNum;
            styleApplied = src.styleApplied;
            collapsed = src.collapsed;
            // The rect is copied, never shared, just as in the copy constructor.
            rect = new global::net.obteren.document.RectangleInt(src.rect);
        }

        /// <summary> Find the first occurance of a particular Tag in this paragraph.
        /// 
        /// </summary> <param name="tagType">tagType the tag to find, as defined in BaseTag.  If you want to find a marker,
        /// use BaseTag.W_MARKER.
        /// </param>
        /// <returns> the tag you're after.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 97, 127, 1, 118, 103, 98
        })]
        public virtual global::net.obteren.tags.BaseTag getTagOfType(int tagType)
        {
            // Only the top level of the body is scanned, unlike getAllText, which walks nested
            // elements. A tag inside a nested element is not found.
            for (global::java.util.Iterator it = getElementBody().iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                // The first matching tag in body order wins, and null comes back when none
                // matches.
                if (elem is global::net.obteren.tags.BaseTag && ((global::net.obteren.tags.BaseTag)elem).getXmlType() == tagType)
                    return (global::net.obteren.tags.BaseTag)elem;
            }

            return null;
        }

        /// <summary> Find the first occurance of a particular Element in this paragraph.
        /// 
        /// </summary> <param name="elemType">the element to find, as defined in Element.
        /// </param>
        /// <returns> the element you're after.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 119, 127, 1, 105, 98, 130
        })]
        public virtual global::net.obteren.document.element.Element getElementOfType(int elemType)
        {
            // Only the top level of the body is scanned. The first element whose getType() equals
            // elemType is returned, or null if none does.
            for (global::java.util.Iterator it = getElementBody().iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                if (elem.getType() == elemType)
                    return elem;
            }

            return null;
        }

        /// <summary> Reset the element to the original import state. Does not reset pagination.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 231, 102, 140, 107, 103, 103, 103,
            135, 103, 103
        })]
        public virtual void  reset()
        {
            // The layout values are cleared first, then the properties and counters go back to
            // their import defaults. pageNum and collapsed are reset here as well, although the
            // summary above says pagination is not reset.
            resetLayout();
            // Props is replaced rather than cleared, so earlier references to the old props object
            // no longer affect this paragraph.
            props = new global::net.obteren.document.element.ElementParaProps(this);
            // The default bullet is "*" until a bullet tag sets another one.
            bullet = "*";
            bulletX = 0;
            numLines = 1;
            pageNum = 1;
            styleApplied = false;
            collapsed = false;
            cacheValuesSaved = false;
        }

        /// <summary> Reset only the layout-based properties (rect, ...) - not the size and contents.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 183, 102, 107, 103, 103
        })]
        public override void resetLayout()
        {
            // Only layout data is cleared: rect, the line count and the final-format counter.
            // Body, props and bullet are kept.
            base.resetLayout();
            // The rect is zeroed in place, so anyone holding the rect from getRect() sees the
            // reset.
            rect.zero();
            numLines = 1;
            finalFormatProcessCount = 0;
        }

        /// <summary> Copy partial properties from one element to this one. This uses the same rules an
        /// import modifier uses.
        /// param>src the element to copy from.
        /// param>mode a combination of BaseTag.MODIFIER_ELEMENT, BaseTag.MODIFIER_HFILE, BaseTag.MODIFIER_BODY.
        /// throws>Exception
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 27, 145, 104, 102, 146, 104, 102,
            148
        })]
        public virtual void  assign(global::net.obteren.document.element.ElementPara src, int mode)
        {
            // Props are always merged. The XML property elements are merged only when the source
            // has them, so a source without pPr leaves this paragraph's pPr alone.
            props.assign(src.props);
            if (src.pPr != null)
            {
                // lazyCreatePropProp() ensures both pPr and endParaRPr exist before assign()
                // writes into them.
                lazyCreatePropProp();
                pPr.assign(src.pPr, mode);
            }

            if (src.endParaRPr != null)
            {
                lazyCreatePropProp();
                endParaRPr.assign(src.endParaRPr, mode);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 245, 104, 112, 104, 112
        })]
        private void  lazyCreatePropProp()
        {
            // Both property elements are created together, so after this call neither is null.
            // Callers that get one can rely on the other existing too.
            if (pPr == null)
                pPr = new global::net.obteren.env.xml.TinyElementProperty("a:pPr");
            if (endParaRPr == null)
                endParaRPr = new global::net.obteren.env.xml.TinyElementProperty("a:endParaRPr");
        }

        /// <summary> Return true if the paragraph contains ONLY break/parabreak elements (and
        /// element characters).
        /// 
        /// </summary> <returns>  true if there is at least one such element and nothing else but characters.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 88, 117, 98, 98, 127, 1, 191,
            9, 98, 130, 104, 98, 130
        })]
        public virtual bool isMetaOnly()
        {
            // An empty or missing body is not meta-only. At least one meta element is needed.
            if (body == null || body.size() == 0)
                return false;
            bool hasMeta = false;
            for (var it = body.iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                // Breaks, marks, mark ends and import start/end markers count as meta content.
                if (elem is global::net.obteren.document.element.ElementBreak || elem is global::net.obteren.document.element.ElementMark || elem is global::net.obteren.document.element.ElementMarkEnd || elem is global::net.obteren.document.element.ElementImportStart || elem is global::net.obteren.document.element.ElementImportEnd)
                    hasMeta = true;
                else
                {
                    // ElementChar is skipped without counting. Any other element means the
                    // paragraph has real content.
                    if (!(elem is global::net.obteren.document.element.ElementChar))
                        return false;
                }
            }

            // A body made only of ElementChar elements returns false, because no meta element was
            // seen.
            return hasMeta;
        }

        /// <returns> the previous pages <code>ElementParaInfo</code>. paragraph property
        /// </returns>
        //------------------------------------------------
        public virtual global::net.obteren.document.element.ElementPara getPreviousPage()
        {
            return previousPage;
        }

        /// <returns> the overwritted next elements <code>ElementParaInfo</code> paragraph property.
        /// </returns>
        //------------------------------------------------
        public virtual global::net.obteren.document.element.ElementPara getNextPage()
        {
            return nextPage;
        }

        /// <summary> Get the current starting point string. Note that for a TableCell, this value will
        /// be "cell" to follow XSLT's position() function which is only effective for a node
        /// set (TableCells) but not for Paragraphs.
        /// </summary> <returns>the current starting
        /// points in use
        /// </returns>
        public virtual global::net.obteren.document.IntProperty getStartAt()
        {
            return startAt;
        }

        /// <summary> Set the current starting point string for the start-at attribute.
        /// </summary>
        /// <param name="i">the starting point</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            10, 110
        })]
        public virtual void  setStartAt(int i)
        {
            // The existing IntProperty is updated in place, so anything holding the result of
            // getStartAt() sees the new value.
            startAt.setValue(i);
        }

        /// <summary> copy constructor.
        /// param>src the <code>ElementPara</code> to copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            68, 233, 9, 236, 121, 107, 103, 135,
            124, 139, 151, 105
        })]
        public ElementPara(global::net.obteren.document.element.ElementPara src) : 
            base(src)
        {
            // This copy constructor builds fresh members with defaults. It sizes the body to the
            // source body but does not copy the body's elements. It then overlays the source's
            // values through assign().
            startAt = new global::net.obteren.document.IntProperty(1);
            bullet = "*";
            numLines = 1;
            pageNum = 1;
            global::net.obteren.document.ListBody.__clinit();
            // The new body starts with room for as many elements as the source body has, and with
            // this paragraph as its parent. It is still empty after construction.
            body = new global::net.obteren.document.ListBody(src.body.size(), this);
            rect = new global::net.obteren.document.RectangleInt();
            global::net.obteren.document.element.ElementParaProps.__clinit();
            // Props are copied from the source here and then merged again by assign(); both steps
            // use this paragraph's own props object.
            props = new global::net.obteren.document.element.ElementParaProps(this, src.props);
            // assign() also copies the bullet, counters, flags and rect.
            assign(src);
        }

        /// <summary> Create a paragraph with a copy of the passed paragraph properties.
        /// param>paraProps the properties to copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            87, 232, 159, 182, 236, 160, 75, 102,
            109, 103
        })]
        public ElementPara(global::net.obteren.document.element.ElementParaProps paraProps)
        {
            startAt = new global::net.obteren.document.IntProperty(1);
            // ctor() creates default props, which are then replaced by a copy of paraProps owned
            // by this paragraph. The caller's object is not stored.
            ctor();
            props = new global::net.obteren.document.element.ElementParaProps(this, paraProps);
            pageNum = 1;
        }

        /// <summary> Find the a particular Tag in this paragraph.
        /// 
        /// </summary> <param name="tag">tag the tag to find
        /// </param>
        /// <returns> the tag you're after.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 73, 127, 1, 108, 98, 130
        })]
        public virtual bool containsTag(global::net.obteren.tags.BaseTag tag)
        {
            for (global::java.util.Iterator it = getElementBody().iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                // This compares references, not values. An equal but separate tag does not count,
                // and only the top level of the body is checked.
                if (elem is global::net.obteren.tags.BaseTag && elem == tag)
                    return true;
            }

            return false;
        }

        /// <summary> Check if the paragraph contains a particular Tag.
        /// 
        /// </summary> <param name="tagType">the tag to find, as defined in BaseTag.   If you want to find a marker,
        /// use BaseTag.W_MARKER.
        /// </param>
        /// <returns> true if there is an instance of the tag in this paragraph.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(202)]
        public virtual bool containsTagOfType(int tagType)
        {
            // This follows the same top-level, first-match rules as getTagOfType.
            return getTagOfType(tagType) != null;
        }

        /// <summary> Check if paragraph contains a particular Element.
        /// 
        /// </summary> <param name="elemType">the element to find, as defined in Element.
        /// </param>
        /// <returns> true if there is an instance of the element in this paragraph.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(224)]
        public virtual bool containsElementOfType(int elemType)
        {
            // This follows the same top-level, first-match rules as getElementOfType.
            return getElementOfType(elemType) != null;
        }

        /// <summary> Set the previous page element. Normally an application will not call this method.
        /// param>null it means no previous page exists for this paragraph.
        /// Otherwise, this parameter is expected to be an <code>ElementParaInfo</code>
        /// paragraph.</summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 156, 108
        })]
        public virtual void  setPreviousPage(global::net.obteren.document.element.Element previous)
        {
            // The cast throws if a non-null element that is not an ElementPara is passed. Null is
            // allowed and means there is no previous page.
            previousPage = (global::net.obteren.document.element.ElementPara)previous;
        }

        /// <summary> Store the next overwritted elements as this paragraph <code>ElementParaInfo</code>
        /// element.
        /// param>next The overwritted element, always expected to
        /// be a paragraph element</summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 176, 108
        })]
        public virtual void  setNextPage(global::net.obteren.document.element.Element next)
        {
            // The cast throws if a non-null element that is not an ElementPara is passed. Null
            // clears the link.
            nextPage = (global::net.obteren.document.element.ElementPara)next;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(312)]
        public override int hashCode()
        {
            // The hash combines the base hash with props, which fits equals() also comparing
            // props. Since props is mutable, changing the formatting changes the hash.
            return base.hashCode() ^ props.hashCode();
        }

        /// <summary> Recalculate the element bounding box. The X coordinates are adjusted relative to the
        /// current left and top margins of the current section.
        /// </summary>
        /// <param name="calculateX">calculateX True if the X coordinate should be recalculated.
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 60, 162, 111, 99, 137, 113, 145
        })]
        public virtual void  recalcRect(bool calculateX)
        {
            // The rectangle is measured from the body with this paragraph as the owner.
            global::net.obteren.document.RectangleInt newRect = body.calcRectangle(this, 0, false);
            if (calculateX)
            {
                // With calculateX the whole rect is replaced, including x and width.
                rect = newRect;
            }
            else
            {
                // Without calculateX only the vertical extent is updated, so the horizontal
                // position and width set earlier by layout are kept.
                rect.y = newRect.y;
                rect.height = newRect.height;
            }
        }

        /// <summary> Report whether obj is an element that is identical to this element, not including ID.
        /// param>obj the object to compare.</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 50, 104, 130, 135, 105, 130, 115,
            130, 110, 162, 115, 130, 120, 226, 72
        })]
        public override bool equals(object obj)
        {
            // Anything that is not an ElementPara, including null, is unequal.
            if (!(obj is global::net.obteren.document.element.ElementPara))
                return false;
            global::net.obteren.document.element.ElementPara para = (global::net.obteren.document.element.ElementPara)obj;
            // The checks go from cheap to expensive, and the body list comparison comes last.
            // Layout state (numLines, rect) is part of equality, so two paragraphs with the same
            // content can compare unequal after different layouts.
            if (!base.equals(obj))
                return false;
            if (!props.equals(para.props))
                return false;
            if (para.numLines != numLines)
                return false;
            if (!rect.equals(para.rect))
                return false;
            // The body is compared as a list, element by element in order, using each element's
            // equals().
            if (!body.equals(((global::net.obteren.document.element.ElementPara)obj).body))
                return false;
            return true;
        }

        // The type code for paragraphs. getElementOfType and the type switches compare against
        // these codes.
        public override int getType()
        {
            return TYPE_PARA;
        }

        /// <returns> number of twips the line is for this paragraph with the specified indexes -
        /// only valid when paragraph is on a valid page and typed (set with setParaType).
        /// 
        /// param>sect the current section
        /// param>columnNum the column number we're able to draw on
        /// param>isColumnable true if the paragraph is allowed to be in columns, false if the paragraph must be out of
        /// the columns (like a full header/footer)
        /// param>firstLine true if we want the "first line" else we want the "wrapped line".
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 23, 69, 100, 112, 140, 191, 10,
            118, 123, 123, 127, 2, 121, 103, 133,
            127, 18, 120, 121, 120, 217
        })]
        public virtual int getLineWidth(global::net.obteren.document.element.ElementSection sect, bool isColumnable, int colOn, global::net.obteren.document.element.table.ElementTable table, global::net.obteren.document.element.table.ElementRow row, global::net.obteren.document.element.table.ElementCell cell, bool firstLine)
        {
            // Width is in twips. A cell gives its inner width. Otherwise a columnable paragraph in
            // a section with columns gets its column's width. Otherwise the section text width is
            // used. The line indent for the first or wrapped line is then subtracted.
            int width;
            if (cell != null)
            {
                if (!cell.getProps().getCalculatedTextDirection().isVertical())
                {
                    // Example: a cell 3000 twips wide, with padding 100 on each side and 15-twip
                    // left and right borders, leaves 3000 - 200 - 30 = 2770 before the indent.
                    width = cell.getProps().getWidthTwips() - cell.getProps().getCalculatedPadding().getLeft() - cell.getProps().getCalculatedPadding().getRight();
                    // Nil borders are skipped, so only real borders take width.
                    if (!cell.getProps().getCalculatedBorder().getLeft().isNil())
                        width -= cell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
                    if (!cell.getProps().getCalculatedBorder().getRight().isNil())
                        width -= cell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
                }
                else
                {
                    // For vertical text the line runs along the cell's height, so the height of
                    // the cell rectangle is used as the width.
                    global::net.obteren.env.TRAP.trap(cell.isFirstVertMerged() && cell.getRect() != null);
                    global::net.obteren.env.TRAP.trap(!cell.isFirstVertMerged() || cell.getRect() == null);
                    // The cell's own rect is used only for the first cell of a vertical merge that
                    // already has a rect. In every other case the rect is computed from the table
                    // using the row and cell indexes.
                    global::net.obteren.document.RectangleInt cellRect = (!cell.isFirstVertMerged() || cell.getRect() == null) ? table.getCellRect(table.rowToInd(row), row.cellToInd(cell), global::net.obteren.document.element.table.ElementTable.RECT_AREA.TEXT) : cell.getRect();
                    width = cellRect.height;
                }
            }
            else if (isColumnable && sect.getColumns().isColumns())
                width = sect.getColumns().getColumn(global::java.lang.Math.min(colOn, sect.getColumns().getNumColumns() - 1)).getWidth();
            else
                width = sect.getTextWidth();
            // The indent is subtracted in every branch. A large indent can make the result zero or
            // negative.
            width -= props.getCalculatedIndent().getLineIndentWidth(firstLine);
            return width;
        }

        /// <returns> the height of an empty paragraph - this is either the height of the first character on the
        /// paragraph, or the bullet if no characters are in the paragraph.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 137, 127, 31, 99, 98
        })]
        public virtual int getEmptyHeight()
        {
            // The leading ElementChar is used when there is one. Otherwise the bullet's run
            // properties are used.
            global::net.obteren.document.element.ElementChar elem = ((body.size() > 0) && (body.getFirst() is global::net.obteren.document.element.ElementChar)) ? (global::net.obteren.document.element.ElementChar)body.getFirst() : props.getBulletRunProps();
            // With neither a leading char nor bullet run properties, the empty height is 0.
            if (elem == null)
                return 0;
            // Example: a calculated font size of 24 gives 24 * 20 / 2 = 240. The integer division
            // drops any remainder.
            return (elem.getCalculatedFontSize() * 20) / 2;
        }

        /// <param name="pPr">ppr the OpenXML pPr property element for this element</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 147, 102, 110
        })]
        public virtual void  setPPr(global::net.obteren.env.xml.TinyElement pPr)
        {
            // Creating both property elements first means setValue never runs on null.
            lazyCreatePropProp();
            this.pPr.setValue(pPr);
        }

        /// <returns> the OpenXML pPr property element for this element
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 154, 102
        })]
        public virtual global::net.obteren.env.xml.TinyElementProperty getPPr()
        {
            // A getter that creates on demand: it never returns null, and the first call allocates
            // both property elements.
            lazyCreatePropProp();
            return pPr;
        }

        /// <param name="pPr">the OpenXML endParaRPr property element for this element</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 161, 102, 110
        })]
        public virtual void  setEndParaRPr(global::net.obteren.env.xml.TinyElement pPr)
        {
            lazyCreatePropProp();
            this.endParaRPr.setValue(pPr);
        }

        /// <returns> the OpenXML endParaRPr property element for this element
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            161, 168, 102
        })]
        public virtual global::net.obteren.env.xml.TinyElementProperty getEndParaRPr()
        {
            lazyCreatePropProp();
            return endParaRPr;
        }

        /// <summary> return the twips at which tht first line of the paragraph should start drawing.
        /// param>bulletTwips twips of the bullet
        /// return>the twips</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(566)]
        public virtual int getLineStart(int bulletTwips)
        {
            // The first line starts at the first-line indent plus the bullet width, moved forward
            // to the next tab stop or the default stop. Null is passed as the argument to
            // getCalculatedTabList.
            return getProps().getCalculatedTabList(null).getNextTabOrDefault(getProps().getCalculatedIndent().calculateFirst() + bulletTwips).getPosition();
        }

        /// <returns> the collapsed
        /// </returns>
        //------------------------------------------------
        public virtual bool isCollapsed()
        {
            return collapsed;
        }

        /// <summary> The collapsed to set.
        /// </summary>
        /// <param name="collapsed">the collapsed</param>
        public virtual void  setCollapsed(bool collapsed)
        {
            this.collapsed = collapsed;
        }

        /// <returns> the nLines property.
        /// </returns>
        //-----------------------------------------------
        public virtual int getNumLines()
        {
            return numLines;
        }

        /// <param name="numLines">The nLines to set.</param>
        public virtual void  setNumLines(int numLines)
        {
            this.numLines = numLines;
        }

        /// <returns> the pageNum property.
        /// </returns>
        //-----------------------------------------------
        public virtual int getPageNum()
        {
            return pageNum;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 4, 109
        })]
        public override void  stripSoftElements()
        {
            body.stripSoftElements();
        }

        /// <summary> Set a result into the element.
        /// param>fd the calculated information for the field
        /// param>elem the char that was the source of the field
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 15, 108
        })]
        public virtual void  setResult(global::net.obteren.document.element.field.ElementField.FieldData fd, global::net.obteren.document.element.ElementChar elem)
        {
            // Only the section page number from the field data is stored. The source char is not
            // used.
            pageNum = fd.getSectionPageOn();
        }

        /// <returns> the styleApplied property.
        /// </returns>
        //-----------------------------------------------
        public virtual bool isStyleApplied()
        {
            return styleApplied;
        }

        /// <summary> the styleApplied to set.
        /// </summary>
        /// <param name="styleApplied">the styleApplied</param>
        public virtual void  setStyleApplied(bool styleApplied)
        {
            this.styleApplied = styleApplied;
        }

        /// <returns> the bullet as a string (for a &lt;Bullet tag) or a character (for a &lt;WBullet tag) or null.
        /// </returns>
        public virtual global::System.String getBullet()
        {
            return bullet;
        }

        /// <param name="bullet">bullet the bullet as a string (for a &lt;Bullet tag) or a character (for a &lt;WBullet tag)</param>
        public virtual void  setBullet(global::System.String bullet)
        {
            this.bullet = bullet;
        }

        /// <returns> the bulletX; the x location to draw the bullet at (relative to the
        /// element start).</returns>
        public virtual int getBulletX()
        {
            return bulletX;
        }

        /// <param name="xPos">xPos the bulletX; the x location to draw the bullet at (relative to the element start)</param>
        public virtual void  setBulletX(int xPos)
        {
            bulletX = xPos;
        }

        /// <summary> Determines if paragraph is allow to be shown on a single line (assumes it is).</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 76, 119, 108, 255, 31, 72, 130,
            101, 130, 101
        })]
        public virtual bool canBeSingleLine()
        {
            // Only the listed element type codes allow a single line. Any other type makes the
            // method return false at once.
            for (var it = body.iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                switch (elem.getType())
                {
                    case TYPE_CHAR: 
                    case TYPE_EOLN: 
                    case TYPE_TAB: 
                    case TYPE_TEXT: 
                    case TYPE_LINK: 
                    case TYPE_LINK_END: 
                    case TYPE_SYMBOL: 
                        break;
                    default: 
                        {
                            // The trap is hit on every element type outside the allowed set.
                            global::net.obteren.env.TRAP.trap();
                            return false;
                        }
                }
            }

            return true;
        }

        /// <summary> Determines if paragraph is allow to be shown on a single line (assumes it is).</summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 99, 119, 108, 255, 24, 71, 130,
            101, 130, 101
        })]
        public virtual bool isSingleLine()
        {
            // This allows the same set as canBeSingleLine except type 4.
            for (var it = body.iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                switch (elem.getType())
                {
                    case TYPE_CHAR: 
                    case TYPE_TAB: 
                    case TYPE_TEXT: 
                    case TYPE_LINK: 
                    case TYPE_LINK_END: 
                    case TYPE_SYMBOL: 
                        break;
                    default: 
                        {
                            global::net.obteren.env.TRAP.trap();
                            return false;
                        }
                }
            }

            return true;
        }

        /// <summary> Get an element to get run properties from to create the LineIndent for the first char of the line.
        /// </summary>
        /// <returns>the element, or null.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 121, 127, 1, 113, 101, 116, 108,
            104, 103, 98
        })]
        public virtual global::net.obteren.document.element.ElementChar getInitialRunProps()
        {
            // This is the usual case: the body starts with its ElementChar.
            if (body.size() > 0 && (body.getFirst() is global::net.obteren.document.element.ElementChar))
                return (global::net.obteren.document.element.ElementChar)body.getFirst();
            // The trap marks the case where the first element is not a char. The first char
            // anywhere in the top level is then used, and if there is none, the bullet run
            // properties, which may be null.
            global::net.obteren.env.TRAP.trap();
            for (var it = body.iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                if (elem is global::net.obteren.document.element.ElementChar)
                    return (global::net.obteren.document.element.ElementChar)elem;
            }

            return props.getBulletRunProps();
        }

        /// <param name="paraBrdr">paraBrdr another paragraph with its borders set.</param>
        /// <returns>true if the top/bottom/left/right borders match.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 140, 127, 12, 127, 8, 127, 8,
            255, 11, 61
        })]
        public virtual bool matchingBorders(global::net.obteren.document.element.ElementPara paraBrdr)
        {
            // All four calculated borders must be equal. The other paragraph's borders are
            // compared through its own calculated properties.
            return (getProps().getCalculatedBorder().getBottom().equals(paraBrdr.getProps().getCalculatedBorder().getBottom()) && getProps().getCalculatedBorder().getLeft().equals(paraBrdr.getProps().getCalculatedBorder().getLeft()) && getProps().getCalculatedBorder().getRight().equals(paraBrdr.getProps().getCalculatedBorder().getRight()) && getProps().getCalculatedBorder().getTop().equals(paraBrdr.getProps().getCalculatedBorder().getTop()));
        }

        /// <param name="paraBrdr">paraBrdr another paragraph with its background set.</param>
        /// <returns>true if the background color and pattern match.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 151, 108, 108, 124, 62
        })]
        public virtual bool matchingBackground(global::net.obteren.document.element.ElementPara paraBrdr)
        {
            global::net.obteren.document.Background my = getProps().getCalculatedBackground();
            global::net.obteren.document.Background them = paraBrdr.getProps().getCalculatedBackground();
            // This is false when this paragraph has no background color or pattern, even if the
            // other one also has none. Two unset backgrounds therefore never match.
            return (my.getColorBackground() != null && my.getColorBackground().equals(them.getColorBackground()) && my.getColorPattern() != null && my.getColorPattern().equals(them.getColorPattern()));
        }

        /// <summary> Convert to string (mainly for debugging.
        /// 
        /// </summary> <returns> THIS
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 164, 159, 78, 104, 159, 4
        })]
        public override global::System.String toString()
        {
            // The ",nLines:" part is left out when numLines is 0.
            var buf = new global::java.lang.StringBuffer(new global::java.lang.StringBuilder().append("para:").append(getReferenceId()).append(props.toString()).append((numLines == 0) ? "" : (",nLines:" + numLines)).toString());
            // The rect is added only when one exists.
            if (rect != null)
                buf.append(",rect[").append(rect.toString()).append(']');
            return buf.toString();
        }

        /// <summary> Simplest possible HTML -- does not support lists, images, or styles.
        /// 
        /// </summary> <returns> simple HTML
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 177, 102, 140, 124, 103, 104, 148,
            104, 142, 104, 152, 133, 108
        })]
        public virtual global::System.String simpleHTML()
        {
            // The output is one <p> element. End-of-line elements become <br/>, and other
            // non-text, non-tag elements are dropped.
            var b = new global::java.lang.StringBuilder();
            b.append("<p>");
            global::net.obteren.document.DocIterator.__clinit();
            for (var it = new global::net.obteren.document.DocIterator(body); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = it.next();
                // Text is escaped for HTML as it is (XmlParser.encode would trim the spaces at
                // the ends of each run), while tag text is passed through XmlParser.encode.
                if (elem is global::net.obteren.document.element.ElementText)
                    b.append(global::net.obteren.format.htm.BaseOutputBuilder.escape(((global::net.obteren.document.element.ElementText)elem).getText()));
                else
                {
                    if (elem is global::net.obteren.document.element.ElementEoln)
                        b.append("<br/>");
                    else
                    {
                        if (elem is global::net.obteren.tags.BaseTag)
                            b.append(global::net.obteren.util.XmlParser.encode(((global::net.obteren.tags.BaseTag)elem).safeToText(), true));
                    }
                }
            }

            b.append("</p>");
            return b.toString();
        }

        /// <summary> Check if paragraph starts with text.
        /// </summary>
        /// <returns> true if there is an element of text which does not follow any overlaying elements.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 220, 118, 98, 127, 1, 104, 98,
            104, 98, 98
        })]
        public virtual bool startsWithText()
        {
            // Fewer than two elements cannot hold both the leading char and some text.
            if (body == null || body.size() < 2)
                return false;
            for (var it = body.iterator(); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = (global::net.obteren.document.element.Element)it.next();
                // The first text or block reached decides the result. Other elements before it are
                // passed over.
                if (elem is global::net.obteren.document.element.ElementText)
                    return true;
                if (elem is global::net.obteren.document.element.ElementBlock)
                    return false;
            }

            return false;
        }

        /// <returns> whether it is a mark only (there is a mark, but nothing but chars -
        /// MarkStarts and MarkEnds don't count, only actual WMarkers).
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 232, 110, 162, 122, 63, 4
        })]
        public virtual bool isMarkOnly()
        {
            // A mark-only paragraph has exactly two elements: the leading char followed by a mark
            // or mark end.
            if (body.size() != 2)
                return false;
            return ((body.get(0) is global::net.obteren.document.element.ElementChar) && ((body.get(1) is global::net.obteren.document.element.ElementMark) || (body.get(1) is global::net.obteren.document.element.ElementMarkEnd)));
        }

        /// <summary> Check if paragraph has at least one block.
        /// </summary>
        /// <returns> true if there are one or more blocks in the body.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            162, 244, 117, 98, 121, 103, 104, 98,
            98
        })]
        public virtual bool hasBlocks()
        {
            // An empty or missing body has no blocks.
            if (body == null || body.size() == 0)
                return false;
            global::net.obteren.document.DocIterator.__clinit();
            // DocIterator also reaches nested elements, so blocks inside other elements are found.
            for (var it = new global::net.obteren.document.DocIterator(body); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = it.next();
                if (elem is global::net.obteren.document.element.ElementBlock)
                    return true;
            }

            return false;
        }

        /// <summary> Check if paragraph containts one or more text block with wrapping.
        /// </summary>
        /// <returns> true if there are one or more such blocks in the body.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 2, 117, 98, 121, 103, 104, 108,
            127, 2, 130, 98
        })]
        public virtual bool hasTextFlowBlocks()
        {
            if (body == null || body.size() == 0)
                return false;
            global::net.obteren.document.DocIterator.__clinit();
            for (var it = new global::net.obteren.document.DocIterator(body); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = it.next();
                if (elem is global::net.obteren.document.element.ElementBlock)
                {
                    global::net.obteren.document.element.drawing.WrapProperty wrap = ((global::net.obteren.document.element.ElementBlock)elem).getWrap();
                    // A block counts only when it has a wrap type that is neither 'n' nor 'h'. A
                    // block with no wrap or no type does not count.
                    if (wrap != null && wrap.hasType() && wrap.getType() != 'n' && wrap.getType() != 'h')
                        return true;
                }
            }

            return false;
        }

        /// <summary> Check if paragraph contains any top/bottom blocks.
        /// 
        /// </summary> <returns> the block if paragraph contains any top/bottom blocks
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 22, 117, 130, 143, 98, 124, 103,
            107, 109, 162, 104, 105, 127, 9, 99,
            133, 159, 9, 227, 69, 101
        })]
        public virtual global::net.obteren.document.element.ElementBlock getTopBottomBlock()
        {
            if (body == null || body.size() == 0)
                return null;
            // When the paragraph has a parent of type 58, blocks with status 1 are skipped.
            bool noTBOnDynamicSect = getParentOfType(58) != null;
            global::net.obteren.document.element.ElementBlock block = null;
            global::net.obteren.document.DocIterator.__clinit();
            for (var it = new global::net.obteren.document.DocIterator(body); it.hasNext(); )
            {
                global::net.obteren.document.element.Element elem = it.next();
                if (elem is global::net.obteren.document.element.ElementBlock)
                {
                    if (noTBOnDynamicSect && elem.getStatus() == FF_STATUS_NEXT_PAGE)
                        continue;
                    global::net.obteren.document.element.ElementBlock blk = (global::net.obteren.document.element.ElementBlock)elem;
                    global::net.obteren.document.element.drawing.WrapProperty wrap = blk.getWrap();
                    if (wrap != null)
                    {
                        if ((wrap.hasType() && wrap.getType() == 'b') || wrap.getType() == 't')
                        {
                            // The first top/bottom block found is used unless a later one reaches
                            // lower.
                            if (block == null)
                                block = blk;
                            else
                            {
                                // Example: a block at y 100 with height 50 ends at 150 and
                                // replaces one that ends at 120. When the bottom edges are equal,
                                // the earlier block is kept.
                                if (blk.getYPos() + blk.getExtent().getHeight() > block.getYPos() + block.getExtent().getHeight())
                                    block = blk;
                            }
                        }
                    }
                }
            }

            return block;
        }

        /// <summary> Check if paragraph is empty or contains nothings but spaces.
        /// 
        /// </summary> <returns> true if this is an empty paragraph
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 58, 117, 98, 113, 98, 115, 118,
            114, 127, 40, 132, 98, 130, 98, 98,
            226, 53, 233, 78, 130
        })]
        public virtual bool isEmptyHTML()
        {
            // This is similar to isEmpty, but text runs made only of spaces also count as empty.
            if (body == null || body.size() == 0)
                return true;
            if (body.size() > 1)
            {
                bool hasMeta = false;
                // The loop starts at index 1, so the first element is not checked. Every later
                // element must be an ElementText made only of space characters.
                for (int ind = 1; ind < body.size(); ind++)
                {
                    if (!(body.get(ind) is global::net.obteren.document.element.ElementText))
                        return false;
                    global::net.obteren.document.element.ElementText et = (global::net.obteren.document.element.ElementText)body.get(ind);
                    global::System.String s = et.getText();
                    // Only the ' ' character is removed before the length check. Tabs and other
                    // whitespace count as content.
                    if (s.Replace(" ", "").Length != 0)
                        return false;
                    hasMeta = true;
                }

                return hasMeta;
            }

            // A single element is empty only if it is an ElementChar.
            return (body.getFirst() is global::net.obteren.document.element.ElementChar);
        }

        /// <summary> Check if paragraph contains nothings but break.
        /// 
        /// </summary> <returns> true if this is basically an empty paragraph with a break
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(988)]
        public virtual bool isBreakOnly()
        {
            // The paragraph must hold only meta elements and the leading char, and a break must
            // follow it.
            if (isMetaOnly() && isBreakFollowing())
                return true;
            return false;
        }

        /// <summary> Analyze an element that represents it at it's natural properties, and set all the properties that
        /// are <i>different</i> to be <i>explicit</i> -- <i>except for the calculated ones</i>.
        /// </summary>
        /// <param name="desiredProperties">the element with natural properties.
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 119, 120
        })]
        public override void  setDiffAsExplicit(global::net.obteren.document.element.Element desiredProperties)
        {
            // The cast throws if desiredProperties is not an ElementPara.
            getProps().setDiffAsExplicit(((global::net.obteren.document.element.ElementPara)desiredProperties).getProps());
        }

        /// <summary> Set all the paragraph properties that are different to be explicit -- <i>except for the calculated ones</i>.
        /// </summary>
        /// <param name="desiredProperties">the element with natural properties.
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 132, 120
        })]
        public override void  setDiffAsExplicitNoCalculated(global::net.obteren.document.element.Element desiredProperties)
        {
            // The cast throws if desiredProperties is not an ElementPara.
            getProps().setDiffAsExplicitNoCalculated(((global::net.obteren.document.element.ElementPara)desiredProperties).getProps());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(1023)]
        public virtual global::net.obteren.document.element.Element createElementEnd()
        {
            // The end marker is created with this paragraph as its owner.
            return new global::net.obteren.document.element.ElementParaEnd(this);
        }

        public virtual bool isDynamic()
        {
            return false;
        }

        public override global::System.String queryableName()
        {
            // This is the name used when paragraphs are queried as a collection.
            return "paras";
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 180, 109
        })]
        public override void  clearCache()
        {
            // Only the property cache is cleared. Layout values stay.
            props.clearCache();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 185, 137, 110, 148, 111
        })]
        public override void  scale(global::net.obteren.document.element.ElementSection section, double pct)
        {
            // The base part, rect, bulletX and props are all scaled by the same pct. bulletX goes
            // through scaleX so the section can adjust horizontal values.
            base.scale(section, pct);
            global::net.obteren.document.element.Element.scaleRect(section, rect, pct);
            bulletX = global::net.obteren.document.element.Element.scaleX(section, bulletX, pct);
            props.scale(pct);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 199, 159, 26, 130
        })]
        public virtual bool isFooterStyle()
        {
            if (getProps().getStyle() != null)
            {
                // Any style name that contains "footer", in any letter case, counts as a footer
                // style, for example "Page Footer".
                var s = getProps().getStyle().ToLower();
                if (s.Contains("footer"))
                    return true;
            }

            return false;
        }

        public virtual bool isStyleSetFromImport()
        {
            return styleSetFromImport;
        }

        public virtual void  setStyleSetFromImport(bool styleSetForImport)
        {
            this.styleSetFromImport = styleSetForImport;
        }

        /// <summary> Removes any <code>ElementText</code> where its text is equal
        /// to the specified text to remove.
        /// <p>
        /// This action does not check on whitespace. It's a strict equality check. So,
        /// whitespace will have to be the same for removal to occur.
        /// </p>
        /// </summary> <param name="textToRemove">Text to remove if found, ignored if null or empty</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 218, 107, 161, 116, 108, 104, 103,
            103, 105, 102, 162, 98
        })]
        public virtual void  removeText(global::System.String textToRemove)
        {
            // A null or empty argument does nothing, so an empty string never matches an empty
            // text run.
            if (textToRemove == null || textToRemove.Length == 0)
                return ;
            for (var iter = body.iterator(); iter.hasNext(); )
            {
                global::net.obteren.document.element.Element thisElement = (global::net.obteren.document.element.Element)iter.next();
                if (thisElement is global::net.obteren.document.element.ElementText)
                {
                    global::net.obteren.document.element.ElementText thisText = (global::net.obteren.document.element.ElementText)thisElement;
                    global::System.String text = thisText.getText();
                    // Only the first top-level text run that matches exactly, with case and
                    // whitespace, is removed. Later matches are kept.
                    if (text.Equals(textToRemove))
                    {
                        // The element is removed through the iterator, so the list is not changed
                        // while it is being iterated.
                        iter.remove();
                        break;
                    }
                }
            }
        }

        public virtual int getFinalFormatProcessCount()
        {
            return finalFormatProcessCount;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 240, 110
        })]
        public virtual void  incrementFinalFormatProcessCount()
        {
            finalFormatProcessCount++;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(1126)]
        public virtual bool isNumberingHead()
        {
            // An explicit override decides when it is set. Otherwise the paragraph is a numbering
            // head only if it does not continue from a previous page.
            return (numberingHeadOverride == null) ? (getPreviousPage() == null && true) : numberingHeadOverride.booleanValue();
        }

        public virtual void  setNumberingHeadOverride(global::java.lang.Boolean numberingHeadOverride)
        {
            this.numberingHeadOverride = numberingHeadOverride;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            163, 253, 109
        })]
        public virtual void  setAllCacheValues()
        {
            // All calculated property values are filled in before they can be saved.
            getProps().setAllCalculatedValues();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            164, 2, 107, 103
        })]
        public virtual void  saveCacheValues()
        {
            getProps().saveCacheValues();
            // The flag is set only after the save succeeds. It is copied by the copy constructor
            // and cleared by reset().
            cacheValuesSaved = true;
        }

        public virtual bool isCacheValuesSaved()
        {
            return cacheValuesSaved;
        }
        
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(48)]
        public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // This bridge lets callers typed against Element reach the typed duplicate().
            return this.duplicate(i1, i2);
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(48)]
        public virtual global::net.obteren.document.element.Element __nc8c32b8d1338da9c3be045ca()
        {
            return getNextPage();
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(48)]
        public virtual global::net.obteren.document.element.Element __n710a943375a560bbb979360d()
        {
            return getPreviousPage();
        }

        [global::IKVM.Attributes.LineNumberTable(49)]
        static ElementPara()
        {
            // One logger is shared by every paragraph.
            log = global::net.obteren.env.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::net.obteren.document.element.ElementPara>.Value);
        }
        
        global::net.obteren.document.element.Element global::net.obteren.document.element.IElementPageBreak.getPreviousPage()
        {
            // The interface getter goes through the bridge to getPreviousPage().
            return this.__n710a943375a560bbb979360d();
        }
        
        global::net.obteren.document.element.Element global::net.obteren.document.element.IElementPageBreak.getNextPage()
        {
            // The interface getter goes through the bridge to getNextPage().
            return this.__nc8c32b8d1338da9c3be045ca();
        }

        // Constructor for .NET serialization. Only the base class restores state here.
        [global::IKVM.Attributes.HideFromJava()]
        protected ElementPara(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }

        /// <summary> <b>Internal Use Only</b>.
        /// The log for this class.
        /// </summary>
        protected static net.obteren.env.Logger log;

        private net.obteren.document.IntProperty startAt;

        /// <summary>
        /// The paragraph element's properties - alignment etc, starting with defaults.
        /// </summary>
        private ElementParaProps props;

        /// <summary>
        /// The text for this element as stored using the Unicode character set if this is a string
        /// or a list of child elements if this element is composite. If it is composite, this will be either a ListBody.
        /// </summary>
        private net.obteren.document.ListBody body;

        /// <summary>
        /// Is this element collapsed (meta data). If false, it is displayed normally, if true, it is displayed as zero height
        /// and width not displayed.
        /// </summary>
        private bool collapsed;

        /// <summary>
        /// The bounds of this paragraph on the resulting document.
        /// </summary>
        private net.obteren.document.RectangleInt rect;

        /// <summary>
        /// If we manufactured this para as the result of an OL list, this is the bullet.  If we manufactured this para as
        /// the result of an UL list, this is the width. Or when isStyleApplied is true, this is the numbering value
        /// (e.g. 3rd).
        /// </summary>
        private string bullet;

        /// <summary>
        /// The xPos to display the bullet at (from xPos rect)
        /// </summary>
        private int bulletX;

        /// <summary>
        /// The number of display lines this para takes up INCLUDING wrapping
        /// </summary>
        private int numLines;

        /// <summary>
        /// The page this section is on.
        /// </summary>
        private int pageNum;

        private bool styleApplied;

        private bool styleSetFromImport;

        private net.obteren.env.xml.TinyElementProperty pPr;

        private net.obteren.env.xml.TinyElementProperty endParaRPr;

        private ElementPara nextPage;

        private ElementPara previousPage;

        private bool cacheValuesSaved;

        // How often the final format pass has processed this paragraph.
        private int finalFormatProcessCount;

        // Whether the numbering is drawn on this piece of the paragraph; null lets the first
        // piece draw it.
        private global::java.lang.Boolean numberingHeadOverride;

        /// <summary> Constructs a paragraph using the fields that have been set. Not normally called by WR users. </summary>
        /// <param name="fields">Passed in fields. Any that are undefined (null) are treated the same as if they were not defined.
        /// </param> 
        public  ElementPara(net.obteren.document.atweb.ElementParaFields fields) : base(fields)
        {
        	startAt = new IntProperty(1);

        	this.body = new ListBody(this);
        	if (fields.props != null)
        	{
        		ElementParaProps.__clinit();
        		this.props = new ElementParaProps(this, fields.props);
        	}
        	else
        		this.props = new ElementParaProps(this);
        	if (fields.bullet != null)
        		bullet = fields.bullet;
        	else
        		bullet = "*";

        	if (fields.pPr != null)
        	{
        		lazyCreatePropProp();
        		pPr.setValue(fields.pPr.getValue().toTiny());
        	}
        	else
        		pPr = null;
        	if (fields.endParaRPr != null)
        	{
        		lazyCreatePropProp();
        		endParaRPr.setValue(fields.endParaRPr.getValue().toTiny());
        	}
        	else
        		endParaRPr = null;
        	if (fields.numLines != null)
        		numLines = fields.numLines.intValue();
        	else
        		numLines = 1;
        	if (fields.pageNum != null)
        		pageNum = fields.pageNum.intValue();
        	else
        		pageNum = 1;
        	if (fields.rect != null)
        		rect = fields.rect;
        	else
        		rect = new RectangleInt();
        	if (fields.styleApplied != null)
        		styleApplied = fields.styleApplied.booleanValue();
        	else
        		styleApplied = false;
        	if (fields.bulletX != null)
        		bulletX = fields.bulletX.intValue();
        	if (fields.collapsed != null)
        		collapsed = fields.collapsed.booleanValue();
        	if (fields.previousPage != null)
        		previousPage = fields.previousPage;
        	if (fields.nextPage != null)
        		nextPage = fields.nextPage;
        }
    }
}

#pragma warning restore 1591
