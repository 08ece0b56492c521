using System;
using com.itextpdf.text;
using net.obteren.document.element;
using net.obteren.document;
using net.obteren.document.element.table;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.util;
using net.obteren.xmlreport;
using com.itextpdf.text.pdf;
using com.itextpdf.licensekey;
using java.io;
using java.util;
using java.util.concurrent.atomic;
using ObterenPdfDocument = com.itextpdf.text.pdf.ObterenPdfDocument;
using Stack = java.util.Stack;

namespace net.obteren.format.pdf
{
    /// <summary>
	/// Output class for PDF reports.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "net.obteren.format.IPageWriter" })]  
public class iTextOutputBuilder : PdfWriterBase, IPageWriter
	{
		/// <summary>
		/// Element type ids used with getParentOfType().
		/// </summary>
		private const int TYPE_CELL = 2;
		private const int TYPE_PARA = 6;
		private const int TYPE_TABLE = 15;
		private const int TYPE_ROW = 16;

		/// <summary>
		/// PDF text alignment values.
		/// </summary>
		private const int ALIGN_LEFT = 0;
		private const int ALIGN_CENTER = 1;
		private const int ALIGN_RIGHT = 2;
		private const int ALIGN_JUSTIFIED = 3;
		private const int ALIGN_JUSTIFIED_ALL = 8;

        protected internal iTextDocumentWrapper itextDocument;

        /// <summary>
		/// counter for tracking current image:  used for testing PDF ua compliance
		/// </summary> 
		internal int imageOn = 0;
		
		/// <summary>
		/// counter for tracking current shape: used for testing PDF ua compliance
		/// </summary> 
		internal int shapeOn = 0;
		
		private PageOutputBuilder parent = null;
		
		private bool checkForGlyphs;

		protected internal static net.obteren.env.Logger log;

		/// <summary>
		/// Convert true if we should blend RGB when it reads a transparency. Although this is the way it should be
		/// (the spec says it should) it makes the colors a bit lighter than either the default pdf reader or the original intent of the color (the version from
		/// AbiType).
		/// </summary>
		private bool rgbTransparencyBlending;

		/// <summary>
		/// True if we have warned that we are converting justify align to left align if character
		/// spacing (condensed or expanded) is set. PDF does not support at all.
		/// </summary>
		protected internal bool warnedNoSpacingAndJustify = false;

		/// <summary>
		/// True we have incurred the license loaded at least once.
		/// </summary>
		private static AtomicBoolean isLicenseLoaded;

		/// <summary>
		/// Top most structure element for current paragraph.
		/// </summary>
		private PdfStructureElement currentParaStructure = null;

		/// <summary>
		/// stack of parent structure element's that will be used to add another structure element to.
		/// </summary>
		private Stack parentStructureStack = new Stack();

		/// <summary>
		/// List of links on each line.
		/// </summary>
		private ArrayList links = new ArrayList();

		/// <summary>
		/// List of link ends on each line
		/// </summary>
		private ArrayList linkEnd = new ArrayList();

		/// <summary>
		/// Stack of tables.
		/// </summary>
		private Stack currentTableStack = new Stack();

		/// <summary>
		/// Stack of cells.
		/// </summary>
		private Stack currentCellStack = new Stack();

		/// <summary>
		/// Stack of rows.
		/// </summary>
		private Stack currentRowStack = new Stack();

		/// <summary>
		/// whether we are currently working with a bullet that has text in it.
		/// </summary>
		private bool isBulletText = false;

		/// <summary>
		/// current list we are working with.
		/// </summary>
		private int currentList = -1;

		/// <summary>
		/// current level we are working with.
		/// </summary>
		private int currentListLevel = -1;

		/// <summary>
		/// parent for List, <L>
		/// </summary>
		private PdfStructureElement currentListStructure = null;

		/// <summary>
		/// parent for ListItem <LI> - inside List, L, hold a LBody and/or a Lbl.
		/// </summary>
		private PdfStructureElement currentListItemStructure = null;

		/// <summary>
		/// parent for Lbl <Lbl> - inside List, LI. Holds bullet/numbering labels. If not present, 
		/// then the list does not have any labeling.
		/// </summary>
		private PdfStructureElement currentBulletLabelStructure = null;

		/// <summary>
		/// Maps list levels to respective <L> structure. Used to set parent structure elements.
		/// </summary>
		private Map listStructureMap = new HashMap();

		/// <summary>
		/// List to store items embedded in paragraph that need to be added as its own line.
		/// </summary>
		private java.util.List pendingStructElements = new ArrayList();

		/// <summary>
		/// Whether we are doing pdf/ua and filling out structure tags (elements).
		/// </summary>
		private bool pdfUA = false;

		private bool inHeader = false;

		private bool inFooter = false;

		/// <summary>
		/// The paragraph whose lines are being written; a new one starts a new paragraph structure element.
		/// </summary>
		protected internal ElementPara currentPara;

		/// <summary>
		/// The link the text being written is in, or null.
		/// </summary>
		protected internal ElementLink linkOn;
		/// <summary>
		/// Current tags opened by calls to beginMarkedContentSequence/endMarkedContentSequence.
		/// </summary>
		private Stack markedContentTagStack = new Stack();

		private ProcessReport process;

		protected internal OutputStream outputStream;

		/// <summary>
		/// Cache of all fonts we have used.
		/// </summary>
		private Map fontCache = new HashMap();

        /// <summary>
		/// Load the itext license from the embedded resource if it is not already loaded and our current license allows license embedding.
		/// </summary>
		/// <param name="process"> The running process. We need it to get the license as a string.</param>
		/// <exception cref="ObterenRuntimeException"> If cannot read the license.</exception>
		private static void loadITextLicense(ProcessReport process)
		{
			// The license is marked as loaded only once it has loaded, so a failed load is tried
			// again (and fails again) on the next report; no report property skips it.
			if (isLicenseLoaded.get())
			{
				return;
			}

			Cipher cipher = new Cipher(new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31}, new byte[]{0, 0, 0, 0});
			try
			{
				LoadStream stm = SystemWrapper.loadResource("itextkey.uue", 31);
				if (stm == null)
				{
					throw new IOException("itextkey.uue not found");
				}
				InputStream inStream = stm.getStream();
				byte[] aszIn = FileUtils.readStream(inStream);

				byte[] aszLicense = Base64Encoder.decode(aszIn);
				byte[] aszKey = cipher.decrypt(aszLicense);
				// Trailing nulls are replaced with spaces.
				for (int i = aszKey.Length - 1; i > 0; i--)
				{
					if (0 == aszKey[i])
					{
						aszKey[i] = 32;
					}
					else
					{
						break;
					}
				}
				com.itextpdf.licensekey.LicenseKey.loadLicenseFile(new ByteArrayInputStream(aszKey));
				isLicenseLoaded.set(true);
			}
			catch (IOException)
			{
				// Any read failure stops all PDF output, because generation cannot continue
				// without the license.
				throw new ObterenRuntimeException("Error loading itext key. Unable to generate PDF output.");
			}
		}

		/// <summary>
		/// Create a new iTextDocumentWrapper instance. Protected and virtual for easy override in non iText based OutputBuilders 
		/// </summary>
		/// <param name="rtfDoc"> The document we are generating. </param>
		/// <param name="file"> Where to write the PDF data to. </param>
		/// <returns> the new iTextDocumentWrapper</returns>
		/// <exception cref="IOException"> If there is an error writing to the stream. </exception>
		protected internal virtual iTextDocumentWrapper createItextDocumentWrapper(net.obteren.document.Document rtfDoc, OutputStream file, net.obteren.xmlreport.ProcessReport process, bool rbgTransparencyBlend)
		{
			return new iTextDocumentWrapper(rtfDoc, file, process, rgbTransparencyBlending);
		}

		/// <summary>
		/// Create a new Output Handler for iText.
		/// </summary>
		/// <param name="rtfDoc"> The document we are generating. </param>
		/// <param name="file"> Where to write the PDF data to. If null, the data is written to an in-memory stream. </param>
		/// <exception cref="IOException"> If there is an error writing to the stream. </exception>
		public iTextOutputBuilder(net.obteren.document.Document rtfDoc, OutputStream file, ProcessReport process)
		{
			linkOn = null;
			// The license is loaded before the document wrapper is created, which needs it.
			loadITextLicense(process);

			// A null stream means in-memory output.
			if (null == file)
			{
				file = new ByteArrayOutputStream();
			}
			this.outputStream = file;
			this.checkForGlyphs = process.getProperties().getBoolean("check.for.glyphs");
			this.rgbTransparencyBlending = process.getProperties().getBoolean("pdf.rgbTransparencyBlendingSpace");
			this.itextDocument = createItextDocumentWrapper(rtfDoc, file, process, rgbTransparencyBlending);

			// Tagging is on only for a ProcessPdf that requests PDF/UA. Other processes never
			// produce structure elements.
			pdfUA = process is net.obteren.xmlreport.ProcessPdf && ((net.obteren.xmlreport.ProcessPdf)process).isPdfUA();
			this.process = process;
		}

		public virtual void setParent(PageOutputBuilder parent)
		{
			this.parent = parent;
			itextDocument.setParent(parent);
		}

		public virtual void setPageProperties(int width, int height, int leftMargin, int rightMargin, int topMargin, int bottomMargin, RgbColor background)
		{
			itextDocument.setPageProperties(width, height, leftMargin, rightMargin, topMargin, bottomMargin, background);
		}

		/// <summary>
		/// The height of the page.
		/// </summary>
		/// <returns> The page height. </returns>
		public virtual int getHeight()
		{
			return itextDocument.getHeight();
		}

        /// <summary>
        /// Determine the font color for the ElementChar. If the font color is not the Automatic color, return
        /// the calculated font color. Otherwise we need to find out what took
        /// precedence: a previous char color, the paragraph style color or the char color.
        /// </summary>
        /// <param name="chrProps">ElementChar we are currently working.</param>
        /// <returns>The color to use for the text.</returns>
        private java.awt.Color determineFontColor(ElementChar chrProps)
        {
            // Any explicit color, or no color at all, is used directly. Only AUTO falls back to
            // the nearest earlier character with a non-auto color, then to the paragraph style's
            // run color, then to the character's own calculated color.
            if (null == chrProps.getForeColor() || chrProps.getForeColor() != ColorProperty.AUTO)
            {
                return chrProps.getCalculatedForeColor().getJavaColor();
            }

            //You may wonder why there is a search for a previous char but if the
            //style is changed, the properties of the style are not passed down to the
            //character in the processing, so thus the very odd search.
            net.obteren.document.element.Element prev = chrProps.getPrev();
            while (null != prev)
            {
                if (prev is ElementChar)
                {
                    ElementChar chrPrev = (ElementChar)prev;
                    if (null != chrPrev && null != chrPrev.getForeColor() && !chrPrev.getForeColor().equals("auto"))
                    {
                        return chrPrev.getCalculatedForeColor().getJavaColor();
                    }
                }
                prev = prev.getPrev();
            }

            String style = chrProps.getPara().getProps().getStyle();
            if (null != style)
            {
                // The style named by the paragraph must exist in the header, otherwise paraStyle
                // is null.
                ParaStyle paraStyle = chrProps.getDocHeader().getStyle(style);
                return paraStyle.getRunProps().getCalculatedForeColor().getJavaColor();
            }
            return chrProps.getCalculatedForeColor().getJavaColor();
        }

        /// <summary>
		/// Begin content that should be treated as artifact. Refer to the iTextPdfUA tutorial for additional information about 
		/// marked content sequences.
		/// </summary>
		/// <param name="headerFooterTag"></param>
		private void beginHeaderFooterContent(PdfName headerFooterTag)
		{
			// Header and footer content is an artifact with a type property. Tagging is suppressed
			// until endHeaderFooterContent turns it back on.
			itextDocument.pdfContByte.setSuppressTagging(true);
			PdfDictionary properties = new PdfDictionary();
			properties.put(PdfName.ahux, headerFooterTag);
			beginMarkedContentSequence(PdfName.agxs, properties, false);
		}

		/// <summary>
		/// End content that should be treated as artifact. Refer to the iTextPdfUA tutorial for additional information about 
		/// marked content sequences.
		/// </summary>
		private void endHeaderFooterContent()
		{
			endMarkedContentSequence();
			itextDocument.pdfContByte.setSuppressTagging(false);
		}

