/*
 * Holds one line segment for a page, with its end points, width, colour and optional dashes, and
 * draws it onto a System.Drawing Graphics; setters can move the end points later, but width,
 * colour and dashing stay as constructed.
 */
using System;
using System.Text;
using java.io;
using java.util;
using net.obteren.env.image;
using Rectangle = System.Drawing.Rectangle;
using RectangleF = System.Drawing.RectangleF;
using Bitmap = System.Drawing.Bitmap;
using Brush = System.Drawing.Brush;
using Pen = System.Drawing.Pen;

namespace net.obteren.env.printer {
    public class LineDrawer : java.lang.Object, IPrintElementDrawer {
        private float x1;
        private float y1;
        private float x2;
        private float y2;
        private float width;
        private bool dashed;
        /// <summary>
        /// Dash and gap lengths are in the same units as the coordinates, not in multiples of the
        /// line width.
        /// </summary>
        private float unitsOn;
        private float unitsOff;
        private ColorWrapper color;

        public LineDrawer(float startX, float startY, float endX, float endY, float lineWidth, java.awt.Color c, bool isDashed, float dashOn, float dashOff) {
            x1 = startX;
            y1 = startY;
            x2 = endX;
            y2 = endY;
            width = lineWidth;
            color = new ColorWrapper(c);
            dashed = isDashed;
            unitsOn = dashOn;
            unitsOff = dashOff;
        }

        public virtual float getWidth() {
            return width;
        }

        public virtual float getX1() {
            return x1;
        }

        public virtual void setX1(float f) {
            x1 = f;
        }

        public virtual float getY1() {
            return y1;
        }

        public virtual void setY1(float f) {
            y1 = f;
        }

        public virtual float getX2() {
            return x2;
        }

        public virtual void setX2(float f) {
            x2 = f;
        }

        public virtual float getY2() {
            return y2;
        }

        public virtual void setY2(float f) {
            y2 = f;
        }

        /// <summary>
        /// Shows only the two end points, without width, colour or dashing.
        /// </summary>
        public override string toString() {
            string retVal = new java.lang.StringBuilder().append("[(").append(x1).append(",").append(y1)
                .append("), (").append(x2).append(",").append(y2)
                .append(")]").toString();
            return retVal;
        }

        public virtual void draw(System.Drawing.Graphics g) {
            Pen pen = new Pen(color.getColor(), width);
            if (dashed) {
                // Pen.DashPattern counts in line widths, so the lengths are divided by the width:
                // width 2 with on 6 and off 4 gives {3, 2}, drawn as 6 and 4 units; a width of 0
                // or less divides by 1, never by zero.
                float scale = width > 0 ? width : 1;
                pen.DashPattern = new float[] { unitsOn / scale, unitsOff / scale };
            }
            g.DrawLine(pen, x1, y1, x2, y2);
        }
    }
}
