/*
 * Renders a laid-out report document into a PDF through iText. The constructor builds the iText
 * Document and writer from the report's first section and process settings, and it sets metadata,
 * encryption and the PDF/A or PDF/UA options. A page builder then drives the public write methods
 * page by page, and writeNewPage and closeDocument end pages and the file. Those methods draw onto
 * two shared content layers: pdfContByte for normal content and pdfContByteUnder for backgrounds
 * beneath it. Positions arrive in twips (twentieths of a point) and are divided by 20, with Y
 * flipped because PDF measures up from the page bottom. Bookmarks share the outlines list, fonts
 * are resolved through getXFont, and decoded images are cached in pdfImages.
 */
using System;

namespace net.obteren.format.pdf
{
	
	/// <summary>
	/// Adapts the document model to iText calls; it holds per-output state (outline stack, image
	/// cache) and static state shared by all instances (missing-font log, format lists, lock
	/// switch).
	/// </summary>
	public class iTextDocumentWrapper : PdfWrapperBase
	{
		public const int RUN_DIRECTION_LTR = 2;
		public const int RUN_DIRECTION_RTL = 3;
		public const int TEXT_RENDER_MODE_INVISIBLE = 3;
		public const int ALIGN_LEFT = 0;
		public const int ALIGN_CENTER = 1;
		public const int ALIGN_RIGHT = 2;
		public const int ALIGN_JUSTIFIED = 3;
		public const int ALIGN_JUSTIFIED_ALL = 8;
		public const float NO_SPACE_CHAR_RATIO = 1E+07F;
		public const int LINE_CAP_BUTT = 0;
		/// <summary>
		/// Created in the constructor and used for page size, margins, metadata and close; it is
		/// null if construction fails before that point.
		/// </summary>
		protected internal com.itextpdf.text.Document pdfDoc;
		/// <summary>
		/// Content layer drawn over page content, used for text, images, templates, links and
		/// paths.
		/// </summary>
		public com.itextpdf.text.pdf.PdfContentByte pdfContByte;
		/// <summary>
		/// Content layer drawn beneath page content, used only for background images and fills.
		/// </summary>
		public com.itextpdf.text.pdf.PdfContentByte pdfContByteUnder;
		public com.itextpdf.text.pdf.PdfWriter pdfWriter;
		public IObterenPdfWriter obterenPdfWriter;
		private int tocLevelOn = - 1;
		/// <summary>
		/// Stack of outline nodes indexed by bookmark level. Index 0 is the root outline added in
		/// the constructor, so a level-n entry sits at index n and its parent at n-1.
		/// </summary>
		private java.util.List outlines = new java.util.ArrayList();
		/// <summary>
		/// Cache of converted iText images keyed by picture index, so a picture used many times is
		/// decoded once per output.
		/// </summary>
		private java.util.Map pdfImages = new java.util.HashMap();
		/// <summary>
		/// Read once in the static constructor; when true, closeDocument serializes closing across
		/// all instances.
		/// </summary>
		private static bool synchronizeCalls = false;
		/// <summary>
		/// Shared by every instance: records base font names already checked for a missing bold or
		/// italic variant, so that warning is logged at most once per font per process.
		/// </summary>
		private static java.util.Map mapMissingFonts = new java.util.HashMap();
		protected internal static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(iTextDocumentWrapper));
		/// <summary>
		/// Target formats passed to ImageHandler.bitmapToBitmap when converting pictures;
		/// formatsNoWmf is the same list without its last two entries and serves as the retry list.
		/// </summary>
		private static readonly int[] formats;
		private static readonly int[] formatsNoWmf;
		
		static iTextDocumentWrapper()
		{
			try
			{
				// Any failure reading the property, including a missing one, is swallowed and
				// leaves synchronizeCalls false.
				synchronizeCalls = net.obteren.xmlreport.SystemProperties.props.getBoolean("synchronized");
			}
			catch (Exception)
			{
			}
			formats = new int[] { 1, 4, 5, 2, 3, 6, 7 };
			formatsNoWmf = new int[] { 1, 4, 5, 2, 3 };
		}
		
		/// <summary>
		/// Picks the PDF/A-3A writer when pdfA is set and the plain writer otherwise; both write to
		/// a buffered wrapper around the caller's stream. Must run after pdfDoc exists, because the
		/// writer is bound to that Document.
		/// </summary>
		protected internal virtual void createAndSetPdfWriter(java.io.OutputStream file)
		{
			if (pdfA)
				obterenPdfWriter = ObterenPdfAWriter.getInstance(pdfDoc, new java.io.BufferedOutputStream(file), com.itextpdf.text.pdf.PdfAConformanceLevel.PDF_A_3A);
			else
				obterenPdfWriter = ObterenPdfWriter.getInstance(pdfDoc, new java.io.BufferedOutputStream(file));
			// The shared pdfWriter field is the same object as obterenPdfWriter, seen as an iText
			// PdfWriter, so the rest of the class can use the standard writer API.
			pdfWriter = (com.itextpdf.text.pdf.PdfWriter)obterenPdfWriter;
			if (pdfUA)
				pdfWriter.setTagged();
		}

		/// <summary>
		/// Fills the author field from the report.embed.info setting. The report's own property
		/// overrides the global one. Null gives the engine author line plus system and
		/// data-processor headers, "off" adds nothing, and any other text becomes the author as
		/// given.
		/// </summary>
		private void addObterenInfoToDoc(net.obteren.xmlreport.ProcessReport rep)
		{
			var wv = net.obteren.env.ObterenWrapper.getProperty("report.embed.info");
			if (rep.getProperties().getCurrent().containsKey("report.embed.info"))
				wv = ((net.obteren.xmlreport.PropertyValue)rep.getProperties().getCurrent().get("report.embed.info")).stringValue();
			if (wv == null)
			{
				pdfDoc.addAuthor(java.lang.String.format("Fluent Engine %s%s www.obterenstudios.com", 
							new object[]
							{
								net.obteren.xmlreport.ProcessReport.getVersion(), 
								(!net.obteren.env.SystemWrapper.isDotNet())?" (java)":" (.net)"
							}));
				pdfDoc.addHeader("Fluent.system", 
				                 java.lang.String.format("jvm: %s, os: %s, osver: %s", 
				                                                 new object[]
				                                                 {
				                                                 	java.lang.System.getProperty("java.specification.version"), 
				                                                 	java.lang.System.getProperty("os.name"), 
				                                                 	java.lang.System.getProperty("os.version")
				                                                 }));
				pdfDoc.addHeader("Fluent.data.processor", rep.getDataProcessorVersion());
			}
			else if (!(wv == "off"))
				pdfDoc.addAuthor(wv);
		}
		
		/// <summary>
		/// Title, subject and keywords are added only when non-empty. PDF/UA always gets a title,
		/// with a fixed default used when the report has none.
		/// </summary>
		private void addUserSettingsToDoc(net.obteren.xmlreport.ProcessReport rep)
		{
			if (rep.getTitle().Length > 0)
				pdfDoc.addTitle(rep.getTitle());
			else if (pdfUA)
				pdfDoc.addTitle("PDF/UA Report Output");
			if (rep.getSubject().Length > 0)
				pdfDoc.addSubject(rep.getSubject());
			if (rep.getKeywords().Length > 0)
				pdfDoc.addKeywords(rep.getKeywords());
		}
		
