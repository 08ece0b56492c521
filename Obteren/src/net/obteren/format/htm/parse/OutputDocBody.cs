/*
 * Builds a document body from a stream of parsed HTML elements by keeping a stack of nesting
 * levels. Each level holds the list that new elements go into, plus the paragraph or table it was
 * opened for. addElement routes each element by its type: paragraphs and tables are appended and
 * push a level, rows and cells update the table level and redirect appends into the cell body, and
 * end markers pop levels or clear targets. The bottom level wraps the constructor's list and
 * survives every pop loop, which all stop at size 1. Most query methods read only the top level. A
 * separate map keeps one char stack per character-altering tag name.
 */
#pragma warning disable 109

using System;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
    [global::IKVM.Attributes.SourceFile("OutputDocBuilder.java")]
    [global::IKVM.Attributes.NonNestedInnerClass("net.obteren.format.htm.parse.OutputDocBody$PreFormatTagCharStack")]
    internal partial class OutputDocBody : global::java.lang.Object
    {
        /// <summary>
        /// Collects strings passed to addTextToBuf; hasTextInBuffer reports whether anything has
        /// been appended.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::java.lang.StringBuffer textBuf;

        /// <summary>
        /// Nesting levels, with the bottom one created in the constructor and the top one acting as
        /// the current append target; getLevelFromMaster reports its size minus one.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/Stack<Lnet/obteren/format/htm/parse/OutputDocBody$BodyElements;>;")]
        private global::java.util.Stack stackBody;

        /// <summary>
        /// One stack per name in HtmlTagNames.CharAlteringTags, filled once in the constructor.
        /// Callers of the tag-keyed accessors must pass one of those names, because any other name
        /// has no entry and the lookup yields null.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/format/htm/parse/OutputDocBody$PreFormatTagCharStack;>;")]
        private global::java.util.Map preFormatTagCharStacks;

        /// <summary>
        /// Builds the exception but leaves throwing it to the caller. A null tag is reported as
        /// "text" and a null element as "Element"; otherwise the element's runtime simple class
        /// name is used, for example ElementCell.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 10, 113, 118 })]
        private global::java.lang.IllegalStateException malformedHtmlStateException(HtmlTag theTag, net.obteren.document.element.Element theElem)
{
            var tagName = theTag == null ? "text" : theTag.getName();
            var attempted = theElem == null ? "Element" : global::ikvm.runtime.Util.getClassFromObject(theElem).getSimpleName();
            return new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("Invalid HTML structure while rendering <").append(tagName).append(">: attempted to append ").append(attempted).append(" with no active body target. This commonly indicates malformed table/list nesting in the source HTML.").toString());
        }

        /// <summary>
        /// Reads the top level only, so this is null unless the top level was pushed for a table;
        /// inside a paragraph that is open within a cell it returns null even though a table
        /// encloses it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3780)]
        public virtual net.obteren.document.element.table.ElementTable getTableOn()
{
            return ((BodyElements)stackBody.peek()).tableOn;
        }

        /// <summary>
        /// Walks the top list backwards and returns the nearest ElementChar, giving up at the first
        /// paragraph or table it meets. For [Char a, Para, Text] it returns null; for [Para, Char
        /// b, Text] it returns b. It also returns null on a table level between cells, where there
        /// is no list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 174, 58, 119, 162, 127, 2, 159, 2, 112, 130, 104, 231, 57, 230, 75 })]
        public virtual net.obteren.document.element.ElementChar getCharOn()
{
            if (((BodyElements)stackBody.peek()).bodyElements == null)
{
                return null;
            }
            
            for (var i = ((BodyElements)stackBody.peek()).bodyElements.size() - 1; i >= 0; i--)
{
                net.obteren.document.element.Element elem = (net.obteren.document.element.Element)((BodyElements)stackBody.peek()).bodyElements.get(i);
                if (elem is net.obteren.document.element.ElementPara)
{
                    return null;
                }
                
                if (elem is net.obteren.document.element.table.ElementTable)
{
                    return null;
                }
                
                if (elem is net.obteren.document.element.ElementChar)
{
                    return (net.obteren.document.element.ElementChar)elem;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Routes each element by type, in order: paragraph or table, row, cell, then the four end
        /// markers, and finally anything else. Apart from the pops, every branch works on whatever
        /// level is on top, so the order of incoming elements decides which paragraph, table or
        /// cell receives them.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
{ 
            173, 205, 115, 127, 6, 174, 119, 174, 188, 104, 122, 104, 120, 193, 104, 103, 123, 118, 129, 104, 103, 123, 
            118, 123, 193, 136, 127, 6, 98, 129, 139, 127, 6, 110, 118, 118, 110, 118, 129, 136, 127, 6, 
            110, 118, 110, 118, 225, 69, 104, 127, 6, 110, 193, 119, 142, 124
        })]
        public virtual void addElement(net.obteren.document.element.Element theElem, HtmlTag theTag)
{
            // Opening a paragraph or table first closes any open paragraph levels, so a paragraph
            // level never sits on another paragraph level; the loop stops at a table level or at
            // the bottom level.
            if (theElem is net.obteren.document.element.ElementPara || theElem is net.obteren.document.element.table.ElementTable)
{
                while (stackBody.size() > 1 && ((BodyElements)this.stackBody.peek()).isInPara())
{
                    this.stackBody.pop();
                }
                
                // A table level has no list outside a cell, so a paragraph or table arriving
                // between rows or cells is rejected here.
                if (((BodyElements)this.stackBody.peek()).bodyElements == null)
{
                    throw malformedHtmlStateException(theTag, theElem);
                }
                ((BodyElements)this.stackBody.peek()).bodyElements.add(theElem);
                // The new paragraph level appends into the paragraph's own body. The new table
                // level starts with no list, so only rows and cells are accepted until a cell
                // opens.
                if (theElem is net.obteren.document.element.ElementPara)
{
                    this.stackBody.push(new BodyElements(theTag, (net.obteren.document.element.ElementPara)theElem));
                }
                else if (theElem is net.obteren.document.element.table.ElementTable)
{
                    this.stackBody.push(new BodyElements(theTag, (net.obteren.document.element.table.ElementTable)theElem));
                }
            }
            else if (theElem is net.obteren.document.element.table.ElementRow)
{
                // Expects a table level on top. An open paragraph inside the previous cell must
                // already be closed, which RowEnd and CellEnd do, or tableOn is null here.
                net.obteren.document.element.table.ElementRow row = (net.obteren.document.element.table.ElementRow)theElem;
                ((BodyElements)this.stackBody.peek()).tableOn.addRow(row);
                ((BodyElements)this.stackBody.peek()).rowOn = row;
            }
            else if (theElem is net.obteren.document.element.table.ElementCell)
{
                // The cell's body becomes the table level's list, so the following ordinary
                // elements land in the cell without pushing a new level.
                net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)theElem;
                ((BodyElements)this.stackBody.peek()).rowOn.addCell(cell);
                ((BodyElements)this.stackBody.peek()).cellOn = cell;
                ((BodyElements)this.stackBody.peek()).bodyElements = cell.getBody();
            }
            else if (theElem is net.obteren.document.element.table.ElementTableEnd)
{
                // Pops levels until it has popped the nearest table level, including any paragraph
                // levels above it, and never pops the bottom level. With [root, table, para] it
                // pops para (tableOn null), then table, and stops with root on top. With no table
                // level at all, it pops down to root.
                do
{
                    if (this.stackBody.size() <= 1)
{
                        break;
                    }
                    
                    

                    if (((BodyElements)this.stackBody.pop()).tableOn != null)
{
                        break;
                    }
                }
                while (true);
            }
            else if (theElem is net.obteren.document.element.table.ElementRowEnd)
{
                // Closes paragraphs open inside the cell so that the table level is on top, then
                // forgets the current row and cell.
                while (this.stackBody.size() > 1 && ((BodyElements)this.stackBody.peek()).isInPara())
                {
                    this.stackBody.pop();
                }

                ((BodyElements)this.stackBody.peek()).rowOn = null;
                ((BodyElements)this.stackBody.peek()).cellOn = null;
                // The bottom level keeps its list. On a table level, clearing the list makes stray
                // content between rows fail with the malformed-structure exception instead of
                // landing in the finished cell.
                if (this.stackBody.size() > 1)
{
                    ((BodyElements)this.stackBody.peek()).bodyElements = null;
                }
            }
            else if (theElem is net.obteren.document.element.table.ElementCellEnd)
{
                // Same as RowEnd, except that rowOn is kept, so the next cell joins the same row.
                while (this.stackBody.size() > 1 && ((BodyElements)this.stackBody.peek()).isInPara())
                {
                    this.stackBody.pop();
                }

                ((BodyElements)this.stackBody.peek()).cellOn = null;
                if (this.stackBody.size() > 1)
{
                    ((BodyElements)this.stackBody.peek()).bodyElements = null;
                }
            }
            else if (theElem is net.obteren.document.element.ElementParaEnd)
{
                // Pops the open paragraph level and stops at a table level or at the bottom; at
                // most one paragraph level can be on top at a time, because opening a paragraph or
                // table pops the previous one.
                while (this.stackBody.size() > 1 && ((BodyElements)this.stackBody.peek()).isInPara())
                {
                    this.stackBody.pop();
                }
            }
            else
{
                // just add any other element
                if (((BodyElements)this.stackBody.peek()).bodyElements == null)
{
                    // Thrown, for example, when text arrives on a table level between cells, where
                    // the list is null.
                    throw malformedHtmlStateException(theTag, theElem);
                }
                ((BodyElements)this.stackBody.peek()).bodyElements.add(theElem);
            }
        }

        /// <summary>
        /// The top level must have a non-null list; hasElements tells whether this call can
        /// succeed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3839)]
        public virtual net.obteren.document.element.Element getLastElem()
{
            return ((BodyElements)stackBody.peek()).bodyElements.getLast();
        }

        /// <summary>
        /// Discards all levels, including the bottom one. After this, every top-level accessor hits
        /// java.util.Stack.peek on an empty stack, which throws EmptyStackException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 17, 107, 109 })]
        public virtual void close()
{
            stackBody.clear();
            preFormatTagCharStacks.clear();
        }

        /// <summary>
        /// Returns the last element of the document's top-level list when it is a paragraph. It
        /// returns null for a null body, a missing or empty list, or a last element of any other
        /// type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 77, 99, 162, 103, 107, 167 })]
        public static net.obteren.document.element.ElementPara GetLastPara(net.obteren.document.DocBody docBody)
{
            if (docBody == null)
{
                return null;
            }

            var elems = docBody.getElementBody()?.getElementBody();
            var lastEle = elems == null || elems.size() == 0 ? null : elems.getLast();
            return lastEle != null && lastEle is net.obteren.document.element.ElementPara
				       ? (net.obteren.document.element.ElementPara) lastEle
				       : null;
        }

        /// <summary>
        /// Unlike getCharOn, this scans the whole paragraph body backwards and does not stop at
        /// paragraphs or tables; for [Char a, Para, Text] it returns a.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 96, 99, 162, 103, 109, 110, 13, 230, 69 })]
        public static net.obteren.document.element.ElementChar GetLastChar(net.obteren.document.element.ElementPara elePara)
{
            if (elePara == null)
{
                return null;
            }

            var elems = elePara.getElementBody();
            for (var i = elems.size() - 1; i >= 0; i--)
{
                if (elems.get(i) is net.obteren.document.element.ElementChar)
{
                    return (net.obteren.document.element.ElementChar)elems.get(i);
                }
            }

            return null;
        }

        /// <summary>
        /// theList becomes the bottom level, which addElement never pops. Each char-altering tag
        /// gets its own empty stack, so the pre-format accessors work for every name in that list
        /// from the start.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 115, 136, 139, 114, 171, 107, 111, 60, 166 })]
        public OutputDocBody(net.obteren.document.ListBody theList)
{
            this.stackBody = new global::java.util.Stack();
            this.stackBody.push(new BodyElements(theList));
            this.textBuf = new global::java.lang.StringBuffer();
            this.preFormatTagCharStacks = new global::java.util.Hashtable();
            for (var ndx = 0; ndx < HtmlTagNames.CharAlteringTags.size(); ndx++)
{
                this.preFormatTagCharStacks.put(HtmlTagNames.CharAlteringTags.get(ndx), new PreFormatTagCharStack());
            }
        }

        /// <summary>
        /// Its checks pass only when the top list holds exactly two elements, a paragraph followed
        /// by a char; any other shape returns early without changing anything.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
{ 
            173, 135, 125, 161, 123, 104, 161, 127, 29, 104, 161, 102, 127, 6
        })]
        public virtual void sealFirstParaChar()
{
            // if this is a para with one char in it, make sure it has a 0 length char
            if (((BodyElements)stackBody.peek()).bodyElements.size() != 2)
{
                return; // we only care if the first thing is the char
            }

            var elem = ((BodyElements)stackBody.peek()).bodyElements.getLast();
            if (!(elem is net.obteren.document.element.ElementChar))
{
                return; // we only care if the first thing is the char
            }

            // With the size fixed at 2, this index is 0, the first element.
            var prevElem = (net.obteren.document.element.Element)((BodyElements)stackBody.peek()).bodyElements.get(((BodyElements)stackBody.peek()).bodyElements.size() - 2);
            if (!(prevElem is net.obteren.document.element.ElementPara))
{
                return;
            }

            net.obteren.util.AssertException._assert(false);
            ((BodyElements)stackBody.peek()).bodyElements.add(new net.obteren.document.element.ElementText("\u200b"));
        }

        /// <summary>
        /// Forwards to the stack for this tag; a char pushed under one tag name is never seen by
        /// another tag's stack.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 173, 162, 121 })]
        public virtual void pushPreFormatTagChar(string tag, net.obteren.document.element.ElementChar ele)
{
            ((PreFormatTagCharStack)preFormatTagCharStacks.get(tag)).pushPreFormatTagChar(ele);
        }

        /// <summary>
        /// Last in, first out per tag. An empty stack throws EmptyStackException, so callers check
        /// isPreFormatTagCharStackEmpty first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3617)]
        public virtual net.obteren.document.element.ElementChar PopPreFormatTagChar(string tag)
{
            return ((PreFormatTagCharStack)preFormatTagCharStacks.get(tag)).popPreFormatTagChar();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3626)]
        public virtual bool isPreFormatTagCharStackEmpty(string tag)
{
            return ((PreFormatTagCharStack)preFormatTagCharStacks.get(tag)).isPreFormatTagCharStackEmpty();
        }

        /// <summary>
        /// Gives 0 when only the bottom level remains; each open paragraph or table adds one, so
        /// [root, table, para] gives 2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3635)]
        public virtual int getLevelFromMaster()
        {
            return stackBody.size() - 1;
        }

        /// <summary>
        /// Decides from the parent of the top list rather than from the level's paraOn field; it
        /// returns null when there is no list or when the list belongs to a cell or another
        /// non-paragraph parent.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 174, 32, 119, 162, 127, 2, 191, 1 })]
        public virtual net.obteren.document.element.ElementPara getParaOn()
{
            if (((BodyElements)stackBody.peek()).bodyElements == null)
{
                return null;
            }
            return ((BodyElements)stackBody.peek()).bodyElements.getParent() is net.obteren.document.element.ElementPara ? (net.obteren.document.element.ElementPara) ((BodyElements)stackBody.peek()).bodyElements.getParent() : null;
        }

        /// <summary>
        /// Uses the same test as getParaOn, so it is true exactly when getParaOn would return a
        /// paragraph.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3745)]
        public virtual bool isInsidePara()
{
            return ((BodyElements)stackBody.peek()).bodyElements != null && ((BodyElements)stackBody.peek()).bodyElements.getParent() is net.obteren.document.element.ElementPara;
        }

        /// <summary>
        /// Reads the table's last row rather than rowOn, so it still returns that row after RowEnd
        /// has cleared rowOn. It returns null when the top level is not a table level or the table
        /// has no rows.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 174, 92, 167, 99, 162, 104, 162 })]
        public virtual net.obteren.document.element.table.ElementRow getRowOn()
{
            net.obteren.document.element.table.ElementTable theTable = getTableOn();
            if (theTable == null || theTable.getNumRows() == 0)
{
                return null;
            }
            return theTable.getLastRow();
        }

        /// <summary>
        /// False both when there is no list and when the list is empty; hasActiveBodyElements is
        /// true for an empty list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3808)]
        public virtual bool hasElements()
{
            return ((BodyElements)stackBody.peek()).bodyElements != null && ((BodyElements)stackBody.peek()).bodyElements.size() > 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3816)]
        public virtual bool hasActiveBodyElements()
{
            return ((BodyElements)stackBody.peek()).bodyElements != null;
        }

        /// <summary>
        /// Requires a non-null top list; check hasActiveBodyElements first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3823)]
        public virtual int getNumElems()
{
            return ((BodyElements)stackBody.peek()).bodyElements.size();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3832)]
        public virtual net.obteren.document.element.Element getElement(int ndx)
{
            return (net.obteren.document.element.Element)((BodyElements)stackBody.peek()).bodyElements.get(ndx);
        }

        /// <summary>
        /// Inserts at index size-1, so [A, B] becomes [A, ele, B]; the list must already hold at
        /// least one element.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 174, 150, 127, 26 })]
        public virtual void insertElemBeforeLast(net.obteren.document.element.Element ele)
{
            ((BodyElements)stackBody.peek()).bodyElements.add(((BodyElements)stackBody.peek()).bodyElements.size() - 1, ele);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 174, 157, 123 })]
        public virtual void removeLast()
{
            ((BodyElements)stackBody.peek()).bodyElements.removeLast();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 174, 165, 109 })]
        public virtual void addTextToBuf(string str)
{
            this.textBuf.append(str);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)3871)]
        public virtual bool hasTextInBuffer()
{
            return this.textBuf.length() > 0;
        }
        #region Nested type: BodyElements

        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal partial class BodyElements : global::java.lang.Object
        {
            /// <summary>
            /// The HTML tag that opened this level; null on the bottom level.
            /// </summary>
            internal HtmlTag tag;

            /// <summary>
            /// Where addElement appends on this level. On a paragraph level it is the paragraph's
            /// body. On a table level it is null until a cell opens, then that cell's body, and it
            /// is reset to null at the end of the row or cell.
            /// </summary>
            internal net.obteren.document.ListBody bodyElements;

            /// <summary>
            /// The paragraph this level was opened for; null on other levels.
            /// </summary>
            internal net.obteren.document.element.ElementPara paraOn;

            /// <summary>
            /// The table this level was opened for, with its current row and cell; null on other
            /// levels, and the row and cell null outside a row or cell.
            /// </summary>
            internal net.obteren.document.element.table.ElementTable tableOn;

            /// <summary>
            /// The row that incoming cells are added to; set by a row element and cleared only at
            /// RowEnd.
            /// </summary>
            internal net.obteren.document.element.table.ElementRow rowOn;

            /// <summary>
            /// Set when a cell opens and cleared at CellEnd or RowEnd; isInCellBody reports whether
            /// it is set.
            /// </summary>
            internal net.obteren.document.element.table.ElementCell cellOn;

            /// <summary>
            /// Bottom level: only a list, with no tag, paragraph or table, so isInPara is false and
            /// the pop loops stop here.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 172, 229, 104, 103 })]
            public BodyElements(net.obteren.document.ListBody theList)
{
                this.bodyElements = theList;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 172, 233, 104, 103, 103, 108 })]
            public BodyElements(HtmlTag theTag, net.obteren.document.element.ElementPara elePara)
{
                this.tag = theTag;
                this.paraOn = elePara;
                this.bodyElements = elePara.getElementBody();
            }

            /// <summary>
            /// Leaves bodyElements null, so ordinary elements are rejected until a cell supplies a
            /// list.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 172, 239, 104, 103, 103 })]
            public BodyElements(HtmlTag theTag, net.obteren.document.element.table.ElementTable eleTable)
{
                this.tag = theTag;
                this.tableOn = eleTable;
            }

            /// <summary>
            /// True only on paragraph levels. The pop loops in addElement use it to close
            /// paragraphs while stopping at table and bottom levels.
            /// </summary>
            public virtual bool isInPara()
{
                return paraOn != null;
            }

            public virtual bool isInCellBody()
{
                return cellOn != null;
            }
        }
        #endregion
    }
}
