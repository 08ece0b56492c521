/*
 * Holds one page's height, width and four margins, set once by the constructor and only read
 * afterwards, since no field has a setter.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.format.printer
{
    /// <remarks>Sep 12, 2007</remarks>
    public class PageProperties : java.lang.Object
    {
        /// <summary>
        /// Sizes and margins are in twips, as set by the page writer.
        /// </summary>
        private int height;

        private int width;

        private int leftMargin;

        private int rightMargin;

        private int topMargin;

        private int bottomMargin;

        public virtual int getWidth()
        {
            // Width is returned as stored, with no margin taken off; callers needing the space
            // between margins must subtract both, for example 12240 - 1440 - 1440 = 9360.
            return width;
        }

        public virtual int getHeight()
        {
            return height;
        }

        /// <summary>
        /// Height comes before width here; callers must pass them in this order.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 187, 104, 103, 103, 103, 104, 104, 104
        })]
        public PageProperties(int h, int w, int leftMargin, int rightMargin, int topMargin, int bottomMargin)
        {
            height = h;
            width = w;
            // The margins are stored without any check, so negative values, or margins wider than
            // the page, pass through unchanged.
            this.leftMargin = leftMargin;
            this.rightMargin = rightMargin;
            this.topMargin = topMargin;
            this.bottomMargin = bottomMargin;
        }

        public virtual int getLeftMargin()
        {
            return leftMargin;
        }

        public virtual int getRightMargin()
        {
            return rightMargin;
        }

        public virtual int getTopMargin()
        {
            // Top and bottom margins, like left and right, are kept apart from height and never
            // folded into it.
            return topMargin;
        }

        public virtual int getBottomMargin()
        {
            return bottomMargin;
        }
    }
}