		/// <summary>
		/// Applies encryption for PDF output only; printer processes are skipped before the cast to
		/// ProcessPdf.
		/// </summary>
		private void addSecuritySettingsToDoc(net.obteren.xmlreport.ProcessReport props)
		{
			if (!(props is net.obteren.xmlreport.ProcessPrinter))
			{
				net.obteren.xmlreport.ProcessPdf pdf = (net.obteren.xmlreport.ProcessPdf)props;
				if (pdf.isSecured())
				{
					// Each bit set in the report's security flags adds its matching writer
					// permission value, and unset bits add nothing. For example, flags 2|8 give
					// 1024|4 = 1028. Bit 128 adds 2052, which sets two permission bits at once.
					int flagPermissions = pdf.getSecurity();
					int vectorPermissions = 0;
					if ((flagPermissions & 2) != 0)
						vectorPermissions |= 1024;
					if ((flagPermissions & 4) != 0)
						vectorPermissions |= 16;
					if ((flagPermissions & 8) != 0)
						vectorPermissions |= 4;
					if ((flagPermissions & 16) != 0)
						vectorPermissions |= 256;
					if ((flagPermissions & 32) != 0)
						vectorPermissions |= 32;
					if ((flagPermissions & 64) != 0)
						vectorPermissions |= 8;
					if ((flagPermissions & 128) != 0)
						vectorPermissions |= 2052;
					if ((flagPermissions & 256) != 0)
						vectorPermissions |= 512;
					// Method names are compared after upper-casing, so "aes-128" selects the same
					// setting as "AES-128".
					string encMethod = pdf.getEncryption().ToUpper();
					int set;
					switch (encMethod)
					{
						case "RC4-40":
							set = 0;
							break;
						case "RC4-128":
							set = 1;
							break;
						case "AES-128":
							set = 2;
							break;
						// For an unknown method name the key length decides: 128 picks the same
						// setting as RC4-128, and every other length picks the RC4-40 setting.
						default:
							if (pdf.getKeyLength() == 128)
								set = 1;
							else
								set = 0;
							break;
					}
					// Passwords are passed as their string bytes. This runs from the constructor
					// before pdfDoc.open(), since iText accepts encryption only before the
					// document is opened.
					pdfWriter.setEncryption(java.lang.String.instancehelper_getBytes(pdf.getUserPassword()), java.lang.String.instancehelper_getBytes(pdf.getOwnerPassword()), vectorPermissions, set);
				}
			}
		}

		private net.obteren.xmlreport.LoadStream colorProfile()
		{
			// Loads the sRGB ICC profile resource that the constructor installs as the PDF/A
			// output intent.
			return net.obteren.env.SystemWrapper.loadResource("sRGB.profile", 31);
		}
		
		/// <summary>
		/// Plain substring test, so "Arial Bold" or "SomethingMediumX" both count as names with a
		/// weight or slant modifier.
		/// </summary>
		private bool containsFontNameModifier(string fontName)
		{
			return fontName.Contains("Thin") || fontName.Contains("Medium") || fontName.Contains("Bold") || fontName.Contains("Black") || fontName.Contains("Italic");
		}
		
		/// <summary>
		/// Changes the PostScript name of the font's BaseFont unless renaming is off or there is no
		/// BaseFont. In auto mode it sets psName (e.g. "Arial,Bold") when that differs. Otherwise
		/// it renames only when fontRenameMap has an entry for the current PostScript name.
		/// </summary>
		private void setPostscriptFontName(string psName, com.itextpdf.text.Font font)
		{
			if (!fontRenameNone && font.getBaseFont() != null)
			{
				if (fontRenameAuto)
				{
					if (!psName.Equals(font.getBaseFont().getPostscriptFontName()))
						font.getBaseFont().setPostscriptFontName(psName);
				}
				else
				{
					string renamed = (string)fontRenameMap.get(font.getBaseFont().getPostscriptFontName());
					if (renamed != null)
						font.getBaseFont().setPostscriptFontName(renamed);
				}
			}
		}
		
		/// <summary>
		/// Page height in twips, e.g. a 792 pt page returns 15840. The bookmark methods flip Y
		/// against this value before dividing back to points.
		/// </summary>
		public virtual int getHeight()
		{
			return (int)(pdfDoc.getPageSize().getHeight() * 20f);
		}
		
		/// <summary>
		/// Pads the outline stack up to levelWanted with untitled entries that point at dest, each
		/// nested under the previous one. Example: a stack of size 1 (root only) and levelWanted 3
		/// creates two entries and leaves size 3.
		/// </summary>
		private void createPdfOutlineChain(int levelWanted, com.itextpdf.text.pdf.PdfDestination dest)
		{
			int i = levelWanted - outlines.size();
			com.itextpdf.text.pdf.PdfOutline parent = (com.itextpdf.text.pdf.PdfOutline)outlines.get(outlines.size() - 1);
			int j = 0;
			for (; j < i; j++)
			{
				parent = createPdfOutline(parent, dest, null);
				outlines.add(parent);
			}
		}
		
		/// <summary>
		/// Adds a titled outline under the entry at index tocLevel-1 and stores it at index
		/// tocLevel, appending or replacing. It does nothing for level 0 or below and for marks
		/// inside a TOC sequence. Callers pad the stack first so the parent index exists.
		/// </summary>
		private void addTocOutline(net.obteren.document.element.ElementMark elem, com.itextpdf.text.pdf.PdfDestination dest, string txt)
		{
			int lev = elem.getTocLevel() - 1;
			if (lev < 0 || elem.isInSequenceToc())
				return;
			com.itextpdf.text.pdf.PdfOutline outline = createPdfOutline((com.itextpdf.text.pdf.PdfOutline)outlines.get(lev), dest, txt);
			if (outlines.size() <= elem.getTocLevel())
				outlines.add(outline);
			else
				outlines.set(elem.getTocLevel(), outline);
		}
		
		private com.itextpdf.text.pdf.PdfOutline createPdfOutline(com.itextpdf.text.pdf.PdfOutline parent, com.itextpdf.text.pdf.PdfDestination dest, string title)
		{
			return new com.itextpdf.text.pdf.PdfOutline(parent, dest, title);
		}
		
		/// <summary>
		/// Positions are in twips. The image comes from pdfImages when cached; otherwise it is
		/// converted from the document header and cached, and null is returned without caching if
		/// conversion fails.
		/// </summary>
		private com.itextpdf.text.Image buildImage(net.obteren.document.element.ElementPict elem, int ind, int pictureResolution)
		{
			net.obteren.document.RectangleInt pos = elem.getBlockPosition();
			java.lang.Integer key = java.lang.Integer.valueOf(ind);
			com.itextpdf.text.Image img;
			if (pdfImages.containsKey(key))
				img = (com.itextpdf.text.Image)pdfImages.get(key);
			else
			{
				img = getiTextImageFromDocHeader(wrDoc.getHeader(), elem, pos.getWidth(), pos.getHeight(), pictureResolution);
				if (img == null)
					return null;
				pdfImages.put(key, img);
			}
			// Scaling and position are set on each call because a cached image can appear in other
			// boxes. Y is flipped to the image's bottom edge: page 792 pt, Y 1440 twips (72 pt)
			// and scaled height 36 pt give 792-72-36 = 684.
			img.scaleAbsolute((float)(pos.getWidth() / 20f), (float)(pos.getHeight() / 20f));
			float pageHeight = pdfDoc.getPageSize().getHeight();
			img.setAbsolutePosition((float)(pos.getX() / 20f), (float)(pageHeight - (float)(pos.getY() / 20f) - img.getScaledHeight()));
			return img;
		}

		/// <summary>
		/// Metafile pictures are rasterized from the raw header data by the index-based overload.
		/// Other pictures use the element's transformed image, and null is returned when that image
		/// is null.
		/// </summary>
		private static com.itextpdf.text.Image getiTextImageFromDocHeader(net.obteren.document.DocHeader docHead, net.obteren.document.element.ElementPict elem, int boxWidth, int boxHeight, int resolution)
		{
			net.obteren.document.DocHeader.PictData pict = docHead.getPicture(elem.getImageIndex());
			if (net.obteren.format.htm.HtmlImage.isMetafile(pict.getBitmapType()))
				return getiTextImageFromDocHeader(docHead, elem.getImageIndex(), boxWidth, boxHeight, resolution);
			net.obteren.util.FullImage inImg = elem.getTransformedImage(docHead);
			if (inImg == null)
				return null;
			net.obteren.document.RectangleInt pos = elem.getBlockPosition();
			return getPdfImage(pos.getWidth(), pos.getHeight(), resolution, inImg);
		}

