/*
 * Keeps a document body's or element's child elements in order. Whenever an element is inserted,
 * removed or replaced, it stamps each element with the owning parent element or document header
 * and rewires the elements' own previous/next links to match list order. Adds run addElement
 * before, or updateElements after, the underlying ArrayList call, and removals run removeElement
 * to join the removed element's neighbours. It also offers recursive searches over nested bodies
 * (IElementBody), deep duplication, vertical shifting and bounding-rectangle calculation. Its
 * largest method, _removePaging, merges page-split pieces of bodies, tables, cells and linked
 * textboxes back into their first piece and rebuilds vertical-merge counts.
 */
using java.lang;
using java.util;
using java.util.function;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using Collection = java.util.Collection;

namespace net.obteren.document
{
    
    /// <summary> List of Elements - this keeps track of parent and header for the list, to make sure they are set before being added. It also maintains the
    /// doubly linked list. This class exists so we don't need those links to the prev, next and parent elements, which we simply don't need
    /// most of the time. This saves a boatload of memory (or more accurately, allows us to access a boatload of documents at once with
    /// the same amount of memory).
    /// This class mirrors as much of ArrayList as makes sense.</summary>
    [System.Serializable]
    public partial class ListBody:ArrayList
    {
        /// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
        public static void __clinit()
        {
        }

        /// <summary>
        /// Owner stamped onto every element added. It stays null when the list was built with a
        /// DocHeader, so those elements get a null parent.
        /// </summary>
        private Element parent;
        /// <summary>
        /// Header stamped onto every element added. It stays null when the list was built with a
        /// parent element, so those elements get a null header.
        /// </summary>
        private DocHeader docHeader;
        /// <summary>
        /// Set only by the two add overloads and setMostRecentElem; addFirst, addLast, addAll and
        /// set leave it untouched.
        /// </summary>
        private Element mostRecentElem;

        public ListBody(DocHeader docHeader)
        {
            var _em = this;
            this.docHeader = docHeader;
        }
        
        /// <summary>
        /// The collection is copied by the ArrayList constructor first, then every element is
        /// stamped and relinked. updateElements(0, size()) covers the whole list because its loop
        /// keeps going while its counter is zero or more.
        /// </summary>
        public ListBody(Collection c, DocHeader docHeader):base(c)
        {
            var _em = this;
            this.docHeader = docHeader;
            updateElements(0, size());
        }
        
        public ListBody(Element parent)
        {
            var _em = this;
            this.parent = parent;
        }
        
        public ListBody(Collection c, Element parent):base(c)
        {
            var _em = this;
            this.parent = parent;
            updateElements(0, size());
        }
        
        /// <summary>
        /// Used by duplicate(Element) to presize the copy to the source's element count.
        /// </summary>
        public ListBody(int initialCapacity, Element parent):base(initialCapacity)
        {
            var _em = this;
            this.parent = parent;
        }
        
        /// <summary>
        /// Parent and header both stay null, so elements added to this list are stamped with null
        /// for both.
        /// </summary>
        public ListBody()
        {
        }
        
        /// <summary>
        /// Linking must happen while the element is not yet in the list, so addElement sees the
        /// current last element as the new one's predecessor. If base.add ran first, getLast would
        /// return the element itself.
        /// </summary>
        public virtual bool add(Element element)
        {
            addElement(element);
            mostRecentElem = element;
            return base.add(element);
        }
        
        /// <summary>
        /// addElement(index, ...) reads the element currently at index as the successor, so it must
        /// run before the insert shifts it.
        /// </summary>
        public virtual void add(int index, Element element)
        {
            addElement(index, element);
            mostRecentElem = element;
            base.add(index, element);
        }
        
        /// <summary>
        /// On an empty list this asks get for index -1, which throws.
        /// </summary>
        public virtual Element getLast()
        {
            return (Element)get(size() - 1);
        }
        
        /// <summary>
        /// The last element's next is null, so removeElement sets the new last element's next to
        /// null before the entry is removed.
        /// </summary>
        public virtual Element removeLast()
        {
            removeElement(getLast());
            return (Element)base.remove(size() - 1);
        }
        
        public virtual Element getFirst()
        {
            return (Element)get(0);
        }
        
        public virtual Element set(int index, Element element)
        {
            // The new element takes the old one's neighbours, and the neighbours are pointed at
            // the new element.
            Element oldElement = (Element)get(index);
            element._setPrev(oldElement.getPrev());
            element._setNext(oldElement.getNext());
            if (oldElement.getPrev() != null)
                oldElement.getPrev()._setNext(element);
            if (oldElement.getNext() != null)
                oldElement.getNext()._setPrev(element);
            // Stamps owner and header like the add paths. The replaced element's own prev, next
            // and parent are not touched.
            element.setParent(parent);
            element.setHdr(docHeader);
            return (Element)base.set(index, element);
        }
        
        /// <summary>
        /// Unlike add, neither addFirst nor addLast records mostRecentElem.
        /// </summary>
        public virtual void addFirst(Element element)
        {
            addElement(0, element);
            base.add(0, element);
        }

        public virtual void addLast(Element element)
        {
            addElement(element);
            base.add(element);
        }

        /// <summary>
        /// The old size is the index of the first appended element. updateElements starts there and
        /// fetches the element at index - 1 as its first predecessor, which joins the old tail to
        /// the new run.
        /// </summary>
        public override bool addAll(Collection c)
        {
            int index = size();
            bool result = base.addAll(c);
            updateElements(index, c.size());
            return result;
        }

