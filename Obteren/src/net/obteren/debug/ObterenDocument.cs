/*
 * Turns a Document into a tree of plain view elements for a debugger by walking it once with
 * DocIterator. Header content is skipped by counting header depth. Everything else is placed using
 * two stacks: one of parent body lists, pushed when a paragraph, table, cell or text box starts
 * and popped at its end, and one of open tables, so that rows and cells reach the innermost table.
 * Paragraphs have no end element, so an open paragraph is closed when the next paragraph or table
 * starts or when its cell ends. Containers extend BodyElement and own a child list; Text, Chart,
 * Bitmap and Tag are leaves.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.debug;

/// <summary>
/// A document-layer view of a report, derived from the Document structure. Exposes only
/// what a debugger needs to render, the body element types and their plain data. Getters only.
/// </summary>
public class ObterenDocument : java.lang.Object, IHasBody
{
    private List body;

    /// <summary>
    /// Example walk: PARA, TEXT a, TABLE, ROW, CELL, PARA, TEXT b, CELL_END, TABLE_END, TEXT c.
    /// TABLE closes the first paragraph, CELL moves into the cell, CELL_END pops twice (out of the
    /// inner paragraph, then out of the cell), and TABLE_END restores the top body, giving
    /// [paragraph[a], table[row[cell[paragraph[b]]]], c].
    /// </summary>
    [LineNumberTable(new byte[]
    {
        159, 175, 232, 58, 235,
        72, 102, 103, 102, 131,
        148, 169, 154, 102, 130,
        166, 101, 162, 223, 5,
        126, 241, 69, 114, 124,
        119, 119, 110, 108, 226,
        69, 191, 112, 104, 105,
        104, 104, 133, 121, 133,
        109, 133, 101, 109, 165,
        115, 197, 104, 105, 105,
        104, 133, 124, 133, 104,
        114, 127, 3, 104, 104,
        133, 108, 130, 103, 108,
        194, 104, 105, 104, 104,
        130, 172, 101
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ObterenDocument(Document doc)
    {
        // Stack of parent body lists; each push made when entering a container is undone by a
        // later pop that restores list.
        var wrapper = new ListWrapper();
        body = new ArrayList();
        // list is the body that new elements are appended to; it starts as the document's
        // top-level body.
        List list = body;
        // Stack of open tables, so ROW and CELL find the innermost table even while list points
        // into a cell.
        var wrapper2 = new ListWrapper();
        // Header nesting depth; while it is above zero every element is skipped, so nested headers
        // stay hidden until each of them has ended.
        var num = 0;
        var docIterator = new DocIterator(doc);
        while (docIterator.hasNext())
        {
            var element = (Element) (object) docIterator.next();
            switch (element.getType())
            {
                case Element.TYPE_HEADER:
                    num++;
                    break;
                case Element.TYPE_HEADER_END:
                    num--;
                    break;
            }

            // For HEADER, TEXT, HEADER_END, TEXT the depth reads 1, 1, 0, 0, so only the last TEXT
            // is kept; HEADER_END itself reaches the later switches but matches no case there.
            if (num > 0)
            {
                continue;
            }

            switch (element.getType())
            {
                // Before a new paragraph or table starts, the open paragraph is closed by popping
                // back to its parent body. Nothing is popped unless the current body belongs to an
                // open paragraph.
                case Element.TYPE_PARA:
                case Element.TYPE_TABLE:
                    if (wrapper.size() <= 0 || list == null || !isParagraphBody((List) wrapper.getLast(), list))
                    {
                        break;
                    }

                    list = (List) wrapper.removeLast();
                    break;
                // A cell body that holds a paragraph means that paragraph is still open, so one
                // pop leaves it before the CELL_END pop below leaves the cell.
                case Element.TYPE_CELL_END:
                {
                    // The newest row's newest cell is the one this end closes, since CELL appends
                    // each cell to the last row of the innermost table.
                    var rows = ((Table) wrapper2.getLast()).getBody();
                    var cells = ((Row) rows.get(rows.size() - 1)).getBody();
                    var lastCell = (Cell) cells.get(cells.size() - 1);
                    var cellIterator = lastCell.getBody().iterator();
                    while (cellIterator.hasNext())
                    {
                        if (cellIterator.next() is Paragraph)
                        {
                            list = (List) wrapper.removeLast();
                            // The loop stops at the first paragraph, so at most one pop happens
                            // however many paragraphs the cell holds; only the latest one can
                            // still be open.
                            break;
                        }
                    }

                    break;
                }
            }

            switch (element.getType())
            {
                // The enclosing list is pushed and list moves into the paragraph, so the following
                // text lands inside it until the paragraph is closed.
                case Element.TYPE_PARA:
                {
                    var paragraph = new Paragraph(this);
                    list.add(paragraph);
                    wrapper.add(list);
                    list = paragraph.getBody();
                    break;
                }
                case Element.TYPE_TEXT:
                    list.add(new Text(this, ((ElementText) (object) element).getText()));
                    break;
                case Element.TYPE_CHART:
                    list.add(new Chart(this));
                    break;
                case Element.TYPE_PICT:
                    TRAP.trap();
                    list.add(new Bitmap(this));
                    break;
                // The Tag copies the tag's type and attributes as they are at this point in the
                // walk.
                case Element.TYPE_EXT:
                    list.add(new Tag((BaseTag) (object) element));
                    break;
                // A table pushes list without moving into its own body: rows are reached through
                // the table stack, and list stays on the enclosing body until a cell switches it.
                // Any open paragraph was already closed above, so the table sits beside that
                // paragraph, not inside it.
                case Element.TYPE_TABLE:
                {
                    var table = new Table(this);
                    list.add(table);
                    wrapper2.add(table);
                    wrapper.add(list);
                    break;
                }
                // Rows push nothing onto the body stack, so a row end needs no handling.
                case Element.TYPE_ROW:
                    ((Table) wrapper2.getLast()).getBody().add(new Row(this));
                    break;
                // The cell goes into the newest row of the innermost table; the current list is
                // pushed so that CELL_END can restore it.
                case Element.TYPE_CELL:
                {
                    var cell = new Cell(this);
                    var body = ((Table) wrapper2.getLast()).getBody();
                    ((Row) body.get(body.size() - 1)).getBody().add(cell);
                    wrapper.add(list);
                    list = cell.getBody();
                    break;
                }
                case Element.TYPE_CELL_END:
                    list = (List) wrapper.removeLast();
                    break;
                // Undoes both pushes made at TABLE: the table leaves the table stack, and list
                // returns to the body it had when the table began.
                case Element.TYPE_TABLE_END:
                    wrapper2.removeLast();
                    list = (List) wrapper.removeLast();
                    break;
                // Same push-and-enter pattern as a paragraph, but left only at TEXTBOX_END.
                case Element.TYPE_TEXTBOX:
                {
                    var textBox = new TextBox(this);
                    list.add(textBox);
                    wrapper.add(list);
                    list = textBox.getBody();
                    break;
                }
                case Element.TYPE_TEXTBOX_END:
                    list = (List) wrapper.removeLast();
                    break;
            }
        }
    }

    /// <summary>
    /// The body elements of the document, in order. Never null. Each element is one of
    /// the ObterenDocument nested element classes.
    /// </summary>
    /// <returns>The collection from the document.</returns>
    public virtual List getBody()
    {
        return body;
    }

    /// <summary>
    /// True only when list is the very body object of a Paragraph that is the last element of
    /// parent; an empty parent gives false. The comparison is by reference, so an equal but
    /// distinct list does not match.
    /// </summary>
    private static bool isParagraphBody(List parent, List list)
    {
        return parent.size() > 0 && parent.get(parent.size() - 1) is Paragraph paragraph
            && paragraph.getBody() == list;
    }

    public class Bitmap : DocElement
    {
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal ObterenDocument owner;

        [LineNumberTable(267)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap(ObterenDocument document)
        {
            owner = document;
        }

        /// <summary>
        /// The simple type name for this element.
        /// </summary>
        /// <returns>"bitmap".</returns>
        public override string toString()
        {
            return "bitmap";
        }
    }

    /// <summary>
    /// Base for container elements: each instance starts with a new empty child list, which the
    /// constructor walk fills and getBody returns directly.
    /// </summary>
    [Implements(new[]
    {
        "net.obteren.debug.IHasBody"
    })]
    public abstract class BodyElement : DocElement, IHasBody
    {
        private List body;

        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal ObterenDocument owner;

        public virtual List getBody()
        {
            return body;
        }

        [LineNumberTable(new byte[]
        {
            106, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BodyElement(ObterenDocument document)
        {
            owner = document;
            BodyElement bodyElement = this;
            body = new ListWrapper();
        }
    }

    public class Cell : BodyElement
    {
        /// <summary>
        /// Hides the base owner field; the base constructor sets that one and this constructor sets
        /// this one, both to the same document.
        /// </summary>
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal new ObterenDocument owner;

        [LineNumberTable(210)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cell(ObterenDocument document)
            : base(document)
        {
            owner = document;
        }

        /// <summary>
        /// The simple type name for this element.
        /// </summary>
        /// <returns>"cell".</returns>
        public override string toString()
        {
            return "cell";
        }
    }

    public class Chart : DocElement
    {
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal ObterenDocument owner;

        [LineNumberTable(280)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Chart(ObterenDocument document)
        {
            owner = document;
        }

        /// <summary>
        /// The simple type name for this element.
        /// </summary>
        /// <returns>"chart".</returns>
        public override string toString()
        {
            return "chart";
        }
    }

    /// <summary>
    /// Common base of every body entry, with no state of its own.
    /// </summary>
    public class DocElement : java.lang.Object
    {
        [LineNumberTable(151)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocElement()
        {
        }
    }

    public class Paragraph : BodyElement
    {
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal new ObterenDocument owner;

        [LineNumberTable(171)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Paragraph(ObterenDocument document)
            : base(document)
        {
            owner = document;
        }

        /// <summary>
        /// The simple type name for this element.
        /// </summary>
        /// <returns>"paragraph".</returns>
        public override string toString()
        {
            return "paragraph";
        }
    }

    public class Row : BodyElement
    {
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal new ObterenDocument owner;

        [LineNumberTable(197)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Row(ObterenDocument document)
            : base(document)
        {
            owner = document;
        }

        /// <summary>
        /// The simple type name for this element.
        /// </summary>
        /// <returns>"row".</returns>
        public override string toString()
        {
            return "row";
        }
    }

    public class Table : BodyElement
    {
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal new ObterenDocument owner;

        [LineNumberTable(184)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Table(ObterenDocument document)
            : base(document)
        {
            owner = document;
        }

        /// <summary>
        /// The simple type name for this element.
        /// </summary>
        /// <returns>"table".</returns>
        public override string toString()
        {
            return "table";
        }
    }

    public class Tag : DocElement
    {
        internal int xmlType;

        internal Map attributes;

        [LineNumberTable(new byte[]
        {
            160, 187, 104, 108, 107,
            115
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tag(BaseTag tag)
        {
            var tag2 = this;
            xmlType = tag.getXmlType();
            // A new HashMap filled by putAll, so later changes to the source tag's map do not show
            // here, though the values themselves are shared.
            attributes = new HashMap();
            attributes.putAll(tag.getAttributes());
        }

        public virtual int getXmlType()
        {
            return xmlType;
        }

        public virtual Map getAttributes()
        {
            return attributes;
        }

        [LineNumberTable(328)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getGuid()
        {
            // Reads the id attribute; HashMap.get gives null when it is absent, and a non-string
            // value would fail the cast.
            return (string) attributes.get("id");
        }

        [LineNumberTable(336)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // Builds the text from DataSourceTags.EnumToType for xmlType, a space, then the
            // attribute map's own text form.
            return new java.lang.StringBuilder().append(DataSourceTags.EnumToType(xmlType)).append(' ')
                .append(java.lang.Object.instancehelper_toString(attributes)).toString();
        }
    }

    public class Text : DocElement
    {
        internal string text;

        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal ObterenDocument owner;

        [LineNumberTable(new byte[]
        {
            160, 129, 111, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Text(ObterenDocument document, string text)
        {
            owner = document;
            this.text = text;
        }

        public virtual string getText()
        {
            return text;
        }

        /// <summary>
        /// Returns the raw text, which is null if the element was built with null.
        /// </summary>
        public override string toString()
        {
            return text;
        }
    }

    public class TextBox : BodyElement
    {
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal new ObterenDocument owner;

        [LineNumberTable(223)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextBox(ObterenDocument document)
            : base(document)
        {
            owner = document;
        }

        /// <summary>
        /// The simple type name for this element.
        /// </summary>
        /// <returns>"text box".</returns>
        public override string toString()
        {
            return "text box";
        }
    }
}