		/// <summary>
		/// Resolves a report font to an iText Font, trying ways in order and returning the first
		/// that works. At fontLevel 0 the internal substitute font is used directly. Otherwise it
		/// tries an Identity-H system font, then the code-page encoding, then a font embedded in
		/// the document, then the substitute. iText DocumentException and
		/// UnsupportedEncodingException are rethrown as OutputLimitationException(4).
		/// </summary>
		public virtual com.itextpdf.text.Font getXFont(string origFontName, bool isBold, bool isItalic, float fontSize, bool needBaseFont, bool codePageOk)
		{
			// PDF/A and PDF/UA both require embedded fonts, which changes both the font chosen and
			// the failure handling below.
			bool embedRequired = pdfA || pdfUA;
			string substituteFont = "";
			
			try
			{
				// The mapped name is looked up first. If it is missing, the original name's
				// attributes are used (or new ones are made) and renamed to the mapped name, so
				// later steps see one name.
				string find = BaseFontWrapper.mapFontName(origFontName);
				net.obteren.document.FontAttributes fontAttributes = wrDoc.getHeader().getFont(find);
				if (fontAttributes == null)
				{
					fontAttributes = wrDoc.getHeader().getFont(origFontName);
					if (fontAttributes == null)
						fontAttributes = new net.obteren.document.FontAttributes(origFontName);
					fontAttributes.setName(find);
				}
				substituteFont = getInternalFontName(fontAttributes, isBold, isItalic);
				string baseFontEncoding = getCodePage(fontAttributes.getCodepage());
				// Style bits follow iText Font: 1 for bold and 2 for italic, so bold italic is 3.
				int style = 0;
				if (isBold)
					style |= 1;
				if (isItalic)
					style |= 2;
				// The incoming size is halved before use, so a caller passing 24 gets a 12 pt
				// font.
				fontSize /= 2f;
				if (fontLevel == 0)
				{
					com.itextpdf.text.pdf.BaseFont bf;
					try
					{
						if (embedRequired)
							bf = com.itextpdf.text.pdf.BaseFont.createFont(substituteFont, baseFontEncoding, true);
						else
							bf = com.itextpdf.text.pdf.BaseFont.createFont(substituteFont, baseFontEncoding, false);
					}
					catch (java.lang.RuntimeException ex)
					{
						log.error(net.obteren.xmlreport.ObriTro.getResource("error.itextException", ex.toString()), ex);
						// The error is logged with the iText message and then rethrown unchanged.
						throw;
					}
					if (bf == null)
					{
						net.obteren.env.TRAP.trap();
						string message = "No BaseFont returned for INTERNAL " + substituteFont + ", " + baseFontEncoding;
						log.error(message);
						throw new com.itextpdf.text.DocumentException(message);
					}
					return new com.itextpdf.text.Font(bf, fontSize, style);
				}
				else
				{
					string findFont;
					string baseName = net.obteren.document.FontAttributes.getBaseName(fontAttributes.getName());
					// When embedding is required the system font is swapped for a base-14
					// substitute from TypeBase14FontSubstitutor, and a warning naming both fonts
					// is logged on every such call.
					if (embedRequired)
					{
						findFont = baseName;
						baseName = TypeBase14FontSubstitutor.substitute(baseName);
						log.warn("We cannot embed font " + findFont + ". Embedding is required for PDF/A and PDF/UA. We will use " + baseName + " instead.");
					}
					// findFont is only the name given to setPostscriptFontName: base name plus
					// ",Bold", ",BoldItalic" or ",Italic". Lookups still use baseName.
					findFont = baseName;
					if (isBold)
					{
						findFont += ",Bold";
						if (isItalic)
							findFont += "Italic";
					}
					else if (isItalic)
						findFont += ",Italic";

					// Identity-H (Unicode) loading is tried when the text does not fit the font's
					// code page or when fontLevel is 2. Fonts that canDoIdentity rejects skip
					// straight to the code-page attempt.
					if (!codePageOk || fontLevel == 2)
					{
						try
						{
							if (canDoIdentity(baseName))
							{
								com.itextpdf.text.Font font = com.itextpdf.text.FontFactory.getFont(baseName, "Identity-H", true, fontSize, style);
								// If a plain family name resolved to a styled face (PostScript
								// name with Bold, Medium and so on), the " Regular" face is tried
								// and used when it loads with a BaseFont.
								if (font != null && font.getBaseFont() != null && (!containsFontNameModifier(baseName) && containsFontNameModifier(font.getBaseFont().getPostscriptFontName())))
								{
									com.itextpdf.text.Font mainFont = com.itextpdf.text.FontFactory.getFont(baseName + " Regular", "Identity-H", true, fontSize, style);
									if (mainFont != null && mainFont.getBaseFont() != null)
										font = mainFont;
								}
								// A font without a BaseFont is accepted only when the caller said
								// it does not need one.
								if (font != null && (font.getBaseFont() != null || !needBaseFont))
								{
									setPostscriptFontName(findFont, font);
									return new com.itextpdf.text.Font(font);
								}
							}
						}
						catch (java.lang.Exception ex)
						{
							string exMessage = ex.getMessage();
							if (exMessage != null && exMessage.IndexOf("licensing restrictions") != -1)
								log.warn("FontFactory - licensing restrictions disallow font: " + baseName + "; Error: " + ex.toString());
							else
								log.info("FontFactory - could not load font (using IDENTITY_H): " + baseName + "; Error: " + ex.toString());
						}
					}
					
					try
					{
						// Embedding is requested for PDF/A or fontLevel 2. The TRAP call only
						// flags a null result; processing continues.
						com.itextpdf.text.Font retVal = com.itextpdf.text.FontFactory.getFont(baseName, baseFontEncoding, pdfA || fontLevel == 2, fontSize, style);
						net.obteren.env.TRAP.trap(retVal == null);
						if ((retVal != null && (retVal.getBaseFont() != null || !needBaseFont)))
						{
							setPostscriptFontName(findFont, retVal);
							return new com.itextpdf.text.Font(retVal);
						}
						if (((retVal == null) || (retVal.getBaseFont() == null)))
						{
							// If embedded fonts have been used, these are stored in baseFontMap and are added to the Document.
							// Here we find the font with given name and style, and attach it to the given font.
							com.itextpdf.text.pdf.BaseFont existing = (com.itextpdf.text.pdf.BaseFont)wrDoc.getHeader().embedFonts.get(baseName + ":" + style);
							if (existing != null)
								return new com.itextpdf.text.Font(existing, fontSize, style);
						}
						try
						{
							// A styled request that returned a font with no BaseFont is checked
							// once per base name: if the regular face loads, a warning says only
							// the styled variants are missing. Failures in this check are ignored.
							if ((retVal != null) && (retVal.getBaseFont() == null) && (style != 0) && (!mapMissingFonts.containsKey(baseName)))
							{
								mapMissingFonts.put(baseName, java.lang.Integer.valueOf(style));
								com.itextpdf.text.Font other = com.itextpdf.text.FontFactory.getFont(baseName, baseFontEncoding, pdfA || fontLevel == 2, fontSize, 0);
								if ((other != null && other.getBaseFont() != null))
									log.warn("The font " + baseName + " is installed for normal, but not for bold, italic, and/or BoldItalic");
							}
						}
						catch (java.lang.Exception)
						{
							net.obteren.env.TRAP.trap();
						}
					}
					catch (java.lang.Exception ex)
					{
						log.info("FontFactory - could not load font (CP" + baseFontEncoding + "): " + baseName + "; Error: " + ex.toString());
					}
					
					// Last resort: the internal substitute font in the report's encoding. Reached
					// when every earlier attempt failed, including after logged exceptions.
					com.itextpdf.text.pdf.BaseFont bf = com.itextpdf.text.pdf.BaseFont.createFont(substituteFont, baseFontEncoding, pdfA || fontLevel == 2);
					if (bf == null)
					{
						net.obteren.env.TRAP.trap();
						string message = "No BaseFont returned for " + substituteFont + ", " + baseFontEncoding;
						log.error(message);
						throw new com.itextpdf.text.DocumentException(message);
					}
					string fullname = baseName + ", " + baseFontEncoding;
					// notFoundFonts keys on "name, encoding", so each missing pairing is warned
					// about once.
					if (!notFoundFonts.containsKey(fullname))
					{
						notFoundFonts.put(fullname, fullname);
						log.warn("font (" + fullname + ") not found, will substitute font (" + substituteFont + ", " + baseFontEncoding + ")");
					}
					// With embedding required the substitute is not acceptable, so the call fails
					// with a message asking for the font to be installed.
					if (embedRequired)
					{
						string sbe = "Font not found, please ensure that (" + fullname + ") is installed on your machine to generate PDF/A compliant output.";
						throw new com.itextpdf.text.DocumentException(sbe);
					}
					return new com.itextpdf.text.Font(bf, fontSize, style);
				}
			}
			catch (com.itextpdf.text.DocumentException ex)
			{
				string message = ex.getMessage();
				log.warn(message);
				throw new net.obteren.env.OutputLimitationException(4, message, ex);
			}
			catch (java.io.UnsupportedEncodingException ex)
			{
				string message = "font: " + origFontName + ", substitute: " + substituteFont + ", error:" + ex.toString();
				log.warn(message);
				throw new net.obteren.env.OutputLimitationException(4, message, ex);
			}
		}

