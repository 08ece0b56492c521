// Replacement for iText 5 over iTextSharp.LGPLv2.Core: the XMP metadata packet of a document (PdfWriter's
// createXmpMetadata): Dublin Core title, author and subject, the producer and keywords, the dates, and the PDF/A
// and PDF/UA identification schemas when the writer writes those.

using System.Text;

namespace com.itextpdf.text.pdf
{
	internal static class XmpPacket
	{
		internal static byte[] write(Document document, PdfWriter writer)
		{
			string date = writer.creationDate.ToString("yyyy-MM-dd'T'HH:mm:sszzz", global::System.Globalization.CultureInfo.InvariantCulture);
			StringBuilder x = new StringBuilder();
			x.Append("<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n");
			x.Append("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n");
			x.Append("<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\">\n<dc:format>application/pdf</dc:format>\n");
			if (document.title != null)
				x.Append("<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">").Append(escape(document.title)).Append("</rdf:li></rdf:Alt></dc:title>\n");
			if (document.author != null)
				x.Append("<dc:creator><rdf:Seq><rdf:li>").Append(escape(document.author)).Append("</rdf:li></rdf:Seq></dc:creator>\n");
			if (document.subject != null)
				x.Append("<dc:description><rdf:Alt><rdf:li xml:lang=\"x-default\">").Append(escape(document.subject)).Append("</rdf:li></rdf:Alt></dc:description>\n");
			if (document.language != null)
				x.Append("<dc:language><rdf:Bag><rdf:li>").Append(escape(document.language)).Append("</rdf:li></rdf:Bag></dc:language>\n");
			x.Append("</rdf:Description>\n");
			x.Append("<rdf:Description rdf:about=\"\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\">\n<pdf:Producer>").Append(escape(iTextSharp.text.Document.Version)).Append("</pdf:Producer>\n");
			if (document.keywords != null)
				x.Append("<pdf:Keywords>").Append(escape(document.keywords)).Append("</pdf:Keywords>\n");
			x.Append("</rdf:Description>\n");
			x.Append("<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\">\n<xmp:CreateDate>").Append(date).Append("</xmp:CreateDate>\n<xmp:ModifyDate>").Append(date).Append("</xmp:ModifyDate>\n</rdf:Description>\n");
			PdfAConformanceLevel level = writer.getConformanceLevel();
			if (level != null)
				x.Append("<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">\n<pdfaid:part>").Append(level.getPart()).Append("</pdfaid:part>\n<pdfaid:conformance>").Append(level.getConformance()).Append("</pdfaid:conformance>\n</rdf:Description>\n");
			if (writer.isPdfUA())
				x.Append("<rdf:Description rdf:about=\"\" xmlns:pdfuaid=\"http://www.aiim.org/pdfua/ns/id/\">\n<pdfuaid:part>1</pdfuaid:part>\n</rdf:Description>\n");
			x.Append("</rdf:RDF>\n</x:xmpmeta>\n");
			// Room for the packet to be edited in place.
			for (int i = 0; i < 20; i++)
				x.Append(' ', 99).Append('\n');
			x.Append("<?xpacket end=\"w\"?>");
			return new UTF8Encoding(false).GetBytes(x.ToString());
		}

		internal static string escape(string s)
		{
			return global::System.Security.SecurityElement.Escape(s);
		}
	}
}
