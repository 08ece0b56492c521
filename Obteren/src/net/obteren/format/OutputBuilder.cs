using System;
using IKVM.Runtime;
using net.obteren.chart.chartml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.csv;
using net.obteren.format.htm;
using net.obteren.format.image;
using net.obteren.format.pdf;
using net.obteren.format.postscript;
using net.obteren.format.printer;
using net.obteren.format.pptx;
using net.obteren.format.rtf;
using net.obteren.format.txt;
using net.obteren.format.wordml;
using net.obteren.format.xlsx;
using net.obteren.tags;
using net.obteren.xmlreport;
using java.io;
using java.util;
namespace net.obteren.format
{
	/// <summary>
	/// If you are considering creating a new OutputBuilder, please contact support - perhaps we've
	/// started to create one or have other ideas. We may even be able to advise on the best way to proceed.
	/// </summary>
	public abstract class OutputBuilder : Object
	{
		/// <summary>
		/// Turns a node document into an output stream in the appropriate format.
		/// </summary>
		/// <param name="doc">
		///            a Document to format. Cannot be null. </param>
		/// <param name="options">
		///            a ProcessReport with output options. Cannot be null. </param>
		/// <param name="out">
		///            the OutputStream to write to. Cannot be null. </param>
		/// <returns> the generated OutputBuilder </returns>
		/// <exception cref="IllegalArgumentException">
		///             The XML is ill-formed (missing elements, etc). </exception>
		/// <exception cref="IOException">
		///             If an IO error occurred, including a corrupt template. </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="InvalidImportException">
		///             the license key does not allow this output type. </exception>
		public static OutputBuilder getInstance(Document doc, ProcessReport options, java.io.OutputStream @out)
		{
			// Chooses the writer from the report type, casting the options to the matching options
			// class. If the options object is not of that class the cast throws
			// InvalidCastException, which is not caught here.
			try
			{
				switch (options.getReportType())
				{
				case ProcessReportAPI.TYP_RTF:
					return new net.obteren.format.rtf.RtfOutputBuilder(doc, @out, (ProcessRtf) options);
				case ProcessReportAPI.TYP_PDF:
					return new net.obteren.format.pdf.PdfOutputBuilder(doc, @out, (ProcessPdf) options);
				case ProcessReportAPI.TYP_HTML:
					// HTML output uses one writer when the CSS type is 0 and the other one for
					// every other value.
					if (((ProcessHtmlAPI) options).getCssType() == ProcessHtmlAPI.CSS_NO)
						return new net.obteren.format.htm.HtmOutputBuilder(doc, @out, (ProcessHtml) options);
					else
						return new net.obteren.format.htm.CssOutputBuilder(doc, @out, (ProcessHtml) options);
				case ProcessReportAPI.TYP_TXT:
					return new net.obteren.format.txt.TxtOutputBuilder(doc, @out, (ProcessTxt) options);
				case ProcessReportAPI.TYP_DOCX:
					return new net.obteren.format.wordml.WordMLOutputBuilder(doc, @out, (ProcessDocx) options);
				case ProcessReportAPI.TYP_XLSX:
					return new net.obteren.format.xlsx.XlsxOutputBuilder(doc, @out, (ProcessXlsx) options);
				case ProcessReportAPI.TYP_PPTX:
					return new net.obteren.format.pptx.PptxOutputBuilder(doc, @out, (ProcessPptx) options);
				case ProcessReportAPI.TYP_PRINTER:
					// The printer writer is built without the output stream, so out is not used
					// for this type.
					return new net.obteren.format.printer.PrinterOutputBuilder(doc, (ProcessPrinter) options);
				case ProcessReportAPI.TYP_CSV:
					return new net.obteren.format.csv.CsvOutputBuilder(doc, @out, (ProcessCsv) options);
				case ProcessReportAPI.TYP_IMAGE:
					ProcessImage processI = (ProcessImage) options;
					// The image writer is also built without the output stream; format and
					// resolution are taken from the image options.
					return new net.obteren.format.image.ImageOutputBuilder(doc, processI, processI.getImageFormat(), processI.getDpi());
				case ProcessReportAPI.TYP_PS:
					return new net.obteren.format.postscript.PostScriptOutputBuilder(doc, @out, (ProcessPostScript) options);
				}
			}
			catch (net.obteren.env.xml.TinyException e)
			{
				// Engine exceptions from a writer's constructor are rethrown as IOException with
				// the message and cause kept, so callers handle construction failures as IO
				// errors.
				throw new java.io.IOException(e.getMessage(), e);
			}
			catch (TemplateParseException e)
			{
				throw new java.io.IOException(e.getMessage(), e);
			}
			// Reached for any report type that no case handles, including 5 to 7 and anything
			// above 14.
			throw new java.lang.IllegalArgumentException("Unknown report type: " + options.getReportType());
		}