		/// <summary>
		/// Converts the stored picture bytes into the box size and resolution. If the result is
		/// format 6 and its first byte, read as signed, is not -41, conversion is redone with
		/// formatsNoWmf instead.
		/// </summary>
		private static com.itextpdf.text.Image getiTextImageFromDocHeader(net.obteren.document.DocHeader docHead, int picInd, int boxWidth, int boxHeight, int resolution)
		{
			net.obteren.document.DocHeader.PictData pict = docHead.getPicture(picInd);
			net.obteren.util.FullImage inImg = net.obteren.env.image.ImageHandler.bitmapToBitmap(pict.getData(), pict.getBitmapType(), formats, resolution, resolution, boxWidth, boxHeight);
			if (inImg.getFormat() == 6 && (sbyte)inImg.getData()[0] != -41)
				inImg = net.obteren.env.image.ImageHandler.bitmapToBitmap(pict.getData(), pict.getBitmapType(), formatsNoWmf, resolution, resolution, boxWidth, boxHeight);
			return getPdfImage(boxWidth, boxHeight, resolution, inImg);
		}

		/// <summary>
		/// Tries iText on the bytes as given. An iText runtime exception triggers one retry after
		/// converting to format 1. A BadElementException from either attempt becomes an
		/// IOException.
		/// </summary>
		private static com.itextpdf.text.Image getPdfImage(int boxWidth, int boxHeight, int resolution, net.obteren.util.FullImage inImg)
		{
			try
			{
				return com.itextpdf.text.Image.getInstance(inImg.getData());
			}
			catch (java.lang.RuntimeException)
			{
			}
			catch (com.itextpdf.text.BadElementException e)
			{
				string message = e.getMessage();
				throw new java.io.IOException(message);
			}
			try
			{
				inImg = net.obteren.env.image.ImageHandler.bitmapToBitmap(inImg.getData(), inImg.getFormat(), new int[]{1}, resolution, resolution, boxWidth, boxHeight);
				return com.itextpdf.text.Image.getInstance(inImg.getData());
			}
			catch (com.itextpdf.text.BadElementException e)
			{
				string message = e.getMessage();
				throw new java.io.IOException(message);
			}
		}
		
		/// <summary>
		/// Measures the buffered text at half the calculated size and then clears the buffer.
		/// getTextWidth relies on that clearing to begin the next run.
		/// </summary>
		private float getSubStringLength(net.obteren.document.element.ElementChar format, com.itextpdf.text.pdf.BaseFont baseFont, java.lang.StringBuffer substring)
		{
			float fontsize = format.getCalculatedFontSize() / 2f;
			string substr = substring.toString();
			float length = baseFont.getWidthPoint(substr, fontsize);
			substring.delete(0, substring.length());
			return length;
		}
		
		/// <summary>
		/// Builds the PDF from the document's first section: paper size and margins come from twips
		/// divided by 20, and the header background colour becomes the page colour. Any iText
		/// DocumentException here is rethrown as IOException.
		/// </summary>
		public iTextDocumentWrapper(net.obteren.document.Document rtfDoc, java.io.OutputStream file, net.obteren.xmlreport.ProcessReport process, bool rgbTransparencyBlending)
		{
			pdfDoc = null;
			pdfContByte = null;
			pdfContByteUnder = null;
			pdfWriter = null;
			obterenPdfWriter = null;
			int rgb = rgbTransparencyBlending?1:0;
			try
			{
				pdfA = process.isPdfA();
				pdfUA = process.isPdfUA();
				int pdfCompression = process.getCompressionLevel();
				// Sets a static iText flag, so the compression choice applies to every Document in
				// the process, not only this one.
				com.itextpdf.text.Document.compress = pdfCompression != 0;
				string pdfVersion = process.getPdfVersion();
				setAsianSupport(process.getProperties().getBoolean("asian.support"));
				com.itextpdf.text.pdf.PdfReader.unethicalreading = true;
				com.itextpdf.text.Rectangle small = new com.itextpdf.text.Rectangle(0f, 0f, (float)(rtfDoc.getHeader().getSection().getPaperWidth().getValue() / 20f), (float)(rtfDoc.getHeader().getSection().getPaperHeight().getValue() / 20f));
				if (rtfDoc.getHeader().getBackground() != null)
				{
					com.itextpdf.text.BaseColor color = rtfDoc.getHeader().getBackground().getRgbBackground(rtfDoc.getHeader().getTheme()).getITextColor();
					small.setBackgroundColor(color);
				}
				// Margins use the section's values with getMarginLeft(1) and getMarginRight(1) for
				// left and right.
				pdfDoc = new com.itextpdf.text.Document(small, (float)(rtfDoc.getHeader().getSection().getMarginLeft(1) / 20f), (float)(rtfDoc.getHeader().getSection().getMarginRight(1) / 20f), (float)(rtfDoc.getHeader().getSection().getMarginTop() / 20f), (float)(rtfDoc.getHeader().getSection().getMarginBottom() / 20f));
				createAndSetPdfWriter(file);
				// Compression level 2 adds maximum stream compression and full (object-stream)
				// compression on top of ordinary compression.
				if (pdfCompression == 2)
				{
					pdfWriter.setCompressionLevel(9);
					pdfWriter.setFullCompression();
				}
				// Only a three-character version such as "1.7" is applied, passing its last
				// character ('7'); any other form keeps the writer's default.
				if (pdfVersion != null && pdfVersion.Length == 3)
					pdfWriter.setPdfVersion(pdfVersion[2]);
				pdfWriter.setRgbTransparencyBlending(rgb != 0);
				// Closing the document leaves the caller's output stream open, so the caller keeps
				// ownership of it.
				pdfWriter.setCloseStream(false);
				// Metadata, encryption and XMP are all set before pdfDoc.open(); iText applies
				// them only before the document is opened.
				addObterenInfoToDoc(process);
				addUserSettingsToDoc(process);
				addSecuritySettingsToDoc(process);
				if (pdfA || pdfUA)
					pdfWriter.createXmpMetadata();
				pdfDoc.open();
				if (pdfUA)
					pdfWriter.getDirectContentUnder().openMCBlock(null);
				if (pdfA)
				{
					net.obteren.xmlreport.LoadStream ls = colorProfile();
					com.itextpdf.text.pdf.ICC_Profile icc = com.itextpdf.text.pdf.ICC_Profile.getInstance(ls.getStream());
					// PDF/A output needs an output intent; the sRGB profile stream is closed once
					// it has been read.
					pdfWriter.setOutputIntents("Custom", "", "http://www.color.org", "sRGB IEC61966-2.1", icc);
					ls.close();
					com.itextpdf.text.pdf.PdfDictionary pdfDict = new com.itextpdf.text.pdf.PdfDictionary();
					pdfDict.put(com.itextpdf.text.pdf.PdfName.MODDATE, new com.itextpdf.text.pdf.PdfDate());
				}
				pdfContByte = pdfWriter.getDirectContent();
				// Seeds outlines with the root so index 0 is always the parent of level-1
				// bookmarks.
				outlines.add(pdfContByte.getRootOutline());
				pdfContByteUnder = pdfWriter.getDirectContentUnder();
				fontLevel = process.getFontLevel();
				// PDF/A forces fontLevel 2, so getXFont always takes the embedding-capable paths.
				if (pdfA)
					fontLevel = 2;
				wrDoc = rtfDoc;
				if (pdfUA)
				{
					this.pdfDoc.addLanguage(process.getLocale().getLanguage());
					// PDF/UA also records the document language from the process locale and sets a
					// viewer preference value.
					this.pdfWriter.setViewerPreferences(131072);
				}
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				throw new java.io.IOException("iTextDocumentWrapper constructor", e);
			}
		}
		
