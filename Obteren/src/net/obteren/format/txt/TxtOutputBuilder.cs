/*
 * Renders a document as plain text: each text element goes at a character column worked out from
 * its twip x position, into line buffers held per page, and pages are written out oldest first. A
 * director calls the build methods in document order. Paragraph and line ends move the y line
 * counter down, text is placed by buildString, and section breaks, page breaks and row ends flush
 * the oldest buffered page through processPageBreak. Table rows record the page index they began
 * on through setObject/getObject, so every cell starts on that page and line, and the next row
 * goes below the tallest cell. Header and footer bodies run through a nested director between
 * saveState and restoreState, which must pair like a stack.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using Array = java.lang.reflect.Array;
using ThreadDeath = java.lang.ThreadDeath;
using Math = java.lang.Math;
using DateFormat = java.text.DateFormat;
using DecimalFormat = java.text.DecimalFormat;
using SimpleDateFormat = java.text.SimpleDateFormat;
using ArrayList = java.util.ArrayList;
using Date = java.util.Date;
using Hashtable = java.util.Hashtable;
using List = java.util.List;
using TimeZone = java.util.TimeZone;

namespace net.obteren.format.txt
{
	
	
	public partial class TxtOutputBuilder:OutputBuilder
	{
		/// <summary>
		/// Width of one character column in twips. This and the two heights below are static and
		/// are overwritten by every constructor, so all instances use the values measured last.
		/// </summary>
		private static int POINTS_CHAR = 144; // twips
		/// <summary>
		/// Height of ascent plus descent of the measured font, in twips.
		/// </summary>
		private static int TWIPS_COURIER_HT = 313;
		/// <summary>
		/// Height of one text line including leading, in twips; it sets how many lines a page holds
		/// and how margins convert to line counts.
		/// </summary>
		private static int TWIPS_LINE_HT = 313;
		
		/// <summary>
		/// Receives all rendered text, encoded with the charset chosen in the constructor.
		/// </summary>
		private java.io.BufferedWriter @out;
		
		private net.obteren.document.Document doc;
		
		/// <summary>
		/// The last paragraph or line-end element seen.
		/// </summary>
		private net.obteren.document.element.ElementLine lineOn;

		/// <summary>the section in force (its headers and footers) </summary>
		private net.obteren.document.element.ElementSection sectOn;

		/// <summary>the paragraph being written </summary>
		private net.obteren.document.element.ElementPara paraOn;

		/// <summary>the tab the text after it is aligned on; null when none </summary>
		private net.obteren.document.element.ElementTab tabOn;

		/// <summary>the char formatting in force </summary>
		private net.obteren.document.element.ElementChar charState;
		
		/// <summary>
		/// Nesting level of tables; 0 outside any table, and buildRowEnd relies on 1 meaning the
		/// outermost table.
		/// </summary>
		private int tableDepth;
		
		/// <summary>
		/// Page and section counters used to pick which header and footer apply.
		/// </summary>
		private net.obteren.document.element.field.ElementField.FieldData fieldData;
		
		/// <summary>for page oriented outputs, the current page being generated </summary>
		private int pageOn;
		/// <summary>list of TextLine[]; 1 TextLine[] per page</summary>
		private net.obteren.document.ListWrapper pages;
		/// <summary>current y position </summary>
		private int y;
		/// <summary>y at start of current row in table (if tableDepth&gt;0)</summary>
		private int rowYPos;
		/// <summary>max lines in row (so far)</summary>
		private int maxLinesInRow;
		
		/// <summary>lines in current cell (so far) - only used when inside table </summary>
		private int linesInCell;
		
		/// <summary>list of State for levels we currently have pushed</summary>
		private net.obteren.document.ListWrapper state;
		/// <summary>
		/// Picks the output charset, measures the font to set the column width and line height,
		/// creates the first page buffer, and then runs the first header and footer if they are
		/// enabled. The page must exist before headerAndFooter, because buildString reads
		/// pages.get(pageOn).
		/// </summary>
		[LineNumberTable(new byte[]{ 84, 234, 159, 164, 167, 231, 72, 231, 72, 103, 103, 231, 
				75, 235, 125, 209, 187, 113, 130, 102, 130, 204, 114, 103, 182, 104, 
				121, 117, 100, 116, 100, 148, 127, 6, 127, 15, 159, 7, 107, 114, 
				103, 103, 135, 150, 109, 134, 104 }), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TxtOutputBuilder(net.obteren.document.Document document, java.io.OutputStream file, net.obteren.xmlreport.ProcessTxt process):base(process, document)
		{
			this.tabOn = null;
			tableDepth = 0;
			pageOn = 0;
			rowYPos = 0;
			maxLinesInRow = 0;
			linesInCell = 0;
			state = new net.obteren.document.ListWrapper();
			this.sectOn = document.getHeader().getSection();
			System.String charset;
			// Charset codes 1 and 3 take the document's own codepage, 2 forces UTF-16, and any
			// other value is itself translated as a codepage.
			switch (process.getCharset())
			{
				
				case 1: 
				case 3: 
					charset = net.obteren.util.CharsetTranslate.getCharsetName(document.getHeader().getCodepage());
					break;
				
				case 2: 
					charset = "utf-16";
					break;
				
				default: 
					charset = net.obteren.util.CharsetTranslate.getCharsetName(process.getCharset());
					break;
				
			}
			this.@out = new java.io.BufferedWriter(net.obteren.env.ObjectFactory.createOutputStreamWriter(file, charset));
			
			this.doc = document;
			// dummy character to get us started
			this.charState = new net.obteren.document.element.ElementChar(document.getHeader());
			
			// calculate how long each line is and save it
			net.obteren.xmlreport.TextFormatter gen = new net.obteren.xmlreport.TextFormatter(0, null);
			// Font size arrives in twentieths of a point and is floored at 6pt, e.g. 200 gives
			// 10pt, while 80 would give 4pt and becomes 6pt.
			float ptSize = (float) Math.max(6, (float) (process.getFontSize() / 20.0));
			// Ten digits are laid out so the average advance gives a monospaced column width; if
			// the requested font yields no layout, Courier New and then Courier are tried.
			net.obteren.xmlreport.TextBlockLayout layout = gen.getLayout("0123456789", process.getFont(), ptSize, 3);
			if (layout == null)
			{
				layout = gen.getLayout("0123456789", "Courier New", ptSize, 3);
				if (null == layout)
					layout = gen.getLayout("0123456789", "Courier", ptSize, 3);
			}
			// Layout metrics are in points, and multiplying by 20 converts them to twips.
			TWIPS_COURIER_HT = IKVM.Runtime.ByteCodeHelper.d2i(((float) (layout.getAscent() + layout.getDescent())) * 20.0);
			TWIPS_LINE_HT = IKVM.Runtime.ByteCodeHelper.d2i((((float) (layout.getAscent() + layout.getDescent())) + layout.getLeading()) * 20.0);
			// Advance covers ten characters, so e.g. a 6pt advance gives 6*20/10 = 12 twips per
			// column.
			POINTS_CHAR = IKVM.Runtime.ByteCodeHelper.d2i((layout.getAdvance() * 20.0) / 10.0);
			
			// get ready to start writing
			this.pages = new net.obteren.document.ListWrapper();
			this.pages.add(makePage());
			
			this.paraOn = null;
			this.lineOn = null;
			this.tabOn = null;
			this.fieldData = new net.obteren.document.element.field.ElementField.FieldData(doc.getHeader());
			if (getProcess().isShowHeaders())
			{
				headerAndFooter();
			}
			gen.close();
		}

		/// <summary>
		/// Allocates one page of empty lines: the paper height divided by the line height, rounded
		/// up, plus one spare line. E.g. 15840 twips at 313 per line gives (15840+312)/313 = 51, so
		/// 52 lines.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{ 160, 84, 127, 20, 103, 102, 41, 134 })]
		private TextLine[] makePage()
		{
			int lineCount = (doc.getHeader().getSection().getPaperHeight().getValue() + TWIPS_LINE_HT - 1) / TWIPS_LINE_HT + 1;
			TextLine[] lines = new TextLine[lineCount];
			for (int i = 0; i < lineCount; i++)
				lines[i] = new TextLine();
			return lines;
		}
		// convert process to our class
		[LineNumberTable(184)]
		private net.obteren.xmlreport.ProcessTxt getProcess()
		{
			return (net.obteren.xmlreport.ProcessTxt) proc;
		}

		[MethodImpl(MethodImplOptions.NoInlining), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" }), LineNumberTable(new byte[]{ 160, 124, 127, 4, 191, 4, 166, 109, 104, 107, 120, 135, 109, 104, 107, 120, 167, 102, 110 })]
		private void  headerAndFooter()
		{
			// Header and footer indices depend on the current document page and on whether this is
			// the section's first page.
			System.Int32 headerIndex = sectOn.getIndex(fieldData.getDocPageOn(), true, fieldData.isSectionFirstPage());
			System.Int32 footerIndex = sectOn.getIndex(fieldData.getDocPageOn(), false, fieldData.isSectionFirstPage());
			// The nested director changes paraOn, lineOn, tabOn, charState and related fields, so
			// they are snapshotted here and put back after both bodies have run.
			saveState();
			net.obteren.document.PageHeader hDoc = sectOn.getHeader(headerIndex);
			if (hDoc.exists())
			{
				// Each body starts from a fresh ElementChar instead of the body text's formatting
				// in force.
				this.charState = new net.obteren.document.element.ElementChar();
				OutputDirector dir = new OutputDirector(hDoc.getBody(), this, sectOn);
				dir.buildNoEof(true);
			}
			hDoc = sectOn.getHeader(footerIndex);
			if (hDoc.exists())
			{
				this.charState = new net.obteren.document.element.ElementChar();
				OutputDirector dir = new OutputDirector(hDoc.getBody(), this, sectOn);
				dir.buildNoEof(true);
			}
			restoreState();
			// Advances the field counters only after the header and footer have been processed for
			// the page.
			fieldData.pageBreak(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" }), LineNumberTable(new byte[]{ 161, 49, 127, 3, 114, 135, 109, 114, 109, 104 })]
		private void  processPageBreak()
		{
			writePage((TextLine[]) pages.removeFirst(), y, false);
			// Moves pageOn down with the removed first page, never below 0, so it still points at
			// the same buffered page.
			pageOn = Math.max(0, pageOn - 1);
			y = 0;
			
			// At least one page must stay buffered, because buildString indexes pages by pageOn.
			if (pages.size() == 0)
				pages.add(makePage());
			
			if (getProcess().isShowHeaders())
			{
				headerAndFooter();
			}
		}
		
		internal partial class State:java.lang.Object
		{
			/// <summary>
			/// Snapshot of the builder's position taken by saveState. It does not capture y,
			/// rowYPos, maxLinesInRow or linesInCell, so those carry through a save and restore
			/// unchanged.
			/// </summary>
			[LineNumberTable(new byte[]{ 35, 111, 108, 108, 108, 108, 108, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
			internal State(TxtOutputBuilder builder)
			{
				this.builder = builder;
				this._paraOn = builder.paraOn;
				this._lineOn = builder.lineOn;
				this._tabOn = builder.tabOn;
				this._charState = builder.charState;
				this._pageOn = builder.pageOn;
				this._tableDepth = builder.tableDepth;
			}
			
			private net.obteren.document.element.ElementPara _paraOn;
			private net.obteren.document.element.ElementTab _tabOn;
			private net.obteren.document.element.ElementChar _charState;
			private net.obteren.document.element.ElementLine _lineOn;
			private int _pageOn, _tableDepth;
			internal TxtOutputBuilder builder;
			
			/// <summary>
			/// Writes every captured field back onto the owning builder.
			/// </summary>
			[LineNumberTable(new byte[]{ 45, 114, 114, 114, 114, 114, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
			virtual internal void  restore()
			{
				this.builder.paraOn = this._paraOn;
				this.builder.lineOn = this._lineOn;
				this.builder.tabOn = this._tabOn;
				this.builder.charState = this._charState;
				this.builder.pageOn = this._pageOn;
				this.builder.tableDepth = this._tableDepth;
			}
		}

		/// <summary>
		/// Pushes a snapshot after the base class has saved its own state.
		/// </summary>
		[LineNumberTable(new byte[]{ 56, 102, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void saveState()
		{
			base.saveState();
			// save our state
			state.add(new State(this));
		}

		/// <summary>
		/// Pops the most recent snapshot, so saves and restores must nest.
		/// </summary>
		[LineNumberTable(new byte[]{ 61, 102, 113, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void restoreState()
		{
			base.restoreState();
			// restore our state
			State s = (State) state.removeLast();
			s.restore();
		}
		
		/// <summary>
		/// One output line. xAdd is how many columns the text on this line has drifted right of the
		/// element positions, because inserted text was longer than its element.
		/// </summary>
		internal class TextLine:java.lang.Object
		{
			internal java.lang.StringBuffer line;
			internal int xAdd;
			[LineNumberTable(new byte[]{ 18, 104, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
			internal TextLine()
			{
				this.line = new java.lang.StringBuffer();
				this.xAdd = 0;
			}
		}

		/// <summary>
		/// Writes the lines of one page between start and end, dropping the first x columns of each
		/// line. A form feed follows when page breaks are on and this is not the last page.
		/// </summary>
		[LineNumberTable(new byte[]{ 159, 34, 66, 98, 98, 163, 114, 127, 13, 127, 8, 127, 32, 137, 100, 168, 104, 113, 99, 226, 61, 232, 69, 107, 113, 101, 226, 61, 232, 71, 112, 107, 112, 98, 227, 61, 232, 71, 104, 112, 106, 115, 101, 240, 59, 232, 72, 112, 114 }), MethodImpl(MethodImplOptions.NoInlining), ThrowsAttribute(new string[]{ "java.io.IOException" })]
		private void  writePage(TextLine[] lines, int maxLen, bool lastPage)
		{
			int ps = lastPage ? 1 : 0;
			int start = 0;
			int x = 0;
			int end = lines.Length;
			// When render-extent bit 1 is set, margins limit the output: e.g. a 1440-twip top
			// margin at 313 per line gives start (1440+156)/313 = 5.
			if ((getProcess().getRenderExtent() & 1) != 0)
			{
				start = (doc.getHeader().getSection().getMarginTop() + TWIPS_LINE_HT / 2) / TWIPS_LINE_HT;
				x = ptsToPos(doc.getHeader().getSection().getMarginLeft(fieldData.getDocPageOn()));
				end = (doc.getHeader().getSection().getPaperHeight().getValue() - doc.getHeader().getSection().getMarginBottom()) / TWIPS_LINE_HT;
				end = Math.min(lines.Length, end);
			}
			// maxLen is the count of lines actually filled; it caps end.
			if (maxLen != - 1)
				end = Math.min(end, maxLen);
			
			// trim off empty at beginning
			for (int i = 0; i < start; i++)
			{
				// Margin trimming never drops text: start moves back to the first non-empty line
				// that lies inside the top margin.
				if (lines[i].line.length() > 0)
				{
					start = i;
					break;
				}
			}
			// trim off empty at end
			for (int i = lines.Length - 1; i >= end; i--)
			{
				// Likewise, end moves forward to include the last non-empty line that lies past
				// the bottom limit.
				if (lines[i].line.length() > 0)
				{
					end = i + 1;
					break;
				}
			}
			// trim off empty at end on pages w/o page break
			if (ps != 0 || getProcess().isBreakPage())
			{
				// If the page's last line is empty, end is reset to one past the last non-empty
				// line, or to 1 when every line from index 1 on is empty; this replaces the
				// earlier end.
				for (int i = lines.Length - 1; i > 0; i --)
				{
					if (lines[i].line.length() > 0)
						break;
					end = i;
				}
			}
			
			for (int i = start; i < end; i++)
			{
				System.String line = lines[i].line.toString();
				// Lines no longer than the left-margin column contribute nothing but their line
				// break.
				if (x < line.Length)
					@out.write(line.Substring(x));
				// Lines are ended with CRLF regardless of the platform.
				if (i <= maxLen)
					@out.write("\r\n");
			}
			if (ps == 0 && getProcess().isBreakPage())
				@out.write("\f");
		}
		
		/// <summary>
		/// Converts twips to a character column, rounding to nearest: at 144 twips per column, 1800
		/// twips gives (1800+72)/144 = 13.
		/// </summary>
		[LineNumberTable(618)]
		private int ptsToPos(int twips)
		{
			return (twips + POINTS_CHAR / 2) / POINTS_CHAR;
		}

		/// <summary>
		/// Appends text to the current line at the column of elem. When text differs in length from
		/// the element's own text, the extra or missing characters are taken up according to the
		/// alignment. Only the main story is written, and hidden text is skipped.
		/// </summary>
		[LineNumberTable(new byte[]{ 161, 182, 109, 161, 109, 129, 124, 137, 103, 212, 116, 135, 127, 2, 153, 178, 99, 191, 6, 111, 130, 102, 101, 114, 130, 100, 229, 69, 101, 140, 107, 204, 106, 105, 41, 200, 127, 8, 104, 193, 109, 53, 136 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		private void  buildString(net.obteren.document.element.ElementDisplay elem, System.String text)
		{
			// we don't write in footer - we were only called to process size
			if (getDocIterator().getStory() != 0)
				return ;
			
			// very quick page because it is a lot of work to measure width for invisible characters
			if (charState.isHidden())
				return ;
			
			// Writes into line y of the page pageOn points at.
			TextLine[] lineAry = (TextLine[]) pages.get(pageOn);
			TextLine line = lineAry[y];
			java.lang.StringBuffer sb = line.line;
			
			// compare what we have to what it ought to be
			int dif = ptsToPos(elem.getXPos()) + line.xAdd;
			// For example, if text is 4 characters longer than the element, len is 4.
			int len = text.Length - elem.getText().Length; // how much longer string is than the element
			if (len != 0)
			{
				int align;
				// The paragraph alignment is used unless it is left and a tab is in force; in that
				// case the tab stop's alignment governs.
				if ((paraOn.getProps().getCalculatedAlignment().getValue() != 'l') || (tabOn == null))
					align = paraOn.getProps().getCalculatedAlignment().getValue();
				else
					align = tabOn.getAttributes().getTabStop();
				
				int self = 0;
				// default/left no change, center all new characters added on right, right all added to left
				if (align == 'c')
				{
					// Centred example with len 4: the text starts 2 columns earlier, 2 characters
					// come off the line's start, and later elements on the line shift right by 2.
					self = len / 2;
					dif -= self;
					line.xAdd += len - self;
				}
				else if (align == 'r')
				{
					// Right aligned: all the extra width goes to the left, so the start column
					// moves back by len and later elements do not shift.
					self = len;
					dif -= len;
				}
				else if (align == 'j' || align == 'l')
				{
					// Left or justified: the text keeps its column and everything after it shifts
					// right by len.
					line.xAdd += len;
				}
				
				// add or remove the difference so that we lign up
				if (self > 0)
				{
					// left shift - wipe characters off left side
					sb.delete(0, self);
				}
				else
				{
					// right shift - insert spaces
					for (int i = self; i < 0; i++)
					{
						// A negative self (text shorter than its element) inserts that many spaces
						// at the line's start.
						sb.insert(0, ' ');
					}
				}
			}
			
			// pad left with spaces
			int pad = dif - sb.length();
			// Pads with spaces up to the target column; if the line is already past it, the text
			// is appended directly with no overlap.
			for (int i = 0; i < pad; i++)
				sb.append(' ');
			
			// Add us, and any changed text after us, to our line
			if (doc.getHeader().getFont(charState.getFullyPopulatedFont().getAscii()).getCodepage() != 0)
				sb.append(text);
			else
			{
				// For fonts whose codepage is 0, each character is reduced to its low 8 bits
				// before it is appended.
				for (int i = 0; i < text.Length; i++)
				{
					sb.append((char) (text[i] & 0xff));
				}
			}
		}

		protected internal override bool isPageOriented()
		{
			return true;
		}

		/// <summary>
		/// A new section changes which headers apply and updates the field counters; a section with
		/// a page-break flag also flushes the current page.
		/// </summary>
		[LineNumberTable(new byte[]{ 160, 111, 167, 141, 104, 104 }), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildSection(net.obteren.document.element.ElementSection elem)
		{
			sectOn = elem;
			fieldData.sectionBreak(elem, - 1);
			if (elem.getPageBreak() != 0)
				processPageBreak();
		}

		/// <summary>
		/// Story 2 is never processed; other non-main stories are processed only when headers are
		/// shown; the main story always is.
		/// </summary>
		[LineNumberTable(new byte[]{ 160, 160, 110, 130, 122, 162 }), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public bool build(net.obteren.document.element.Element elem)
		{
			if (getDocIterator().getStory() == 2)
				return false;
			return !(getProcess().isShowHeaders()) && getDocIterator().getStory() != 0?false:true;
		}

		[LineNumberTable(new byte[]{ 160, 179, 110 }), ThrowsAttribute(new string[]{ "java.io.IOException" })]
		override public void buildTable(net.obteren.document.element.table.ElementTable elem)
		{
			// Depth rises here and falls in buildTableEnd, which asserts it never goes below 0.
			tableDepth++;
		}

		[LineNumberTable(new byte[]{ 160, 191, 110, 115 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildTableEnd(net.obteren.document.element.table.ElementTableEnd elem)
		{
			tableDepth--;
			net.obteren.util.AssertException._assert(tableDepth >= 0);
		}

		/// <summary>
		/// The first row starts at the current line, and every later row starts below the tallest
		/// cell of the row before, e.g. rowYPos 10 with a 3-line tallest cell gives 13.
		/// </summary>
		[LineNumberTable(new byte[]{ 160, 206, 158, 103, 135, 115 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildRow(net.obteren.document.element.table.ElementRow elem)
		{
			// if first row, then everyone starts here
			int yPos = elem.getRowIndex() == 0?y:rowYPos + maxLinesInRow;
			rowYPos = yPos;
			// max lines in row (so far)
			maxLinesInRow = 0;
			// Records the row's starting page so that each cell, cell end and row end can return
			// to it.
			setObject(java.lang.Integer.valueOf(pageOn));
		}

		[LineNumberTable(new byte[]{ 160, 223, 174, 108, 172, 105, 110, 200, 109, 161, 105, 110, 115, 114, 193, 104 }), MethodImpl(MethodImplOptions.NoInlining), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" })]
		override public void buildRowEnd(net.obteren.document.element.table.ElementRowEnd elem)
		{
			net.obteren.util.AssertException._assert(tableDepth > 0);
			// Cells may have advanced pageOn, so it is reset to the page the row began on.
			java.lang.Integer page = (java.lang.Integer) getObject();
			pageOn = page.intValue();
			// end of row - start on new line
			// are there other tables?
			if (tableDepth == 1)
			{
				// yes, so we thought would all be on one page, but no longer the case
				while (pages.size() > 1)
				{
					// At the end of an outermost row, every buffered page except the last is
					// written out; each processPageBreak also moves pageOn down by one.
					processPageBreak();
				}
			}
			if (elem.getRow().getBreakAfter() != 0)
			{
				// end of row - start on new line
				if (tableDepth > 1)
				{
					// break in nested table is interpreted as a page break
					pageOn ++;
					// In a nested table a row break moves to the next buffered page, creating it
					// if needed, without writing anything.
					if (pages.size() <= pageOn)
						pages.add(makePage());
				}
				else
				{
					// break out of table is just an end of line
					processPageBreak();
				}
			}
		}

		[LineNumberTable(new byte[]{ 161, 3, 108, 140, 103, 108 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildCell(net.obteren.document.element.table.ElementCell elem)
		{
			java.lang.Integer page = (java.lang.Integer) getObject();
			pageOn = page.intValue();
			// Each cell starts on the row's first line and page, and counts its own lines from
			// zero.
			y = rowYPos;
			linesInCell = 0;
		}

		[LineNumberTable(new byte[]{ 161, 18, 108, 140, 110, 108 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildCellEnd(net.obteren.document.element.table.ElementCellEnd elem)
		{
			java.lang.Integer page = (java.lang.Integer) getObject();
			pageOn = page.intValue();
			// Keeps the tallest cell count so the next row starts below it.
			if (linesInCell > maxLinesInRow)
				maxLinesInRow = linesInCell;
		}

		[LineNumberTable(new byte[]{ 161, 35, 105, 110, 115, 114, 193, 114, 104 }), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildBreak(net.obteren.document.element.ElementBreak elem)
		{
			// Break type 3 moves to the next buffered page, creating it if needed, without writing
			// anything; PAGE_BREAK and type 2 flush a page; any other type is ignored.
			if (elem.getBreakType() == 3)
			{
				++pageOn;
				if (pages.size() <= pageOn)
					pages.add(makePage());
			}
			else if ((elem.getBreakType() == net.obteren.document.element.ElementBreak.PAGE_BREAK) || (elem.getBreakType() == 2))
			{
				processPageBreak();
			}
		}

		[LineNumberTable(new byte[]{ 161, 118, 110 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildChar(net.obteren.document.element.ElementChar elem)
		{
			// Merges the new formatting into the char state in force rather than replacing the
			// object.
			charState.assign(elem);
		}

		[LineNumberTable(new byte[]{ 161, 129, 103, 142, 105, 110 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildEoln(net.obteren.document.element.ElementEoln elem)
		{
			this.lineOn = elem;
			y++;
			// y advances for every line end; linesInCell only counts when the element has a parent
			// of type 2.
			if (elem.getParentOfType(2) != null)
				linesInCell++;
		}

		[LineNumberTable(new byte[]{ 161, 145, 103, 103, 103, 142, 105, 110 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildPara(net.obteren.document.element.ElementPara elem, net.obteren.document.element.ElementChar nextChar)
		{
			// A new paragraph clears any tab alignment and moves to the next line.
			this.paraOn = elem;
			this.lineOn = elem;
			this.tabOn = null;
			y ++;
			if (elem.getParentOfType(2) != null)
				linesInCell++;
		}

		[LineNumberTable(460), ThrowsAttribute(new string[]{ "java.io.IOException" })]
		override public void buildTab(net.obteren.document.element.ElementTab elem)
		{
			// Text after this tab uses the tab stop's alignment in buildString until the next
			// paragraph.
			this.tabOn = elem;
		}

		[LineNumberTable(new byte[]{ 161, 177, 111 }), ThrowsAttribute(new string[]{ "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildText(net.obteren.document.element.ElementDisplay elem)
		{
			// Passing the element's own text makes the length difference 0, so only padding and
			// placement apply.
			buildString(elem, elem.getText());
		}

		/// <summary>
		/// Writes every buffered page in order and then flushes the writer before the base class
		/// finishes.
		/// </summary>
		[LineNumberTable(new byte[]{ 162, 4, 113, 118, 131, 109, 117, 134, 121, 133, 139, 104 }), ThrowsAttribute(new string[]{ "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.format.TemplateParseException" }), MethodImpl(MethodImplOptions.NoInlining)]
		override public void buildEof()
		{
			// write what we have built out
			while (pages.size() > 0)
			{
				TextLine[] lines = (TextLine[]) pages.removeFirst();
				// remove any empty lines at end of page
				int max = lines.Length;
				// Only the final page has its trailing empty lines dropped; earlier pages keep
				// their full length.
				if (pages.size() == 0)
				{
					for (;max > 0 && lines[max - 1].line.length() == 0; max--)
						;
				}
				// The lastPage flag suppresses the form feed after the final page.
				writePage(lines, max, pages.size() == 0);
			}
			@out.flush();
			
			base.buildEof();
		}
	}
}