		/// <summary>
		/// each entry in this LinkedList is a table (starting with the most outer one). The details
		/// of each entry would normally be just the current row and column, but outputs are free to
		/// change these.
		/// 
		/// For each table we maintain rowInd and cellInd since those are useful in all outputs.
		/// </summary>
		private LinkedList tableStack = new LinkedList();

		/// <summary>
		/// Count of choice bodies currently open; it is above 0 only between buildChoice() and
		/// buildChoiceEnd().
		/// </summary>
		private int altContentDepth = 0;

		protected internal ProcessReport proc;

		protected internal Document doc;

		/// <summary>
		/// Created in the constructor, so it is set for every builder that goes through it.
		/// </summary>
		protected internal ChartOutputBuilder chartBuilder = null;

		/// <summary>
		/// output text for a display element.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		/// <exception cref="InvalidImportException">
		///             the license key does not allow this output type. </exception>
		public abstract void buildText(ElementDisplay ed);

		/// <summary>
		/// Convert a full chart (ElementChart or ElementChartNative) - we convert it to an ElementObject
		/// with a picture and then call buildPict().
		/// </summary>
		/// <param name="elem"> the chart to send to the output stream </param>
		/// <exception cref="OutputLimitationException"> the report template is corrupt or the data for the report is corrupt or missing data </exception>
		/// <exception cref="IOException"> some IO error writing to the output stream </exception>
		/// <exception cref="net.obteren.env.xml.TinyException"> </exception>
		private void buildBaseChart(ElementChartBase elem)
		{
			try
			{
				// The chart is drawn to a picture at a given size of 0 by 0, and then goes through
				// the same buildPict() path as any image. An output that does not override
				// buildPict() therefore drops charts silently.
				ElementPict pict = chartBuilder.convertToPict(elem, 0, 0);
				buildPict(pict);
			}
			catch (TemplateParseException e)
			{
				// Template and data errors while drawing the chart are both reported as the same
				// OutputLimitationException with code 8, keeping the original as the cause.
				throw new OutputLimitationException(8, e.getMessage(), e);
			}
			catch (DataSourceException e)
			{
				throw new OutputLimitationException(8, e.getMessage(), e);
			}
		}

		/// <summary>
		/// Does nothing by default, so pictures, objects and charts produce no output unless a
		/// subclass overrides this.
		/// </summary>
		public virtual void buildPict(ElementPict elem)
		{
		}

		private LinkedList _state = new LinkedList();

		/// <summary>
		/// save state. For now, we only save the tables stack, but this will be updated
		/// as we switch from table based processing to intelligent processing (which allows for
		/// floating tables).
		/// </summary>
		protected internal virtual void saveState()
		{
			// Pushes the current table stack whole and starts an empty one, so tables opened after
			// this are tracked apart from the enclosing ones. Each call must be matched by one
			// restoreState(); getDepth() and isTable() see only the new stack until then.
			_state.add(tableStack);
			tableStack = new LinkedList();
		}

		/// <summary>
		/// restore state. For now, we only restore the tables stack, but this will be updated
		/// as we switch from table based processing to intelligent processing (which allows for
		/// floating tables).
		/// </summary>
		protected internal virtual void restoreState()
		{
			// Drops whatever tables are still on the inner stack and brings back the one saved by
			// the most recent saveState(). Calls nest last-in first-out; calling this with nothing
			// saved throws from removeLast().
			tableStack = (LinkedList)_state.removeLast();
		}

