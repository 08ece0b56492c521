/*
 * Mirrors a laid-out paragraph for right-to-left text. shiftBodyForRtl walks the paragraph body
 * and groups elements line by line at each end-of-line marker, tracking each line's leftmost and
 * rightmost extent, then hands every group to shiftRtl. shiftRtl picks a right edge from the
 * indent, the line kind and the alignment, then places text runs leftward from that edge and tabs
 * at mirrored offsets. The bullet is mirrored as well, using the shared ParaBulletCalculator for
 * its width.
 */
using IKVM.Attributes;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using Math = java.lang.Math;
namespace net.obteren.xmlreport.layout
{
    internal class ParaRtlShifter
    {
        /// <summary>
        /// Supplies the bullet width, which is subtracted so the mirrored bullet's right end sits
        /// as far from the right edge as its start sat from the left.
        /// </summary>
        private readonly ParaBulletCalculator bulletCalculator;

        internal ParaRtlShifter(ParaBulletCalculator bulletCalculator)
        {
            this.bulletCalculator = bulletCalculator;
        }

        [Throws(new string[]
        {
            "java.io.IOException",
            "net.obteren.env.OutputLimitationException"
        })]
        private void shiftRtl(State stateOn, ElementPara para, IndentProperty indent, RectangleInt rect, bool firstLine, List list, int maxRight, int minLeft, int minRight)
        {
            int lineWidth = maxRight - minLeft;
            int edge = ParaRtlShifter.computeRtlRightEdge(rect.getRight(), firstLine, minRight, indent.getLeft().intValue(), indent.calculateFirst());
            edge = ParaRtlShifter.applyAlignmentAdjustment(edge, para.getProps().getCalculatedAlignment().getValue(), rect.width, lineWidth);
            // Each text run is placed just left of the previous one: edge becomes the run's new x
            // and minLeft becomes its old right end, so a gap between runs in the left-to-right
            // layout reappears as the same gap on the mirrored side. Only ElementText and
            // ElementTab entries are moved.
            Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                Element element = (Element)iterator.next();
                if (element is ElementText)
                {
                    ElementText elementText = (ElementText)element;
                    int textRight = elementText.getXPos() + elementText.getWidth();
                    elementText.setXPos(ParaRtlShifter.flipXPos(edge, elementText.getWidth(), elementText.getXPos(), minLeft));
                    edge = elementText.getXPos();
                    minLeft = textRight;
                }
                else if (element is ElementTab)
                {
                    ElementTab elementTab = (ElementTab)element;
                    // A tab keeps its distance from the previous run's old right end (or the
                    // line's start), now measured leftward from the current edge; it does not move
                    // edge or minLeft.
                    int tabOffset = elementTab.getXPos() - minLeft;
                    elementTab.setXPos(edge - tabOffset);
                }
            }
        }

