/*
 * Draws one printer Image onto a Graphics, scaling it into the rectangle given by its stored
 * position and display width and height.
 */
using System;
using java.io;
using java.util;
using Image = net.obteren.env.printer.Image;

namespace net.obteren.env.printer {
    public class ImageDrawer : java.lang.Object, IPrintElementDrawer {
        private Image wrPrinterImage;

        public ImageDrawer(Image i) {
            wrPrinterImage = i;
        }

        public virtual void draw(System.Drawing.Graphics g) {
            g.DrawImage(wrPrinterImage.getImage(), new System.Drawing.RectangleF(wrPrinterImage.getXPos(), wrPrinterImage.getYPos(), wrPrinterImage.getWidth(), wrPrinterImage.getHeight()));
        }
    }
}