		/// <summary>
		/// The chart builder is made here from the same options and document, so buildChart() works
		/// for every subclass.
		/// </summary>
		protected internal OutputBuilder(ProcessReport proc, Document doc)
		{
			this.proc = proc;
			this.doc = doc;
			chartBuilder = new ChartOutputBuilder(proc, doc);
		}

		protected internal virtual bool isPageOriented()
		{
			return false;
		}

		public virtual bool isInsideChoiceBody()
		{
			return altContentDepth > 0;
		}

		/// <summary>
		/// true if in a table.
		/// </summary>
		protected internal virtual bool isTable()
		{
			return tableStack.size() > 0;
		}

		/// <summary>
		/// get the level of nesting we're currently in.
		/// </summary>
		protected internal virtual int getDepth()
		{
			return tableStack.size();
		}

		/// <summary>
		/// return the table we're currently working on. If you may call this from within a
		/// table - that is, between a buildTable and a buildTableEnd.
		/// </summary>
		protected internal virtual ElementTable getTable()
		{
			// Throws when called outside a table, because the stack is empty.
			return ((TablePos) tableStack.getLast()).table;
		}

		/// <summary>
		/// return the table for a table at the given level.
		/// </summary>
		protected internal virtual ElementTable getTable(int level)
		{
			// Level 0 is the outermost table and getDepth() - 1 the innermost; a level outside
			// that range throws.
			return ((TablePos) tableStack.get(level)).table;
		}

		/// <summary>
		/// return the current row of the table we're currently working on. If you may call this from within a
		/// table - that is, between a buildTable and a buildTableEnd.
		/// </summary>
		protected internal virtual ElementRow getRow()
		{
			// Null until the first row of this table has been seen by preProcess().
			return ((TablePos) tableStack.getLast()).row;
		}

		/// <summary>
		/// return the current row for a table we're currently in (level == 0 is the outer most table).
		/// If you may call this from within a
		/// table - that is, between a buildTable and a buildTableEnd.
		/// </summary>
		protected internal virtual ElementRow getRow(int level)
		{
			return ((TablePos) tableStack.get(level)).row;
		}

		/// <summary>
		/// return the index of the current row; 0 for the first one, 1 for the second etc. The format should try
		/// and output using this as it improves the use of the docGetPages interface a lot.
		/// </summary>
		protected internal virtual int getRowInd()
		{
			return ((TablePos) tableStack.getLast()).rowInd;
		}

		/// <summary>
		/// return the current cell of the row of the table we're currently working on. If you may call this
		/// from within a
		/// table - that is, between a buildRow and a buildRowEnd.
		/// </summary>
		protected internal virtual ElementCell getCell()
		{
			// Null until the first cell of this table is seen; it still refers to the last cell of
			// the previous row until the next cell starts.
			return ((TablePos) tableStack.getLast()).cell;
		}

		/// <summary>
		/// return the index of the current cell in the row; 0 for the first one, 1 for the second etc. The
		/// format should try
		/// and output using this as it improves the use of the docGetPages interface a lot - if two cells are
		/// really close they are combined and everything ends up the same size.
		/// </summary>
		protected internal virtual int getCellInd()
		{
			return ((TablePos) tableStack.getLast()).cellInd;
		}

		/// <summary>
		/// retrieve user data associated with this table. This is set on construction so only subclasses
		/// will have data here.
		/// </summary>
		protected internal virtual Object getObject()
		{
			return ((TablePos) tableStack.getLast()).handle;
		}

		/// <summary>
		/// retrieve user data associated with this table - where level == 0 is the outer most table. This is set on construction so only subclasses
		/// will have data here.
		/// </summary>
		protected internal virtual Object getObject(int level)
		{
			// Level 0 is the outermost table; handles are null until a subclass sets one with
			// setObject().
			return ((TablePos) tableStack.get(level)).handle;
		}

		/// <summary>
		/// set user data associated with this table. Anything that equals Object is acceptable here.
		/// </summary>
		protected internal virtual void setObject(Object data)
		{
			((TablePos) tableStack.getLast()).handle = data;
		}

