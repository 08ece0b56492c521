/*
 * Converts a document's element stream into delimited text. Callbacks append text to cellText, and
 * writeOutCell writes that buffer out as one quoted or escaped field. Each paragraph outside a
 * table becomes its own record. Only top-level tables (tableDepth 1) produce separated cells and
 * row breaks, so the text of nested tables flows into the enclosing cell. buildEof writes any
 * pending text and flushes the writer.
 */
using System;

using net.obteren.format;

using Io = java.io;

using Element = net.obteren.document.element.Element;
using ElementSection = net.obteren.document.element.ElementSection;
using ElementPara = net.obteren.document.element.ElementPara;
using ElementChar = net.obteren.document.element.ElementChar;
using ElementDisplay = net.obteren.document.element.ElementDisplay;
using ElementEoln = net.obteren.document.element.ElementEoln;
using ElementField = net.obteren.document.element.field.ElementField;
using ElementTable = net.obteren.document.element.table.ElementTable;
using ElementTableEnd = net.obteren.document.element.table.ElementTableEnd;
using ElementRow = net.obteren.document.element.table.ElementRow;
using ElementRowEnd = net.obteren.document.element.table.ElementRowEnd;
using ElementCell = net.obteren.document.element.table.ElementCell;
using ElementCellEnd = net.obteren.document.element.table.ElementCellEnd;
using Document = net.obteren.document.Document;

using ObjectFactory = net.obteren.env.ObjectFactory;

using CharsetTranslate = net.obteren.util.CharsetTranslate;
using StringUtils = net.obteren.util.StringUtils;

using ProcessCsv = net.obteren.xmlreport.ProcessCsv;
using ProcessCsvAPI = net.obteren.xmlreport.ProcessCsvAPI;


namespace net.obteren.format.csv
{
	public class CsvOutputBuilder : OutputBuilder
	{
		public CsvOutputBuilder(Document document, Io.OutputStream file, ProcessCsv process) : base(process, document)
		{
			this.proc = process;

			string charset;
			// Codes 1 and 3 take the charset from the document header's codepage and 2 forces
			// UTF-16. Any other value is itself looked up as a codepage.
			switch (process.getCharset())
			{
				case 1:
				case 3:
					charset = CharsetTranslate.getCharsetName(document.getHeader().getCodepage());
					break;
				case 2:
					charset = "utf-16";
					break;
				default:
					charset = CharsetTranslate.getCharsetName(process.getCharset());
					break;
			}
			this.@out = new java.io.BufferedWriter(ObjectFactory.createOutputStreamWriter(file, charset));

			this.fieldData = new ElementField.FieldData(document.getHeader());

			docStarting = cellStarting = true;
			cellText = new java.lang.StringBuffer();
			// The quote character alone and doubled, used to escape quotes inside a field.
			char[] c = new char[2];
			c[0] = process.getQuoteChar();
			c[1] = process.getQuoteChar();
			singleQuote = new string(c, 0, 1);
			doubleQuote = new string(c);
		}

		/// <summary>
		/// For example, with quote '"' and separator ',': a"b becomes "a""b", and a,b becomes
		/// "a,b". With trimming off, a field with a leading or trailing space is also quoted.
		/// </summary>
		protected internal virtual void  writeOutCell()
		{
			string txt = this.cellText.toString();
			int quotes = 0;

			if (this.proc.isTrimWhitespace())
				txt = java.lang.String.instancehelper_trim(txt);
			else if (txt.Length > 0 && ((java.lang.Character.isWhitespace(txt[0]) || (java.lang.Character.isWhitespace(txt[txt.Length - 1])))))
				quotes = 1;

			int dq = (txt.IndexOf(proc.getQuoteChar()) != -1 ? 1 : 0);
			// A field is quoted if it has edge whitespace, a quote, the separator or the
			// configured newline. Embedded "\r\n" forces quotes only when it contains that newline
			// string.
			quotes = (((quotes == 0 && dq == 0 && txt.IndexOf(proc.getCellSeparator())== -1 && txt.IndexOf(proc.getNewline(), StringComparison.Ordinal)== -1) ? 0 : 1));

			if (dq != 0)
				txt = StringUtils.replace(txt, this.singleQuote, this.doubleQuote);

			if (quotes != 0)
				txt = "" + proc.getQuoteChar() + txt + proc.getQuoteChar();

			@out.write(txt);

			// Clears the buffer so the next field starts empty.
			cellText.delete(0, cellText.length());
		}

