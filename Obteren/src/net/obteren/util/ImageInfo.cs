using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.util
{
    /// <summary>
    /// Created as described in http://stackoverflow.com/questions/692949/retrieving-size-of-an-image-without-loading-the-whole-file though it has been modified substantially.
    /// </summary>
    /// <seealso cref="BufferedImage"/>
    public class ImageInfo : java.lang.Object
    {

        /// <summary>
        /// Returns the image X resolution (in dpi).  Note returned value can be 0 if resolution was not known.
        /// </summary>
        public virtual int getDpiX()
        {
            // A result of 0 means the resolution is unknown, not a real zero density. Callers that
            // derive a printed size must handle that case themselves.
            return dpiX;
        }

        /// <summary>
        /// Returns the image Y resolution (in dpi).  Note returned value can be 0 if resolution was not known.
        /// </summary>
        public virtual int getDpiY()
        {
            return dpiY;
        }

        /// <summary>
        /// An image format found in <see cref="Image"/> or one of its children (such as 
        /// JpgImage).  If unknown then this returns<seealso cref="Image.FORMAT_UNKNOWN"/>.
        /// 
        /// </summary>
        public virtual int getFormat()
        {
            return format;
        }

        /// <summary>
        /// Returns the image Width (in dots).
        /// </summary>
        public virtual int getSizeX()
        {
            // A result of 0 can mean the image read was aborted, not that the image is empty.
            return sizeX;
        }

        /// <summary>
        /// Returns the image Height (in dots).
        /// </summary>
        public virtual int getSizeY()
        {
            return sizeY;
        }

        /// <summary>
        /// Provide info on a new image.
        /// </summary>
        /// <param name="format"> An image format as defined in <see cref="Image"/> or its children (such as JpgImage).</param>
        /// <param name="sizeX">  The *displayed* image width (in dots).  This must equal that in BufferedImage.</param>
        /// <param name="sizeY">  The *displayed* image height (in dots).  This must equal that in BufferedImage.</param>
        /// <param name="dpiX">   The *printed* image X resolution (in dpi).  Leave this 0 if unknown.</param>
        /// <param name="dpiY">   The *printed* image Y resolution (in dpi).  Leave this 0 if unknown.</param>
        /// <seealso cref="Image"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 178, 104, 103, 103, 103, 104, 104})]
        public ImageInfo(int sizeX, int sizeY, int dpiX, int dpiY, int format)
        {
            // Values are stored exactly as given, with no checks. A dpi of 0 means unknown, so
            // test for 0 before dividing by it. For example, sizeX 600 at dpiX 300 prints 2 inches
            // wide.
            this.sizeX = sizeX;
            this.sizeY = sizeY;
            this.dpiX = dpiX;
            this.dpiY = dpiY;
            this.format = format;
        }

        /// <summary>
        /// Makes a copy of our info.
        /// </summary>
        /// <param name="src">  The info to copy.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 190, 104, 108, 108, 108, 108, 108})]
        public ImageInfo(ImageInfo src)
        {
            // src must not be null. Every field is an int, so the copy shares nothing with src and
            // later changes to either one stay separate.
            this.sizeX = src.sizeX;
            this.sizeY = src.sizeY;
            this.dpiX = src.dpiX;
            this.dpiY = src.dpiY;
            this.format = src.format;
        }

        /// <summary>
        /// Image Width (in dots), 0 if image read aborted.
        /// </summary>
        private int sizeX;

        /// <summary>
        /// Image Height (in dots), 0 if image read aborted.
        /// </summary>
        private int sizeY;

        /// <summary>
        /// Image X resolution(in dpi), 0 if unknown.
        /// </summary>
        private int dpiX;

        /// <summary>
        /// Image Y resolution(in dpi), 0 if unknown.
        /// </summary>
        private int dpiY;

        /// <summary>
        /// An image format found in <see cref="Image"/> or one of its children (such as 
        /// JpgImage).  If unknown then this is<seealso cref="Image.FORMAT_UNKNOWN"/>.
        /// 
        /// </summary>
        private int format;
    }
}