		/// <summary>
		/// set user data associated with this table - where level == 0 is the outer most table. Anything that equals Object is acceptable here.
		/// </summary>
		protected internal virtual void setObject(int level, Object data)
		{
			((TablePos) tableStack.get(level)).handle = data;
		}

		// iterator of the document body
		protected internal DocIterator bodyListIterator;

		public virtual DocIterator getDocIterator()
		{
			return bodyListIterator;
		}

		public virtual void setDocIterator(DocIterator li)
		{
			bodyListIterator = li;
		}

		/// <summary>
		/// See if we can do any processing of this element before we get to process(), which usually outputs the
		/// element. Most outputs do not have a preProcess().
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="net.obteren.env.xml.TinyException"> </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void preProcess(Element elem)
		{
			// This only keeps the table stack up to date for the getters below; it writes no
			// output. Subclasses that override it should call the base so getTable(), getRow() and
			// getCellInd() stay correct.
			int type = elem.getType();
			// get easy/common ones out of the way
			if (type == Element.TYPE_CELL)
				((TablePos) tableStack.getLast()).cell = (ElementCell) elem;
			else if (type == Element.TYPE_TABLE)
				tableStack.add(new TablePos((ElementTable) elem));
			else if (type == Element.TYPE_ROW)
			{
				TablePos tp = (TablePos) tableStack.getLast();
				// Setting a new row resets the cell index to 0 but keeps rowInd, which only
				// postProcess advances; the cell reference is left as it was until the next cell
				// element replaces it.
				tp.row = (ElementRow) elem;
				tp.cellInd = 0;
			}
		}

		/// <summary>
		/// See if we want to do any post processing of this element now that the process() has been called.
		/// Most outputs do not have a postProcess().
		/// </summary>
		public virtual void postProcess(Element elem)
		{
			// Pairs with preProcess: one type pops the innermost table, the other two advance the
			// row and cell indexes. Pops and pushes must balance, or later getters read the wrong
			// table or throw on an empty stack.
			switch (elem.getType())
			{
			case Element.TYPE_TABLE_END:
				// After this the enclosing table, if any, is the current one again, with the row,
				// cell and indexes it had before the nested table began.
				tableStack.removeLast();
				break;
			case Element.TYPE_ROW_END:
				TablePos tp = (TablePos) tableStack.getLast();
				// rowInd counts finished rows, so while a row is being built it is its 0-based
				// index; for example the third row sees 2.
				tp.rowInd++;
				break;
			case Element.TYPE_CELL_END:
				TablePos tp2 = (TablePos) tableStack.getLast();
				// cellInd counts finished cells in the current row and is reset to 0 by the next
				// row in preProcess.
				tp2.cellInd++;
				break;
			}
		}

		/// <summary>
		/// begin a section. Referred to as a division in WordML as well. We use "section" here to be consistent
		/// with obteren.dll.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildSection(ElementSection elem)
		{
		}

		/// <summary>
		/// end a section.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildSectionEnd(ElementSectionEnd elem)
		{
		}

		/// <summary>
		/// begin a header or footer. The simplest thing is to include a bookmark automatically at the very start
		/// and very end of each Header and Footer. The document handler can track manually if it prefers.
		/// This code will track the state of bookmarks and automatically insert bookmarks if needed.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildHeader(ElementHeader elem)
		{
		}

		/// <summary>
		/// end a header or footer. The simplest thing is to include a bookmark automatically at the very start
		/// and very end of each Header and Footer. The document handler can track manually if it prefers.
		/// This code will track the state of bookmarks and automatically insert bookmarks if needed.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildHeaderEnd(ElementHeaderEnd elem)
		{
		}

		/// <summary>
		/// begin a table. Since this handles nested tables, be sure to push down the table (there is a stack of tables
		/// each having rows and columns).
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildTable(ElementTable elem)
		{
		}

		/// <summary>
		/// end a table.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildTableEnd(ElementTableEnd elem)
		{
		}

		/// <summary>
		/// begin a table row.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildRow(ElementRow elem)
		{
		}

		/// <summary>
		/// end a table row.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildRowEnd(ElementRowEnd elem)
		{
		}