        /// <summary>
        /// Deep-copies each element into replacement in order. Tables go through the ElementTable
        /// copy constructor and everything else through duplicate. When the copy has a body, the
        /// source's body is duplicated recursively with the copy as parent and appended to it.
        /// Appending through addLast stamps and links each copy under replacement's owner.
        /// </summary>
        private ListBody _duplicate(ListBody replacement)
        {
            var iterator = listIterator(0);
            while (iterator.hasNext())
            {
                var element = (Element)iterator.next();
                if (element is ElementTable)
                    replacement.addLast(new ElementTable((ElementTable)element, 3, 3, 0));
                else
                {
                    var copy =
                        element.duplicate(3, element is ElementSection ? 3 : 0);
                    // The source element is cast to IElementBody because its copy is one.
                    if (copy is IElementBody)
                        ((IElementBody)copy).getElementBody().addAll(
                            (Collection)
                            ((IElementBody)element).getElementBody().duplicate(copy));
                    replacement.addLast(copy);
                }
            }
            return replacement;
        }
        
        /// <summary>
        /// Afterwards the element now at fromIndex - 1 must be joined to the one shifted into
        /// fromIndex. For example, removing indexes 2..4 from [A,B,C,D,E,F] leaves [A,B,F]. The
        /// walk starts at B with A as predecessor, sets F.prev = B and B.next = F, and clears
        /// F.next as the list end. With fromIndex 0 the start clamps to 0, so the new first element
        /// gets a null prev.
        /// </summary>
        public override void removeRange(int fromIndex, int toIndex)
        {
            base.removeRange(fromIndex, toIndex);
            updateElements(fromIndex - 1, 2);
        }
        
        /// <summary>
        /// The copy belongs to parentHeader; its elements get a null parent.
        /// </summary>
        public virtual ListBody duplicate(DocHeader parentHeader)
        {
            return _duplicate(new ListBody(parentHeader));
        }

        /// <summary>
        /// The copy belongs to parentElement; its elements get a null header.
        /// </summary>
        public virtual ListBody duplicate(Element parentElement)
        {
            return _duplicate(new ListBody(size(), parentElement));
        }
        
        /// <summary>
        /// Unlinks the element, then removes every entry whose reference id equals its own, not
        /// only the same object. Returns whether anything was removed.
        /// </summary>
        public virtual bool remove(Element element)
        {
            removeElement(element);
            return removeIf(new SameReferencePredicate(element));
        }
        
        /// <summary>
        /// The element to unlink is read before the removal shifts later entries down.
        /// </summary>
        public virtual Element remove(int index)
        {
            removeElement((Element)get(index));
            return (Element)base.remove(index);
        }
        
        /// <summary>
        /// Starting at index, clamped to 0, the walk stamps parent and header and rebuilds
        /// prev/next links, using the element before index as the first predecessor. Because the
        /// loop runs while noElements &gt;= 0, it visits noElements + 1 elements, and the extra one
        /// joins the changed run to its successor. For example, addAll(3, two elements) visits
        /// indexes 3, 4 and 5.
        /// </summary>
        private void updateElements(int index, int noElements)
        {
            index = Math.max(0, index);
            var newPrev = index != 0 ? (Element)get(index - 1) : null;
            var iterator = listIterator(index);
            while (iterator.hasNext() && noElements >= 0)
            {
                var element = (Element)iterator.next();
                element.setParent(parent);
                element.setHdr(docHeader);
                element._setPrev(newPrev);
                // Only the final element of the whole list has its next cleared here. Elsewhere
                // next is set when the following element is visited; if the walk stops first, the
                // last visited element keeps its previous next.
                if (!iterator.hasNext())
                    element._setNext(null);
                if (newPrev != null)
                    newPrev._setNext(element);
                newPrev = element;
                --noElements;
            }
        }
        
        /// <summary>
        /// An index at or past the end is handled as an append. Otherwise the new element is placed
        /// between the element at index and that element's recorded prev.
        /// </summary>
        private void addElement(int index, Element element)
        {
            element.setParent(parent);
            element.setHdr(docHeader);
            if (index >= size())
            {
                addElement(element);
                return;
            }
            Element following = (Element)get(index);
            Element prev = following.getPrev();
            element._setPrev(prev);
            element._setNext(following);
            if (prev != null)
                prev._setNext(element);
            if (following != null)
                following._setPrev(element);
        }
        
        /// <summary>
        /// Append case: next is cleared, and the current last element, if any, becomes the
        /// predecessor. This must run before the element is in the list.
        /// </summary>
        private void addElement(Element element)
        {
            element.setParent(parent);
            element.setHdr(docHeader);
            element._setNext(null);
            if (size() == 0)
                element._setPrev(null);
            else
            {
                Element lastElement = getLast();
                lastElement._setNext(element);
                element._setPrev(lastElement);
            }
        }
        
        /// <summary>
        /// Joins the element's neighbours to each other, or ends the chain where a neighbour is
        /// null. The element's own prev and next are left as they were.
        /// </summary>
        private void removeElement(Element element)
        {
            if (element.getNext() != null)
                element.getNext()._setPrev(element.getPrev());
            if (element.getPrev() != null)
                element.getPrev()._setNext(element.getNext());
        }

        internal partial class VertMergeInfo:Object
        {
            /// <summary>
            /// Non-null only on a top-cell record, where it collects the cells merged into that
            /// cell; _removePaging later counts them and points them back at firstCell.
            /// </summary>
            private ArrayList children;

            // The first cell of this merge, and the first cell of the merge it continues.
            private ElementCell firstCell;
            private ElementCell topFirstCell;

            public virtual bool isTopCell()
            {
                return children != null;
            }
            
