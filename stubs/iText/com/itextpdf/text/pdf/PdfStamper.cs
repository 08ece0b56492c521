// Replacement for iText 5 (com.itextpdf.text.pdf.PdfStamper) over iTextSharp.LGPLv2.Core: writes a PDF read by a
// PdfReader again, with a changed information dictionary and XMP metadata.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfStamper : java.lang.Object
	{
		private readonly I.PdfStamper stamper;

		public PdfStamper(PdfReader reader, java.io.OutputStream os)
		{
			try
			{
				stamper = new I.PdfStamper(reader.reader, JavaStreams.of(os));
			}
			catch (iTextSharp.text.DocumentException e)
			{
				throw new DocumentException(e.Message);
			}
		}

		/// <summary>Entries of the information dictionary to set (a null value removes one).</summary>
		public virtual void setMoreInfo(java.util.Map info)
		{
			var map = new global::System.util.NullValueDictionary<string, string>();
			java.util.Iterator it = info.keySet().iterator();
			while (it.hasNext())
			{
				object key = it.next();
				object value = info.get(key);
				map[java.lang.Object.instancehelper_toString(key)] = value == null ? null : java.lang.Object.instancehelper_toString(value);
			}
			stamper.MoreInfo = map;
		}

		/// <summary>The XMP metadata packet of the document.</summary>
		public virtual void setXmpMetadata(byte[] xmp)
		{
			stamper.XmpMetadata = xmp;
		}

		/// <summary>Writes the document and closes the output stream.</summary>
		public virtual void close()
		{
			try
			{
				stamper.Close();
			}
			catch (iTextSharp.text.DocumentException e)
			{
				throw new DocumentException(e.Message);
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
		}
	}
}
