#pragma warning disable 109, 1591, 1573, 0162, 219

using System;
using IKVM.Attributes;
using java.io;
using java.util;

namespace net.obteren.document
{
	[Implements(new string[] { "net.windward.document.IPropParent", "java.io.Serializable" })]
	[Serializable]
	public partial class DocHeader : global::java.lang.Object, IPropParent, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		public virtual global::net.obteren.document.Theme getTheme()
		{
			return theme;
		}

		// Builds an empty header with default settings and empty tables, so that readers can fill
		// it and headerComplete can then supply anything still missing.
		[LineNumberTable(new byte[] { 160, 131, 232, 159, 172, 231, 83, 235, 160, 67, 107, 103, 103, 107, 107, 103, 125, 108, 108, 108, 108, 108, 108, 108, 108, 103, 103, 167, 108, 108, 103, 107, 135, 107, 107, 107, 107, 107, 103, 107, 107, 107, 107, 107, 107, 107, 103, 140, 108, 139, 139, 139, 127, 24, 107, 139, 107, 139, 107, 108, 107 })]
		public DocHeader()
			: base()
		{
			picNum = 0;
			cacheDefaultStyle = new global::java.util.HashMap();
			// The creation time is taken once here, and assign copies src.now, so a copied header
			// reports the time of the original.
			now = new java.util.Date();
			// Template format 0 matches none of the codes tested by the is...Template methods, and
			// getTemplateFormatString calls TRAP.trap and returns "?" for it until
			// setTemplateFormat runs.
			templateFormat = 0;
			charset = 0;
			// isBidi reads codepage whenever the paragraph properties do not already report bidi,
			// so this default decides that result for a fresh header.
			codepage = 1252;
			defaultTab = 720;
			numPages = 1;
			// 0 != 0 evaluates to false, so the chained assignment clears facingPages,
			// trackRevisions and mirrorMargins together.
			this.facingPages = (this.trackRevisions = this.mirrorMargins = 0 != 0);
			useIndentAsNumberingTabStop = new net.obteren.document.BoolProperty(false);
			noColumnBalance = new net.obteren.document.BoolProperty(false);
			compatibilityMode = new net.obteren.document.IntProperty(0);
			doNotUseHTMLParagraphAutoSpacing = new net.obteren.document.BoolProperty(false);
			hyphenateAutomatic = new net.obteren.document.BoolProperty(false);
			hyphenateConsecutiveLines = new net.obteren.document.IntProperty(0);
			hyphenateNoCaps = new net.obteren.document.BoolProperty(false);
			hyphenateZone = new net.obteren.document.IntProperty(0);
			widowsOn = false;
			formshade = false;
			// breakWrappedTables is the only boolean flag here that starts true.
			breakWrappedTables = true;
			// Both default property sets are built with this header as their parent, which lets
			// them reach the header's fonts and styles.
			charProps = new net.obteren.document.element.ElementChar(this);
			paraProps = new net.obteren.document.element.ElementParaProps(this);
			background = null;
			// Unlike the other BoolProperty fields, displayBackground is built with the
			// no-argument constructor rather than an explicit false.
			displayBackground = new net.obteren.document.BoolProperty();
			someRtlContent = false;
			listIndexMap = new java.util.HashMap();
			listMap = new java.util.HashMap();
			namedListMap = new java.util.HashMap();
			fontList = new java.util.ArrayList();
			embedFonts = new java.util.HashMap();
			// addImportFont hands out numbers from nextFontNum, and headerComplete raises it to
			// the font count after adding the fallback fonts, so numbering starts at 1 unless a
			// caller or the fallback step raises it.
			nextFontNum = 1;
			styleMap = new java.util.HashMap();
			// A TreeMap keeps style numbers sorted, which lets addImportStyle take lastKey() as
			// the highest number in use.
			styleIndexMap = new java.util.TreeMap();
			colorTable = new java.util.ArrayList();
			pictCache = new java.util.ArrayList();
			externalLinks = new java.util.ArrayList();
			embedCache = new java.util.ArrayList();
			// A theme exists from the start because setTemplateFormat passes the format straight
			// on to it; assign can later set it to null when the source has no theme.
			theme = new net.obteren.document.Theme();
			presentation = null;
			section = new net.obteren.document.element.ElementSection(this);
			// The first section starts with page break value 0.
			section.setPageBreak(0);
			allStructures = new net.obteren.document.ListWrapper();
			workbook = new net.obteren.document.element.excel.ElementWorkbook();
			globalFootnotes = new net.obteren.document.element.word.FootnoteProperty();
			// The metadata strings start empty rather than null, so getters return a string on a
			// fresh header.
			this.title = this.description = this.author = this.keywords = this.subject = "";
			masterTemplate = new net.obteren.document.StringProperty();
			documentProtection = new net.obteren.document.StringProperty();
			macros = new java.util.ArrayList();
			blindCopy = new java.util.ArrayList();
			shapeTypes = new java.util.HashMap();
			// The footnote body is created with this header as its owner; assign either duplicates
			// the source's footnotes into a new body or creates an empty one like this.
			footnotes = new net.obteren.document.ListBody(this);
			zLevelCache = new java.util.ArrayList();
		}

		public virtual net.obteren.document.element.ElementChar getCharProps()
		{
			return charProps;
		}

		[LineNumberTable(2588)]
		public virtual global::net.obteren.document.DocHeader.PictData getPicture(int ind)
		{
			return (global::net.obteren.document.DocHeader.PictData)pictCache.get(ind);
		}

		// True for any of the six format codes tested by isDocxTemplate, isPowerPointTemplate and
		// isExcelTemplate; the html code 3 and the default 0 give false.
		[LineNumberTable(735)]
		public virtual bool isOpenXmlTemplate()
		{
			return ((!isDocxTemplate() && !isPowerPointTemplate() && !isExcelTemplate()) ? 0 : 1) != 0;
		}

		// Codes 8 and 12, which getTemplateFormatString names "docx" and "docm".
		public virtual bool isDocxTemplate()
		{
			return ((templateFormat != 8 && templateFormat != 12) ? 0 : 1) != 0;
		}

		// Codes 10 and 13, which getTemplateFormatString names "pptx" and "pptm".
		public virtual bool isPowerPointTemplate()
		{
			return ((templateFormat != 10 && templateFormat != 13) ? 0 : 1) != 0;
		}

		// Codes 9 and 11, which getTemplateFormatString names "xlsx" and "xlsm".
		public virtual bool isExcelTemplate()
		{
			return ((templateFormat != 9 && templateFormat != 11) ? 0 : 1) != 0;
		}

		// Maps the template format code to a file extension string: 3 html, 8 docx, 9 xlsx, 10
		// pptx, 11 xlsm, 12 docm, 13 pptm. Any other code, including the default 0, calls
		// TRAP.trap and returns "?".
		[LineNumberTable(new byte[] { 162, 51, 159, 28, 134, 134, 134, 134, 134, 134, 166, 101 })]
		public virtual string getTemplateFormatString()
		{
			switch (templateFormat)
			{
				case 12:
				{
					return "docm";
				}

				case 8:
				{
					return "docx";
				}

				case 3:
				{
					return "html";
				}

				case 13:
				{
					return "pptm";
				}

				case 10:
				{
					return "pptx";
				}

				case 11:
				{
					return "xlsm";
				}

				case 9:
				{
					return "xlsx";
				}

				default:
				{
					global::net.obteren.env.TRAP.trap();
					return "?";
				}
			}
		}

		public virtual bool isProcessedTags()
		{
			return processedTags;
		}

		public virtual int getTemplateFormat()
		{
			return templateFormat;
		}

		// Performs the same test as isDocxTemplate, codes 8 and 12.
		public virtual bool isWordTemplate()
		{
			return ((templateFormat != 8 && templateFormat != 12) ? 0 : 1) != 0;
		}

		// Makes a header that keeps the settings but none of the content tables. The private
		// constructor copies everything through assign with doHdrs false, so no footnotes come
		// across, and close then empties the list, font, style, picture, embed, macro and
		// shape-type tables. Because assign built new containers for all of these, clearing them
		// leaves the source header untouched; the color table, named lists, blind copies and the
		// shared zLevelCache survive.
		[LineNumberTable(new byte[] { 161, 216, 168, 134 })]
		public virtual global::net.obteren.document.DocHeader dupMinimal()
		{
			global::net.obteren.document.DocHeader docHeader = new global::net.obteren.document.DocHeader(this, false);
			docHeader.close();
			return docHeader;
		}