		public virtual void setParent(PageOutputBuilder parent)
		{
			this.parent = parent;
		}
		
		/// <summary>
		/// Sizes are in twips, e.g. 12240 x 15840 becomes a 612 x 792 pt page. iText uses the new
		/// size and margins from the next page it starts.
		/// </summary>
		public virtual void setPageProperties(int width, int height, int leftMargin, int rightMargin, int topMargin, int bottomMargin, net.obteren.document.RgbColor background)
		{
			com.itextpdf.text.Rectangle small = new com.itextpdf.text.Rectangle((float)(width / 20f), (float)(height / 20f));
			if (background != null)
			{
				com.itextpdf.text.BaseColor color = background.getITextColor();
				small.setBackgroundColor(color);
			}
			pdfDoc.setPageSize(small);
			pdfDoc.setMargins((float)(leftMargin / 20f), (float)(rightMargin / 20f), (float)(topMargin / 20f), (float)(bottomMargin / 20f));
		}
		
		/// <summary>
		/// Uses the alternate name when TextFormatter reports the primary font as not installed,
		/// then strips it to its base name.
		/// </summary>
		public static string fontNameFromAttributes(net.obteren.document.FontAttributes fntAttr)
		{
			net.obteren.xmlreport.TextFormatter tf = new net.obteren.xmlreport.TextFormatter(0, null);
			string find = fntAttr.getName();
			if (!tf.doesFontExist(find).booleanValue())
				find = fntAttr.getAltName();
			find = net.obteren.document.FontAttributes.getBaseName(find);
			return find;
		}
		
		public virtual void showTextAligned(float x, float y, com.itextpdf.text.Phrase phrase, int runDirection, float rotation, int algn)
		{
			// Passes straight to ColumnText with no extra options; x and y are already in points.
			com.itextpdf.text.pdf.ColumnText.showTextAligned(pdfContByte, algn, phrase, x, y, rotation, runDirection, 0);
		}
		
		/// <summary>
		/// Non-internal links become URL actions and internal ones go-to actions on the trimmed
		/// target. Each chunk also gets an accessible description of the form "A hyperlink to "
		/// plus the target.
		/// </summary>
		public virtual void writeAction(com.itextpdf.text.Chunk chnk, net.obteren.document.element.ElementLink link)
		{
			com.itextpdf.text.pdf.PdfAction pdfAct;
			if (link.getLinkType() != net.obteren.document.element.ElementLink.LINK_INTERNAL)
				pdfAct = new com.itextpdf.text.pdf.PdfAction(link.getUrl().Trim());
			else
				pdfAct = com.itextpdf.text.pdf.PdfAction.gotoLocalPage(link.getUrl().Trim(), false);
			chnk.setAction(pdfAct);
			chnk.setAccessibleAttribute(com.itextpdf.text.pdf.PdfName.E, new com.itextpdf.text.pdf.PdfString("A hyperlink to " + link.getUrl().Trim()));
		}
		
		/// <summary>
		/// Always registers a named destination at the mark (twips flipped to points). When tocOn
		/// is past the end of tocText, only marks with a display name get an outline, forced to
		/// level 1; otherwise the outline uses tocText[tocOn] at the mark's own level.
		/// </summary>
		public virtual void writeBookmark(net.obteren.document.element.ElementMark elem, int xMark, int yMark, int tocOn, string[] tocText)
		{
			com.itextpdf.text.pdf.PdfDestination dest = new com.itextpdf.text.pdf.PdfDestination(com.itextpdf.text.pdf.PdfDestination.XYZ, (float)(xMark / 20f), (float)((getHeight() - yMark) / 20f), 0f);
			pdfContByte.localDestination(elem.getName(), dest);
			if (tocOn >= tocText.Length)
			{
				if (elem.getDisplayName() == null)
					return ;
				elem.setTocLevel(1);
				if (elem.getTocLevel() > outlines.size())
					createPdfOutlineChain(elem.getTocLevel(), dest);
				addTocOutline(elem, dest, elem.getDisplayName());
			}
			else
			{
				if (elem.getTocLevel() > outlines.size())
					createPdfOutlineChain(elem.getTocLevel(), dest);
				addTocOutline(elem, dest, tocText[tocOn]);
			}
		}
		
		/// <summary>
		/// Level-based heading outlines. After storing the entry at index level, deeper entries are
		/// dropped so later deeper headings nest under this one. Example: a stack of size 4 and a
		/// new level-1 heading replace index 1 and leave size 2.
		/// </summary>
		public virtual void writeHeadingBookmark(int level, string text, int xMark, int yMark)
		{
			com.itextpdf.text.pdf.PdfDestination dest = new com.itextpdf.text.pdf.PdfDestination(com.itextpdf.text.pdf.PdfDestination.XYZ, (float)(xMark / 20f), (float)((getHeight() - yMark) / 20f), 0f);
			if (level > outlines.size())
				createPdfOutlineChain(level, dest);
			com.itextpdf.text.pdf.PdfOutline outline = createPdfOutline((com.itextpdf.text.pdf.PdfOutline)outlines.get(level - 1), dest, text);
			if (outlines.size() <= level)
				outlines.add(outline);
			else
				outlines.set(level, outline);
			while (outlines.size() > level + 1)
				outlines.remove(outlines.size() - 1);
		}

