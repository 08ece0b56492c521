/*
 * Wraps a java.awt.Color, exposing its red, green and blue parts and, to subclasses and this
 * assembly, a matching System.Drawing.Color.
 */
using System;
using java.io;
using java.util;
using net.obteren.env.image;

namespace net.obteren.env.printer {
    public class ColorWrapper : java.lang.Object {
        private java.awt.Color color;

        public ColorWrapper(java.awt.Color c) {
            color = c;
        }

        public virtual int getRed() {
            return color.getRed();
        }

        public virtual int getGreen() {
            return color.getGreen();
        }

        public virtual int getBlue() {
            return color.getBlue();
        }

        /// <summary>
        /// The three-argument FromArgb gives a fully opaque color.
        /// </summary>
        protected internal virtual System.Drawing.Color getColor() {
            return System.Drawing.Color.FromArgb(color.getRed(), color.getGreen(), color.getBlue());
        }
    }
}