        /// <summary>
        /// Values 99 and 120 move the edge left by half the unused width, 108 by all of it, and any
        /// other value leaves it. Example: edge 5000, width 6000, lineWidth 4000 gives 4000 for 99
        /// or 120 and 3000 for 108.
        /// </summary>
        internal static int applyAlignmentAdjustment(int edge, int value, int width, int lineWidth)
        {
            int result;
            switch (value)
            {
                case 99:
                case 120:
                    result = edge - (width - lineWidth) / 2;
                    break;
                case 108:
                    result = edge - (width - lineWidth);
                    break;
                default:
                    result = edge;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Keeps the run's distance past right but counts it leftward from edge after reserving the
        /// run's width. Example: edge 5000, width 400, pos 1200, right 1000 gives 5000 - 400 - 200
        /// = 4400.
        /// </summary>
        internal static int flipXPos(int edge, int width, int pos, int right)
        {
            int offset = pos - right;
            return edge - width - offset;
        }

        /// <summary>
        /// Returns left minus the smaller of first and minLeft, e.g. 200 - min(100, 300) = 100. The
        /// caller passes the right indent as left and the left indent as minLeft.
        /// </summary>
        internal static int computeIndentShift(int left, int first, int minLeft)
        {
            int smallest = Math.min(first, minLeft);
            return left - smallest;
        }

        [Throws(new string[]
        {
            "java.io.IOException",
            "net.obteren.env.OutputLimitationException"
        })]
        internal virtual void shiftBodyForRtl(State stateOn, ElementPara para)
        {
            IndentProperty calculatedIndent = para.getProps().getCalculatedIndent();
            RectangleInt rect = para.getRect();
            int paraLeft = rect.x;
            // Bullet offset is taken before rect.x is shifted, so it is measured from the original
            // left side; rect.getRight() below sees the shifted x.
            int bulletOffset = para.getBulletX() - rect.x;
            int indentShift = ParaRtlShifter.computeIndentShift(calculatedIndent.getRight().intValue(), calculatedIndent.calculateFirst(), calculatedIndent.getLeft().intValue());
            rect.x += indentShift;
            if (para.getProps().isList() && para.isNumberingHead())
            {
                int bulletX = rect.getRight() - bulletOffset;
                bulletX -= this.bulletCalculator.calculateBulletWidth(para);
                para.setBulletX(bulletX);
            }
            bool firstLine = para.isNumberingHead();
            LinkedList linkedList = new LinkedList();
            // Extent trackers start at the int extremes so the first element of a line sets both,
            // and are reset the same way after each end-of-line marker.
            int maxRight = -2147483648;
            int minLeft = 2147483647;
            DocIterator docIterator = new DocIterator(para.getElementBody());
            while (docIterator.hasNext())
            {
                Element element = docIterator.next();
                if (element is ElementDisplay)
                {
                    ElementDisplay elementDisplay = (ElementDisplay)element;
                    maxRight = Math.max(maxRight, elementDisplay.getXPos() + elementDisplay.getWidth());
                    minLeft = Math.min(minLeft, elementDisplay.getXPos());
                    linkedList.add(element);
                }
                else if (element is ElementTab)
                {
                    linkedList.add(element);
                }
                else if (element is ElementBlock)
                {
                    // Blocks widen maxRight by their taken position but never change minLeft.
                    ElementBlock elementBlock = (ElementBlock)element;
                    RectangleInt takenPosition = elementBlock.getTakenPosition();
                    maxRight = Math.max(maxRight, takenPosition.getRight());
                    linkedList.add(element);
                }
                else if (element is ElementEoln)
                {
                    // Each end-of-line marker closes a line. Only the line that starts a numbering
                    // head is treated as a first line; every later line is not.
                    int lineOffset = minLeft - paraLeft;
                    this.shiftRtl(stateOn, para, calculatedIndent, rect, firstLine, linkedList, maxRight, minLeft, lineOffset);
                    linkedList.clear();
                    maxRight = -2147483648;
                    minLeft = 2147483647;
                    firstLine = false;
                }
            }
            // Elements after the last end-of-line marker form a final line and are shifted too.
            int lastLineOffset = minLeft - paraLeft;
            this.shiftRtl(stateOn, para, calculatedIndent, rect, firstLine, linkedList, maxRight, minLeft, lastLineOffset);
        }

        /// <summary>
        /// A first line moves the edge left by bulletWidth; a later line moves it by how far left
        /// exceeds firstRight, if it does. Example: rightEdge 9000, left 700, firstRight 300 gives
        /// 8600 on a later line.
        /// </summary>
        internal static int computeRtlRightEdge(int rightEdge, bool firstLine, int bulletWidth, int left, int firstRight)
        {
            int result;
            if (firstLine)
            {
                result = rightEdge - bulletWidth;
            }
            else if (left > firstRight)
            {
                result = rightEdge - (left - firstRight);
            }
            else
            {
                result = rightEdge;
            }
            return result;
        }

    }
}