            public virtual ElementCell getTopFirstCell()
            { return topFirstCell; }
            
            public virtual ArrayList getChildren()
            { return children; }
            
            public virtual ElementCell getFirstCell()
            { return firstCell;   }
            
            /// <summary>
            /// Continuation record. children stays null, so isTopCell is false and lookups are
            /// forwarded to the record of topFirstCell.
            /// </summary>
            internal VertMergeInfo(ElementCell firstCell, ElementCell topFirstCell)
            {
                var _em = this;
                this.firstCell = firstCell;
                this.topFirstCell = topFirstCell;
            }
            
            /// <summary>
            /// Top-cell record that starts with an empty children list.
            /// </summary>
            internal VertMergeInfo(ElementCell firstCell)
            {
                var _em = this;
                this.firstCell = firstCell;
                children = new ArrayList();
            }
        }

        /// <summary>
        /// Matches on reference id rather than identity. previousIndex after next() gives the index
        /// of the element just returned, so the first match's index is returned, or -1. Nested
        /// bodies are not searched.
        /// </summary>
        public virtual int find(Element element)
        {
            var iterator = listIterator();
            while (iterator.hasNext())
            {
                var element1 = (Element)iterator.next();
                if (element1.getReferenceId() == element.getReferenceId())
                    return iterator.previousIndex();
            }
            return -1;
        }

        /// <summary>
        /// Bounding rectangle of the elements from breakIndex to the end, including nested bodies
        /// searched from their start. lineOn tracks the latest paragraph or end-of-line element,
        /// whose ascent, descent and leading size text. elementChar tracks the latest char element,
        /// and its baseline flag decides whether text adds height. If nothing contributes, an empty
        /// RectangleInt is returned.
        /// </summary>
        public virtual RectangleInt calcRectangle(ElementLine lineOn, int breakIndex, bool ignoreLeading)
        {
            RectangleInt rectangleInt = null;
            ElementChar elementChar = null;
            var listIterator = this.listIterator(breakIndex);
            while (listIterator.hasNext())
            {
                Element element = (Element)listIterator.next();
                switch (element.getType())
                {
                    case Element.TYPE_CHAR:
                        elementChar = (ElementChar)element;
                        break;
                    case Element.TYPE_EOLN:
                        lineOn = (ElementLine)element;
                        break;
                    case Element.TYPE_PARA:
                        ElementPara elementPara = (ElementPara)element;
                        lineOn = elementPara;
                        if (rectangleInt == null)
                        {
                            rectangleInt = new RectangleInt(elementPara.getRect());
                            // With ignoreLeading the first paragraph's leading is cut from its
                            // height; a rect of height 40 with leading 6 becomes height 34.
                            if (ignoreLeading)
                                rectangleInt.height -= elementPara.getLeading();
                        }
                        else if (!ignoreLeading)
                        {
                            rectangleInt.applyUnionIgnoreNull(elementPara.getRect());
                        }
                        else
                        {
                            // Keeps the leading out of the grown bottom without pulling it above
                            // the existing one. With bottom 200, a union bottom of 230 and leading
                            // 6, the result is max(200, 224) = 224.
                            int bottom = rectangleInt.getBottom();
                            rectangleInt.applyUnionIgnoreNull(elementPara.getRect());
                            rectangleInt.setBottom(Math.max(bottom,
                                rectangleInt.getBottom() - elementPara.getLeading()));
                        }
                        break;
                    case Element.TYPE_TEXT:
                        ElementText elementText = (ElementText)element;
                        if (rectangleInt == null)
                            rectangleInt = new RectangleInt(elementText.getXPos(),
                                elementText.getYPos(), 0, 0);
                        // Horizontal extent always widens to cover the text from x to x + width.
                        rectangleInt.x = Math.min(rectangleInt.x, elementText.getXPos());
                        rectangleInt.setRight(Math.max(rectangleInt.getRight(),
                            elementText.getXPos() + elementText.getWidth()));
                        if (lineOn == null)
                        {
                            TRAP.trap();
                            rectangleInt.y = Math.min(rectangleInt.y, elementText.getYPos());
                            rectangleInt.setBottom(Math.max(rectangleInt.getBottom(),
                                elementText.getYPos()));
                            break;
                        }
                        // Text following a char element that is not on the baseline adds no
                        // height.
                        if (elementChar != null && !elementChar.isOnBaseline())
                            break;
                        // Vertical extent runs from yPos minus the line ascent to yPos plus
                        // descent, plus leading unless ignoreLeading. For example, yPos 500,
                        // ascent 12, descent 4 and leading 2 give 488..506.
                        rectangleInt.y = Math.min(rectangleInt.y,
                            elementText.getYPos() - lineOn.getLineAscent());
                        rectangleInt.setBottom(Math.max(rectangleInt.getBottom(),
                            elementText.getYPos() + lineOn.getDescent() +
                            (!ignoreLeading ? lineOn.getLeading() : 0)));
                        break;
                    case Element.TYPE_TABLE:
                        ElementTable elementTable = (ElementTable)element;
                        // Only the first and last rows are unioned; rows between them are not
                        // read.
                        if (elementTable.getNumRows() == 0)
                            break;
                        if (rectangleInt == null)
                            rectangleInt = new RectangleInt(elementTable.getRow(0).getRect());
                        else
                            rectangleInt.applyUnionIgnoreNull(elementTable.getRow(0).
                                                                           getRect());
                        rectangleInt.applyUnionIgnoreNull(elementTable.getRow(elementTable.getNumRows() - 1).
                                                                       getRect());
                        break;
                }
                // This runs after the switch for every element with a body, so an element handled
                // above can add both its own rect and its contents'. The nested call gets the
                // current lineOn, but line changes inside it are not carried back.
                if (element is IElementBody)
                {
                    var elementBody = ((IElementBody)element).getElementBody();
                    RectangleInt r =
                        elementBody.calcRectangle(lineOn, 0, ignoreLeading);
                    if (rectangleInt == null)
                        rectangleInt = r;
                    else
                        rectangleInt.applyUnionIgnoreNull(r);
                }
            }
            if (rectangleInt == null)
                rectangleInt = new RectangleInt();
            return rectangleInt;
        }