		/// <summary>
		/// begin a table cell.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildCell(ElementCell elem)
		{
		}

		/// <summary>
		/// end a table cell.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildCellEnd(ElementCellEnd elem)
		{
		}

		/// <summary>
		/// Output any kind of break, including a page break.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildBreak(ElementBreak elem)
		{
		}

		/// <summary>
		/// output text.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildChar(ElementChar elem)
		{
		}

		/// <summary>
		/// output end of line marker.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildEoln(ElementEoln elem)
		{
		}

		/// <summary>
		/// begin a field. This takes a field type and string of parameters and prints the appropriate field.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="net.obteren.env.xml.TinyException"> </exception>
		public virtual void buildField(ElementField elem)
		{
		}

		/// <summary>
		/// end the current field.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFieldEnd(ElementFieldEnd elem)
		{
		}

		/// <summary>
		/// write out an outline/bookmark mark.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildMark(ElementMark elem)
		{
		}

		/// <summary>
		/// end an outline/bookmark mark.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildMarkEnd(ElementMarkEnd elem)
		{
		}

		/// <summary>
		/// begin a paragraph.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildPara(ElementPara elem, ElementChar nextChar)
		{
		}

		/// <summary>
		/// end a paragraph.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildParaEnd(ElementParaEnd elem)
		{
		}

		/// <summary>
		/// begin a shape. A shape can never be in a shape. We set the end of what we can do - there's no point
		/// assuming a shape of some kind can do a table, text, objects etc. In our thinking a shape, is a
		/// line, rectangle, circle or some picture (not part of the document itself)
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildShape(ElementShape elem)
		{
		}

		/// <summary>
		/// end a shape. A shape can never be in a shape.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildShapeEnd(ElementShapeEnd elem)
		{
		}

		/// <summary>
		/// begin a group of shapes. Not all outputs support this - in fact, many outputs will choke if they get
		/// a group unexpectedly. We have error checking in the process to tell us if
		/// the output can handle this or not.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildGroupShape(ElementGroupShape elem)
		{
		}

		/// <summary>
		/// end a group of shapes.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildGroupShapeEnd(ElementGroupShapeEnd elem)
		{
		}

		/// <summary>
		/// handle a tab and all of it's options (clear fixed positions, clear relative positions, set fixed position, etc).
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildTab(ElementTab elem)
		{
		}


		/// <summary>
		/// start a link - if the text is not clicked on then the output should be the same as buildPara() .. buildParaEnd().
		/// The tags in the link must, of course, also be called.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildLink(ElementLink elem)
		{
		}

		/// <summary>
		/// end a link.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildLinkEnd(ElementLinkEnd elem)
		{
		}

		/// <summary>
		/// start a PDF section
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		public virtual void buildPdf(ElementPdf elem)
		{
			// Subclasses that override buildPdf() must call the base, or the element is never
			// closed by buildEof().
			pdfElemsToClose.add(elem);
		}

		/// <summary>
		/// begin a Worksheet. Referred to as a Worksheet in Excel as well. We use "worksheet" here to be consistent
		/// with obteren.dll.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildWorksheet(ElementWorksheet elem)
		{
		}

		/// <summary>
		/// begin a textbox. Referred to as a textbox in Word/WordML as well. We use "textbox" here to be consistent
		/// with obteren.dll.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildTextbox(ElementTextbox elem)
		{
		}

		/// <summary>
		/// end a textbox.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildTextboxEnd(ElementTextboxEnd elem)
		{
		}

		/// <summary>
		/// begin a content control. Referred to as a content ctonrol in WordML as well. We use "content ctonrol" here to be consistent
		/// with obteren.dll.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="net.obteren.env.InvalidImportException">
		///             the license key does not allow this output type. </exception>
		public virtual void buildContentControlTag(ElementContentControlTag elem)
		{
			try
			{
				// A content control with no tag writes nothing; otherwise the tag's text is
				// written through buildText() as plain text.
				if (elem.getTag() != null)
					buildText(new ElementText(elem.getTag().toText()));
			}
			catch (TagException e)
			{
				// Tag and template errors are both rethrown as OutputLimitationException with code
				// 0 and the element in the message.
				throw new OutputLimitationException(0, "tag " + elem, e);
			}
			catch (TemplateParseException e)
			{
				throw new OutputLimitationException(0, "tag " + elem, e);
			}
		}