		// Copies every setting and table of src into this header. doHdrs is passed to the section
		// copy and also decides whether footnotes are duplicated. Most collections are new
		// containers holding the same element objects as the source, so adding or removing entries
		// on either side stays separate, while changes made inside a shared element show on both.
		[LineNumberTable(new byte[] { 159, 55, 162, 108, 118, 108, 119, 108, 113, 140, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 108, 113, 113, 113, 113, 113, 113, 113, 113, 108, 108, 108, 108, 108, 108, 113, 177, 107, 113, 107, 113, 119, 107, 113, 119, 107, 114, 107, 113, 108, 107, 107, 121, 114, 115, 120, 98, 104, 145, 107, 114, 107, 114, 107, 114, 107, 114, 108, 108, 140, 108, 146, 104, 150, 104, 169, 104, 107, 177, 108, 140, 140, 118, 107, 146, 107, 146, 145, 113, 148, 108 })]
		public virtual void assign(global::net.obteren.document.DocHeader src, bool doHdrs)
		{
			now = src.now;
			// The copied run properties are re-parented so that they refer to this header rather
			// than to src.
			charProps = new net.obteren.document.element.ElementChar(src.charProps);
			charProps.setParentDocHeader(this);
			paraProps = new net.obteren.document.element.ElementParaProps(this, src.paraProps);
			// background is shared by reference rather than copied.
			background = src.background;
			displayBackground = new net.obteren.document.BoolProperty(src.displayBackground);
			someRtlContent = src.someRtlContent;
			templateFormat = src.templateFormat;
			templateOfficeVersion = src.templateOfficeVersion;
			charset = src.charset;
			codepage = src.codepage;
			bordersDoNotSurroundFooter = src.bordersDoNotSurroundFooter;
			bordersDoNotSurroundHeader = src.bordersDoNotSurroundHeader;
			defaultTab = src.defaultTab;
			numPages = src.numPages;
			processedTags = src.processedTags;
			facingPages = src.facingPages;
			mirrorMargins = src.mirrorMargins;
			widowsOn = src.widowsOn;
			formshade = src.formshade;
			breakWrappedTables = src.breakWrappedTables;
			trackRevisions = src.trackRevisions;
			useIndentAsNumberingTabStop = new net.obteren.document.BoolProperty(src.useIndentAsNumberingTabStop);
			doNotUseHTMLParagraphAutoSpacing = new net.obteren.document.BoolProperty(src.doNotUseHTMLParagraphAutoSpacing);
			noColumnBalance = new net.obteren.document.BoolProperty(src.noColumnBalance);
			compatibilityMode = new net.obteren.document.IntProperty(src.compatibilityMode);
			hyphenateAutomatic = new net.obteren.document.BoolProperty(src.hyphenateAutomatic);
			hyphenateConsecutiveLines = new net.obteren.document.IntProperty(src.hyphenateConsecutiveLines);
			hyphenateNoCaps = new net.obteren.document.BoolProperty(src.hyphenateNoCaps);
			hyphenateZone = new net.obteren.document.IntProperty(src.hyphenateZone);
			picNum = src.picNum;
			title = src.title;
			subject = src.subject;
			keywords = src.keywords;
			author = src.author;
			description = src.description;
			masterTemplate = new net.obteren.document.StringProperty(src.masterTemplate);
			documentProtection = new net.obteren.document.StringProperty(src.documentProtection);
			// The list maps are new, but the ParaListIndex and ParaList entries in them are the
			// source's own objects.
			listIndexMap = new java.util.HashMap();
			listIndexMap.putAll(src.listIndexMap);
			namedListMap = new java.util.HashMap();
			namedListMap.putAll(src.namedListMap);
			// Taking the maximum with this header's current counter means assign never lowers it:
			// if this header has used index 7 and src only 4, the counter stays at 7 and the next
			// new index is 8.
			maxListIndexInUse = global::java.lang.Math.max(maxListIndexInUse, src.maxListIndexInUse);
			listMap = new java.util.HashMap();
			listMap.putAll(src.listMap);
			maxListIdInUse = global::java.lang.Math.max(maxListIdInUse, src.maxListIdInUse);
			fontList = new java.util.ArrayList();
			fontList.addAll(src.fontList);
			embedFonts = new java.util.HashMap();
			embedFonts.putAll(src.embedFonts);
			nextFontNum = src.nextFontNum;
			styleMap = new java.util.HashMap();
			styleIndexMap = new java.util.TreeMap();
			// Each style is rebuilt by ParaStyle.createStyle against this header, and both maps
			// are refilled from the copies; a style whose number repeats another's replaces it in
			// styleIndexMap.
			global::java.util.Iterator iterator = src.styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle paraStyle = global::net.obteren.document.ParaStyle.createStyle(this, (global::net.obteren.document.ParaStyle)iterator.next());
				styleMap.put(paraStyle.getId(), paraStyle);
				styleIndexMap.put(java.lang.Integer.valueOf(paraStyle.getNum()), paraStyle);
				continue;
			}
			// When src has no latent styles, this header keeps whatever it had, which is null for
			// a header made by a copy constructor.
			if (src.latentStyles != null)
			{
				latentStyles = new global::net.obteren.document.LatentStyles(src.latentStyles);
			}
			colorTable = new java.util.ArrayList();
			colorTable.addAll(src.colorTable);
			pictCache = new java.util.ArrayList();
			// Picture, link and embed lists are new lists over the same PictData,
			// ExcelExternalLink and EmbedData objects as the source.
			pictCache.addAll(src.pictCache);
			externalLinks = new java.util.ArrayList();
			externalLinks.addAll(src.externalLinks);
			embedCache = new java.util.ArrayList();
			embedCache.addAll(src.embedCache);
			autoTagData = src.autoTagData;
			tagProcessorVersion = src.tagProcessorVersion;
			// zLevelCache is the same list object as the source's; setzLevelCache replaces the
			// reference instead of changing the list, so it does not affect the other header.
			zLevelCache = src.zLevelCache;
			// A fresh section owned by this header receives the source section's content, with
			// doHdrs passed through.
			section = new net.obteren.document.element.ElementSection(this);
			section.assign(src.section, doHdrs);
			// A source without a workbook leaves this header's workbook as it was, which is null
			// for a header made by a copy constructor.
			if (src.workbook != null)
			{
				workbook = new net.obteren.document.element.excel.ElementWorkbook(src.workbook);
			}
			// A source theme is copied into a theme object owned by this header rather than
			// shared; a missing source theme clears this one.
			if (src.theme == null)
			{
				theme = null;
			}
			else
			{
				if (theme == null)
				{
					theme = new net.obteren.document.Theme();
				}
				theme.assign(src.theme);
			}
			// allStructures and presentation are shared with the source, not copied.
			allStructures = src.allStructures;
			presentation = src.presentation;
			numLevels = src.numLevels;
			globalFootnotes = new net.obteren.document.element.word.FootnoteProperty(src.globalFootnotes);
			macros = new java.util.ArrayList();
			macros.addAll(src.macros);
			blindCopy = new java.util.ArrayList();
			blindCopy.addAll(src.blindCopy);
			// The shape-type map is a shallow copy: new map, same values.
			shapeTypes = new java.util.HashMap(src.shapeTypes);
			// Footnotes are duplicated into this header only when doHdrs is set and the source has
			// any; otherwise the header gets an empty footnote body.
			if (doHdrs && src.footnotes.size() > 0)
			{
				footnotes = src.footnotes.duplicate(this);
			}
			else
			{
				footnotes = new net.obteren.document.ListBody(this);
			}
		}

		// Empties only the picture, external link and embed lists; any index returned earlier by
		// addPicture or addEmbed no longer points at that item afterwards.
		[LineNumberTable(new byte[] { 169, 224, 107, 107, 109 })]
		public virtual void clearCaches()
		{
			pictCache.clear();
			externalLinks.clear();
			embedCache.clear();
		}

		// Besides storing the code, passes it on to the theme, so this needs a non-null theme.
		[LineNumberTable(new byte[] { 162, 118, 103, 110 })]
		public virtual void setTemplateFormat(int templateFormat)
		{
			this.templateFormat = templateFormat;
			theme.setTemplateType(this.templateFormat);
		}

		// Same as the three-argument form with isChildDoc false.
		[LineNumberTable(new byte[] { 159, 25, 162, 107 })]
		public virtual void headerComplete(bool knowIsComplete, int defFontSize)
		{
			this.headerComplete(knowIsComplete, defFontSize, false);
		}

		public virtual void setTitle(string title)
		{
			this.title = title;
		}

		public virtual void setSubject(string subject)
		{
			this.subject = subject;
		}

		public virtual void setKeywords(string keywords)
		{
			this.keywords = keywords;
		}

		public virtual int getNumPages()
		{
			return numPages;
		}

		public virtual global::java.util.Date getNow()
		{
			return now;
		}

		public virtual global::net.obteren.document.DocHeader getDocHeader()
		{
			return this;
		}

		public virtual global::net.obteren.document.element.ElementSection getSection()
		{
			return section;
		}

		// Looks a font up by name, ignoring case, or returns null for a null or empty name. The
		// first pass compares main names over the whole list and only then does a second pass
		// compare alternate names, so a main-name match anywhere wins over an earlier
		// alternate-name match.
		[LineNumberTable(new byte[] { 166, 43, 112, 162, 127, 1, 110, 34, 194, 127, 1, 110, 34, 162 })]
		public virtual global::net.obteren.document.FontAttributes getFont(string name)
		{
			if (name == null || global::java.lang.String.instancehelper_equals(name, ""))
			{
				return null;
			}
			global::java.util.Iterator iterator = fontList.iterator();
			global::net.obteren.document.FontAttributes fontAttributes;
			while (iterator.hasNext())
			{
				fontAttributes = (global::net.obteren.document.FontAttributes)iterator.next();
				if (global::java.lang.String.instancehelper_compareToIgnoreCase(name, fontAttributes.getName()) == 0)
				{
					return fontAttributes;
				}
				continue;
			}
			iterator = fontList.iterator();
			while (iterator.hasNext())
			{
				fontAttributes = (global::net.obteren.document.FontAttributes)iterator.next();
				if (global::java.lang.String.instancehelper_compareToIgnoreCase(name, fontAttributes.getAltName()) == 0)
				{
					return fontAttributes;
				}
				continue;
			}
			return null;
		}

		public virtual global::net.obteren.document.element.excel.ElementWorkbook getWorkbook()
		{
			return workbook;
		}

		// Finds a picture by name with an exact, case-sensitive comparison: first against
		// targetName, the path as given when the picture was added, and then against filename, its
		// last path segment. A miss calls TRAP.trap and returns null.
		[LineNumberTable(new byte[] { 169, 182, 116, 108, 110, 98, 98, 116, 108, 110, 98, 98, 101 })]
		public virtual global::net.obteren.document.DocHeader.PictData getPicture(string filename)
		{
			global::java.util.Iterator iterator = pictCache.iterator();
			global::net.obteren.document.DocHeader.PictData pictData;
			while (iterator.hasNext())
			{
				pictData = (global::net.obteren.document.DocHeader.PictData)iterator.next();
				if (global::java.lang.String.instancehelper_equals(filename, global::net.obteren.document.DocHeader.PictData.accessTargetName(pictData)))
				{
					return pictData;
				}
				continue;
			}
			iterator = pictCache.iterator();
			while (iterator.hasNext())
			{
				pictData = (global::net.obteren.document.DocHeader.PictData)iterator.next();
				if (global::java.lang.String.instancehelper_equals(filename, pictData.getFilename()))
				{
					return pictData;
				}
				continue;
			}
			global::net.obteren.env.TRAP.trap();
			return null;
		}

		public virtual global::net.obteren.document.element.ElementParaProps getParaProps()
		{
			return paraProps;
		}

		// Returns a new sorted list of the styles, in ParaStyle's natural order, so changing it
		// does not change styleMap.
		[LineNumberTable(new byte[] { 167, 160, 118, 102 })]
		[Signature("()Ljava/util/Collection<Lnet/windward/document/ParaStyle;>;")]
		public virtual global::java.util.Collection styleValues()
		{
			global::java.util.ArrayList arrayList = new java.util.ArrayList(styleMap.values());
			global::java.util.Collections.sort(arrayList);
			return arrayList;
		}

		public virtual global::net.obteren.document.ListBody getFootnoteList()
		{
			return footnotes;
		}

		// Finishes the header once its tables are read. Fallback fonts and the default style are
		// added only when knowIsComplete is set; the child-document theme fonts, the
		// duplicate-font merge and the check of charProps' font regions happen on every call.
		[LineNumberTable(new byte[] { 159, 21, 68, 134, 112, 102, 107, 103, 103, 103, 141, 107, 102, 107, 103, 103, 103, 141, 102, 107, 103, 103, 103, 237, 69, 109, 102, 107, 103, 107, 136, 109, 102, 107, 103, 107, 136, 109, 102, 107, 103, 107, 136, 109, 102, 107, 103, 107, 168, 112, 104, 107, 103, 103, 113, 99, 114, 114, 231, 69, 127, 3, 117, 103, 117, 104, 238, 60, 232, 74, 118, 110, 170, 100, 112, 110, 135, 226, 69, 111 })]
		public virtual void headerComplete(bool knowIsComplete, int defFontSize, bool isChildDoc)
		{
			if (knowIsComplete)
			{
				// With no fonts at all, a first font numbered 0 is added, and for a docx template
				// two more numbered 1 and 2. nextFontNum is then raised to the list size: 3 for
				// docx, while 1 stays 1 otherwise, so the next imported font gets 3 or 1.
				if (fontList.size() == 0)
				{
					global::net.obteren.document.FontAttributes fontAttributes = new net.obteren.document.FontAttributes();
					fontAttributes.setName("Times New Roman");
					fontAttributes.setNum(0);
					fontAttributes.setFamily(6);
					fontAttributes.setCharset(0);
					fontList.add(fontAttributes);
					if (isDocxTemplate())
					{
						fontAttributes = new net.obteren.document.FontAttributes();
						fontAttributes.setName("Calibri");
						fontAttributes.setNum(1);
						fontAttributes.setFamily(4);
						fontAttributes.setCharset(0);
						fontList.add(fontAttributes);
						fontAttributes = new net.obteren.document.FontAttributes();
						fontAttributes.setName("Arial");
						fontAttributes.setNum(2);
						fontAttributes.setFamily(4);
						fontAttributes.setCharset(0);
						fontList.add(fontAttributes);
					}
					nextFontNum = global::java.lang.Math.max(nextFontNum, fontList.size());
				}
				// Each of these four fonts is added only when neither a main nor an alternate name
				// matches. addImportFont numbers them from nextFontNum, so in a docx template that
				// started empty they get 3, 4, 5 and 6.
				if (this.getFont("MS Mincho") == null)
				{
					global::net.obteren.document.FontAttributes fontAttributes = new net.obteren.document.FontAttributes();
					fontAttributes.setName("MS Mincho");
					fontAttributes.setFamily(6);
					fontAttributes.setCharset(128);
					this.addImportFont(fontAttributes);
				}
				if (this.getFont("SimSun") == null)
				{
					global::net.obteren.document.FontAttributes fontAttributes = new net.obteren.document.FontAttributes();
					fontAttributes.setName("SimSun");
					fontAttributes.setFamily(6);
					fontAttributes.setCharset(134);
					this.addImportFont(fontAttributes);
				}
				if (this.getFont("PMingLiU") == null)
				{
					global::net.obteren.document.FontAttributes fontAttributes = new net.obteren.document.FontAttributes();
					fontAttributes.setName("PMingLiU");
					fontAttributes.setFamily(6);
					fontAttributes.setCharset(136);
					this.addImportFont(fontAttributes);
				}
				if (this.getFont("Malgun Gothic") == null)
				{
					global::net.obteren.document.FontAttributes fontAttributes = new net.obteren.document.FontAttributes();
					fontAttributes.setName("Malgun Gothic");
					fontAttributes.setFamily(6);
					fontAttributes.setCharset(129);
					addImportFont(fontAttributes);
				}
				// A header with no styles gets one default style numbered 0 and named "Normal",
				// whose paragraph properties point back at its own id and whose two font sizes are
				// both defFontSize.
				if (this.styleMap.size() == 0)
				{
					global::net.obteren.document.ParaStyle paraStyle = global::net.obteren.document.ParaStyle.createStyle(this, 1);
					paraStyle.setName("Normal");
					paraStyle.setNum(0);
					paraStyle.setDefaultStyle(true);
					paraStyle.getParaProps().setStyle(paraStyle.getId());
					paraStyle.getRunProps().setFontSize(global::java.lang.Integer.valueOf(defFontSize));
					paraStyle.getRunProps().setFontSizeCs(global::java.lang.Integer.valueOf(defFontSize));
					addStyle(paraStyle);
				}
			}
			// For a child document the theme's major font names are put at the front of the list.
			// The loop runs backwards and inserts each at position 0, so the original order is
			// kept: names [A, B] become A, B, then the older fonts. These entries get a name and
			// family only.
			if (isChildDoc && this.theme.getFontMajor() != null && this.theme.getFontMajor().Length > 0)
			{
				for (int i = this.theme.getFontMajor().Length - 1; i >= 0; i += -1)
				{
					global::net.obteren.document.FontAttributes fontAttributes = new net.obteren.document.FontAttributes();
					fontAttributes.setName(this.theme.getFontMajor()[i]);
					fontAttributes.setFamily(6);
					this.fontList.add(0, fontAttributes);
				}
			}
			// Merges duplicates: findMatchingFont finds another entry with a different number but
			// the same trimmed, lowercased name and the same charset. The survivor takes the lower
			// of the two numbers and the current entry is removed through the iterator. For
			// example, (0, "Arial") and (2, " arial ") with equal charsets leave one entry, the
			// second, now numbered 0.
			global::java.util.Iterator iterator = this.fontList.iterator();
			global::net.obteren.document.FontAttributes value;
			while (iterator.hasNext())
			{
				value = (global::net.obteren.document.FontAttributes)iterator.next();
				global::net.obteren.document.FontAttributes matchingFont = this.findMatchingFont(value);
				if (matchingFont != null)
				{
					if (value.getNum() < matchingFont.getNum())
					{
						matchingFont.setNum(value.getNum());
					}
					iterator.remove();
				}
			}
			// Runs last so that the region checks see the merged list.
			this.checkFont(charProps, isChildDoc);
		}

		// Stores a copy of the font, leaving the caller's object unchanged, and returns that copy.
		// A non-zero incoming number is kept only when it is at least nextFontNum: with
		// nextFontNum 3, a font numbered 5 keeps 5 and moves the counter to 6, while a font
		// numbered 2 is renumbered 3.
		[LineNumberTable(new byte[] { 165, 247, 168, 104, 119, 153, 109 })]
		public virtual global::net.obteren.document.FontAttributes addImportFont(global::net.obteren.document.FontAttributes font)
		{
			font = new net.obteren.document.FontAttributes(font);
			if (font.getNum() != 0)
			{
				nextFontNum = global::java.lang.Math.max(nextFontNum, font.getNum());
			}
			font.setNum(nextFontNum++);
			fontList.add(font);
			return font;
		}

		// Registers the style under its id and its number and points it at this header; an
		// existing entry with the same id, or with the same number, is replaced in that map only.
		[LineNumberTable(new byte[] { 166, 164, 103, 115, 120 })]
		public virtual void addStyle(global::net.obteren.document.ParaStyle style)
		{
			style.setHdr(this);
			styleMap.put(style.getId(), style);
			styleIndexMap.put(java.lang.Integer.valueOf(style.getNum()), style);
		}

		// Finds another font that is the same face: the number must differ, which stops an entry
		// from matching itself, the names must match after trimming and lowercasing, and the
		// charsets must be equal. Returns the first such entry in list order, or null.
		[LineNumberTable(new byte[] { 165, 211, 113, 116, 108, 127, 21, 98, 130 })]
		private global::net.obteren.document.FontAttributes findMatchingFont(global::net.obteren.document.FontAttributes font)
		{
			string b = global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_trim(font.getName()));
			global::java.util.Iterator iterator = fontList.iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.FontAttributes fontAttributes = (global::net.obteren.document.FontAttributes)iterator.next();
				if (fontAttributes.getNum() != font.getNum() && global::java.lang.String.instancehelper_equals(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_trim(fontAttributes.getName())), b) && fontAttributes.getCharset() == font.getCharset())
				{
					return fontAttributes;
				}
				continue;
			}
			return null;
		}

		// Checks the four font regions of element, 0 to 3, each with its own fallback name. docx
		// templates and child documents use one set of fallback names and other documents another;
		// region 3 has the same fallback in both.
		[LineNumberTable(new byte[] { 158, 249, 98, 107, 109, 109, 109, 175, 109, 109, 109, 143 })]
		private void checkFont(global::net.obteren.document.element.ElementChar element, bool isChildDoc)
		{
			if (isDocxTemplate() || isChildDoc)
			{
				checkFont(element, 0, "Calibri");
				checkFont(element, 3, "MS Mincho");
				checkFont(element, 2, "Arial");
				checkFont(element, 1, "Calibri");
			}
			else
			{
				checkFont(element, 0, "Times New Roman");
				checkFont(element, 3, "MS Mincho");
				checkFont(element, 2, "Times New Roman");
				checkFont(element, 1, "Times New Roman");
			}
		}

		// Copy constructor behind dupMinimal. Only picNum and the default-style cache are set
		// before assign, so every other field starts at its language default; that is why theme,
		// workbook and latentStyles end up null when the source lacks them.
		[LineNumberTable(new byte[] { 159, 63, 130, 232, 159, 99, 231, 83, 235, 160, 140, 106 })]
		private DocHeader(global::net.obteren.document.DocHeader s, bool doHdrs)
			: base()
		{
			picNum = 0;
			this.cacheDefaultStyle = new global::java.util.HashMap();
			this.assign(s, doHdrs);
		}

		// Empties the content tables in place. The color table, named lists, blind copies,
		// zLevelCache, the default-style cache and the counters for lists, fonts and pictures are
		// left as they are.
		[LineNumberTable(new byte[] { 160, 211, 107, 107, 107, 107, 107, 107, 107, 107, 107, 107, 107, 109 })]
		public virtual void close()
		{
			listIndexMap.clear();
			listMap.clear();
			fontList.clear();
			embedFonts.clear();
			styleMap.clear();
			styleIndexMap.clear();
			pictCache.clear();
			externalLinks.clear();
			macros.clear();
			embedCache.clear();
			shapeTypes.clear();
			footnotes.clear();
		}

		// Makes sure the font named for one region is in the font list. If it already resolves,
		// nothing changes. Otherwise defaultName is used when that font is in the list. Failing
		// that, a non-empty list supplies getDefaultFont's name. With an empty list the region
		// keeps its own name, or gets defaultName when it had none. In each changing case a
		// FontProperty is created first if the element has none, and the updated result replaces
		// the element's font.
		[LineNumberTable(new byte[] { 161, 243, 104, 105, 129, 105, 104, 107, 117, 161, 105, 103, 99, 137, 133, 104, 107, 123 })]
		private void checkFont(global::net.obteren.document.element.ElementChar element, int region, string defaultName)
		{
			string fontNameByRegion = element.getFontNameByRegion(region);
			if (this.getFont(fontNameByRegion) != null)
			{
				return;
			}
			if (this.getFont(defaultName) != null)
			{
				if (element.getFont() == null)
				{
					element.setFont(new net.obteren.document.FontProperty());
				}
				element.setFont(element.getFont().dupUpdateFontByRegion(region, defaultName));
				return;
			}
			if (this.getNumFonts() > 0)
			{
				global::net.obteren.document.FontAttributes defaultFont = this.getDefaultFont();
				if (defaultFont != null)
				{
					fontNameByRegion = defaultFont.getName();
				}
				else
				{
					global::net.obteren.env.TRAP.trap();
				}
			}
			if (element.getFont() == null)
			{
				element.setFont(new net.obteren.document.FontProperty());
			}
			element.setFont(element.getFont().dupUpdateFontByRegion(region, (fontNameByRegion == null) ? defaultName : fontNameByRegion));
		}

		// Counts the entries in the font list, including any the merge in headerComplete has not
		// yet removed.
		[LineNumberTable(1756)]
		public virtual int getNumFonts()
		{
			return fontList.size();
		}

		// Picks the document's default font in this order: the list entry named by charProps'
		// ascii font, the first entry numbered 0, then three named fallbacks in turn, and finally
		// the lowest-numbered entry. Returns null only for an empty list. For example, fonts
		// numbered 3 and 1 with none of the fallback names give the one numbered 1.
		[LineNumberTable(new byte[] { 166, 68, 109, 119, 99, 194, 98, 116, 108, 104, 98, 113, 98, 162, 108, 99, 98, 108, 99, 98, 108, 99, 98 })]
		public virtual global::net.obteren.document.FontAttributes getDefaultFont()
		{
			if (charProps.getFont() != null)
			{
				global::net.obteren.document.FontAttributes charFont = getFont(charProps.getFont().getAscii());
				if (charFont != null)
				{
					return charFont;
				}
			}
			global::net.obteren.document.FontAttributes lowestFont = null;
			global::java.util.Iterator iterator = fontList.iterator();
			global::net.obteren.document.FontAttributes fontAttributes;
			while (iterator.hasNext())
			{
				fontAttributes = (global::net.obteren.document.FontAttributes)iterator.next();
				if (fontAttributes.getNum() == 0)
				{
					return fontAttributes;
				}
				if (lowestFont == null || fontAttributes.getNum() < lowestFont.getNum())
				{
					lowestFont = fontAttributes;
				}
				continue;
			}
			fontAttributes = getFont("Calibri");
			if (fontAttributes != null)
			{
				return fontAttributes;
			}
			fontAttributes = getFont("Arial");
			if (fontAttributes != null)
			{
				return fontAttributes;
			}
			fontAttributes = getFont("Times New Roman");
			if (fontAttributes != null)
			{
				return fontAttributes;
			}
			return lowestFont;
		}

		// Looks up the list index entry by its index number; null when there is none.
		[LineNumberTable(1268)]
		public virtual global::net.obteren.document.ParaListIndex getListIndex(int index)
		{
			return (global::net.obteren.document.ParaListIndex)listIndexMap.get(java.lang.Integer.valueOf(index));
		}

		// An index of 0 or below is replaced by one past the highest in use, so with
		// maxListIndexInUse 4 the entry becomes 5. An explicit index replaces any entry already
		// stored under it, and the counter follows the highest index seen.
		[LineNumberTable(new byte[] { 164, 45, 105, 110, 120, 119 })]
		public virtual void addListIndex(global::net.obteren.document.ParaListIndex listIndex)
		{
			if (listIndex.getIndex() <= 0)
			{
				listIndex.setIndex(maxListIndexInUse + 1);
			}
			listIndexMap.put(java.lang.Integer.valueOf(listIndex.getIndex()), listIndex);
			maxListIndexInUse = global::java.lang.Math.max(maxListIndexInUse, listIndex.getIndex());
		}

		// Resolves in two steps, from index to the entry's list id and from that id to the list;
		// null when the index is unknown.
		[LineNumberTable(new byte[] { 165, 65, 104, 99, 98 })]
		public virtual global::net.obteren.document.ParaList getListByIndex(int index)
		{
			global::net.obteren.document.ParaListIndex listIndex = this.getListIndex(index);
			if (listIndex == null)
			{
				return null;
			}
			return this.getList(listIndex.getId());
		}

		// Returns the first list whose style link equals styleLink. listMap is a HashMap, so when
		// several lists share a link, which one is returned is not fixed; a null or empty link
		// gives null.
		[LineNumberTable(new byte[] { 165, 151, 107, 98, 121, 118, 110, 98, 98 })]
		private global::net.obteren.document.ParaList getListByStyleLink(string styleLink)
		{
			if (styleLink == null || global::java.lang.String.instancehelper_length(styleLink) == 0)
			{
				return null;
			}
			global::java.util.Iterator iterator = listMap.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaList paraList = (global::net.obteren.document.ParaList)((global::java.util.Map.Entry)iterator.next()).getValue();
				if (global::java.lang.String.instancehelper_equals(styleLink, paraList.getStyleLink()))
				{
					return paraList;
				}
				continue;
			}
			return null;
		}

		[LineNumberTable(1413)]
		public virtual global::net.obteren.document.ParaList getList(int id)
		{
			return (global::net.obteren.document.ParaList)listMap.get(java.lang.Integer.valueOf(id));
		}

		[LineNumberTable(1890)]
		public virtual global::net.obteren.document.ParaStyle getStyle(string name)
		{
			return (global::net.obteren.document.ParaStyle)styleMap.get(name);
		}

		// Finds the default style of a given type, which must lie between 1 and 4. Results of the
		// scan are cached per type only when a style flagged as default of that type is found; the
		// other outcomes are worked out again on each call, and clearCache empties the cache.
		[LineNumberTable(new byte[] { 167, 97, 145, 119, 99, 162, 118, 107, 162, 127, 9, 113, 115, 194, 108, 100, 125, 98, 165, 99, 100, 137, 104, 103, 171 })]
		public virtual global::net.obteren.document.ParaStyle getDefStyle(int type)
		{
			net.obteren.util.AssertException._assert(((1 > type || type > 4) ? 0 : 1) != 0);
			global::net.obteren.document.ParaStyle paraStyle = (global::net.obteren.document.ParaStyle)cacheDefaultStyle.get(java.lang.Integer.valueOf(type));
			if (paraStyle != null)
			{
				return paraStyle;
			}
			// A "Normal" style flagged as default is returned for every type, before the
			// type-specific scan, and is not cached.
			global::net.obteren.document.ParaStyle defStyle = (global::net.obteren.document.ParaStyle)styleMap.get("Normal");
			if (defStyle != null && defStyle.isDefaultStyle())
			{
				return defStyle;
			}
			// While scanning, a default style of the requested type wins at once. Otherwise a
			// candidate is kept: the first style of the requested type when there is none yet, or
			// any style numbered 0 unless the candidate is named "Normal". A non-default "Normal"
			// found above is therefore never replaced. For example, with a non-default "Normal"
			// and a style of the requested type numbered 5, "Normal" is returned.
			global::java.util.Iterator iterator = styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle style = (global::net.obteren.document.ParaStyle)iterator.next();
				if (style.isDefaultStyle() && style.getStyleType() == type)
				{
					cacheDefaultStyle.put(java.lang.Integer.valueOf(type), style);
					return style;
				}
				if (defStyle == null && style.getStyleType() == type)
				{
					defStyle = style;
				}
				else if (style.getNum() == 0)
				{
					if (defStyle == null || !global::java.lang.String.instancehelper_equals(defStyle.getName(), "Normal"))
					{
						defStyle = style;
					}
				}
				continue;
			}
			// With no candidate at all, a new style of the requested kind is built, flagged as
			// default and named "Normal". It is neither stored in styleMap nor cached, so each
			// such call builds another one.
			if (defStyle == null)
			{
				if (type == global::net.obteren.document.ParaStyle.TABLE)
				{
					defStyle = new net.obteren.document.TableStyle(this);
				}
				else
				{
					defStyle = new net.obteren.document.ParaStyle(this, type);
				}
				defStyle.setDefaultStyle(true);
				defStyle.setName("Normal");
			}
			return defStyle;
		}

		// Adds a picture, returning its zero-based position in pictCache, and reuses an existing
		// entry when the same content is already cached. Backslashes become slashes first, so
		// "img\\a.png" is compared as "img/a.png".
		[LineNumberTable(new byte[] { 157, 23, 99, 99, 140, 98, 119, 108, 99, 124, 130, 118, 99, 226, 69, 110, 162, 100, 133, 117 })]
		public virtual int addPicture(string filename, int bitmapType, byte[] data, bool isLink)
		{
			if (filename != null)
			{
				filename = global::java.lang.String.instancehelper_replace(filename, '\\', '/');
			}
			int pictIndex = 0;
			global::java.util.Iterator iterator = pictCache.iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.DocHeader.PictData pictData = (global::net.obteren.document.DocHeader.PictData)iterator.next();
				// With a name, an entry whose targetName matches and whose bytes are equal is
				// reused. An entry whose short filename equals the whole incoming name stops the
				// scan and the new picture is stored without a name, which normalizePictureCache
				// later fills in. For example, adding "a.png" with new bytes next to an existing
				// "a.png" appends an unnamed entry.
				if (filename != null)
				{
					if (global::java.lang.String.instancehelper_equals(filename, pictData.getTargetName()) && global::java.util.Arrays.equals(data, global::net.obteren.document.DocHeader.PictData.accessData(pictData)))
					{
						return pictIndex;
					}
					if (pictData.getFilename() != null && global::java.lang.String.instancehelper_equals(pictData.getFilename(), filename))
					{
						filename = null;
						break;
					}
				}
				else if (global::java.util.Arrays.equals(data, global::net.obteren.document.DocHeader.PictData.accessData(pictData)))
				{
					return pictIndex;
				}
				pictIndex++;
				continue;
			}
			// Nothing matched, or a name clash cleared the name, so the picture is appended and
			// its new position returned.
			pictCache.add(new global::net.obteren.document.DocHeader.PictData(filename, bitmapType, data, isLink));
			return pictCache.size() - 1;
		}

		// Always appends a new embed and returns its zero-based position; it never reuses an
		// entry. When an embed with the same filename exists, the new entry keeps only the
		// extension from the last '.', so "obj.bin" is stored as ".bin", or no name at all when
		// there is no dot. normalizeEmbedCache later turns ".bin" into a generated name with that
		// extension.
		[LineNumberTable(new byte[] { 170, 7, 102, 116, 108, 150, 105, 100, 139, 99, 130, 130, 116 })]
		public virtual int addEmbed(string filename, byte[] data, global::net.obteren.format.Relationship relationship)
		{
			if (filename != null)
			{
				global::java.util.Iterator iterator = embedCache.iterator();
				while (iterator.hasNext())
				{
					global::net.obteren.document.DocHeader.EmbedData embedData = (global::net.obteren.document.DocHeader.EmbedData)iterator.next();
					if (embedData.getFilename() != null && global::java.lang.String.instancehelper_equals(embedData.getFilename(), filename))
					{
						int dotIndex = global::java.lang.String.instancehelper_lastIndexOf(filename, 46);
						if (dotIndex != -1)
						{
							filename = global::java.lang.String.instancehelper_substring(filename, dotIndex);
							break;
						}
						filename = null;
						break;
					}
				}
			}
			embedCache.add(new global::net.obteren.document.DocHeader.EmbedData(filename, data, relationship));
			return embedCache.size() - 1;
		}

		// Returns the first embed whose filename equals the argument exactly, or null.
		[LineNumberTable(new byte[] { 170, 83, 112, 126, 18, 198 })]
		public virtual global::net.obteren.document.DocHeader.EmbedData getEmbed(string filename)
		{
			for (int i = 0; i < embedCache.size(); i++)
			{
				if (global::java.lang.String.instancehelper_equals(((global::net.obteren.document.DocHeader.EmbedData)embedCache.get(i)).getFilename(), filename))
				{
					return (global::net.obteren.document.DocHeader.EmbedData)embedCache.get(i);
				}
			}
			return null;
		}

		// Finds a footnote by id, never returning null: an unknown id throws
		// IllegalArgumentException.
		[LineNumberTable(new byte[] { 171, 69, 116, 108, 105, 98, 98 })]
		public virtual global::net.obteren.document.element.word.ElementFootnote getFootnote(int id)
		{
			global::java.util.Iterator iterator = footnotes.iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.element.word.ElementFootnote elementFootnote = (global::net.obteren.document.element.word.ElementFootnote)iterator.next();
				if (elementFootnote.getId() == id)
				{
					return elementFootnote;
				}
				continue;
			}
			string text = new java.lang.StringBuilder().append("No footnote with id=").append(id).toString();
			throw new global::java.lang.IllegalArgumentException(text);
		}

		// Gives the footnote an id one above the highest in use, or 1 when there are none, so ids
		// 2 and 5 lead to 6. The first footnote reference inside the footnote's body is given the
		// same id so the two stay linked, and the footnote is then appended.
		[LineNumberTable(new byte[] { 171, 35, 98, 116, 108, 111, 98, 167, 121, 104, 105, 109, 130, 130, 103 })]
		private int addFootnoteSetId(global::net.obteren.document.element.word.ElementFootnote footnote)
		{
			int nextId = 1;
			global::java.util.Iterator iterator = footnotes.iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.element.word.ElementFootnote elementFootnote = (global::net.obteren.document.element.word.ElementFootnote)iterator.next();
				nextId = global::java.lang.Math.max(nextId, elementFootnote.getId() + 1);
				continue;
			}
			footnote.setId(nextId);
			global::net.obteren.document.DocIterator docIterator = new global::net.obteren.document.DocIterator(footnote.getElementBody());
			while (docIterator.hasNext())
			{
				global::net.obteren.document.element.Element element = docIterator.next();
				if (element is global::net.obteren.document.element.word.ElementFootnoteRef)
				{
					((global::net.obteren.document.element.word.ElementFootnoteRef)element).setId(nextId);
					break;
				}
			}
			addFootnote(footnote);
			return nextId;
		}

		[LineNumberTable(new byte[] { 171, 60, 109 })]
		public virtual void addFootnote(global::net.obteren.document.element.word.ElementFootnote footnote)
		{
			footnotes.add(footnote);
		}

		// Returns the current picture number and then increments it, so a fresh header yields 0,
		// 1, 2 and so on.
		[LineNumberTable(190)]
		public virtual int nextPictNum()
		{
			int pictNum = this.picNum;
			this.picNum = pictNum + 1;
			return pictNum;
		}

		[LineNumberTable(new byte[] { 160, 90, 115 })]
		public virtual void addBlindCopyFile(string filename, byte[] data)
		{
			blindCopy.add(new global::net.obteren.document.DocHeader.BlindCopyFile(filename, data));
		}

		[Signature("()Ljava/util/List<Lnet/windward/document/DocHeader$BlindCopyFile;>;")]
		public virtual global::java.util.List getBlindCopyFiles()
		{
			return blindCopy;
		}

		// Full copy through assign with doHdrs true, so footnotes and section headers come across.
		[LineNumberTable(new byte[] { 160, 199, 232, 159, 104, 231, 83, 235, 160, 135, 106 })]
		public DocHeader(global::net.obteren.document.DocHeader src)
			: base()
		{
			picNum = 0;
			this.cacheDefaultStyle = new global::java.util.HashMap();
			this.assign(src, true);
		}

		// Adds copies of every style of source into this header, built with ParaStyle(this,
		// style), under the source's map key and the copy's number. Entries with the same key or
		// number are replaced; other existing styles stay.
		[LineNumberTable(new byte[] { 161, 93, 127, 6, 114, 115, 120, 98 })]
		public virtual void assignStyles(global::net.obteren.document.DocHeader source)
		{
			global::java.util.Iterator iterator = source.styleMap.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				global::net.obteren.document.ParaStyle paraStyle = new net.obteren.document.ParaStyle(this, (global::net.obteren.document.ParaStyle)entry.getValue());
				styleMap.put(entry.getKey(), paraStyle);
				styleIndexMap.put(java.lang.Integer.valueOf(paraStyle.getNum()), paraStyle);
				continue;
			}
		}

		// Replaces the theme reference; passing null leaves setTemplateFormat without a theme to
		// update.
		public virtual void setTheme(global::net.obteren.document.Theme setTheme)
		{
			theme = setTheme;
		}

		public virtual void setAllStructures(global::net.obteren.document.ListWrapper _allStructures)
		{
			allStructures = _allStructures;
		}

		public virtual void setPresentation(global::net.obteren.format.pptx.Presentation pres)
		{
			presentation = pres;
		}

		public virtual global::net.obteren.format.pptx.Presentation getPresentation()
		{
			return presentation;
		}

		public virtual int getTemplateOfficeVersion()
		{
			return templateOfficeVersion;
		}

		public virtual void setTemplateOfficeVersion(int templateOfficeVersion)
		{
			this.templateOfficeVersion = templateOfficeVersion;
		}

		public virtual void setCharset(int num)
		{
			charset = num;
		}

		public virtual int getCharset()
		{
			return charset;
		}

		public virtual void setCodepage(int num)
		{
			codepage = num;
		}

		public virtual int getCodepage()
		{
			return codepage;
		}

		public virtual global::net.obteren.document.Background getBackground()
		{
			return background;
		}

		public virtual global::net.obteren.document.BoolProperty getDisplayBackground()
		{
			return displayBackground;
		}

		public virtual bool isSomeRtlContent()
		{
			return someRtlContent;
		}

		public virtual void setSomeRtlContent(bool someRtlContent)
		{
			this.someRtlContent = someRtlContent;
		}

		// True when the paragraph properties report bidi or the codepage is 1255 or 1256; without
		// paragraph properties only the codepage counts.
		[LineNumberTable(new byte[] { 162, 237, 104, 127, 0 })]
		public virtual bool isBidi()
		{
			if (paraProps == null)
			{
				return ((codepage != 1255 && codepage != 1256) ? 0 : 1) != 0;
			}
			return ((!paraProps.getCalculatedBidi() && codepage != 1255 && codepage != 1256) ? 0 : 1) != 0;
		}

		public virtual void setDefTab(int twips)
		{
			defaultTab = twips;
		}

		public virtual int getDefTab()
		{
			return defaultTab;
		}

		public virtual void setNumPages(int num)
		{
			numPages = num;
		}

		public virtual void setProcessedTags(bool processedTags)
		{
			this.processedTags = processedTags;
		}

		public virtual void setFacingPages(bool facingOn)
		{
			facingPages = facingOn;
		}

		public virtual bool isFacingPages()
		{
			return facingPages;
		}

		public virtual void setMirrorMargins(bool mirror)
		{
			mirrorMargins = mirror;
		}

		public virtual bool isMirrorMargins()
		{
			return mirrorMargins;
		}

		public virtual void setWidows(bool widow)
		{
			widowsOn = widow;
		}

		public virtual bool getWidows()
		{
			return widowsOn;
		}

		public virtual bool isFormshade()
		{
			return formshade;
		}

		public virtual void setFormshade(bool formshade)
		{
			this.formshade = formshade;
		}

		public virtual bool isBreakWrappedTables()
		{
			return breakWrappedTables;
		}

		public virtual void setBreakWrappedTables(bool breakWrappedTables)
		{
			this.breakWrappedTables = breakWrappedTables;
		}

		public virtual bool isTrackRevisions()
		{
			return trackRevisions;
		}

		public virtual void setTrackRevisions(bool trackRevisions)
		{
			this.trackRevisions = trackRevisions;
		}

		public virtual global::net.obteren.document.BoolProperty getUseIndentAsNumberingTabStop()
		{
			return useIndentAsNumberingTabStop;
		}

		public virtual global::net.obteren.document.BoolProperty getNoColumnBalance()
		{
			return noColumnBalance;
		}

		public virtual global::net.obteren.document.IntProperty getCompatibilityMode()
		{
			return compatibilityMode;
		}

		public virtual global::net.obteren.document.BoolProperty getDoNotUseHTMLParagraphAutoSpacing()
		{
			return doNotUseHTMLParagraphAutoSpacing;
		}

		// Returns the raw value, which is null when the setting was never given.
		public virtual global::java.lang.Boolean isBordersDoNotSurroundFooter()
		{
			return bordersDoNotSurroundFooter;
		}

		// Treats an unset value as false, so callers get a plain flag.
		[LineNumberTable(1073)]
		public virtual bool isCalculatedBordersDoNotSurroundFooter()
		{
			return (bordersDoNotSurroundFooter != null) ? bordersDoNotSurroundFooter.booleanValue() : false;
		}

		public virtual void setBordersDoNotSurroundFooter(global::java.lang.Boolean bordersDoNotSurroundFooter)
		{
			this.bordersDoNotSurroundFooter = bordersDoNotSurroundFooter;
		}

		public virtual global::java.lang.Boolean isBordersDoNotSurroundHeader()
		{
			return bordersDoNotSurroundHeader;
		}

		// Treats an unset value as false, as the footer version does.
		[LineNumberTable(1095)]
		public virtual bool isCalculatedBordersDoNotSurroundHeader()
		{
			return (bordersDoNotSurroundHeader != null) ? bordersDoNotSurroundHeader.booleanValue() : false;
		}

		public virtual void setBordersDoNotSurroundHeader(global::java.lang.Boolean bordersDoNotSurroundHeader)
		{
			this.bordersDoNotSurroundHeader = bordersDoNotSurroundHeader;
		}

		public virtual global::net.obteren.document.BoolProperty getHyphenateAutomatic()
		{
			return hyphenateAutomatic;
		}

		public virtual global::net.obteren.document.BoolProperty getHyphenateNoCaps()
		{
			return hyphenateNoCaps;
		}

		public virtual global::net.obteren.document.IntProperty getHyphenateConsecutiveLines()
		{
			return hyphenateConsecutiveLines;
		}

		public virtual global::net.obteren.document.IntProperty getHyphenateZone()
		{
			return hyphenateZone;
		}

		public virtual global::net.obteren.document.element.word.FootnoteProperty getGlobalFootnotes()
		{
			return globalFootnotes;
		}

		// Looks the name up lowercased, matching how addNamedListIndex stores it, so "Bullets" and
		// "bullets" find the same index.
		[LineNumberTable(new byte[] { 164, 29, 119, 99, 98 })]
		public virtual global::net.obteren.document.ParaListIndex getNamedListIndex(string name)
		{
			global::java.lang.Integer integer = (global::java.lang.Integer)namedListMap.get(global::java.lang.String.instancehelper_toLowerCase(name));
			if (integer == null)
			{
				return null;
			}
			return this.getListIndex(integer.intValue());
		}

		// Registers the index first, so an entry with index 0 or below is numbered before the name
		// is recorded; a later name with the same lowercase form points the name at the newer
		// index.
		[LineNumberTable(new byte[] { 164, 57, 103, 125 })]
		public virtual void addNamedListIndex(string name, global::net.obteren.document.ParaListIndex listIndex)
		{
			addListIndex(listIndex);
			namedListMap.put(global::java.lang.String.instancehelper_toLowerCase(name), java.lang.Integer.valueOf(listIndex.getIndex()));
		}

		// Clones a list index together with the list it points at. The new id is one above the
		// highest id found among the index entries, and the new index one above the highest index,
		// both at least 1. For example, entries (index 1, id 1) and (index 2, id 3) give id 4 and
		// index 3. Returns the new index.
		[LineNumberTable(new byte[] { 164, 69, 168, 98, 98, 121, 109, 112, 112, 162, 104, 104, 104, 122, 184, 105, 106, 104, 122, 152 })]
		public virtual int dupListIndex(int index)
		{
			global::net.obteren.document.ParaListIndex listIndex = this.getListIndex(index);
			int newId = 1;
			int newIndex = 1;
			global::java.util.Iterator iterator = listIndexMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaListIndex paraListIndex = (global::net.obteren.document.ParaListIndex)iterator.next();
				newId = global::java.lang.Math.max(newId, paraListIndex.getId() + 1);
				newIndex = global::java.lang.Math.max(newIndex, paraListIndex.getIndex() + 1);
				continue;
			}
			global::net.obteren.document.ParaListIndex newListIndex = new net.obteren.document.ParaListIndex(listIndex);
			newListIndex.setId(newId);
			newListIndex.setIndex(newIndex);
			listIndexMap.put(java.lang.Integer.valueOf(newListIndex.getIndex()), newListIndex);
			maxListIndexInUse = global::java.lang.Math.max(maxListIndexInUse, newListIndex.getIndex());
			// The list is copied into this header and given the same new id, so the new index
			// entry points at the copy and not at the original list.
			global::net.obteren.document.ParaList listByIndex = this.getListByIndex(index);
			global::net.obteren.document.ParaList paraList = new net.obteren.document.ParaList(this, listByIndex);
			paraList.setId(newId);
			listMap.put(java.lang.Integer.valueOf(paraList.getId()), paraList);
			maxListIdInUse = global::java.lang.Math.max(maxListIdInUse, paraList.getId());
			return newIndex;
		}

		// Brings in an index entry from another document. With reuseDups, an existing entry with
		// the same id and index is reused and its index returned. Otherwise the caller's object
		// itself, not a copy, is renumbered to one past the highest index in use, so with 4 in use
		// it becomes 5, and stored.
		[LineNumberTable(new byte[] { 158, 87, 130, 99, 121, 118, 124, 105, 130, 110, 120, 119 })]
		public virtual int addImportListIndex(global::net.obteren.document.ParaListIndex list, bool reuseDups)
		{
			if (reuseDups)
			{
				global::java.util.Iterator iterator = listIndexMap.entrySet().iterator();
				while (iterator.hasNext())
				{
					global::net.obteren.document.ParaListIndex paraListIndex = (global::net.obteren.document.ParaListIndex)((global::java.util.Map.Entry)iterator.next()).getValue();
					if (paraListIndex.getId() == list.getId() && paraListIndex.getIndex() == list.getIndex())
					{
						return paraListIndex.getIndex();
					}
					continue;
				}
			}
			list.setIndex(maxListIndexInUse + 1);
			listIndexMap.put(java.lang.Integer.valueOf(list.getIndex()), list);
			maxListIndexInUse = global::java.lang.Math.max(maxListIndexInUse, list.getIndex());
			return list.getIndex();
		}

		// Returns a new sorted list, while listIndexCollection below returns the map's live
		// values.
		[LineNumberTable(new byte[] { 164, 142, 118, 102 })]
		[Signature("()Ljava/util/Collection<Lnet/windward/document/ParaListIndex;>;")]
		public virtual global::java.util.Collection listIndexValues()
		{
			global::java.util.ArrayList arrayList = new java.util.ArrayList(listIndexMap.values());
			global::java.util.Collections.sort(arrayList);
			return arrayList;
		}

		[LineNumberTable(1293)]
		[Signature("()Ljava/util/Collection<Lnet/windward/document/ParaListIndex;>;")]
		public virtual global::java.util.Collection listIndexCollection()
		{
			return listIndexMap.values();
		}

		// Renumbers list indexes using listMap, a map from old to new index that shadows the field
		// of the same name. Entries with a mapping move to the new key and the rest keep their
		// key. The ParaListIndex objects themselves keep their own index values.
		[LineNumberTable(new byte[] { 164, 164, 102, 127, 6, 146, 99, 115, 130, 110, 98, 135, 127, 10, 106, 98, 110, 98, 127, 3, 99, 124, 101 })]
		[Signature("(Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;)V")]
		public virtual void convertListIndex(global::java.util.Map listMap)
		{
			global::java.util.HashMap hashMap = new java.util.HashMap();
			global::java.util.Iterator iterator = listIndexMap.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				global::java.lang.Integer integer = (global::java.lang.Integer)listMap.get(entry.getKey());
				if (integer == null)
				{
					((global::java.util.Map)hashMap).put(entry.getKey(), entry.getValue());
				}
				else
				{
					((global::java.util.Map)hashMap).put(integer, entry.getValue());
				}
			}
			listIndexMap = hashMap;
			// List-type styles that point at a mapped index get a new list index property with the
			// new number, so styles and the rebuilt map agree.
			iterator = styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle paraStyle = (global::net.obteren.document.ParaStyle)iterator.next();
				if (paraStyle.getStyleType() != global::net.obteren.document.ParaStyle.LIST)
				{
					continue;
				}
				if (paraStyle.getParaProps().getCalculatedListIndex() == null)
				{
					continue;
				}
				global::java.lang.Integer newIndex = (global::java.lang.Integer)listMap.get(java.lang.Integer.valueOf(paraStyle.getParaProps().getCalculatedListIndex().getIndex()));
				if (newIndex != null)
				{
					paraStyle.getParaProps().setListIndex(new net.obteren.document.ListIndexProperty(newIndex.intValue()));
				}
			}
		}

		// Copies one list from the parent document into this header under the same index. The
		// index entry is copied, but the ParaList object is shared with the parent document and
		// stored under its own id. In debug mode the index must not be present here yet.
		[LineNumberTable(new byte[] { 164, 194, 103, 119, 183, 114, 115, 114, 120, 119 })]
		public virtual void copyParentList(global::net.obteren.document.Document srcDoc, global::java.lang.Integer index)
		{
			if (global::net.obteren.env.TRAP.isDebugMode())
			{
				net.obteren.util.AssertException._assert(((this.getListIndex(index.intValue()) != null) ? 0 : 1) != 0);
				net.obteren.util.AssertException._assert(((this.getListByIndex(index.intValue()) != null) ? 0 : 1) != 0);
			}
			global::net.obteren.document.ParaListIndex listIndex = srcDoc.getHeader().getListIndex(index.intValue());
			listIndexMap.put(index, new net.obteren.document.ParaListIndex(listIndex));
			global::net.obteren.document.ParaList listByIndex = srcDoc.getHeader().getListByIndex(index.intValue());
			listMap.put(java.lang.Integer.valueOf(listByIndex.getId()), listByIndex);
			maxListIdInUse = global::java.lang.Math.max(maxListIdInUse, listByIndex.getId());
		}

		// An id of 0 or below is replaced by one past the highest id in use; an explicit id
		// replaces any list already stored under it.
		[LineNumberTable(new byte[] { 164, 216, 105, 110, 120, 119 })]
		public virtual void addList(global::net.obteren.document.ParaList list)
		{
			if (list.getId() <= 0)
			{
				list.setId(maxListIdInUse + 1);
			}
			listMap.put(java.lang.Integer.valueOf(list.getId()), list);
			maxListIdInUse = global::java.lang.Math.max(maxListIdInUse, list.getId());
		}

		// Stores the list under the given id, unless that id is taken or the same list is already
		// stored, as judged by containsValue with equals. Either case logs a warning and returns
		// without changing anything.
		[LineNumberTable(new byte[] { 164, 223, 115, 127, 17, 161, 110, 113, 161, 103, 120, 119 })]
		public virtual void insertList(int id, global::net.obteren.document.ParaList list)
		{
			if (listMap.containsKey(java.lang.Integer.valueOf(id)))
			{
				global::net.obteren.document.DocHeader.log.warn(new java.lang.StringBuilder().append("Inserting list with id ").append(id).append(" that already exists. Returning.").toString());
				return;
			}
			if (listMap.containsValue(list))
			{
				global::net.obteren.document.DocHeader.log.warn("Inserting list that already exists. Returning.");
				return;
			}
			list.setId(id);
			listMap.put(java.lang.Integer.valueOf(list.getId()), list);
			maxListIdInUse = global::java.lang.Math.max(maxListIdInUse, list.getId());
		}

		// Brings in a list from another document. With reuseDups, an existing list equal to it is
		// reused and its id returned. Otherwise a copy owned by this header always gets the next
		// id, whatever id it came with, so with 6 in use it becomes 7.
		[LineNumberTable(new byte[] { 158, 52, 130, 99, 121, 118, 105, 105, 130, 169, 110, 172, 120 })]
		public virtual int addImportList(global::net.obteren.document.ParaList list, bool reuseDups)
		{
			if (reuseDups)
			{
				global::java.util.Iterator iterator = listMap.entrySet().iterator();
				while (iterator.hasNext())
				{
					global::net.obteren.document.ParaList paraList = (global::net.obteren.document.ParaList)((global::java.util.Map.Entry)iterator.next()).getValue();
					if (paraList.equals(list))
					{
						return paraList.getId();
					}
					continue;
				}
			}
			list = new net.obteren.document.ParaList(this, list);
			maxListIdInUse++;
			list.setId(maxListIdInUse);
			listMap.put(java.lang.Integer.valueOf(list.getId()), list);
			return list.getId();
		}

		// Follows the list's numbering style link one step: when another list carries that link,
		// that list is returned instead; otherwise the list itself.
		[LineNumberTable(new byte[] { 165, 29, 119, 99, 130, 104, 109, 99, 162 })]
		public virtual global::net.obteren.document.ParaList getTrueList(int id)
		{
			global::net.obteren.document.ParaList paraList = (global::net.obteren.document.ParaList)listMap.get(java.lang.Integer.valueOf(id));
			if (paraList == null)
			{
				return null;
			}
			if (paraList.getNumStyleLink() != null)
			{
				global::net.obteren.document.ParaList listByStyleLink = this.getListByStyleLink(paraList.getNumStyleLink());
				if (listByStyleLink != null)
				{
					return listByStyleLink;
				}
			}
			return paraList;
		}

		[LineNumberTable(1437)]
		public virtual int getListMapSize()
		{
			return listMap.size();
		}

		// The key is a list id in listMap; index entries that point at the removed id are left in
		// place.
		[LineNumberTable(new byte[] { 165, 52, 114 })]
		public virtual void removeList(int index)
		{
			listMap.remove(java.lang.Integer.valueOf(index));
		}

		// Same as getTrueList, reached through a list index; null when either the index or its
		// list is missing.
		[LineNumberTable(new byte[] { 165, 79, 104, 99, 130, 109, 99, 130, 104, 109, 99, 162 })]
		public virtual global::net.obteren.document.ParaList getTrueListByIndex(int index)
		{
			global::net.obteren.document.ParaListIndex listIndex = this.getListIndex(index);
			if (listIndex == null)
			{
				return null;
			}
			global::net.obteren.document.ParaList list = this.getList(listIndex.getId());
			if (list == null)
			{
				return null;
			}
			if (list.getNumStyleLink() != null)
			{
				global::net.obteren.document.ParaList listByStyleLink = this.getListByStyleLink(list.getNumStyleLink());
				if (listByStyleLink != null)
				{
					return listByStyleLink;
				}
			}
			return list;
		}

		// Finds one level of a list. A sublist stored on the index entry itself wins when subIndex
		// is within its count. Otherwise the level comes from the entry's list after following
		// style links. A missing list calls TRAP.trap and returns null.
		[LineNumberTable(new byte[] { 165, 108, 104, 99, 130, 105, 104, 99, 194, 109, 99, 101, 194, 136, 109, 99, 98, 162, 110, 115, 104, 109, 162 })]
		public virtual global::net.obteren.document.ParaSubList getSubListByIndex(int index, int subIndex)
		{
			global::net.obteren.document.ParaListIndex listIndex = this.getListIndex(index);
			if (listIndex == null)
			{
				return null;
			}
			if (listIndex.getNumSublist() > subIndex)
			{
				global::net.obteren.document.ParaSubList sublist = listIndex.getSublist(subIndex);
				if (sublist != null)
				{
					return sublist;
				}
			}
			global::net.obteren.document.ParaList list = this.getList(listIndex.getId());
			if (list == null)
			{
				global::net.obteren.env.TRAP.trap();
				return null;
			}
			// A style link is followed until a list carries it. When none does, the style with
			// that name is looked up, its list index taken, and the walk continues from that
			// index's list.
			while (list.getNumStyleLink() != null)
			{
				global::net.obteren.document.ParaList listByStyleLink = this.getListByStyleLink(list.getNumStyleLink());
				if (listByStyleLink != null)
				{
					list = listByStyleLink;
					break;
				}
				global::net.obteren.document.ParaStyle style = this.getStyle(list.getNumStyleLink());
				index = style.getParaProps().getCalculatedListIndex().getIndex();
				listIndex = this.getListIndex(index);
				list = this.getList(listIndex.getId());
			}
			return list.getSublist(subIndex);
		}

		// Returns a new sorted list, while listCollection below returns the map's live values.
		[LineNumberTable(new byte[] { 165, 170, 118, 102 })]
		[Signature("()Ljava/util/Collection<Lnet/windward/document/ParaList;>;")]
		public virtual global::java.util.Collection listValues()
		{
			global::java.util.ArrayList arrayList = new java.util.ArrayList(listMap.values());
			global::java.util.Collections.sort(arrayList);
			return arrayList;
		}

		[Signature("()Ljava/util/Collection<Lnet/windward/document/ParaList;>;")]
		[LineNumberTable(1577)]
		public virtual global::java.util.Collection listCollection()
		{
			return listMap.values();
		}

		// Stores the caller's object as is, keeping its number. It is skipped only when an entry
		// has the same number, the same trimmed and lowercased name and the same charset;
		// addImportFontIfNew instead matches on a different number.
		[LineNumberTable(new byte[] { 165, 198, 113, 116, 108, 127, 21, 97, 130, 109 })]
		public virtual void addFont(global::net.obteren.document.FontAttributes font)
		{
			string obj = global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_trim(font.getName()));
			global::java.util.Iterator iterator = fontList.iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.FontAttributes fontAttributes = (global::net.obteren.document.FontAttributes)iterator.next();
				if (fontAttributes.getNum() == font.getNum() && global::java.lang.String.instancehelper_equals(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_trim(fontAttributes.getName())), obj) && fontAttributes.getCharset() == font.getCharset())
				{
					return;
				}
				continue;
			}
			fontList.add(font);
		}

		// Reuses a font that findMatchingFont treats as the same face, otherwise adds a renumbered
		// copy. findMatchingFont needs the numbers to differ, so an incoming font numbered like an
		// existing same-named one is added again as a copy.
		[LineNumberTable(new byte[] { 165, 231, 104, 99, 162 })]
		public virtual global::net.obteren.document.FontAttributes addImportFontIfNew(global::net.obteren.document.FontAttributes font)
		{
			global::net.obteren.document.FontAttributes fontAttributes = findMatchingFont(font);
			if (fontAttributes != null)
			{
				return fontAttributes;
			}
			return addImportFont(font);
		}

		// Looks a font up by number, treating -1 as 0. When no number matches it returns null for
		// an empty list, otherwise one of two named fonts if present, and failing that the first
		// entry.
		[LineNumberTable(new byte[] { 166, 13, 100, 99, 116, 108, 105, 98, 130, 109, 130, 108, 99, 98, 108, 99, 98 })]
		public virtual global::net.obteren.document.FontAttributes getFont(int index)
		{
			if (index == -1)
			{
				index = 0;
			}
			global::java.util.Iterator iterator = fontList.iterator();
			global::net.obteren.document.FontAttributes fontAttributes;
			while (iterator.hasNext())
			{
				fontAttributes = (global::net.obteren.document.FontAttributes)iterator.next();
				if (fontAttributes.getNum() == index)
				{
					return fontAttributes;
				}
				continue;
			}
			if (fontList.size() == 0)
			{
				return null;
			}
			fontAttributes = getFont("Arial");
			if (fontAttributes != null)
			{
				return fontAttributes;
			}
			fontAttributes = getFont("Times New Roman");
			if (fontAttributes != null)
			{
				return fontAttributes;
			}
			return (global::net.obteren.document.FontAttributes)fontList.get(0);
		}

		// A font stored under an existing name replaces the earlier one.
		[LineNumberTable(new byte[] { 166, 98, 110 })]
		public virtual void addEmbedFont(string name, global::com.itextpdf.text.pdf.BaseFont font)
		{
			embedFonts.put(name, font);
		}

		[LineNumberTable(1764)]
		public virtual int getNumStyles()
		{
			return styleMap.size();
		}

		// Returns a new sorted list, while fontCollection below returns the live list.
		[LineNumberTable(new byte[] { 166, 128, 102, 109, 102 })]
		[Signature("()Ljava/util/Collection<Lnet/windward/document/FontAttributes;>;")]
		public virtual global::java.util.Collection fontSortedCollection()
		{
			global::java.util.ArrayList arrayList = new java.util.ArrayList();
			arrayList.addAll(fontList);
			global::java.util.Collections.sort(arrayList);
			return arrayList;
		}

		[Signature("()Ljava/util/Collection<Lnet/windward/document/FontAttributes;>;")]
		public virtual global::java.util.Collection fontCollection()
		{
			return fontList;
		}

		public virtual global::net.obteren.document.LatentStyles getLatentStyles()
		{
			return latentStyles;
		}

		public virtual void setLatentStyles(global::net.obteren.document.LatentStyles latentStyles)
		{
			this.latentStyles = latentStyles;
		}

		// Adds a copy of an imported style under a fresh number, one above the highest in use, or
		// 1 when there are no styles, so numbers {0, 3, 9} give 10. Because lastKey()+1 is never
		// in the map, the loop takes startNum on its first pass. If startNum has reached the
		// loop's upper bound, the copy keeps the number it came with. Returns the copy's id.
		[LineNumberTable(new byte[] { 166, 177, 169, 191, 9, 106, 115, 103, 226, 61, 230, 70, 103 })]
		public virtual string addImportStyle(global::net.obteren.document.ParaStyle style)
		{
			style = net.obteren.document.ParaStyle.createStyle(this, style);
			int startNum = styleIndexMap.isEmpty() ? 1 : ((global::java.lang.Integer)styleIndexMap.lastKey()).intValue() + 1;
			for (int i = startNum; i < 2147483642; i++)
			{
				if (!styleIndexMap.containsKey(java.lang.Integer.valueOf(i)))
				{
					style.setNum(i);
					break;
				}
			}
			addStyle(style);
			return style.getId();
		}

		// Scans styleMap for the number rather than reading styleIndexMap; null when none matches.
		[LineNumberTable(new byte[] { 166, 203, 121, 108, 105, 98, 98 })]
		public virtual global::net.obteren.document.ParaStyle getStyle(int index)
		{
			global::java.util.Iterator iterator = styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle paraStyle = (global::net.obteren.document.ParaStyle)iterator.next();
				if (paraStyle.getNum() == index)
				{
					return paraStyle;
				}
				continue;
			}
			return null;
		}

		// Falls back to the default style of the given type when the id is null or unknown.
		[LineNumberTable(new byte[] { 166, 222, 99, 104, 99, 130 })]
		public virtual global::net.obteren.document.ParaStyle getFullStyle(string id, int type)
		{
			if (id != null)
			{
				global::net.obteren.document.ParaStyle style = this.getStyle(id);
				if (style != null)
				{
					return style;
				}
			}
			return this.getDefStyle(type);
		}

		// Finds the contents-table style for a level. An id or name equal to "tocN" or "toc N",
		// ignoring case, is returned at once. Otherwise the deepest numbered one is tracked: "toc"
		// plus at most two more characters ending in a digit, with only that last digit read as
		// the level, so both "toc2" and "toc 2" count as 2.
		[LineNumberTable(new byte[] { 166, 251, 123, 155, 98, 98, 126, 110, 110, 110, 127, 9, 131, 127, 16, 119, 101, 99, 163, 127, 16, 119, 101, 99, 163, 133, 111, 109, 105, 127, 25, 127, 2, 127, 2, 117, 122, 163 })]
		public virtual global::net.obteren.document.ParaStyle getStyleTOC(int level)
		{
			string tocName = new java.lang.StringBuilder().append("toc").append(level).toString();
			string tocSpacedName = new java.lang.StringBuilder().append("toc ").append(level).toString();
			global::net.obteren.document.ParaStyle paraStyle = null;
			int deepestLevel = 0;
			global::java.util.Iterator iterator = styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle style = (global::net.obteren.document.ParaStyle)iterator.next();
				string lowerId = global::java.lang.String.instancehelper_toLowerCase(style.getId());
				string lowerName = global::java.lang.String.instancehelper_toLowerCase(style.getName());
				if (global::java.lang.String.instancehelper_equals(lowerId, tocName) || global::java.lang.String.instancehelper_equals(lowerId, tocSpacedName) || global::java.lang.String.instancehelper_equals(lowerName, tocName) || global::java.lang.String.instancehelper_equals(lowerName, tocSpacedName))
				{
					return style;
				}
				if (global::java.lang.String.instancehelper_startsWith(lowerId, "toc") && global::java.lang.String.instancehelper_length(lowerId) <= 5 && global::java.lang.Character.isDigit(global::java.lang.String.instancehelper_charAt(lowerId, global::java.lang.String.instancehelper_length(lowerId) - 1)))
				{
					int styleLevel = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(lowerId, global::java.lang.String.instancehelper_length(lowerId) - 1));
					if (styleLevel > deepestLevel)
					{
						deepestLevel = styleLevel;
						paraStyle = style;
					}
				}
				if (!global::java.lang.String.instancehelper_startsWith(lowerName, "toc"))
				{
					continue;
				}
				if (global::java.lang.String.instancehelper_length(lowerName) <= 5 && global::java.lang.Character.isDigit(global::java.lang.String.instancehelper_charAt(lowerName, global::java.lang.String.instancehelper_length(lowerName) - 1)))
				{
					int styleLevel = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(lowerName, global::java.lang.String.instancehelper_length(lowerName) - 1));
					if (styleLevel > deepestLevel)
					{
						deepestLevel = styleLevel;
						paraStyle = style;
					}
				}
			}
			// When the requested level is just one past the deepest found, a style for it is built
			// from the deepest one with the left indent raised by 220, named "toc N" with id
			// "TOCN", and stored. With toc1 and toc2 present, asking for 3 builds TOC3, and the
			// next call finds it by id. Otherwise the deepest style, or null, is returned.
			if (level == deepestLevel + 1 && paraStyle != null)
			{
				global::net.obteren.document.IndentProperty calculatedIndent = paraStyle.getParaProps().getCalculatedIndent();
				global::net.obteren.document.ParaStyle tocStyle = new net.obteren.document.ParaStyle(this, paraStyle);
				tocStyle.getParaProps().setIndent(java.lang.Integer.valueOf(calculatedIndent.getLeft().intValue() + 220), calculatedIndent.getRight(), calculatedIndent.getFirstLine(), calculatedIndent.getHanging());
				tocStyle.setName(new java.lang.StringBuilder().append("toc ").append(level).toString());
				tocStyle.setId(new java.lang.StringBuilder().append("TOC").append(level).toString());
				styleMap.put(tocStyle.getId(), tocStyle);
				styleIndexMap.put(java.lang.Integer.valueOf(tocStyle.getNum()), tocStyle);
				return tocStyle;
			}
			return paraStyle;
		}

		// Same scan as getStyleTOC, but on ids only and with "index" names up to 7 characters, so
		// "index 9" still counts. No style is built for a missing level: the deepest one is
		// returned, or the default style of type 1 when there is none.
		[LineNumberTable(new byte[] { 167, 45, 123, 155, 98, 98, 126, 110, 110, 116, 131, 127, 16, 119, 101, 99, 163, 101, 99, 106 })]
		public virtual global::net.obteren.document.ParaStyle getStyleIndex(int level)
		{
			string indexName = new java.lang.StringBuilder().append("index").append(level).toString();
			string indexSpacedName = new java.lang.StringBuilder().append("index ").append(level).toString();
			global::net.obteren.document.ParaStyle paraStyle = null;
			int deepestLevel = 0;
			global::java.util.Iterator iterator = styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle style = (global::net.obteren.document.ParaStyle)iterator.next();
				string lowerId = global::java.lang.String.instancehelper_toLowerCase(style.getId());
				if (global::java.lang.String.instancehelper_equals(lowerId, indexName) || global::java.lang.String.instancehelper_equals(lowerId, indexSpacedName))
				{
					return style;
				}
				if (global::java.lang.String.instancehelper_startsWith(lowerId, "index") && global::java.lang.String.instancehelper_length(lowerId) <= 7 && global::java.lang.Character.isDigit(global::java.lang.String.instancehelper_charAt(lowerId, global::java.lang.String.instancehelper_length(lowerId) - 1)))
				{
					int styleLevel = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(lowerId, global::java.lang.String.instancehelper_length(lowerId) - 1));
					if (styleLevel > deepestLevel)
					{
						deepestLevel = styleLevel;
						paraStyle = style;
					}
				}
			}
			if (paraStyle == null)
			{
				return this.getDefStyle(1);
			}
			return paraStyle;
		}

		// Matches the id "indexheading" or "index heading" ignoring case, else returns the default
		// style of type 1.
		[LineNumberTable(new byte[] { 167, 76, 98, 98, 121, 108, 108, 122, 98, 98 })]
		public virtual global::net.obteren.document.ParaStyle getStyleIndexHeader()
		{
			global::java.util.Iterator iterator = styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle paraStyle = (global::net.obteren.document.ParaStyle)iterator.next();
				string text = global::java.lang.String.instancehelper_toLowerCase(paraStyle.getId());
				if (global::java.lang.String.instancehelper_equals(text, "indexheading") || global::java.lang.String.instancehelper_equals(text, "index heading"))
				{
					return paraStyle;
				}
				continue;
			}
			return this.getDefStyle(1);
		}

		// Only styles that are TableStyle instances get the flag; other styles are skipped.
		[LineNumberTable(new byte[] { 157, 141, 66, 127, 6, 104, 44, 130 })]
		public virtual void setIgnoreTableStyles(bool ignoreTableStyles)
		{
			global::java.util.Iterator iterator = styleMap.values().iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.ParaStyle paraStyle = (global::net.obteren.document.ParaStyle)iterator.next();
				if (paraStyle is global::net.obteren.document.TableStyle)
				{
					((global::net.obteren.document.TableStyle)paraStyle).setIgnoreTableStyles(ignoreTableStyles);
				}
			}
		}

		[Signature("()Ljava/util/Collection<Lnet/windward/document/ParaStyle;>;")]
		[LineNumberTable(2079)]
		public virtual global::java.util.Collection styleCollection()
		{
			return styleMap.values();
		}

		// Appends without checking for duplicates and returns the color's one-based number;
		// numbers start at 1 because getColor reserves 0 for black or white.
		[LineNumberTable(new byte[] { 167, 186, 109 })]
		public virtual int addColor(global::net.obteren.document.RgbColor color)
		{
			colorTable.add(color);
			return colorTable.size();
		}

		// Only the map's keys are used: they are sorted in RgbColor's natural order and replace
		// the table, so each color's number becomes its sorted position plus 1 and the map's
		// Integer values are ignored.
		[LineNumberTable(new byte[] { 167, 197, 127, 7, 102, 107, 114 })]
		[Signature("(Ljava/util/Map<Lnet/windward/document/RgbColor;Ljava/lang/Integer;>;)V")]
		public virtual void setColorTable(global::java.util.Map colors)
		{
			global::net.obteren.document.RgbColor[] array = (global::net.obteren.document.RgbColor[])colors.keySet().toArray(new global::net.obteren.document.RgbColor[colors.keySet().size()]);
			global::java.util.Arrays.sort(array);
			colorTable.clear();
			colorTable.addAll(global::java.util.Arrays.asList(array));
		}

		// Returns the one-based number of an equal color already in the table, or appends the
		// color and returns its new number.
		[LineNumberTable(new byte[] { 167, 216, 112, 116, 4, 166, 109 })]
		public virtual int addImportColor(global::net.obteren.document.RgbColor color)
		{
			for (int i = 0; i < colorTable.size(); i++)
			{
				if (color.equals(colorTable.get(i)))
				{
					return i + 1;
				}
			}
			colorTable.add(color);
			return colorTable.size();
		}

		// Number 0 means the default, black or white as chosen by defIsBlack; any other number n
		// reads entry n - 1, and a number past the table throws from the list.
		[LineNumberTable(new byte[] { 157, 119, 98, 99, 99, 102, 134 })]
		public virtual global::net.obteren.document.RgbColor getColor(int index, bool defIsBlack)
		{
			if (index == 0)
			{
				if (defIsBlack)
				{
					return global::net.obteren.document.RgbColor.BLACK;
				}
				return global::net.obteren.document.RgbColor.WHITE;
			}
			return (global::net.obteren.document.RgbColor)colorTable.get(index - 1);
		}

		// Reverse of getColor(int, bool): returns the one-based number of an equal color, or 0
		// when the table has none.
		[LineNumberTable(new byte[] { 167, 251, 112, 114, 105, 228, 61, 230, 69 })]
		public virtual int getColor(global::net.obteren.document.RgbColor clr)
		{
			for (int i = 0; i < colorTable.size(); i++)
			{
				global::net.obteren.document.RgbColor rgbColor = (global::net.obteren.document.RgbColor)colorTable.get(i);
				if (rgbColor.equals(clr))
				{
					return i + 1;
				}
			}
			return 0;
		}

		[Signature("()Ljava/util/Collection<Lnet/windward/document/RgbColor;>;")]
		public virtual global::java.util.Collection colorValues()
		{
			return colorTable;
		}

		public virtual string getTitle()
		{
			return title;
		}

		public virtual string getSubject()
		{
			return subject;
		}

		public virtual string getKeywords()
		{
			return keywords;
		}

		public virtual string getAuthor()
		{
			return author;
		}

		public virtual void setAuthor(string author)
		{
			this.author = author;
		}

		public virtual string getDescription()
		{
			return description;
		}

		public virtual void setDescription(string description)
		{
			this.description = description;
		}

		public virtual global::net.obteren.document.StringProperty getMasterTemplate()
		{
			return masterTemplate;
		}

		public virtual global::net.obteren.document.StringProperty getDocumentProtection()
		{
			return documentProtection;
		}

		// Only the first worksheet becomes the section; once the section is a worksheet, later
		// calls change nothing.
		[LineNumberTable(new byte[] { 168, 126, 109, 103 })]
		public virtual void addSheet(global::net.obteren.document.element.excel.ElementWorksheet sheetOn)
		{
			if (!(section is global::net.obteren.document.element.excel.ElementWorksheet))
			{
				section = sheetOn;
			}
		}

		public virtual void setNumLevels(int numLevels)
		{
			this.numLevels = numLevels;
		}

		// Stores the values as a new boxed list instead of changing the old one, which assign may
		// share with another header.
		[LineNumberTable(new byte[] { 168, 143, 127, 1 })]
		public virtual void setzLevelCache(long[] zLevelCache)
		{
			this.zLevelCache = (global::java.util.List)global::java.util.Arrays.stream(zLevelCache).boxed().collect(global::java.util.stream.Collectors.toList());
		}

		// Maps a shape's z-order to a layered value. Format 1 and formats other than 8 return it
		// unchanged. For format 8, a value above numLevels × 1024 that appears in zLevelCache
		// becomes its position plus 1, times 1024; every other value becomes (zOrder + 1) × 1024.
		// With numLevels 2 the limit is 2048, so 5000 at position 0 gives 1024 and 3 gives 4096.
		[LineNumberTable(new byte[] { 168, 156, 100, 162, 106, 109, 100, 101, 112, 121, 13, 230, 71, 140 })]
		public virtual long getZorder(long zOrder, bool behindDoc, int format)
		{
			if (format == 1)
			{
				return zOrder;
			}
			global::net.obteren.env.TRAP.trap(zOrder < -1L);
			int levelsLimit = this.numLevels * 1024;
			if (format == 8)
			{
				if (zOrder > levelsLimit)
				{
					for (int i = 0; i < zLevelCache.size(); i++)
					{
						global::java.lang.Long obj = (global::java.lang.Long)zLevelCache.get(i);
						if (zOrder == obj.longValue())
						{
							return (i + 1) * 1024L;
						}
					}
				}
				return (zOrder + 1) * 1024L;
			}
			return zOrder;
		}

		public virtual string getAutoTagData()
		{
			return autoTagData;
		}

		public virtual void setAutoTagData(string autoTagData)
		{
			this.autoTagData = autoTagData;
		}

		public virtual int getTagProcessorVersion()
		{
			return tagProcessorVersion;
		}

		public virtual void setTagProcessorVersion(int tagProcessorVersion)
		{
			this.tagProcessorVersion = tagProcessorVersion;
		}

		// Goes through the full addPicture, so the entry stored is a new PictData, or an existing
		// equal entry, rather than the argument itself.
		[LineNumberTable(2561)]
		public virtual int addPicture(global::net.obteren.document.DocHeader.PictData picture)
		{
			return this.addPicture(picture.getFilename(), picture.getBitmapType(), picture.getData(), picture.isLink());
		}

		[LineNumberTable(2569)]
		[Signature("()Ljava/util/Iterator<Lnet/windward/document/DocHeader$PictData;>;")]
		public virtual global::java.util.Iterator iteratorPictures()
		{
			return pictCache.iterator();
		}

		[Signature("()Ljava/util/List<Lnet/windward/document/DocHeader$PictData;>;")]
		public virtual global::java.util.List getPictCache()
		{
			return pictCache;
		}

		// Searches by short filename, exact and case-sensitive, and returns the zero-based
		// position or -1.
		[LineNumberTable(new byte[] { 169, 201, 98, 116, 108, 110, 226, 61, 230, 69 })]
		public virtual int getPictureIndex(string filename)
		{
			int index = 0;
			global::java.util.Iterator iterator = pictCache.iterator();
			while (iterator.hasNext())
			{
				global::net.obteren.document.DocHeader.PictData pictData = (global::net.obteren.document.DocHeader.PictData)iterator.next();
				if (global::java.lang.String.instancehelper_equals(pictData.getFilename(), filename))
				{
					return index;
				}
				index++;
				continue;
			}
			return -1;
		}

		[LineNumberTable(2635)]
		public virtual int getNumPictures()
		{
			return pictCache.size();
		}

		// Gives every cached picture a unique file name before output; only filename changes,
		// targetName is kept. The uniqueness key is the lowercased part before the last '.', so
		// "a.png" and "A.jpg" clash.
		[LineNumberTable(new byte[] { 169, 234, 102, 115, 114, 104, 159, 4, 127, 2, 109, 159, 2, 112, 191, 22, 127, 7, 127, 36, 255, 7, 49, 233, 81 })]
		public virtual void normalizePictureCache()
		{
			global::java.util.HashMap hashMap = new java.util.HashMap();
			for (int i = 0; i < pictCache.size(); i++)
			{
				global::net.obteren.document.DocHeader.PictData pictData = (global::net.obteren.document.DocHeader.PictData)pictCache.get(i);
				// A missing name, or one that is empty after keeping only its last path segment
				// and trimming, becomes "Image_" plus the picture's position.
				if (global::net.obteren.document.DocHeader.PictData.accessFilename(pictData) == null)
				{
					global::net.obteren.document.DocHeader.PictData.setFilenameOf(pictData, "Image_" + i);
				}
				else
				{
					global::net.obteren.document.DocHeader.PictData.setFilenameOf(pictData, global::java.lang.String.instancehelper_trim(new global::java.io.File(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData)).getName()));
					if (global::java.lang.String.instancehelper_length(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData)) == 0)
					{
						global::net.obteren.document.DocHeader.PictData.setFilenameOf(pictData, "Image_" + i);
					}
				}
				// A name without '.' gets one plus the bitmap type's extension string, so later
				// steps can split the name at its last dot.
				if (global::java.lang.String.instancehelper_indexOf(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData), 46) == -1)
				{
					global::net.obteren.document.DocHeader.PictData.setFilenameOf(pictData, new java.lang.StringBuilder().append(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData)).append('.').append(global::net.obteren.format.htm.HtmlImage.typeToStr(pictData.getBitmapType())).toString());
				}
				// On a clash the picture is renamed "Image_" plus a random int, which may be
				// negative, plus the type extension, and the check repeats until the key is free.
				while (hashMap.containsKey(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_substring(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData), 0, global::java.lang.String.instancehelper_lastIndexOf(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData), 46)))))
				{
					global::net.obteren.document.DocHeader.PictData.setFilenameOf(pictData, new java.lang.StringBuilder().append("Image_").append(global::net.obteren.document.DocHeader.rnd.nextInt()).append('.').append(global::net.obteren.format.htm.HtmlImage.typeToStr(pictData.getBitmapType())).toString());
				}
				hashMap.put(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_substring(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData), 0, global::java.lang.String.instancehelper_lastIndexOf(global::net.obteren.document.DocHeader.PictData.accessFilename(pictData), 46))), pictData);
			}
		}

		// Unpacks the EmbedData into the full addEmbed, so name clashes are handled the same way.
		[LineNumberTable(2706)]
		public virtual int addEmbed(global::net.obteren.document.DocHeader.EmbedData data)
		{
			return this.addEmbed(data.getFilename(), data.getData(), data.getRelationship());
		}

		// Adds a copy of an embed that already exists, under a free name: the base name before the
		// last '.' gets 0, 1, 2 and so on until getEmbed finds nothing, so "obj.bin" with
		// "obj0.bin" taken becomes "obj1.bin". The relationship is copied, so the caller's one
		// keeps its target. Returns the new embed's position.
		[LineNumberTable(new byte[] { 170, 45, 105, 104, 137, 130, 127, 3, 106, 162, 110, 122, 104, 124, 127, 2, 136 })]
		public virtual int addCopiedEmbed(string existingFilename, byte[] data, global::net.obteren.format.Relationship relationship)
		{
			int dotIndex = global::java.lang.String.instancehelper_lastIndexOf(existingFilename, 46);
			string extension = global::java.lang.String.instancehelper_substring(existingFilename, dotIndex);
			string baseName = global::java.lang.String.instancehelper_substring(existingFilename, 0, dotIndex);
			int copyNum = 0;
			string newFilename;
			do
			{
				newFilename = new java.lang.StringBuilder().append(baseName).append(copyNum++).append(extension).toString();
			}
			while (this.getEmbed(newFilename) != null);
			// The relationship target may be the file name with a different leading path. The part
			// at the end that matches existingFilename is swapped for the new name. extraLength is how
			// much longer the file name is than the target, and that many leading characters of
			// the new name are dropped. For example, target "embeddings/obj.bin" and file
			// "word/embeddings/obj.bin" give extraLength = 5, so the target becomes
			// "embeddings/obj0.bin".
			int matchLength = global::net.obteren.util.StringUtils.matchFromEndLength(relationship.getTarget(), existingFilename);
			int extraLength = global::java.lang.Math.max(0, global::java.lang.String.instancehelper_length(existingFilename) - global::java.lang.String.instancehelper_length(relationship.getTarget()));
			relationship = new net.obteren.format.Relationship(relationship);
			string target = global::java.lang.String.instancehelper_substring(relationship.getTarget(), 0, global::java.lang.String.instancehelper_length(relationship.getTarget()) - matchLength);
			relationship.setTarget(new java.lang.StringBuilder().append(target).append(global::java.lang.String.instancehelper_substring(newFilename, extraLength)).toString());
			return this.addEmbed(newFilename, data, relationship);
		}

		// Reads by zero-based position as returned by addEmbed.
		[LineNumberTable(2747)]
		public virtual global::net.obteren.document.DocHeader.EmbedData getEmbed(int ind)
		{
			return (global::net.obteren.document.DocHeader.EmbedData)embedCache.get(ind);
		}

		[LineNumberTable(2770)]
		public virtual int getNumEmbeds()
		{
			return embedCache.size();
		}

		[LineNumberTable(2778)]
		[Signature("()Ljava/util/Iterator<Lnet/windward/document/DocHeader$EmbedData;>;")]
		public virtual global::java.util.Iterator iteratorEmbed()
		{
			return embedCache.iterator();
		}

		// Gives embeds generated or shortened unique names; names containing ':' are left alone
		// and take no part in the uniqueness check. A name starting with '.', which addEmbed
		// stores after a clash, keeps that extension and gets a generated base: ".bin" at position
		// 2 becomes "OleObject_2.bin".
		[LineNumberTable(new byte[] { 170, 112, 102, 115, 178, 120, 133, 102, 120, 103, 136, 104, 159, 10, 127, 2, 109, 159, 8, 115, 127, 24, 243, 43, 233, 87 })]
		public virtual void normalizeEmbedCache()
		{
			global::java.util.HashMap hashMap = new java.util.HashMap();
			for (int i = 0; i < embedCache.size(); i++)
			{
				global::net.obteren.document.DocHeader.EmbedData embedData = (global::net.obteren.document.DocHeader.EmbedData)embedCache.get(i);
				if (global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData) == null || global::java.lang.String.instancehelper_indexOf(global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData), 58) == -1)
				{
					string text = "";
					if (global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData) != null && global::java.lang.String.instancehelper_charAt(global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData), 0) == '.')
					{
						text = global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData);
						global::net.obteren.document.DocHeader.EmbedData.setFilenameOf(embedData, null);
					}
					// Other names keep only their last path segment, trimmed; an empty result
					// becomes "OleObject_" plus the position, with no extension.
					if (global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData) == null)
					{
						global::net.obteren.document.DocHeader.EmbedData.setFilenameOf(embedData, new java.lang.StringBuilder().append("OleObject_").append(i).append(text).toString());
					}
					else
					{
						global::net.obteren.document.DocHeader.EmbedData.setFilenameOf(embedData, global::java.lang.String.instancehelper_trim(new global::java.io.File(global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData)).getName()));
						if (global::java.lang.String.instancehelper_length(global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData)) == 0)
						{
							global::net.obteren.document.DocHeader.EmbedData.setFilenameOf(embedData, new java.lang.StringBuilder().append("OleObject_").append(i).append(text).toString());
						}
					}
					// Clashes are found by comparing whole lowercased names; a clashing name is
					// replaced with "OleObject_" plus a random number from 0 to 998 and the kept
					// extension until it is free.
					while (hashMap.containsKey(global::java.lang.String.instancehelper_toLowerCase(global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData))))
					{
						global::net.obteren.document.DocHeader.EmbedData.setFilenameOf(embedData, new java.lang.StringBuilder().append("OleObject_").append(global::net.obteren.document.DocHeader.rnd.nextInt(999)).append(text).toString());
					}
					hashMap.put(global::java.lang.String.instancehelper_toLowerCase(global::net.obteren.document.DocHeader.EmbedData.accessFilename(embedData)), embedData);
				}
			}
		}

		// Stores the link and its relationship bytes as given; the relationship id is set later on
		// the entry.
		[LineNumberTable(new byte[] { 170, 246, 115 })]
		public virtual void addExternalLink(byte[] link, byte[] rels)
		{
			externalLinks.add(new global::net.obteren.document.DocHeader.ExcelExternalLink(link, rels));
		}

		[Signature("()Ljava/util/List<Lnet/windward/document/DocHeader$ExcelExternalLink;>;")]
		public virtual global::java.util.List getExternalLinks()
		{
			return externalLinks;
		}

		[LineNumberTable(new byte[] { 171, 2, 109 })]
		public virtual void addMacro(global::net.obteren.format.OfficeMLMacro macro)
		{
			macros.add(macro);
		}

		[Signature("()Ljava/util/List<Lnet/windward/format/OfficeMLMacro;>;")]
		public virtual global::java.util.List getMacros()
		{
			return macros;
		}

		// Lets a footnote reference take footnote id. The first taker claims the footnote and gets
		// its id; later takers get a duplicate under a new id one above the highest in use, so ids
		// 1 and 2 with 1 claimed give 3. getFootnote throws for an unknown id.
		[LineNumberTable(new byte[] { 171, 19, 104, 107, 103, 169, 105 })]
		public virtual int useOrCloneFooter(int id)
		{
			global::net.obteren.document.element.word.ElementFootnote footnote = this.getFootnote(id);
			if (footnote != null && !footnote.isClaimed())
			{
				footnote.setClaimed(true);
				return footnote.getId();
			}
			footnote = footnote.duplicate(3, 3);
			return this.addFootnoteSetId(footnote);
		}

		// Reads by position in the footnote list, not by id. A Java exception such as an index out
		// of range yields null; other exceptions are rethrown.
		[LineNumberTable(new byte[] { 171, 84, 127, 11, 161 })]
		public virtual global::net.obteren.document.element.word.ElementFootnote getFootnoteByIndex(int index)
		{
			try
			{
				return (global::net.obteren.document.element.word.ElementFootnote)footnotes.get(index);
			}
			catch (global::System.Exception ex)
			{
				if (!(global::ikvm.runtime.Util.mapException(ex) is global::java.lang.Exception))
				{
					throw;
				}
				return null;
			}
		}

		// Removes by position in the footnote list, not by id.
		[LineNumberTable(new byte[] { 171, 97, 109 })]
		public virtual void removeFootnoteByIndex(int index)
		{
			footnotes.remove(index);
		}

		[LineNumberTable(3035)]
		public virtual int getNumFootnotes()
		{
			return footnotes.size();
		}

		[LineNumberTable(3051)]
		public virtual bool hasFootnotes()
		{
			return footnotes.size() > 0;
		}

		// These members of the property-parent interface report that the header is not a style,
		// sublist, paragraph, table, row or cell, so each returns null or false.
		public virtual string getStyleOrDefault()
		{
			return null;
		}

		public virtual bool isSubList()
		{
			return false;
		}

		public virtual global::net.obteren.document.ParaSubList getSubList()
		{
			return null;
		}

		public virtual global::net.obteren.document.element.ElementPara getPara()
		{
			return null;
		}

		public virtual global::net.obteren.document.element.table.ElementTable getTable()
		{
			return null;
		}

		public virtual global::net.obteren.document.element.table.ElementRow getRow()
		{
			return null;
		}

		public virtual global::net.obteren.document.element.table.ElementCell getCell()
		{
			return null;
		}

		// Empties the default-style cache filled by getDefStyle; until this runs, getDefStyle
		// keeps returning a cached style even after styles are changed.
		[LineNumberTable(new byte[] { 171, 194, 109 })]
		public virtual void clearCache()
		{
			cacheDefaultStyle.clear();
		}

		// Builds a text summary: language and text direction from charProps, then one line per
		// font and per style, then the list count and each list.
		[LineNumberTable(new byte[] { 171, 204, 159, 61, 109, 108, 116, 108, 127, 2, 130, 109, 108, 121, 108, 127, 2, 130, 112, 127, 7, 121, 109, 120, 98, 172 })]
		public override string toString()
		{
			global::java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(new java.lang.StringBuilder().append("locale:").append(charProps.getCalculatedLang()).append((!charProps.ltr.booleanValue()) ? "RTL" : "LTR").append("\r\n").toString());
			if (!fontList.isEmpty())
			{
				stringBuffer.append("   fonts:\r\n");
				global::java.util.Iterator iterator = fontList.iterator();
				while (iterator.hasNext())
				{
					global::net.obteren.document.FontAttributes fontAttributes = (global::net.obteren.document.FontAttributes)iterator.next();
					stringBuffer.append("     ").append(fontAttributes.toString()).append("\r\n");
				}
			}
			if (!styleMap.isEmpty())
			{
				stringBuffer.append("styles:\r\n   ");
				global::java.util.Iterator styleIterator = styleMap.values().iterator();
				while (styleIterator.hasNext())
				{
					global::net.obteren.document.ParaStyle paraStyle = (global::net.obteren.document.ParaStyle)styleIterator.next();
					stringBuffer.append("     ").append(paraStyle.toString()).append("\r\n");
				}
			}
			if (!listMap.isEmpty())
			{
				stringBuffer.append("lists: ").append(listMap.size()).append(" [");
				global::java.util.Iterator listIterator = listMap.values().iterator();
				while (listIterator.hasNext())
				{
					global::net.obteren.document.ParaList paraList = (global::net.obteren.document.ParaList)listIterator.next();
					stringBuffer.append("\r\n     ").append(paraList.toString());
				}
				stringBuffer.append("]\r\n");
			}
			return stringBuffer.toString();
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/windward/format/drawingml/Picture$ShapeType;>;")]
		public virtual global::java.util.Map getShapeTypes()
		{
			return shapeTypes;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/windward/document/ParaStyle;>;")]
		public virtual global::java.util.Map getStyleMap()
		{
			return styleMap;
		}

		// Replaces the style map alone; styleIndexMap and the default-style cache keep their old
		// entries.
		[Signature("(Ljava/util/Map<Ljava/lang/String;Lnet/windward/document/ParaStyle;>;)V")]
		public virtual void overrideStyleMap(global::java.util.Map newStyles)
		{
			styleMap = newStyles;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/Integer;Lnet/windward/document/ParaList;>;")]
		public virtual global::java.util.Map getListMap()
		{
			return listMap;
		}

		// rnd is shared by every header and supplies the random parts of the names made by
		// normalizePictureCache and normalizeEmbedCache.
		[LineNumberTable(new byte[] { 2, 234, 160, 106 })]
		static DocHeader()
		{
			rnd = new java.util.Random();
			log = net.obteren.env.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::net.obteren.document.DocHeader>.Value);
		}

		// Serializes the header's Java fields into info through the IKVM runtime.
		[global::System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}

		// Deserialization constructor: the fields are read from info, and the defaults set by the
		// public constructor are not applied.
		[HideFromJava]
		protected DocHeader(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		// A file name and its bytes as passed to addBlindCopyFile; both fields are public and set
		// only by the constructor.
		[ImplementsAttribute(new string[] { "java.io.Serializable" })]
		[Serializable]
		public class BlindCopyFile : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			public string filename;

			public byte[] data;

			[LineNumberTable(new byte[] { 160, 83, 104, 103, 103 })]
			public BlindCopyFile(string _filename, byte[] _data)
				: base()
			{
				this.filename = _filename;
				this.data = _data;
			}

			[global::System.Security.SecurityCritical]
			[HideFromJava]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			{
				this.GetObjectData(p0, p1);
			}

			[HideFromJava]
			protected BlindCopyFile(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		// One embedded object: its name, its bytes and its package relationship. The name can be
		// rewritten by addEmbed and normalizeEmbedCache through setFilenameOf.
		[ImplementsAttribute(new string[] { "java.io.Serializable" })]
		[Serializable]
		public class EmbedData : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			private string filename;

			private byte[] data;

			private global::net.obteren.format.Relationship relationship;

			public virtual string getFilename()
			{
				return filename;
			}

			[LineNumberTable(new byte[] { 170, 153, 104, 103, 103, 103 })]
			public EmbedData(string filename, byte[] data, global::net.obteren.format.Relationship relationship)
				: base()
			{
				this.filename = filename;
				this.data = data;
				this.relationship = relationship;
			}

			public virtual byte[] getData()
			{
				return data;
			}

			public virtual global::net.obteren.format.Relationship getRelationship()
			{
				return relationship;
			}

			// Static accessors that let the outer class read and rewrite the private filename.
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(2815)]
			internal static string accessFilename(global::net.obteren.document.DocHeader.EmbedData embedData)
			{
				return embedData.filename;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(2815)]
			internal static string setFilenameOf(global::net.obteren.document.DocHeader.EmbedData embedData, string value)
			{
				embedData.filename = value;
				return value;
			}

			// Copies the fields by reference, so the byte array and relationship are shared with
			// src.
			[LineNumberTable(new byte[] { 170, 163, 104, 108, 108, 108 })]
			public EmbedData(global::net.obteren.document.DocHeader.EmbedData src)
				: base()
			{
				this.filename = src.filename;
				this.data = src.data;
				this.relationship = src.relationship;
			}

			[LineNumberTable(2872)]
			public override string toString()
			{
				return new java.lang.StringBuilder().append("EmbedData: ").append(filename).toString();
			}

			[global::System.Security.SecurityCritical]
			[HideFromJava]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			{
				this.GetObjectData(p0, p1);
			}

			[HideFromJava]
			protected EmbedData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		// One external link: the link data and its relationship data as raw bytes, with a
		// relationship id that is set separately through set_rId.
		[ImplementsAttribute(new string[] { "java.io.Serializable" })]
		[Serializable]
		public class ExcelExternalLink : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			private byte[] linkData;

			private byte[] linkRelsData;

			private string rId;

			[LineNumberTable(new byte[] { 160, 100, 104, 103, 103 })]
			public ExcelExternalLink(byte[] linkData, byte[] linkRelsData)
				: base()
			{
				this.linkData = linkData;
				this.linkRelsData = linkRelsData;
			}

			public virtual byte[] getLinkData()
			{
				return linkData;
			}

			public virtual byte[] getLinkRelsData()
			{
				return linkRelsData;
			}

			public virtual string get_rId()
			{
				return rId;
			}

			public virtual void set_rId(string value)
			{
				rId = value;
			}

			[global::System.Security.SecurityCritical]
			[HideFromJava]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			{
				this.GetObjectData(p0, p1);
			}

			[HideFromJava]
			protected ExcelExternalLink(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		// An id paired with a URL; only the id can be changed after construction.
		[ImplementsAttribute(new string[] { "java.io.Serializable" })]
		[Serializable]
		public class HyperlinkData : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			private string id;

			private string url;

			[LineNumberTable(new byte[] { 170, 215, 104, 103, 103 })]
			public HyperlinkData(string id, string url)
				: base()
			{
				this.id = id;
				this.url = url;
			}

			public virtual string getId()
			{
				return id;
			}

			public virtual void setId(string id)
			{
				this.id = id;
			}

			public virtual string getUrl()
			{
				return url;
			}

			[global::System.Security.SecurityCritical]
			[HideFromJava]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			{
				this.GetObjectData(p0, p1);
			}

			[HideFromJava]
			protected HyperlinkData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		// One cached picture. targetName keeps the path as given, filename only its last segment,
		// and data the raw bytes; bitmapType 0 means the type is not known.
		[ImplementsAttribute(new string[] { "java.io.Serializable" })]
		[Serializable]
		public class PictData : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			private string filename;

			private string targetName;

			private int bitmapType;

			private byte[] data;

			private bool linked;

			public virtual byte[] getData()
			{
				return data;
			}

			// A stored non-zero type is returned as is. With type 0 and no '.' in the name, 0 is
			// returned. Otherwise TRAP.trap is called and the type is derived from the extension,
			// so "logo.png" yields the type for "png".
			[LineNumberTable(new byte[] { 169, 17, 104, 135, 110, 100, 103, 101 })]
			public virtual int getBitmapType()
			{
				if (bitmapType != 0)
				{
					return bitmapType;
				}
				int dotIndex = global::java.lang.String.instancehelper_lastIndexOf(filename, 46);
				if (dotIndex == -1)
				{
					return bitmapType;
				}
				global::net.obteren.env.TRAP.trap();
				return global::net.obteren.format.htm.HtmlImage.stringToTypeNoError(global::java.lang.String.instancehelper_substring(filename, dotIndex + 1));
			}

			public virtual string getTargetName()
			{
				return targetName;
			}

			[LineNumberTable(2370)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static byte[] accessData(global::net.obteren.document.DocHeader.PictData pict)
			{
				return pict.data;
			}

			public virtual string getFilename()
			{
				return filename;
			}

			// A type of 0 is read from the image bytes when possible; an IOException leaves it at
			// 0. "img/a.png" gives targetName "img/a.png" and filename "a.png"; a null name leaves
			// both null.
			[LineNumberTable(new byte[] { 157, 58, 99, 136, 131, 108, 179, 2, 225, 69, 103, 103, 103, 103, 119 })]
			public PictData(string filename, int bitmapType, byte[] data, bool isLink)
				: base()
			{
				if (bitmapType == 0)
				{
					try
					{
						bitmapType = global::net.obteren.env.image.ImageHandler.readBitmapHeader(data, 0, 72, 72).getFormat();
					}
					catch (global::java.io.IOException)
					{
					}
				}
				this.bitmapType = bitmapType;
				linked = isLink;
				this.data = data;
				targetName = filename;
				this.filename = ((filename != null) ? new global::java.io.File(filename).getName() : null);
			}

			// A linked SVG picture still reports false, so it is treated as not linked.
			[LineNumberTable(2460)]
			public virtual bool isLink()
			{
				return ((!linked || getBitmapType() == global::net.obteren.format.htm.HtmlImage.RENDER_SVG) ? 0 : 1) != 0;
			}

			[LineNumberTable(2370)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static string accessTargetName(global::net.obteren.document.DocHeader.PictData pict)
			{
				return pict.targetName;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(2370)]
			internal static string accessFilename(global::net.obteren.document.DocHeader.PictData pict)
			{
				return pict.filename;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(2370)]
			internal static string setFilenameOf(global::net.obteren.document.DocHeader.PictData pict, string value)
			{
				pict.filename = value;
				return value;
			}

			// Copies the fields by reference, so the byte array is shared with src.
			[LineNumberTable(new byte[] { 168, 245, 104, 108, 108, 108, 108, 108 })]
			public PictData(global::net.obteren.document.DocHeader.PictData src)
				: base()
			{
				this.filename = src.filename;
				this.targetName = src.targetName;
				this.bitmapType = src.bitmapType;
				this.data = src.data;
				this.linked = src.linked;
			}

			// True for the two compressed metafile types, using the same derived type as
			// getBitmapType.
			[LineNumberTable(new byte[] { 169, 31, 107, 44 })]
			public virtual bool isCompressedMetafile()
			{
				return ((getBitmapType() != global::net.obteren.format.htm.HtmlImage.BITMAP_EMZ && getBitmapType() != global::net.obteren.format.htm.HtmlImage.BITMAP_WMZ) ? 0 : 1) != 0;
			}

			public virtual void setData(byte[] data)
			{
				this.data = data;
			}

			[LineNumberTable(2484)]
			public override string toString()
			{
				return new java.lang.StringBuilder().append("PictureData: ").append(filename).toString();
			}

			// Two pictures are equal when their class, bitmap type and short filename match; the
			// bytes and targetName are not compared, which is why addPicture compares the bytes
			// itself.
			[LineNumberTable(new byte[] { 169, 70, 102, 147, 135, 112, 149 })]
			public override bool equals(object o)
			{
				if (this == o)
				{
					return true;
				}
				if (o == null || this.GetType() != o.GetType())
				{
					return false;
				}
				global::net.obteren.document.DocHeader.PictData pictData = (global::net.obteren.document.DocHeader.PictData)o;
				if (bitmapType != pictData.bitmapType)
				{
					return false;
				}
				if (!global::java.lang.String.instancehelper_equals(filename, pictData.filename))
				{
					return false;
				}
				return true;
			}

			// Built from the same two fields as equals, so equal pictures hash alike.
			[LineNumberTable(new byte[] { 169, 82, 108, 108 })]
			public override int hashCode()
			{
				return ((global::java.lang.String.instancehelper_hashCode(filename) * 31) + bitmapType);
			}

			// Marks the picture as linked and points it at a new target; the short filename is
			// unchanged.
			public virtual void setLinked(string targetName)
			{
				linked = true;
				this.targetName = targetName;
			}

			[global::System.Security.SecurityCritical]
			[HideFromJava]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			{
				this.GetObjectData(p0, p1);
			}

			[HideFromJava]
			protected PictData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.Random rnd;

		// Format code read by the is...Template methods and getTemplateFormatString;
		// setTemplateFormat also passes it to the theme.
		private int templateFormat;

		private int templateOfficeVersion;

		// Stored and returned as set; the default 0 is not read elsewhere in this class.
		private int charset;

		private int codepage;

		private int defaultTab;

		private int numPages;

		private bool facingPages;

		private bool mirrorMargins;

		private bool widowsOn;

		private bool formshade;

		private bool breakWrappedTables;

		private bool trackRevisions;

		private net.obteren.document.BoolProperty useIndentAsNumberingTabStop;

		private net.obteren.document.BoolProperty noColumnBalance;

		private net.obteren.document.IntProperty compatibilityMode;

		private net.obteren.document.BoolProperty doNotUseHTMLParagraphAutoSpacing;

		// Maps a list index to its entry, and each entry holds the id of a list in listMap.
		[Signature("Ljava/util/Map<Ljava/lang/Integer;Lnet/windward/document/ParaListIndex;>;")]
		private global::java.util.Map listIndexMap;

		// Highest list index in use; new indexes take this plus 1, and assign only raises it.
		private int maxListIndexInUse;

		// Maps a list id to its list definition.
		[Signature("Ljava/util/Map<Ljava/lang/Integer;Lnet/windward/document/ParaList;>;")]
		private global::java.util.Map listMap;

		// Highest list id in use; addImportList and addList with no id take this plus 1.
		private int maxListIdInUse;

		// Maps a lowercased list name to a list index.
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Integer;>;")]
		private global::java.util.Map namedListMap;

		// Maps a style id to its style; styleIndexMap below holds the same styles by number, and
		// the two are updated together by addStyle.
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/windward/document/ParaStyle;>;")]
		private global::java.util.Map styleMap;

		// Kept sorted so that addImportStyle can read the highest number with lastKey().
		[Signature("Ljava/util/TreeMap<Ljava/lang/Integer;Lnet/windward/document/ParaStyle;>;")]
		private global::java.util.TreeMap styleIndexMap;

		private global::net.obteren.document.LatentStyles latentStyles;

		// Colors numbered from 1 by position; 0 is reserved for the default color in getColor.
		[Signature("Ljava/util/List<Lnet/windward/document/RgbColor;>;")]
		private global::java.util.List colorTable;

		// Null means unset, which the isCalculated... getters read as false.
		private global::java.lang.Boolean bordersDoNotSurroundFooter;

		private global::java.lang.Boolean bordersDoNotSurroundHeader;

		private net.obteren.document.BoolProperty hyphenateAutomatic;

		private net.obteren.document.BoolProperty hyphenateNoCaps;

		private net.obteren.document.IntProperty hyphenateConsecutiveLines;

		private net.obteren.document.IntProperty hyphenateZone;

		// Each picture's position here is the index returned by addPicture and read by
		// getPicture(int).
		[Signature("Ljava/util/List<Lnet/windward/document/DocHeader$PictData;>;")]
		private global::java.util.List pictCache;

		[Signature("Ljava/util/List<Lnet/windward/document/DocHeader$ExcelExternalLink;>;")]
		private global::java.util.List externalLinks;

		[Signature("Ljava/util/List<Lnet/windward/document/DocHeader$EmbedData;>;")]
		private global::java.util.List embedCache;

		private string title;

		private string subject;

		private string keywords;

		private string author;

		private string description;

		private net.obteren.document.StringProperty masterTemplate;

		private string autoTagData;

		private int tagProcessorVersion;

		private net.obteren.document.StringProperty documentProtection;

		private net.obteren.document.element.ElementParaProps paraProps;

		// The document's default run properties, its (first) section and, for a spreadsheet,
		// its workbook.
		private net.obteren.document.element.ElementChar charProps;

		private net.obteren.document.element.ElementSection section;

		private net.obteren.document.element.excel.ElementWorkbook workbook;

		// Public and shared by reference with any header copied from this one.
		public net.obteren.document.Background background;

		private net.obteren.document.BoolProperty displayBackground;

		private bool someRtlContent;

		[Signature("Ljava/util/List<Lnet/windward/document/FontAttributes;>;")]
		private global::java.util.List fontList;

		// Number given to the next font added through addImportFont, which then increments it.
		private int nextFontNum;

		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/itextpdf/text/pdf/BaseFont;>;")]
		public global::java.util.Map embedFonts;

		private net.obteren.document.Theme theme;

		// Public and shared by reference with any header copied from this one.
		public net.obteren.document.ListWrapper allStructures;

		private net.obteren.format.pptx.Presentation presentation;

		private net.obteren.document.element.word.FootnoteProperty globalFootnotes;

		[Signature("Ljava/util/List<Lnet/windward/format/OfficeMLMacro;>;")]
		private global::java.util.List macros;

		[Signature("Ljava/util/List<Lnet/windward/document/DocHeader$BlindCopyFile;>;")]
		private global::java.util.List blindCopy;

		private static net.obteren.env.Logger log;

		// Counter behind nextPictNum, starting at 0 and copied by assign.
		private int picNum;

		// Number of z-order levels; getZorder multiplies it by 1024 to get the limit above which
		// zLevelCache is searched.
		private int numLevels;

		// Z-order values whose position plus 1 gives the layer number used by getZorder.
		[Signature("Ljava/util/List<Ljava/lang/Long;>;")]
		private global::java.util.List zLevelCache;

		// Shape types by name, copied shallowly by assign and emptied by close.
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/windward/format/drawingml/Picture$ShapeType;>;")]
		private global::java.util.Map shapeTypes;

		private net.obteren.document.ListBody footnotes;

		// Default style per style type, filled by getDefStyle and emptied by clearCache.
		[Signature("Ljava/util/HashMap<Ljava/lang/Integer;Lnet/windward/document/ParaStyle;>;")]
		private global::java.util.HashMap cacheDefaultStyle;

		// Creation time of the first header in a copy chain, since assign copies it from the
		// source.
		private global::java.util.Date now;

		private bool processedTags;
	}
}
