using System;
using System.Runtime.CompilerServices;
using javalangIllegalArgumentException = java.lang.IllegalArgumentException;
using javalangString = java.lang.String;
using javautilArrayList = java.util.ArrayList;
using javautilHashMap = java.util.HashMap;
using javautilIterator = java.util.Iterator;
using javautilList = java.util.List;
using javautilMap = java.util.Map;
using javautilregexMatcher = java.util.regex.Matcher;
using javautilregexPattern = java.util.regex.Pattern;
using netobterenenvTRAP = net.obteren.env.TRAP;
using netobterenenvxmlTinyReadDocument = net.obteren.env.xml.TinyReadDocument;
using netobterenenvxmlTinyReadHandler = net.obteren.env.xml.TinyReadHandler;
using netobterennetElement = net.obteren.document.element.Element;
using netobterennetElementAbsPosition = net.obteren.document.element.ElementAbsPosition;
using netobterennetElementworkbook = net.obteren.document.element.excel.ElementWorkbook;
using netobterennetElementWorksheet = net.obteren.document.element.excel.ElementWorksheet;
using netobterenformathtmHtmlImage = net.obteren.format.htm.HtmlImage;
using netobterenutilFileUtils = net.obteren.util.FileUtils;

namespace net.obteren.format
{
	public class OfficeZipParser : java.lang.Object
	{
		private const int TIME_CHECK_ITERATIONS = 1000;

		/// <summary>
		/// The [Content_Types].xml document of the ZIP.
		/// </summary>
		private net.obteren.env.xml.TinyDocument contentTypes;

		/// <summary>
		/// List of all files in the ZIP.
		/// </summary>
		private java.util.List/*<net.obteren.env.ZipReader.ZipFileContents>*/ allFiles;

		/// <summary>
		/// The relationships of the main part (document, presentation or workbook). </summary>
		private RelationshipsPart mainPartRelationships;

		/// <summary>
		/// The relationships for the current part we are parsing. </summary>
		private RelationshipsPart partRelationships;

		/// <summary>
		/// docs inner part Id </summary>
		private string docxFileId;

		/// <summary>
		/// docs inner part </summary>
		private java.util.Map/*<java.lang.String, net.obteren.document.PageHeader>*/ docxHeaders;

		/// <summary>
		/// File type: DOCX, PPTX, or XLSX.
		/// </summary>
		private int fileType;

		/// <summary>
		/// The relationships for the current drawing file we are parsing (slide specific, relationships to any embedded images/graphics). </summary>
		private RelationshipsPart drawRelationships;

		/// <summary>
		/// Filename from .rels file (where we are reading).
		/// </summary>
		private string entryFilename;

		private java.util.Map contentDefaults;

		/// <summary>
		/// The content types of the parts, by part name. </summary>
		private java.util.Map/*<java.lang.String, java.lang.String>*/ contentOverrides;

		private net.obteren.xmlreport.ReportProperties properties;

		/// <summary>
		/// The package relationships (_rels/.rels). </summary>
		private net.obteren.env.xml.TinyDocument rels;

