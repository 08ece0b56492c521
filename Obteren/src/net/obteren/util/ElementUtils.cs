using IKVM.Attributes;
using net.obteren.document.element;
using java.lang;
using System.Runtime.CompilerServices;

namespace net.obteren.util
{
    public class ElementUtils : Object
    {
        /// <summary>
        /// Looks for a section that follows the break's parent, skipping paragraphs that are empty,
        /// hold only a mark or hold only a break. Returns null when anything else comes first or
        /// the chain ends.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            7, 108, 99, 104, 135, 104, 103, 120,
            162, 103, 130, 162
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ElementSection isNextNonEmptyElementASection(ElementBreak elementBreak)
        {
            // The search starts after the break's parent, not after the break, so the remaining
            // siblings inside that parent are never inspected.
            Element element = elementBreak.getParent().getNext();
            while (element != null)
            {
                if (element is ElementSection)
                    return (ElementSection) element;
                if (!(element is ElementPara))
                    return null;
                ElementPara para = (ElementPara) element;
                if (!para.isEmpty() && !para.isMarkOnly() && !para.isBreakOnly())
                    return null;
                element = element.getNext();
            }
            return null;
        }

        [LineNumberTable(19)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementUtils() : base()
        {
        }

        /// <summary>
        /// Walks backwards from the section and returns true at the first break of type 1 or the
        /// first break-only paragraph. Only empty paragraphs are skipped; any other element, or the
        /// start of the chain, gives false.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 170, 103, 99, 118, 130, 104, 103,
            104, 98, 104, 162, 103, 130, 162
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isPreviousNonEmptyElementAPageBreak(ElementSection section)
        {
            Element element = section.getPrev();

            while (element != null)
            {
                if (element is ElementBreak && ((ElementBreak) element).getBreakType() == ElementBreak.PAGE_BREAK)
                    return true;
                if (!(element is ElementPara))
                    return false;
                ElementPara para = (ElementPara) element;
                // The break-only check comes before the empty check, so a break-only paragraph
                // counts as a page break even if it is also empty.
                if (para.isBreakOnly())
                    return true;
                if (!para.isEmpty())
                    return false;
                element = element.getPrev();
            }

            return false;
        }
    }
}
