/*
 * Holds a decoded System.Drawing.Image together with the position and display size used to draw
 * it. The bytes are decoded in the constructor, so bad data fails there rather than at print time.
 */
using System;
using System.IO;
using java.util;
using net.obteren.env.image;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using Rectangle = System.Drawing.Rectangle;
using RectangleF = System.Drawing.RectangleF;
using Bitmap = System.Drawing.Bitmap;
using Brush = System.Drawing.Brush;

namespace net.obteren.env.printer {
    public class Image : java.lang.Object {

        private System.Drawing.Image image;
        private int xPos;
        private int yPos;
        private int dispHeight;
        private int dispWidth;

        /// <summary>
        /// Height comes before width in this parameter list.
        /// </summary>
        public Image(byte[] barr, int imageType, int x, int y,
                     int height, int width, int unused) {
            byte[] data;
            // Image types 9 and 7 go through ImageHandler.decompressWmf before decoding; all
            // others are decoded as given.
            if (imageType == 9 || imageType == 7)
                data = ImageHandler.decompressWmf(barr);
            else
                data = barr;
            // The stream is not disposed because GDI+ needs the source stream to stay open for as
            // long as the Image is in use.
            this.image = System.Drawing.Image.FromStream(new MemoryStream(data, 0, data.Length, false, true));

            xPos = x;
            yPos = y;
            dispWidth = width;
            dispHeight = height;
        }


        public virtual System.Drawing.Image getImage() {
            return image;
        }

        public virtual int getXPos() {
            return xPos;
        }


        public virtual int getYPos() {
            return yPos;
        }


        /// <summary>
        /// Returned as float so it can go straight into the RectangleF that ImageDrawer builds.
        /// </summary>
        public virtual float getHeight() {
            return dispHeight;
        }


        public virtual float getWidth() {
            return dispWidth;
        }
    }
}
