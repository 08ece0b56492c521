using net.obteren.format.wordml;

namespace net.obteren.format.docx
{
	/// <summary> DocxParser parses a .docx/_rels. It extends a Sax DefaultHandler and can be used to parse a *.xml file or queried piecemeal.
	/// </summary>
	public class DocxParser:WordMLParser
	{
		/// <summary> Creates a new instance of DocxParser</summary>
		/// <param name="docxFile"> the docx file.
		/// </param>
		/// <param name="parseFlags"> flags that control what the parser does
		/// </param>
		/// <throws>  TemplateParseException </throws>
		public DocxParser(OfficeZipParser docxFile, int parseFlags, net.obteren.xmlreport.ReportProperties properties):base(docxFile, 8, parseFlags, properties)
		{
		}
		
		
		public override void  parse(java.io.InputStream @in)
		{
			// The current docxFile is saved and put back in finally, so the parser points at the
			// outer file again after parsing an embedded stream, even when parsing fails.
			OfficeZipParser oldDocxFile = this.docxFile;
			try
			{
                OfficeZipParser docxParse = new OfficeZipParser(net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCX, @in, getProperties());
				this.docxFile = docxParse;
                docxParse.parse(this);
                docxParse.close();
				this.doc.normalize();
			}
			catch (net.obteren.env.xml.TinyException te)
			{
				// A TemplateParseException wrapped in a TinyException is rethrown as it was. Other
				// causes are wrapped with the element path and count reached so far.
				if (te.getCause() is TemplateParseException)
					throw (TemplateParseException) te.getCause();
				throw new TemplateParseException(te, TemplateParseException.TYPE_PARSE_ERROR, getStackPath(), getNumElements());
			}
			finally
			{
				this.docxFile = oldDocxFile;
			}
		}
	}
}