		public override void  buildSection(ElementSection elem)
		{
			fieldData.sectionBreak(elem, - 1);
		}

		public override bool build(Element elem)
		{
			// Only story 0, the main document, is exported; false skips the element.
			if (getDocIterator().getStory() == 0)
				return true;
			return false;
		}

		public override void  buildTable(ElementTable elem)
		{
			// Text gathered before a top-level table is written as its own record first, so it
			// doesn't merge into the first cell.
			if (tableDepth == 0)
			{
				if (cellText.length() != 0)
				{
					writeOutCell();
					@out.write(proc.getNewline());
				}
			}
			tableDepth++;
		}

		public override void buildTableEnd(ElementTableEnd elem)
		{
			tableDepth--;
		}

		public override void buildRow(ElementRow elem)
		{
			// cellInd counts the cells already written in the current top-level row.
			if (tableDepth == 1)
				cellInd = 0;
		}

		public override void buildRowEnd(ElementRowEnd elem)
		{
			if (tableDepth == 1)
			{
				@out.write(proc.getNewline());
			}
		}

		public override void  buildCell(ElementCell elem)
		{
			// Cells of nested tables are ignored, so their text joins the buffer of the outer
			// cell.
			if (tableDepth != 1)
				return ;

			// The separator goes before every cell except the first, so a row of n cells has n-1
			// separators.
			if (cellInd != 0)
				@out.write(proc.getCellSeparator());
			cellInd++;
			cellStarting = true;
		}

		public override void  buildCellEnd(ElementCellEnd elem)
		{
			if (tableDepth != 1)
				return ;
			writeOutCell();
			cellStarting = false;
		}

		public override void  buildEoln(ElementEoln elem)
		{
			cellText.append("\r\n");
		}

		public override void  buildPara(ElementPara elem, ElementChar nextChar)
		{
			// The first paragraph call is skipped when no text has been gathered yet, which avoids
			// a leading empty record.
			if (docStarting)
			{
				docStarting = false;
				if (cellText.length() == 0)
					return ;
			}

			// Outside tables each paragraph call ends a record. An empty paragraph therefore
			// yields an empty line.
			if (tableDepth == 0)
			{
				writeOutCell();
				@out.write(proc.getNewline());
				return ;
			}

			// don't count first paragraph or an empty paragraph at end of cell
			if (!cellStarting)
				cellText.append("\r\n");
			cellStarting = false;
		}

		public override void  buildText(ElementDisplay elem)
		{
			cellText.append(elem.getText());
		}

		public override void  buildEof()
		{
			// Text left after the last paragraph or table is written as a final record.
			if (cellText.length() > 0)
			{
				writeOutCell();
				@out.write(proc.getNewline());
			}

			// The writer is only flushed here. It is not closed in this method.
			@out.flush();
			base.buildEof();
		}

		protected internal bool docStarting = true;

		protected internal bool cellStarting = true;

		/// <summary>current table depth. *
		/// </summary>
		protected internal int tableDepth = 0;

		protected internal Io.BufferedWriter @out;

		private ProcessCsvAPI proc;
		private ElementField.FieldData fieldData;

		private int cellInd;
		/// <summary>
		/// Holds the text of the current field until writeOutCell writes and clears it.
		/// </summary>
		protected internal java.lang.StringBuffer cellText;
		internal string singleQuote;
		internal string doubleQuote;
	}
}