		/// <summary>
		/// Update HTML list structure for pdf/ua compliance. Currently we do not use MLists. For more information about 
		/// how we use PDF structure elements for pdf/ua see our iTextPDFUa tutorial.
		/// </summary>
		/// <param name="paraOn"> for List, LI, Lbl, LBody structure and list attributes   </param>
		/// <param name="cell"> for Table structure </param>
		/// <param name="row"> for TR structure     </param>
		/// <param name="table"> for Table structure </param>
		/// <exception cref="IOException"> </exception>
		private void handlePdfUA(net.obteren.document.element.ElementPara paraOn, ElementCell cell, ElementRow row, ElementTable table)
		{
			// *** Tables ***

			bool isCellInCurrentTable = false;

			// First, note: only remove 1 structure element from stack per iteration. That is each element
			// should either be inside a table or outside of a table.

			// Check to see if cell already exists in table.
			if (!currentTableStack.empty() && null != table)
			{
				ElementTable tableParentOfCurrentCell = (ElementTable)table.getParentOfType(TYPE_TABLE);
				if (tableParentOfCurrentCell == currentTableStack.peek())
				{
					isCellInCurrentTable = true;
				}
			}

			// The line is not in the table on top of the stack, so any stale cell, row and table
			// entries are dropped. They are dropped innermost first, to keep parentStructureStack
			// in step with the three element stacks.
			if (!isCellInCurrentTable)
			{
				// Case where we need to close table but then create new table.
				// Check if previous element was a table (ie this element is outside of a table). If so,
				// begin <Table> structure and then create one of its
				// child <row> structure
				if (!currentCellStack.empty() && currentCellStack.peek() != cell)
				{
					currentCellStack.pop();
					parentStructureStack.pop();
				}
				if (!currentRowStack.empty() && currentRowStack.peek() != row)
				{
					currentRowStack.pop();
					parentStructureStack.pop();
				}
				if (!currentTableStack.empty() && currentTableStack.peek() != table)
				{
					currentTableStack.pop();
					parentStructureStack.pop();
				}
			}


			bool addedRowStructure = false;
			bool addedCellStructure = false;
			if (isCellInCurrentTable)
			{

				//  Change case where cell changed.
				if (!currentCellStack.empty() && table.getParentOfType(TYPE_CELL) != currentCellStack.peek())
				{
					currentCellStack.pop();
					parentStructureStack.pop();
					addedCellStructure = true;
				}

				//  Change case where row changed.
				if (!currentRowStack.empty() && table.getParentOfType(TYPE_ROW) != currentRowStack.peek())
				{
					currentRowStack.pop();
					parentStructureStack.pop();
					addedRowStructure = true;
				}

				// The row replacement is pushed before the cell replacement so that the cell
				// becomes a child of the new row.
				if (addedRowStructure)
				{
					AccessibleElementId id = new AccessibleElementId();
					ObterenPdfStructureElement structureElement = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahvj, id);
					getPdfDocument().savePdfStructElement(id, structureElement);
					parentStructureStack.push(structureElement);
					currentRowStack.push(table.getParentOfType(TYPE_ROW));
				}
				if (addedCellStructure)
				{
					AccessibleElementId id = new AccessibleElementId();
					ObterenPdfStructureElement structureElement = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahvi, id);
					getPdfDocument().savePdfStructElement(id, structureElement);
					parentStructureStack.push(structureElement);
					currentCellStack.push(table.getParentOfType(TYPE_CELL));
				}
			}

			// Case where we need to create a new table <Table> (because its the first table we are encountering)
			if (null != table)
			{
				// Tables, rows and cells each clear list structure first. A list left open would
				// otherwise sit between the parent stack top and the new table element, and the
				// pops for the table would remove list entries instead.
				if (currentTableStack.empty() || currentTableStack.peek() != table)
				{
					// if there were lists before our table, we need to close both table and list structure.
					clearListStructure();

					AccessibleElementId id = new AccessibleElementId();
					ObterenPdfStructureElement structureElement = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahvf, id);
					getPdfDocument().savePdfStructElement(id, structureElement);
					parentStructureStack.push(structureElement);

					currentTableStack.push(table);
				}
			}

			if (null != row)
			{
				if (currentRowStack.empty() || currentRowStack.peek() != row)
				{
					// if there were lists before our table, we need to close both table and list structure.
					clearListStructure();

					AccessibleElementId id = new AccessibleElementId();
					ObterenPdfStructureElement structureElement = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahvj, id);
					getPdfDocument().savePdfStructElement(id, structureElement);
					parentStructureStack.push(structureElement);

					currentRowStack.push(row);
				}
			}

			if (null != cell)
			{
				if (currentCellStack.empty() || currentCellStack.peek() != cell)
				{
					clearListStructure();
					// A cell that continues a vertical merge gets no element of its own. Its text
					// attaches to the element of the cell it merges into, which stays on the
					// stack.
					if (!cell.isChildVertMerged())
					{
						AccessibleElementId id = new AccessibleElementId();
						ObterenPdfStructureElement structureElement;
						// Rows whose header property is true produce header cells, with a scope
						// attribute added. All other rows produce ordinary data cells.
						if (null != row && null != row.getProps().getHeader() && row.getProps().getHeader().equals(java.lang.Boolean.valueOf(true)))
						{
							structureElement = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahvs, id);
							structureElement.setAttribute(PdfName.ahta, PdfName.ahba);
						}
						else
						{
							structureElement = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahvi, id);
						}
						structureElement.setAttribute(PdfName.ahng, PdfName.ahvf);
						// Span attributes are added only when the cell actually spans. For
						// example, a cell merged across 3 columns gets 3, and a cell with no
						// vertical merge gets no row-span entry at all.
						if (cell.isHorzMerged())
						{
							structureElement.setAttribute(PdfName.ahaz, new PdfNumber(cell.getNumHorzMerge()));
						}
						if (cell.getNumVertMerged() > 1)
						{
							structureElement.setAttribute(PdfName.ahsr, new PdfNumber(cell.getNumVertMerged()));
						}
						getPdfDocument().savePdfStructElement(id, structureElement);
						parentStructureStack.push(structureElement);

						currentCellStack.push(cell);
					}
				}
			}

			// *** Lists or general paragraphs ***

			// Then handle lists, check whether we need to add new structure <List>
			if (pdfUA)
			{
				// A new paragraph structure element is created only when the paragraph changes, so
				// all lines of one paragraph attach to the same element. Empty paragraphs create
				// none and do not become currentPara.
				if (null == currentPara || currentPara != paraOn)
				{
					if (!paraOn.isEmpty())
					{
						// If para is a list, then handle list numbering.
						if (paraOn.getProps().isList())
						{
							setPdfUAListStructure(paraOn);
						}
						else if (null != currentPara && currentPara.getProps().isList())
						{
							clearListStructure();
						}

						// handle headings.

						addRemainingPagePara();
						AccessibleElementId id = new AccessibleElementId();
						PdfName headingName = PdfName.ahoo;
						net.obteren.document.element.ElementParaProps properties = paraOn.getProps();
						if (null != properties)
						{
							string style = properties.getStyle();
							if (null != style)
							{
								// Both spellings of each style name ("Heading1" and "Heading 1")
								// are accepted. Any other style, including "Heading7", keeps the
								// default structure type and gets no bookmark.
								switch (style)
								{
									case "Heading1":
									case "Heading 1":
										headingName = PdfName.ahhs;
										break;
									case "Heading2":
									case "Heading 2":
										headingName = PdfName.ahht;
										break;
									case "Heading3":
									case "Heading 3":
										headingName = PdfName.ahhu;
										break;
									case "Heading4":
									case "Heading 4":
										headingName = PdfName.ahhv;
										break;
									case "Heading5":
									case "Heading 5":
										headingName = PdfName.ahhw;
										break;
									case "Heading6":
									case "Heading 6":
										headingName = PdfName.ahhx;
										break;
								}
							}

							// A bookmark is written only for heading styles, and only when no
							// ElementMark in the paragraph has a display name. A named mark is the
							// target of a TOC entry, which presumably gets its own bookmark;
							// adding another here would duplicate it.
							if (PdfName.ahoo != headingName)
							{
								int hasContent = 0;
								Iterator it = paraOn.getElementBody().iterator();
								while (it.hasNext())
								{
									net.obteren.document.element.Element eleOn = (net.obteren.document.element.Element)it.next();
									if (eleOn is ElementMark)
									{
										ElementMark markOn = (ElementMark)eleOn;
										if (null != markOn.getDisplayName())
										{
											hasContent = 1; //mark@name - This attribute is used to denote the target of an internal link. (Comes from TOC tag)
											break;
										}
									}
								}
								if (hasContent == 0)
								{
									// if no toc tag add bookmark
									String documentContent = paraOn.getAllText();
									int x = paraOn.getRect().x;
									int y = paraOn.getRect().y;
									// The heading level is read from the text of the structure
									// name after its first two characters. That remainder must
									// parse as an integer, or java.lang.Integer.parseInt throws
									// NumberFormatException and the whole line fails.
									int depth = java.lang.Integer.parseInt(headingName.toString().Substring(2)); // Skip the name's two leading characters to get the heading level
									itextDocument.writeHeadingBookmark(depth, documentContent, x, y);
								}
							}
						}

						ObterenPdfStructureElement structureElement = new ObterenPdfStructureElement(getCurrentParent(), headingName, id);
						getPdfDocument().savePdfStructElement(id, structureElement);
						this.currentParaStructure = structureElement;
						this.currentPara = paraOn;
					}
				}
			}
		}

		/// <summary>
		/// Write out all the text we have for this line as a single line. Attempt to make it work with mixed languages but no promises.
		/// If elements are empty, return with nothing written.
		/// </summary>
		/// <param name="elements"> The elements in this line in reading order. </param>
		/// <param name="sect"> The section the line is in. </param>
		/// <param name="crop"> The crop region or null if not cropping. </param> 
		/// <param name="para"> The paragraph the line is in. </param>
		/// <param name="line">      info used to get the baseline and textHeight; </param>
		/// <param name="chrOn"> The character properties at the start of this line. </param>
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF. </exception>
		public virtual void writeLineBuffer(ArrayList elements, ElementSection sect, ElementMark markOn, RectangleInt crop, ElementPara para, ElementLine line, ElementChar chrOn, int mode, float rotation, ElementCell cellOn, ElementRow rowOn, ElementTable tableOn, bool inHeader, bool inFooter)
		{
			// isBulletText is true only for the first line written for a new list paragraph, which
			// holds the bullet or number. Its chunks attach to the Lbl element instead of the
			// paragraph element.
			isBulletText = false;
			if (para != currentPara && para.getProps().isList())
			{
				isBulletText = true;
			}

			// Artifact sequences open and close on transitions into and out of a header or footer.
			// Header and footer lines never call handlePdfUA, so they add no structure elements.
			if (pdfUA)
			{
				if (!this.inHeader && inHeader)
				{
					beginHeaderFooterContent(ObterenPdfName.HEADER);
				}
				else if (this.inHeader && !inHeader)
				{
					endHeaderFooterContent();
				}
				if (!this.inFooter && inFooter)
				{
					beginHeaderFooterContent(ObterenPdfName.FOOTER);
				}
				else if (this.inFooter && !inFooter)
				{
					endHeaderFooterContent();
				}
				this.inHeader = inHeader;
				this.inFooter = inFooter;

				if (!inFooter && !inHeader)
				{
					handlePdfUA(para, cellOn, rowOn, tableOn);
				}
			}

			// Header, footer and structure state is updated before this early return, so even an
			// empty line records where the writer is.
			if (elements.isEmpty())
			{
				return;
			}
			Phrase line1 = new Phrase();

			ElementChar first = chrOn;
			int baseline = line.getBaseline();

			// x1 and x2 start at the extreme int values so that the first element sets them. If
			// they are still extreme after the loop, the line had no visible text or tab and the
			// paragraph rectangle is used instead.
			int x1 = int.MaxValue;
			int x2 = int.MinValue;
			// With rotation, y1 and y2 also start at the extremes and come only from the text
			// positions below. Without rotation they start from the line's ascent and descent box.
			int y1 = (float)rotation != 0 ? int.MaxValue : line.getBaseline() - line.getTextAscent();
			int y2 = (float)rotation != 0 ? int.MinValue : line.getBaseline() + line.getDescent();
			int someSpacing = 0;
			int tabAlign = -1;
			int hasTab = 0;
			int runDirection = PdfWriter.RUN_DIRECTION_LTR;

			//if there are multiple links on this line then need to keep track of them to consolidate into 1 chunk
			links.clear();

			int hasTextBefore = 0;

			Iterator iterator = elements.iterator();
			while (iterator.hasNext())
			{
				net.obteren.document.element.Element eleOn = (net.obteren.document.element.Element)iterator.next();
				if (eleOn is ElementTab)
				{
					ElementTab tab = (ElementTab)eleOn;
					// TABs with no width are not shown.
					if (tab.getWidth() <= 0)
					{
						continue;
					}
					hasTab = 1;
					x1 = java.lang.Math.min(x1, tab.getXPos());
					x2 = java.lang.Math.max(x2, tab.getXPos() + tab.getWidth());
					// The tab chunk uses the font of the last character seen, or the line's
					// starting character if no text precedes it, so the leader dots match the
					// surrounding text size.
					FontAndAttributes font = getFont(first, "", first.getDisplayedFontSize(), true);
					Phrase tabChunk = createTabChunk(tab, font.getFont(), first, hasTextBefore == 1);
					addToPhrase(line1, tabChunk, isBulletText);
					// Only a right tab stop changes the alignment; it overrides the paragraph's
					// alignment for the whole line in processLine.
					if (tab.getAttributes().getTabStop() == 'r') //right
					{
						tabAlign = ALIGN_RIGHT;
					}
				}
				else if (eleOn is ElementChar)
				{
					first = (ElementChar)eleOn;
					if (mode != 1)
					{
						// The run direction switches to RTL at most once. After the first
						// right-to-left run, later left-to-right runs do not switch it back, so
						// one RTL run makes the whole line RTL.
						if (runDirection == PdfWriter.RUN_DIRECTION_LTR)
						{
							runDirection = this.getRunDirection(first);
						}
					}
				}
				else if (eleOn is ElementLink)
				{
					linkOn = (ElementLink)eleOn;
				}
				else if (eleOn is ElementLinkEnd)
				{
					// linkEnd records the phrase size at the end of each link. consolidateLinks
					// stops merging link chunks at that index.
					linkOn = null;
					linkEnd.add(java.lang.Integer.valueOf(line1.size()));
				}
				else if (eleOn is ElementText)
				{
					// Skip text whose font size is 0.
					if (first != null && first.getFontSize() != null && first.getFontSize().intValue() == 0)
					{
						continue;
					}

					ElementText text = (ElementText)eleOn;
					x1 = java.lang.Math.min(x1, text.getXPos());
					int textEndX = text.getXPos() + text.getWidth();
					// Justified lines without tabs extend to the text's right edge, so the column
					// is wide enough for the spread-out words.
					if (hasTab == 0 && para.getProps().getCalculatedAlignment().isAlignmentJustified())
					{
						textEndX = java.lang.Math.max(textEndX, text.getRightEdge());
					}
					x2 = java.lang.Math.max(x2, textEndX);

					// For this alignment the extent is widened by one space on each side so the
					// text does not fall outside the column.
					if ((eleOn is ElementText) && para.getProps().getCalculatedAlignment().equals(HorzAlignProperty.CENTER_HORZ_ALIG))
					{
						ElementText eleText = (ElementText)eleOn;
						x1 -= eleText.getSpaceWidth();
						x2 += eleText.getSpaceWidth();
					}

					//If clipped by an angle, we don't know the bottom line, so force it to use the full height.
					if ((float)rotation != 0 && null != para.getProps().getAlignment() && para.getProps().getAlignment().equals(HorzAlignProperty.RIGHT_HORZ_ALIG))
					{
						y1 = java.lang.Math.min(y1, text.getYPos()); //if raised or lowered - ignore
					}
					else
					{
						y1 = java.lang.Math.min(y1, text.getYPos() - line.getTextAscent()); //bugfix for bug 233 - min needed to get around clipping
					}
					y2 = java.lang.Math.max(y2, text.getYPos() + line.getDescent());

					String s = text.getText();
					//leave as formattedText so display formatting
					String formattedText = !first.isAllCaps() ? s : s.ToUpper();

					//chars less than 0x20 are invalid in xml 1.0, so replace them with spaces. bug #556
					java.lang.StringBuilder sb = new java.lang.StringBuilder();
					for (int i = 0; i < formattedText.Length; i++)
					{
						int c = formattedText[i];
						if (c < ' ')
						{
							sb.append(' ');
						}
						else
						{
                            switch (c)
                            {
                                case '-':
                                case '\u00AD':
                                case '\u2010':
                                case '\u2011':
                                    sb.append('-');
                                    break;

                                default:
                                    sb.append((char)c);
                                    break;
                            }
                        }
                    }
					formattedText = sb.toString();

					FontAndAttributes font = this.getFont(first, formattedText, first.getDisplayedFontSize(), this.isCodePageOk(formattedText));
					// handle font where glyphs are remapped to the private use area
					if (null != font.getFont().getBaseFont() && font.getFont().getBaseFont().isFontSpecific())
					{
						sb.delete(0, sb.length());
						for (int i = 0; i < formattedText.Length; i++)
						{
							if ((formattedText[i] & 0xF000) == 0xF000)
							{
								sb.append((char)(formattedText[i] & 0xFF));
							}
							else
							{
								sb.append(formattedText[i]);
							}
						}
						formattedText = sb.toString();
					}

					// The scale is a percentage and the spacing is in twips; both are converted to
					// iText's units. For example, 100 becomes a scale of 1.0, and 40 twips of
					// spacing becomes 2 points.
					float scaleChars = (float)(first.getCalculatedScaleChars() / 100.0);
					float chrSpace = (float)(first.getCalculatedSpacing() / 20.0);
					if (chrSpace != 0)
					{
						someSpacing = 1;
					}
					// The warning is given once per builder. Once any character on the line has
					// spacing, the line takes the per-character path in processLine, where
					// justification is not applied.
					if (someSpacing != 0 && para.getProps().getCalculatedAlignment().isAlignmentJustified() && !warnedNoSpacingAndJustify)
					{
						String msg = "The feature [Justified Alignment] is not supported for the " + process.getReportTypeString().ToUpper() + " output format when using [Character Spacing (condensed or expanded)]. Alignment will be converted to [Left Alignment].";
						process.getErrorHandler().addUnsupportedFeature(msg);
						log.warn("PDF output converts justify align to left align if character spacing (condensed or expanded) is set.");
						warnedNoSpacingAndJustify = true;
					}

					if (!first.isSmallCaps())
					{
						string t1 = formattedText;
						FontAndAttributes f1 = font;
						float sc = scaleChars;
						float cs = chrSpace;
						Chunk tmp = new Chunk(t1, f1.font);
						tmp.setCharacterSpacing(cs);
						tmp.setHorizontalScaling(sc);
						addToPhrase(line1, processChunkFormatting(first, font.isRenderBold(), font.isRenderItalic(), tmp, line, linkOn), isBulletText);
						hasTextBefore = 1;
					}
					else
					{
						// Small caps split the text into runs at each change of case. Lowercase
						// runs are uppercased in the reduced-size font and uppercase runs use the
						// normal font. For example, "Hello" gives "H" in the normal font and
						// "ELLO" in the small font.
						FontAndAttributes fontSmallCap = getFont(first, formattedText, ElementChar.reduceFontSizeForSmallCaps(first.getDisplayedFontSize()), this.isCodePageOk(formattedText));
						// lowerCaseOn starts from the first character's case, so the first
						// comparison never flushes an empty run.
						int lowerCaseOn = (StringUtils.isNullOrEmpty(formattedText) || !java.lang.Character.isLowerCase(formattedText[0])) ? 0 : 1;
						sb.delete(0, sb.length());
						for (int i = 0; i < formattedText.Length; i++)
						{
							int ch = formattedText[i];
							bool isLowerCase = java.lang.Character.isLowerCase((char)ch);
							if (isLowerCase != (lowerCaseOn == 1))
							{
								String t1 = sb.toString();
								FontAndAttributes f1 = (lowerCaseOn == 0) ? font : fontSmallCap;
								float sc = scaleChars;
								float cs = chrSpace;
								Chunk tmp = new Chunk(t1, f1.font);
								tmp.setCharacterSpacing(cs);
								tmp.setHorizontalScaling(sc);
								// Bold and italic flags come from the full-size font in both
								// cases. The small font is looked up separately and may report
								// different flags.
								addToPhrase(line1, processChunkFormatting(first, font.isRenderBold(), font.isRenderItalic(), tmp, line, linkOn), isBulletText);
								sb.delete(0, sb.length());
							}
							sb.append(java.lang.Character.toUpperCase((char)ch));
							lowerCaseOn = java.lang.Character.isLowerCase((char)ch) ? 1 : 0;
						}

						String lastText = sb.toString();
						FontAndAttributes lastFont = (lowerCaseOn == 0) ? font : fontSmallCap;
						float lastScale = scaleChars;
						float lastSpace = chrSpace;
						Chunk lastChunk = new Chunk(lastText, lastFont.font);
						lastChunk.setCharacterSpacing(lastSpace);
						lastChunk.setHorizontalScaling(lastScale);
						addToPhrase(line1, processChunkFormatting(first, font.isRenderBold(), font.isRenderItalic(), lastChunk, line, linkOn), isBulletText);
						hasTextBefore = 1;
					}
				}
				else
				{
					// Only tabs, characters, links, link ends and text are expected here. Any
					// other element type stops the whole line with an exception.
					TRAP.trap();
					throw new java.lang.IllegalArgumentException("writeLineBuffer cannot process elements of type " + eleOn.getClass().getName());
				}
			}

			// a line ending with a tab changes the fill render modes
			if (elements.get(elements.size() - 1) is ElementTab)
			{
				if (mode == 0 || mode == 2)
				{
					mode = 3;
				}
			}

			// may have no text or may have only tabs - if so use the para's x1/x2
			if (x1 == int.MaxValue)
			{
				TRAP.trap();
                x1 = para.getRect().x;
			}
			if (x2 == int.MinValue)
			{
				TRAP.trap();
				x2 = para.getRect().getRight();
			}
			// iText's DocumentException is wrapped in IOException so callers handle just one
			// exception type.
			try
			{
                processLine(sect, markOn, crop, para, runDirection, mode, someSpacing == 1, line1, baseline,
                    (float)rotation, new RectangleInt(x1, y1, x2 - x1, y2 - y1),
					tabAlign, inHeader, inFooter);
			}
			catch (DocumentException e)
			{
				throw new IOException("writeLineBuffer()", e);
			}
		}

		public virtual void writeBookmark(ElementMark elem, int xMark, int yMark, int tocOn, String[] tocText)
		{
			itextDocument.writeBookmark(elem, xMark, yMark, tocOn, tocText);
		}
		
		/// <summary>
		/// Write out an image.
		/// </summary>
		/// <param name="height"> height of image in twips
		/// </param>
		/// <param name="crop"> the crop region or null to not crop (crop points to this
		/// shapes internal structures - do not destroy it)
		/// </param>
		/// <param name="elem"> the picture to write. </param>
		/// <exception cref="IOException"> if cannot write to stream. </exception>
		public virtual void writePict(int height, RectangleInt crop, ElementPict elem, int defaultDPI, ElementLink linkOn, int level, bool inHeader, bool inFooter)
		{
			// Tagging applies only to plain pictures. A picture that carries a PDF (getPdf() not
			// null) is written untagged, as is every picture when pdfUA is off.
			if (pdfUA && null == elem.getPdf())
			{
				if (!inHeader && !inFooter)
				{ // non-header/footer images
					// The alt-text check comes first so that a missing description throws before
					// any marked content is opened.
					checkImageAltText(elem);
					// require alternative text if not marked decorative or artifact
					handlePictPdfUAPrep(elem);
					// The description and size are attached to the structure element only if iText
					// actually placed the image. The sequence is still closed afterwards in either
					// case.
					if (!elem.isDecorative()) // Not decorative or artifact
					{
						AccessibleElementId id = new AccessibleElementId();
						ObterenPdfStructureElement imageStructElem = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahfl, id);
						beginMarkedContentSequence(imageStructElem);
						Image image = itextDocument.writePict(elem, crop, defaultDPI, linkOn, level);
						if (null != image)
						{// image added to the pdfDocument
							image.setId(id);
							imageStructElem.put(PdfName.agxe, new PdfString(elem.getDescription()));
							imageStructElem.setAttribute(PdfName.agyi, image.getAccessibleAttribute(PdfName.agyi));
							imageStructElem.setAttribute(PdfName.ahic, new PdfNumber(image.getHeight()));
							imageStructElem.setAttribute(PdfName.ahze, new PdfNumber(image.getWidth()));
							imageStructElem.setAttribute(PdfName.ahng, PdfName.ahkn);
							imageStructElem.setAttribute(ObterenPdfName.PLACEMENT, ObterenPdfName.BLOCK);
							getPdfDocument().savePdfStructElement(id, imageStructElem);
						}
					}
					else //decorative or artifact image
					{
						beginMarkedContentSequence(PdfName.agxs);
						/* no image added to the pdfDoc structure tree and no annotations */
						itextDocument.writePict(elem, crop, defaultDPI, linkOn, level);
					}
					endMarkedContentSequence();
				}
				else
				{ // header or footer images
					// The artifact wrapper is added only when no header or footer artifact is
					// already open. Nesting artifact sequences is avoided elsewhere too.
					if (!this.inHeader && !this.inFooter) // begin artifact
					{
						beginHeaderFooterContent(inHeader ? ObterenPdfName.HEADER : ObterenPdfName.FOOTER);
					}
					itextDocument.writePict(elem, crop, defaultDPI, linkOn, level);
					if (!this.inHeader && !this.inFooter) // end artifact
					{
						endHeaderFooterContent();
					}
				}
			}
			else
			{ // pdfUA not checked or not a picture - could be a picture within a pdf though
				itextDocument.writePict(elem, crop, defaultDPI, linkOn, level);
			}
		}

		/// <summary>
		/// Write and add the shape to the the current page.
		/// </summary>
		/// <param name="shape"> The shape. </param>
		/// <exception cref="IOException"> If an "upper level" problem occurs when writing. </exception>
		public virtual void writeShape(ElementShape shape, Theme theme, bool inHeader, bool inFooter)
		{
			// The alt-text check and structure preparation run for body shapes even when pdfUA is
			// off. Without pdfUA the check only counts shapes and never throws.
			if (!inHeader && !inFooter)
			{ // non-header/footer shapes
				checkImageAltText(shape);
				handlePictPdfUAPrep(shape);
			}
			bool doWrapArtifact = (inHeader || inFooter) && !this.inHeader && !this.inFooter;
			if (doWrapArtifact)
			{
				beginHeaderFooterContent(inHeader ? ObterenPdfName.HEADER : ObterenPdfName.FOOTER);
			}
			itextDocument.writeShape(shape, theme);
			if (doWrapArtifact)
			{
				endHeaderFooterContent();
			}
		}
		
		/// <summary>
		/// Write a PDF to the output.
		/// </summary>
		/// <param name="elem"> the PDF element. </param>
		/// <exception cref="IOException"> If an "upper level" problem occurs when writing. </exception>
		public virtual void writePdf(ElementPdf elem, ElementSection sectOn, bool insertNewPage, java.lang.Runnable handleHeaderAndFooter)
		{
			itextDocument.writePdf(elem, sectOn, insertNewPage, handleHeaderAndFooter);
		}

        public virtual bool hasForms()
		{
			return true;
		}

		/// <summary> Add a text box at extent in the doc. Does not close the
		/// page, so you can add another after.
		/// 
		/// Uses the extent to calculate the position and size.
		/// </summary>
		/// <param name="extent"> Where to put in the docucment. </param>
		/// <param name="paraProps"> the paragraph properties to be used when layign out the box. This will (for example) determine the horz alignment of the text in the textbox. </param>
		/// <param name="charProps"> the character properties to be used when layign out the box. This will (for example) determine the font, color, etc of the text in the textbox.</param>
		/// <param name="multiLine"> true if the text box displays and accepts multiple lines of text. </param>
		/// <param name="enabled">   true if the user can enter data in the text field
		/// </param>
		/// <exception cref="IOException"> If cannot write to stream. </exception>
		public virtual void writeTextBox(RectangleInt extent, net.obteren.document.element.ElementParaProps paraProps, ElementChar charProps, String name, String text, bool multiLine, bool enabled)
		{
			// Twips are divided by 20 to get points, and y is flipped because the PDF origin is at
			// the bottom. The values passed as width and height are the right and top edges, not
			// sizes. For example, an extent of x=1440 and width=2880 gives x=72 and width=216.
			float x = extent.x / 20.0f;
			float y = getHeight() - (extent.y + extent.height);
			y /= 20.0f;
			float width = (extent.x + extent.width) / 20.0f;
			float height = getHeight() - extent.y;
			height /= 20.0f;

			itextDocument.writeTextBox(x, y, width, height, paraProps, charProps, name, text, multiLine, enabled);
		}

		/// <summary> Add a list field at extent in the doc. Does not close the
		/// page, so you can add another after.</summary>
		/// <param name="name">name to use, for identification.
		/// </param>
		/// <param name="indexSelected">table entry to display as highlighted by default.
		/// </param>
		/// <param name="choices">choices to use.
		/// </param>
		/// <param name="enabled">true if the user can change the list box.
		/// </param>
		/// <param name="formatting">format of the list.
		/// </param>
		/// <exception cref="IOException"> If cannot write to stream. </exception>
		public virtual void writeList(RectangleInt extent, String name, int indexSelected, String[] choices, String defaultText, bool enabled, ElementChar formatting)
		{
			float x = extent.x / 20.0f;
			float y = (getHeight() - (extent.y + extent.height)) / 20.0f;
			float width = (extent.x + extent.width) / 20.0f;
			float lineHeight = (getHeight() - extent.y) / 20.0f;

			itextDocument.writeList(x, y, width, lineHeight, name, indexSelected, choices, defaultText, enabled, formatting);
		}

		public virtual void writeCheckBox(RectangleInt extent, net.obteren.document.element.IElementFormCheckBox form)
		{
			float x = extent.x / 20.0f;
			float y = (getHeight() - (extent.y + extent.height)) / 20.0f;
			float width = (extent.x + extent.width) / 20.0f;
			float lineHeight = (getHeight() - extent.y) / 20.0f;

			itextDocument.writeCheckBox(x, y, width, lineHeight, form);
		}

		public virtual void writeCheckBoxText(RectangleInt extent, ElementText text)
		{
			float x = extent.x / 20.0f;

			float y = (getHeight() - (extent.y + extent.height)) / 20.0f;

			float width = (extent.x + extent.width) / 20.0f;

			float lineHeight = (getHeight() - extent.y) / 20.0f;

			itextDocument.writeCheckBoxText(x, y, width, lineHeight, text);
		}

		
		/// <summary>
		/// Add the data attached to this document (if any).
		/// </summary>
		/// <param name="process"> The processing information. </param> 
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF. </exception>
		public virtual void writeDataAttatchment(ProcessReport process)
		{
			// Bit 16 of the data mode requests the attachment. The data stream must be a
			// ByteArrayOutputStream for the cast to succeed.
			if ((process.getDataMode() & 16) != 0)
			{
				ByteArrayOutputStream stm;
				try
				{
					stm = (ByteArrayOutputStream) process.getDataStream();
				}
				catch (AlreadyProcessedException e)
				{
					throw new IOException(e);
				}
				itextDocument.pdfWriter.addFileAttachment("data.xml", stm.toByteArray(), "data.xml", "data.xml");
			}
		}
		
		public virtual void closeDocument()
		{
			itextDocument.closeDocument();
		}

		/// <summary>
		/// Copy the alternate text of link annotations from their structure parents into the annotation contents.
		/// </summary>
		/// <exception cref="IOException"> If an "upper level"  problem occurs when writing to PDF. </exception> 
		public virtual void fixPdfUaPageAnnotations()
		{
			ObterenPdfDocument pdfDoc = itextDocument.obterenPdfWriter.getObterenPdfDocument();
			ArrayList anns = pdfDoc.getAnnotations();
			Iterator it = anns.iterator();
			while (it.hasNext())
			{
				PdfAnnotation ann = (PdfAnnotation)it.next();
				// Identity comparison works because iText reuses static PdfName instances for
				// these names.
				if (ann.@get(PdfName.ahux) == PdfName.ahkx)
				{ // link annotation with alt text
					PdfDictionary parent = (PdfDictionary)ann.@get(PdfName.agwf);
					PdfName structureType = (PdfName)parent.@get(PdfName.ahsx);

					// The text key read depends on the parent's structure type. Either way, the
					// parent must have that key, or alt.toString() throws.
					if (structureType == PdfName.ahxt)
					{
						PdfString alt = (PdfString)parent.@get(PdfName.ahxt);
						ann.put(PdfName.ahbi, new PdfString(alt.toString()));
					}
					else if (structureType == PdfName.ahhi)
					{
						PdfString alt = (PdfString)parent.@get(PdfName.ahca);
						ann.put(PdfName.ahbi, new PdfString(alt.toString()));
					}
				}
			}
		}

		public virtual void writeEmptyPage()
		{
			itextDocument.writeEmptyPage();
		}
		
		public virtual void writeExistingPageStartNewPage()
		{
			itextDocument.writeNewPage();
		}

		
		/// <summary>
		/// Add the picture set as the page background to the page.
		/// </summary>
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF. </exception>
		public virtual void setBackgroundImage(int defaultDPI, ElementSection sectOn)
		{
			itextDocument.setBackgroundImage(defaultDPI, sectOn);
		}

		/// <summary> Get the width of the string using the bullet's font. </summary>
		/// <param name="text">
		/// </param>
		/// <returns> The width of the text.
		/// </returns>
		/// <exception cref="IOException">      If a "low level" problem occurs when writing to PDF.
		///  </exception>
		/// <exception cref="OutputLimitationException"> </exception>
		public virtual int getTextWidth(net.obteren.document.element.ElementChar bulletChar, String text)
		{
			return itextDocument.getTextWidth(bulletChar, text);
		}

		/// <summary> Draw a line from the current point to this point. The line has not physically appeared, yet. You must also 
		/// call stroke() to make it appear. You can add multiple call to lineTo() or combine call to lineTo, rectangle and moveTo; the 
		/// path is supported and will all be done when stroke() is called.
		/// 
		/// All coordinates are in RTF abs coords.
		/// </summary>
		/// <param name="x">
		/// </param>
		/// <param name="y"></param>
		public virtual void lineTo(float x, float y)
		{
			itextDocument.lineTo(x, y);
		}

		/// <summary>Make a change made with fillBackground() or moveTo() or such appear on the screen. If you do not call this, 
		/// the item will not appear (or at least, not always appear).  You must start your draw with moveTo() before you call 
		/// this function. If not, you will get unpredictable results.
		/// </summary>
		public virtual void stroke()
		{
			itextDocument.stroke();
		}

		/// <summary> Move the "cursor" to a given position without doing a draw.</summary>
		/// <param name="x">
		/// </param>
		/// <param name="y"></param>
		public virtual void moveTo(float x, float y)
		{
			itextDocument.moveTo(x, y);
		}

		/// <summary>
		/// Close the previous path line end to start. Currently used for filling and drawing polygons (see ArrowheadPolygon class).
		/// </summary>
		public virtual void closePath()
		{
			itextDocument.closePath();
		}

		/// <summary>
		/// Stroke the path and fill it.
		/// </summary>
		public virtual void fillStroke()
		{
			itextDocument.fillStroke();
		}

		/// <summary>
		/// set the line width. Used when next displayed and until a new one is set. Only
		/// use for line width, not for setting anything else.
		/// </summary>
		/// <param name="width"> In twips
		/// </param>
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF.
		///  </exception>
		public virtual void setLineWidth(float width)
		{
			itextDocument.setLineWidth(width);
		}

		/// <summary> Set the color to be drawn with. If this is not set, it will default to whatever it was last set to. If never set, it is black.
		/// This sets the RGB for stroke (the line).
		/// </summary>
		/// <param name="red"> Red of palette </param>
		/// <param name="green"> Green of palette </param>
		/// <param name="blue"> Blue of palette
		/// </param>
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF.
		///  </exception>
		public virtual void setRGBColorStroke(int red, int green, int blue)
		{
			itextDocument.setRGBColorStroke(red, green, blue);
		}

		/// <summary>
		/// Write the current content buffer to the content stream. Necessary before attempting to switch from within a document to a 
		/// sub-document.
		/// </summary>
		public virtual void writeContentToStream()
		{
			try
			{
				itextDocument.writeContentToStream();
			}
			catch (IOException e)
			{
				log.warn("writeContentToStream()", e);
			}
		}

		/// <summary> Start defining a path where the break between setDashed and nonDashed occurs on the units given. The path
		/// starts with a setDashed.
		/// </summary>
		/// <param name="unitsOn"> The the unit on may be a dot, a dash or even no mark. </param>
		/// <param name="unitsOff"> The units off. </param>
		/// <param name="phase"> The phase of the dash pattern. </param>
		public virtual void setLineDash(float unitsOn, float unitsOff, float phase)
		{
			itextDocument.setLineDash(unitsOn, unitsOff, phase);
		}

		/// <summary>
		/// End dashed lines - turn solid lines back on.
		/// </summary>
		public virtual void setLineDashOff()
		{
			itextDocument.setLineDashOff();
		}

		/// <summary> Set the color the next fillBackground will fill the are with.
		/// This sets the RGB for fill (the inside of the object).
		/// </summary>
		/// <param name="red"> red part of palette </param>
		/// <param name="green"> green part of palette </param>
		/// <param name="blue"> blue part of palette
		/// </param>
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF.
		///  </exception>
		public virtual void setRGBColorFill(int red, int green, int blue)
		{
			itextDocument.setRGBColorFill(red, green, blue);
		}

		/// <summary> Draw, but do not fill, a rectangle at a given position.
		/// 
		/// All coordinates are in RTF abs coords.
		/// </summary>
		/// <param name="x"> x coordinate of the top left corner of rectangle
		/// </param>
		/// <param name="y"> y coordinate of the top left corner of rectangle
		/// </param>
		/// <param name="w"> width of the rectangle
		/// </param>
		/// <param name="h"> height of the rectangle
		/// </param>
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF.
		///  </exception>
		public virtual void rectangle(float x, float y, float w, float h)
		{
			itextDocument.rectangle(x, y, w, h);
		}

		/// <summary> Fill a rectangle at a given position with the current fill color.
		/// 
		/// All coordinates are in RTF abs coords.
		/// </summary>
		/// <param name="x"> x coordinate of the top left corner of rectangle
		/// </param>
		/// <param name="y"> y coordinate of the top left corner of rectangle
		/// </param>
		/// <param name="w"> width of the rectangle
		/// </param>
		/// <param name="h"> height of the rectangle
		/// 
		/// </param>
		/// <exception cref="IOException"> if it cannot write to the stream. </exception>
		public virtual void fillBackground(float x, float y, float w, float h, int red, int green, int blue)
		{
			itextDocument.fillBackground(x, y, w, h, red, green, blue);

		}

        public virtual bool isPdfUA()
		{
			return pdfUA;
		}

        /// <summary>
		/// Start a sequence of vector drawing operations.
		/// </summary>
		public virtual void startPath()
		{
			// Vector drawing is always an artifact, so tagging is suppressed for the whole path.
			itextDocument.pdfContByte.setSuppressTagging(true);
			beginMarkedContentSequence(PdfName.agxs);
		}

		/// <summary>
		/// End a sequence of vector drawing operations.
		/// </summary>
		public virtual void endPath()
		{
			endMarkedContentSequence();
			// Tagging is not turned back on inside a header or footer, where the surrounding
			// artifact sequence is still open and must stay untagged.
			if (!inFooter && !inHeader)
			{
				itextDocument.pdfContByte.setSuppressTagging(false);
			}
		}

		/// <summary>
		/// Description of a font desired. We need to make sure the font matches not only the font name and size, but the special features
		/// like bolding. Since there are multiple ways to get the bold text, we track the bolding for aligning the baseline after we get the
		/// FontAndAttributes (FA) instance back.
		/// </summary>
        public class FontAndAttributes : java.lang.Object
		{

				/// <summary>
			/// The font we should be (logically) using - may be a different font than we actually use (bold or italic).
			/// </summary>
			protected internal Font font = null;

				/// <summary>
			/// True if we need to make this run bold by some method other than with the font.
			/// </summary>
			private bool renderBold = false;

				/// <summary>
			/// True if we need to make this run italic by some method other than with the font.
			/// </summary>
			private bool renderItalic = false;


			public FontAndAttributes(Font font, bool renderBold, bool renderItalic)
			{
				this.font = font;
				this.renderBold = renderBold;
				this.renderItalic = renderItalic;

			}

			public virtual Font getFont()
			{
				return font;
			}

			public virtual bool isRenderBold()
			{
				return renderBold;
			}

			public virtual bool isRenderItalic()
			{
				return renderItalic;
			}

			public override String toString()
			{
				return "FontAndAttributes{" + "font=" + font + ", renderBold=" + java.lang.Boolean.toString(renderBold) + ", renderItalic=" + java.lang.Boolean.toString(renderItalic) + '}';
			}
		}

		/// <summary> Our font properties, to we can cache them.
		/// 
		/// </summary>
        internal class FontProps : java.lang.Object
		{
			internal String fontName;

			internal bool bold;

			internal bool italic;

			internal float displaySize;

			internal bool codePageOk;

			internal java.awt.Color textColor;

			public FontProps(String fontName, bool bold, bool italic, float displaySize, bool codePageOk, java.awt.Color textColor)
			{
				this.fontName = fontName;
				this.bold = bold;
				this.italic = italic;
				this.displaySize = displaySize;
				this.codePageOk = codePageOk;
				this.textColor = textColor;
			}


			/// <summary>
            /// Compare this font description to another one.
            /// </summary>
            /// <param name="o"> The object we are comparing this one to </param>
            /// <returns> true if they are equal </returns>
            public override bool equals(Object o)
			{
				if (this == o)
				{
					return true;
				}
				if (o == null || GetType() != o.GetType())
				{
					return false;
				}

				FontProps fontProps = (FontProps) o;

				if (bold != fontProps.bold)
				{
					return false;
				}
				if (codePageOk != fontProps.codePageOk)
				{
					return false;
				}
				if (displaySize != fontProps.displaySize)
				{
					return false;
				}
				if (italic != fontProps.italic)
				{
					return false;
				}
				if (!textColor.equals(fontProps.textColor))
				{
					return false;
				}
				if (!fontName.Equals(fontProps.fontName))
				{
					return false;
				}

				return true;
			}

			/// <summary>
			/// Create a hascode for this FontProp.
			/// </summary>
			/// <returns> int Computed hash code. </returns>
			public override int hashCode()
			{
				int result = java.lang.String.instancehelper_hashCode(fontName);
				result += (bold ? 31 : 0);
				result += (italic ? 37 : 0);
				result += (codePageOk ? 41 : 0);
				result ^= (int)displaySize;
				result ^= textColor.hashCode();
				return result;
			}
		}

		/// <summary> Get the font and bold and italic if that is need to be done as well (if false, bold and italic are false).</summary>
		/// <param name="text">      The text we should be printing with this font </param>
		/// <param name="chrFormat">     Character format. </param>
		/// <param name="fontSize"> The size of thefont. </param>
		/// <param name="codePageOk">
		/// </param>
		/// <returns> the font. Will never be null. </returns>
		/// <exception cref="IOException"> If a "low level" problem occurs when writing to PDF.  </exception>
		/// <exception cref="OutputLimitationException"> </exception>
		protected internal virtual iTextOutputBuilder.FontAndAttributes getFont(ElementChar chrFormat, String text, float fontSize, bool codePageOk)
		{
			// The cache key uses the color from determineFontColor, not the raw character color. A
			// font object carries its color, so cached fonts must differ by color.
			bool cpOk = codePageOk ? true : false;
			java.awt.Color color = determineFontColor(chrFormat);

			FontProps key = new FontProps(chrFormat.getFontName(), chrFormat.isBoldByCharset(), chrFormat.isItalicByCharset(), (float)fontSize, cpOk, color);
			Font font = (Font) fontCache.get(key);
			if (null == font)
			{
				font = itextDocument.getXFont(key.fontName, chrFormat.isBoldByCharset(), chrFormat.isItalicByCharset(), (float)fontSize, true, cpOk);
				BaseColor pdfColor = ITextHelpers.itextColorFromJavaColor(key.textColor);
				font.setColor(pdfColor);

				fontCache.put(key, font);
			}

			//if char is Symbol or Wingdings, the character may be bold by charset but the font may not support the character bold, so use a non bold version of the font and replace the current font's bold attribute.
			if (checkForGlyphs && ((chrFormat.isBoldByCharset() || chrFormat.isItalicByCharset()) && (chrFormat.getCharset() == 2 || chrFormat.getCharset() == 3)))
			{
				bool canDisplayWithStyle = true;

				for (int i = 0; i < text.Length; i++)
				{
					if (!font.getBaseFont().charExists(text[i]))
					{
						canDisplayWithStyle = false;
						break;
					}
				}

				//If we can not display this character with its properties, default to normal styling and convert glyph by replacing the bold/italic attributes.
				if (!canDisplayWithStyle)
				{
					log.warn("The font " + key.fontName + "(" + (key.bold ? " bold," : "") + (key.italic ? "italic" : "") + "cannot render the text " + text + ". Using normal style for font and will transform the glyphs");
					// The fallback key uses the calculated fore color, not determineFontColor. For
					// AUTO colors the two may differ.
					key = new FontProps(chrFormat.getFontName(), false, false, (float)fontSize, cpOk, chrFormat.getCalculatedForeColor().getJavaColor());
					font = (Font) fontCache.get(key);
					if (null == font)
					{
						font = itextDocument.getXFont(key.fontName, false, false, (float)fontSize, true, cpOk);
						BaseColor pdfColor = ITextHelpers.itextColorFromJavaColor(key.textColor);
						font.setColor(pdfColor);

						fontCache.put(key, font);
					}
					// renderBold and renderItalic are true only in this fallback path. On every
					// other path, styling comes from the font itself.
					return new FontAndAttributes(font, chrFormat.isBoldByCharset(), chrFormat.isItalicByCharset());
				}
			}

			return new FontAndAttributes(font, false, false);
		}


		/// <summary>
		/// Create the iText chunk for a ElementTab. It fills the tab width with its leader character.
		/// </summary>
		/// <param name="tab"> The tab we are creating the Chunk for. </param>
		/// <param name="fnt"> The font that will be used to position its dots.</param>
		/// <param name="chr"> The character leading into this chunk. We need the highlight color if it has one. </param>
		/// <param name="hasTextBefore"> True if text precedes the tab on this line; only then is it underlined. </param>
		/// <returns> The chunk for this tab, filled with as many leader characters as fit in the tab width. </returns>
		/// <exception cref="IOException"> If cannot write to PDF. </exception>
		/// <exception cref="OutputLimitationException"> </exception>
        protected internal virtual com.itextpdf.text.Phrase createTabChunk(ElementTab tab, Font fnt, ElementChar chr, bool hasTextBefore)
		{
			int leader = tab.getAttributes().getLeader();
			String tabSpace = "" + (char)leader;

			Font fontLead = fnt;
			//Windows Symbol font maps some glyph to unicode private area: using Helvetica fixes this bug.
			if (leader == 0x20 && null != fnt.getBaseFont() && fnt.getBaseFont().isFontSpecific())
			{
				try
				{
					BaseFont		baseFont;

					baseFont = BaseFont.createFont("Helvetica", "Cp1252", false);
					fontLead = new Font(baseFont, fnt.getSize(), Font.NORMAL);
				}
				catch (System.Exception e)
				{
					log.warn("Could not create Helvetica for tab spacing, using original font: " + e.Message);
				}
			}

			Chunk chunk = new TabLeaderChunk(this, tabSpace, fontLead);
			float width = tab.getWidth();
			// The leader count is the tab width in twips divided by one glyph's width in twips,
			// rounded down. For example, a 1440-twip tab with a 3-point dot (60 twips) gets 24
			// dots.
			float widthTab = (float)(chunk.getWidthPoint()* 20.0);
			int numTabs = (int)(width / widthTab);
			java.lang.StringBuilder sb = new java.lang.StringBuilder(numTabs);
			while (numTabs-- > 0)
			{
				sb.append((char) leader);
			}

			chunk = new Chunk(sb.toString(), fontLead);

			// A white background is never drawn, so white highlight is the same as none.
			if (chr.hasBackgroundOrHighlight())
			{
				RgbColor backgroundColor = chr.getCalculatedBackColor();
				//Only a non-white background is drawn.
				if (null != backgroundColor && !backgroundColor.equals(RgbColor.WHITE))
				{
					BaseColor iTextColor = backgroundColor.getITextColor();
					chunk.setBackground(iTextColor, 0, 0, 0, 1);
				}
			}

			// Tabs are underlined only after text on the same line, so a leading tab never shows
			// an underline.
			if (hasTextBefore)
			{
				UnderlineProperty und = chr.getCalculatedUnderline();

				if (null != und && und.getType() != UnderlineProperty.UNDER_NONE)
				{
					BaseColor color;

					color = (und.getColor().getRgbColor(itextDocument.wrDoc.getHeader().getTheme(), null)).getITextColor();

					// These widths are in twips and, unlike text underlines, are not scaled by
					// font size.
					float singleLine = 9;
					float twoLine = 31;
					float thickLine = 17;

					float normal = 0.0f;
					switch (und.getType())
					{
						case UnderlineProperty.UNDER_DOUBLE:
							chunk.setUnderline(color, (float)(singleLine / 20.0), normal, -2.75f, normal, PdfContentByte.LINE_CAP_BUTT);
							chunk.setUnderline(color, (float)(singleLine / 20.0), normal, -1f, normal, PdfContentByte.LINE_CAP_BUTT);
							break;
						case UnderlineProperty.UNDER_THICK:
							chunk.setUnderline(color, (float)(twoLine / 20.0), normal, -1.25f, normal, PdfContentByte.LINE_CAP_BUTT);
							break;
						case UnderlineProperty.UNDER_SINGLE:
							chunk.setUnderline(color, (float)(thickLine / 20.0), normal, -1.75f, normal, PdfContentByte.LINE_CAP_BUTT);
							break;
						case UnderlineProperty.UNDER_WORDS:
							// This underline type splits the chunk into words and spaces, so only
							// the words are underlined.
							return this.underlineAllWords(chunk, thickLine, normal, color);
					}
				}
			}

			return new Phrase(chunk);
		}

		/// <summary>
		/// Add all chunks in the phrase elem to the phrase.
		/// </summary>
		/// <param name="phrase"> The phrase we are adding to.</param>
        /// <param name="elem"> The phrase we are adding.</param>
		/// <param name="isBulletPoint">True if numbered list.</param>
		private void addToPhrase(com.itextpdf.text.Phrase phrase, com.itextpdf.text.Phrase elem, bool isBulletPoint)
		{
			Iterator i = elem.iterator();
			while (i.hasNext())
			{
				if (null != linkOn)
				{
					// Each chunk added while a link is open records its index in the target
					// phrase. writeLineBuffer clears links per line, so the indexes are local to
					// the line.
					links.add(java.lang.Integer.valueOf(phrase.size()));
				}
				phrase.add((com.itextpdf.text.Element)i.next());
			}
		}

		/// <summary>
		/// Return the direction to use for displaying (and laying out) the run.
		/// </summary>
		/// <param name="runProps"> and ElementChar with the properties of the current run</param>
		/// <returns> PdfWriter.RUN_DIRECTION_LTR or PdfWriter.RUN_DIRECTION_RTL</returns>
        protected internal virtual int getRunDirection(ElementChar runProps)
		{
			return runProps.isLtr() ? PdfWriter.RUN_DIRECTION_LTR : PdfWriter.RUN_DIRECTION_RTL;
		}

		/// <summary>
		/// Process the chunk c before adding it to the document, doing transformations like special bolding, highlighting, strike through as needed.
		/// </summary>
		/// <param name="renderBold">True if we are rendering bold explicitly.</param>
		/// <param name="renderItalic">True if we are rendering italics / oblique explicitly.</param>
		/// <param name="chnk"> The chunk to be processed.</param>
		/// <param name="line"> </param>
		/// <param name="chr"></param>
        protected internal virtual com.itextpdf.text.Phrase processChunkFormatting(ElementChar chr, bool renderBold, bool renderItalic, Chunk chnk, ElementLine line, ElementLink link)
		{
			bool bb = renderBold ? true : false;
			bool ii = renderItalic ? true : false;

			if (null != link)
			{
				itextDocument.writeAction(chnk, link);
			}

			int isTableCellVertAlignCenter = 0;
			ElementCell parentCell = (ElementCell)chr.getParentOfType(TYPE_CELL);
			if (null != parentCell)
			{
				isTableCellVertAlignCenter = parentCell.getProps().getCalculatedVerticalAlignment().getValue() == 'c' && chr.getCalculatedVertAlign() == 0 ? 1 : 0;
			}

			//If vertical align isn't center or the char isn't superscript/subscript, adjust the baseline (fixes bug 6133)
			int shift = chr.getVerticalShift(chr.getCharset());
			if (shift != 0 && isTableCellVertAlignCenter == 0)
			{
				chnk.setTextRise(shift / 20.0f);
			}

			// ***** Perform bolding, italizing or strike-through if it is not done via font *****
			if (ii)
			{
				// we are using 0.25 for italic - we could use 0.33 but this is more consistent with other (poi/aspose) outputs.
				chnk.setSkew(0, 25);
			}
			if (bb)
			{
				// this is poi's outline bolding method. Using PdfContentByte.setLineWidth did not seem
				// to change the width of the line.
				chnk.setTextRenderMode(PdfContentByte.TEXT_RENDER_MODE_FILL_STROKE, 0.5f, null);
			}

			if (chr.hasBackgroundOrHighlight())
			{
				RgbColor backgroundColor = chr.getCalculatedBackColor();
				//Only a non-white background is drawn.
				if (null != backgroundColor && !backgroundColor.equals(RgbColor.WHITE))
				{
					BaseColor iTextColor = backgroundColor.getITextColor();
					chnk.setBackground(iTextColor, 0, 0, 0, 1);
				}
			}

			if (chr.getCalculatedStrikeThrough() != 0)
			{
				// The strike line's height comes from the ascent; for example, an ascent of 383
				// twips gives 100 twips, or 5 points. The double variant puts one line 20 twips
				// below that height and one 18 twips above it.
				float baseline = (float)(line.getTextAscent() / 3.83);
				float normal = 0.0f;
				float thick = 0.75f;
				BaseColor color = chr.getCalculatedForeColor().getITextColor();

				switch (chr.getCalculatedStrikeThrough())
				{
					case 1:
						chnk.setUnderline(color, thick, normal, (float)(baseline / 20.0), normal, PdfContentByte.LINE_CAP_BUTT); break;
					case 2:
						chnk.setUnderline(color, thick, normal, (float)((baseline - 20) / 20.0), normal, PdfContentByte.LINE_CAP_BUTT);
						chnk.setUnderline(color, thick, normal, (float)((baseline + 18) / 20.0), normal, PdfContentByte.LINE_CAP_BUTT);
						break;
				}

			}

			UnderlineProperty und = chr.getCalculatedUnderline();

			// und is assumed not null here, unlike the null check in createTabChunk.
			if (und.getType() != UnderlineProperty.UNDER_NONE)
			{
				BaseColor color = (und.getColor().getRgbColor(itextDocument.wrDoc.getHeader().getTheme(), null)).getITextColor();

                // Underline widths scale with the font size relative to 24. For example, at size
                // 12 the single width is 9 × 0.5 = 4.5 twips, or 0.225 points. Without a size, the
                // factor is 1.
                float textSizeMult = chr.getFontSize() == null ? 1f : chr.getFontSize().intValue() / 24f;
				float singleLine = 9 * textSizeMult;
				float twoLine = 31 * textSizeMult;
				float thickLine = 17 * textSizeMult;

				float normal = 0.0f;

                switch (und.getType())
				{
					case UnderlineProperty.UNDER_DOUBLE:
						chnk.setUnderline(color, (float)(singleLine / 20.0), normal, -2.75f, normal, PdfContentByte.LINE_CAP_BUTT);
						chnk.setUnderline(color, (float)(singleLine / 20.0), normal, -1f, normal, PdfContentByte.LINE_CAP_BUTT);
						break;
					case UnderlineProperty.UNDER_THICK:
						chnk.setUnderline(color, (float)(twoLine / 20.0), normal, -1.25f, normal, PdfContentByte.LINE_CAP_BUTT);
						break;
					case UnderlineProperty.UNDER_SINGLE:
						chnk.setUnderline(color, (float)(thickLine / 20.0), normal, -1.75f, normal, PdfContentByte.LINE_CAP_BUTT);
						break;
					case UnderlineProperty.UNDER_WORDS:
						return this.underlineAllWords(chnk, thickLine, normal, color);
				}
			}
			return new Phrase(chnk);
		}
		
		/// <summary>
		/// Create a new phrase with all the words underlined but none of the spaces.
		/// </summary>
        /// <param name="chnk">Chunk to be processsed</param>
		/// <param name="underSnglWidth">Width of underline.</param>
		/// <param name="underMult">Thickness of underline.</param>
		/// <param name="color">Color of underline.</param>
		/// <returns>New phrase with underlined words and not underlined spaces.</returns>
		protected internal virtual Phrase underlineAllWords(Chunk chnk, float underSnglWidth, float underMult, BaseColor color)
		{
			Phrase retval = new Phrase();
			String s = chnk.getContent();
			String spaces = "";
			int n = 0;

			while (!(n == -1))
			{
				n = s.IndexOf(' ');
				if (n != -1)
				{
					// A leading space is moved into the pending spaces and removed from s. A word
					// is emitted with the spaces before it, and s keeps the space that follows it,
					// so the next pass collects that space.
					if (n == 0)
					{
						spaces = spaces + s.Substring(0, (n + 1) - (0));
						s = s.Substring(n + 1);
					}
					else
					{
                        String t1 = spaces;
                        Font f1 = chnk.getFont();
                        retval.add(new SpacesChunk(this, t1, f1));

                        spaces = "";
						String s1 = s.Substring(0, (n) - (0));
						Font fon = chnk.getFont();
						WordChunk ttl = new WordChunk(this, s1, fon);
						ttl.setUnderline(color, (float)(underSnglWidth / 20.0), underMult, -1.75f, underMult, PdfContentByte.LINE_CAP_BUTT);
						retval.add(ttl);
						s = s.Substring(n);
					}
				}
			}
			// Text left after the last space is the final word. Any spaces before it go out as
			// trailing spaces, and text ending in spaces leaves those spaces unwritten.
			if (s.Length > 0)
			{
				if (spaces.Length > 0)
				{
                    String t1 = spaces;
                    Font f1 = chnk.getFont();
                    retval.add(new TrailingSpacesChunk(this, t1, f1));
                }

				String s1 = s;
				Font fon1 = chnk.getFont();
				LastWordChunk ttl = new LastWordChunk(this, s1, fon1);
				ttl.setUnderline(color, (float)(underSnglWidth / 20.0), underMult, -1.75f, underMult, PdfContentByte.LINE_CAP_BUTT);
				retval.add(ttl);
			}

			return retval;
		}

		/// <summary>
		/// Write out the buffer of text we currently have to the PDF. If no text, do not write.
        /// </summary>
		/// <param name="sect">The section the line is located in.</param>
        /// <param name="markOn">Bookmark we are on.</param>
		/// <param name="crop">the crop region or null if not cropping.</param>
		/// <param name="para">Paragraph the line is located in.</param>
        /// <param name="runDirection">Orientation of the text, left to right or right to left.</param>
		/// <param name="mode">Render mode for the text.</param>
		/// <param name="someSpacing">True if at least one character in the line has character spacing, false if none have it.</param>
		/// <param name="phrase">This phrase is the text that must be processed into this line.</param>
		/// <param name="baseline">Baseline of the line.</param>
		/// <param name="rotation">number of degrees to rotate text.</param>
		/// <param name="textExtent">The size of the text in this line, for use by both clipping code and the origin variables. Origin in rtf coordinates with 0,0 at top left corner.</param>
		/// <param name="algn">Override the alignment on the paragraph with this value.</param>
		/// <param name="inHeader"> True if writing a header element.</param>
		/// <param name="inFooter"> True if writing a footer element.</param>
		/// <exception cref="IOException">If error writing to disk.</exception>
        protected internal virtual void processLine(net.obteren.document.element.ElementSection sect, net.obteren.document.element.ElementMark markOn, net.obteren.document.RectangleInt crop, ElementPara para,
			int runDirection, int mode, bool someSpacing, com.itextpdf.text.Phrase phrase, int baseline, float rotation, RectangleInt textExtent, int algn, bool inHeader, bool inFooter)
		{
			try
			{
				//If clipped, surround this text with a set of commands to clip this, restore when we are done.
				if (null != crop)
				{
					itextDocument.pdfContByte.saveState();
					itextDocument.pdfContByte.rectangle(crop.x / 20.0f, (sect.getPaperHeight().getValue() - crop.getBottom()) / 20.0f, crop.width / 20.0f, crop.height / 20.0f);
					itextDocument.pdfContByte.clip();
					itextDocument.pdfContByte.newPath();
				}

				if (algn == -1)
				{
					algn = getAlignment(para, mode);
				}

				// Rotated text is always left-aligned, because showTextAligned positions from its
				// anchor point.
				if ((float)rotation != 0)
				{
					algn = ALIGN_LEFT;
				}

				// figure out the origin of text.
				float x = textExtent.x / 20.0f;
				if ((float)rotation == 0)
				{
					// Non-justified lines are widened so no glyph is clipped: 120 twips (6 points)
					// above and below, or 360 twips (18 points) when cropping. Justified lines
					// keep their exact width so the spacing stays correct.
					if (mode == 1 || !para.getProps().getCalculatedAlignment().isAlignmentJustified())
					{
						// widen the extent so glyphs are not clipped - more when cropping.
						int adj = null != crop ? 360 : 120;
						textExtent.setTop(textExtent.y - adj);
						textExtent.setBottom(textExtent.getBottom() + adj);

						switch (algn)
						{
							case ALIGN_LEFT: //left
							{						// make sure the extent extends to the end of the visible area
								int rightMost = null != crop ? crop.getRight() : sect.getPaperWidth().getValue();
								textExtent.setRight(java.lang.Math.max(rightMost, textExtent.getRight()));
							}
								break;
							case ALIGN_CENTER: //center

							{						// make sure the extent extends to both ends of the visible area
								// Centered text is widened equally on both sides by the larger of
								// its two distances to the visible edges. This keeps the center in
								// place while the column reaches both edges.
								int leftRightWidth = textExtent.x - (null != crop ? crop.x : 0);
								int rightLeftWidth = (null != crop ? crop.getRight() : sect.getPaperWidth().getValue()) - textExtent.getRight();
								int centerWidth = java.lang.Math.max(leftRightWidth, rightLeftWidth);
								// and now extend to get it there.
								if (centerWidth > 0)
								{
									textExtent.setLeft(textExtent.x - centerWidth);
									textExtent.setRight(textExtent.getRight() + centerWidth);
								}
							}
								break;
							case ALIGN_RIGHT: //right

							{			// make sure the extent extends to the start of the visible area
								int leftMost = null != crop ? crop.x : 0;
								textExtent.setLeft(java.lang.Math.min(leftMost, textExtent.x));
							}
								break;
						}
					}
				}

				algn = adjustAlignmentForDirection(algn, runDirection);

				// draw non-vertical text.
				if ((float)rotation != 0)
				{
					float x1 = textExtent.x / 20.0f;
					// Rotated text is anchored at the bottom of the extent for angles under 180
					// and at the top otherwise.
					float y1 = (sect.getPaperHeight().getValue() - ((float)rotation < 180 ? textExtent.getBottom() : textExtent.y)) / 20.0f;
					setPhraseParent(phrase, false);
					itextDocument.showTextAligned(x1, y1, phrase, runDirection, (float)rotation, algn);
				}
				else
				{
					ObterenColumnTextWrapper ct = new ObterenColumnTextWrapper(itextDocument.pdfContByte);
					ObterenBidiLine bidiLine = new ObterenBidiLine();
					ct.setBidiLine(bidiLine);
					ct.setAlignment(algn);
					ct.setRunDirection(runDirection);
					if (para.getProps().getCalculatedAlignment().isAlignmentJustified())
					{
						ct.setSpaceCharRatio(PdfWriter.NO_SPACE_CHAR_RATIO);
					}
					// Links are merged only when a line holds more than one link chunk, so each
					// link becomes one structure element.
					if (links.size() > 1 && pdfUA)
					{
						phrase = consolidateLinks(phrase);
					}
					if (!someSpacing)
					{
						// The column is one point below to two points above the baseline, in the
						// parent's page coordinates. Footer baselines are recomputed from the
						// bottom when the parent's height differs from the paper height, so
						// footers stay at the same distance from the bottom.
						int paraHeight = parent.getHeight();
						float screenScale = paraHeight / (float)sect.getPaperHeight().getValue();
						if (inFooter)
						{
							if (screenScale != 1.0f)
							{
								int distFromBottom = sect.getPaperHeight().getValue() - baseline;
								baseline = paraHeight - distFromBottom;
							}
						}

						setPhraseParent(phrase, isBulletText);
						ct.setSimpleColumn(phrase, textExtent.x / 20.0f, ((paraHeight - baseline) / 20.0f) - 1, (textExtent.getRight() / 20.0f) + 1, ((paraHeight - baseline) / 20.0f) + 2, 2, algn);
						ct.go();
					}
					else
					{
						// item1 holds index 0 so that each single-character phrase that belongs to
						// a link is tagged as a link. item2 is empty, so all other characters are
						// tagged as spans.
						ArrayList item1 = new ArrayList(java.util.Collections.singletonList(java.lang.Integer.valueOf(0)));
						ArrayList item2 = new ArrayList();
						int indexInPhrase = 0;

						//write each character on its own so the character spacing is honored
						Iterator chunkIterator = phrase.getChunks().iterator();
						while (chunkIterator.hasNext())
						{
							Chunk chunk = (Chunk)chunkIterator.next(); //get chunk

							int isLink = (pdfUA && links.contains(java.lang.Integer.valueOf(indexInPhrase))) ? 1 : 0;

							// The spacing is taken from each original chunk, so characters keep
							// the spacing of the run they came from.
							float extraCharSpace = chunk.getCharacterSpacing();
							String text = chunk.getContent(); //text gotten from chunk

							for (int i = 0; i < text.Length; i += net.obteren.util.StringUtils.getSurrogatableLength(text, i))
							{
								TRAP.trap(net.obteren.util.StringUtils.getSurrogatableLength(text, i) > 1);
								String singleChar = net.obteren.util.StringUtils.getSurrogatableString(text, i);
								//replace spaces with non breaking spaces
								if (singleChar == " ")
								{
									singleChar = "\u00A0";
								}

								Chunk oneCharChunk = new Chunk(singleChar, chunk.getFont());
								oneCharChunk.setAttributes(chunk.getAttributes());
								Phrase onePhrase = new Phrase();
								onePhrase.add(oneCharChunk);

								setPhraseParent(onePhrase, false, isLink == 1 ? item1 : item2);

								float charWidth = oneCharChunk.getWidthPoint();
								ct.setSimpleColumn(onePhrase, x, ((sect.getPaperHeight().getValue() - baseline) / 20.0f) - 1, (x + charWidth) + 1, ((sect.getPaperHeight().getValue() - baseline) / 20.0f) + 2, 2, algn);
								ct.go();
								// Each character is placed at the previous position plus its width
								// plus the spacing, all in points. This is why spaced lines are
								// written one character at a time.
								x = x + charWidth + extraCharSpace;
							}
							indexInPhrase++;
						}
					}
					// Write out any phrase that will cause link structure element to be created.
					Iterator pendingIt = pendingStructElements.iterator();
					while (pendingIt.hasNext())
					{
						PendingPDFItem pendingStructElem = (PendingPDFItem)pendingIt.next();
						ColumnText pendingCt = pendingStructElem.textToWrite;
						setPhraseParent(pendingStructElem.phrase, false, pendingStructElem.links);
						pendingCt.go();
					}
					// Make sure to clear out the items in the list so they don't get processed again.
					pendingStructElements.clear();
				}
			}
			finally
			{
				if (null != crop)
				{
					itextDocument.pdfContByte.restoreState();
				}
			}
		}

		/// <summary>
		/// Convert the paragraph alignment value to the PDF value.
		/// </summary>
		/// <param name="para"> The paragraph. </param>
		/// <param name="mode"> The text render mode. </param>
        protected internal virtual int getAlignment(ElementPara para, int mode)
		{
			// Mode 1 always writes left-aligned. For justified paragraphs, modes 3, 5 and 6 give
			// left alignment, modes 2 and 4 justify every line including the last, and other modes
			// give ordinary justification.
			if (mode == 1)
			{
				return ALIGN_LEFT;
			}
			int paraAlignValue = para.getProps().getCalculatedAlignment().getValue();
			if (para.getProps().getCalculatedAlignment().isAlignmentJustified())
			{
				switch (mode)
				{
					case 3:
					case 5:
					case 6:
						return ALIGN_LEFT;
					case 2:
					case 4:
						return ALIGN_JUSTIFIED_ALL;
					default:
						return ALIGN_JUSTIFIED;
				}
			}
			int switchTemp_1 = paraAlignValue;
			if (switchTemp_1 == 'c')
			{
				return ALIGN_CENTER; // Center
			}
			if (switchTemp_1 == 'r')
				return ALIGN_RIGHT; // Right
			return ALIGN_LEFT; // Left

		}

		/// <summary> Convert the alignment according to the direction.</summary>
		/// <param name="align">this is the paragraph alignment before adjusting for the run direction
		/// </param>
		/// <param name="runDirection">PdfWriter.RUN_DIRECTION_LTR or PdfWriter.RUN_DIRECTION_RTL
		/// </param>
        protected internal virtual int adjustAlignmentForDirection(int align, int runDirection)
		{
            // Under RTL, left and right are swapped; center and the justified values stay
            // unchanged.
            if (runDirection != PdfWriter.RUN_DIRECTION_RTL) return align;
			int switchTemp = align;
			if (switchTemp == ALIGN_LEFT)
				return ALIGN_RIGHT;
			if (switchTemp == ALIGN_RIGHT)
				return ALIGN_LEFT;
			return align;
		}

        #region PdfUa Methods
	    /// <summary>
		/// Set links' parents and bullet point's parents
		/// </summary>
		/// <param name="p"> for links </param>
		/// <param name="isBulletPoint"> for bullet points point </param>
		public virtual void setPhraseParent(com.itextpdf.text.Phrase p, bool isBulletPoint)
		{
			setPhraseParent(p, isBulletPoint, links);
		}

		/// <summary>
		/// Consolidate chunks to have their own structure element. </summary>
        /// <param name="p">phrase in line to be processed.</param>
		/// <returns> result phrase with the correct links consolidated and integer for their own structure elements </returns>
		private com.itextpdf.text.Phrase consolidateLinks(com.itextpdf.text.Phrase p)
		{
			// consolidate chunks with same link attributes (ListIValues that hold the chunk number) into 1.
			com.itextpdf.text.Phrase consolidatedLinksPhrase = new com.itextpdf.text.Phrase();

			com.itextpdf.text.Chunk chunk = null;
			int chunkLoc = -1;

			for (int i = 0; i < p.size(); i++)
			{ //simple for loop without iterators
				com.itextpdf.text.Element el = (com.itextpdf.text.Element)p.get(i);

				if (el is com.itextpdf.text.Chunk && links.contains(java.lang.Integer.valueOf(i)))
				{ //link found
					if (chunk == null)
					{
						chunkLoc = consolidatedLinksPhrase.size();
						chunk = (com.itextpdf.text.Chunk)el;
					}
					else
					{
						chunk.append("" + (com.itextpdf.text.Chunk)el);
					}

					// Each old index is removed as it is read, and addCurrentChunk adds the new
					// index. After this, links refers to positions in the returned phrase.
					links.remove(links.indexOf(java.lang.Integer.valueOf(i)));
					if (linkEnd.contains(java.lang.Integer.valueOf(i + 1)))
					{
						addCurrentChunk(consolidatedLinksPhrase, chunk, chunkLoc);
						chunk = null;
					}

				}
				else
				{
					// Add currently built chunk.
					if (chunk != null)
					{
						addCurrentChunk(consolidatedLinksPhrase, chunk, chunkLoc);
						chunk = null;
					}
					// Just add new element. Will be added as part of new structure element.
					consolidatedLinksPhrase.add(el);
				}
			}
			if (chunk != null)
			{
				addCurrentChunk(consolidatedLinksPhrase, chunk, chunkLoc);
			}
			return consolidatedLinksPhrase;
		}

		/// <summary>
		/// Set links' parents and bullet point's parents.
		/// </summary>
		/// <param name="p">for links.</param>
		/// <param name="isBulletPoint">for bullet point text.</param>
		/// <param name="phraseLinks">List of links that will get a parent</param>
		public virtual void setPhraseParent(com.itextpdf.text.Phrase p, bool isBulletPoint, java.util.List phraseLinks)
		{
			// No structure is made for header or footer text, or when pdfUA is off.
			if (!pdfUA || inHeader || inFooter)
			{
				return;
			}

			for (int i = 0; i < p.size(); i++)
			{ //simple for loop. Don't want to use iterator of phrase since we want access to the links ArrayList and its indexOf method.
				com.itextpdf.text.Element el = (com.itextpdf.text.Element)p.get(i);
				if (el is com.itextpdf.text.Chunk)
				{
					PdfName linkOrTextStructureType = PdfName.ahna;
					if (phraseLinks.contains(java.lang.Integer.valueOf(i)))
					{
						linkOrTextStructureType = PdfName.ahkx;
					}
					// Link chunks become link elements and all other chunks become spans. Their
					// parent is the bullet label on a list's first line, or the paragraph element
					// otherwise.
					com.itextpdf.text.pdf.PdfStructureElement parentStructElement = (!isBulletPoint ? currentParaStructure : currentBulletLabelStructure);
					ObterenPdfStructureElement linkOrSpanStructElem = new ObterenPdfStructureElement(parentStructElement, linkOrTextStructureType, ((com.itextpdf.text.Chunk)el).getId());
					this.getPdfDocument().savePdfStructElement(((com.itextpdf.text.Chunk)el).getId(), linkOrSpanStructElem);
				}
			}
		}

		/// <summary>
		/// The top most structure in the parentStructureStack.
		/// </summary>
		/// <returns> current parent element for new tag. </returns>
		public virtual PdfStructureElement getCurrentParent()
		{
			if (!parentStructureStack.empty())
			{
				return ((PdfStructureElement)parentStructureStack.peek());
			}
			else
			{
				// With nothing pushed, new elements attach to the document's root structure
				// element.
				return getStructureRoot();
			}
		}

		/// <summary>
		/// The root structure element of the document.
		/// </summary>
		/// <returns> the structure root. </returns>
		public virtual PdfStructureElement getStructureRoot()
		{
			return itextDocument.obterenPdfWriter.getObterenPdfDocument().getPdfStructElement(itextDocument.obterenPdfWriter.getObterenPdfDocument().getId());
		}

		public virtual ObterenPdfDocument getPdfDocument()
		{
			return itextDocument.obterenPdfWriter.getObterenPdfDocument();
		}

		/// <summary>
		/// Add the current chunk's link to the current phrase.
		/// </summary>
		/// <param name="phrase"> The phrase with accumulated chunks. </param>
		/// <param name="chunk">  The newest chunk that will be added to the phrase.</param>
		/// <param name="index">  The new chunk's index in the phrase. </param>
		private void addCurrentChunk(com.itextpdf.text.Phrase phrase, com.itextpdf.text.Chunk chunk, int index)
		{
			phrase.add(chunk);
			links.add(java.lang.Integer.valueOf(index));

		}

		/// <summary>
		///  Delete all list structure elements in stack.
		/// </summary>
		private void clearListStructure()
		{
			// Each open list level has exactly three entries on the parent stack. Popping three
			// per map entry assumes nothing else was pushed above them.
			int popAmount = listStructureMap.size() * 3; // there are 3 structure elements per List Level - List/LI/LBody
			for (int i = 0; i < popAmount; i++)
			{
				this.parentStructureStack.pop();
			}
			currentListStructure = null;
			currentListItemStructure = null;
			currentBulletLabelStructure = null;
			currentListLevel = -1;
			currentList = -1;
			listStructureMap.clear();
		}

		/// <summary>
		/// Delete all table structure elements in stack.
		/// </summary>
		private void clearTableStructure()
		{
			// Pops one cell, one row and one table per iteration. The three stacks and the parent
			// stack must hold matching entries for this to balance.
			while (currentTableStack.size() > 0)
			{
				this.currentCellStack.pop();
				this.parentStructureStack.pop();

				this.currentRowStack.pop();
				this.parentStructureStack.pop();

				this.currentTableStack.pop();
				this.parentStructureStack.pop();
			}
		}

		/// <summary>
		/// Set pdf/ua structure for lists as required by pdf/ua. </summary>
		/// <param name="para">  paragraph to be processed. </param>
		private void setPdfUAListStructure(net.obteren.document.element.ElementPara para)
		{
			int currentList = para.getProps().getCalculatedListIndex().getIndex();
			int currentListLevel = para.getProps().getCalculatedListLevel();

			// Same level as before: close the current list item.
			if (currentListLevel == this.currentListLevel)
			{
				parentStructureStack.pop(); // Pop LBody
				parentStructureStack.pop(); // Pop LI
				currentListStructure = (com.itextpdf.text.pdf.PdfStructureElement)listStructureMap.get(java.lang.Integer.valueOf(currentListLevel));
			}

			// If has less indentation
			if (currentListLevel < this.currentListLevel)
			{
				// Close all list elements from all level after listLevel.
				for (int key = this.currentListLevel; key > currentListLevel; key--)
				{
					// Skipped levels have no map entry, so there is nothing to pop for them.
					if (null == listStructureMap.get(java.lang.Integer.valueOf(key)))
					{
						// Ok if no structure.
						continue;
					}
					listStructureMap.remove(java.lang.Integer.valueOf(key));
					parentStructureStack.pop(); // Pop LBody
					parentStructureStack.pop(); // Pop LI
					parentStructureStack.pop(); // Pop List
				}

				// Pop list item of same level - 1 LBody, 1 LI
				currentListStructure = (com.itextpdf.text.pdf.PdfStructureElement)listStructureMap.get(java.lang.Integer.valueOf(currentListLevel));
				if (null != currentListStructure)
				{
					parentStructureStack.pop(); // Pop LBody
					parentStructureStack.pop(); // Pop LI
				}
				this.currentListLevel = currentListLevel;
			}

			// Case where list change, but currentListLevel remains the same. Need to reset list map so structure elements aren't the same
			if (currentList != this.currentList)
			{
				listStructureMap.clear();
			}

			// Case when we need to add list structure
			if (null == this.currentListStructure || currentList != this.currentList || currentListLevel > this.currentListLevel)
			{
				this.currentList = currentList;
				AccessibleElementId id = new AccessibleElementId();
				ObterenPdfStructureElement structureElement = new ObterenPdfStructureElement(getCurrentParent(), PdfName.ahke, id);
				getPdfDocument().savePdfStructElement(id, structureElement);
				listStructureMap.put(java.lang.Integer.valueOf(currentListLevel), structureElement);
				currentListStructure = structureElement;
				this.currentListLevel = currentListLevel;
				parentStructureStack.push(structureElement);
			}
			// Add List Item (LI)

	        AccessibleElementId id1 = new AccessibleElementId();
			ObterenPdfStructureElement structureElement1 = new ObterenPdfStructureElement(currentListStructure, PdfName.ahks, id1);
			getPdfDocument().savePdfStructElement(id1, structureElement1);
			currentListItemStructure = structureElement1;

			parentStructureStack.push(structureElement1);

			// Add Bullet Label (Lbl)
			AccessibleElementId id5 = new AccessibleElementId();
			// The Lbl element is not pushed. Only bullet text attaches to it, through
			// currentBulletLabelStructure.
			ObterenPdfStructureElement structureElement2 = new ObterenPdfStructureElement(currentListItemStructure, PdfName.ahko, id5);
			getPdfDocument().savePdfStructElement(id5, structureElement2);
			currentBulletLabelStructure = structureElement2;

			// Add List body (LBody): This will be where future paragraphs (non-bullet points) get written to.
			AccessibleElementId id4 = new AccessibleElementId();
			ObterenPdfStructureElement structureElement3 = new ObterenPdfStructureElement(structureElement1, PdfName.ahkp, id4);
			getPdfDocument().savePdfStructElement(id4, structureElement3);

			// LBody stays on top of the stack so that later paragraph elements of this item attach
			// under it.
			parentStructureStack.push(structureElement3);
		}

		/// <summary>
		/// if pdfUA is on we need to finish off the content stream for the current paragraph. Also remove current paragraph,
		/// for headers and footers.
		/// </summary>
		public virtual void addRemainingPagePara()
		{
			// Clearing currentPara makes the next line start a new paragraph structure element.
			currentPara = null;

			if (inHeader || inFooter)
			{
				endMarkedContentSequence();
				itextDocument.pdfContByte.setSuppressTagging(false);
			}
		}

		/// <summary>
		/// Begin a new marked content sequence for a structure element.
		/// </summary>
		/// <param name="structureElement">The structure element to start.</param>
		private void beginMarkedContentSequence(PdfStructureElement structureElement)
		{
			itextDocument.pdfContByte.beginMarkedContentSequence(structureElement);
			markedContentTagStack.push(structureElement.getStructureType());
		}

		/// <summary>
		/// Begin a new marked content sequence with a tag.
		/// </summary>
		/// <param name="tag">The tag to start.</param>
		private void beginMarkedContentSequence(PdfName tag)
		{
			itextDocument.pdfContByte.beginMarkedContentSequence(tag);
			markedContentTagStack.push(tag);
		}

		/// <summary>
		/// End the current marked content sequence, if one is open.
		/// </summary>
		private void endMarkedContentSequence()
		{
			// Ending with no open sequence does nothing, so unbalanced end calls are ignored
			// rather than writing an unmatched end operator.
			if (markedContentTagStack.isEmpty())
			{
				return;
			}
			itextDocument.pdfContByte.endMarkedContentSequence();
			markedContentTagStack.pop();
		}

		/// <summary>
		/// Begin a new marked content sequence.  Some implementations of this interface may have pdf specific artifact checks here.
		/// </summary>
		/// <param name="tag">PdfName - the tag to start.</param>
		private void beginMarkedContentSequence(PdfName tag, PdfDictionary properties, bool inline)
		{
			// Some pdf readers don't like a new artifact MCS inside another artifact MCS
			if (this.inArtifactMarkedContentSequence())
			{
				this.endMarkedContentSequence();
			}
			itextDocument.pdfContByte.beginMarkedContentSequence(tag, properties, inline);
			markedContentTagStack.push(tag);
		}

		/// <summary>
		/// Check whether the marked content sequence has been started as an artifact.
		/// </summary>
		/// <returns> true if the marked content sequence started as an artifact</returns>
		private bool inArtifactMarkedContentSequence()
		{
			return this.markedContentTagStack.contains(PdfName.agxs);
		}
        #endregion
        #region More PdfUa methods
		/// <summary>
		/// Make sure an image has either alt text or is specified as decorative (i.e. artifact).</summary>
        /// <param name="elem">The image.</param>
        /// <exception cref="OutputLimitationException">If no alt text.</exception>
		private void checkImageAltText(net.obteren.document.element.ElementPict elem)
		{
			// Separate counters number images and shapes for the error message. They grow on every
			// call, even when pdfUA is off.
			bool isShape = elem is net.obteren.document.element.drawing.ElementShape;
			if (isShape)
			{
				shapeOn++;
			}
			else
			{
				imageOn++;
			}
			if (pdfUA && !elem.isDecorative())
			{
				// A picture that is neither decorative nor described stops the output with error
				// 10. The message counts which image or shape it is, for example "2nd image".
				if (null == elem.getDescription() || elem.getDescription().Equals(""))
				{
					int picNum = isShape ? shapeOn : imageOn;
					string imgType;
					switch (picNum)
					{
						case 1:
							imgType = "1st";
							break;
						case 2:
							imgType = "2nd";
							break;
						case 3:
							imgType = "3rd";
							break;
						default:
							imgType = picNum + "th";
							break;
					}
					imgType = !isShape ? imgType + " image " : imgType + " shape ";
					int errno = 10;
					String msg = "The " + imgType + "in your document, " + elem.getName() + ", is missing Alternative Text. Please add Alternative Text to the image and try again.";
					throw new OutputLimitationException(errno, msg);
				}
			}
		}

		/// <summary>
		/// Prepare the structure before writing a picture: close header/footer artifact content and clear the list
		/// and table structures the picture is no longer in.
		/// </summary>
        /// <param name="elem">The picture.</param>
		private void handlePictPdfUAPrep(net.obteren.document.element.ElementPict elem)
		{
			// close header/footer artifact content
			if (this.inHeader || this.inFooter)
			{
				endHeaderFooterContent();

				if (this.inHeader)
				{
					this.inHeader = false;
				}
				if (this.inFooter)
				{
					this.inFooter = false;
				}
			}

			// Clear list map if the picture is not in a list paragraph.
			if (!this.listStructureMap.isEmpty() && null != elem.getParentOfType(TYPE_PARA))
			{
				net.obteren.document.element.ElementPara paraPd = (net.obteren.document.element.ElementPara)elem.getParentOfType(TYPE_PARA);
				if (!paraPd.getProps().isList())
				{
					clearListStructure();
				}
			}

			// Picture is not in a table so clear
			if (!this.currentTableStack.empty() && null == elem.getParentOfType(TYPE_TABLE))
			{
				clearTableStructure();
			}
		}
        #endregion
        #region Static Methods
		static iTextOutputBuilder()
		{
			log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<iTextOutputBuilder>.Value);
			isLicenseLoaded = new AtomicBoolean(false);
		}
        #endregion
        #region Inner Classes

        internal class TabLeaderChunk : Chunk
		{
			internal iTextOutputBuilder outer;

			internal TabLeaderChunk(iTextOutputBuilder outerInstance, String str, Font font) : base(str, font)
			{
				outer = outerInstance;
			}

			public override String getContent()
			{
				return base.getContent();
			}

			public override Font getFont()
			{
				return base.getFont();
			}
        }

        internal class SpacesChunk : Chunk
        {
            internal iTextOutputBuilder outer;

            internal SpacesChunk(iTextOutputBuilder outerInstance, string str, Font font)
                : base(str, font)
            {
                this.outer = outerInstance;
            }

            public override string getContent()
            {
                return base.getContent();
            }

            public override Font getFont()
            {
                return base.getFont();
            }
        }

        internal class WordChunk : Chunk
        {
            internal iTextOutputBuilder outer;

            internal WordChunk(iTextOutputBuilder outerInstance, string s1, Font fon)
                : base(s1, fon)
            {
                this.outer = outerInstance;
            }

            public override string getContent()
            {
                return base.getContent();
            }

            public override Font getFont()
            {
                return base.getFont();
            }
        }

        internal class TrailingSpacesChunk : Chunk
        {
            internal iTextOutputBuilder outer;

            internal TrailingSpacesChunk(iTextOutputBuilder outerInstance, string s, Font fon)
                : base(s, fon)
            {
                this.outer = outerInstance;
            }

            public override string getContent()
            {
                return base.getContent();
            }

            public override Font getFont()
            {
                return base.getFont();
            }
        }

        internal class LastWordChunk : Chunk
        {
            internal iTextOutputBuilder outer;

            internal LastWordChunk(iTextOutputBuilder outerInstance, string s1, Font fon)
                : base(s1, fon)
            {
                this.outer = outerInstance;
            }

            public override string getContent()
            {
                return base.getContent();
            }

            public override Font getFont()
            {
                return base.getFont();
            }
        }

		internal class PendingPDFItem : java.lang.Object
		{
			public com.itextpdf.text.Phrase phrase;
			public com.itextpdf.text.pdf.ColumnText textToWrite;
			public ArrayList links;
			internal iTextOutputBuilder outer;
		
	        public PendingPDFItem(iTextOutputBuilder parent, com.itextpdf.text.Phrase p, com.itextpdf.text.pdf.ColumnText ct, ArrayList arList)
			{
				this.outer = parent;
				this.phrase = p;
				this.textToWrite = ct;
				this.links = arList;
			}
		}
        #endregion
    }
}