        /// <summary>
        /// Equality by reference id, used by remove(Element) through SameReferencePredicate.
        /// </summary>
        private static bool isSameReference(Element a, Element b)
        {
            return b.getReferenceId() == a.getReferenceId();
        }

        /// <summary>
        /// Predicate passed to removeIf; and, negate and or build combined predicates through
        /// static helpers on Predicate.
        /// </summary>
        private sealed class SameReferencePredicate : Predicate
        {
            private readonly Element element;
            
            internal SameReferencePredicate(Element obj)
            {
                element = obj;
            }

            public bool test(object param0FromLambda)
            {
                return ListBody.isSameReference(element, (Element)param0FromLambda);
            }

            public Predicate and(Predicate other)
            {
                return Predicate.__n25bf7eae7cd432260432898c(this, other);
            }

            public Predicate negate()
            {
                return Predicate.__nb80c15481f5b7b3aabb3d495(this);
            }

            public Predicate or(Predicate other)
            {
                return Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, other);
            }
        }
        
        /// <summary>
        /// Decides which elements _removePaging and stripSoftElements delete outright: an
        /// ElementBreak with one of five break types, an ElementEoln whose break is 2, and every
        /// ElementFootnoteBlock.
        /// </summary>
        private static bool isSoftElement(Element element)
        {
            if (element is ElementBreak)
            {
                ElementBreak elementBreak = (ElementBreak)element;
                if (elementBreak.getBreakType() == 7 || elementBreak.getBreakType() == 3 || (elementBreak.getBreakType() == 5 || elementBreak.getBreakType() == 2) || 
                    elementBreak.getBreakType() == 4)
                    return true;
                return false;
            }
            if (element is ElementEoln)
            {
                if (((ElementEoln)element).getBreak() == 2)
                    return true;
                return false;
            }
            if (element is ElementFootnoteBlock)
                return true;
            return false;
        }
        
        /// <summary>
        /// Adds element to the children of its merge's top-cell record. With lookForward the cell's
        /// vertical-merge parent is used directly; otherwise its chain of previous-page merge
        /// pieces is followed back to the first. A record is created if missing, and a continuation
        /// record is forwarded to its top cell's record.
        /// </summary>
        private void addToVertMergeChildren(Map map, ElementCell element, bool lookForward)
        {
            ElementCell elementCell;
            if (lookForward)
            {
                elementCell = element.getVertMergeParent();
            }
            else
            {
                elementCell = element.getVertMergePrevPage();
                // When lookForward is false, element must have a previous-page merge piece.
                while (elementCell.getVertMergePrevPage() != null)
                    elementCell = elementCell.getVertMergePrevPage();
            }
            VertMergeInfo vertMergeInfo = (VertMergeInfo)map.get(
                                                               Integer.valueOf(elementCell.getReferenceId()));
            if (vertMergeInfo == null)
            {
                vertMergeInfo = new VertMergeInfo(elementCell);
                map.put(Integer.valueOf(elementCell.getReferenceId()), vertMergeInfo);
            }
            if (!vertMergeInfo.isTopCell())
                vertMergeInfo =
                    (VertMergeInfo)
                    map.get(Integer.valueOf(vertMergeInfo.getTopFirstCell().getReferenceId()));
            vertMergeInfo.getChildren().add(element);
        }
        
        /// <summary>
        /// Like addAll(Collection) but at index. The walk from index links the element at index - 1
        /// to the first inserted one and also visits the first element after the inserted run.
        /// </summary>
        public override bool addAll(int index, Collection c)
        {
            bool result = base.addAll(index, c);
            updateElements(index, c.size());
            return result;
        }
        
        /// <summary>
        /// Unlinking the first element leaves the second with a null prev.
        /// </summary>
        public virtual Element removeFirst()
        {
            removeElement(getFirst());
            return (Element)base.remove(0);
        }
        
        public override bool removeAll(Collection c)
        {
            return base.removeAll(c);
        }
        
