// Replacement for iText 5 (com.itextpdf.text.xml.xmp.XmpWriter) over iTextSharp.LGPLv2.Core: writes an XMP
// metadata packet from the entries of an information dictionary (Title, Author, Subject, Keywords, Producer...).

using I = iTextSharp.text.xml.xmp;

namespace com.itextpdf.text.xml.xmp
{
	public class XmpWriter : java.lang.Object
	{
		private readonly I.XmpWriter writer;

		/// <summary>A packet for <paramref name="info"/> (names to string values), written to <paramref name="os"/>.</summary>
		public XmpWriter(java.io.OutputStream os, java.util.Map info)
		{
			var map = new global::System.util.NullValueDictionary<string, string>();
			java.util.Iterator it = info.keySet().iterator();
			while (it.hasNext())
			{
				object key = it.next();
				object value = info.get(key);
				if (value != null)
					map[java.lang.Object.instancehelper_toString(key)] = java.lang.Object.instancehelper_toString(value);
			}
			writer = new I.XmpWriter(pdf.JavaStreams.of(os), map);
		}

		/// <summary>Ends the packet and flushes it to the stream (the stream stays open).</summary>
		public virtual void close()
		{
			writer.Close();
		}
	}
}
