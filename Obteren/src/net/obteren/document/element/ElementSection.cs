using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element.word;
using net.obteren.format.pptx;

namespace net.obteren.document.element
{
	/// <summary>
	/// A section: the page setup (paper, margins, columns, borders), the headers and footers and
	/// the kind of break that starts it. Sizes are in twips. The eight header slots hold the
	/// headers 0-3 (default, first, odd, even) and the footers 4-7 in the same order.
	/// </summary>
	[System.Serializable]
	public class ElementSection : Element
	{
		// How the section starts (the page-break kind); 4 starts a new column.
		public const int PAGEBREAK_NONE = 0;
		public const int PAGEBREAK_NEW_PAGE = 1;
		public const int PAGEBREAK_EVEN_PAGE = 2;
		public const int PAGEBREAK_ODD_PAGE = 3;

		private const int NUM_HEADERS = 8;

		protected internal int marginLeft;
		protected internal int marginTop;
		protected internal int marginRight;
		protected internal int marginBottom;
		// Distance of the header from the top and of the footer from the bottom of the page.
		protected internal int hdrY;
		protected internal int ftrY;
		protected internal IntProperty printBinFirstPage;
		protected internal IntProperty printBinPages;
		protected internal BoolProperty landscape;
		protected internal IntProperty paperWidth;
		protected internal IntProperty paperHeight;
		protected internal IntProperty gutterWidth;
		protected internal IntProperty pageStartNum;
		protected internal BoolProperty pageRestart;
		protected internal BoolProperty titlePage;
		protected internal BoolProperty gutterRight;
		protected internal BoolProperty gutterParallel;
		protected internal StringProperty filename;
		protected internal StringProperty link2LayoutFilename;
		public BoolProperty bidi;
		protected internal StringProperty lnNumType;
		public TextDirection textDirection;
		protected internal BorderProperty pageBorder;
		public Background background;
		protected internal BoolProperty formProt;
		protected internal PageHeader[] headers;
		protected internal int pageBreak;
		protected internal int pageBreakOutput;
		protected internal int numSlideBreak;
		protected internal StringProperty slideSectionId;
		protected internal SlideNormal templateSlide;
		protected internal ColumnsProperty columns;
		protected internal FootnoteProperty footnotes;
		protected internal bool scaled;
		protected internal double scaleRatio;

		/// <summary>A section of the document the header belongs to, with the default page setup (letter, one inch margins).</summary>
		public ElementSection(DocHeader hdr)
		{
			setHdr(hdr);
			marginLeft = 1440;
			marginTop = 1440;
			marginRight = 1440;
			marginBottom = 1440;
			hdrY = 720;
			ftrY = 720;
			printBinFirstPage = new IntProperty();
			printBinPages = new IntProperty();
			landscape = new BoolProperty();
			paperWidth = new IntProperty(12240);
			paperHeight = new IntProperty(15840);
			gutterWidth = new IntProperty();
			pageStartNum = new IntProperty();
			pageRestart = new BoolProperty();
			titlePage = new BoolProperty();
			gutterRight = new BoolProperty();
			gutterParallel = new BoolProperty();
			filename = new StringProperty();
			link2LayoutFilename = new StringProperty();
			bidi = new BoolProperty();
			lnNumType = new StringProperty();
			textDirection = new TextDirection();
			formProt = new BoolProperty();
			slideSectionId = new StringProperty();
			columns = new ColumnsProperty();
			footnotes = new FootnoteProperty();
			pageBreak = PAGEBREAK_NEW_PAGE;
			scaleRatio = 1.0;
			headers = new PageHeader[NUM_HEADERS];
			for (int i = 0; i < NUM_HEADERS; i++)
			{
				headers[i] = new PageHeader(this);
			}
		}