        /// <summary>
        /// Subtracts adjust from the y position of each element the DocIterator yields. When
        /// adjustAbsPos is false, absolutely positioned elements and anything the iterator reports
        /// as on or within an absolutely positioned container keep their position.
        /// </summary>
        public virtual void adjustY(int adjust, bool adjustAbsPos)
        {
            DocIterator docIterator = new DocIterator(this);
            while (docIterator.hasNext())
            {
                Element element = docIterator.next();
                if (!adjustAbsPos &&
                    (element.isAbsolutelyPositioned() || docIterator.isOnOrWithinAbsPositionedContainer()))
                    continue;
                switch (element.getType())
                {
                    case Element.TYPE_CELL:
                        ElementCell elementCell = (ElementCell)element;
                        // A null rect or crop is skipped, but yMaxLineOn is shifted in every case.
                        if (elementCell.getRect() != null)
                            elementCell.getRect().y -= adjust;
                        if (elementCell.getCrop() != null)
                            elementCell.getCrop().y -= adjust;
                        elementCell.setyMaxLineOn(elementCell.getyMaxLineOn() - adjust);
                        break;
                    case Element.TYPE_PARA:
                       ((ElementPara)element).getRect().y -= adjust;
                       break;
                    case Element.TYPE_PICT:
                    case Element.TYPE_OBJECT:
                        ElementPict elementPict = (ElementPict)element;
                        // Pictures and objects whose horizontal position is relative to a cell are
                        // not moved.
                        if ((sbyte)elementPict.getPositionHorizontalRelative().getValue() == net.obteren.document.element.drawing.PositionRelativeProperty.POSITION_CELL)
                            break;
                        elementPict.setYPos(elementPict.getYPos() - adjust);
                        break;
                    case Element.TYPE_TEXT:
                    case Element.TYPE_FOOTNOTE_REFERENCE:
                    case Element.TYPE_FOOTNOTE_REF:
                        ((ElementPosition)element).setYPos(((ElementPosition)element).getYPos() - adjust);
                        break;
                    case Element.TYPE_TABLE:
                        ElementTable elementTable = (ElementTable)element;
                        elementTable.setYPos(elementTable.getYPos() - adjust);
                        break;
                    case Element.TYPE_ROW:
                        ((ElementRow)element).getRect().y -= adjust;
                        break;
                    case Element.TYPE_TEXTBOX:
                        TRAP.trap();
                        ((ElementTextbox)element).setYPos(((ElementTextbox)element).getYPos() - adjust);
                        break;
                }
            }
        }
        
        /// <summary>
        /// Removes pagination over the whole body without resetting element layout.
        /// </summary>
        public virtual void removePaging()
        {
            _removePaging(new DocIterator(this), false);
        }

        /// <summary>
        /// Same as removePaging, but over numElements elements from startIndex, and resetLayout is
        /// also called on each visited element.
        /// </summary>
        public virtual void resetLayoutRange(int startIndex, int numElements)
        {
            this._removePaging(new DocIterator(this, startIndex, numElements), true);
        }
        
