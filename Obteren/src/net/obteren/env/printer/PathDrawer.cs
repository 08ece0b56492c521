using System;
using System.Collections.Generic;
using java.io;
using java.util;

namespace net.obteren.env.printer {
    /// <summary>
    /// Holds the segments of a polyline and draws them in order.
    /// </summary>
    public class PathDrawer : java.lang.Object, IPrintElementDrawer {
        private System.Drawing.PointF currentPoint;
        private System.Drawing.PointF previousPoint;

        /// <summary>
        /// Each LineDrawer segment has its own pen width, color and dash pattern.
        /// </summary>
        private java.util.LinkedList lineSegments;

        public PathDrawer() {
            System.Drawing.PointF temp = new System.Drawing.PointF();
            currentPoint = temp;
            temp = new System.Drawing.PointF();
            previousPoint = temp;
            lineSegments = new java.util.LinkedList();
        }

        /// <summary>
        /// Moves the pen without drawing; the next lineTo starts here, so a later moveTo leaves a
        /// gap in the path.
        /// </summary>
        public virtual void moveTo(float x, float y) {
            currentPoint = new System.Drawing.PointF(x, y);
            previousPoint = new System.Drawing.PointF(x, y);
        }

        /// <summary>
        /// Adds a segment from the current point to (x, y) with its own pen, and makes (x, y) the current point.
        /// </summary>
        public virtual void lineTo(float x, float y, float width, java.awt.Color color, bool isDashed, float unitsOn, float unitsOff) {
            // For example, moveTo(0,0), lineTo(10,0), lineTo(10,5) yields segments (0,0)-(10,0)
            // and (10,0)-(10,5).
            previousPoint = currentPoint;
            currentPoint = new System.Drawing.PointF(x, y);
            lineSegments.addLast(new LineDrawer(previousPoint.X, previousPoint.Y, currentPoint.X, currentPoint.Y, width, color, isDashed, unitsOn, unitsOff));
        }

        /// <summary>
        /// Returns the start of the first segment, not the last moveTo; on an empty path, get(0)
        /// throws IndexOutOfBoundsException.
        /// </summary>
        public virtual float getStartX() {
            return ((LineDrawer)lineSegments.get(0)).getX1();
        }

        public virtual float getStartY() {
            return ((LineDrawer)lineSegments.get(0)).getY1();
        }

        /// <summary>
        /// Segments draw in insertion order, so later ones paint over earlier ones where they
        /// overlap.
        /// </summary>
        public virtual void draw(System.Drawing.Graphics g) {
            int i = 0;
            while (i < lineSegments.size()) {
                ((LineDrawer)lineSegments.get(i)).draw(g);
                i++;
            }
        }
    }
}
