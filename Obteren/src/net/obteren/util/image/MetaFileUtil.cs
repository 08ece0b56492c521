/*
 * Works out whether a metafile stream is WMF or EMF from its leading little-endian dwords. It then
 * passes the stream to WmfUtil or EmfUtil, either to parse the header (parseMetaHeader) or to
 * render a BufferedImage (parseMetaFile). Each check marks the stream, reads through
 * MetaInputStream and resets, so the chosen parser starts at the first byte. For EMF, the DPI is
 * recomputed from the file's header unless the default.image.dpi property is set. The stream
 * passed in must support mark and reset.
 */
using System;
using System.IO;
using IKVM.Attributes;
using IKVM.Runtime;


namespace net.obteren.util.image
{
	public class MetaFileUtil : java.lang.Object
	{
		/// <summary>
		/// DPI is the device pixel count divided by the millimetre size, times 25.5, truncated to
		/// an int; a device width of 1920 over 508 gives 96.38, so 96. The stream is reset at the
		/// end, so the caller must have marked it at the start of the metafile.
		/// </summary>
		[LineNumberTable(new byte[] { 65, 103, 118, 113, 113, 114, 146, 119, 119, 102, 
			101, 101 }), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public static int[] calculateDpi(java.io.InputStream data)
		{
			int[] dpi = new int[2];
			global::org.freehep.graphicsio.emf.EMFInputStream emfIn = new global::org.freehep.graphicsio.emf.EMFInputStream(data, global::org.freehep.graphicsio.emf.EMFInputStream.DEFAULT_VERSION);
			global::org.freehep.graphicsio.emf.EMFHeader header = emfIn.readHeader();
			int heightTwips = header.getMillimeters().width;
			int widthTwips = header.getMillimeters().height;
			int heightPix = header.getDevice().width;
			int widthPix = header.getDevice().height;
			int xDpi = global::IKVM.Runtime.ByteCodeHelper.d2i(heightPix / (double)heightTwips * 25.5);
			int yDpi = global::IKVM.Runtime.ByteCodeHelper.d2i(widthPix / (double)widthTwips * 25.5);
			data.reset();
			dpi[0] = xDpi;
			dpi[1] = yDpi;
			return dpi;
		}
		
		[LineNumberTable(26)]
		public MetaFileUtil()
		{
		}
		
		[LineNumberTable(new byte[] {159, 180, 104, 203, 104, 167, 108, 103, 101, 197, 
			135, 112, 102, 171, 100, 112, 103, 101, 112, 104, 103, 104, 
			144, 102}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public static ImageInfo parseMetaHeader(java.io.InputStream in_Renamed, int xDpi, int yDpi, int type)
		{
			// Types 6 and 7 go to WMF parsing with no signature check.
			if (type == 6 || type == 7)
				return WmfUtil.parseWmfHeader(in_Renamed, xDpi, yDpi);
			
			// The signature checks below read at most 40 bytes (4 + 4 + 32 skipped + 4) before reset(), so
			// the mark stays valid.
			in_Renamed.mark(40);
			MetaInputStream sin = new MetaInputStream(in_Renamed);
		
			int tag = sin.readDword();
			// On a WMF match the stream is reset so the WMF parser rereads this dword itself.
			if (tag == - 1698247209 || tag == 589825)
			{
				//  windows mf.
				in_Renamed.reset();
				return WmfUtil.parseWmfHeader(in_Renamed, xDpi, yDpi);
			}
            else if (tag != 1)
            {
                System.String tempAux = "Not a windows metafile";
                throw new java.io.IOException(tempAux);
            }

            // The second dword is the header size; a size under 88 bytes is rejected before the
            // fixed dword at offset 40 is compared.
            int size = sin.readDword();
            if (size < 88)
            {
                System.String tempAux2 = "Not a windows metafile";
                throw new java.io.IOException(tempAux2);
            }

            sin.skip(32);
            tag = sin.readDword();
            if (tag != 1179469088)
            {
                // emf.
                System.String tempAux3 = "Not a windows metafile";
                throw new java.io.IOException(tempAux3);
            }

            in_Renamed.reset();

            if (net.obteren.env.ObterenWrapper.getProperty("default.image.dpi") == null)
            {
                // The mark limit is the header size because calculateDpi reads the whole header
                // and then resets, which leaves the stream at its start for parseEmfHeader.
                in_Renamed.mark(size);
                int[] dpis = calculateDpi(in_Renamed);
                xDpi = dpis[0];
                yDpi = dpis[1];
            }

            return EmfUtil.parseEmfHeader(in_Renamed, xDpi, yDpi);
        }
		
		[LineNumberTable(new byte[] {38, 103, 167, 103, 134, 112, 108, 103, 102, 162, 
			106, 104, 103}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public static java.awt.image.BufferedImage parseMetaFile(java.io.InputStream in_Renamed, int xDpi, int yDpi, int widTwips, int htTwips)
		{
			// Only the first dword is peeked; anything that doesn't match the WMF tags is handed
			// to EmfUtil with no further check. The image returned is the one createBitmap made
			// before parsing ran.
			in_Renamed.mark(4);
			MetaInputStream sin = new MetaInputStream(in_Renamed);
			
			int tag = sin.readDword();
			in_Renamed.reset();
			if (tag == - 1698247209 || tag == 589825)
			{
				WmfUtil wmfUtil = new WmfUtil(in_Renamed, xDpi, yDpi, widTwips, htTwips);
				java.awt.image.BufferedImage image = wmfUtil.createBitmap();
				wmfUtil.parseWmf();
				return image;
			}
			else
			{
				EmfUtil emfUtil = new EmfUtil(in_Renamed, xDpi, yDpi);
				java.awt.image.BufferedImage image = emfUtil.createBitmap();
				emfUtil.parseEmf();
				return image;
			}
		}
    }
}
