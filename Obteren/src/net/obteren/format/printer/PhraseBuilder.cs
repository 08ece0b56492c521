/*
 * Reorders a line's elements for drawing by text direction. splitByDirection cuts the list into
 * blocks wherever a char element's direction differs from the previous char element's direction.
 * assemble then copies left-to-right blocks unchanged and passes right-to-left blocks to
 * processRtlBlock, which merges their text into a single element. Each call empties the
 * intermediate lists and returns a new list.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.document.element;

namespace net.obteren.format.printer
{
    /// <summary>Acts according to the input order of logically stored characters and outputs it with an appropriate order for drawing.</summary>
    internal class PhraseBuilder : java.lang.Object
    {
        [LineNumberTable(new byte[]
        {
            159, 170, 103, 135, 134
        })]
        internal static java.util.List build(java.util.List a)
        {
            java.util.List list = splitByDirection(a);
            java.util.List result = assemble(list);
            // Each block's contents are already cleared by assemble; this also drops the list of
            // blocks.
            list.clear();
            return result;
        }

        [LineNumberTable(new byte[]
        {
            49, 102, 130, 130, 191, 0, 99, 102, 168, 148,
            169, 109, 109, 200, 99, 141, 110, 99, 162, 142,
            133
        })]
        private static java.util.List splitByDirection(java.util.List elements)
        {
            var blocks = new ArrayList();
            PhraseBuilder.Block block = null;
            ElementChar previousFormatElement = null;
            Iterator itr = elements.iterator();
            while (itr.hasNext())
            {
                var element = (Element) itr.next();
                // Elements that come before any char element open a default left-to-right block.
                if (block == null)
                {
                    block = new Block();
                    blocks.add(block);
                }
                if (element.getType() == Element.TYPE_CHAR)
                {
                    var formatElement = (ElementChar) element;
                    // A new block starts only when the direction changes, so consecutive char
                    // elements with the same direction share one block.
                    if (previousFormatElement != null && !isSameDirection(previousFormatElement, formatElement))
                    {
                        block = new Block(formatElement.isLtr());
                        blocks.add(block);
                    }
                    // The first char element fixes the direction of the opening block, including
                    // any elements placed in it before it.
                    if (previousFormatElement == null)
                    {
                        block.isLtr = formatElement.isLtr();
                    }
                    block.elements.add(formatElement);
                    previousFormatElement = formatElement;
                }
                else
                {
                    block.elements.add(element);
                }
            }
            return blocks;
        }

        [LineNumberTable(new byte[]
        {
            159, 181, 166, 123, 104, 137, 141, 107, 130
        })]
        private static java.util.List assemble(java.util.List a)
        {
            var result = new ArrayList();
            Iterator itr = a.iterator();
            while (itr.hasNext())
            {
                var block = (Block) itr.next();
                // Right-to-left blocks are rebuilt; left-to-right blocks keep their original
                // element order.
                if (!block.isLtr)
                {
                    processRtlBlock(block, result);
                }
                else
                {
                    result.addAll(block.elements);
                }
                block.elements.clear();
            }
            return result;
        }

        [LineNumberTable(new byte[]
        {
            7, 98, 230, 69, 127, 4, 105, 103, 138, 109,
            143, 99, 136, 197, 108, 135, 99, 127, 0, 111,
            108, 130, 120, 147, 174, 104
        })]
        private static void processRtlBlock(PhraseBuilder.Block block, java.util.List elements)
        {
            ElementChar previousFormatElement = null;
            ArrayList textElements = new ArrayList();
            Iterator itr = block.elements.iterator();
            while (itr.hasNext())
            {
                var element = (Element) itr.next();
                // Each char element is emitted where it appears, before any merged text from this
                // block.
                if (element.getType() == Element.TYPE_CHAR)
                {
                    previousFormatElement = (ElementChar) element;
                    elements.add(element);
                }
                else if (previousFormatElement != null && element.getType() == Element.TYPE_TEXT)
                {
                    textElements.add((ElementText) element);
                }
                else if (previousFormatElement == null)
                {
                    elements.add(element);
                }
            }
            // The first collected text element is modified in place to hold the joined text and
            // total width, then added once after the block's char elements. For example, with C,
            // then "ab" (width 10), then "cd" (width 5), the output is C followed by "abcd" with
            // width 15.
            if (textElements.size() > 0)
            {
                var text = new StringBuilder();
                int totalWidth = 0;
                Iterator itr2 = textElements.iterator();
                while (itr2.hasNext())
                {
                    var textElement = (ElementText) itr2.next();
                    text.append(textElement.getText());
                    totalWidth += textElement.getWidth();
                }
                ((ElementText) textElements.get(0)).setText(text.toString());
                ((ElementText) textElements.get(0)).setWidth(totalWidth);
                elements.add(textElements.get(0));
            }
            textElements.clear();
        }

        [LineNumberTable(160)]
        private static bool isSameDirection(ElementChar a, ElementChar b)
        {
            return a.isLtr() == b.isLtr();
        }

        [LineNumberTable(25)]
        internal PhraseBuilder()
        {
        }

        internal class Block : java.lang.Object
        {
            /// <summary>
            /// Set to true by the default constructor; splitByDirection may later overwrite it from
            /// the first char element.
            /// </summary>
            internal bool isLtr;

            [Signature("Ljava/util/List<Lnet/obteren/document/element/Element;>;")]
            internal java.util.List elements;

            [LineNumberTable(new byte[]
            {
                159, 106, 162, 104, 103, 107
            })]
            internal Block(bool a)
            {
                isLtr = a;
                elements = new ArrayList();
            }

            [LineNumberTable(new byte[]
            {
                92, 105
            })]
            internal Block()
                : this(true)
            {
            }
        }
    }
}
