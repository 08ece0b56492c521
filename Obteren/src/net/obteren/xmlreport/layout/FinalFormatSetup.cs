using net.obteren.document;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// What a merged document needs before it is written, with or without a layout: the bodies
	/// of its tables of contents and indexes, built from the headings and entries it holds.
	/// </summary>
	public sealed class FinalFormatSetup : java.lang.Object
	{
		private FinalFormatSetup()
		{
		}

		/// <summary>
		/// Finish a document that is written without a layout (the word processing, spreadsheet,
		/// presentation and HTML outputs): its tables of contents and indexes are built. Their
		/// page numbers stay as the document has them, as it has no pages here.
		/// </summary>
		/// <param name="proc">the report the document is for</param>
		/// <param name="doc">the merged document</param>
		public static void finalizeDocument(ProcessReport proc, Document doc)
		{
			updateCells(proc, doc);
			DocState docState = new DocState(doc.getHeader(), proc, null, false);
			buildTocAndIndex(docState, doc);
		}

		/// <summary>
		/// The cells of a spreadsheet template: formulas moved with the rows and columns the data
		/// added, and values given their text unless the report is a spreadsheet (XLSX, type 9).
		/// </summary>
		internal static void updateCells(ProcessReport proc, Document doc)
		{
			doc.updateCells(proc.getLocale(), proc.getReportType() == 9);
		}

		/// <summary>
		/// Walk the document for its tables of contents, indexes and what they list, and build
		/// their bodies.
		/// </summary>
		/// <returns>the handler, which updates their page numbers once the document is laid out</returns>
		internal static TocIndexHandler buildTocAndIndex(DocState docState, Document doc)
		{
			TocIndexHandler handler = new TocIndexHandler(docState);
			DocIterator it = new DocIterator(doc);
			while (it.hasNext())
			{
				handler.addElement(it.next());
			}
			handler.walkDocumentComplete();
			handler.buildBodies();
			return handler;
		}
	}
}