		/// <summary>
		/// end a content control.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildContentControl(ElementContentControl elem)
		{
		}

		/// <summary>
		/// end a content control.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildContentControlEnd(ElementContentControlEnd elem)
		{
		}

		/// <summary>
		/// output a chart by creating it as a png and then calling buildElementPict. This only
		/// works on outputs that call buildElementPict.
		/// </summary>
		/// <param name="elem"> the chart to send to the output stream </param>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="net.obteren.env.InvalidImportException">
		///             the license key does not allow this output type. </exception>
		public virtual void buildChart(ElementChart elem)
		{
			buildBaseChart(elem);
		}

		/// <summary>
		/// output a chart by creating it as a png and then calling buildElementPict. This only
		/// works on outputs that call buildElementPict.
		/// </summary>
		/// <param name="elem"> the chart to send to the output stream </param>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="net.obteren.env.InvalidImportException">
		///             the license key does not allow this output type. </exception>
		public virtual void buildChartNative(ElementChartNative elem)
		{
			// No tag filled this chart: its data set is read from its worksheet or cached values.
			net.obteren.chart.datasource.literal.ChartFinalizer finalizer = new net.obteren.chart.datasource.literal.ChartFinalizer(proc, doc);
			finalizer.assignWorksheetData(elem);
			finalizer.readChartData(elem, true, false);
			buildBaseChart(elem);
		}

		/// <summary>
		/// begin alternate content.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildAlternateContent(ElementAlternateContent elem)
		{
		}

		/// <summary>
		/// begin a choice.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildChoice(ElementChoice elem)
		{
			// Choices are not expected to nest: this raises a trap when a choice starts while
			// another is still open. The depth is raised regardless, so isInsideChoiceBody() stays
			// true until the matching buildChoiceEnd().
			net.obteren.env.TRAP.trap(altContentDepth > 0);
			altContentDepth++;
		}

		/// <summary>
		/// end a choice.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildChoiceEnd(ElementChoiceEnd elem)
		{
			// Must be paired with each buildChoice(); an extra end makes the depth negative, and
			// isInsideChoiceBody() then reads false until enough choices are opened again.
			altContentDepth--;
		}

		/// <summary>
		/// begin a fallback.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFallback(ElementFallback elem)
		{
		}

		/// <summary>
		/// end a fallback.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFallbackEnd(ElementFallbackEnd elem)
		{
		}

		/// <summary>
		/// end alternate content.
		/// </summary>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildAlternateContentEnd(ElementAlternateContentEnd elem)
		{
		}

		/// <summary>
		/// perform output process of an element that is an object (picture).
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		/// <exception cref="net.obteren.env.InvalidImportException">
		///             the license key does not allow this output type. </exception>
		public virtual void buildObject(ElementObject elem)
		{
			// Objects are handled as pictures unless a subclass overrides this method.
			buildPict(elem);
		}

		/// <summary>
		/// perform output process of an element that is a drawing/background.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildDrawing(ElementDrawing elem)
		{
		}

		/// <summary>
		/// footnote reference.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnoteReference(ElementFootnoteReference elem)
		{
			// The footnote reference is written as text made from the element itself.
			buildText(new ElementText(elem));
		}

		/// <summary>
		/// footnote reference.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnoteRef(ElementFootnoteRef elem)
		{
			buildText(new ElementText(elem));
		}

		/// <summary>
		/// footnote.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnote(ElementFootnote elem)
		{
		}

		/// <summary>
		/// footnote.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnoteEnd(ElementFootnoteEnd elem)
		{
		}

		/// <summary>
		/// footnotes block.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnotesDoc(ElementFootnotesDoc elem)
		{
		}

		/// <summary>
		/// footnotes block.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnotesDocEnd(ElementFootnotesDocEnd elem)
		{
		}

