/*
 * Rewrites PNG bytes with a new pixel density using Apache Commons Imaging. The image is decoded
 * into a BufferedImage and written to a new stream with the same parameters, which carry the
 * density. The BufferedImage is written as decoded, so pixel width and height do not change.
 * Imaging read and write exceptions become IOException carrying only the original message, not the
 * cause.
 */
using IKVM.Attributes;
using java.awt.image;
using java.io;
using org.apache.commons.imaging;
using org.apache.commons.imaging.common.bytesource;
using org.apache.commons.imaging.formats.png;
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.util
{
    public class ImageUtils : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        [LineNumberTable(new byte[] { 159, 161, 134, 103, 102, 111, 109, 141, 159, 11, 98, 127, 12, 98 })]
        public static ByteArrayOutputStream rescalePNG(byte[] originalBytes, double newDPI)
        {
            ByteArrayOutputStream outputStream = new ByteArrayOutputStream();
            try
            {
                ByteSourceArray byteSource = new ByteSourceArray(originalBytes);
                PngImagingParameters parameters = new PngImagingParameters();
                // The same value is used for both axes; for example, 300 gives 300 pixels per inch
                // horizontally and vertically.
                parameters.setPixelDensity(PixelDensity.createFromPixelsPerInch(newDPI, newDPI));
                BufferedImage image = new PngImageParser().getBufferedImage(byteSource, parameters);
                new PngImageParser().writeImage(image, outputStream, parameters);
                // Returns the stream itself, so the caller reads the bytes with toByteArray.
                return outputStream;
            }
            catch (ImageWriteException ex)
            {
                throw new IOException("Image write error: " + ex.getMessage());
            }
            catch (ImageReadException ex)
            {
                throw new IOException("Image read error: " + ex.getMessage());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(17)]
        public ImageUtils() { }
    }
}