        /// <summary>
        /// Walks the iterator and undoes page splitting. Soft elements are deleted. An element
        /// continued on later pages absorbs those pieces' bodies, table rows or cell contents, and
        /// each absorbed piece is queued in continuations; queued pieces are deleted when the walk
        /// reaches them or in the cleanup afterwards. Vertically merged cells are gathered into
        /// VertMergeInfo records keyed by reference id, and linked textbox heads absorb their
        /// followers' content. Body consistency is checked before and after.
        /// </summary>
        public virtual void _removePaging(DocIterator docIterator, bool resetElements)
        {
            AssertDocBody.verify(this);
            HashMap vertMerges = new HashMap();
            // Index just past the current position in the outermost body. An element counts as top
            // level (topLevel) while the outermost iterator has not moved beyond this, which decides
            // whether continuation pieces from earlier pages are dropped.
            int topNextIndex = docIterator.getTableIterator(0).nextIndex() + 1;
            // Starting position of the current iterator level; later the start of the window for
            // collapsing adjacent breaks.
            int innerStartIndex = docIterator.getTableIterator().nextIndex();
            // Textboxes that have a previous link; checked after the walk against textboxHeads.
            ArrayList arrayList = new ArrayList();
            HashMap textboxHeads = new HashMap();
            // Absorbed continuation pieces, keyed by reference id, that are still to be deleted.
            HashMap continuations = new HashMap();
            while (docIterator.hasNext())
            {
                Element latest = docIterator.next();
                if (latest is ElementSectionEnd)
                    continue;
                bool topLevel =
                    docIterator.getTableIterator(0).nextIndex() <= topNextIndex;
                if (isSoftElement(latest))
                {
                    docIterator.remove();
                    continue;
                }
                IElementPageBreak breakElement = latest is IElementPageBreak ? (IElementPageBreak)latest : null;
                // A queued piece is deleted when the walk reaches it. A nested, non-top-level
                // piece that has a previous page is deleted even if it was not queued.
                if (continuations.containsKey(Integer.valueOf(latest.getReferenceId())) ||
                    (!topLevel && breakElement != null && breakElement.getPreviousPage() != null))
                {
                    docIterator.remove();
                    continuations.remove(Integer.valueOf(latest.getReferenceId()));
                    continue;
                }

                if (latest is ElementTextbox)
                {
                    ElementTextbox textbox = (ElementTextbox)latest;
                    if (textbox.getLinkPrevTextbox() != null)
                        arrayList.add(textbox);
                    else
                    {
                        textboxHeads.put(Integer.valueOf(textbox.getReferenceId()), textbox);
                        // The body of each follower in the link chain is moved into the head and
                        // the follower emptied. The iterator position is saved and restored around
                        // this.
                        if (textbox.getLinkNextTextbox() != null)
                        {
                            docIterator.savePosition();
                            ElementTextbox followerTextbox = textbox.getLinkNextTextbox();
                            while (followerTextbox != null)
                            {
                                Iterator bodyIterator = followerTextbox.getElementBody().iterator();
                                while (bodyIterator.hasNext())
                                {
                                    var element = (Element)bodyIterator.next();
                                    textbox.getElementBody().add(element);
                                }
                                followerTextbox.getElementBody().clear();
                                followerTextbox = followerTextbox.getLinkNextTextbox();
                            }
                            docIterator.restorePosition();
                        }
                    }
                }

                if (resetElements)
                    latest.resetLayout();
                ElementCell elementCell1 =
                    latest is ElementCell ? (ElementCell)latest : null;
                // Handles a cell whose vertical merge continues on later pages, when it is the
                // first piece or at top level. Each later merge piece is recorded as a
                // continuation of elementCell1. Its body, minus page-continuation elements, moves
                // into elementCell1, and its merge links are cleared.
                if (elementCell1 != null && elementCell1.getVertMergeNextPage() != null &&
                    (elementCell1.getVertMergePrevPage() == null || topLevel))
                {
                    docIterator.savePosition();
                    vertMerges.put(Integer.valueOf(elementCell1.getReferenceId()),
                             new VertMergeInfo(elementCell1));
                    ElementCell mergePiece = elementCell1.getVertMergeNextPage();
                    while (mergePiece != null)
                    {
                        vertMerges.put(Integer.valueOf(mergePiece.getReferenceId()),
                                 new VertMergeInfo(mergePiece, elementCell1));
                        // A piece with no previous page is itself a merged cell, so it is added to
                        // the top cell's children through its previous-page merge chain.
                        if (mergePiece.getPreviousPage() == null)
                            addToVertMergeChildren(vertMerges, mergePiece, false);
                        Iterator bodyIterator =
                            mergePiece.getBody().iterator();
                        while (bodyIterator.hasNext())
                        {
                            Element element =
                                (Element)bodyIterator.next();
                            // Elements that are themselves page continuations are not copied;
                            // their first pieces carry the content.
                            if (element is IElementPageBreak &&
                                ((IElementPageBreak)element).getPreviousPage() != null)
                                continue;
                            elementCell1.getBody().add(
                                element);
                        }
                        mergePiece.resetBody();
                        ElementCell vertMergeNextPage = mergePiece.getVertMergeNextPage();
                        mergePiece.setNotVertMerged();
                        mergePiece.setVertMergePrevPage(null);
                        mergePiece.setVertMergeNextPage(null);
                        // When the merge chain ends, the walk moves on to the piece's next page,
                        // so page pieces of the last merged cell are absorbed too.
                        if (vertMergeNextPage == null)
                            vertMergeNextPage = mergePiece.getNextPage();
                        mergePiece = vertMergeNextPage;
                    }
                    elementCell1.setVertMergeNextPage(null);
                    docIterator.restorePosition();
                    continue;
                }

                // Elements not split onto a next page only register vertical-merge information.
                if (breakElement == null || breakElement.getNextPage() == null)
                {
                    if (latest is ElementCell)
                    {
                        if (elementCell1.getVertMergePrevPage() != null && !topLevel)
                            TRAP.trap();
                        else if (elementCell1.isFirstVertMerged())
                            vertMerges.put(Integer.valueOf(elementCell1.getReferenceId()),
                                     new VertMergeInfo(elementCell1));
                        else if (elementCell1.isChildVertMerged())
                            addToVertMergeChildren(vertMerges, elementCell1, true);
                    }
                }
                else
                {
                    IElementBody elementBody1 =
                        latest is IElementBody
                            ? (IElementBody)latest
                            : null;
                    if (elementBody1 != null)
                    {
                        docIterator.savePosition();
                        // firstPiece holds on to the head, because breakElement is advanced along
                        // the chain.
                        IElementPageBreak firstPiece = breakElement;
                        var firstBody = elementBody1.getElementBody();
                        // Every following page piece's body is appended to the first piece. Each
                        // piece is then queued in continuations to be deleted.
                        while (breakElement.getNextPage() != null)
                        {
                            breakElement =
                                (IElementPageBreak)breakElement.getNextPage();
                            firstBody.addAll(
                                (Collection)
                                ((IElementBody)breakElement).getElementBody());
                            continuations.put(Integer.valueOf(((Element)breakElement).getReferenceId()),
                                     breakElement);
                        }
                        firstPiece.setNextPage(null);
                        docIterator.restorePosition();
                    }
                    else if (latest is ElementTable)
                    {
                        ElementTable elementTable1;
                        ElementTable table = elementTable1 =
                            (ElementTable)latest;
                        // Tracks whether the previous row was split across pages. If it was, the
                        // first non-header row on the next page is its continuation and is skipped
                        // rather than appended.
                        bool lastRowBreaksWithin = elementTable1.getLastRow().isBreakWithin();
                        while (table.getNextPage() != null)
                        {
                            table = table.getNextPage();
                            int index;
                            // Skips rows repeated as headers at the top of each page.
                            for (index = 0; index < table.getNumRows(); ++index)
                            {
                                if (!table.getRow(index).isDuplicatedHeader())
                                    break;
                            }
                            if (index < table.getNumRows())
                            {
                                if (lastRowBreaksWithin)
                                {
                                    lastRowBreaksWithin = table.getRow(index).isBreakWithin();
                                    ++index;
                                }
                                else
                                    lastRowBreaksWithin = table.getRow(index).isBreakWithin();
                                for (; index < table.getNumRows(); ++index)
                                {
                                    ElementRow row = table.getRow(index);
                                    lastRowBreaksWithin = row.isBreakWithin();
                                    elementTable1.addRow(row);
                                }
                            }
                            // Each later table is queued for deletion, even one that held only
                            // header rows.
                            continuations.put(Integer.valueOf(table.getReferenceId()), table);
                        }
                        elementTable1.setNextPage(null);
                        // Row and cell indexes are recomputed because rows were appended.
                        elementTable1.setRowCellIndexes();
                    }
                    else if (elementCell1 == null)
                    {
                        // Anything else split across pages without a body, table or cell must be a
                        // row.
                        AssertException._assert(
                            latest is ElementRow);
                    }
                    else if (elementCell1.isChildVertMerged())
                    {
                        addToVertMergeChildren(vertMerges, elementCell1, true);
                    }
                    else if (elementCell1.getVertMergePrevPage() != null)
                    {
                        TRAP.trap();
                        addToVertMergeChildren(vertMerges, elementCell1,
                                               false);
                    }
                    else
                    {
                        if (elementCell1.isFirstVertMerged())
                        {
                            TRAP.trap();
                            vertMerges.put(
                                Integer.valueOf(elementCell1.getReferenceId()),
                                new VertMergeInfo(elementCell1));
                        }
                        // If this cell was recorded as a continuation of a merge, it joins its top
                        // cell's children.
                        VertMergeInfo mergeInfo =
                            (VertMergeInfo)
                            vertMerges.get(Integer.valueOf(elementCell1.getReferenceId()));
                        if (mergeInfo != null && !mergeInfo.isTopCell())
                        {
                            mergeInfo =
                                (VertMergeInfo)
                                vertMerges.get(
                                    Integer.valueOf(
                                        mergeInfo.getTopFirstCell().getReferenceId()));
                            mergeInfo.getChildren().add(elementCell1);
                        }
                        // A cell with no next page needs nothing more.
                        if (elementCell1.getNextPage() == null)
                            continue;
                        ElementCell elementCell =
                            elementCell1;
                        docIterator.savePosition();
                        // Each page piece's body, minus page-continuation elements, moves into the
                        // first cell, and each piece is queued for deletion.
                        while (
                            elementCell.getNextPage() != null)
                        {
                            elementCell =
                                elementCell.getNextPage();
                            Iterator bodyIterator =
                                elementCell.getBody().iterator();
                            while (bodyIterator.hasNext())
                            {
                                Element element =
                                    (Element)bodyIterator.next();
                                if (element is IElementPageBreak &&
                                    ((IElementPageBreak)element).getPreviousPage() != null)
                                    continue;
                                elementCell1.getBody().add(
                                    element);
                            }
                            continuations.put(
                                Integer.valueOf(elementCell.getReferenceId()),
                                elementCell);
                        }
                        docIterator.restorePosition();
                        elementCell1.setNextPage(null);
                    }
                }
            }
            // Queued pieces found directly in this list are removed and dropped from the queue.
            Iterator continuationIterator = continuations.entrySet().iterator();
            while (continuationIterator.hasNext())
            {
                Map.Entry keyValuePair = (Map.Entry)continuationIterator.next();
                if (remove(keyValuePair.getValue()))
                    continuationIterator.remove();
            }
            // Any pieces still queued are searched for with a new DocIterator built from the
            // walk's iterator, and deleted until none remain.
            if (continuations.size() > 0)
            {
                TRAP.trap();
                DocIterator docIterator1 = new DocIterator(docIterator, false);
                while (docIterator1.hasNext())
                {
                    Element element = docIterator1.next();
                    if (continuations.containsKey(Integer.valueOf(element.getReferenceId())))
                    {
                        TRAP.trap();
                        docIterator1.remove();
                        continuations.remove(Integer.valueOf(element.getReferenceId()));
                        if (continuations.size() == 0)
                            break;
                    }
                }
            }
            // For each top cell with children: its merge count becomes children + 1, each child
            // points to it with count 0, and only the last child added is flagged as last. For
            // example, two children give the top cell a count of 3.
            Iterator mergeIterator = vertMerges.values().iterator();
            while (mergeIterator.hasNext())
            {
                VertMergeInfo vertMergeInfo = (VertMergeInfo)mergeIterator.next();
                if (vertMergeInfo.isTopCell() && vertMergeInfo.getChildren().size() != 0)
                {
                    vertMergeInfo.getFirstCell().setNumVertMerged(vertMergeInfo.getChildren().size() +
                                                                  1);
                    Iterator childIterator = vertMergeInfo.getChildren().iterator();
                    while (childIterator.hasNext())
                    {
                        ElementCell elementCell =
                            (ElementCell)childIterator.next();
                        elementCell.setVertMergeParent(vertMergeInfo.getFirstCell());
                        elementCell.setNumVertMerged(0);
                        elementCell.setLastVertMerged(false);
                    }
                    ((ElementCell)vertMergeInfo.getChildren().get(vertMergeInfo.getChildren().size() - 1)).setLastVertMerged(true);
                }
            }
            // Walks each follower's previous links back to the chain head. If that head was
            // handled in this walk, the follower's body is cleared.
            Iterator followerIterator = arrayList.iterator();
            while (followerIterator.hasNext())
            {
                ElementTextbox elementTextbox = (ElementTextbox) followerIterator.next();
                ElementTextbox linkPrevTextbox;
                for (linkPrevTextbox = elementTextbox.getLinkPrevTextbox();
                     linkPrevTextbox.getLinkPrevTextbox() != null;
                     linkPrevTextbox = linkPrevTextbox.getLinkPrevTextbox())
                {
                }
                if (textboxHeads.containsKey(Integer.valueOf(linkPrevTextbox.getReferenceId())))
                    elementTextbox.getElementBody().clear();
            }
            // Collapses adjacent ElementBreak pairs in the outermost body, from two elements
            // before innerStartIndex to one past the later of innerStartIndex and the final
            // position. If a type-2 break follows a type-1 or type-2, the later one is removed. If
            // a type-1 follows a type-2, the earlier one is removed.
            TableIterator tableIterator = docIterator.getTableIterator(0);
            Element latestElem = null;
            var endIndex = Math.max(innerStartIndex, tableIterator.nextIndex()) + 1;
            var startIndex = Math.max(0, innerStartIndex - 2);
            var listIterator = tableIterator.getBody().listIterator(startIndex);
            while (listIterator.hasNext() && listIterator.nextIndex() < endIndex)
            {
                Element element = (Element)listIterator.next();
                if (latestElem == null || !(latestElem is ElementBreak) || !(element is ElementBreak))
                    latestElem = element;
                else
                {
                    int breakType1 = ((ElementBreak)latestElem).getBreakType();
                    int breakType2 = ((ElementBreak)element).getBreakType();
                    if (breakType2 == 2 && (breakType1 == 1 || breakType1 == 2))
                    {
                        TRAP.trap();
                        listIterator.remove();
                    }
                    else if (breakType2 == 1 && breakType1 == 2)
                    {
                        // Stepping back twice passes element and then latestElem, so remove()
                        // deletes the earlier break. next() then returns the later break as the
                        // new latestElem.
                        listIterator.previous();
                        listIterator.previous();
                        listIterator.remove();
                        latestElem = (Element)listIterator.next();
                    }
                    else
                        latestElem = element;
                }
            }
            AssertDocBody.verify(this);
        }