		/// <summary>
		/// footnote block.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnotesBlock(ElementFootnoteBlock elem)
		{
		}

		/// <summary>
		/// footnote block.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildFootnotesBlockEnd(ElementFootnoteBlockEnd elem)
		{
		}

		/// <summary>
		/// start of a protected area.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildPermStart(ElementPermStart elem)
		{
		}

		/// <summary>
		/// end of a protected area.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildPermEnd(ElementPermEnd elem)
		{
		}

		/// <summary>
		/// handle a symbol element here.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildSymbol(ElementSymbol elem)
		{
			// Only the two symbols below produce text; any other symbol value writes nothing.
			int symbol = elem.getSymbol();
			switch (symbol)
			{
			case 1:
				// Writes a soft hyphen, which only shows when the line breaks at that point.
				buildText(new ElementText("\u00AD"));
				return;
			case 2:
				// Writes a non-breaking hyphen, so the line is never split at this point.
				buildText(new ElementText("‑"));
				return;
			}
		}

		/// <summary>
		/// This call happens when the document generation is finished  - we call close on all of the tags that still need it.
		/// </summary>
		/// <exception cref="IOException">
		///             If an input or output exception occurred </exception>
		/// <exception cref="TemplateParseException">
		///             If a tag contains illegal commands - or one that depends on another tag - cannot be parsed. </exception>
		/// <exception cref="OutputLimitationException">
		///             some limitation in the reporting engine caused a problem. Send template and report to support. </exception>
		public virtual void buildEof()
		{
			// Closes every PDF element recorded by buildPdf(), in the order they were met. The
			// list is not cleared, so calling this twice closes each one twice.
			java.util.Iterator it = pdfElemsToClose.iterator();
			while (it.hasNext())
			{
				ElementPdf pdf = (ElementPdf) it.next();
				pdf.close();
			}
		}


		// list of the elements of type ElementPDF in the document - needing close  - we call close on all of these
		// when the document is finished.
		protected internal LinkedList pdfElemsToClose = new LinkedList();

		/// <summary>
		/// Generates the outputs based on an element.
		/// 
		/// If the element has embedded instructions for export an outputs section of the xml document can be used to
		/// link to this output stream. In this case appropriate ids will be set in the outputs to link to the appropriate
		/// export.
		/// </summary>
		/// <param name="elem">
		///          the element to export to the document. </param>
		/// <returns> True if we are finished, false if the output should continue. This is used when sub-documents are used - e.g.
		///         they appear in an iframe and mulitple sections are there - each is a section. </returns>
		/// <exception cref="java.io.IOException">
		///             if an error occurs writing to an output stream that is required to generate the output. </exception>
		/// <exception cref="net.obteren.env.xml.TinyException">
		///             could be OutputLimitationException, DataSourceException or TemplateParseException.
		///            </exception>
		public virtual bool build(Element elem)
		{
			// The base builder writes nothing and always reports that it is finished.
			return true;
		}

		/// <summary>
		/// Sends an End of File to the outputs.
		/// </summary>
		/// <exception cref="IOException">
		///             if an error occurs writing to an output stream that is required to generate the output. </exception>
		/// <exception cref="net.obteren.env.xml.TinyException">
		///             could be OutputLimitationException, DataSourceException or TemplateParseException.
		///            </exception>
		public virtual void close()
		{
		}

		public virtual void buildPptConnector(ElementPptxConnectorShape connectorShape)
		{
		}

		/// <summary>
		/// Used to keep track of the current row, cell etc for each table as we parse the document.
		/// </summary>
		internal class TablePos : Object
		{
			internal ElementTable table;

			internal ElementRow row = null;

			internal int rowInd = 0;

			internal ElementCell cell = null;

			internal int cellInd = 0;

			internal Object handle = null;

			/// <summary>
			/// Only the table is set here; row and cell start null, the indexes start at 0, and the
			/// handle stays null until setObject() sets it.
			/// </summary>
			internal TablePos(ElementTable tbl)
			{
				// table we're in
				// current row
				// current row index
				// current cell
				// current cell index
				// this can hold any data the user wants to associate with this table.
				table = tbl;
			}
		}
	}
}