		/// <summary>
		/// A copy of src. With copyHeaders the headers and footers are copied with their bodies,
		/// else the copy starts with empty ones.
		/// </summary>
		public ElementSection(ElementSection src, bool copyHeaders) : base(src)
		{
			headers = new PageHeader[NUM_HEADERS];
			for (int i = 0; i < NUM_HEADERS; i++)
			{
				headers[i] = new PageHeader(this);
			}
			assign(src, copyHeaders);
		}

		public virtual ElementSection duplicate(int copyProps, int copyBody)
		{
			return new ElementSection(this, copyBody != 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		/// <summary>Takes the page setup of src; with copyHeaders also copies of its headers and footers.</summary>
		public virtual void assign(ElementSection src, bool copyHeaders)
		{
			base.assign(src);
			if (getHdr() == null)
			{
				setHdr(src.getHdr());
			}
			marginLeft = src.marginLeft;
			marginTop = src.marginTop;
			marginRight = src.marginRight;
			marginBottom = src.marginBottom;
			hdrY = src.hdrY;
			ftrY = src.ftrY;
			printBinFirstPage = new IntProperty(src.printBinFirstPage);
			printBinPages = new IntProperty(src.printBinPages);
			landscape = new BoolProperty(src.landscape);
			paperWidth = new IntProperty(src.paperWidth);
			paperHeight = new IntProperty(src.paperHeight);
			gutterWidth = new IntProperty(src.gutterWidth);
			pageStartNum = new IntProperty(src.pageStartNum);
			pageRestart = new BoolProperty(src.pageRestart);
			titlePage = new BoolProperty(src.titlePage);
			gutterRight = new BoolProperty(src.gutterRight);
			gutterParallel = new BoolProperty(src.gutterParallel);
			filename = new StringProperty(src.filename);
			link2LayoutFilename = new StringProperty(src.link2LayoutFilename);
			bidi = new BoolProperty(src.bidi);
			lnNumType = new StringProperty(src.lnNumType);
			textDirection = src.textDirection == null ? null : new TextDirection(src.textDirection);
			pageBorder = src.pageBorder;
			background = src.background;
			formProt = new BoolProperty(src.formProt);
			slideSectionId = new StringProperty(src.slideSectionId);
			templateSlide = src.templateSlide;
			columns = src.columns;
			footnotes = src.footnotes == null ? null : new FootnoteProperty(src.footnotes);
			pageBreak = src.pageBreak;
			pageBreakOutput = src.pageBreakOutput;
			numSlideBreak = src.numSlideBreak;
			scaled = src.scaled;
			scaleRatio = src.scaleRatio;
			if (copyHeaders)
			{
				for (int i = 0; i < NUM_HEADERS; i++)
				{
					headers[i] = new PageHeader(this);
					headers[i].assign(src.headers[i]);
				}
			}
		}

		public override int getType()
		{
			return TYPE_SECTION;
		}

		public virtual int getMarginLeft()
		{
			return marginLeft;
		}

		public virtual int getMarginTop()
		{
			return marginTop;
		}

		public virtual int getMarginRight()
		{
			return marginRight;
		}

		public virtual int getMarginBottom()
		{
			return marginBottom;
		}

		public virtual void setMarginLeft(int margin)
		{
			marginLeft = margin;
		}

		public virtual void setMarginTop(int margin)
		{
			marginTop = margin;
		}

		public virtual void setMarginRight(int margin)
		{
			marginRight = margin;
		}

		public virtual void setMarginBottom(int margin)
		{
			marginBottom = margin;
		}

		public virtual int getMarginHeader()
		{
			return hdrY;
		}

		public virtual void setMarginHeader(int margin)
		{
			hdrY = margin;
		}

		public virtual int getMarginFooter()
		{
			return ftrY;
		}

		public virtual void setMarginFooter(int margin)
		{
			ftrY = margin;
		}

		// With mirrored margins the left and right margins swap on even pages. The gutter is added
		// on the binding side: the left of odd pages (the right with a right gutter), the other
		// side of mirrored even pages.
		private bool isMirrored(int pageNum)
		{
			DocHeader hdr = findDocHeader();
			return hdr != null && hdr.isMirrorMargins() && (pageNum & 1) == 0;
		}

		private int getGutter()
		{
			return gutterWidth.isSet() ? gutterWidth.getValue() : 0;
		}

		/// <summary>The left margin on page pageNum (counted from 1), with mirrored margins and the gutter.</summary>
		public virtual int getMarginLeft(int pageNum)
		{
			bool mirrored = isMirrored(pageNum);
			int margin = mirrored ? marginRight : marginLeft;
			if (gutterRight.getValue() == mirrored)
			{
				margin += getGutter();
			}
			return margin;
		}

		/// <summary>The right margin on page pageNum (counted from 1), with mirrored margins and the gutter.</summary>
		public virtual int getMarginRight(int pageNum)
		{
			bool mirrored = isMirrored(pageNum);
			int margin = mirrored ? marginLeft : marginRight;
			if (gutterRight.getValue() != mirrored)
			{
				margin += getGutter();
			}
			return margin;
		}

		/// <summary>
		/// The top of the text on page pageNum: the top margin, or lower when the page's header
		/// reaches below it.
		/// </summary>
		public virtual int getTrueTopMargin(int pageNum)
		{
			PageHeader hdr = headers[getIndex(pageNum, false, pageNum == 1)];
			if (hdr.exists())
			{
				return Math.max(marginTop, hdrY + hdr.getReservedHeight());
			}
			return marginTop;
		}

		/// <summary>
		/// The space below the text on page pageNum: the bottom margin, or more when the page's
		/// footer reaches above it.
		/// </summary>
		public virtual int getTrueBottomMargin(int pageNum)
		{
			PageHeader ftr = headers[getIndex(pageNum, true, pageNum == 1)];
			if (ftr.exists())
			{
				return Math.max(marginBottom, ftrY + ftr.getReservedHeight());
			}
			return marginBottom;
		}

		/// <summary>The bottom of the text area: the paper height less the bottom margin.</summary>
		public virtual int getPageBottom()
		{
			return paperHeight.getValue() - marginBottom;
		}

		/// <summary>The width between the margins.</summary>
		public virtual int getTextWidth()
		{
			return paperWidth.getValue() - marginLeft - marginRight - getGutter();
		}

		/// <summary>
		/// The header slot used on page pageNum: the first-page one on the section's first page
		/// when the section has a title page, with facing pages the odd or even one, else the
		/// default. Footers are the slots 4-7.
		/// </summary>
		public virtual int getIndex(int pageNum, bool footer, bool firstPage)
		{
			int ind = footer ? 4 : 0;
			if (firstPage && titlePage.getValue())
			{
				return ind + 1;
			}
			DocHeader hdr = findDocHeader();
			if (hdr != null && hdr.isFacingPages())
			{
				return ind + (((pageNum & 1) == 0) ? 3 : 2);
			}
			return ind;
		}

		public virtual PageHeader getHeader(int ind)
		{
			return headers[ind];
		}

		public virtual void setHeader(int ind, PageHeader header)
		{
			headers[ind] = header;
		}

		public virtual List getAllHeaders()
		{
			ArrayList list = new ArrayList();
			for (int i = 0; i < NUM_HEADERS; i++)
			{
				list.add(headers[i]);
			}
			return list;
		}

		/// <summary>The number of pages of the document so far.</summary>
		public virtual int getNumPages()
		{
			DocHeader hdr = findDocHeader();
			return hdr == null ? 1 : hdr.getNumPages();
		}

		public virtual int getPageBreak()
		{
			return pageBreak;
		}

		public virtual void setPageBreak(int pageBreak)
		{
			this.pageBreak = pageBreak;
		}

		/// <summary>
		/// The pages this section's start adds after page numPages: none for a continuous or
		/// column start or for the first section, one for a new page, and one or two to land
		/// on an even or odd page.
		/// </summary>
		public virtual int getNumPageBreaks(int numPages, ElementSection prevSection)
		{
			if (prevSection == null)
			{
				return 0;
			}
			switch (pageBreak)
			{
				case PAGEBREAK_NEW_PAGE:
					return 1;
				case PAGEBREAK_EVEN_PAGE:
					return ((numPages & 1) == 1) ? 1 : 2;
				case PAGEBREAK_ODD_PAGE:
					return ((numPages & 1) == 0) ? 1 : 2;
				default:
					return 0;
			}
		}

		public virtual int getNumPageBreaksOutput()
		{
			return pageBreakOutput;
		}

		public virtual void setNumPageBreaksOutput(int num)
		{
			pageBreakOutput = num;
		}

		public virtual void setNumSlideBreak(int num)
		{
			numSlideBreak = num;
		}

		public virtual IntProperty getPrintBinFirstPage()
		{
			return printBinFirstPage;
		}

		public virtual IntProperty getPrintBinPages()
		{
			return printBinPages;
		}

		public virtual BoolProperty getLandscape()
		{
			return landscape;
		}

		public virtual IntProperty getPaperWidth()
		{
			return paperWidth;
		}

		public virtual IntProperty getPaperHeight()
		{
			return paperHeight;
		}

		public virtual IntProperty getGutterWidth()
		{
			return gutterWidth;
		}

		public virtual IntProperty getPageStartNum()
		{
			return pageStartNum;
		}

		public virtual BoolProperty getPageRestart()
		{
			return pageRestart;
		}

		public virtual BoolProperty getTitlePage()
		{
			return titlePage;
		}

		public virtual BoolProperty getGutterRight()
		{
			return gutterRight;
		}

		public virtual BoolProperty getGutterParallel()
		{
			return gutterParallel;
		}

		public virtual StringProperty getFilename()
		{
			return filename;
		}

		public virtual StringProperty getLayoutFilename()
		{
			return link2LayoutFilename;
		}

		public virtual StringProperty getLnNumType()
		{
			return lnNumType;
		}

		public virtual BoolProperty getFormProt()
		{
			return formProt;
		}

		public virtual StringProperty getSlideSectionId()
		{
			return slideSectionId;
		}

		public virtual void setSlideSectionId(string id)
		{
			slideSectionId.setValue(id);
		}

		public virtual SlideNormal getTemplateSlide()
		{
			return templateSlide;
		}

		public virtual void setTemplateSlide(SlideNormal slide)
		{
			templateSlide = slide;
		}

		public virtual ColumnsProperty getColumns()
		{
			return columns;
		}

		public virtual void setColumns(ColumnsProperty columns)
		{
			this.columns = columns;
		}

		public virtual FootnoteProperty getFootnotes()
		{
			return footnotes;
		}

		/// <summary>Sets the page border: where it shows, what it is measured from, and its sides.</summary>
		public virtual void setBorder(string display, string offsetFrom, Border left, Border top, Border right, Border bottom, Border horizontal, Border vertical, Border between)
		{
			pageBorder = new BorderProperty(display, offsetFrom, left, top, right, bottom, horizontal, vertical, between);
		}

		/// <summary>The page border, or no border when none is set.</summary>
		public virtual BorderProperty getCalculatedBorder()
		{
			return pageBorder ?? BorderProperty.DEFAULT_NONE;
		}

		/// <summary>The page background, or none when none is set.</summary>
		public virtual Background getCalculatedBackground()
		{
			return background ?? Background.DEFAULT_NONE;
		}

		public virtual bool isScaled()
		{
			return scaled;
		}

		public virtual void setScaled(bool scaled)
		{
			this.scaled = scaled;
		}

		public virtual double getScaleRatio()
		{
			return scaleRatio;
		}

		public virtual void setScaleRatio(double ratio)
		{
			scaleRatio = ratio;
		}

		[HideFromJava]
		protected ElementSection(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