        /// <summary>
        /// Depth-first search in list order. Each element is checked before its body is searched,
        /// and the first BaseTag of the given xml type is returned, or null.
        /// </summary>
        public virtual BaseTag getTagOfType(int type)
        {
            var iterator = listIterator();
            while (iterator.hasNext())
            {
                var next = (Element)iterator.next();
                if (next is BaseTag && ((BaseTag)next).getXmlType() == type)
                    return (BaseTag)next;
                if (next is IElementBody)
                {
                    BaseTag tagOfType = ((IElementBody)next).getElementBody().getTagOfType(type);
                    if (tagOfType != null)
                        return tagOfType;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Collects matches in pre-order: each element before any matches nested in its body.
        /// </summary>
        public virtual List getAllTagsOfType(int type)
        {
            var arrayList = new ArrayList();
            var iterator = listIterator();
            while (iterator.hasNext())
            {
                Element element = (Element)iterator.next();
                if (element is BaseTag && ((BaseTag)element).getXmlType() == type)
                    arrayList.add(element);
                if (element is IElementBody)
                    arrayList.addAll(((IElementBody)element).getElementBody().getAllTagsOfType(type));
            }
            return arrayList;
        }
        
        /// <summary>
        /// Same pre-order collection as getAllTagsOfType, but matching on getType.
        /// </summary>
        public virtual List getAllElementsOfType(int type)
        {
            var arrayList = new ArrayList();
            Iterator iterator = listIterator();
            while (iterator.hasNext())
            {
                Element element = (Element)iterator.next();
                if (element.getType() == type)
                    arrayList.add(element);
                if (element is IElementBody)
                    arrayList.addAll(((IElementBody)element).getElementBody().getAllElementsOfType(type));
            }
            return arrayList;
        }

        /// <summary>
        /// Only direct elements are restamped here; nested bodies are not visited.
        /// </summary>
        public virtual void setParent(Element parent)
        {
            this.parent = parent;
            Iterator iterator = this.iterator();
            while (iterator.hasNext())
            {
                Element element = (Element) iterator.next();
                element.setParent(parent);
            }
        }

        /// <summary>
        /// Only direct elements are given the new header here.
        /// </summary>
        public virtual void setDocHeader(DocHeader docHeader)
        {
            this.docHeader = docHeader;
            Iterator iterator = this.iterator();
            while (iterator.hasNext())
            {
                Element element = (Element) iterator.next();
                element.setHdr(docHeader);
            }
        }

        public virtual Element getParent()
        {
            return parent;
        }

        public virtual DocHeader getDocHeader()
        {
            return docHeader;
        }

        public virtual Element getMostRecentElem()
        {
            return mostRecentElem;
        }

        public virtual void setMostRecentElem(Element mostRecent)
        {
            mostRecentElem = mostRecent;
        }

        public virtual bool containsElementType(int type)
        {
            return this.getElementOfType(type) != null;
        }

        public virtual bool containsTagType(int type)
        {
            return this.getTagOfType(type) != null;
        }

        /// <summary>
        /// Depth-first search on getType: returns the first match, checking each element before its
        /// body, or null.
        /// </summary>
        public virtual Element getElementOfType(int type)
        {
            var listIterator = this.listIterator();
            while (listIterator.hasNext())
            {
                Element element = (Element)listIterator.next();
                if (element.getType() == type)
                    return element;
                if (element is IElementBody)
                {
                    Element elementOfType = ((IElementBody)element).getElementBody().getElementOfType(type);
                    if (elementOfType != null)
                        return elementOfType;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Deletes soft elements from this list through the iterator and asks every remaining
        /// element to strip its own.
        /// </summary>
        public virtual void stripSoftElements()
        {
            Iterator iterator = this.iterator();
            while (iterator.hasNext())
            {
                Element element = (Element)iterator.next();
                if (ListBody.isSoftElement(element))
                    iterator.remove();
                else
                    element.stripSoftElements();
            }
        }

        /// <summary>
        /// Goes through remove(int), which unlinks the element before removing it.
        /// </summary>
        public virtual object removeAsObject(int i)
        {
            return this.remove(i);
        }

        /// <summary>
        /// The object-typed ArrayList overloads cast and forward to the Element overloads, so
        /// inserts and replacements through the base type are stamped and linked too. A non-Element
        /// argument throws on the cast.
        /// </summary>
        public override void add(int i, object obj)
        {
            this.add(i, (Element)obj);
        }

        public override bool add(object obj)
        {
            return this.add((Element)obj);
        }

        public override object set(int i, object obj)
        {
            return this.set(i, (Element)obj);
        }
    }
}
