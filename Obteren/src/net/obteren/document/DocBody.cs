/*
 * Tracks where new elements land while a document body is built or walked, using a stack of
 * TableBody levels whose bottom is the base body and whose top is the body now receiving elements.
 * add appends body-holding elements and tables to the current body and then pushes them as a new
 * level, pushes existing header or footnote bodies for their markers, pops a level on the matching
 * end element, and appends everything else to the top. push does the same level bookkeeping
 * without appending anything, for moving through content that already exists. The current section
 * and the header depth are state that add and push update and that header pushes and getBodyType
 * read. snapshot, dup and restoreStack let a caller save the stack and later put it back.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.util;

namespace net.obteren.document
{
  public partial class DocBody : java.lang.Object
  {
    /// <summary>
    /// Kinds of body reported by getBodyType.
    /// </summary>
    public const int BODY_BASE = 0;
    public const int BODY_CELL = 1;
    public const int BODY_HEADER = 2;
    public const int BODY_FIELD = 3;
    /// <summary>
    /// The innermost body is last and index 0 is the base body, so every level argument counts from
    /// the outside in, from 0 to getDepth()-1.
    /// </summary>
    [Signature("Ljava/util/List<Lnet/obteren/document/TableBody;>;")]
    private java.util.List stack;
    /// <summary>
    /// Body pushed for TYPE_FOOTNOTES_DOC; it stays null with the ListBody-only constructor.
    /// </summary>
    private ListBody listFootnotes;
    /// <summary>
    /// Counts header levels opened through add; any positive value makes getBodyType report
    /// BODY_HEADER for a non-table top. push never changes it.
    /// </summary>
    private int headerDepth;
    /// <summary>
    /// Set when loopRemovePrevPara has already popped for a pseudo end, so that add drops that
    /// pseudo end instead of popping a second level. The next add clears it, whatever element that
    /// call gets.
    /// </summary>
    private bool skipNextPsuedoEnd;
    // The section elements are added under; its headers are the header bodies.
    private ElementSection sectionOn;
    /// <summary>
    /// True unless Java assertions are enabled for this class; it guards the depth check in
    /// tableDepthToIndex.
    /// </summary>
    private static readonly bool assertionsDisabled;

    /// <summary>
    /// Top of the stack, the level that add appends to.
    /// </summary>
    [LineNumberTable(545)]
    protected internal virtual TableBody getTableBody()
    {
      return (TableBody) this.stack.get(this.stack.size() - 1);
    }

    /// <summary>
    /// Removes the top level, then merges the two tables at the end of the now-current body when
    /// they are adjacent, equal by equals and, if both have rows, the seam rows match in true cell
    /// count and width. Returns true only when a merge happened.
    /// </summary>
    [LineNumberTable(new byte[] {161, 38, 185, 103, 122, 122, 130, 116, 108, 105, 194, 114, 103, 105, 126, 194, 104, 103, 106, 51, 136, 103})]
    public virtual bool pop()
    {
      this.stack.remove(this.stack.size() - 1);
      ListBody body = this.getBody();
      // The merge needs at least two elements, both of them tables, at the end of the body.
      if (body.size() < 2 || body.getLast().getType() != Element.TYPE_TABLE || ((Element) body.get(body.size() - 2)).getType() != Element.TYPE_TABLE)
        return false;
      ElementTable elementTable1 = (ElementTable) body.get(body.size() - 2);
      ElementTable elementTable2 = (ElementTable) body.getLast();
      if (!elementTable1.equals(elementTable2))
        return false;
      // When either table is empty, the seam check is skipped.
      if (elementTable1.getNumRows() > 0 && elementTable2.getNumRows() > 0)
      {
        ElementRow lastRow = elementTable1.getLastRow();
        ElementRow row = elementTable2.getRow(0);
        if (lastRow.getTrueNumCells() != row.getTrueNumCells() || lastRow.calcRowWidth() != row.calcRowWidth())
          return false;
      }
      // Rows taken from the second table lose their header flag. Example: a first table of 3 rows
      // gains 2, so numRows runs from 3 to 4 and rows 3 and 4 are cleared.
      int numRows = elementTable1.getNumRows();
      elementTable1.addRows(elementTable2);
      while (numRows < elementTable1.getNumRows())
      {
        elementTable1.getRow(numRows).getProps().setHeader(false);
        ++numRows;
      }
      // The second table has given up its rows, so it is dropped from the body.
      body.removeLast();
      return true;
    }

    [LineNumberTable(new byte[] {160, 70, 104, 103, 104, 225, 69, 104, 127, 4, 119, 193, 122, 127, 14, 103, 161, 191, 160, 76, 119, 129, 103, 193, 110, 127, 13, 225, 69, 108, 226, 69, 127, 4, 119, 193, 103, 110, 193, 103, 225, 69, 193, 127, 6})]
    public virtual void add(Element elem)
    {
      // A pending skip applies to this element only: it is cleared first, and only a pseudo end is
      // swallowed.
      if (this.skipNextPsuedoEnd)
      {
        this.skipNextPsuedoEnd = false;
        if (elem is ElementPsuedoEnd)
          return;
      }
      // A body-holding element goes into the current body and becomes the new top, so the elements
      // after it land inside it.
      if (elem is IElementBody)
      {
        ((TableBody) this.stack.get(this.stack.size() - 1)).add(elem);
        this.stack.add(new TableBody((IElementBody) elem));
      }
      else if (elem is ElementPsuedoEnd && ((ElementPsuedoEnd) elem).getStartElement() is IElementBody)
      {
        // A pseudo end closing a body-holding element ends that level, whose top must hold an
        // element body.
        AssertException._assert(((TableBody) this.stack.get(this.stack.size() - 1)).getElementBody() != null);
        this.pop();
      }
      else
      {
        switch (elem.getType())
        {
          // A table is appended and pushed like a body and is popped by its end element.
          case Element.TYPE_TABLE:
            ((TableBody) this.stack.get(this.stack.size() - 1)).add(elem);
            this.stack.add(new TableBody((ElementTable) elem));
            return;
          case Element.TYPE_TABLE_END:
          case Element.TYPE_FOOTNOTE_END:
            this.pop();
            return;
          // Row and cell ends are not stored at all.
          case Element.TYPE_ROW_END:
          case Element.TYPE_CELL_END:
            return;
          // The section or worksheet becomes the current section, and the break leads to the
          // shared append after the switch, so it is stored too.
          case Element.TYPE_SECTION:
          case Element.TYPE_WORKSHEET:
            this.sectionOn = (ElementSection) elem;
            break;
          // Header markers are not appended; the matching header body of the current section is
          // pushed and the depth raised, and TYPE_HEADER_END undoes both in reverse order.
          case Element.TYPE_HEADER:
            ++this.headerDepth;
            this.stack.add(new TableBody(this.sectionOn.getHeader(((ElementHeader) elem).getHeaderInd()).getBody()));
            return;
          case Element.TYPE_HEADER_END:
            this.pop();
            --this.headerDepth;
            return;
          // The document's footnote list takes elements until its end element pops it.
          case Element.TYPE_FOOTNOTES_DOC:
            this.stack.add(new TableBody(this.listFootnotes));
            return;
          case Element.TYPE_FOOTNOTES_DOC_END:
            this.pop();
            return;
        }
        ((TableBody) this.stack.get(this.stack.size() - 1)).add(elem);
      }
    }

    [LineNumberTable(447)]
    public virtual ListBody getBody()
    {
      return this.getTableBody().getBody();
    }

    /// <summary>
    /// Level 0 is the base body.
    /// </summary>
    [LineNumberTable(536)]
    public virtual TableBody getTableBody(int level)
    {
      return (TableBody) this.stack.get(level);
    }

    /// <summary>
    /// Null when that level holds no table, which the outward searches below test for.
    /// </summary>
    [LineNumberTable(564)]
    public virtual ElementTable getTable(int level)
    {
      return this.getTableBody(level).getTable();
    }

    [LineNumberTable(813)]
    public virtual ElementRow getRow(int level)
    {
      return this.getTableBody(level).getRow();
    }

    [LineNumberTable(874)]
    public virtual ElementCell getCell(int level)
    {
      return this.getTableBody(level).getCell();
    }

    /// <summary>
    /// May be null; getBodyInd then uses the level's table in its place.
    /// </summary>
    [LineNumberTable(619)]
    public virtual IElementBody getElementBody()
    {
      return this.getTableBody().getElementBody();
    }

    [LineNumberTable(647)]
    public virtual bool isTable()
    {
      return this.getTableBody().isTable();
    }

    [LineNumberTable(395)]
    public virtual int getDepth()
    {
      return this.stack.size();
    }

    [LineNumberTable(657)]
    public virtual bool isTable(int level)
    {
      return this.getTableBody(level).isTable();
    }

    [LineNumberTable(629)]
    public virtual IElementBody getElementBody(int level)
    {
      return this.getTableBody(level).getElementBody();
    }

    /// <summary>
    /// Finds the position, in the parent level's list, of the element that opened the given level,
    /// scanning backward from the end of that list. Level 0 and levels past the top give 0.
    /// Example: with a parent list of 5 holding the element at position 3, index starts at 4, the
    /// first previous() misses, index drops to 3 and the next previous() matches, returning 3.
    /// </summary>
    [LineNumberTable(new byte[] {162, 153, 114, 130, 104, 106, 108, 114, 111, 127, 2, 110, 101, 99, 102, 98, 102})]
    public virtual int getBodyInd(int level)
    {
      if (level <= 0 || this.stack.size() <= level)
        return 0;
      TableBody tableBody = this.getTableBody(level);
      TableBody parentTableBody = this.getTableBody(level - 1);
      // The element is looked up through the body at the given level; when that is null, the
      // table at the given level is used instead.
      IElementBody elementBody = tableBody.getElementBody();
      Element element = elementBody == null ? tableBody.getTable() : (Element) elementBody;
      int index = parentTableBody.getBody().size() - 1;
      ListIterator listIterator = parentTableBody.getBody().listIterator(parentTableBody.getBody().size());
      while (listIterator.hasPrevious())
      {
        if (((Element) listIterator.previous()) == element)
          return index;
        --index;
      }
      // Reached only when the element is missing from its parent list; the last index is returned
      // after the assertion.
      AssertException._assert(false);
      return parentTableBody.getBody().size() - 1;
    }

    /// <summary>
    /// Leaves the stack empty for snapshot and dup to fill; the section and footnote list stay
    /// null.
    /// </summary>
    [LineNumberTable(new byte[] {28, 232, 53, 236, 69, 231, 71})]
    private DocBody()
    {
      this.stack = new ArrayList(4);
      this.headerDepth = 0;
    }

    /// <summary>
    /// Searches outward from the top level and returns the last element of the first level that has
    /// one, or null when every level is empty.
    /// </summary>
    [LineNumberTable(new byte[] {161, 100, 114, 109, 99, 226, 61, 230, 69})]
    public virtual Element getLast()
    {
      for (int level = this.stack.size() - 1; level >= 0; --level)
      {
        Element last = this.getTableBody(level).getLast();
        if (last != null)
          return last;
      }
      return null;
    }

    /// <summary>
    /// Removes an empty paragraph that is open at the top when p, the element the iterator delivers
    /// next, is a structural boundary: it pops the paragraph's level and removes the last element
    /// of the parent list. Returns false and changes nothing when the top is not an empty paragraph
    /// or a guard below rejects the removal.
    /// </summary>
    [LineNumberTable(new byte[] {158, 149, 130, byte.MaxValue, 24, 71, 130, 110, 194, 127, 0, 226, 70, 127, 14, 173, 116, 104, 111, 104, 101, 130, 119, 113, 194, 130, 101, 226, 71, 107, 103, 104, 105, 127, 11, 226, 69, 103, 135, 104, 167})]
    private bool loopRemovePrevPara(DocIterator li, Element p, bool checkKeepWithNext)
    {
      // Only rows, cells, paragraphs, tables, and cell or paragraph ends count as boundaries here.
      int type = p.getType();
      int isEndLike;
      switch (type)
      {
        default:
          isEndLike = type == Element.TYPE_ROW ? 1 : (type == Element.TYPE_CELL_END ? 1 : (type == Element.TYPE_PARA_END ? 1 : 0));
          break;
        case Element.TYPE_CELL:
        case Element.TYPE_PARA:
        case Element.TYPE_TABLE:
          isEndLike = 1;
          break;
      }
      if (isEndLike == 0)
      {
        TRAP.trap(p is ElementPsuedoEnd);
        return false;
      }
      if (!(this.getElementBody() is ElementPara) || !((ElementPara) this.getElementBody()).isEmpty())
        return false;
      // Below two levels and before a non-paragraph element, only a paragraph end is accepted.
      // When the iterator's element two levels up is not a paragraph, the removal is refused if
      // the parent list is empty or its single element is not a paragraph or is an empty one.
      if (li.getDepth() > 2 && ((ElementPara) this.getElementBody()).isEmpty() && p.getType() != Element.TYPE_PARA)
      {
        if (p.getType() != Element.TYPE_PARA_END)
        {
          TRAP.trap();
          return false;
        }
        Element element = li.getTableIterator(li.getDepth() - 2).peek();
        if (!(element is ElementPara))
        {
          ListBody body = this.getBody(this.getDepth() - 2);
          if (body.size() == 0)
          {
            TRAP.trap();
            return false;
          }
          if (body.size() == 1 && (!(body.getFirst() is ElementPara) || ((ElementPara) body.getFirst()).isEmpty()))
            return false;
        }
      }
      // With checkKeepWithNext, the paragraph stays when it does not keep with next but the
      // paragraph after it must be kept together.
      if (checkKeepWithNext && p is ElementParaEnd)
      {
        ElementPara para = ((ElementParaEnd) p).getPara();
        Element next = para.getNext();
        if (!para.getProps().getCalculatedKeepWithNext() && next is ElementPara && ((ElementPara) next).getProps().getCalculatedKeepTogether())
          return false;
      }
      // pop comes first so that removeLast acts on the parent level's list and not on the
      // paragraph's own.
      this.pop();
      this.removeLast();
      // When p is a pseudo end, add would otherwise pop again on receiving it.
      if (p is ElementPsuedoEnd)
        this.setSkipNextPsuedoEnd(true);
      return true;
    }

    [LineNumberTable(459)]
    public virtual ListBody getBody(int level)
    {
      return this.getTableBody(level).getBody();
    }

    [LineNumberTable(516)]
    public virtual Element removeLast()
    {
      return this.getTableBody().removeLast();
    }

    public virtual void setSkipNextPsuedoEnd(bool skipNextPsuedoEnd)
    {
      this.skipNextPsuedoEnd = skipNextPsuedoEnd;
    }

    /// <summary>
    /// Starts with the list as the base; the section and footnote list stay null.
    /// </summary>
    [LineNumberTable(new byte[] {39, 232, 42, 236, 69, 231, 83, 114})]
    public DocBody(ListBody body)
    {
      this.stack = new ArrayList(4);
      this.headerDepth = 0;
      this.stack.add(new TableBody(body));
    }

    /// <summary>
    /// Takes the base body from the document and the footnote list and section from its header.
    /// </summary>
    [LineNumberTable(new byte[] {52, 232, 29, 236, 69, 231, 96, 119, 113, 113})]
    public DocBody(Document document)
    {
      this.stack = new ArrayList(4);
      this.headerDepth = 0;
      this.stack.add(new TableBody(document.getBody()));
      this.listFootnotes = document.getHeader().getFootnoteList();
      this.sectionOn = document.getHeader().getSection();
    }

    [LineNumberTable(new byte[] {68, 232, 13, 236, 69, 231, 112, 114, 108, 108})]
    public DocBody(ListBody body, DocHeader header)
    {
      this.stack = new ArrayList(4);
      this.headerDepth = 0;
      this.stack.add(new TableBody(body));
      this.listFootnotes = header.getFootnoteList();
      this.sectionOn = header.getSection();
    }

    /// <summary>
    /// Pushes a level for an existing table without appending it anywhere, then calls setEnd on the
    /// new level.
    /// </summary>
    [LineNumberTable(new byte[] {83, 114, 109})]
    public virtual void setTable(ElementTable table)
    {
      this.stack.add(new TableBody(table));
      this.getTableBody().setEnd();
    }

    [LineNumberTable(new byte[] {94, 111})]
    public virtual void setRowCell(int rowInd, int cellInd)
    {
      this.getTableBody().setRowCell(rowInd, cellInd);
    }

    [LineNumberTable(new byte[] {104, 111})]
    public virtual void setTrueRowCell(int rowInd, int colInd)
    {
      this.getTableBody().setTrueRowCell(rowInd, colInd);
    }

    public virtual bool isSkipNextPsuedoEnd()
    {
      return this.skipNextPsuedoEnd;
    }

    /// <summary>
    /// Inserts at position 0 of the top level's list. Only plain content is accepted: body-holding
    /// elements, pseudo ends and all 11 types that add treats specially throw
    /// IllegalArgumentException.
    /// </summary>
    [LineNumberTable(new byte[] {160, 147, 112, 127, 21, byte.MaxValue, 160, 73, 76, 223, 21, 127, 7})]
    public virtual void addFirst(Element elem)
    {
      if (elem is IElementBody || elem is ElementPsuedoEnd)
        throw new java.lang.IllegalArgumentException("Cannot insert Element of type " + java.lang.Object.instancehelper_getClass(elem) + " to the front of the body");
      switch (elem.getType())
      {
        case Element.TYPE_TABLE:
        case Element.TYPE_TABLE_END:
        case Element.TYPE_ROW_END:
        case Element.TYPE_CELL_END:
        case Element.TYPE_SECTION:
        case Element.TYPE_HEADER:
        case Element.TYPE_HEADER_END:
        case Element.TYPE_WORKSHEET:
        case Element.TYPE_FOOTNOTE_END:
        case Element.TYPE_FOOTNOTES_DOC:
        case Element.TYPE_FOOTNOTES_DOC_END:
          throw new java.lang.IllegalArgumentException("Cannot insert Element of type " + java.lang.Object.instancehelper_getClass(elem) + " to the front of the body");
        default:
          ((TableBody) this.stack.get(this.stack.size() - 1)).add(0, elem);
          break;
      }
    }

    /// <summary>
    /// Feeds each element to add in iteration order, so opening and closing elements change the
    /// stack just as single calls would.
    /// </summary>
    [Signature("(Ljava/util/Collection<Lnet/obteren/document/element/Element;>;)V")]
    [LineNumberTable(new byte[] {160, 169, 123, 105})]
    public virtual void addAll(Collection coll)
    {
      java.util.Iterator iterator = coll.iterator();
      while (iterator.hasNext())
      {
        Element elem = (Element) iterator.next();
        this.add(elem);
      }
    }

    /// <summary>
    /// Moves the stack through existing content without appending anything: it opens levels for
    /// body-holding elements, tables, headers and page headers and closes them on their end
    /// elements; any other element is ignored.
    /// </summary>
    [LineNumberTable(new byte[] {160, 188, 127, 32, 167, 104, 119, 193, 122, 127, 14, 103, 161, 191, 35, 127, 13, 161, 124, 161, 108, 225, 69, 119, 225, 69, 103, 129})]
    public virtual void push(Element elem)
    {
      // A paragraph arriving while a paragraph is on top, above the base, closes that one first,
      // so the two become siblings and do not nest.
      if (elem is ElementPara && this.stack.size() >= 2 && ((TableBody) this.stack.get(this.stack.size() - 1)).getElementBody() is ElementPara)
        this.pop();
      if (elem is IElementBody)
      {
        this.stack.add(new TableBody((IElementBody) elem));
      }
      else
      {
        // The pseudo end of a body-holding element closes its level.
        if (elem is ElementPsuedoEnd && ((ElementPsuedoEnd) elem).getStartElement() is IElementBody)
        {
          TRAP.trap(((TableBody) this.stack.get(this.stack.size() - 1)).getElementBody() == null);
          this.pop();
          return;
        }
        switch (elem.getType())
        {
          case Element.TYPE_TABLE:
            this.stack.add(new TableBody((ElementTable) elem));
            return;
          case Element.TYPE_TABLE_END:
          case Element.TYPE_HEADER_END:
            this.pop();
            return;
          case Element.TYPE_SECTION:
            this.sectionOn = (ElementSection) elem;
            return;
          // Unlike add, this leaves headerDepth alone, so pushed headers do not change
          // getBodyType.
          case Element.TYPE_HEADER:
            this.stack.add(new TableBody(this.sectionOn.getHeader(((ElementHeader) elem).getHeaderInd()).getBody()));
            return;
          // A page header carries its own body, which is pushed directly.
          case Element.TYPE_PAGE_HEADER:
            this.stack.add(new TableBody(((PageHeader) elem).getBody()));
            return;
        }
      }
    }

    /// <summary>
    /// Inserts the line end before the trailing run of elements of the given type in the top list
    /// and returns its index. Example: in [A, T, T] with both T of that type, index goes 2, 1 and
    /// stops at 0 on A, giving [A, eoln, T, T] and returning 1. The scan never passes index 0, and
    /// an empty list inserts at 0.
    /// </summary>
    [LineNumberTable(new byte[] {160, 243, 127, 4, 105, 120, 102, 106})]
    public virtual int add(ElementEoln elem, int type)
    {
      ListBody body = ((TableBody) this.stack.get(this.stack.size() - 1)).getBody();
      int index = body.size() - 1;
      while (index > 0 && ((Element) body.get(index)).getType() == type)
        --index;
      body.add(index + 1, elem);
      return index + 1;
    }

    /// <summary>
    /// The base level alone is always BODY_BASE; above it, a table on top gives BODY_CELL, and
    /// otherwise a header opened through add gives BODY_HEADER.
    /// </summary>
    [LineNumberTable(new byte[] {161, 2, 110, 130, 109, 142})]
    public virtual int getBodyType()
    {
      if (this.stack.size() <= 1)
        return BODY_BASE;
      return this.getTableBody().getTable() != null ? BODY_CELL : (this.headerDepth <= 0 ? BODY_BASE : BODY_HEADER);
    }

    public virtual ElementSection getSectionOn()
    {
      return this.sectionOn;
    }

    /// <summary>
    /// Returns the most recent ElementChar by scanning each level's list backward, from the top
    /// level outward. The search stops after the first level whose isContainer is true, and the
    /// result is null when nothing is found.
    /// </summary>
    [LineNumberTable(new byte[] {161, 116, 117, 104, 127, 0, 108, 104, 103, 98, 104, 226, 56, 233, 74})]
    public virtual ElementChar getCharOn()
    {
      for (int level = this.stack.size() - 1; level >= 0; --level)
      {
        TableBody tableBody = this.getTableBody(level);
        ListIterator listIterator = tableBody.getBody().listIterator(tableBody.getBody().size());
        while (listIterator.hasPrevious())
        {
          Element element = (Element) listIterator.previous();
          if (element is ElementChar)
            return (ElementChar) element;
        }
        if (tableBody.isContainer())
          return null;
      }
      return null;
    }

    [LineNumberTable(507)]
    public virtual Element getLast(int level)
    {
      return this.getTableBody(level).getLast();
    }

    [LineNumberTable(526)]
    public virtual Element removeLast(int level)
    {
      return this.getTableBody(level).removeLast();
    }

    [LineNumberTable(554)]
    public virtual ElementTable getTable()
    {
      return this.getTableBody().getTable();
    }

    /// <summary>
    /// The first table found searching outward from the top, or null.
    /// </summary>
    [LineNumberTable(new byte[] {161, 203, 114, 104, 99, 226, 61, 230, 69})]
    public virtual ElementTable getInnermostTable()
    {
      for (int level = this.stack.size() - 1; level >= 0; --level)
      {
        ElementTable table = this.getTable(level);
        if (table != null)
          return table;
      }
      return null;
    }

    /// <summary>
    /// Searches outward for a table level with a current row and returns its cell, skipping levels
    /// whose cell is null.
    /// </summary>
    [LineNumberTable(new byte[] {161, 216, 114, 114, 130, 104, 99, 226, 58, 230, 72})]
    public virtual ElementCell getInnerMostCell()
    {
      for (int level = this.stack.size() - 1; level >= 0; --level)
      {
        if (this.getTable(level) != null && this.getRow(level) != null)
        {
          ElementCell cell = this.getCell(level);
          if (cell != null)
            return cell;
        }
      }
      return null;
    }

    [LineNumberTable(new byte[] {161, 232, 114, 114, 130, 104, 99, 226, 58, 230, 72})]
    public virtual ElementRow getInnerMostRow()
    {
      for (int level = this.stack.size() - 1; level >= 0; --level)
      {
        if (this.getTable(level) != null && this.getRow(level) != null)
        {
          ElementRow row = this.getRow(level);
          if (row != null)
            return row;
        }
      }
      return null;
    }

    [LineNumberTable(638)]
    public virtual bool isParagraph()
    {
      return this.getElementBody() is ElementPara;
    }

    /// <summary>
    /// The level of the table being worked in: the top if it is a table, else the level just below
    /// it if that one is, else -1. Example: at depth 3 with a table at level 1 under a paragraph,
    /// the result is 1; a table lower down is not reported.
    /// </summary>
    [LineNumberTable(new byte[] {162, 41, 104, 105, 105, 98, 105, 105, 98})]
    public virtual int getTableOnDepth()
    {
      if (this.isTable())
        return this.getDepth() - 1;
      if (this.getDepth() < 2)
        return -1;
      int level = this.getDepth() - 2;
      return this.isTable(level) ? level : -1;
    }

    [LineNumberTable(682)]
    public virtual bool isBetweenRows()
    {
      return this.getTableBody().isBetweenRows();
    }

    [LineNumberTable(new byte[] {162, 65, 112, 105, 2, 166})]
    public virtual bool isInsideTable()
    {
      for (int index = 0; index < this.stack.size(); ++index)
      {
        if (this.getTable(index) != null)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Only a textbox on any level counts as unbreakable here.
    /// </summary>
    [LineNumberTable(new byte[] {162, 78, 112, 104, 104, 226, 61, 230, 69})]
    public virtual bool isInsideUnbreakableBody()
    {
      for (int index = 0; index < this.stack.size(); ++index)
      {
        if (this.getElementBody(index) is ElementTextbox)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Looks for an ElementImportStart anywhere in the top level's list only.
    /// </summary>
    [LineNumberTable(new byte[] {162, 87, 159, 4, 131, 107, 110, 2, 230, 70})]
    public virtual bool isOutermostImportTag()
    {
      ListBody body = ((TableBody) this.stack.get(this.stack.size() - 1)).getBody();
      if (body != null)
      {
        for (int index = 0; index < body.size(); ++index)
        {
          if (body.get(index) is ElementImportStart)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Counts the levels that hold a table.
    /// </summary>
    [LineNumberTable(new byte[] {162, 107, 98, 112, 105, 4, 166})]
    public virtual int getTableDepth()
    {
      int tableCount = 0;
      for (int index = 0; index < this.stack.size(); ++index)
      {
        if (this.getTable(index) != null)
          ++tableCount;
      }
      return tableCount;
    }

    /// <summary>
    /// Maps a 1-based table count to the stack level of that table, counting from the base.
    /// Example: with tables at levels 1 and 3, depth 2 passes level 1 (one left) and returns 3. A
    /// depth above getTableDepth throws IndexOutOfBoundsException, and so does a depth of 0 or less
    /// when assertions are off, since the count never reaches zero.
    /// </summary>
    [LineNumberTable(new byte[] {162, 124, 150, 98, 112, 105, 100, 99, 226, 60, 230, 70})]
    public virtual int tableDepthToIndex(int depth)
    {
      if (!DocBody.assertionsDisabled && depth <= 0)
        throw new AssertionError();
      int tablesLeft = depth;
      for (int index = 0; index < this.stack.size(); ++index)
      {
        if (this.getTable(index) != null)
        {
          --tablesLeft;
          if (tablesLeft == 0)
            return index;
        }
      }
      string str = "There is no table [" + depth + "]";
      throw new java.lang.IndexOutOfBoundsException(str);
    }

    [LineNumberTable(768)]
    public virtual int getBodyInd()
    {
      return this.getBodyInd(this.stack.size() - 1);
    }

    [LineNumberTable(803)]
    public virtual ElementRow getRow()
    {
      return this.getTableBody().getRow();
    }

    [LineNumberTable(822)]
    public virtual int getRowInd()
    {
      return this.getTableBody().getRowInd();
    }

    [LineNumberTable(832)]
    public virtual int getRowInd(int level)
    {
      return this.getTableBody(level).getRowInd();
    }

    /// <summary>
    /// Makes the same call as setRowCell on the top level.
    /// </summary>
    [LineNumberTable(new byte[] {162, 216, 111})]
    public virtual void setRowEnd(int rowInd, int cellInd)
    {
      this.getTableBody().setRowCell(rowInd, cellInd);
    }

    [LineNumberTable(new byte[] {162, 220, 112})]
    public virtual void setRowEndForTableBody(int tableBodyLevel, int rowInd, int cellInd)
    {
      this.getTableBody(tableBodyLevel).setRowCell(rowInd, cellInd);
    }

    [LineNumberTable(855)]
    public virtual int getNumRowsNotPending(int level)
    {
      return this.getTableBody(level).getNumRowsNotPending();
    }

    [LineNumberTable(864)]
    public virtual ElementCell getCell()
    {
      return this.getTableBody().getCell();
    }

    [LineNumberTable(883)]
    public virtual int getCellInd()
    {
      return this.getTableBody().getCellInd();
    }

    [LineNumberTable(887)]
    public virtual int getCellInd(int level)
    {
      return this.getTableBody(level).getCellInd();
    }

    /// <summary>
    /// Copies each level through TableBody.snapshot along with the skip flag; the new instance's
    /// section, header depth and footnote list start at their defaults.
    /// </summary>
    [LineNumberTable(new byte[] {163, 16, 102, 127, 1, 116, 108})]
    public virtual DocBody snapshot()
    {
      DocBody docBody = new DocBody();
      java.util.Iterator iterator = this.stack.iterator();
      while (iterator.hasNext())
      {
        TableBody tableBody = (TableBody) iterator.next();
        docBody.stack.add(tableBody.snapshot());
      }
      docBody.skipNextPsuedoEnd = this.skipNextPsuedoEnd;
      return docBody;
    }

    /// <summary>
    /// Calls close on every level from base to top; the stack itself is left as it is.
    /// </summary>
    [LineNumberTable(new byte[] {163, 27, 127, 1, 104})]
    public virtual void close()
    {
      java.util.Iterator iterator = this.stack.iterator();
      while (iterator.hasNext())
      {
        TableBody tableBody = (TableBody) iterator.next();
        tableBody.close();
      }
    }

    /// <summary>
    /// Like snapshot, but it copies through TableBody.dup and leaves the skip flag unset.
    /// </summary>
    [LineNumberTable(new byte[] {163, 38, 102, 127, 1, 116})]
    public virtual DocBody dup()
    {
      DocBody docBody = new DocBody();
      java.util.Iterator iterator = this.stack.iterator();
      while (iterator.hasNext())
      {
        TableBody tableBody = (TableBody) iterator.next();
        docBody.stack.add(tableBody.dup());
      }
      return docBody;
    }

    /// <summary>
    /// Takes over the saved instance's list itself and not a copy, so later changes here also show
    /// in saved. The section and header depth keep their current values.
    /// </summary>
    [LineNumberTable(new byte[] {163, 51, 108, 108})]
    public virtual void restoreStack(DocBody saved)
    {
      this.stack = saved.stack;
      this.skipNextPsuedoEnd = saved.skipNextPsuedoEnd;
    }

    /// <summary>
    /// Calls adjust on every level from base to top.
    /// </summary>
    [LineNumberTable(new byte[] {163, 59, 127, 1, 104})]
    public virtual void adjust()
    {
      java.util.Iterator iterator = this.stack.iterator();
      while (iterator.hasNext())
      {
        TableBody tableBody = (TableBody) iterator.next();
        tableBody.adjust();
      }
    }

    /// <summary>
    /// Follows getPrev links back from getLast until they run out.
    /// </summary>
    [LineNumberTable(new byte[] {163, 77, 103, 99, 105, 130, 137})]
    public virtual bool hasElementInScope(int type)
    {
      for (Element element = this.getLast(); element != null; element = element.getPrev())
      {
        if (element.getType() == type)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns false when the iterator is exhausted; otherwise it tests the element peek returns,
    /// without the keep-with-next guard.
    /// </summary>
    [LineNumberTable(new byte[] {163, 92, 104, 162})]
    public virtual bool removePrevPara(DocIterator li)
    {
      return li.hasNext() && this.loopRemovePrevPara(li, li.peek(), false);
    }

    /// <summary>
    /// Same as the overload above, but the caller chooses whether the keep-with-next guard applies.
    /// </summary>
    [LineNumberTable(new byte[] {158, 152, 162, 104, 162})]
    public virtual bool removePrevPara(DocIterator li, bool checkKeepWithNext)
    {
      return li.hasNext() && this.loopRemovePrevPara(li, li.peek(), checkKeepWithNext);
    }

    /// <summary>
    /// Reads the class's Java assertion status once.
    /// </summary>
    [LineNumberTable(45)]
    static DocBody()
    {
      DocBody.assertionsDisabled = !ikvm.@internal.ClassLiteral<DocBody>.Value.desiredAssertionStatus();
    }
  }
}