		/// <summary>
		/// Returns the placed image, or null for imported-PDF pictures and for pictures that cannot
		/// be converted.
		/// </summary>
		public virtual com.itextpdf.text.Image writePict(net.obteren.document.element.ElementPict elem, net.obteren.document.RectangleInt crop, int defaultDPI, net.obteren.document.element.ElementLink linkOn, int level)
		{
			if (elem.getPdf() != null)
			{
				// Pictures that carry PDF bytes are placed as a template of their first page, with
				// the bottom edge at pageHeight minus (y + height)/20.
				com.itextpdf.text.pdf.PdfReader pdfImport = new com.itextpdf.text.pdf.PdfReader(new java.io.ByteArrayInputStream(elem.getPdf()));
				com.itextpdf.text.pdf.PdfImportedPage ip = pdfWriter.getImportedPage(pdfImport, 1);
				if (pdfUA)
					ip.setAccessibleAttribute(com.itextpdf.text.pdf.PdfName.E, new com.itextpdf.text.pdf.PdfString(elem.getDescription()));
				float pageHeight = pdfDoc.getPageSize().getHeight();
				pdfContByte.addTemplate(ip, (float)(elem.getXPos() / 20f), (float)(pageHeight - (float)((elem.getYPos() + elem.getHeight()) / 20f)));
				return null;
			}
			com.itextpdf.text.Image img = buildImage(elem, elem.getImageIndex(), defaultDPI);
			if (img == null)
				return null;
			// The link area is the image's scaled rectangle, so it has to be computed after
			// buildImage has positioned the image.
			if (linkOn != null)
			{
				com.itextpdf.text.pdf.PdfAction linkAction;
				if (linkOn.getLinkType() != net.obteren.document.element.ElementLink.LINK_INTERNAL)
					linkAction = new com.itextpdf.text.pdf.PdfAction(linkOn.getUrl());
				else
					linkAction = com.itextpdf.text.pdf.PdfAction.gotoLocalPage(linkOn.getUrl(), false);
				pdfContByte.setAction(linkAction, img.getAbsoluteX(), img.getAbsoluteY(), img.getAbsoluteX() + img.getScaledWidth(), img.getAbsoluteY() + img.getScaledHeight());
			}
			try
			{
				com.itextpdf.text.pdf.PdfContentByte pdfContentByte = pdfContByte;
				// Cropping clips to the crop box inside saveState/restoreState, so the clip only
				// affects this image; newPath ends the path without painting it.
				if (crop != null)
				{
					pdfContentByte.saveState();
					pdfContentByte.rectangle((float)(crop.x / 20f), (float)(pdfDoc.getPageSize().getHeight() - (float)(crop.getBottom() / 20f)), (float)(crop.width / 20f), (float)(crop.height / 20f));
					pdfContentByte.clip();
					pdfContentByte.newPath();
				}
				pdfContentByte.addImage(img);
				if (crop != null)
					pdfContentByte.restoreState();
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				throw new java.io.IOException(e.getMessage());
			}
			return img;
		}

		/// <summary>
		/// Draws a DrawingML shape into a template sized in whole points. Line width is added so
		/// strokes are not cut off, and arrowhead size is added for lines with arrows.
		/// </summary>
		internal virtual void writeShape(net.obteren.document.element.drawing.ElementShape elem, net.obteren.document.Theme theme)
		{
			net.obteren.format.drawingml.shape.ShapeDrawer drawer = net.obteren.format.drawingml.shape.ShapeDrawer.select(elem, theme);
			int lineWidth = elem.getLineWidth();
			int lineTwips = net.obteren.util.Convert.emuToTwips(lineWidth);
			int width = elem.getWidth() + lineTwips;
			int height = elem.getHeight() + lineTwips;
			int arrowHeight = 0;
			if (elem.hasLineArrow())
			{
				arrowHeight = net.obteren.util.Convert.emuToTwips(Math.Max(elem.getHeadArrow().getContainingHeight(), elem.getTailArrow().getContainingHeight()));
				int arrowWidth = net.obteren.util.Convert.emuToTwips(Math.Max(elem.getHeadArrow().getWidth(), elem.getTailArrow().getWidth()));
				height += arrowHeight;
				width += arrowWidth;
			}
			// Rounded up so the template never cuts off the shape, e.g. 1450 twips gives
			// ceil(72.5) = 73 pt.
			int templateWidth = (int)System.Math.Ceiling((width / (double)(20)));
			int templateHeight = (int)System.Math.Ceiling((height / (double)(20)));
			net.obteren.rendering.Pdf2DGraphicsObject g2d = new net.obteren.rendering.Pdf2DGraphicsObject(templateWidth, templateHeight, pdfContByte);
			// Scale from the drawer's EMU units to template points, with two line widths added to
			// the denominator for stroke overhang on both sides.
			double xScale = templateWidth / (double)(net.obteren.util.Convert.twipsToEmu(width) + lineWidth * 2);
			double yScale = templateHeight / (double)(net.obteren.util.Convert.twipsToEmu(height) + lineWidth * 2);
			g2d.scale(xScale, yScale);
			drawer.draw(g2d);
			g2d.dispose();
			com.itextpdf.text.pdf.PdfTemplate template = g2d.getTemplate();
			// PDF/UA marks decorative shapes as artifacts; all other shapes are tagged as figures
			// with their description as alternate text.
			if (pdfUA)
			{
				if (elem.isDecorative())
				{
					template.setRole(com.itextpdf.text.pdf.PdfName.ARTIFACT);
				}
				else
				{
					template.setAccessibleAttribute(com.itextpdf.text.pdf.PdfName.E, new com.itextpdf.text.pdf.PdfString(elem.getDescription()));
					template.setAccessibleAttribute(ObterenPdfName.TAG, ObterenPdfName.Figure);
				}
			}
			// The bottom edge uses the larger of the shape height and half the arrow height,
			// flipped against the page height.
			pdfContByte.addTemplate(template, (float)(elem.getXPos() / 20f), (float)((float)(pdfDoc.getPageSize().getHeight() - (float)(elem.getYPos() / 20f)) - (float)(Math.Max(elem.getHeight(), arrowHeight / 2) / 20f)));
		}

		/// <summary>
		/// Copies every page of an embedded PDF onto new output pages, resizing the page when it
		/// differs and counter-rotating rotated pages. The section's paper size is restored
		/// afterwards.
		/// </summary>
		public virtual void writePdf(net.obteren.document.element.ElementPdf elem, net.obteren.document.element.ElementSection sectOn, bool insertNewPage, java.lang.Runnable handleHeaderAndFooter)
		{
			int curWidth = sectOn.getPaperWidth().getValue();
			int curHeight = sectOn.getPaperHeight().getValue();
			for (int i = 1; i <= elem.getNumPages(); i++)
			{
				com.itextpdf.text.pdf.PdfImportedPage page = pdfWriter.getImportedPage(elem.getReader(), i);
				// Points to twips, rounded: a 595.276 x 841.89 pt page gives 11906 x 16838.
				int width = (int)(page.getWidth() * 20d + 0.5);
				int height = (int)(page.getHeight() * 20d + 0.5);
				int rotation = elem.getReader().getPageRotation(i);
				// Pages rotated 90 or 270 degrees are shown turned, so width and height are
				// swapped before sizing the output page.
				bool landscape = rotation == 90 || rotation == 270;
				if (landscape)
				{
					int tmp = width;
					width = height;
					height = tmp;
				}
				// A size change is applied before newPage because iText uses it from the next page
				// on.
				if (curWidth != width || curHeight != height)
				{
					pdfDoc.setPageSize(new com.itextpdf.text.Rectangle((float)(width / 20f), (float)(height / 20f)));
					curWidth = width;
					curHeight = height;
				}
				try
				{
					// Only the first imported page, and only when insertNewPage is false, uses the
					// four-argument newPage overload; all other pages use the three-argument form.
					if (i != 1 || insertNewPage)
						parent.newPage(false, false, true);
					else
						parent.newPage(false, false, true, false);
				}
				catch (net.obteren.env.xml.TinyException e)
				{
					throw new java.io.IOException(e.getMessage(), e);
				}
				catch (TemplateParseException e)
				{
					throw new java.io.IOException(e.getMessage(), e);
				}
				// Headers and footers are written after the page starts and before the imported
				// content, so they sit beneath it.
				handleHeaderAndFooter.run();
				// Each matrix undoes the page's rotation and moves the result back onto the page.
				// For 90 degrees, (0,-1,1,0) with a Y shift of the page height turns the page and
				// lifts it back into view.
				switch (rotation)
				{
					
					case 90: 
					{
						pdfContByte.addTemplate(page, 0f, - 1f, 1f, 0f, 0f, height / (float)(20));
						break;
					}
					
					case 180: 
					{
						pdfContByte.addTemplate(page, - 1f, 0f, 0f, - 1f, width / (float)(20), height / (float)(20));
						break;
					}
					
					case 270: 
					{
						pdfContByte.addTemplate(page, 0f, 1f, - 1f, 0f, width / (float)(20), 0f);
						break;
					}
					
					default: 
					{
						pdfContByte.addTemplate(page, 0f, 0f);
						break;
					}
					
				}
			}
			// Restores the section's paper size for the pages that follow, only if an import
			// changed it.
			if (curWidth != sectOn.getPaperWidth().getValue() || curHeight != sectOn.getPaperHeight().getValue())
				pdfDoc.setPageSize(new com.itextpdf.text.Rectangle((float)(sectOn.getPaperWidth().getValue() / 20f), (float)(sectOn.getPaperHeight().getValue() / 20f)));
		}

