using IKVM.Attributes;
using java.io;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.format.htm
{
	/// <summary>
	/// The part of the HTML writers shared by the legacy (font tag) and the CSS builder: the output
	/// streams, the document head and tail, the stack of open tags that closes them in order, text,
	/// tabs, breaks, links, bookmarks, tables, rows, cells and pictures. A subclass writes the
	/// paragraph and character markup and the styles.
	/// </summary>
	public abstract class BaseOutputBuilder : OutputBuilder
	{
		// The kinds of tag on the stack; popStack closes every tag above the nearest one of a kind.
		internal const int TAG_TABLE = 2;
		internal const int TAG_ROW = 3;
		internal const int TAG_CELL = 4;
		internal const int TAG_FONT = 5;
		internal const int TAG_LINK = 6;
		internal const int TAG_LIST_ITEM = 7;
		internal const int TAG_ORDERED_LIST = 8;
		internal const int TAG_PARA = 9;
		internal const int TAG_SPAN = 10;
		internal const int TAG_BOOKMARK = 11;
		internal const int TAG_CENTER = 12;
		internal const int TAG_UNORDERED_LIST = 17;
		internal const int TAG_CHAR = 19;

		/// <summary>The legacy builder's cell.</summary>
		internal static readonly HtmTag CELL_TAG = new HtmTag(TAG_CELL, "<td>", "</td>");

		/// <summary>The legacy builder's font.</summary>
		internal static readonly HtmTag FONT_TAG = new HtmTag(TAG_FONT, "<font>", "</font>");

		/// <summary>The legacy builder's list item.</summary>
		internal static readonly HtmTag LIST_ITEM_TAG = new HtmTag(TAG_LIST_ITEM, "<li>", "</li>");

		/// <summary>The legacy builder's numbered list.</summary>
		internal static readonly HtmTag ORDERED_LIST_TAG = new HtmTag(TAG_ORDERED_LIST, "<ol>", "</ol>");

		/// <summary>The legacy builder's bulleted list.</summary>
		internal static readonly HtmTag UNORDERED_LIST_TAG = new HtmTag(TAG_UNORDERED_LIST, "<ul>", "</ul>");

		/// <summary>The legacy builder's centred paragraph.</summary>
		internal static readonly HtmTag CENTER_TAG = new HtmTag(TAG_CENTER, "<center>", "</center>");

		private static readonly Logger log = Logger.getLogger(ikvm.@internal.ClassLiteral<BaseOutputBuilder>.Value);

		/// <summary>
		/// A paragraph. The legacy builder separates paragraphs with a &lt;p&gt; written when the
		/// next one starts and closes nothing; the CSS builder writes its own start tag and closes
		/// each paragraph.
		/// </summary>
		protected internal HtmTag paraTag;

		protected internal HtmTag h1Tag = new HtmTag(TAG_PARA, "<h1>", "</h1>");
		protected internal HtmTag h2Tag = new HtmTag(TAG_PARA, "<h2>", "</h2>");
		protected internal HtmTag h3Tag = new HtmTag(TAG_PARA, "<h3>", "</h3>");
		protected internal HtmTag h4Tag = new HtmTag(TAG_PARA, "<h4>", "</h4>");
		protected internal HtmTag h5Tag = new HtmTag(TAG_PARA, "<h5>", "</h5>");
		protected internal HtmTag h6Tag = new HtmTag(TAG_PARA, "<h6>", "</h6>");
		protected internal HtmTag h7Tag = new HtmTag(TAG_PARA, "<h7>", "</h7>");
		protected internal HtmTag h8Tag = new HtmTag(TAG_PARA, "<h8>", "</h8>");
		protected internal HtmTag h9Tag = new HtmTag(TAG_PARA, "<h9>", "</h9>");
		protected internal HtmTag charTag = new HtmTag(TAG_SPAN, "<span>", "</span>");
		protected internal HtmTag tableTag = new HtmTag(TAG_TABLE, "<table>", "</table>");
		protected internal HtmTag rowTag = new HtmTag(TAG_ROW, "<tr>", "</tr>");
		protected internal HtmTag cellTag = new HtmTag(TAG_CELL, "<td>", "</td>");
		protected internal HtmTag listLiTag = new HtmTag(TAG_LIST_ITEM, "<li>", "</li>");
		protected internal HtmTag lstTag = new HtmTag(TAG_ORDERED_LIST, "<ol>", "</ol>");
		protected internal HtmTag ulTag = new HtmTag(TAG_UNORDERED_LIST, "<ul>", "</ul>");
		protected internal HtmTag linkTag = new HtmTag(TAG_LINK, "<a>", "</a>");

		/// <summary>Where the HTML goes; a cell's buffer while a top level cell is written with tags.</summary>
		protected internal BufferedWriter @out;

		/// <summary>The document's writer while @out is a cell's buffer.</summary>
		protected internal BufferedWriter mainOut;

		/// <summary>The buffer of the top level cell being written when tags are written.</summary>
		protected internal StringWriter cellOut;

		/// <summary>True for a whole HTML file, false for a fragment to put in another page.</summary>
		protected internal bool fullDoc;

		/// <summary>True while nothing has been written in the open paragraph.</summary>
		protected internal bool emptyPara;

		/// <summary>The paragraph that is open; it is closed when the next one starts.</summary>
		protected internal ElementPara prevPara;

		/// <summary>The character formatting in force in the output.</summary>
		protected internal ElementChar charState;

		protected internal int screenDPI = 96;

		/// <summary>The row being written.</summary>
		protected internal ElementRow rowOn;

		/// <summary>
		/// What the document holds: 1 paragraphs, 2 bulleted lists, 4 numbered lists, 8 tables, 16
		/// pictures. The CSS builder writes only the styles it needs.
		/// </summary>
		protected internal int elementsContainedMask;

		/// <summary>The open tags (TagChairPair), outermost first.</summary>
		protected internal java.util.List tagStack = new java.util.ArrayList();

		protected internal int tableDepth;

		/// <summary>The open tables, innermost on top.</summary>
		protected internal java.util.Stack tableOn = new java.util.Stack();

		private readonly OutputStream outStream;

		/// <summary>The pages of a report split into pages (ProcessHtml's list, one stream a page); null for one stream.</summary>
		private readonly java.util.List pages;

		/// <summary>What the first page has before its content (from the document type to the container), which each next page starts with.</summary>
		private byte[] pageHead;

		private bool headWritten;

		private string containerEnd = "";

		private int imageNum;

		protected internal BaseOutputBuilder(Document document, OutputStream file, ProcessHtml process) : base(process, document)
		{
			fullDoc = process.isFullFile();
			pages = process.getPages();
			outStream = pages == null ? file : newPageStream();
			@out = new BufferedWriter(new OutputStreamWriter(outStream, "UTF-8"));
			paraTag = process.getCssType() == ProcessHtmlAPI.CSS_NO ? new HtmTag(TAG_PARA, "<p>", "") : new HtmTag(TAG_PARA, "<p>", "</p>");
			charState = new ElementChar();
			emptyPara = true;
			elementsContainedMask = findElements(document);
		}

		private static int findElements(Document document)
		{
			int mask = 0;
			if (document.getBody() == null)
			{
				return mask;
			}
			DocIterator it = new DocIterator(document.getBody());
			while (it.hasNext())
			{
				Element elem = it.next();
				if (elem is ElementPara)
				{
					mask |= 1;
					ElementParaProps props = ((ElementPara)elem).getProps();
					if (props != null && props.isList())
					{
						mask |= props.getCalculatedListIndex() != null && isNumbered(document.getHeader(), props) ? 4 : 2;
					}
				}
				else if (elem is ElementTable)
				{
					mask |= 8;
				}
				else if (elem is ElementPict)
				{
					mask |= 16;
				}
			}
			return mask;
		}

		private static bool isNumbered(DocHeader header, ElementParaProps props)
		{
			ParaSubList sub = header.getSubListByIndex(props.getCalculatedListIndex().getIndex(), props.getCalculatedListLevel());
			return sub != null && sub.isNumbers();
		}

		private OutputStream newPageStream()
		{
			ByteArrayOutputStream page = new ByteArrayOutputStream();
			pages.add(page);
			return page;
		}

		/// <summary>A report split into pages is written page by page, from the laid out document.</summary>
		protected internal override bool isPageOriented()
		{
			return pages != null;
		}

		/// <summary>
		/// Ends the page being written (closing what is open in it) and starts the next one with
		/// the same head, where what was open at the break opens again.
		/// </summary>
		protected internal virtual void newPage()
		{
			writeHead();
			java.util.ArrayList open = new java.util.ArrayList(tagStack);
			popAll();
			@out.write(containerEnd);
			if (fullDoc)
			{
				@out.write("</body>\r\n</html>\r\n");
			}
			@out.flush();
			OutputStream page = newPageStream();
			page.write(pageHead);
			@out = new BufferedWriter(new OutputStreamWriter(page, "UTF-8"));
			for (int i = 0; i < open.size(); i++)
			{
				TagChairPair pair = (TagChairPair)open.get(i);
				@out.write(pair.tag.startTag);
				tagStack.add(pair);
			}
		}

		public virtual ProcessHtml getProcess()
		{
			return (ProcessHtml)proc;
		}

		public virtual BufferedWriter getOut()
		{
			return @out;
		}

		/// <summary>
		/// Only the main text and its footnotes are written: the page header goes at the top when
		/// the report asks for it (buildHeadEnd).
		/// </summary>
		public override bool build(Element elem)
		{
			return getDocIterator() == null || getDocIterator().getStory() != DocIterator.STORY_HEADER;
		}

		/// <summary>
		/// The head is written before the first element: the document type, html and head, the
		/// subclass's styles, then the body start.
		/// </summary>
		public override void preProcess(Element elem)
		{
			writeHead();
			base.preProcess(elem);
		}

		private void writeHead()
		{
			if (headWritten)
			{
				return;
			}
			headWritten = true;
			StringBuilder bldr = new StringBuilder();
			if (fullDoc)
			{
				bool xhtml = getProcess().getProperties().getBoolean("html.set-xhtml");
				if (xhtml)
				{
					bldr.append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
				}
				else
				{
					bldr.append("<!DOCTYPE html>\r\n<html>\r\n");
				}
				bldr.append("<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"").append(xhtml ? " />" : ">").append("\r\n");
				string title = doc.getHeader().getTitle();
				if (title != null && String.instancehelper_length(title) > 0)
				{
					bldr.append("<title>").append(escape(title)).append("</title>\r\n");
				}
			}
			buildHead(bldr);
			buildHeadEnd(bldr);
			if (bldr.length() > 0)
			{
				@out.write(bldr.toString());
			}
			if (pages != null)
			{
				@out.flush();
				pageHead = ((ByteArrayOutputStream)outStream).toByteArray();
			}
		}

		/// <summary>The styles in the head.</summary>
		protected internal virtual void buildHead(StringBuilder bldr)
		{
		}

		/// <summary>
		/// Ends the head and starts the body and its container, and writes it all out, so a
		/// subclass can then write into the body (as the page header).
		/// </summary>
		protected internal virtual void buildHeadEnd(StringBuilder bldr)
		{
			if (fullDoc)
			{
				bldr.append("</head>\r\n<body");
				buildBodyAttributes(bldr);
				bldr.append(">\r\n");
			}
			int before = bldr.length();
			buildContainerStart(bldr);
			if (String.instancehelper_contains(bldr.substring(before), CharSequence.Cast("<div")))
			{
				containerEnd = "</div>\r\n";
			}
			@out.write(bldr.toString());
			bldr.setLength(0);
		}

		protected internal virtual void buildBodyAttributes(StringBuilder bldr)
		{
		}

		protected internal virtual void buildContainerStart(StringBuilder bldr)
		{
		}

		/// <summary>Closes what is open and ends the document.</summary>
		public override void buildEof()
		{
			writeHead();
			popAll();
			prevPara = null;
			if (cellOut != null)
			{
				endCellBuffer();
			}
			@out.write(containerEnd);
			if (fullDoc)
			{
				@out.write("</body>\r\n</html>\r\n");
			}
			@out.flush();
			base.buildEof();
		}

		public override void close()
		{
			@out.flush();
		}

		/// <summary>
		/// Records an open tag (the caller has written its start); the character state in force is
		/// kept with it.
		/// </summary>
		protected internal virtual void pushTag(HtmTag tag)
		{
			tagStack.add(new TagChairPair(tag, new ElementChar(charState)));
		}

		/// <summary>
		/// Writes the start tags of tags that popStack closed and records them open again; their
		/// character state comes back with them.
		/// </summary>
		protected internal virtual void pushStack(ListWrapper tags)
		{
			java.util.Iterator it = tags.iterator();
			while (it.hasNext())
			{
				TagChairPair pair = (TagChairPair)it.next();
				@out.write(pair.tag.startTag);
				tagStack.add(pair);
				if (pair.chr != null)
				{
					charState = new ElementChar(pair.chr);
				}
			}
		}

		/// <summary>
		/// Closes the innermost open tag of a kind and every tag opened after it (writing their
		/// end tags). Returns the tags that were closed above it, outermost first, so they can be
		/// opened again with pushStack; null when dropAbove is set. Nothing happens (and an empty
		/// list comes back) when no tag of the kind is open.
		/// </summary>
		protected internal virtual ListWrapper popStack(int type, bool dropAbove)
		{
			ListWrapper above = new ListWrapper();
			int index = -1;
			for (int i = tagStack.size() - 1; i >= 0; i--)
			{
				if (((TagChairPair)tagStack.get(i)).tag.type == type)
				{
					index = i;
					break;
				}
			}
			if (index < 0)
			{
				return dropAbove ? null : above;
			}
			while (tagStack.size() > index)
			{
				TagChairPair pair = (TagChairPair)tagStack.remove(tagStack.size() - 1);
				@out.write(pair.tag.endTag);
				if (tagStack.size() > index)
				{
					above.add(0, pair);
				}
				else if (pair.chr != null)
				{
					// the state from before the tag opened
					charState = new ElementChar(pair.chr);
				}
			}
			return dropAbove ? null : above;
		}

		private void popAll()
		{
			while (tagStack.size() > 0)
			{
				TagChairPair pair = (TagChairPair)tagStack.remove(tagStack.size() - 1);
				@out.write(pair.tag.endTag);
			}
		}

		private bool isOpen(int type)
		{
			for (int i = tagStack.size() - 1; i >= 0; i--)
			{
				if (((TagChairPair)tagStack.get(i)).tag.type == type)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Before a run's own markup: the bold, italic, underline, strike and super/subscript
		/// tags of the run before are closed.
		/// </summary>
		protected internal virtual void buildCharBefore(ElementChar elem)
		{
			while (tagStack.size() > 0 && ((TagChairPair)tagStack.get(tagStack.size() - 1)).tag.type == TAG_CHAR)
			{
				TagChairPair pair = (TagChairPair)tagStack.remove(tagStack.size() - 1);
				@out.write(pair.tag.endTag);
			}
		}

		/// <summary>
		/// After a run's own markup: opens its bold, italic, underline, strike and
		/// super/subscript tags, and makes it the character state in force.
		/// </summary>
		protected internal virtual void buildCharAfter(ElementChar elem)
		{
			charState = new ElementChar(elem);
			if (elem.isBold())
			{
				openCharTag("<b>", "</b>");
			}
			if (elem.isItalic())
			{
				openCharTag("<i>", "</i>");
			}
			if (elem.getUnderline() != null && elem.getUnderline().getType() != UnderlineProperty.UNDER_NONE)
			{
				openCharTag("<u>", "</u>");
			}
			if (elem.getStrikeThrough() != null && elem.getStrikeThrough().intValue() != 0)
			{
				openCharTag("<s>", "</s>");
			}
			if (elem.getVertAlign() != null)
			{
				// 1 superscript, 2 subscript
				if (elem.getVertAlign().intValue() == 1)
				{
					openCharTag("<sup>", "</sup>");
				}
				else if (elem.getVertAlign().intValue() == 2)
				{
					openCharTag("<sub>", "</sub>");
				}
			}
		}

		private void openCharTag(string start, string end)
		{
			@out.write(start);
			tagStack.add(new TagChairPair(new HtmTag(TAG_CHAR, start, end), null));
		}

		protected internal virtual void buildCharStyle(ElementChar chr, StringBuilder styleBuf, bool lineBreaks)
		{
			buildCharStyle(chr, styleBuf, lineBreaks, 0);
		}

		/// <summary>
		/// The CSS of a run's font, size and colour; skipStyles bits 1, 2 and 4 leave each out.
		/// </summary>
		protected internal virtual void buildCharStyle(ElementChar chr, StringBuilder styleBuf, bool lineBreaks, int skipStyles)
		{
			string newLine = lineBreaks ? "\n" : " ";
			if ((skipStyles & 1) == 0)
			{
				styleBuf.append("font-family:").append(chr.getFontName()).append(";").append(newLine);
			}
			if ((skipStyles & 2) == 0)
			{
				styleBuf.append("font-size:").append(HtmlFontSizeConverters.TwipsToPts(chr.getCalculatedFontSize() * 10)).append(";").append(newLine);
			}
			if ((skipStyles & 4) == 0 && chr.getCalculatedForeColor() != null)
			{
				styleBuf.append("color:#").append(chr.getCalculatedForeColor().getValue()).append(";").append(newLine);
			}
		}

		/// <summary>
		/// The legacy font size (1 to 7) nearest a size in half points.
		/// </summary>
		protected internal virtual int getHtmlFontSize(int halfPoints)
		{
			int[] sizes = new int[] { 16, 20, 24, 28, 36, 48, 72 };
			for (int i = 0; i < sizes.Length - 1; i++)
			{
				if (halfPoints < (sizes[i] + sizes[i + 1]) / 2)
				{
					return i + 1;
				}
			}
			return 7;
		}

		/// <summary>Two hex digits of a colour part.</summary>
		protected internal virtual string hex00(int value)
		{
			string hex = Integer.toHexString(value & 0xff).ToUpper();
			return String.instancehelper_length(hex) < 2 ? "0" + hex : hex;
		}

		/// <summary>HTML text: &amp;, &lt;, &gt; and &quot; escaped.</summary>
		protected internal static string escape(string text)
		{
			StringBuilder buf = new StringBuilder();
			for (int i = 0; i < String.instancehelper_length(text); i++)
			{
				char ch = String.instancehelper_charAt(text, i);
				switch (ch)
				{
					case '&':
						buf.append("&amp;");
						break;
					case '<':
						buf.append("&lt;");
						break;
					case '>':
						buf.append("&gt;");
						break;
					case '"':
						buf.append("&quot;");
						break;
					default:
						buf.append(ch);
						break;
				}
			}
			return buf.toString();
		}

		/// <summary>
		/// Text of a run: escaped, runs of spaces kept with non-breaking spaces, tabs as em spaces
		/// and line breaks as &lt;br/&gt;.
		/// </summary>
		public override void buildText(ElementDisplay ed)
		{
			string text = ed.getText();
			if (text == null || String.instancehelper_length(text) == 0)
			{
				return;
			}
			if (charState != null && charState.isHidden())
			{
				return;
			}
			StringBuilder buf = new StringBuilder();
			bool prevSpace = false;
			for (int i = 0; i < String.instancehelper_length(text); i++)
			{
				char ch = String.instancehelper_charAt(text, i);
				switch (ch)
				{
					case ' ':
						buf.append(prevSpace || i == 0 ? "&nbsp;" : " ");
						prevSpace = !prevSpace;
						continue;
					case '\t':
						buf.append("&emsp;");
						break;
					case '\n':
						buf.append("<br/>");
						break;
					case '\r':
						break;
					case '&':
						buf.append("&amp;");
						break;
					case '<':
						buf.append("&lt;");
						break;
					case '>':
						buf.append("&gt;");
						break;
					default:
						buf.append(ch);
						break;
				}
				prevSpace = false;
			}
			@out.write(buf.toString());
			emptyPara = false;
		}

		public override void buildTab(ElementTab elem)
		{
			@out.write("&emsp;");
			emptyPara = false;
		}

		/// <summary>A line end of the template; the line ends of the layout (soft) are the browser's to make.</summary>
		public override void buildEoln(ElementEoln elem)
		{
			if (elem.getBreak() == 2)
			{
				return;
			}
			@out.write("<br/>\r\n");
		}

		/// <summary>
		/// Page and section breaks start the content after them on a new printed page; in a report
		/// split into pages they, and the page ends of the layout, start the next page.
		/// </summary>
		public override void buildBreak(ElementBreak elem)
		{
			if (pages != null && elem.getBreakType() >= 1 && elem.getBreakType() <= 3)
			{
				// a page ending between paragraphs ends the one before; one inside a paragraph
				// goes on with it on the next page
				if (!(elem.getParent() is ElementPara))
				{
					closePrevPara();
				}
				newPage();
			}
			else if (elem.getBreakType() == ElementBreak.PAGE_BREAK || elem.getBreakType() == 2)
			{
				@out.write("<br style=\"page-break-before:always\"/>\r\n");
			}
			else
			{
				@out.write("<br/>\r\n");
			}
		}

		public override void buildLink(ElementLink elem)
		{
			string url = elem.getUrl();
			if (url == null)
			{
				return;
			}
			string start = "<a href=\"" + (elem.getLinkType() != ElementLink.LINK_INTERNAL ? "" : "#") + escape(url) + "\">";
			@out.write(start);
			pushTag(new HtmTag(linkTag, start));
		}

		public override void buildLinkEnd(ElementLinkEnd elem)
		{
			if (isOpen(TAG_LINK))
			{
				ListWrapper above = popStack(TAG_LINK, false);
				pushStack(above);
			}
		}

		public override void buildMark(ElementMark elem)
		{
			string name = elem.getName();
			if (name != null && String.instancehelper_length(name) > 0)
			{
				@out.write("<a name=\"" + escape(name) + "\"></a>");
			}
		}

		/// <summary>A table of the legacy builder: its border and width as attributes.</summary>
		public override void buildTable(ElementTable elem)
		{
			closePrevPara();
			StringBuilder bldr = new StringBuilder("<table");
			ElementTableProps props = elem.getProps();
			if (props != null && props.getBorder() != null && !props.getBorder().isNil())
			{
				bldr.append(" border=\"1\"");
			}
			bldr.append(" cellspacing=\"0\">");
			@out.write("\r\n" + bldr.toString());
			pushTag(new HtmTag(tableTag, bldr.toString()));
			tableDepth++;
			tableOn.push(elem);
		}

		/// <summary>
		/// The paragraph left open before a table or the end of a cell is closed, with its list.
		/// </summary>
		protected internal virtual void closePrevPara()
		{
			if (prevPara == null)
			{
				return;
			}
			if (prevPara.getProps().isList())
			{
				if (isOpen(TAG_ORDERED_LIST) || isOpen(TAG_UNORDERED_LIST))
				{
					int index = -1;
					for (int i = 0; i < tagStack.size(); i++)
					{
						int type = ((TagChairPair)tagStack.get(i)).tag.type;
						if (type == TAG_ORDERED_LIST || type == TAG_UNORDERED_LIST)
						{
							index = i;
							break;
						}
					}
					if (index >= 0 && !containsTableAfter(index))
					{
						popStack(((TagChairPair)tagStack.get(index)).tag.type, true);
					}
				}
			}
			else
			{
				popStack(TAG_PARA, true);
			}
			@out.write("\r\n");
			prevPara = null;
		}

		private bool containsTableAfter(int index)
		{
			for (int i = index; i < tagStack.size(); i++)
			{
				int type = ((TagChairPair)tagStack.get(i)).tag.type;
				if (type == TAG_TABLE || type == TAG_CELL)
				{
					return true;
				}
			}
			return false;
		}

		public override void buildTableEnd(ElementTableEnd elem)
		{
			closePrevPara();
			popStack(TAG_TABLE, true);
			@out.write("\r\n");
			if (tableDepth > 0)
			{
				tableDepth--;
			}
			if (!tableOn.isEmpty())
			{
				tableOn.pop();
			}
			emptyPara = true;
		}

		public override void buildRow(ElementRow elem)
		{
			rowOn = elem;
			@out.write("\r\n<tr>");
			pushTag(rowTag);
		}

		public override void buildRowEnd(ElementRowEnd elem)
		{
			popStack(TAG_ROW, true);
		}

		/// <summary>A cell of the legacy builder.</summary>
		public override void buildCell(ElementCell elem)
		{
			if (elem.getVertMergeParent() != null)
			{
				return;
			}
			StringBuilder bldr = new StringBuilder("<td");
			if (elem.getNumHorzMerge() != 1)
			{
				bldr.append(" colspan=\"").append(elem.getNumHorzMerge()).append('"');
			}
			if (elem.getNumVertMerged() > 0)
			{
				bldr.append(" rowspan=\"").append(elem.getNumVertMerged()).append('"');
			}
			bldr.append(">");
			@out.write("\r\n" + bldr.toString());
			pushTag(new HtmTag(cellTag, bldr.toString()));
			emptyPara = true;
		}

		/// <summary>
		/// Closes the cell (with a paragraph left open in it) and, when the top level cell was
		/// written to its own buffer, hands the buffer to the document's writer.
		/// </summary>
		public override void buildCellEnd(ElementCellEnd elem)
		{
			if (!isOpen(TAG_CELL))
			{
				return;
			}
			ElementCell cell = elem.getCell();
			if (cell != null && cell.getVertMergeParent() != null)
			{
				return;
			}
			popStack(TAG_CELL, true);
			prevPara = null;
			if (cellOut != null)
			{
				endCellBuffer();
			}
		}

		private void endCellBuffer()
		{
			@out.flush();
			string content = cellOut.toString();
			@out = mainOut;
			cellOut = null;
			mainOut = null;
			@out.write(content);
		}

		/// <summary>A picture as an img element (the legacy builder).</summary>
		public override void buildPict(ElementPict pict)
		{
			string source = getImageSource(pict);
			if (source == null)
			{
				return;
			}
			RectangleInt pos = pict.getBlockPosition();
			@out.write("<img src=\"" + source + "\"");
			if (pos != null)
			{
				@out.write(" width=\"" + HtmlFontSizeConverters.TwipsToPixels(pos.getWidth(), screenDPI) + "\" height=\"" + HtmlFontSizeConverters.TwipsToPixels(pos.getHeight(), screenDPI) + "\"");
			}
			@out.write(">");
			emptyPara = false;
		}

		/// <summary>
		/// Where a picture's img element finds it: the bitmap inline as a data URL when images are
		/// embedded; else a file written to the image path set on the report (with the page's path
		/// to it), the next image stream the caller gave, or a bitmap kept with the report's images.
		/// </summary>
		protected internal virtual string getImageSource(ElementPict pict)
		{
			DocHeader header = doc.getHeader();
			int index = pict.getImageIndex();
			if (index < 0 || index >= header.getNumPictures())
			{
				return null;
			}
			DocHeader.PictData data = header.getPicture(index);
			byte[] bytes = data.getData();
			if (bytes == null)
			{
				return null;
			}
			int type = data.getBitmapType();
			if (type == HtmlImage.BITMAP_UNKNOWN)
			{
				type = HtmlImage.BITMAP_PNG;
			}
			ProcessHtml process = getProcess();
			imageNum++;
			if (process.getFilePath() != null && !process.isEmbedImages())
			{
				string name = process.getFilePrefix() + imageNum + "." + HtmlImage.typeToStr(type);
				FileOutputStream file = new FileOutputStream(process.getFilePath() + "/" + name);
				try
				{
					file.write(bytes);
				}
				finally
				{
					file.close();
				}
				HtmlImage img = new HtmlImage(name);
				img.setBitmapType(type);
				process.getImageNames().add(img);
				return process.getHtmlPath() == null || String.instancehelper_length(process.getHtmlPath()) == 0 ? name : process.getHtmlPath() + "/" + name;
			}
			java.util.ArrayList images = process.getImageNames();
			if (!process.isEmbedImages() && images != null && imageNum <= images.size())
			{
				HtmlImage img = (HtmlImage)images.get(imageNum - 1);
				img.setBitmapType(type);
				if (img.getStream() != null)
				{
					img.img.writeData(bytes);
				}
				return img.getName();
			}
			if (!process.isEmbedImages() && images != null)
			{
				// nowhere to write it and no name from the caller: the bitmap is kept with the
				// report's images (ProcessHtml.getImageNames) under a name of its own
				HtmlImage img = new HtmlImage(false);
				img.img.setName(process.getFilePrefix() + imageNum + "." + HtmlImage.typeToStr(type));
				img.setBitmapType(type);
				img.img.writeData(bytes);
				images.add(img);
				return process.getHtmlPath() == null || String.instancehelper_length(process.getHtmlPath()) == 0 ? img.getName() : process.getHtmlPath() + "/" + img.getName();
			}
			HtmlImageInternal embedded = new HtmlImageInternal(true);
			embedded.setBitmapType(type);
			return "data:image/" + HtmlImage.typeToStr(type) + ";base64," + embedded.getEmbeddedData(bytes);
		}

		/// <summary>
		/// An open tag: its kind, the start tag as written (pushStack writes it again to reopen the
		/// tag) and its end tag.
		/// </summary>
		public class HtmTag : java.lang.Object
		{
			internal int type;

			internal string startTag;

			internal string endTag;

			internal HtmTag(int type, string startTag, string endTag)
			{
				this.type = type;
				this.startTag = startTag;
				this.endTag = endTag;
			}

			/// <summary>A tag of the template's kind and end tag, with the start tag written.</summary>
			public HtmTag(HtmTag template, string startTag)
			{
				this.type = template.type;
				this.startTag = startTag;
				this.endTag = template.endTag;
			}

			public override string toString()
			{
				return startTag + "..." + endTag;
			}
		}

		/// <summary>
		/// A tag on the stack with the character state in force when it opened.
		/// </summary>
		public class TagChairPair : java.lang.Object
		{
			internal HtmTag tag;

			internal ElementChar chr;

			internal TagChairPair(HtmTag tag, ElementChar chr)
			{
				this.tag = tag;
				this.chr = chr;
			}
		}
	}
}