		/// <summary>
		/// Logger
		/// </summary>
		private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(OfficeZipParser).TypeHandle));

		//
		// Reads an Excel/Word/PowerPoint file.
		//  @param fileType  the type of the file, 0 to determine it from the content types.
		//  @param in  the file to parse.
		//  @param properties  the report properties.
		//  @throws Exception
		//

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OfficeZipParser(int fileType, java.io.InputStream @in, net.obteren.xmlreport.ReportProperties properties)
		{
			// Every entry of the ZIP is read into memory once. All later lookups scan this list.
			allFiles = net.obteren.env.ZipReader.readAllFiles(@in);
			// When the ZIP lacks either file, getFileInputStream passes null to load.
			contentTypes = net.obteren.env.xml.TinyDocument.load(getFileInputStream("[Content_Types].xml"));
			rels = net.obteren.env.xml.TinyDocument.load(getFileInputStream("_rels\\.rels"));
			// Zero means "detect". Any other value is taken as given, without checking it against
			// the content types.
			if (fileType == 0)
				determineFileType();
			else
				this.fileType = fileType;
			// This is created here, before any part is parsed, so addHeader can store headers from
			// the first parse on.
			docxHeaders = new javautilHashMap();
			this.properties = properties;
		}

		/// <summary>
		/// Gets the contents of a file within the Office Zip.
		/// </summary>
		/// <param name="filename">Name (full path if subdir) of the file, eg, word/media/image1.png.
		/// </param>
		/// <returns>The file's contents as an array of bytes.  Null if filename not found. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getFile(string filename)
		{
			// Names are standardized before comparison. The rest of this class builds names with
			// backslashes, such as "_rels\\.rels", so the stored names appear to use that form.
			filename = net.obteren.util.FileUtils.standardize(filename);
			// This is a linear scan in ZIP order. With duplicate names, the first match wins.
			for (int i = 0; i < allFiles.size(); i++)
			{
                net.obteren.env.ZipReader.ZipFileContents zipFile = (net.obteren.env.ZipReader.ZipFileContents) allFiles.get(i);
				if (zipFile.getFilename().Equals(filename))
					return zipFile.getData();
			}
			return null;
		}


		/// <summary>
		/// Reads the relationships from the specified relationships file.
		/// 
		/// If the relationships can not be read, the error is logged and an empty object is returned.
		/// </summary>
		/// <param name="filename"> the relationships file name, eg "_rels/document.xml.rels". </param>
		/// <returns> the relationships. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual RelationshipsPart getAllRelationships(string filename)
		{
			try
			{
				return readRelationships(filename);
			}
			catch (net.obteren.env.xml.TinyException e)
			{
				log.warn("Reading relationships from file " + filename + "; Error: " + e.getMessage(), e);
				return new RelationshipsPart();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getFilenameFromRels(string type, string defaultName)
		{
			// The type is put straight into the XPath. Only the first matching relationship is
			// used.
			net.obteren.env.xml.TinyNode nd = rels.selectSingleNode("r", "http://schemas.openxmlformats.org/package/2006/relationships", new java.lang.StringBuilder().append("/r:Relationships/r:Relationship[@Type=\"").append(type).append("\"]").toString());
			if (!(nd is net.obteren.env.xml.TinyElement))
				return defaultName;
			string str = ((net.obteren.env.xml.TinyElement)nd).getAttribute("Target");
			if (str == null || str.Length <= 0)
				return defaultName;
			// The target is converted to the backslash form used for ZIP names, and any leading
			// separator is dropped. For example, "/word/document.xml" becomes
			// "word\\document.xml".
			str = str.Replace('/', '\\');
			if (str.StartsWith("\\", StringComparison.Ordinal))
				str = str.Substring(1);
			return str;
		}

		/// <summary>
		/// Closes the parser and frees the resources. If using the Parse method you MUST call this method when you are done with the object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			// Clearing releases the file contents. The parser cannot read files after this.
			allFiles.clear();
			if (partRelationships != null)
				partRelationships.clear();
			if (docxHeaders != null)
				docxHeaders.clear();
			if (drawRelationships != null)
				drawRelationships.clear();
		}

		/// <summary>
		/// Returns the full name of an office file stored in the Office Zip given its content type.
		/// </summary>
		/// <param name="contentType"> the content type of the file needed, eg "application/vnd.openxmlformats-package.relationships+xml". </param>
		/// <returns> the full name of the file in the Zip that is of that content type. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getPartNameFromContentType(string contentType)
		{
			// Returns the first override with this content type in map order. HashMap order is not
			// defined, so when several parts share a type, which one is returned is arbitrary.
			javautilIterator it = contentOverrides.entrySet().iterator();
			while (it.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
				if (((string)entry.getValue()).Equals(contentType))
					return (string)entry.getKey();
			}
			return null;
		}

		/// <summary>
		/// Returns the type of the input file.
		/// </summary>
		/// <returns> the type. </returns>
		public virtual int getFileType()
		{
			return fileType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getContentTypeFromPartFullName(string partName)
		{
			// Only overrides are consulted, so parts typed only through a Default extension give
			// null.
			return (string)contentOverrides.get(partName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getContentTypeFromPartialName(string endOfName)
		{
			endOfName = endOfName.Replace("\\", "/").Trim();
            // Leading dots and slashes are stripped, so "./xl/styles.xml" and "/xl/styles.xml"
            // both match as "xl/styles.xml".
            while (endOfName.Length > 0 && (endOfName[0] == '.' || endOfName[0] == '/'))
				endOfName = endOfName.Substring(1);
			javautilIterator it = contentOverrides.entrySet().iterator();
			while (it.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
				string str = ((string)entry.getKey()).Replace("\\", "/").Trim();
				if (str.EndsWith(endOfName, StringComparison.Ordinal))
				{
					// A match counts only at a path-segment boundary. "styles.xml" matches
					// "/xl/styles.xml" but not "/xl/mystyles.xml", and in that second case the
					// search moves on.
					int i = str.Length - endOfName.Length - 1;
					if (i < 0 || str[i] == '/')
						return (string)entry.getValue();
                    netobterenenvTRAP.trap();
				}
			}
			return null;
		}

		/// <summary>
		/// Orders positioned elements top to bottom, then left to right. </summary>
		internal class PptxPosComparator : java.lang.Object, java.util.Comparator/*<netobterennetElementAbsPosition>*/
		{
			/// <summary>
			/// Compares two positioned elements by their vertical, then their horizontal position.
			/// </summary>
			/// <param name="first"> the first object to be compared. </param>
			/// <param name="second"> the second object to be compared. </param>
			/// <returns> a negative integer, zero, or a positive integer as the
			/// 	first argument is less than, equal to, or greater than the
			///	second. </returns>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(object first, object second)
			{
				netobterennetElementAbsPosition o1 = (netobterennetElementAbsPosition)first;
				netobterennetElementAbsPosition o2 = (netobterennetElementAbsPosition)second;
				// Coordinates are subtracted, so the result could overflow for values far apart.
				// Equal Y values fall back to X.
				int i = o1.getYPos() - o2.getYPos();
				if (i != 0)
					return i;
				return o1.getXPos() - o2.getXPos();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private PptxPosComparator(OfficeZipParser outer)
			{
				thisOfficeZipParser = outer;
			}

			internal OfficeZipParser thisOfficeZipParser;

			public virtual java.util.Comparator thenComparing(java.util.Comparator other)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, other);
			}


			public virtual java.util.Comparator reversed()
			{
				return java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);
			}


			public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor, keyComparator);
			}


			public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor);
			}


			public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, keyExtractor);
			}


			public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, keyExtractor);
			}


			public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return java.util.Comparator.__nf585929e0bbd59de4c59f838(this, keyExtractor);
			}

			bool java.util.Comparator.equals(object obj)
			{
				return base.Equals(obj);
			}
		}


		/// <summary>
		/// Returns a list of all the filenames in the docx file.
		/// </summary>
		/// <returns> a list of all the filenames in the docx file. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual javautilList getAllFilenames()
		{
			javautilArrayList list = new javautilArrayList();
			for (int i = 0; i < allFiles.size(); i++)
			{
                net.obteren.env.ZipReader.ZipFileContents zipFile = (net.obteren.env.ZipReader.ZipFileContents) allFiles.get(i);
				list.add(zipFile.getFilename());
			}

			return list;
		}

		/// <summary>
		/// Returns the filename this class is parsing (full file name with path). </summary>
		/// <returns> the Filename this class is parsing (full file name with path). </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getEntryFilename()
		{
			return net.obteren.util.FileUtils.standardize(entryFilename);
		}

		/// <summary>
		/// Returns the current part relationship object.
		/// </summary>
		private RelationshipsPart getRelsPart()
		{
			return partRelationships == null ? mainPartRelationships : partRelationships;
		}

		/// <summary>
		/// Reads the relationships from the specified relationships file.
		/// </summary>
		/// <param name="filename"> the relationships file name, eg "_rels/document.xml.rels". </param>
		/// <returns> the relationships. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RelationshipsPart readRelationships(string filename)
		{
			return readRelationships(filename, null);
		}

		/// <summary>
		/// Returns an input stream over the contents of a file in the ZIP, or null if it is not available.
		/// </summary>
		/// <param name="filename"> the full name of the file in the ZIP.
		/// </param>
		/// <returns> an input stream </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.io.InputStream getFileInputStream(string filename)
		{
			byte[] data = getFile(filename);
			if (data != null)
			{
				return new java.io.ByteArrayInputStream(data);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Determines by looking at the content type what type of file we have.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void determineFileType()
		{
			// Spreadsheet types are tested first, then Word, then PowerPoint, and the first match
			// sets the type. Both Default and Override entries count. When none match, the assert
			// fails.
			if (contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default[@ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"]") != null || contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override[@ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"]") != null)
				fileType = net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSX;
			else if (contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default[@ContentType=\"application/vnd.ms-excel.sheet.macroEnabled.main+xml\"]") != null || contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override[@ContentType=\"application/vnd.ms-excel.sheet.macroEnabled.main+xml\"]") != null)
				fileType = net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSM;
			else if (contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default[@ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"]") != null || contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override[@ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"]") != null)
				fileType = net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCX;
			else if (contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default[@ContentType=\"application/vnd.ms-word.document.macroEnabled.main+xml\"]") != null || contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override[@ContentType=\"application/vnd.ms-word.document.macroEnabled.main+xml\"]") != null)
				fileType = net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCM;
			else if (contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default[@ContentType=\"application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml\"]") != null || contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override[@ContentType=\"application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml\"]") != null)
				fileType = net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_PPTX;
			else if (contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default[@ContentType=\"application/vnd.ms-powerpoint.presentation.macroEnabled.main+xml\"]") != null || contentTypes.selectSingleNode("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override[@ContentType=\"application/vnd.ms-powerpoint.presentation.macroEnabled.main+xml\"]") != null)
				fileType = net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_PPTM;
			else
                net.obteren.util.AssertException._assert(false);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void parse(IOfficeML hdlr)
		{
			hdlr.getDocument().getHeader().setTemplateFormat(fileType);
			// 8 and 12 are Word, 10 and 13 PowerPoint, 9 and 11 Excel, as set by
			// determineFileType. Any other value parses nothing but still normalizes the document.
			switch (fileType)
			{
				case 8 :
				case 12 :
					parseDocx(hdlr);
					break;
				case 10 :
				case 13 :
					parsePptx(hdlr);
					break;
				case 9 :
				case 11 :
					parseXlsx(hdlr);
					break;
			}
			hdlr.getDocument().normalize();
		}

		/// <summary>
		/// Process the parts for a DOCX document.
		/// </summary>
		/// <param name="hdlr"> the handler for the parser. </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseDocx(IOfficeML hdlr)
		{
			hdlr.getDocument().getHeader().getUseIndentAsNumberingTabStop().setValueNoDirty(true);
			// The content-type maps and the main relationships must be loaded before parseParts,
			// because parsePart matches ids against mainPartRelationships.
			readContentTypes();
			string str = getFilenameFromRels("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "word/document.xml");
			mainPartRelationships = readRelationships(net.obteren.format.OfficeMLParserBase.makeFullRelsFilename(str));
			// The order is deliberate: settings, fonts, theme, numbering and styles come before
			// headers and footers, and the main document comes last. The body can then resolve
			// everything it refers to.
			parseParts("application/vnd.openxmlformats-officedocument.extended-properties+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-package.core-properties+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.theme+xml", new OfficeMLParseTheme(this, hdlr.getTheme(), hdlr.getDocument(), hdlr.getProc()), null);
			parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml", hdlr, null);
			AddMacros(hdlr, "word\\");
			if (fileType == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCM)
				parseParts("application/vnd.ms-word.document.macroEnabled.main+xml", hdlr, str);
			else
				parseParts("application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml", hdlr, str);
			// What the template did not define (default fonts, the Normal style) is put in once all its parts are read.
			hdlr.getDocument().getHeader().headerComplete(true, net.obteren.xmlreport.ObriTro.getDefFontSize(hdlr.getProperties().get("word.version").intValue()));
		}

		/// <summary>
		/// Checks for a timeout every so many iterations. </summary>
		/// <param name="proc"> who to report the timeout too. </param>
		/// <param name="throttle"> </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int checkTimeoutThrottled(net.obteren.xmlreport.ProcessReport proc, int throttle)
		{
			if (proc == null)
				return throttle;
			return net.obteren.xmlreport.ProcessReport.checkTimeoutThrottled(proc, throttle);
		}

		/// <summary>
		/// Process the parts for a PPTX document.
		/// </summary>
		/// <param name="hdlr"> the handler for the parser. </param>
		/// <exception cref="TinyException"> </exception>
		/// <exception cref="IOException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parsePptx(IOfficeML hdlr)
		{
			readContentTypes();
			// The presentation relationships path is fixed and is not read from _rels/.rels.
			mainPartRelationships = readRelationships("ppt/_rels/presentation.xml.rels");

			net.obteren.document.Theme theme;
			net.obteren.format.pptx.PptxTheme pptxTheme;
			OfficeMLParseTheme pteh = new net.obteren.format.OfficeMLParseTheme(this, hdlr.getTheme(), hdlr.getDocument(), hdlr.getProc());
			parseParts("application/vnd.openxmlformats-officedocument.theme+xml", pteh, null);
			// Each parsed theme is copied into a PptxTheme for the presentation. The handler is
			// assumed to be a PptxParser.
			javautilIterator it = pteh.getThemes().iterator();
			while (it.hasNext())
			{
				theme = (net.obteren.document.Theme)it.next();
				pptxTheme = new net.obteren.format.pptx.PptxTheme();
				pptxTheme.assign(theme);
				((net.obteren.format.pptx.PptxParser)hdlr).getPresentationOn().addTheme(pptxTheme);
			}

			if (fileType == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_PPTM)
				parseParts("application/vnd.ms-powerpoint.presentation.macroEnabled.main+xml", hdlr, null);
			else
				parseParts("application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-package.core-properties+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.presentationml.tags+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.presentationml.tableStyles+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.presentationml.presProps+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.presentationml.viewProps+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml", hdlr, null);
			parseParts("application/vnd.ms-powerpoint.comments+xml", hdlr, null);
			AddMacros(hdlr, "ppt\\");
			// Slides are parsed after masters and layouts, so the slides can refer to them.
			parsePptxInnerSlides("application/vnd.openxmlformats-officedocument.presentationml.slide+xml", hdlr);
			/* It seems some relationships files are involved with masters and custom layouts, and these need to blind
			 * copied along with outselves for full support for design objects.*/
			net.obteren.document.DocHeader docHeader = hdlr.getDocument().getHeader();
			// Only tag, image, OLE and VML relationships of masters and layouts are copied. Other
			// types are ignored.
			blindCopySlideRelationshipFiles(docHeader, docHeader.getPresentation().getMastersBase(), "ppt/slideMasters");
			blindCopySlideRelationshipFiles(docHeader, docHeader.getPresentation().getLayoutsBase(), "ppt/slideLayouts");
			copyMetadataRelsToPresentation(docHeader.getPresentation());
			parseMedia(docHeader);
			parseTags(docHeader);
			parseFonts(docHeader.getPresentation());
			docHeader.headerComplete(true, net.obteren.xmlreport.ObriTro.getDefFontSize(hdlr.getProperties().get("word.version").intValue()));
			hdlr.getDocument().convertToParaBodies();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void blindCopySlideRelationshipFiles(net.obteren.document.DocHeader docHeader, java.util.List/*<net.obteren.format.pptx.SlideBase>*/ slideBases, string startingPath)
		{
			javautilIterator it1 = slideBases.iterator();
			while (it1.hasNext())
			{
				net.obteren.format.pptx.SlideBase slideBase = (net.obteren.format.pptx.SlideBase) it1.next();
				javautilIterator it2 = slideBase.getRelationshipsPart().iterator();
				while (it2.hasNext())
				{
					Relationship rel = (Relationship) it2.next();
					string typ = rel.getType();
                    switch (typ)
                    {
                        case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tags":
                        case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image":
                        case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject":
                        case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing":
                            blindCopy(rel, docHeader, startingPath);
                            break;
                    }
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void copyMetadataRelsToPresentation(net.obteren.format.pptx.Presentation pres)
		{
			javautilIterator it = mainPartRelationships.iterator();
			while (it.hasNext())
			{
				Relationship rel = (Relationship) it.next();
				// Only relationships whose target is exactly "metadata" are carried over.
				if (rel.getTarget().Equals("metadata"))
					pres.getRelationshipsPart().addRelationship(rel);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseMedia(net.obteren.document.DocHeader docHeader)
		{
			for (int i = 0; i < allFiles.size(); i++)
			{
                net.obteren.env.ZipReader.ZipFileContents zipFile = (net.obteren.env.ZipReader.ZipFileContents) allFiles.get(i);
				string name = zipFile.getFilename();
				 if (name.StartsWith("ppt\\media\\", StringComparison.Ordinal))
				 {
					// The picture key is the path without its extension. A name without a dot
					// makes LastIndexOf return -1, and Substring then throws.
					int dotIndx = name.LastIndexOf('.');
					string baseName = name.Substring(0, dotIndx);
					try
					{
						docHeader.addPicture(baseName, netobterenformathtmHtmlImage.stringToType(name.Substring(name.LastIndexOf('.'))), zipFile.getData(), false);
					}
					catch (javalangIllegalArgumentException e)
					{
						log.error("Unsupported image type in PPTX media: " + name, e);
					}
				}
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseTags(net.obteren.document.DocHeader docHeader)
		{
			for (int i = 0; i < allFiles.size(); i++)
			{
                net.obteren.env.ZipReader.ZipFileContents zipFile = (net.obteren.env.ZipReader.ZipFileContents) allFiles.get(i);
				string name = zipFile.getFilename();
				if (name.StartsWith("ppt\\tags\\", StringComparison.Ordinal))
					docHeader.addBlindCopyFile(name, zipFile.getData());
 			}
		}

		/// <summary>
		/// Finds the embedded fonts and adds them to the presentation.  Note that we need these so we can rewrite the Presentation plus inserted files.
		/// </summary>
		/// <param name="pres"> the presentation. </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseFonts(net.obteren.format.pptx.Presentation pres)
		{
			for (int i = 0; i < allFiles.size(); i++)
			{
                net.obteren.env.ZipReader.ZipFileContents zipFile = (net.obteren.env.ZipReader.ZipFileContents) allFiles.get(i);
				string name = zipFile.getFilename();
				if (name.StartsWith("ppt\\fonts\\", StringComparison.Ordinal))
				{
					// Substring(4) drops "ppt\\", leaving a path relative to ppt in slash form.
					// For example, "ppt\\fonts\\font1.fntdata" becomes "fonts/font1.fntdata",
					// which is then compared with the presentation relationship targets.
					name = name.Substring(4).Replace("\\", "/");
					javautilIterator it = mainPartRelationships.iterator();
					while (it.hasNext())
					{
						Relationship rel = (Relationship) it.next();
						if (rel.getTarget().Equals(name))
						{
							net.obteren.document.EmbeddedFont font = new net.obteren.document.EmbeddedFont(zipFile.getData(), name, rel.getId());
							pres.addEmbeddedFont(font);
						}
					}
				}                 
			}
		}


		/// <summary>
		/// Process the parts for a XLSX document.
		/// </summary>
		/// <param name="hdlr"> the handler for the parser. </param>
		/// <exception cref="TinyException"> </exception>
		/// <exception cref="IOException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseXlsx(IOfficeML hdlr)
		{
			readContentTypes();
			mainPartRelationships = readRelationships("xl/_rels/workbook.xml.rels");
			parseParts("application/vnd.openxmlformats-package.core-properties+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.theme+xml", new OfficeMLParseTheme(this, hdlr.getTheme(), hdlr.getDocument(), hdlr.getProc()), null);
			parseParts("application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.spreadsheetml.calcChain+xml", hdlr, null);
			if (fileType == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSM)
				parseParts("application/vnd.ms-excel.sheet.macroEnabled.main+xml", hdlr, null);
			else
				parseParts("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml", hdlr, null);
			parseParts("application/vnd.ms-excel.rdrichvaluestructure+xml", hdlr, null);
			parseParts("application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml", hdlr, null);
			parseParts("application/vnd.ms-excel.threadedcomments+xml", hdlr, null);
			netobterennetElementworkbook workbook = hdlr.getDocument().getHeader().getWorkbook();
			Relationship rel = mainPartRelationships.getRelationshipByType("http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections");
			if (rel != null)
			{
				// The connections target is relative to "xl/".
				string str = "xl/" + rel.getTarget();
				net.obteren.env.xml.TinyDocument doc = net.obteren.env.xml.TinyDocument.load(getFileInputStream(str));
				workbook.storeConnections(doc);
			}
			AddMacros(hdlr, "xl\\");

			// Each loop gets a fresh throttle counter. The timeout is checked only every
			// TIME_CHECK_ITERATIONS steps instead of on every step.
			int throttle = TIME_CHECK_ITERATIONS;
            javautilIterator it = mainPartRelationships.iterator();
			while (it.hasNext())
			{
				throttle = checkTimeoutThrottled(hdlr, throttle);
				// Pivot cache definitions are read from the workbook relationships before any
				// sheet is parsed. The pivot tables found on the sheets can then refer to caches
				// that already exist.
				processWorkbookRelationship((Relationship) it.next(), workbook);
			}

			throttle = TIME_CHECK_ITERATIONS;
			for (int i = 0; i < workbook.getNumSheets(); i++)
			{
				throttle = checkTimeoutThrottled(hdlr, throttle);
				string sheetId = workbook.getSheet(i).getId();
				// Each sheet's id is a workbook relationship id, and that relationship's target is
				// the worksheet part path relative to "xl/".
				string tgt = mainPartRelationships.getRelationship(sheetId).getTarget();
				((ExcelParser)hdlr).setSheetNumber(i);
				((ExcelParser)hdlr).beforeParseSheet();
				parsePart("/xl/" + tgt, "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml", hdlr);
				netobterennetElementWorksheet worksheet = ((net.obteren.format.xlsx.XlsxParser)hdlr).getSheetOn();

				// Only the file name is kept, so the worksheet's relationships file can be found
				// in "xl/worksheets/_rels".
				tgt = tgt.Substring(tgt.LastIndexOf('/') + 1);
                RelationshipsPart worksheetRelParts = readRelationships("xl/worksheets/_rels/" + tgt + ".rels");

				int throttle2 = TIME_CHECK_ITERATIONS;
				// Table parts are read by index until getTbPart returns null. The loop stops at
				// the first gap.
				for (int j = 0; ((net.obteren.format.xlsx.XlsxParser)hdlr).getSheetOn().getTbPart(j) != null; j++)
				{
					throttle2 = checkTimeoutThrottled(hdlr, throttle2);
					string rid = worksheet.getTbPart(j);
					// When the id or the sheet relationships are missing, tgt keeps its earlier
					// value. That value is the previous table's target, or the sheet's file name
					// for the first table.
					if (rid != null && worksheetRelParts != null)
						tgt = worksheetRelParts.getRelationship(rid).getTarget();
					// Only the file name of the target is kept and then rebased onto
					// "/xl/tables/". Any folder in the relationship target is ignored.
					tgt = tgt.Substring(tgt.LastIndexOf('/') + 1);
					tgt = "/xl/tables/" + tgt;
					parsePart(tgt, "application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml", hdlr);
				}

				if (worksheetRelParts != null)
				{
					throttle2 = TIME_CHECK_ITERATIONS;
                    javautilIterator it2 = worksheetRelParts.iterator();
					while (it2.hasNext())
					{
						throttle2 = checkTimeoutThrottled(hdlr, throttle2);
						processWorksheetRelationship((Relationship) it2.next(), workbook, worksheet);
					}
				}
			}
			// The cells of each sheet know their row and column, as a Word table's do once read.
			hdlr.getDocument().calculateTableRowCellIndexes();
		}

		/// <summary>
		/// Reads the default and override content types from [Content_Types].xml.
		/// </summary>
		/// <exception cref="TinyException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void readContentTypes()
		{
			net.obteren.env.xml.TinyDocument doc = net.obteren.env.xml.TinyDocument.load(getFileInputStream("[Content_Types].xml"));
			contentDefaults = new javautilHashMap();
			net.obteren.env.xml.TinyList tinylist = doc.selectNodes("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default");
			if (tinylist != null)
			{
				javautilIterator it = tinylist.iterator();
				while (it.hasNext())
				{
					net.obteren.env.xml.TinyElement el = (net.obteren.env.xml.TinyElement) it.next();
					contentDefaults.put(el.getAttribute("Extension"), el.getAttribute("ContentType"));
				}
			}
			contentOverrides = new javautilHashMap();
			tinylist = doc.selectNodes("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override");
			if (tinylist != null)
			{
				javautilIterator it = tinylist.iterator();
				while (it.hasNext())
				{
					net.obteren.env.xml.TinyElement el = (net.obteren.env.xml.TinyElement) it.next();
					contentOverrides.put(el.getAttribute("PartName"), el.getAttribute("ContentType"));
				}
			}
		}


		/// <summary>
		/// Adds any macros to the document header.
		/// </summary>
		/// <exception cref="TinyException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddMacros(IOfficeML hdlr, string officeFolder)
		{
			int throttle = TIME_CHECK_ITERATIONS;
			javautilIterator it = mainPartRelationships.iterator();
			while (it.hasNext())
			{
				throttle = checkTimeoutThrottled(hdlr, throttle);
				Relationship rel = (Relationship)it.next();
				if (rel.getType().Equals("http://schemas.microsoft.com/office/2006/relationships/vbaProject"))
				{
					// The macro target is relative to the office folder, for example "word\\" plus
					// "vbaProject.bin".
					string filename = officeFolder + rel.getTarget();
					byte[] buf = getFile(filename);

                    OfficeMLMacro macro = new net.obteren.format.OfficeMLMacro(rel.getTarget(), buf);
					hdlr.getDocument().getHeader().addMacro(macro);
					// The macro's relationships follow the usual "_rels" naming, for example
					// "word\\_rels\\vbaProject.bin.rels".
					filename = officeFolder + "_rels\\" + rel.getTarget() + ".rels";

					RelationshipsPart macroRels = readRelationships(filename);
					if (macroRels == null)
						continue;

					buf = getFile(filename);
					macro.setRelsFileContents(buf);
					int throttle2 = TIME_CHECK_ITERATIONS;
                    javautilIterator it2 = macroRels.iterator();
					while (it2.hasNext())
					{
						throttle2 = checkTimeoutThrottled(hdlr, throttle2);
						Relationship rel2 = (Relationship) it2.next();
						if (rel2.getType().Equals("http://schemas.microsoft.com/office/2006/relationships/wordVbaData"))
						{
							filename = officeFolder + rel2.getTarget();
							buf = getFile(filename);
							// Content-type overrides are keyed by a part name with a leading slash
							// and forward slashes.
							string type = "/" + filename.Replace('\\', '/');
							macro.addFile(new net.obteren.format.OfficeMLMacro.MacroFile(filename, buf, getContentTypeByPartName(type)));
						}
					}
				}
			}
		}


		/// <summary>
		/// Parses the slide files in slide number order.  After each slide is parsed, its positioned elements are moved
		/// back to where the new body elements of that slide began.
		/// </summary>
		/// <param name="contentType"> content type </param>
		/// <param name="handler"> the parse loader </param>
		/// <exception cref="TinyException"> </exception>
		/// <exception cref="IOException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parsePptxInnerSlides(string contentType, netobterenenvxmlTinyReadHandler handler)
		{
			net.obteren.env.xml.TinyList tinyList = getContentTypeElements(contentType);
			if (tinyList == null || tinyList.size() == 0)
				return;
			string[] slideNames = new string[tinyList.size()];

			int throttle = TIME_CHECK_ITERATIONS;
            javautilIterator iterator = tinyList.iterator();
            while(iterator.hasNext())
			{
				throttle = checkTimeoutThrottled(((net.obteren.format.pptx.PptxParser)handler).getProc(), throttle);
			    net.obteren.env.xml.TinyElement tinyElement  = (net.obteren.env.xml.TinyElement) iterator.next();
			    string str = tinyElement.getAttribute("PartName");
				int slideNumber = sanitizeFilename(str);
				// Slide numbers are used as 1-based indexes into an array first sized by the count of
				// slide parts. With three slide parts, slide3 lands in slot 2, and a slide4 grows
				// the array so it still gets a slot.
				netobterenenvTRAP.trap(slideNumber < 1);
				if (slideNumber < 1)
					continue;
				if (slideNumber > slideNames.Length)
					Array.Resize(ref slideNames, slideNumber);
				slideNames[slideNumber - 1] = str;
			}

			throttle = TIME_CHECK_ITERATIONS;
			// Walking the array rather than the content-type list parses slides in slide-number
			// order, whatever order [Content_Types].xml lists them in. A null slot means no part
			// had that number and is skipped.
			for (int i = 0; i < slideNames.Length; i++)
			{
				throttle = checkTimeoutThrottled(((net.obteren.format.pptx.PptxParser)handler).getProc(), throttle);
				string str = slideNames[i];
				netobterenenvTRAP.trap(str == null);
				if (str == null)
					continue;
				net.obteren.format.pptx.PptxParser pptxParser = (net.obteren.format.pptx.PptxParser) handler;
				// When adding a new slide mark where the count of body elements is so we can
				// move new slides only (we need the old body slides in the body later).
				int old_size = pptxParser.getDocument().getBody().size();
				parsePart(str, contentType, handler);
				java.util.ArrayList/*<netobterennetElement>*/ lst = new java.util.ArrayList/*<netobterennetElement>*/();
                int firstChangedIndex = -1;
				// Starting the iterator at old_size means only elements added by this slide are
				// looked at.
				java.util.ListIterator it = pptxParser.getDocument().getBody().listIterator(old_size);
				while (it.hasNext())
				{
					netobterennetElement element = (net.obteren.document.element.Element) it.next();
					if (element is net.obteren.document.element.ElementAbsPosition || element is net.obteren.document.element.drawing.ElementPptxConnectorShape)
					{
						if (firstChangedIndex == -1)
							firstChangedIndex = it.previousIndex();
						lst.add(element);
						// Elements are removed through the iterator itself. Changing the body list
						// directly while iterating would invalidate the iterator.
						it.remove();
					}
				}

			    if (lst.size() > 0)
			    {
			        // The positioned elements are put back as one block where the first of them
			        // was. The slide's other elements now follow that block, and the positioned
			        // elements keep their relative order.
			        pptxParser.getDocument().getBody().addAll(firstChangedIndex, lst); // Reinsert after we finish iterating!
			    }
			}
		}

		/// <summary>
		/// Takes a Relationship, and "blind copies" the matching file, inserting it into the doc header
		/// blind copy cache.  The target is a file in the DocSet (normally with a relative path), and
		/// we need to combine it up with the current path to get it right.
		/// </summary>
		/// <param name="rel"> the relationship to the file blind copies to the document header. </param>
		/// <param name="docHeader"> the document head which holds blind copy files and is written at the end of processing. </param>
		/// <param name="startPath"> the current path at the time of the relationship that we have to combine to it to get the
		/// absolute DocSet path.  Normally this will NOT be fully resolved. </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void blindCopy(Relationship rel, net.obteren.document.DocHeader docHeader, string startPath)
		{
            string fn = net.obteren.util.FileUtils.combine(startPath, rel.getTarget());
			// Each file is copied once. This test uses the combined name before the JPG extension
			// is corrected, so the later corrected name is not what gets checked.
			if (docHeader.getBlindCopyFiles().contains(fn))
				return;
            byte[] buf = getFile(fn);
            fn = net.obteren.format.OpenXmlOutputBuilder.correctJPGExtension(fn);
			docHeader.addBlindCopyFile(fn, buf);
			/*
			 * For the VML files, we also need the .rels file.  Note that the .rels file name is based
			 * on the vml file name
			 */
			javautilregexMatcher matcher = javautilregexPattern.compile("ppt/drawings/vmlDrawing(\\d+)\\.vml").matcher(fn);
			if (matcher.matches())
			{
				fn = javalangString.format("ppt/drawings/_rels/vmlDrawing%s.vml.rels", new object[]{ matcher.group(1) });
				buf = getFile(fn);
				if (buf != null)
					docHeader.addBlindCopyFile(fn, buf);
			}
		}

		/// <summary>
		/// Used when we parse the sheets.  Stop parsing sheets after a certain time (give a report). </summary>
		/// <param name="call"> who to report the timeout too. </param>
		/// <param name="throttle"> </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int checkTimeoutThrottled(IOfficeML call, int throttle)
		{
			if (call == null)
				return throttle;
			return checkTimeoutThrottled(call.getProc(), throttle);
		}

		/// <summary>
		/// Processes relationships elements direclty off the workbook relationships. </summary>
		/// <exception cref="Exception"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processWorkbookRelationship(Relationship rel, netobterennetElementworkbook workbook)
		{
			string type = rel.getType();
			if (type.EndsWith("relationships/pivotCacheDefinition", StringComparison.Ordinal))
			{
				// Workbook relationship targets are relative to "xl/".
				processPivotCachePart(rel.getId(), "xl/" + rel.getTarget(), workbook);
			}
		}

		/// <summary>
		/// Process the content for a pivot cache object. </summary>
		/// <param name="pivotCacheDefinitionId"> The id for the pivot cache definition. </param>
		/// <param name="pivotCachageDefinitionTarget"> The target for the pivot cache definition. </param>
		/// <param name="workbook"> The workbook  </param>
		/// <exception cref="Exception"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPivotCachePart(string pivotCacheDefinitionId, string pivotCachageDefinitionTarget, netobterennetElementworkbook workbook)
		{
            net.obteren.document.element.excel.PivotCache pivotCache = workbook.getPivotCacheByRId(pivotCacheDefinitionId);
            parsePart(pivotCachageDefinitionTarget, "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml", new net.obteren.format.xlsx.PivotParser(pivotCache));
            processPivotCacheRecords(pivotCachageDefinitionTarget, pivotCache);
		}

		/// <summary>
		/// Process relationshpis from a worksheet file.  These would include Pivot Tables.
		/// </summary>
		/// <param name="rel"> The relationship to process.  </param>
		/// <param name="worksheet"> The current worksheet. </param>
		/// <exception cref="Exception"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processWorksheetRelationship(Relationship rel, netobterennetElementworkbook workbook, netobterennetElementWorksheet worksheet)
		{
			string type = rel.getType();
			if (type.EndsWith("relationships/pivotTable", StringComparison.Ordinal))
			{
				// Drops the first two characters of the target, expected to be "..", and puts "xl"
				// in front. For example, "../pivotTables/pivotTable1.xml" becomes
				// "xl/pivotTables/pivotTable1.xml".
				processPivotTablePart(rel.getId(), "xl" + rel.getTarget().Substring(2), worksheet, workbook);
			}
		}

		/// <summary>
		/// Process the content for a pivot table object.
		/// </summary>
		/// <param name="pivotTableDefinitionId"> The id for the pivot table definition. </param>
		/// <param name="pivotTableDefinitionTarget"> The target for the pivot table definition. </param>
		/// <param name="worksheet"> The current worksheet </param>
        /// <param name="workbook"> The workbook. </param>
        /// <exception cref="TinyException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPivotTablePart(string pivotTableDefinitionId, string pivotTableDefinitionTarget, netobterennetElementWorksheet worksheet, netobterennetElementworkbook workbook)
		{
            net.obteren.document.element.excel.PivotTable pivotTable = new net.obteren.document.element.excel.PivotTable(pivotTableDefinitionId, getFile(pivotTableDefinitionTarget));
			worksheet.addPivotTable(pivotTable);
			processPivotTableRelationships(pivotTableDefinitionTarget, pivotTable, workbook);
		}

        /// <summary>
        /// Process pivot table relationships.
        /// </summary>
        /// <param name="pivotTableDefinitionTarget">The target for the pivot table definition.</param>
        /// <param name="pivotTable">The pivot table.</param>
        /// <param name="workbook">The workbook.</param>
        /// <exception cref="TinyException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPivotTableRelationships(string pivotTableDefinitionTarget, net.obteren.document.element.excel.PivotTable pivotTable, netobterennetElementworkbook workbook)
		{
			int index = pivotTableDefinitionTarget.LastIndexOf('/');
			string filename = pivotTableDefinitionTarget.Substring(index + 1);
			// The relationships file is looked for only in "xl/pivotTables/_rels", whatever folder
			// the definition was in.
			string rel_filename = "xl/pivotTables/_rels/" + filename + ".rels";
			RelationshipsPart relationshipsPart = readRelationships(rel_filename);
			if(relationshipsPart == null)
				return;

            javautilIterator it = relationshipsPart.iterator();
			while (it.hasNext())
			{
				processPivotTableRelationship((Relationship)it.next(), pivotTable, workbook);
			}
		}

		/// <summary>
		/// Processes a pivot table relationship.
		/// </summary>
		/// <param name="rel"> A relationship </param>
		/// <param name="pivotTable"> The pivot table </param>
		/// <param name="workbook"> The workbook. </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPivotTableRelationship(Relationship rel, net.obteren.document.element.excel.PivotTable pivotTable, netobterennetElementworkbook workbook)
		{
			string type = rel.getType();
		 	if (type.EndsWith("relationships/pivotCacheDefinition", StringComparison.Ordinal))
			{
				pivotTable.setCacheTarget(rel.getTarget());
			}
		}

	
		/// <summary>
		/// Processes the pivot cache records.
		/// </summary>
		/// <param name="pivotCacheDefinitionTarget"> the file name of the pivot cache </param>
		/// <param name="pivotCache"> the pivot cache.  </param>
		/// <exception cref="Exception"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPivotCacheRecords(string pivotCacheDefinitionTarget, net.obteren.document.element.excel.PivotCache pivotCache)
		{
			int index = pivotCacheDefinitionTarget.LastIndexOf('/');
			string filename = pivotCacheDefinitionTarget.Substring(index + 1);
			// The relationships file for "xl/pivotCache/pivotCacheDefinition1.xml" is
			// "xl/pivotCache/_rels/pivotCacheDefinition1.xml.rels".
			string rel_filename = "xl/pivotCache/_rels/" + filename + ".rels";
            RelationshipsPart relationshipsPart = readRelationships(rel_filename);

			if(relationshipsPart == null)
				return;
            javautilIterator it = relationshipsPart.iterator();
			while (it.hasNext())
			{
				processPivotCacheRelationship((Relationship)it.next(), pivotCache);
			}
		}

		/// <summary>
		/// Processes the pivot cache relationship.
		/// </summary>
		/// <exception cref="Exception"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPivotCacheRelationship(Relationship rel, net.obteren.document.element.excel.PivotCache pivotCache)
		{
			string type = rel.getType();
			if (type.EndsWith("relationships/pivotCacheRecords", StringComparison.Ordinal))
			{
				// Pivot cache record targets are relative to the "xl/pivotCache" folder.
				processPivotCacheRecordsPart(rel.getId(), "xl/pivotCache/" + rel.getTarget(), pivotCache);
			}
		}

		/// <summary>
		/// Processes the pivot cache records part.
		/// </summary>
		/// <param name="pivotCacheRecordsId"> The id for the pivot cache records </param>
		/// <param name="pivotCacheRecordsTarget"> The target for the pivot cache records </param>
		/// <param name="pivotCache"> the pivot cache.  </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPivotCacheRecordsPart(string pivotCacheRecordsId, string pivotCacheRecordsTarget, net.obteren.document.element.excel.PivotCache pivotCache)
		{
			net.obteren.document.element.excel.PivotCacheRecords pivotCacheRecords = new net.obteren.document.element.excel.PivotCacheRecords(pivotCacheRecordsId, getFile(pivotCacheRecordsTarget));
			pivotCache.addRecords(pivotCacheRecords);
		}

		/// <summary>
		/// Get a content type based upont the supplied part name, or null if no match.
		/// </summary>
		/// <param name="partName"> the full part name, eg "/ppt/slides/slide2.xml". </param>
		/// <returns> the content type, or null if that part name is not found. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getContentTypeByPartName(string partName)
		{
			net.obteren.env.xml.TinyElement el = (net.obteren.env.xml.TinyElement) contentTypes.selectSingleNode("ct",
				"http://schemas.openxmlformats.org/package/2006/content-types",
					"/ct:Types/ct:Override[@PartName=\"" + partName + "\"]");
			if (el == null)
				return null;
			return el.getAttribute("ContentType");
		}


		/// <summary>
		/// Reports any unsupported Office features of a relationship element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void verifyOfficeSupportForRelationships(net.obteren.env.xml.TinyElement nd, IOfficeML locator)
		{
			// Without a handler there is nowhere to report to, so the check is skipped.
			if (locator == null)
				return;
			javautilHashMap map = new javautilHashMap();
			net.obteren.env.xml.TinyAttribute[] attrs = nd.getAllAttributes();
			for (int i = 0; i < attrs.Length; i++)
			{
				net.obteren.env.xml.TinyAttribute attr = attrs[i];
				((javautilMap)map).put(attr.getQualifiedName(), attr.getValue());
			}
            net.obteren.xmlreport.errorhandling.officefeature.OfficeFeatureSupportHandler.checkUnsupportedFeature(nd.getQualifiedName(), map,
					java.util.Collections.singletonList("Relationships"), locator.getDocument(), locator.getProc());
		}

		/// <summary>
		/// Reads the relationships from the specified relationships file.
		/// </summary>
		/// <param name="filename"> the relationships file name, eg "_rels/document.xml.rels". </param>
		/// <param name="locator"> the handler used to report timeouts and unsupported features, or null. </param>
		/// <returns> the relationships. </returns>
		/// <exception cref="TinyException"> if unable to read the file. </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RelationshipsPart readRelationships(string filename, IOfficeML locator)
		{
			// A missing file gives an empty result, not null. Callers' null checks therefore never
			// trigger for a missing file, and an unreadable file still throws TinyException.
			RelationshipsPart relationshipspart = new RelationshipsPart();
			java.io.InputStream inputstream = getFileInputStream(filename);
			if (inputstream == null)
				return relationshipspart;
			net.obteren.env.xml.TinyDocument document = net.obteren.env.xml.TinyDocument.load(inputstream);
			net.obteren.env.xml.TinyList tinylist = document.selectNodes("rel", "http://schemas.openxmlformats.org/package/2006/relationships", "/rel:Relationships/rel:Relationship");
			if (tinylist != null)
			{
				int i = TIME_CHECK_ITERATIONS;
				javautilIterator iterator = tinylist.iterator();
				while (iterator.hasNext())
				{
					// The locator may be null. In that case no timeout is checked and the throttle
					// value is returned as it was.
					i = checkTimeoutThrottled(locator, i);
					net.obteren.env.xml.TinyElement nd = (net.obteren.env.xml.TinyElement)iterator.next();
					verifyOfficeSupportForRelationships(nd, locator);
				    relationshipspart.addRelationship(
                        new net.obteren.format.Relationship(nd.getAttribute("Id"),
                            nd.getAttribute("Type"), nd.getAttribute("Target"), nd.getAttribute("TargetMode")));
				}
			}

			return relationshipspart;
		}

		/// <summary>
		/// Gets the content type elements for a content type, the overrides if there are any, otherwise the defaults.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private net.obteren.env.xml.TinyList getContentTypeElements(string contentType)
		{
			// Override entries take precedence. Default entries are read only when no part has an
			// override for this content type.
			net.obteren.env.xml.TinyList tinylist = contentTypes.selectNodes("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Override[@ContentType=\"" + contentType + "\"]");
			if (tinylist != null && tinylist.size() > 0)
			    return tinylist;
			net.obteren.env.xml.TinyList tinylist2 = contentTypes.selectNodes("ct", "http://schemas.openxmlformats.org/package/2006/content-types", "/ct:Types/ct:Default[@ContentType=\"" + contentType + "\"]");
			return tinylist2;
		}

		/// <summary>
		/// Parses the parts (such as theme) that appear in all office documents (excel, word, and powerpoint).
		/// </summary>
		/// <param name="contentType"> content type </param>
		/// <param name="hdlr"> the parse handler. </param>
		/// <param name="defaultPartName"> default part name (null if none) of the file to parse (used if no partName). </param>
		/// <exception cref="TinyException"> </exception>
		/// <exception cref="IOException">  </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseParts(string contentType, net.obteren.env.xml.TinyReadHandler hdlr, string defaultPartName)
		{
			net.obteren.env.xml.TinyList tinylist = getContentTypeElements(contentType);
			if (tinylist == null || tinylist.size() == 0)
				return;
            int throttle = TIME_CHECK_ITERATIONS;
            javautilIterator iterator = tinylist.iterator();

			while (iterator.hasNext())
			{
				throttle = checkTimeoutThrottled(hdlr is IOfficeML ? (IOfficeML)hdlr : null, throttle);
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				string str = tinyElement.getAttribute("PartName");
				// An entry without a PartName falls back to defaultPartName. When there is no
				// default it is skipped. Default entries usually carry only an Extension, so they
				// reach this path.
				if (str == null || str.Length == 0)
				{
					if (defaultPartName == null)
						continue;
					str = defaultPartName;
				}
				// Glossary parts are skipped, so their content is never parsed into the document.
				// The check ignores case.
				if (str.ToLower().Contains("word/glossary/")) 
					continue;
				parsePart(str, contentType, hdlr);
			}
		}

		/// <summary>
		/// Parses a part, after reading its relationships.
		/// </summary>
		/// <param name="partName"> name of the file being parsed. </param>
		/// <param name="contentType"> content type to be parsed. </param>
		/// <param name="handler"> the partial parser/handler to receive the content.  </param>
		/// <exception cref="TinyException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parsePart(string partName, string contentType, net.obteren.env.xml.TinyReadHandler handler)
		{
			IOfficeML locator = null;
			if (handler is IOfficeML)
				locator = (IOfficeML)handler;
			if (handler is OfficeMLParserBase)
				((OfficeMLParserBase)handler).setContentType(contentType);

			partName = partName.Trim();
			if (partName.StartsWith("/", StringComparison.Ordinal))
				partName = partName.Substring(1).Trim();

			// This is reset for every part, so a part that is not a direct target of the main
			// relationships gets an empty id instead of the previous part's id. addHeader stores
			// headers under this id.
			docxFileId = "";
            javautilIterator iterator = mainPartRelationships.iterator();
			string target;
			while (iterator.hasNext())
			{
				net.obteren.format.Relationship relationship = (net.obteren.format.Relationship)iterator.next();
				// Main-part relationship targets are relative to the main part's folder. The
				// folder prefix ("xl/", "word/" or "ppt/") is chosen by file type so the target
				// matches the part name, which has had its leading slash removed.
				if (fileType == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSX || fileType == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSM)
					target = "xl/" + relationship.getTarget();
				else if (fileType == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCX || fileType == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCM)
					target = "word/" + relationship.getTarget();
				else
					target = "ppt/" + relationship.getTarget();
                if (partName.Equals(target))
				{
					docxFileId = relationship.getId();
					break;
				}
			}

			int slash = partName.LastIndexOf('/');
			if (slash == -1)
				slash = partName.LastIndexOf('\\');
            netobterenenvTRAP.trap(slash == -1);
			// The relationships file sits in a "_rels" folder beside the part. For example,
			// "word/header1.xml" gives "word/_rels/header1.xml.rels". If the name has no slash,
			// slash stays at -1 and the result is "_rels/" plus the whole name.
			string relsFilename = partName.Substring(0, slash + 1) + "_rels/" + partName.Substring(slash + 1) + ".rels";

            // These relationships must be loaded before the part is parsed, because the handler
            // resolves ids through getPartRelationship while it parses.
            partRelationships = readRelationships(relsFilename, locator);
            if(partRelationships != null)
            {
                javautilIterator relationshipIterator = partRelationships.iterator();
                while(relationshipIterator.hasNext())
                {
                    Relationship relationship = (Relationship)relationshipIterator.next();
                    string typ = relationship.getType();
                    if(typ.Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing"))
                        handleDrawingRelationship(relationship, handler);
                    else if(properties.getBoolean("use.embedded-fonts") && typ.Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/font") && handler is net.obteren.format.docx.DocxParser)
                        handleFontRelationship(relationship, ((net.obteren.format.docx.DocxParser) handler));
                }
            }
			// entryFilename is set only after the drawing handling above.
			// handleDrawingRelationship also sets entryFilename, so this order leaves the part's
			// own name in place while the part is parsed.
			entryFilename = partName;
			net.obteren.env.xml.TinyReadDocument.parse(getFileInputStream(partName), handler);
			// Clearing this makes getRelsPart fall back to the main part's relationships between
			// parts.
			partRelationships = null;
		}

		/// <summary>
		/// Returns the slide number in a slide part name, eg 2 for "/ppt/slides/slide2.xml".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int sanitizeFilename(string partName)
		{
			// Takes the digits between the last "slide" and the last ".xml", so
			// "/ppt/slides/slide12.xml" gives 12. A part name without a number there makes
			// parseInt throw rather than return a default.
			int start = partName.LastIndexOf("slide", StringComparison.Ordinal);
			int end = partName.LastIndexOf(".xml", StringComparison.Ordinal);
			string number = partName.Substring(start + 5, end - (start + 5));
			return java.lang.Integer.parseInt(number);
		}

		/// <summary>
		/// Parses the drawing file a worksheet relates to, reading the drawing's own relationships first.
		/// </summary>
		/// <param name="rel"> the drawing relationship </param>
		/// <param name="handler"> the parser for the worksheet </param>
		/// <exception cref="IOException"> </exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void handleDrawingRelationship(Relationship rel, net.obteren.env.xml.TinyReadHandler handler)
		{
			// Drawing targets are relative to the worksheet folder. For example,
			// "../drawings/drawing1.xml" combines to a path under "xl/drawings".
			string filename = netobterenutilFileUtils.combine("xl/worksheets", rel.getTarget());
			int last = filename.LastIndexOf('/');
			netobterenenvTRAP.trap(last == -1);
			string drawingRelFile = filename.Substring(0, last + 1) + "_rels/" + filename.Substring(last + 1) + ".rels";
			drawRelationships = readRelationships(drawingRelFile);
			// While the drawing is parsed, the handler sees the drawing content type. The
			// worksheet's content type is restored afterwards, so the rest of the sheet is parsed
			// as a worksheet.
			ContentTypeSaver ctSv = new ContentTypeSaver(handler).replace("application/vnd.openxmlformats-officedocument.drawing+xml");
			entryFilename = filename;
            ((net.obteren.format.xlsx.XlsxParser) handler).relationshipDrawing = rel;
			netobterenenvxmlTinyReadDocument.parse(getFileInputStream(filename), handler);
            ((net.obteren.format.xlsx.XlsxParser)handler).relationshipDrawing = null;
			ctSv.restore();
		}

		/// <summary>
		/// Processes the font relationship for a Word document
		/// </summary>
		/// <param name="rel">The relationship that reference the font</param>
		/// <param name="hdlr">The parser</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void handleFontRelationship(Relationship rel, net.obteren.format.docx.DocxParser hdlr)
        {
            string filename = netobterenutilFileUtils.combine("word", rel.getTarget());
            byte[] content = getFile(filename);
            hdlr.addEmbedFont(rel.getId(), content, rel.getTarget());
        }


		/// <summary>
		/// Used by the DOCX Parser ***ONLY.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual net.obteren.document.PageHeader getHeader(string key)
		{
			return (net.obteren.document.PageHeader) docxHeaders.get(key);
		}

		/// <summary>
		/// Used by the DOCX Parser ***ONLY.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addHeader(net.obteren.document.PageHeader hdr)
		{
			// The header is stored under the relationship id of the part being parsed, as set by
			// parsePart.
			docxHeaders.put(docxFileId, hdr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Relationship getPartRelationshipByType(string type)
		{
			return getRelsPart().getRelationshipByType(type);
		}



		/// <summary>
		/// Get a relationship by the ID in the Part file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Relationship getPartRelationship(string key)
		{
			return getRelsPart().getRelationship(key);
		}


		/// <summary>
		/// Get a relationship by the ID in the Drawing file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Relationship getDrawRelationships(string key)
		{
			// Valid only after a drawing has been handled. Before that, drawRelationships is null.
			return drawRelationships.getRelationship(key);
		}

		/// <summary>
		/// Parses each part of the content type and adds it to the blind copy files.
		/// </summary>
		/// <param name="contentType"> content type </param>
		/// <param name="handler"> the parse loader </param>
		/// <param name="defaultPartName"> default part name (null if none), used if an element has no part name. </param>
		/// <exception cref="TinyException"> </exception>
		/// <exception cref="IOException"> </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ParseInnerFileAndBlindCopy(string contentType, netobterenenvxmlTinyReadHandler handler, string defaultPartName)
		{
			net.obteren.env.xml.TinyList tinylist = getContentTypeElements(contentType);
			if (tinylist == null || tinylist.size() == 0)
				return;
            net.obteren.format.pptx.PptxParser p = (net.obteren.format.pptx.PptxParser) handler;

            int throttle = TIME_CHECK_ITERATIONS;
            javautilIterator iterator = tinylist.iterator();
			while (iterator.hasNext())
			{
				throttle = checkTimeoutThrottled(p.getProc(), throttle);
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				string partName = tinyElement.getAttribute("PartName");
				if (partName == null || partName.Length == 0)
				{
					if (defaultPartName == null)
						continue;
					partName = defaultPartName;
				}

				// word files glossary/document.xml conflicts with our wrapper file name, so
				// bypass blind copying it.
				if (partName.ToLower().IndexOf("word/glossary/", StringComparison.Ordinal) != -1)
					continue;
				parsePart(partName, contentType, handler);
                // Each part is added to the blind copy files after it is parsed, with its bytes
                // read unchanged from the ZIP.
                p.getDocument().getHeader().addBlindCopyFile(partName, getFile(partName));
			}
		}
	}
}