		/// <summary>
		/// Adds a text form field at the given point rectangle. Alignment value 99 maps to 1, 114
		/// maps to 2, and every other value to 0. Font size is halved, and the given text is both
		/// default and current value.
		/// </summary>
		public virtual void writeTextBox(float llx, float lly, float urx, float ury, net.obteren.document.element.ElementParaProps paraProps, net.obteren.document.element.ElementChar charProps, string name, string text, bool multiLine, bool enabled)
		{
			com.itextpdf.text.pdf.TextField tf = new com.itextpdf.text.pdf.TextField(pdfWriter, new com.itextpdf.text.Rectangle(llx, lly, urx, ury), name);
			if (paraProps != null)
			{
				int alnVal = paraProps.getCalculatedAlignment().getValue();
				tf.setAlignment((alnVal == 99)?1:(alnVal == 114)?2:0);
			}
			if (charProps != null)
				tf.setFontSize((float)charProps.getCalculatedFontSize() / 2);
			if (text != null && text.Length > 0)
			{
				tf.setDefaultText(text);
				tf.setText(text);
			}
			// The options are set by two separate calls, so when both apply the second value is
			// the one left.
			if (multiLine)
				tf.setOptions(4096);
			if (!enabled)
				tf.setOptions(1);
			
			try
			{
				pdfWriter.addAnnotation(tf.getTextField());
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				throw new net.obteren.env.OutputLimitationException(3, e.getMessage(), e);
			}
		}
		
		/// <summary>
		/// Adds a combo box. A non-empty defaultText is prepended as choice 0 and selected;
		/// otherwise indexSelected is used only when it lies within choices, and any other index
		/// leaves nothing selected.
		/// </summary>
		public virtual void writeList(float llx, float lly, float urx, float ury, string name, int indexSelected, string[] choices, string defaultText, bool enabled, net.obteren.document.element.ElementChar formatting)
		{
			com.itextpdf.text.pdf.TextField tf = new com.itextpdf.text.pdf.TextField(pdfWriter, new com.itextpdf.text.Rectangle(llx, lly, urx, ury), name);
			tf.setChoices(choices);
			if (defaultText != null && defaultText.Length != 0)
			{
				tf.setChoices((string[])(object)org.apache.commons.lang3.ArrayUtils.add(choices, 0, defaultText));
				tf.setChoiceSelection(0);
			}
			else if (0 <= indexSelected && indexSelected < choices.Length)
			{
				tf.setDefaultText(choices[indexSelected]);
				tf.setChoiceSelection(indexSelected);
			}
			if (!enabled)
				tf.setOptions(1);
			
			try
			{
				if (formatting != null)
					tf.setFontSize(formatting.getCalculatedFontSize() / 2);
				pdfWriter.addAnnotation(tf.getComboField());
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				throw new net.obteren.env.OutputLimitationException(3, e.getMessage(), e);
			}
		}
		
		/// <summary>
		/// Adds a checkbox field named after the form. It uses the helper's marker text and font
		/// when one is found and check type 3 otherwise, with border and mark in the form's text
		/// colour (black if none).
		/// </summary>
		public virtual void writeCheckBox(float llx, float lly, float urx, float ury, net.obteren.document.element.IElementFormCheckBox form)
		{
			com.itextpdf.text.pdf.RadioCheckField cb = new com.itextpdf.text.pdf.RadioCheckField(pdfWriter, new com.itextpdf.text.Rectangle(llx, lly, urx, ury), form.getName(), "checked");
			CheckBoxTextWrapper cbtw = net.obteren.util.ITextHelpers.determineCheckboxMarkerType(form);
			if (cbtw == null)
			{
				cb.setCheckType(3);
			}
			else
			{
				cb.setText(cbtw.getText());
				cb.setFont(cbtw.getFont());
			}
			cb.setBorderWidth(1.0f);
			java.awt.Color clr = form.getCharFormatting().getForeColor() != null?new java.awt.Color(form.getCharFormatting().getForeColor().getRgbProperty().getColor()):java.awt.Color.black;
			com.itextpdf.text.BaseColor borderColor = net.obteren.util.ITextHelpers.itextColorFromJavaColor(clr);
			cb.setBorderColor(borderColor);
			cb.setTextColor(borderColor);
			cb.setBackgroundColor(com.itextpdf.text.BaseColor.WHITE);
			cb.setChecked(form.isChecked());
			if (!form.isEnabled())
				cb.setOptions(1);
			
			try
			{
				pdfWriter.addAnnotation(cb.getCheckField());
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				throw new net.obteren.env.OutputLimitationException(3, e.getMessage(), e);
			}
		}
		
		/// <summary>
		/// Turns a checkbox glyph in text into a read-only checkbox field. The name is "checkbox_"
		/// plus a random number below 10000, so two boxes can end up with the same name.
		/// </summary>
		public virtual void writeCheckBoxText(float llx, float lly, float urx, float ury, net.obteren.document.element.ElementText text)
		{
			string id = "checkbox_" + (int)(java.lang.Math.random() * 10000d);
			com.itextpdf.text.pdf.RadioCheckField cb = new com.itextpdf.text.pdf.RadioCheckField(pdfWriter, new com.itextpdf.text.Rectangle(llx, lly, urx, ury), id, "checked");
			CheckBoxTextWrapper cbw = net.obteren.util.ITextHelpers.determineCheckboxMarkerType(text);
			if (cbw == null)
			{
				cb.setCheckType(3);
			}
			else
			{
				cb.setText(cbw.getText());
				cb.setFont(cbw.getFont());
			}
			cb.setBorderWidth(1.0f);
			java.awt.Color clr = java.awt.Color.black;
			com.itextpdf.text.BaseColor borderColor = net.obteren.util.ITextHelpers.itextColorFromJavaColor(clr);
			cb.setBorderColor(borderColor);
			cb.setTextColor(borderColor);
			cb.setBackgroundColor(com.itextpdf.text.BaseColor.WHITE);
			// Only text equal to "☐" is unchecked; any other text gives a checked box.
			bool ck = text.getText() == "☐" ? false : true;
			cb.setChecked(ck);
			try
			{
				com.itextpdf.text.pdf.PdfFormField ff = cb.getCheckField();
				ff.setFieldFlags(com.itextpdf.text.pdf.PdfFormField.FF_READ_ONLY);
				pdfWriter.addAnnotation(ff);
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				throw new net.obteren.env.OutputLimitationException(3, e.getMessage(), e);
			}
		}

		/// <summary>
		/// Closing finishes the PDF. When synchronizeCalls is set, all instances close under one
		/// type-wide lock.
		/// </summary>
		public virtual void closeDocument()
		{
			if (synchronizeCalls)
			{
				lock (typeof(iTextDocumentWrapper))
				{
					pdfDoc.close();
				}
			}
			else
				pdfDoc.close();
		}
		
		/// <summary>
		/// Writes a single space at the origin so an otherwise blank page still has content. Under
		/// PDF/UA it is wrapped as an untagged artifact. getXFont halves the 24 passed in, matching
		/// the 12 pt set here.
		/// </summary>
		public virtual void writeEmptyPage()
		{
			if (pdfUA)
			{
				pdfContByte.setSuppressTagging(true);
				pdfContByte.beginMarkedContentSequence(com.itextpdf.text.pdf.PdfName.ARTIFACT);
			}
			pdfContByte.beginText();
			com.itextpdf.text.Font fnt = getXFont(wrDoc.getHeader().getDefaultFont().getName(), false, false, 24f, true, true);
			com.itextpdf.text.pdf.BaseFont baseFont = fnt.getBaseFont();
			pdfContByte.setFontAndSize(baseFont, 12f);
			pdfContByte.showTextAligned(0, " ", 0f, 0f, 0f);
			pdfContByte.endText();
			if (pdfUA)
			{
				pdfContByte.setSuppressTagging(false);
				pdfContByte.endMarkedContentSequence();
			}
		}
		
		/// <summary>
		/// Ends the current page; page size and margin changes made before this call apply to the
		/// next page.
		/// </summary>
		public virtual void writeNewPage()
		{
			pdfDoc.newPage();
		}
		
		/// <summary>
		/// Fills the under layer with the section's background picture. Images wider than tall are
		/// scaled to the page height, others to the page width, then centred so any overflow is cut
		/// equally. Example: 1000 x 500 on 612 x 792 scales by 158.4% to 1584 x 792 at x = -486.
		/// </summary>
		public virtual void setBackgroundImage(int defaultDPI, net.obteren.document.element.ElementSection sectOn)
		{
			com.itextpdf.text.Image img = getiTextImageFromDocHeader(wrDoc.getHeader(), sectOn.getCalculatedBackground().getPicInd().intValue(), sectOn.getPaperWidth().getValue(), sectOn.getPaperHeight().getValue(), defaultDPI);
			if (img.getPlainHeight() < img.getPlainWidth())
			{
				float percentage = (float)((float)(pdfDoc.getPageSize().getHeight() / (img.getPlainHeight())) * 100f);
				img.scalePercent(percentage);
			}
			else
			{
				float percentage = (float)((float)(pdfDoc.getPageSize().getWidth() / (img.getPlainWidth())) * 100f);
				img.scalePercent(percentage);
			}
			float diffImage = img.getScaledWidth() - pdfDoc.getPageSize().getWidth();
			float posx = 0f - diffImage / 2f;
			float diffImageHeigth = img.getScaledHeight() - pdfDoc.getPageSize().getHeight();
			float posy = 0f - diffImageHeigth / 2f;
			img.setAbsolutePosition(posx, posy);
			try
			{
				pdfContByteUnder.addImage(img);
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				throw new java.lang.RuntimeException(e);
			}
		}

		/// <summary>
		/// Returns the width of text in twips in the character's font, or 0 if font lookup or
		/// measuring throws. Small caps text is measured in runs of the same case: "abCD" is
		/// measured as "ab" and "CD" and the two widths are summed.
		/// </summary>
		public virtual int getTextWidth(net.obteren.document.element.ElementChar bulletChar, string text)
		{
			try
			{
				com.itextpdf.text.pdf.BaseFont bf0 = getXFont(bulletChar.getFullyPopulatedFont().getAscii(), bulletChar.isBold(), bulletChar.isItalic(), bulletChar.getDisplayedFontSize(), true, isCodePageOk(text)).getBaseFont();
				// The font is looked up with the displayed size, but width is measured at half the
				// calculated size.
				if (!bulletChar.isSmallCaps() || (text.Length == 0))
					return (int)(bf0.getWidthPoint(text, bulletChar.getCalculatedFontSize() / 2f) * 20f);
				float widthPoint = 0f;
				bool wasLowerCase = java.lang.Character.isLowerCase(text[0]);
				java.lang.StringBuffer scratchBuffer = new java.lang.StringBuffer();
				for (int i = 0; i < text.Length; i++)
				{
					bool isLowerCase = java.lang.Character.isLowerCase(text[i]);
					if (wasLowerCase == isLowerCase)
						scratchBuffer.append(text[i]);
					else
					{
						// When the case changes, the run so far is measured and cleared, and the
						// current character starts the next run.
						widthPoint += getSubStringLength(bulletChar, bf0, scratchBuffer);
						scratchBuffer.append(text[i]);
						wasLowerCase = java.lang.Character.isLowerCase(text[i]);
					}
				}
				if (scratchBuffer.length() > 0)
					widthPoint += getSubStringLength(bulletChar, bf0, scratchBuffer);
				else
				{
					net.obteren.env.TRAP.trap();
				}
				return (int)(widthPoint * 20f);
			}
			catch (java.lang.Exception e)
			{
				log.warn("Could not get text width of bullet", e);
			}
			return 0;
		}
		
		public virtual void lineTo(float x, float y)
		{
			pdfContByte.lineTo(x, y);
		}

		/// <summary>
		/// Intentionally empty: iText writes content as the document is built, so there is nothing
		/// to flush here.
		/// </summary>
		public virtual void writeContentToStream()
		{
		}
		
		public virtual void stroke()
		{
			pdfContByte.stroke();
		}
		
		public virtual void moveTo(float x, float y)
		{
			pdfContByte.moveTo(x, y);
		}
		
		public virtual void closePath()
		{
			pdfContByte.closePath();
		}
		
		public virtual void fillStroke()
		{
			pdfContByte.fillStroke();
		}
		
		public virtual void setLineWidth(float width)
		{
			pdfContByte.setLineWidth(width);
		}
		
		public virtual void setRGBColorStroke(int red, int green, int blue)
		{
			pdfContByte.setRGBColorStroke(red, green, blue);
		}
		
		public virtual void setLineDash(float unitsOn, float unitsOff, float phase)
		{
			pdfContByte.setLineDash(unitsOn, unitsOff, phase);
		}
		
		public virtual void setLineDashOff()
		{
			// A dash of 0 restores solid lines.
			pdfContByte.setLineDash(0f);
		}
		
		public virtual void setRGBColorFill(int red, int green, int blue)
		{
			pdfContByte.setRGBColorFill(red, green, blue);
		}
		
		public virtual void rectangle(float x, float y, float w, float h)
		{
			pdfContByte.rectangle(x, y, w, h);
		}
		
		/// <summary>
		/// Paints a solid rectangle on the under layer in one colour for fill and stroke with zero
		/// line width. It is marked as an artifact with tagging suppressed, so backgrounds stay out
		/// of the structure tree.
		/// </summary>
		public virtual void fillBackground(float x, float y, float w, float h, int red, int green, int blue)
		{
			pdfContByteUnder.setSuppressTagging(true);
			pdfContByteUnder.beginMarkedContentSequence(com.itextpdf.text.pdf.PdfName.ARTIFACT);
			pdfContByteUnder.setLineWidth(0f);
			pdfContByteUnder.setRGBColorFill(red, green, blue);
			pdfContByteUnder.setRGBColorStroke(red, green, blue);
			pdfContByteUnder.rectangle(x, y, w, h);
			pdfContByteUnder.fillStroke();
			pdfContByteUnder.endMarkedContentSequence();
			pdfContByteUnder.setSuppressTagging(false);
		}
	}
}
