/*
 * Builds a PPTX package from a laid-out document by writing zip entries as the document's elements
 * are visited. The constructor writes the package-level parts first: root relationships, app and
 * core properties, the optional tag and data parts, presentation properties, pictures, layouts,
 * themes, masters and pass-through files. After that, buildSection starts each slide from its
 * template slide, and the table, text box, picture, connector and chart callbacks add shapes to
 * the current shape tree. Everything for the slide in progress (its XML, its relationships, the
 * shape-tree map, the current paragraph and run, the shape id counters) lives in fields and is
 * flushed by finishSlide when the next section starts or at close. close must be the last call: it
 * writes the presentation part, flushes the final slide and writes [Content_Types].xml from the
 * overrides gathered along the way.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.util;
using java.util.regex;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.image;
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.xmlreport;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// Receives one build callback per document element and turns it into PresentationML. It relies
	/// on inherited members such as zipWriter, contentTypes, filesWritten, arrCharts, proc and
	/// docHdr, and its callbacks assume buildSection has already set up a slide.
	/// </summary>
	public class PptxOutputBuilder : OpenXmlOutputBuilder
	{
		private static readonly Logger log = Logger.getLogger(typeof(PptxOutputBuilder));

		/// <summary>
		/// Exposes the relationships namespace declaration (prefix "r") under a second name; it
		/// returns the same instance as relNamespace.
		/// </summary>
		[HideFromJava]
		public static TinyAttribute relLinkerNamespace => relNamespace;

		/// <summary>
		/// This and the namespace fields after it are the prefix/URI pairs that addCommonNamespaces
		/// declares on each slide root where they are missing.
		/// </summary>
		internal static readonly TinyAttribute relNamespace = new TinyAttribute("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");

		internal static readonly TinyAttribute dmlNamespace = new TinyAttribute("xmlns:a", "http://schemas.openxmlformats.org/drawingml/2006/main");

		internal static readonly TinyAttribute pNamespace = new TinyAttribute("xmlns:p", "http://schemas.openxmlformats.org/presentationml/2006/main");

		internal static readonly TinyAttribute p14Namespace = new TinyAttribute("xmlns:p14", "http://schemas.microsoft.com/office/powerpoint/2010/main");

		internal static readonly TinyAttribute a14Namespace = new TinyAttribute("xmlns:a14", "http://schemas.microsoft.com/office/drawing/2010/main");

		internal static readonly TinyAttribute a16Namespace = new TinyAttribute("xmlns:a16", "http://schemas.microsoft.com/office/drawing/2014/main");

		internal static readonly TinyAttribute mcNamespace = new TinyAttribute("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");

		internal static readonly TinyAttribute p15Namespace = new TinyAttribute("xmlns:p15", "http://schemas.microsoft.com/office/powerpoint/2012/main");

		internal static readonly TinyAttribute p16Namespace = new TinyAttribute("xmlns:p16", "http://schemas.microsoft.com/office/powerpoint/2015/main");

		internal static readonly TinyAttribute thm15Namespace = new TinyAttribute("xmlns:thm15", "http://schemas.microsoft.com/office/thememl/2012/main");

		internal static readonly TinyAttribute adecNamespace = new TinyAttribute("xmlns:adec", "http://schemas.microsoft.com/office/drawing/2017/decorative");

		internal static readonly TinyAttribute ahypNamespace = new TinyAttribute("xmlns:ahyp", "http://schemas.microsoft.com/office/drawing/2018/hyperlinkcolor");

		internal static readonly TinyAttribute asvgNamespace = new TinyAttribute("xmlns:asvg", "http://schemas.microsoft.com/office/drawing/2016/SVG/main");

		internal static readonly TinyAttribute vNamespace = new TinyAttribute("xmlns:v", "urn:schemas-microsoft-com:vml");

		/// <summary>
		/// Package-level relationships written as _rels/.rels. They point the package at
		/// docProps/app.xml, docProps/core.xml and ppt/presentation.xml, which writeAppXml,
		/// writeCoreXml and close produce under those paths.
		/// </summary>
		private const string relsFile = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
		                                "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">\n" +
		                                "\t<Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties\" Target=\"docProps/app.xml\"/>\n" +
		                                "\t<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties\" Target=\"docProps/core.xml\"/>\n" +
		                                "\t<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"ppt/presentation.xml\"/>\n" +
		                                "</Relationships>";

		/// <summary>
		/// Template for the extension list that applyGridToTable attaches to each generated
		/// a:gridCol. It is parsed once, and every use duplicates it and overwrites the colId val,
		/// so this shared instance itself is not changed.
		/// </summary>
		private static readonly TinyElement GRID_COL_EXT_LST = TinyDocument.loadFromUtf8String(
			"<a:extLst xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\">\n" +
			"\t<a:ext uri=\"{9D8B030D-6E8A-4147-A177-3AD203B41FA5}\">\n" +
			"\t\t<a16:colId\n xmlns:a16=\"http://schemas.microsoft.com/office/drawing/2014/main\" val=\"0\"/>\n" +
			"\t</a:ext>\n" +
			"</a:extLst>"
		).getRootElement();

		// block size for XML entries (otherwise O15 gets way too slow).
		private const int VAR_BLK_SIZE = 64000;

		/// <summary>
		/// Source document. Its header supplies the presentation, pictures, layouts, themes and
		/// masters used throughout.
		/// </summary>
		private Document wrSrcDoc;

		/// <summary>
		/// Raised by finish when the zip writer cannot be completed; the other write paths wrap
		/// their failures in ObterenRuntimeException instead.
		/// </summary>
		[Serializable]
		internal class PptxFileException : ObterenRuntimeException
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public PptxFileException()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public PptxFileException(string message) : base(message)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public PptxFileException(string message, Exception cause) : base(message, cause)
			{
			}

			[HideFromJava]
			protected PptxFileException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Message shared by the wrapped IO and XML exceptions thrown while writing entries.
		/// </summary>
		private const string EX_MSG = "Error writing PPTX output file.";

		/// <summary>
		/// Template slide of the section being written. Text handling reads its relationships to
		/// map the template's rIds into slideRels.
		/// </summary>
		private SlideNormal slideOn = null;

		/// <summary>
		/// Root p:sld element of the slide being built. It is written as ppt/slides/slideN.xml by
		/// finishSlide.
		/// </summary>
		private TinyElement ndSld;

		/// <summary>
		/// Stays true until buildSection has set up a slide, so the first finishSlide call has
		/// nothing to flush.
		/// </summary>
		private bool isFirstSlide = true;

		/// <summary>
		/// Zip file name of the current slide, for example "slide3.xml" for the third section with
		/// a template slide.
		/// </summary>
		private string slideFilenameOn;

		/// <summary>
		/// Count of slides started so far; the count is incremented before naming, so slides are
		/// numbered from 1.
		/// </summary>
		private int numSlides = 0;

		/// <summary>
		/// Layout documents generated by the constructor, in the order the presentation lists its
		/// layouts.
		/// </summary>
		private List ndlsLayouts = new ArrayList();

		/// <summary>
		/// Next cNvPr id for pictures, text boxes and connectors on the current slide; finishSlide
		/// sets it back to 2 for each new slide.
		/// </summary>
		private int shapeCount = 2;

		/// <summary>
		/// Shape tree element that new shapes are appended to; processSpTreeOn switches it between
		/// the slide root and group shapes.
		/// </summary>
		private TinyElement spTreeOn;

		/// <summary>
		/// Maps a ShapeTree id (as Integer) to the element created for it on the current slide.
		/// buildSection clears it and registers the root, and processSpTreeOn adds group shapes so
		/// that each group is created once per slide.
		/// </summary>
		private Map spTrees = new HashMap();

		/// <summary>
		/// Paragraph element currently being filled by processTxBody.
		/// </summary>
		private TinyElement ndP = null;

		/// <summary>
		/// Run element currently being filled; text, tabs and hyperlinks are added to it.
		/// </summary>
		private TinyElement ndR = null;

		/// <summary>The text box being written, while its body is written.</summary>
		private ElementTextbox textboxOn = null;

		/// <summary>The hyperlink the text being written is in.</summary>
		private ElementLink linkOn = null;

		/// <summary>The run that follows the start of the hyperlink, written when the link ends.</summary>
		private ElementChar endLinkChar = null;

		/// <summary>The run whose properties the run being written has.</summary>
		private ElementChar charOn = null;

		/// <summary>
		/// True between buildTable and buildTableEnd. While it is set, pictures take their position
		/// from the current cell, and shape-tree resolution can fall back to the table.
		/// </summary>
		private bool inTable = false;

		/// <summary>
		/// Content-based row heights, in twips, for the current table. determineOptimalRowHeight
		/// appends one entry per row in order, and rowHeightUpTo sums them to place pictures inside
		/// cells.
		/// </summary>
		private List rowHeights = new ArrayList();

		/// <summary>
		/// Relationships of the slide being built. Template rIds are re-added here and replaced
		/// with the new ids; finishSlide writes this part and then starts a fresh one.
		/// </summary>
		private RelationshipsPart slideRels = new RelationshipsPart();

		/// <summary>
		/// Tracks section and page numbers so that slide-number fields get the current page.
		/// </summary>
		private ElementField.FieldData fieldData;

		/// <summary>
		/// Set by checkHLink to the (rId, target) pair it created for the current run's own
		/// hyperlink. processTxBody compares it with the open link's URL so that the same link is
		/// not added to the run twice.
		/// </summary>
		private TwoTuple recalculatedRidForChar;

		/// <summary>
		/// Ids handed out by allocateShapeId on the current slide; resetShapeIdAllocator clears it.
		/// </summary>
		private readonly Set usedShapeIds = new HashSet();

		/// <summary>
		/// Last id handed out by allocateShapeId; -1 means the counter has not been set to the
		/// baseline yet.
		/// </summary>
		private long nextShapeId = -1;

		/// <summary>
		/// Table frame ids start above this value. The first table on a slide gets id 1000001,
		/// which keeps it clear of the small ids counted by shapeCount.
		/// </summary>
		private const long SHAPE_ID_BASELINE = 1000000L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PptxOutputBuilder(Document wrSrcDoc, java.io.OutputStream file, ProcessPptx process) : base(process, wrSrcDoc, "ppt", "../")
		{
			this.wrSrcDoc = wrSrcDoc;

			// docHdr is inherited; it is set here because later steps in this constructor, such as
			// reading the blind copy files, use it.
			docHdr = wrSrcDoc.getHeader();
			fieldData = new ElementField.FieldData(wrSrcDoc.getHeader());

			// Both caches are normalized before any picture or embedding is written, so
			// writePictures and the slide code see the same picture entries.
			wrSrcDoc.getHeader().normalizePictureCache();
			wrSrcDoc.getHeader().normalizeEmbedCache();

			//convert any images in the layouts to jpgs if needed
			java.util.Iterator itLayout = wrSrcDoc.getHeader().getPresentation().getLayouts().iterator();
			while (itLayout.hasNext())
			{
				SlideLayout layout = (SlideLayout)itLayout.next();

				RelationshipsPart parts = layout.getRelationshipsPart();
				java.util.Iterator itRel = parts.iterator();
				while (itRel.hasNext())
				{
					Relationship relationship = (Relationship)itRel.next();
					if ("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image".Equals(relationship.getType()))
					{
						if (StringUtils.isNullOrEmpty(relationship.getTarget()))
						{
							continue;
						}
						// Each target is replaced with the name correctJPGExtension returns for
						// it. writePicture and addPictToTree use the same call, so the layout
						// relationships written below name the same media files.
						string correctedExt = OpenXmlOutputBuilder.correctJPGExtension(relationship.getTarget());
						relationship.setTarget(correctedExt);
					}
				}
			}

			// autoTag becomes 1 only when the header has auto-tag data or a tag processor version.
			// Copy-metadata mode 2 then always copies it, and mode 1 copies it only when no data
			// sources were applied; any other mode leaves it at 0.
			int autoTag = 0;
			if (wrSrcDoc.getHeader().getAutoTagData() != null || wrSrcDoc.getHeader().getTagProcessorVersion() > 0)
			{
				ProcessOpenXmlAPI proc1 = (ProcessOpenXmlAPI) proc;
				autoTag = (proc1.getCopyMetadata() == 2 || (proc1.getCopyMetadata() == 1 && !proc.hasDatasourcesApplied())) ? 1 : 0;
			}

			java.io.ByteArrayOutputStream obterenData = null;
			// Bit 16 of the data mode asks for the data stream to be stored in the package. The
			// stream is cast to a byte-array stream, so proc must supply one when this bit is set.
			if ((proc.getDataMode() & 16) != 0)
			{
				try
				{
					obterenData = (java.io.ByteArrayOutputStream)proc.getDataStream();
				}
				catch (java.io.IOException e)
				{
					throw new ObterenRuntimeException("Error retrieving obteren\\data.xml.", e);
				}
				catch (net.obteren.xmlreport.AlreadyProcessedException e)
				{
					throw new ObterenRuntimeException("Error retrieving obteren\\data.xml.", e);
				}
			}

			// When autoTag is 0, ctor receives null and 0, so writeAutoTagMetadata is skipped and
			// no tag part is written.
			ctor(file, proc.getNumPages(), wrSrcDoc.getHeader().getTitle(), wrSrcDoc.getHeader().getSubject(), wrSrcDoc.getHeader().getKeywords(), autoTag == 0 ? null : wrSrcDoc.getHeader().getAutoTagData(), autoTag == 0 ? 0 : wrSrcDoc.getHeader().getTagProcessorVersion(), obterenData);

			// These relationships go into the presentation's part before close serializes it; the
			// matching parts are written a few lines below.
			wrSrcDoc.getHeader().getPresentation().getRelationshipsPart().addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/presProps", "presProps.xml");
			wrSrcDoc.getHeader().getPresentation().getRelationshipsPart().addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableStyles", "tableStyles.xml");
			wrSrcDoc.getHeader().getPresentation().getRelationshipsPart().addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/viewProps", "viewProps.xml");
			if (autoTag != 0)
			{
				wrSrcDoc.getHeader().getPresentation().getRelationshipsPart().addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/tags", "tags/tag1.xml");
			}
			// The same bit-16 test as above, so this relationship is added only when ctor wrote
			// the data entry.
			if ((proc.getDataMode() & 16) != 0)
			{
				wrSrcDoc.getHeader().getPresentation().getRelationshipsPart().addRelationship("http://obteren.net", "../obteren/data.xml");
			}

			// The slide callbacks expect every body to start with a section. If the first element
			// is something else, a section is inserted in front of it; an empty body is left as it
			// is.
			java.util.ListIterator it = wrSrcDoc.getBody().listIterator();
			if (it.hasNext())
			{
				Element eSection = (Element)it.next();
				if (!(eSection is ElementSection))
				{
					it.previous();
					it.add(new ElementSection(wrSrcDoc.getHeader()));
				}
			}

			// The root relationships are written verbatim; this entry gets no content type
			// override.
			zipWriter.writeFileCompressed("_rels/.rels", StringUtils.getUTF8Bytes(relsFile));

			createEntry(wrSrcDoc.getHeader().getPresentation().generatePresPropsML().getRootElement(), "ppt/presProps.xml", "application/vnd.openxmlformats-officedocument.presentationml.presProps+xml");
			createEntry(wrSrcDoc.getHeader().getPresentation().generateTableStylesML().getRootElement(), "ppt/tableStyles.xml", "application/vnd.openxmlformats-officedocument.presentationml.tableStyles+xml");
			createEntry(wrSrcDoc.getHeader().getPresentation().generateViewPropsML().getRootElement(), "ppt/viewProps.xml", "application/vnd.openxmlformats-officedocument.presentationml.viewProps+xml");
			// Writes every cached picture into ppt/media up front. writePicture records the names
			// it writes, so slides that reference the same pictures later do not write them again.
			writePictures(wrSrcDoc.getHeader().getPictCache());

			java.util.Iterator itLayout2 = wrSrcDoc.getHeader().getPresentation().getLayouts().iterator();
			while (itLayout2.hasNext())
			{
				SlideLayout layout = (SlideLayout)itLayout2.next();
				TinyDocument layoutDoc = layout.generatePresentationML();
				ndlsLayouts.add(layoutDoc);
				// Each layout gets its part and its relationships part; only the part is given a
				// content type override, because the .rels files are covered by createEntry
				// without a content type.
				createEntry(layoutDoc.getRootElement(), "ppt/slideLayouts/" + layout.getFilename(), "application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml");
				createEntry(layout.getRelationshipsPart().generateOpenXML().getRootElement(), "ppt/slideLayouts/_rels/" + layout.getFilename() + ".rels");
			}

			java.util.Iterator itTheme = this.wrSrcDoc.getHeader().getPresentation().getThemes().iterator();
			while (itTheme.hasNext())
			{
				PptxTheme theme = (PptxTheme)itTheme.next();
				// Themes without a file name are skipped, and a theme's relationships part is
				// written only when it holds at least one relationship.
				if (theme.getFilename() != null)
				{
					createEntry(theme.generatePresentationML().getRootElement(), "ppt/theme/" + theme.getFilename(), "application/vnd.openxmlformats-officedocument.theme+xml");
					if (theme.getRelationshipsPart() != null && !theme.getRelationshipsPart().isEmpty())
					{
						createEntry(theme.getRelationshipsPart().generateOpenXML().getRootElement(), "ppt/theme/_rels/" + theme.getFilename() + ".rels");
					}
				}
			}

			java.util.Iterator it2 = wrSrcDoc.getHeader().getPresentation().getMasters().iterator();
			while (it2.hasNext())
			{
				SlideMaster master = (SlideMaster)it2.next();
				TinyDocument masterDoc = master.generatePresentationML();
				createEntry(masterDoc.getRootElement(), "ppt/slideMasters/" + master.getFilename(), "application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml");
				createEntry(master.getRelationshipsPart().generateOpenXML().getRootElement(), "ppt/slideMasters/_rels/" + master.getFilename() + ".rels");
			}

			// Blind copy files are copied into the zip unchanged. Any whose path matches
			// ppt/tags/tagN.xml also gets the tags content type.
			java.util.Iterator itBlindCopy = docHdr.getBlindCopyFiles().iterator();
			while (itBlindCopy.hasNext())
			{
				DocHeader.BlindCopyFile bcfile = (DocHeader.BlindCopyFile)itBlindCopy.next();
				try
				{
					zipWriter.writeFileCompressed(bcfile.filename, bcfile.data);
					if (Pattern.matches("ppt/tags/tag\\d+\\.xml", bcfile.filename))
					{
						contentTypes.add(new ContentTypeOverride("/" + bcfile.filename, "application/vnd.openxmlformats-officedocument.presentationml.tags+xml"));
					}
				}
				catch (java.util.zip.ZipException)
				{
					// this will happen if the users puts their own tag1.xml in the obteren directory - ignore it.
				}
			}
		}

		/// <summary>
		/// Opens the zip writer on the output stream and writes the parts that do not depend on
		/// slides: app.xml, core.xml, the optional tag part and the optional data entry. IO
		/// failures are rethrown as ObterenRuntimeException.
		/// </summary>
		private void ctor(java.io.OutputStream file, int numPages, string title, string subject, string keywords, string autoTagData, int tagProcVersion, java.io.ByteArrayOutputStream obterenData)
		{
			try
			{
				zipWriter = new ZipWriter(file);

				//write out basic document information
				writeAppXml(numPages);
				writeCoreXml(title, subject, keywords);
				// The tag part is written only when the constructor passed auto-tag data or a
				// positive processor version, which matches the tags relationship it adds.
				if (autoTagData != null || tagProcVersion > 0)
				{
					contentTypes.add(new ContentTypeOverride("/ppt/tags/tag1.xml", "application/vnd.openxmlformats-officedocument.presentationml.tags+xml"));
					writeAutoTagMetadata(autoTagData, tagProcVersion);
				}

				if (obterenData != null)
				{
					contentTypes.add(new ContentTypeOverride("/obteren/order.xml", "obteren/data"));
					zipWriter.writeFileCompressed("obteren\\data.xml", obterenData);
				}
			}
			catch (java.io.IOException e)
			{
				throw new ObterenRuntimeException(EX_MSG, e);
			}
		}

		/// <summary>
		/// Writes an XML part and registers its content type override; the comment left empty means
		/// the comment is skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void createEntry(TinyElement rootNode, string zipPath, string contentType)
		{
			createEntryWithComment(rootNode, zipPath, contentType, "");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writePictures(List pictCache)
		{
			java.util.Iterator it = pictCache.iterator();
			while (it.hasNext())
			{
				DocHeader.PictData data = (DocHeader.PictData)it.next();
				writePicture(data);
			}
		}

		/// <summary>
		/// Writes an XML part without registering a content type, as used for .rels parts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void createEntry(TinyElement rootNode, string zipPath)
		{
			createEntryWithComment(rootNode, zipPath, "");
		}

		/// <summary>
		/// Finish off the last slide in the presentation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void finishSlide()
		{
			// Before the first slide there is no slide XML or shape tree to write.
			if (isFirstSlide)
			{
				return;
			}

			// Chart parts are finished before the slide so that the chart relationships and
			// drawing frames below can refer to them.
			createChartExcelDataFile();
			updateChartRelationships(null);

			java.util.Iterator it = arrCharts.iterator();
			while (it.hasNext())
			{
				ElementChartBase elemChart = (ElementChartBase) it.next();

				// Each chart queued by buildChartBase gets a relationship from the slide to its
				// chart part, and that new id is written into the chart's drawing element before
				// it is parsed.
				Relationship relChart = slideRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart", "../charts/" + elemChart.getChartXmlFilename());
				elemChart.updateOoxmlDrawingChartRelID(relChart.getId());

				TinyElement ndDrawingFrame = net.obteren.env.xml.TinyDocument.loadFromUtf8String(elemChart.getOoxmlDrawingElement()).getRootElement();
				// The chart position is stored in twips and converted to EMUs. For example, an x
				// of 1440 twips (one inch) becomes 914400.
				int x = net.obteren.util.Convert.twipsToEmu(elemChart.getXPos());
				int y = net.obteren.util.Convert.twipsToEmu(elemChart.getYPos());
				TinyElement ndXfrmOff = (TinyElement) ndDrawingFrame.selectSingleNode(PptxControl.pptxNamespaces, "//p:xfrm/a:off");
				// Existing x and y are removed first, so each attribute appears once on a:off.
				if (ndXfrmOff.containsAttribute("x"))
				{
					ndXfrmOff.removeAttribute("x");
				}
				ndXfrmOff.addAttribute("x", x + "");
				if (ndXfrmOff.containsAttribute("y"))
				{
					ndXfrmOff.removeAttribute("y");
				}
				ndXfrmOff.addAttribute("y", y + "");
				spTreeOn.addElement(ndDrawingFrame);
			}

			// Z-order hints are resolved and the temporary "z" attributes stripped before the
			// slide is serialized.
			fixSPTreeOrder(spTreeOn);

			// The shape counter restarts for the next slide, so each slide numbers its ordinary
			// shapes from 2.
			shapeCount = 2;
			// Namespaces are declared on the root just before writing, so prefixes used by copied
			// shapes are declared even when the template slide lacked them.
			addCommonNamespaces(ndSld);
			createEntry(ndSld, "ppt/slides/" + slideFilenameOn, "application/vnd.openxmlformats-officedocument.presentationml.slide+xml");


			createEntry(slideRels.generateOpenXML().getRootElement(), "ppt/slides/_rels/" + slideFilenameOn + ".rels");

			// Chart parts, their embedded files and their content types are written after the
			// slide that references them.
			writeCharts();
			writeChartEmbededFiles();
			saveChartContentTypes();

			// The relationships part is replaced rather than cleared, because the old instance has
			// just been serialized for this slide.
			slideFilenameOn = "";
			slideRels = new RelationshipsPart();
			resetShapeIdAllocator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processSpTreeOn(Element section)
		{
			ShapeTree shapeTree = resolveSpTreeOrNull(section);
			if (shapeTree == null)
			{
				return;
			}

			int spTreeId = shapeTree.getSpTreeId();

			// OOS-3959: if the resolved spTree is the slide's root spTree, use the cached root
			// element from generateEmptyPresentationML() — creating a new one would conflict
			// with the already-added root element in the <p:sld> tree.
			ShapeTree rootShapeTree = slideOn == null ? null : slideOn.getRootShapeTree();
			// The root tree's element was created and inserted into p:cSld by buildSection.
			// Reusing the cached one keeps a single root element in the slide.
			if (rootShapeTree != null && rootShapeTree.getSpTreeId() == spTreeId)
			{
				TinyElement cached = (TinyElement) spTrees.get(java.lang.Integer.valueOf(spTreeId));
				if (cached != null)
				{
					spTreeOn = cached;
				}
				return;
			}

			if (spTrees.containsKey(java.lang.Integer.valueOf(spTreeId)))
			{
				spTreeOn = (TinyElement) spTrees.get(java.lang.Integer.valueOf(spTreeId));
				return;
			}


			// The chain of nested groups is collected from the element's own group up to the last
			// group ancestor, adding each to the front. For outer group G1 holding G2, the list is
			// [G1, G2], so parents are created before their children.
			if (shapeTree is GroupShapeTree)
			{
				LinkedList groupShapeTrees = new LinkedList();
				GroupShapeTree currGroupShapeTree = (GroupShapeTree) shapeTree;
				ShapeTree parentShapeTree;
				while (currGroupShapeTree != null)
				{
					groupShapeTrees.addFirst(currGroupShapeTree);
					parentShapeTree = currGroupShapeTree.getParentShapeTree();
					if (!(parentShapeTree is GroupShapeTree))
					{
						break;
					}
					currGroupShapeTree = (GroupShapeTree) parentShapeTree;
				}
				java.util.Iterator itGroupShapeTree = groupShapeTrees.iterator();
				while (itGroupShapeTree.hasNext())
				{
					GroupShapeTree groupShapeTreeToAdd = (GroupShapeTree)itGroupShapeTree.next();
					if (null == groupShapeTreeToAdd)
					{
						continue;
					}
					int groupSpTreeId = groupShapeTreeToAdd.getSpTreeId();
					// A group already created on this slide is reused and becomes the parent of
					// the next group in the chain.
					if (spTrees.containsKey(java.lang.Integer.valueOf(groupSpTreeId)))
					{
						spTreeOn = (TinyElement) spTrees.get(java.lang.Integer.valueOf(groupSpTreeId));
						continue;
					}

					// Make sure the parent shapetree exists
					if (spTreeOn == null)
					{
						// root shape tree doesn't exist
						if (rootShapeTree == null)
						{
							// This should never happen
							return;
						}
						// With no current tree, the root tree registered by buildSection is used
						// as the parent. If that is also missing, nothing is created.
						spTreeOn = (TinyElement) spTrees.get(java.lang.Integer.valueOf(rootShapeTree.getSpTreeId()));
						if (spTreeOn == null)
						{
							spTreeOn = (spTreeOn == null) ? (TinyElement) spTrees.getOrDefault(java.lang.Integer.valueOf(rootShapeTree.getSpTreeId()), null) : spTreeOn;
							if (spTreeOn == null)
							{
								return;
							}
						}
					}

					// The new p:grpSp is appended to the current tree, and its properties are
					// copied from the template group when present.
					TinyElement newSpTreeEl = spTreeOn.addElement(PptxControl.pptxNamespaces, "p:grpSp");
					if (groupShapeTreeToAdd.getNvGrpSpPr() != null)
					{
						newSpTreeEl.addElement(groupShapeTreeToAdd.getNvGrpSpPr());
					}
					if (groupShapeTreeToAdd.getGrpSpPr() != null)
					{
						newSpTreeEl.addElement(groupShapeTreeToAdd.getGrpSpPr());
					}
					// The group is registered under its id so that later elements in the same
					// group find it in spTrees.
					spTrees.put(java.lang.Integer.valueOf(groupSpTreeId), newSpTreeEl);
					spTreeOn = newSpTreeEl;

					// A z index on the element is carried on the group as a temporary "z"
					// attribute, which fixSPTreeOrder later uses and then removes.
					if (section is ElementBlock)
					{
						ElementBlock element = (ElementBlock) section;
						if (element.isZIndexSet())
						{
							newSpTreeEl.addAttribute("z", java.lang.Integer.toString((int) element.getZIndex()));
						}
					}
				}
			}
		}

		/// <summary>
		/// Apply a given table to an shape
		/// </summary>
		/// <param name="elemTable"> table element which contains the information about the table, columns, rows, cells, and text </param>
		/// <param name="spTreeOn">  the sp_tree that the pptx table will be fitted in </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void appyTableToShape(ElementTable elemTable, TinyElement spTreeOn)
		{
			if (spTreeOn == null)
			{
				return;
			}

			TinyElement ndFrame = spTreeOn.addElement(PptxControl.pptxNamespaces, "p:graphicFrame");

			TinyElement ndNv = elemTable.getNvGraphicFramePr();
			if (ndNv != null)
			{
				ndFrame.addElement(ndNv);
			}
			else
			{
				TinyElement ndNvGraphicFramePr = ndFrame.addElement(PptxControl.pptxNamespaces, "p:nvGraphicFramePr");
				TinyElement ndCNvPr = ndNvGraphicFramePr.addElement(PptxControl.pptxNamespaces, "p:cNvPr");
				long tableShapeId = allocateShapeId();
				ndCNvPr.addAttribute("id", java.lang.Long.toString(tableShapeId));
				ndCNvPr.addAttribute("name", "Table " + tableShapeId);
				ndNvGraphicFramePr.addElement(PptxControl.pptxNamespaces, "p:cNvGraphicFramePr");
				ndNvGraphicFramePr.addElement(PptxControl.pptxNamespaces, "p:nvPr");
			}

			applyXfrmToGFrame(ndFrame, elemTable);

			TinyElement ndGraphic = ndFrame.addElement(PptxControl.pptxNamespaces, "a:graphic");
			TinyElement ndGraphicData = ndGraphic.addElement(PptxControl.pptxNamespaces, "a:graphicData");
			ndGraphicData.addAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/table");
			TinyElement ndTbl = ndGraphicData.addElement(PptxControl.pptxNamespaces, "a:tbl");

			// Template table properties are reused as given; otherwise an empty a:tblPr is added
			// so that a:tblGrid still follows it.
			TinyElement ndTblPr = elemTable.getTblPr();
			if (ndTblPr != null)
			{
				ndTbl.addElement(ndTblPr);
			}
			else
			{
				ndTbl.addElement(PptxControl.pptxNamespaces, "a:tblPr");
			}

			applyGridToTable(ndTbl, elemTable);
			addRowsToTable(ndTbl, elemTable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void copyBlipRel(TinyElement ndBlip)
		{
			string relID = ndBlip.getAttribute("r:embed", (string)PptxControl.pptxNamespaces.get("r"));

			if (!StringUtils.isNullOrEmpty(relID))
			{
				Relationship relSource = slideOn.getRelationshipsPart().getRelationship(relID);
				Relationship newRel = slideRels.addRelationship(relSource.getType(), relSource.getTarget());
				ndBlip.removeAttribute("r:embed", (string)PptxControl.pptxNamespaces.get("r"));
				ndBlip.addAttribute("r:embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", newRel.getId());
			}
		}

		/// <summary>
		/// Fills a text body with the paragraphs, runs, links and fields of the given body.
		/// </summary>
		/// <param name="ndTxBody"> the text body to fill </param>
		/// <param name="body"> the elements to write into it </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processTxBody(TinyElement ndTxBody, ListBody body)
		{
			// runPending is true while the last run was opened for a character change but has not
			// yet received text. ndEndParaRPr holds the end-of-paragraph properties to append when
			// the paragraph closes. paraIndex is the 1-based position of the next template
			// paragraph to replace.
			bool runPending = false;
			TinyElement ndEndParaRPr = null;
			int paraIndex = 1;
			DocIterator it = new DocIterator(body);
			while (it.hasNext())
			{
				Element elem = it.next();
				// A run left without text is deleted once the next element is something other than
				// text, a link or a tab, and ndR falls back to the paragraph's previous run so
				// later line breaks copy valid properties.
				if (runPending && !(elem is ElementText) && !(elem is ElementLink) && !(elem is ElementTab))
				{
					PptxUtils.deleteLastRun(ndP);
					TinyElement ndLastRun = PptxUtils.getLastRun(ndP);
					if (ndLastRun != null)
					{
						ndR = ndLastRun;
					}
					runPending = false;
				}

				if (elem is ElementPara)
				{
					ElementPara para = (ElementPara) elem;
					// The previous paragraph's end properties are appended only now, after all its
					// runs, because they must be the last child of that paragraph.
					if (ndEndParaRPr != null)
					{
						ndP.addElement(ndEndParaRPr.duplicate());
						ndEndParaRPr = null;
					}

					// The nth template paragraph is swapped for a fresh a:p at the same index so
					// that its position among other children is kept. With no nth paragraph left,
					// the new one is appended.
					TinyNode ndOldPara = ndTxBody.selectSingleNode(PptxControl.pptxNamespaces, ".//a:p[position()=" + paraIndex++ + "]");
					if (ndOldPara != null)
					{
						int index = ndTxBody.indexOf(ndOldPara);
						ndP = ndTxBody.insertElement(index, (string)PptxControl.pptxNamespaces.get("a"), "a:p");
						ndOldPara.remove();
					}
					else
					{
						ndP = ndTxBody.addElement((string)PptxControl.pptxNamespaces.get("a"), "a:p");
					}

					if (para.getEndParaRPr().isSet())
					{
						ndEndParaRPr = para.getEndParaRPr().getValue();
						TinyElement ndHlink = (TinyElement) ndEndParaRPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:hlinkClick");
						if (ndHlink != null)
						{
							string relId = ndHlink.getAttribute("r:id");
							Relationship relSource = slideOn.getRelationshipsPart().getRelationship(relId);
							if (relSource.getTarget().Contains("wrdp://"))
							{
								ndHlink.remove();
							}
							else
							{
								TinyElement tinyRel = slideRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", relSource.getTarget(), "External").generateOpenXML().getRootElement();
								int rid = int.Parse(tinyRel.getAttribute("Id").Substring(3));
								ndHlink.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + rid);
							}
						}
					}
					if (para.getPPr().isSet())
					{
						ndP.addElement(para.getPPr().getValue().duplicate());
					}
				}
				else if (elem is ElementChar)
				{
					// When a link is open and endLinkChar has been set, the run that handleChar
					// just opened gets a hyperlink to the link's trimmed URL in its properties.
					handleChar((ElementChar) elem);
					if (endLinkChar != null)
					{
						string urlClean = linkOn.getUrl().Trim();
						TinyElement tinyRel = slideRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", urlClean, "External").generateOpenXML().getRootElement();
						int rid = int.Parse(tinyRel.getAttribute("Id").Substring(3));
						TinyElement ndRPr = (TinyElement) ndR.selectSingleNode(PptxControl.pptxNamespaces, "a:rPr");
						TinyElement ndHLinkClick = ndRPr.addElement(PptxControl.pptxNamespaces, "a:hlinkClick");
						ndHLinkClick.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + rid);
					}
					runPending = true;
				}
				else if (elem is ElementEoln)
				{
					// A line break stays in the current paragraph. When text follows it, the
					// current run is copied without its a:t, so the text after the break keeps the
					// same run properties.
					ndP.addElement(PptxControl.pptxNamespaces, "a:br");
					if (elem.getNext() is ElementText)
					{
						ndR = ndP.addElement(ndR.duplicate());
						TinyElement ndT = (TinyElement) ndR.selectSingleNode("a", (string)PptxControl.pptxNamespaces.get("a"), "a:t");
						if (ndT != null)
						{
							ndT.remove();
						}
					}
				}
				else if (elem is ElementLink)
				{
					ElementLink link = (ElementLink) elem;
					linkOn = link;
					// A character element right after the link start is remembered so that its run
					// can be reopened when the link ends.
					if (link.getNext() is ElementChar)
					{
						endLinkChar = (ElementChar) link.getNext();
					}
					if (link.getPrev() is ElementChar)
					{
						ElementChar prevChar = (ElementChar) link.getPrev();
						// A character element just before the link that is not the one already
						// applied starts a new run with its properties; any run still waiting for
						// text is deleted first so it does not stay empty.
						if (prevChar != charOn)
						{
							if (runPending)
							{
								PptxUtils.deleteLastRun(ndP);
							}
							handleChar(prevChar);
							runPending = true;
						}
					}
				}
				else if (elem is ElementLinkEnd)
				{
					// A link that does not end on a character element gets its hyperlink on the
					// current run here. The exception is when checkHLink already gave the run a
					// relationship for the same URL: then the pending pair is cleared and nothing
					// is added.
					if (linkOn != null && !(elem.getPrev() is ElementChar))
					{
						string urlClean = linkOn.getUrl().Trim();
						if (recalculatedRidForChar != null && urlClean.Equals(recalculatedRidForChar.second))
						{
							recalculatedRidForChar = null;
						}
						else
						{
							TinyElement tinyRel = slideRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", urlClean, "External").generateOpenXML().getRootElement();
							int rid = int.Parse(tinyRel.getAttribute("Id").Substring(3));
							TinyElement ndRPr = (TinyElement) ndR.selectSingleNode(PptxControl.pptxNamespaces, "a:rPr");
							TinyElement ndHLinkClick = ndRPr.addElement(PptxControl.pptxNamespaces, "a:hlinkClick");
							ndHLinkClick.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + rid);
						}
					}
					// The run properties remembered at the link start are applied again after the
					// link, so the text that follows is written outside the hyperlink in a new
					// run.
					if (endLinkChar != null)
					{
						handleChar(endLinkChar);
						endLinkChar = null;
						runPending = true;
					}
					linkOn = null;
				}
				else if (elem is ElementText)
				{
					// Empty text deletes the last run of the paragraph instead of leaving an empty
					// a:t.
					addTextIfNotEmpty(((ElementText) elem).getBuffer().ToString());
					runPending = false;
				}
				else if (elem.getType() == Element.TYPE_TAB)
				{
					addText("\t");
					runPending = false;
				}
				else if (elem.getType() == Element.TYPE_FIELD && ndP != null)
				{
					TinyElement ndFld = ndP.addElement((string)PptxControl.pptxNamespaces.get("a"), "a:fld");
					string uuid = java.util.UUID.randomUUID().ToString();
					ndFld.addAttribute("id", "{" + uuid.ToUpper() + "}");
					ndFld.addAttribute("type", "slidenum");
					int pageOn = fieldData.getSectionPageOn();
					TinyElement ndT = ndFld.addElement(PptxControl.pptxNamespaces, "a:t");
					ndT.setText(pageOn + "");
				}
			}

			// remove any template paragraphs that were not replaced
			TinyNode ndUnused = ndTxBody.selectSingleNode(PptxControl.pptxNamespaces, ".//a:p[position()=" + paraIndex + "]");
			while (ndUnused != null)
			{
				ndUnused.remove();
				ndUnused = ndTxBody.selectSingleNode(PptxControl.pptxNamespaces, ".//a:p[position()=" + paraIndex + "]");
			}
			// The last paragraph's end properties are appended here because no further paragraph
			// start will do it.
			if (ndEndParaRPr != null)
			{
				ndP.addElement(ndEndParaRPr);
			}
			// An empty body still leaves one a:p, as a text body needs at least one paragraph.
			if (body.size() == 0)
			{
				ndTxBody.addElement(PptxControl.pptxNamespaces, "a:p");
			}
		}

		/// <summary>
		/// Makes sure the shape has a known text body. </summary>
		/// <param name="ndTxBody"> </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void normalizeTxBody(TinyElement ndTxBody)
		{
			if (ndTxBody == null)
			{
				return;
			}

			// Make sure the shape has all of the required elements at the start
			TinyElement ndBodyPr = (TinyElement) ndTxBody.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr");
			if (ndBodyPr == null)
			{
				ndBodyPr = ndTxBody.insertElement(0, (string)PptxControl.pptxNamespaces.get("a"), "a:bodyPr");
			}
			TinyElement ndLstStyle = (TinyElement) ndTxBody.selectSingleNode(PptxControl.pptxNamespaces, "./a:lstStyle");
			if (ndLstStyle == null)
			{
				int index = ndTxBody.indexOf(ndBodyPr);
				ndTxBody.insertElement((index + 1), (string)PptxControl.pptxNamespaces.get("a"), "a:lstStyle");
			}

			TinyList ndlPara = ndTxBody.selectNodes(PptxControl.pptxNamespaces, "./a:p");
			if (ndlPara == null || ndlPara.size() == 0)
			{
				ndTxBody.addElement(PptxControl.pptxNamespaces, "a:p");
				ndlPara = ndTxBody.selectNodes(PptxControl.pptxNamespaces, "./a:p");
			}

			java.util.Iterator it = ndlPara.iterator();
			while (it.hasNext())
			{
				TinyElement ndPr = (TinyElement)it.next();
				if (ndPr == null)
				{
					continue;
				}
				TinyElement ndRPr;
				while ((ndRPr = (TinyElement) ndPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:endParaRPr")) != null)
				{
					ndRPr.remove();
				}
				ndPr.addElement(PptxControl.pptxNamespaces, "a:endParaRPr");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isNormalShape(TinyElement ndSp)
		{
			if (ndSp == null)
			{
				return false;
			}

			TinyElement ndCNvSpPr = (TinyElement) ndSp.selectSingleNode(PptxControl.pptxNamespaces, "./p:nvSpPr/p:cNvSpPr");
			string txBoxVal = ndCNvSpPr != null ? ndCNvSpPr.getAttribute("txBox") : null;

			bool isTxBox = "1".Equals(txBoxVal) || "true".Equals(txBoxVal, StringComparison.OrdinalIgnoreCase);
			bool isNormalShape = !isTxBox;

			return isNormalShape;
		}

		/// <summary>
		/// Checks if the shape has any a:t tag with a non empty text node </summary>
		/// <param name="ndTxBody">
		/// @return </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkIfTextBoxHasVisibleText(TinyElement ndTxBody)
		{
			if (ndTxBody == null)
			{
				return false;
			}

			TinyList listText = ndTxBody.selectNodes(PptxControl.pptxNamespaces, ".//a:t");
			java.util.Iterator itText = listText.iterator();
			while (itText.hasNext())
			{
				TinyElement ndIt = (TinyElement) itText.next();
				string text = ndIt.getText();
				if (text != null && text.Trim().Length != 0)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool textboxHasVisibleStyling(ElementTextbox elem)
		{
			if (elem == null || !(elem.getShapeTreeElement() is TextBox))
			{
				return false;
			}

			TextBox tb = (TextBox) elem.getShapeTreeElement();
			TinyElement ndSpPr = tb.getNdSpPr();
			if (ndSpPr == null)
			{
				return false;
			}

			// A fill counts only when a:noFill is absent and one of solid, gradient, pattern or
			// picture fill is present.
			bool hasFill = !(ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:noFill") != null || ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:solidFill") == null && ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:gradFill") == null && ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:pattFill") == null && ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:blipFill") == null);
			if (hasFill)
			{
				return true;
			}

			TinyElement ndLn = (TinyElement) ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:ln");
			if (ndLn != null)
			{
				// An outline counts when it has no a:noFill and its width is missing or not "0"; a
				// width of "0" hides it even when a line fill is present.
				bool hasLnFill = ndLn.selectSingleNode(PptxControl.pptxNamespaces, "./a:noFill") != null;
				string lnWidth = ndLn.getAttribute("w");
				bool hasLnWidth = StringUtils.isNullOrEmpty(lnWidth) || !"0".Equals(lnWidth);
				if (!hasLnFill && hasLnWidth)
				{
					return true;
				}
			}

			TinyElement ndEffectLst = (TinyElement) ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:effectLst");
			if (ndEffectLst != null && ndEffectLst.children().size() > 0)
			{
				return true;
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool containsPlaceholder(TinyElement sp)
		{
			// Any p:ph descendant marks the shape as a placeholder, which keeps it even without
			// text or styling.
			return sp.selectSingleNode(PptxControl.pptxNamespaces, ".//p:ph") != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void buildChartBase(ElementChartBase elem)
		{
			arrCharts.add(elem);
		}

		/// <summary>
		/// handle pictures.
		/// OOXML does not have specific tags to position a picture; instead it requires the picture to be in a text
		/// area/shape with the picture positioned in it.
		/// </summary>
		/// <param name="pic"> </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addPictToTree(TinyElement ndSpTree, ElementPict pic)
		{
			//add the picture
			int ind = pic.getImageIndex();
			DocHeader.PictData pictData = wrSrcDoc.getHeader().getPicture(ind);

			TinyElement ndPic = ndSpTree.addElement(PptxControl.pptxNamespaces, "p:pic");
			// The z index travels as a temporary "z" attribute until fixSPTreeOrder reorders the
			// tree.
			if (pic.isZIndexSet())
			{
				ndPic.addAttribute("z", pic.getZIndex() + "");
			}
			// Inside a text box the picture takes the text box's left and top. Inside a table it
			// is placed at the current cell instead, which overrides the text box values.
			if (textboxOn != null)
			{
				pic.left = java.lang.Integer.valueOf(textboxOn.getLeft());
				pic.top = java.lang.Integer.valueOf(textboxOn.getTop());
			}
			if (inTable)
			{
				pic.left = java.lang.Integer.valueOf(getXPos());
				pic.top = java.lang.Integer.valueOf(getYPos(pic));
			}
			int isSvg = 0;
			TinyElement ndBlip;
			// Without a template picture, a complete p:pic is built: nonvisual properties, a blip
			// fill that stretches to fill, and shape properties holding the position and geometry.
			if (pic.getShapeTreeElement() == null)
			{
				TinyElement ndNvPicPr = ndPic.addElement(PptxControl.pptxNamespaces, "p:nvPicPr");
				TinyElement ndBlipFill = ndPic.addElement(PptxControl.pptxNamespaces, "p:blipFill");
				TinyElement ndSpPr = ndPic.addElement(PptxControl.pptxNamespaces, "p:spPr");
				TinyElement ndCNvPr = ndNvPicPr.addElement(PptxControl.pptxNamespaces, "p:cNvPr");
				if (linkOn != null)
				{
					TinyElement ndHLinkClick = ndCNvPr.addElement(PptxControl.pptxNamespaces, "a:hlinkClick");

					string urlClean = linkOn.getUrl().Trim();
					// The picture hyperlink uses the id of an existing slide relationship whose
					// target matches the link URL, so that relationship must already be in
					// slideRels.
					string rId = slideRels.getRelationshipByPartialTarget(urlClean).getId();
					ndHLinkClick.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", rId);
				}
				ndNvPicPr.addElement(PptxControl.pptxNamespaces, "p:cNvPicPr");
				ndNvPicPr.addElement(PptxControl.pptxNamespaces, "p:nvPr");
				ndBlip = ndBlipFill.addElement(PptxControl.pptxNamespaces, "a:blip");
				// Ordinary shape ids come from shapeCount, which is separate from the table ids
				// given out by allocateShapeId.
				ndCNvPr.addAttribute("id", shapeCount++ + "");
				ndCNvPr.addAttribute("name", "obriTro");

				applyXfrmToShapePr(pic, ndSpPr);
				if (pic.getPrstGeom() != null)
				{
					ndSpPr.addElement(pic.getPrstGeom());
				}
				else
				{
					ndSpPr.addElement(defaultPrstGeom());
				}

				string correctedExtension = OpenXmlOutputBuilder.correctJPGExtension(pictData.getFilename());

				// The image relationship names the same corrected file name that writePicture
				// stores under ppt/media.
				Relationship relationship = slideRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", "../media/" + correctedExtension);
				ndBlip.addAttribute("r:embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", relationship.getId());

				// SVG pictures get an extra svgBlip extension that points at the same relationship
				// as the main blip.
				if (pictData.getBitmapType() == net.obteren.format.htm.HtmlImage.RENDER_SVG)
				{
					addSvgBlip(ndBlip, relationship);
					isSvg = 1;
				}

				writePicture(pictData);

				TinyElement ndStretch = ndBlipFill.addElement(PptxControl.pptxNamespaces, "a:stretch");
				ndStretch.addElement(PptxControl.pptxNamespaces, "a:fillRect");
			}
			else
			{
				//if there's already a pict element, then we want to replicate the pict but with new rels
				Picture originalElement = (Picture) pic.getShapeTreeElement();

				TinyElement ndNvPicPr = originalElement.getPicPr();
				TinyElement ndBlipFill = originalElement.getNdBlipFill();
				ndBlip = (TinyElement) ndBlipFill.selectSingleNode(PptxControl.pptxNamespaces, "./a:blip");
				TinyElement ndSpPr = originalElement.getNdSpPr();
				TinyElement ndCNvPr = (TinyElement) ndNvPicPr.selectSingleNode(PptxControl.pptxNamespaces, "./p:cNvPr");
				ndCNvPr.addAttribute("id", shapeCount++ + "");
				if (ndBlip.containsAttribute("r:embed", (string)PptxControl.pptxNamespaces.get("r")))
				{
					ndBlip.removeAttribute("r:embed", (string)PptxControl.pptxNamespaces.get("r"));
				}

				//if the pict has a crop attribute put it on the new pict
				if (pic.isPopulated() && pic.getCrop() != null && pic.getCrop().isSet())
				{
					net.obteren.document.element.drawing.ExtentProperty ext = pic.getExtent();
					net.obteren.document.element.drawing.EdgeProperty prop = pic.getCrop();
					// Crop values are converted to thousandths of a percent of the uncropped size.
					// For example, left 100, width 800 and right 100 give picWidth 1000, so l
					// becomes 100 * 100000 / 1000 = 10000, which is 10%.
					float picWidth = (float)((float)(prop.getLeft() + (float) ext.getWidth()) + prop.getRight());
					float picHeight = (float)((float)(prop.getTop() + (float) ext.getHeight()) + prop.getBottom());

					// Any source rectangle and stretch from the template are removed, so the new
					// a:srcRect comes before any stretch added afterwards.
					TinyElement ndExistingSrcRect = (TinyElement) ndBlipFill.selectSingleNode(PptxControl.pptxNamespaces, "./a:srcRect");
					if (ndExistingSrcRect != null)
					{
						ndExistingSrcRect.remove();
					}
					TinyElement ndExistingStretch = (TinyElement) ndBlipFill.selectSingleNode(PptxControl.pptxNamespaces, "./a:stretch");
					if (ndExistingStretch != null)
					{
						ndExistingStretch.remove();
					}

					TinyElement ndSrcRect = ndBlipFill.addElement(PptxControl.pptxNamespaces, "a:srcRect");
					// Sides that are unset or zero are left off the rectangle; the format treats a
					// missing side as zero.
					if (prop.isLeftSet() && prop.getLeft() != 0)
					{
						ndSrcRect.addAttribute("l", "" + (int)((float)(prop.getLeft() * 100000f) / picWidth));
					}
					if (prop.isTopSet() && prop.getTop() != 0)
					{
						ndSrcRect.addAttribute("t", "" + (int)((float)(prop.getTop() * 100000f) / picHeight));
					}
					if (prop.isRightSet() && prop.getRight() != 0)
					{
						ndSrcRect.addAttribute("r", "" + (int)((float)(prop.getRight() * 100000f) / picWidth));
					}
					if (prop.isBottomSet() && prop.getBottom() != 0)
					{
						ndSrcRect.addAttribute("b", "" + (int)((float)(prop.getBottom() * 100000f) / picHeight));
					}
				}
				if (pic.isPopulated() && pic.getStretch() != null)
				{
					TinyElement currentStrecth = (TinyElement) ndBlipFill.selectSingleNode(PptxControl.pptxNamespaces, "./a:stretch");
					if (currentStrecth != null)
					{
						currentStrecth.remove();
					}
					currentStrecth = ndBlipFill.addElement(PptxControl.pptxNamespaces, "a:stretch");
					if (pic.getStretch().getFillRect() != null)
					{
						EdgeProperty prop = pic.getStretch().getFillRect();
						if (prop.isSet())
						{
							TRAP.trap();
							// Fill-rectangle insets use the same thousandths-of-a-percent
							// conversion as the crop, based on the picture size plus its crop.
							float picWidth = pic.getWidth() + pic.getCrop().getLeft() + pic.getCrop().getRight();
							float picHeight = pic.getHeight() + pic.getCrop().getTop() + pic.getCrop().getBottom();
							TinyElement ndFillRect = currentStrecth.addElement(PptxControl.pptxNamespaces, "a:fillRect");
							if (prop.isLeftSet() && prop.getLeft() != 0)
							{
								ndFillRect.addAttribute("l", "" + (int)((float)(prop.getLeft() * 100000f) / picWidth));
							}
							if (prop.isTopSet() && prop.getTop() != 0)
							{
								ndFillRect.addAttribute("t", "" + (int)((float)(prop.getTop() * 100000f) / picHeight));
							}
							if (prop.isRightSet() && prop.getRight() != 0)
							{
								ndFillRect.addAttribute("r", "" + (int)((float)(prop.getRight() * 100000f) / picWidth));
							}
							if (prop.isBottomSet() && prop.getBottom() != 0)
							{
								ndFillRect.addAttribute("b", "" + (int)((float)(prop.getBottom() * 100000f) / picHeight));
							}
						}
						else
						{
							TRAP.trap();
							currentStrecth.addElement(PptxControl.pptxNamespaces, "a:fillRect");
						}
					}
				}
				// Unless the size was given as "specified", the template extent is replaced with
				// the element's laid-out width and height, converted from twips to EMUs.
				if (pic.isPopulated() && pic.getTag().containsAttribute("image-size") && !"specified".Equals(pic.getTag().getAttribute("image-size")))
				{
					TinyElement ndXfrm = (TinyElement)ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:xfrm");
					if (ndXfrm != null)
					{
						TinyElement ndExt = (TinyElement) ndXfrm.selectSingleNode(PptxControl.pptxNamespaces, "./a:ext");
						ndExt.remove();
						ndExt = ndXfrm.addElement(PptxControl.pptxNamespaces, "a:ext");
						long cx = net.obteren.util.Convert.twipsToEmu(pic.getExtent().getWidth());
						long cy = net.obteren.util.Convert.twipsToEmu(pic.getExtent().getHeight());
						ndExt.addAttribute("cx", java.lang.String.valueOf(cx));
						ndExt.addAttribute("cy", java.lang.String.valueOf(cy));
					}
					else
					{
						TRAP.trap();
					}
				}
				// The template offset is overwritten with the laid-out position unless both
				// relative-position values are 2.
				if (pic.isPopulated() && (pic.getPositionHorizontalRelative().getValue() != 2 || pic.getPositionVerticalRelative().getValue() != 2))
				{
					TinyElement ndOff = (TinyElement)ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:xfrm/a:off");
					if (ndOff != null)
					{
						long x = net.obteren.util.Convert.twipsToEmu(pic.getXPos());
						long y = net.obteren.util.Convert.twipsToEmu(pic.getYPos());
						ndOff.addAttribute("x", java.lang.String.valueOf(x));
						ndOff.addAttribute("y", java.lang.String.valueOf(y));
					}
					else
					{
						TRAP.trap();
					}
				}

				ndPic.addElement(ndNvPicPr);
				// The blip is looked up again under the returned blip fill, so the new r:embed is
				// set on the element that sits under ndPic.
				ndBlipFill = ndPic.addElement(ndBlipFill);
				ndBlip = (TinyElement) ndBlipFill.selectSingleNode(PptxControl.pptxNamespaces, "./a:blip");
				ndPic.addElement(ndSpPr);

				string correctedExtension = OpenXmlOutputBuilder.correctJPGExtension(pictData.getFilename());

				Relationship relationship = slideRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", "../media/" + correctedExtension);
				ndBlip.addAttribute("r:embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", relationship.getId());

				if (pictData.getBitmapType() == net.obteren.format.htm.HtmlImage.RENDER_SVG)
				{
					addSvgBlip(ndBlip, relationship);
					isSvg = 1;
				}
			}

			// An svgBlip that came from the template, when this call added none, still refers to a
			// template rId; its relationship is copied into this slide.
			TinyElement ndSvgBlip = (TinyElement) ndBlip.selectSingleNode(PptxControl.pptxNamespaces, ".//asvg:svgBlip");
			if (ndSvgBlip != null && isSvg == 0)
			{
				copyBlipRel(ndSvgBlip);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addShapeToTree(TinyElement ndSpTree, ElementPptxConnectorShape shape)
		{
			if (shape.getShapeObject() != null)
			{
				CxnShape pptxCxnShape = shape.getShapeObject();
				TinyDocument pptDoc = pptxCxnShape.getContentDoc();
				TinyElement ndCNvPr = ((TinyElement)pptDoc.selectSingleNode(PptxControl.pptxNamespaces, "./p:cxnSp/p:nvCxnSpPr/p:cNvPr"));
				ndCNvPr.addAttribute("id", shapeCount++ + "");
				ndSpTree.addElement(pptDoc.getRootElement().duplicate());
			}
		}

		/// <summary>
		/// Apply the appropriate font to the pptx file.  This requires adding the font file, putting the
		/// relationship in the rels file, and referencing it in the presentation file.
		/// </summary>
		/// <param name="doc"> </param>
		private void writeFonts(Presentation doc)
		{
			List fonts = doc.getEmbeddedFonts();
			java.util.Iterator it = fonts.iterator();
			while (it.hasNext())
			{
				EmbeddedFont entry = (EmbeddedFont) it.next();
				//normalize to java "/" so it works for all

				string target = entry.getTarget().Replace('\\', '/');
				Relationship rel = doc.getRelationshipsPart().addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/font", target);
				entry.setNewRId(rel.getId());
				// Font files are stored uncompressed under ppt/, using the target with backslashes
				// turned into forward slashes.
				zipWriter.writeFileUncompressed("ppt/" + target, entry.getData());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void createEntryWithComment(TinyElement rootNode, string zipPath, string contentType, string comment)
		{
			// Part names in overrides start with "/", for example "/ppt/slides/slide1.xml".
			contentTypes.add(new ContentTypeOverride("/" + zipPath, contentType));
			createEntryWithComment(rootNode, zipPath, comment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void createEntryWithComment(TinyElement rootNode, string zipPath, string comment)
		{
			try
			{
				zipWriter.createEntry(zipPath);
				net.obteren.util.xml.ITinyWriteDocument doc = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
				if (!StringUtils.isNullOrEmpty(comment))
				{
					doc.addComment(comment);
				}
				doc.addElement(rootNode);
				try
				{
					doc.complete();
				}
				catch (java.io.IOException e)
				{
					throw new TinyException(e);
				}
				zipWriter.closeEntry();
			}
			catch (java.io.IOException e)
			{
				throw new ObterenRuntimeException(EX_MSG, e);
			}
			catch (TinyException ex)
			{
				throw new ObterenRuntimeException(EX_MSG, ex);
			}
		}

		/// <summary>
		/// Write out the end piece of the pptx file - i.e.  the list of files and the content type for each of
		/// them.  This must come last as the list of files is assembled as they are written out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void finish()
		{
			zipWriter.createEntry("[Content_Types].xml");
			net.obteren.util.xml.ITinyWriteDocument doc = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
			net.obteren.util.xml.ITinyWriteElement root = doc.addElement("Types", "http://schemas.openxmlformats.org/package/2006/content-types");
			//have to handle wmf/emf (might have already been done by PptxChart)
			addAllImageContentTypes();
			populateContentTypes(root);
			// All .bin files default to the OLE object content type.
			net.obteren.util.xml.ITinyWriteElement defaultEle = root.addElement("Default");
			defaultEle.addAttribute("Extension", "bin");
			defaultEle.addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.oleObject");
			doc.complete();
			zipWriter.closeEntry();
			writeBinaryFiles();
			try
			{
				zipWriter.finish();
			}
			catch (java.io.IOException e)
			{
				throw new PptxFileException(EX_MSG + " finish()", e);
			}
		}

		/// <summary>
		/// Allocates the next free shape ID, counting up from the baseline set by resetShapeIdAllocator().
		/// A cNvPr id on a graphicFrame must be unique within the slide, so ids start well above the
		/// ones handed out to the other shapes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private long allocateShapeId()
		{
			if (nextShapeId < 0)
			{
				// fall back to a freshly-baselined counter so we never hand out id 0.
				resetShapeIdAllocator();
			}
			do
			{
				nextShapeId++;
			} while (usedShapeIds.contains(java.lang.Long.valueOf(nextShapeId)));
			usedShapeIds.add(java.lang.Long.valueOf(nextShapeId));
			return nextShapeId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyXfrmToGFrame(TinyElement ndFrame, ElementTable elemTable)
		{
			// Builds the frame's a:xfrm from the table's rows, grid and position. Row heights and
			// position are in twips and converted; the grid widths are added as they are.
			int cx = 0;
			TinyElement ndXfrm = ndFrame.addElement(PptxControl.pptxNamespaces, "p:xfrm");

			// Compute height first as it's always available
			int rows = 0;
			int tableHeight = 0;
			// The height is the sum of the rows' calculated heights in twips; for example, rows of
			// 300 and 420 twips give 720 twips, or 457200 EMUs.
			while (rows < elemTable.getNumRows())
			{
				ElementRow row = elemTable.getRow(rows);
				tableHeight += row.getProps().getCalculatedHeight();
				++rows;
			}
			if (elemTable.getTblGrid() != null)
			{
				TinyElement gridEl = elemTable.getTblGrid();
				java.util.Iterator gridColIt = gridEl.children().iterator();
				// Grid column widths are already EMUs, so two columns of 3048000 give cx =
				// 6096000. Columns without a w add nothing.
				while (gridColIt.hasNext())
				{
					TinyElement gridColChild = (TinyElement)gridColIt.next();
					string width = gridColChild.getAttribute("w");
					if (!StringUtils.isNullOrEmpty(width))
					{
						int columnWidthInt = java.lang.Integer.parseInt(width);
						cx += columnWidthInt;
					}
				}
			}
			else
			{
				// Without a template grid, the table's width in twips is converted instead.
				int columnWidthTwips = elemTable.getProps().getWidthTwips();
				cx = TwipstoEmus(columnWidthTwips);
			}
			int cy = TwipstoEmus(tableHeight);
			int x = TwipstoEmus(elemTable.getLeft());
			int y = TwipstoEmus(elemTable.getTop());
			TinyElement ndOff = ndXfrm.addElement(PptxControl.pptxNamespaces, "a:off");
			TinyElement ndExt = ndXfrm.addElement(PptxControl.pptxNamespaces, "a:ext");
			ndOff.addAttribute("x", x + "");
			ndOff.addAttribute("y", y + "");
			ndExt.addAttribute("cx", cx + "");
			ndExt.addAttribute("cy", cy + "");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyGridToTable(TinyElement ndTbl, ElementTable elemTable)
		{
			//if a table when to costume trouble, all columns might have been removed. Therefore, we check the grid
			//to see if all columns exist
			if (shouldUseTemplateGrid(elemTable))
			{
				ndTbl.addElement(elemTable.getTblGrid());
				return;
			}

			TinyElement ndGrid = ndTbl.addElement(PptxControl.pptxNamespaces, "a:tblGrid");
			int i = 0;
			while (i < elemTable.getNumColumnAutoWidths())
			{
				TinyElement gridCol = ndGrid.addElement(PptxControl.pptxNamespaces, "a:gridCol");
				gridCol.addAttribute("w", TwipstoEmus(elemTable.getColumnAutoWidth(i).getColumnWidth()) + "");
				TinyElement extLst = GRID_COL_EXT_LST.duplicate();
				TinyElement ndCol = (TinyElement) extLst.selectSingleNode(PptxControl.pptxNamespaces, "./a:ext/a16:colId");
				// The column id is a random value masked to 32 bits, so it lies between 0 and
				// 4294967295.
				ndCol.addAttribute("val", (new java.util.Random().nextLong() & 0xFFFFFFFFL) + "");
				gridCol.addElement(extLst);

				++i;
			}
		}

		/// <summary>
		/// Adding rows to a table by going through the rows of the table element
		/// </summary>
		/// <param name="ndTbl">    table element in which the rows should be added to </param>
		/// <param name="elemTable"> table element which contains the information about the table, columns, rows, cells, and text </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addRowsToTable(TinyElement ndTbl, ElementTable elemTable)
		{
			for (int i = 0; i < elemTable.getNumRows(); ++i)
			{
				ElementRow row = elemTable.getRow(i);
				addRowToTable(ndTbl, row);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void resetShapeIdAllocator()
		{
			usedShapeIds.clear();
			nextShapeId = SHAPE_ID_BASELINE;
		}

		/// <summary>
		/// Add a specific row (row) to the table (ndTbl)
		/// </summary>
		/// <param name="ndTbl"> table element in which the row should be added to </param>
		/// <param name="row">   row element which contains the information about the row </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addRowToTable(TinyElement ndTbl, ElementRow row)
		{
			TinyElement tr = ndTbl.addElement(PptxControl.pptxNamespaces, "a:tr");
			tr.addAttribute("h", determineOptimalRowHeight(row) + "");

			int colsInRow = row.getNumCells();
			for (int j = 0; j < colsInRow; ++j)
			{
				ElementCell cell = row.getCell(j);
				if (cell.isHorzMerged())
				{
					addCellToRow(tr, cell);
					int span = cell.getNumHorzMerge();
					while (span > 1)
					{
						addEmptyCellToRow(tr, cell);
						span--;
					}
				}
				else if (cell.isEmpty(false))
				{
					addCellToRow(tr, cell);
				}
				else
				{
					addCellToRow(tr, cell);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TinyElement createDefaultTxBody(TinyElement parent)
		{
			TinyElement ele = parent.addElement(PptxControl.pptxNamespaces, "a:txBody");
			ele.addElement(PptxControl.pptxNamespaces, "a:bodyPr");
			ele.addElement(PptxControl.pptxNamespaces, "a:lstStyle");
			ele.addElement(PptxControl.pptxNamespaces, "a:p");
			return ele;
		}

		/// <summary>
		/// Determine the optimal row height for a given row, which will correspond with the tallest
		/// cell in the row </summary>
		/// <param name="row"> it is a row with all the cells </param>
		/// <returns> the optimal height for the given row in EMUs </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int determineOptimalRowHeight(ElementRow row)
		{
			int maxCellHeight = 0;
			int cell = 0;
			while (cell < row.getNumCells())
			{
				java.util.Iterator into = row.getCell(cell).getBody().iterator();
				while (into.hasNext())
				{
					object o = into.next();

					if (o is ElementPara)
					{
						int numLines = ((ElementPara) o).getNumLines();
						int ascent = ((ElementPara) o).getLineAscent();
						int descent = ((ElementPara) o).getDescent();
						int height = (ascent + descent) * numLines;

						if (height > maxCellHeight)
						{
							maxCellHeight = height;
						}
					}
				}
				++cell;
			}
			float fontMultiplyerBonus = 0.0f;
			// The margin depends on the content height: 160–195 adds half, 140–159 adds 18%, and
			// below 140 adds 35%. For example, 180 becomes 270, or 171450 EMUs, and 100 becomes
			// 135. Heights above 195 get no margin.
			if (maxCellHeight <= 195 && maxCellHeight >= 160)
			{
				fontMultiplyerBonus = (float)(maxCellHeight * 0.5);
			}
			else if (maxCellHeight < 160 && maxCellHeight >= 140)
			{
				fontMultiplyerBonus = (float)(maxCellHeight * 0.18);
			}
			else if (maxCellHeight < 140)
			{
				fontMultiplyerBonus = (float)(maxCellHeight * 0.35);
			}
			rowHeights.add(java.lang.Float.valueOf(maxCellHeight + fontMultiplyerBonus));
			if (row.getProps().getHeight() != null)
			{
				return TwipstoEmus(row.getProps().getCalculatedHeight());
			}
			return TwipstoEmus(maxCellHeight + fontMultiplyerBonus);
		}

		/// <summary>
		/// Add cell to row
		/// </summary>
		/// <param name="ndRow"> </param>
		/// <param name="elem">  represents the cell and has all of the information for the cell such as:
		///              the width, height, colspan, rowSpanning, fontSize etc </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addCellToRow(TinyElement ndRow, ElementCell elem)
		{
			if (ndRow == null || elem == null)
			{
				return;
			}

			TinyElement ndTc = ndRow.addElement(PptxControl.pptxNamespaces, "a:tc");

			// gridSpan and rowSpan are written only when more than one column or row is merged;
			// vMerge marks cells covered by a merge from the row above.
			if (elem.isHorzMerged() && elem.getNumHorzMerge() > 1)
			{
				ndTc.addAttribute("gridSpan", java.lang.Integer.toString(elem.getNumHorzMerge()));
			}
			if (elem.isFirstVertMerged() && elem.getNumVertMerged() > 1)
			{
				ndTc.addAttribute("rowSpan", java.lang.Integer.toString(elem.getNumVertMerged()));
			}
			if (elem.isChildVertMerged())
			{
				ndTc.addAttribute("vMerge", "1");
			}

			TinyElement ndTxBody = elem.getTxBody();
			TinyElement ndGeneratedTxBody;
			if (ndTxBody != null)
			{
				ndGeneratedTxBody = ndTc.addElement(ndTxBody.duplicate());
			}
			else
			{
				ndGeneratedTxBody = createDefaultTxBody(ndTc);
			}

			processTxBody(ndGeneratedTxBody, elem.getBody());
			normalizeTxBody(ndGeneratedTxBody);

			TinyElement ndTcPr = elem.getTcPr();
			TinyElement ndGeneratedTcPr;
			if (ndTcPr != null)
			{
				ndGeneratedTcPr = ndTc.addElement(ndTcPr.duplicate());
			}
			else
			{
				ndGeneratedTcPr = ndTc.addElement(PptxControl.pptxNamespaces, "a:tcPr");
			}

			// A calculated background replaces any solid fill in the cell properties at that
			// fill's position, or is appended when there was none, so the color is written as one
			// a:srgbClr.
			if (elem.getProps().getBackground() != null && elem.getProps().getCalculatedBackground() != null && !elem.getProps().getCalculatedBackground().isNull())
			{
				TinyElement ndFill = (TinyElement) ndGeneratedTcPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:solidFill");
				int index = ndGeneratedTcPr.children().size();
				if (ndFill != null)
				{
					index = ndGeneratedTcPr.indexOf(ndFill);
					ndFill.remove();
				}
				ndFill = ndGeneratedTcPr.insertElement(index, (string)PptxControl.pptxNamespaces.get("a"), "a:solidFill");
				TinyElement ndColor = ndFill.addElement(PptxControl.pptxNamespaces, "a:srgbClr");
				ndColor.addAttribute("val", elem.getProps().getCalculatedBackground().getColorBackground().getRgbProperty().getValue());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addEmptyCellToRow(TinyElement ndRow, ElementCell elem)
		{
			TinyElement ndTc = ndRow.addElement(PptxControl.pptxNamespaces, "a:tc");
			ndTc.addAttribute("hMerge", "1");
			TinyElement ndTxBody = ndTc.addElement(PptxControl.pptxNamespaces, "a:txBody");
			ndTxBody.addElement(PptxControl.pptxNamespaces, "a:bodyPr");
			ndTxBody.addElement(PptxControl.pptxNamespaces, "a:lstStyle");
			TinyElement ndP = ndTxBody.addElement(PptxControl.pptxNamespaces, "a:p");
			TinyElement ndEndParaRPr = ndP.addElement(PptxControl.pptxNamespaces, "a:endParaRPr");
			ndEndParaRPr.addAttribute("lang", "en-US");
			TinyElement ndTcPr = elem.getTcPr();
			if (ndTcPr != null)
			{
				ndTc.addElement(ndTcPr.duplicate());
			}
			else
			{
				ndTc.addElement(PptxControl.pptxNamespaces, "a:tcPr");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool shouldUseTemplateGrid(ElementTable elemTable)
		{
			return elemTable.getTblGrid() != null && !elemTable.needsFix && checkDynamicColumns(elemTable);
		}

		private static int TwipstoEmus(float twips)
		{
			// There are 1440 twips and 914400 EMUs to the inch, so this is twips * 635, rounded to
			// nearest. For example, 100 twips give 63500 and 1440 give 914400.
			return (int) (twips * 914400f / 1440f + 0.5f);
		}

		internal static void addCommonNamespaces(TinyElement ndSld)
		{
			// Replicate the namespaces found in the root element of the blank template slide
			if (!ndSld.containsNamespace(relNamespace.getLocalName()))
			{
				ndSld.addNamespace(relNamespace.getLocalName(), relNamespace.getValue());
			}
			if (!ndSld.containsNamespace(dmlNamespace.getLocalName()))
			{
				ndSld.addNamespace(dmlNamespace.getLocalName(), dmlNamespace.getValue());
			}
			if (!ndSld.containsNamespace(pNamespace.getLocalName()))
			{
				ndSld.addNamespace(pNamespace.getLocalName(), pNamespace.getValue());
			}
			if (!ndSld.containsNamespace(p14Namespace.getLocalName()))
			{
				ndSld.addNamespace(p14Namespace.getLocalName(), p14Namespace.getValue());
			}
			if (!ndSld.containsNamespace(a14Namespace.getLocalName()))
			{
				ndSld.addNamespace(a14Namespace.getLocalName(), a14Namespace.getValue());
			}
			if (!ndSld.containsNamespace(a16Namespace.getLocalName()))
			{
				ndSld.addNamespace(a16Namespace.getLocalName(), a16Namespace.getValue());
			}
			if (!ndSld.containsNamespace(mcNamespace.getLocalName()))
			{
				ndSld.addNamespace(mcNamespace.getLocalName(), mcNamespace.getValue());
			}
			if (!ndSld.containsNamespace(p15Namespace.getLocalName()))
			{
				ndSld.addNamespace(p15Namespace.getLocalName(), p15Namespace.getValue());
			}
			if (!ndSld.containsNamespace(p16Namespace.getLocalName()))
			{
				ndSld.addNamespace(p16Namespace.getLocalName(), p16Namespace.getValue());
			}
			if (!ndSld.containsNamespace(thm15Namespace.getLocalName()))
			{
				ndSld.addNamespace(thm15Namespace.getLocalName(), thm15Namespace.getValue());
			}
			if (!ndSld.containsNamespace(adecNamespace.getLocalName()))
			{
				ndSld.addNamespace(adecNamespace.getLocalName(), adecNamespace.getValue());
			}
			if (!ndSld.containsNamespace(ahypNamespace.getLocalName()))
			{
				ndSld.addNamespace(ahypNamespace.getLocalName(), ahypNamespace.getValue());
			}
			if (!ndSld.containsNamespace(asvgNamespace.getLocalName()))
			{
				ndSld.addNamespace(asvgNamespace.getLocalName(), asvgNamespace.getValue());
			}
			if (!ndSld.containsNamespace(vNamespace.getLocalName()))
			{
				ndSld.addNamespace(vNamespace.getLocalName(), vNamespace.getValue());
			}
			// mc:Ignorable is added only when absent; it lists the extension prefixes a reader may
			// skip.
			if (!ndSld.containsAttribute("mc:Ignorable", mcNamespace.getValue()))
			{
				ndSld.addAttribute("mc:Ignorable", mcNamespace.getValue(), "p14 a14 p15 p16 a16 thm15 adec ahyp v");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writePicture(DocHeader.PictData pictData)
		{
			//if it's a wmf file, it will be compressed, which for some reason trips up PowerPoint
			string filename = OpenXmlOutputBuilder.correctJPGExtension(pictData.getFilename());
			string file = FileUtils.filename(filename);
			byte[] data;
			if (pictData.isCompressedMetafile())
			{
				// A compressed metafile is expanded, and its name loses its last character and
				// gains an "f", so "image1.emz" becomes "image1.emf". A failed expansion is
				// rethrown with the file name.
				filename = java.lang.String.format("ppt\\media\\%sf", new object[] { file.Substring(0, file.Length - 1) });
				try
				{
					data = ImageHandler.decompressWmf(pictData.getData());
				}
				catch (java.io.IOException e)
				{
					throw new ObterenRuntimeException(java.lang.String.format("%s: decompression failed", new object[] { filename }), e);
				}
			}
			else
			{
				filename = java.lang.String.format("ppt\\media\\%s", new object[] { file });
				data = pictData.getData();
			}

			if (!filesWritten.containsKey(filename))
			{
				zipWriter.writeFileUncompressed(filename, data);
				filesWritten.put(filename, "");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void handleChar(ElementChar character)
		{
			recalculatedRidForChar = null;
			checkHLink(character, slideOn.getRelationshipsPart(), slideRels);

			ndR = ndP.addElement(PptxControl.pptxNamespaces, "a:r");
			charOn = character;

			TinyElement ndRPr = character.rPr;
			TinyElement newNdRPr;
			if (ndRPr != null)
			{
				newNdRPr = ndR.addElement(ndRPr.duplicate());
			}
			else
			{
				newNdRPr = ndR.addElement(PptxControl.pptxNamespaces, "a:rPr");
			}

			// The applicator then adds the element's character formatting to the run properties.
			PptxCharApplicator applicator = new PptxCharApplicator(newNdRPr, character);
			applicator.applyCharToRunProps();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addTextIfNotEmpty(string text)
		{
			if (text.Length < 1)
			{
				PptxUtils.deleteLastRun(ndP);
			}
			else
			{
				addText(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addText(string text)
		{
			TinyElement ndT = (TinyElement) ndR.selectSingleNode(PptxControl.pptxNamespaces, "./a:t");
			if (ndT != null)
			{
				ndT.addText(text);
			}
			else
			{
				ndT = ndR.addElement(PptxControl.pptxNamespaces, "a:t");
				ndT.setText(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void checkHLink(ElementChar charOn, RelationshipsPart srcRels, RelationshipsPart destRels)
		{
			if (charOn.rPr != null)
			{
				TinyElement ndHlinkOld = (TinyElement)charOn.rPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:hlinkClick");
				if (ndHlinkOld != null)
				{
					string relIdOld = ndHlinkOld.getAttribute("r:id", (string)PptxControl.pptxNamespaces.get("r"));
					if (!StringUtils.isNullOrEmpty(relIdOld))
					{
						//work out the rel id for the slide we're building
						Relationship relationshipFromSrc = srcRels.getRelationship(relIdOld);
						if (relationshipFromSrc == null)
						{
							ndHlinkOld.remove();
						}
						else if ("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink".Equals(relationshipFromSrc.getType()))
						{
							if (relationshipFromSrc.getTarget().ToLower().StartsWith("wrdp://"))
							{
								ndHlinkOld.remove();
							}
							else
							{
								TinyElement tinyRel = destRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", relationshipFromSrc.getTarget(), "External").generateOpenXML().getRootElement();
								// The new id is read from the generated relationship, so "rId12"
								// gives 12 and the attribute becomes "rId12" again.
								int rid = int.Parse(tinyRel.getAttribute("Id").Substring(3));
								ndHlinkOld.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + rid);
								recalculatedRidForChar = new TwoTuple("rId" + rid, relationshipFromSrc.getTarget());
							}
						}
						else if ("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image".Equals(relationshipFromSrc.getType()))
						{
							ndHlinkOld.remove();
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getXPos()
		{
			ElementRow row = getRow();
			ElementCell cell = getCell();
			RectangleInt rect = row.getRect();
			int accumulator = row._cellToCol(cell);
			return (rect.x + accumulator) + cell.getProps().getCalculatedPadding().getLeft();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getYPos(ElementPict element)
		{
			ElementTable table = getTable();

			float yOffset = table.getYPos() + rowHeightUpTo(getRowInd());

			return (int) yOffset + element.getHeight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyXfrmToShapePr(ElementBlock element, TinyElement ndSpPr)
		{
			TinyElement ndXfrm = ndSpPr.addElement(PptxControl.pptxNamespaces, "a:xfrm");
			int cx = TwipstoEmus(element.getWidth());
			int cy = TwipstoEmus(element.getHeight());
			int x = TwipstoEmus(element.getXPos());
			int y = TwipstoEmus(element.getYPos());
			TinyElement ndOff = ndXfrm.addElement(PptxControl.pptxNamespaces, "a:off");
			TinyElement ndExt = ndXfrm.addElement(PptxControl.pptxNamespaces, "a:ext");
			ndOff.addAttribute("x", x + "");
			ndOff.addAttribute("y", y + "");
			ndExt.addAttribute("cx", cx + "");
			ndExt.addAttribute("cy", cy + "");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TinyElement defaultPrstGeom()
		{
			TinyElement ndRet = TinyElement.fromTagName("a:prstGeom", "xmlns:a", (string)PptxControl.pptxNamespaces.get("a"));
			ndRet.addAttribute("prst", "rect");
			ndRet.addElement(PptxControl.pptxNamespaces, "a:avLst");
			return ndRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addSvgBlip(TinyElement ndBlip, Relationship rel)
		{
			TinyElement ndExtLst = (TinyElement) ndBlip.selectSingleNode(PptxControl.pptxNamespaces, "./a:extLst");
			if (ndExtLst == null)
			{
				ndExtLst = ndBlip.addElement(PptxControl.pptxNamespaces, "a:extLst");
			}

			// Remove any defaults
			TinyElement ndOldExt1 = (TinyElement) ndExtLst.selectSingleNode(PptxControl.pptxNamespaces, "./a:ext[@uri=\"{96DAC541-7B7A-43D3-8B79-37D633B846F1}\"]");
			if (ndOldExt1 != null)
			{
				ndOldExt1.remove();
			}

			// Create the first one if it doesn't exist
			TinyElement ndExt1 = (TinyElement) ndExtLst.selectSingleNode(PptxControl.pptxNamespaces, "./a:ext[@uri=\"{28A0092B-C50C-407E-A947-70E740481C1C}\"]");
			if (ndExt1 == null)
			{
				ndExt1 = ndExtLst.addElement(PptxControl.pptxNamespaces, "a:ext");
				ndExt1.addAttribute("uri", "{28A0092B-C50C-407E-A947-70E740481C1C}");
				TinyElement ndElem = ndExt1.addElement(PptxControl.pptxNamespaces, "a14:useLocalDpi");
				ndElem.addAttribute("xmlns:a14", "http://schemas.microsoft.com/office/drawing/2010/main");
				ndElem.addAttribute("val", "0");
			}

			// Create the svg ext
			TinyElement ndExt2 = ndExtLst.addElement(PptxControl.pptxNamespaces, "a:ext");
			ndExt2.addAttribute("uri", "{96DAC541-7B7A-43D3-8B79-37D633B846F1}");
			TinyElement ndSvgBlip = ndExt2.addElement(PptxControl.pptxNamespaces, "asvg:svgBlip");
			ndSvgBlip.addAttribute("xmlns:asvg", "http://schemas.microsoft.com/office/drawing/2016/SVG/main");
			ndSvgBlip.addAttribute("r:embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", rel.getId());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeAppXml(int numPages)
		{
			try
			{
				zipWriter.createEntry("docProps\\app.xml");
				net.obteren.util.xml.ITinyWriteDocument doc = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
				net.obteren.util.xml.ITinyWriteElement cp = doc.addElement("Properties", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
				cp.addNamespace("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
				cp.addElement("Slides").setText(java.lang.Integer.toString(numPages));
				cp.addElement("Application").setText("Microsoft Office PowerPoint");
				cp.addElement("Company").setText(proc.getCompany());
				cp.addElement("AppVersion").setText("12.0000");
				try
				{
					doc.complete();
				}
				catch (java.io.IOException e)
				{
					throw new TinyException(e);
				}
				zipWriter.closeEntry();
			}
			catch (java.io.IOException e)
			{
				throw new ObterenRuntimeException(EX_MSG, e);
			}
			catch (TinyException ex)
			{
				throw new ObterenRuntimeException(EX_MSG, ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeCoreXml(string title, string subject, string keywords)
		{
			try
			{
				zipWriter.createEntry("docProps\\core.xml");
				net.obteren.util.xml.ITinyWriteDocument doc = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
				net.obteren.util.xml.ITinyWriteElement cp = doc.addElement("cp:coreProperties", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
				cp.addNamespace("dc", "http://purl.org/dc/elements/1.1/");
				cp.addNamespace("dcterms", "http://purl.org/dc/terms/");
				cp.addNamespace("dcmitype", "http://purl.org/dc/dcmitype/");
				cp.addNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				// Title, subject and keywords are written only when non-empty; the creator is
				// always written.
				if (title != null && title.Length > 0)
				{
					cp.addElement("dc:title").setText(title);
				}
				if (subject != null && subject.Length > 0)
				{
					cp.addElement("dc:subject").setText(subject);
				}
				cp.addElement("dc:creator").setText(buildFluentEngineGeneratedByValue());
				if (keywords != null && keywords.Length > 0)
				{
					cp.addElement("cp:keywords").setText(keywords);
				}
				// The timestamp is local time shifted back by the time zone's raw offset and
				// formatted with seconds written as 00 and a literal Z. Created and modified both
				// get this same value.
				java.text.SimpleDateFormat df = new java.text.SimpleDateFormat("yyyy-MM-dd'T'HH:mm:'00Z'");
				GregorianCalendar gc = new GregorianCalendar();
				gc.add(Calendar.MILLISECOND, -java.util.TimeZone.getDefault().getRawOffset());
				cp.addElement("dcterms:created").addAttribute("xsi:type", "dcterms:W3CDTF").setText(df.format(gc.getTime()));
				cp.addElement("dcterms:modified").addAttribute("xsi:type", "dcterms:W3CDTF").setText(df.format(gc.getTime()));
				try
				{
					doc.complete();
				}
				catch (java.io.IOException e)
				{
					throw new TinyException(e);
				}
				zipWriter.closeEntry();
			}
			catch (java.io.IOException e)
			{
				throw new ObterenRuntimeException(EX_MSG, e);
			}
			catch (TinyException ex)
			{
				throw new ObterenRuntimeException(EX_MSG, ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeAutoTagMetadata(string xmlData, int tagProcVersion)
		{
			try
			{
				zipWriter.createEntry("ppt\\tags\\tag1.xml");
				net.obteren.util.xml.ITinyWriteDocument doc = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
				net.obteren.util.xml.ITinyWriteElement tagLst = doc.addElement("p:tagLst", "http://schemas.openxmlformats.org/presentationml/2006/main");
				tagLst.addNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
				tagLst.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");

				// A tag processor version of zero or less writes no version tag.
				if (tagProcVersion > 0)
				{
					tagLst.addElement("p:tag").addAttribute("name", "WR_TAGPROCESSOR").addAttribute("val", java.lang.Integer.toString(tagProcVersion));
				}
				// A null profile writes no profile tags. A profile shorter than VAR_BLK_SIZE is
				// stored in one AUTOTAGPROFILE tag; longer ones are split into numbered tags.
				if (xmlData == null)
				{
					//nothing
				}
				else if (xmlData.Length < VAR_BLK_SIZE)
				{
					tagLst.addElement("p:tag").addAttribute("name", "AUTOTAGPROFILE").addAttribute("val", xmlData);
				}
				else
				{
					TRAP.trap();
					int n = 0;
					// Each chunk holds at most VAR_BLK_SIZE characters. A 150000-character profile
					// becomes AUTOTAGPROFILE0 and AUTOTAGPROFILE1 with 64000 each and
					// AUTOTAGPROFILE2 with 22000; exactly 64000 characters gives just
					// AUTOTAGPROFILE0.
					for (int i = 0; i < xmlData.Length; ++n)
					{
						TRAP.trap(n > 0);
						int len = Math.Min(VAR_BLK_SIZE, xmlData.Length - i);
						tagLst.addElement("p:tag").addAttribute("name", "AUTOTAGPROFILE" + n).addAttribute("val", xmlData.Substring(i, len));
						i += len;
					}
				}
				try
				{
					doc.complete();
				}
				catch (java.io.IOException e)
				{
					throw new TinyException(e);
				}
				zipWriter.closeEntry();
			}
			catch (java.io.IOException e)
			{
				throw new ObterenRuntimeException(EX_MSG, e);
			}
			catch (TinyException ex)
			{
				throw new ObterenRuntimeException(EX_MSG, ex);
			}
		}

		/// <summary>
		/// Checks to see if the columns have spanned the table as the amount of columns were increased.
		/// </summary>
		/// <param name="elemTable">
		/// @return </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkDynamicColumns(ElementTable elemTable)
		{
			TinyElement tableGrid = elemTable.getTblGrid();
			int tableGridCols = elemTable.getNumColumnAutoWidths();
			int matchCount = 0;
			string xmlDoc = tableGrid.ToString();
			int dec = xmlDoc.IndexOf("a:gridCol", 0);
			while (dec != -1)
			{
				matchCount++;
				dec = xmlDoc.IndexOf("<a:gridCol", dec + 10);
			}
			if (matchCount >= tableGridCols)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ShapeTree resolveSpTreeOrNull(Element section)
		{
			ShapeTree shapeTree = null;

			if (section is ElementPict)
			{
				shapeTree = ((ElementPict) section).getSpTree();
			}
			else if (section is ElementTable)
			{
				shapeTree = ((ElementTable) section).getSpTree();
			}
			else if (section is ElementTextbox)
			{
				shapeTree = ((ElementTextbox) section).getSpTree();
			}
			else if (section is ElementPptxConnectorShape)
			{
				shapeTree = ((ElementPptxConnectorShape) section).getSpTree();
			}

			//fallback to nearest parent
			if (shapeTree == null && inTable)
			{
				ElementTable table = getTable();
				if (table != null)
				{
					shapeTree = table.getSpTree();
				}
			}
			if (shapeTree == null && textboxOn != null)
			{
				shapeTree = textboxOn.getSpTree();
			}
			if (shapeTree == null && slideOn != null)
			{
				shapeTree = slideOn.getRootShapeTree();
			}

			return shapeTree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private float rowHeightUpTo(int index)
		{
			float rowHeight = 0.0f;
			int i = 0;
			while (i < index)
			{
				rowHeight += ((java.lang.Float)rowHeights.get(i)).floatValue();
				++i;
			}
			return rowHeight;
		}

		/// <summary>
		/// Go through spTree and make sure the elements are in the correct order</summary>
		/// <param name="spTree"> sp tree </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void fixSPTreeOrder(TinyElement spTree)
		{
			ArrayList children = new ArrayList();

			// go through and pull out all children with z-index attribute and store in local
			java.util.Iterator childrenIterator = spTree.children().iterator();
			while (childrenIterator.hasNext())
			{
				TinyElement childEl = (TinyElement)childrenIterator.next();
				// Every child with a z index is lifted out in document order, and groups are
				// reordered inside as well.
				if (childEl.containsAttribute("z"))
				{
					children.add(childEl);
					childEl.remove();
				}

				// keeping indexes of group shape tree seems to work
				if ("p:grpSp".Equals(childEl.getQualifiedName()))
				{
					fixSPTreeOrder(childEl);
				}
			}

			// place the children with z-index into the correct position
			java.util.Iterator childrenWithZIndexIterator = children.iterator();
			while (childrenWithZIndexIterator.hasNext())
			{
				TinyElement childEl = (TinyElement)childrenWithZIndexIterator.next();
				// Each lifted child is inserted before the first child whose z is equal or higher,
				// counting the children without z in front of it. For example, [A, B z=5, C, D
				// z=2] becomes [A, C, D, B]. Of two children with the same z, the later one is
				// inserted in front of the earlier one.
				java.util.Iterator it = spTree.children().iterator();
				int i = 0;
				long zLevel = long.Parse(childEl.getAttribute("z"));
				while (it.hasNext())
				{
					TinyElement treeEl = (TinyElement)it.next();
					if (!treeEl.containsAttribute("z"))
					{
						++i;
						continue;
					}
					long treeZ = long.Parse(treeEl.getAttribute("z"));
					if (treeZ < zLevel)
					{
						++i;
						continue;
					}
					break;
				}
				spTree.insertElement(i, childEl);
			}

			// remove the added index attribute
			childrenWithZIndexIterator = spTree.children().iterator();
			while (childrenWithZIndexIterator.hasNext())
			{
				TinyElement childEl = (TinyElement)childrenWithZIndexIterator.next();
				if (childEl.containsAttribute("z"))
				{
					childEl.removeAttribute("z");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void buildSection(ElementSection section)
		{
			finishSlide();
			slideOn = section.getTemplateSlide();
			if (slideOn == null)
			{
				return;
			}

			numSlides++;
			slideFilenameOn = "slide" + numSlides + ".xml";
			// The slide relationship is added to the presentation before close serializes it, so
			// every started slide is listed.
			wrSrcDoc.getHeader().getPresentation().getRelationshipsPart().addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/slide", "slides/" + slideFilenameOn);
			if (section.getSlideSectionId().isSet())
			{
				wrSrcDoc.getHeader().getPresentation().getSlideNameToSectionIdMap().put(slideFilenameOn, section.getSlideSectionId().getValue());
			}

			// carry over the external relationships of the template slide
			java.util.Iterator itRel = section.getTemplateSlide().getRelationshipsPart().iterator();
			while (itRel.hasNext())
			{
				Relationship rel = (Relationship) itRel.next();
				if (rel.isExternal() && !rel.getTarget().StartsWith("wrdp://"))
				{
					slideRels.addRelationship(rel);
				}
			}

			// The section break and each page break it produced are passed to fieldData, so
			// slide-number fields show the right page.
			int numPageBreaks = section.getNumPageBreaksOutput();
			fieldData.sectionBreak(section, -1);
			while (numPageBreaks-- > 0)
			{
				fieldData.pageBreak(true);
			}

			slideOn = section.getTemplateSlide();
			// Any custom data list is removed from the template content before the slide XML is
			// loaded.
			TinyElement ndCustDataLst = (TinyElement) slideOn.getSlideContent().selectSingleNode(PptxControl.pptxNamespaces, "./p:sld/p:cSld/p:custDataLst");
			if (ndCustDataLst != null)
			{
				ndCustDataLst.remove();
			}
			ndSld = TinyDocument.load(slideOn.getSlideContent()).getRootElement();
			arrCharts.clear();
			ShapeTree rootShapeTree = slideOn.getRootShapeTree();
			// The root tree is generated empty and placed first in p:cSld, or right after p:bg
			// when there is a background, so the shapes added later are the only ones on it.
			spTreeOn = rootShapeTree.generateEmptyPresentationML().getRootElement();
			TinyElement ndCSld = (TinyElement) ndSld.selectSingleNode(PptxControl.pptxNamespaces, "./p:cSld");
			if (ndCSld == null)
			{
				ndCSld = ndSld.addElement(PptxControl.pptxNamespaces, "p:cSld");
			}
			TinyElement ndBg = (TinyElement) ndCSld.selectSingleNode(PptxControl.pptxNamespaces, "./p:bg");
			int spTreeIndex = ndBg == null ? 0 : 1;
			spTreeOn = ndCSld.insertElement(spTreeIndex, spTreeOn);
			// The shape-tree map is cleared for each slide and starts with only the root.
			spTrees.clear();
			spTrees.put(java.lang.Integer.valueOf(slideOn.getRootShapeTree().getSpTreeId()), spTreeOn);

			// Each slide is linked to its section's layout, or to slideLayout1.xml when none is
			// set.
			string layoutFilename = section.getLayoutFilename().getValue();
			if (layoutFilename == null)
			{
				layoutFilename = "slideLayout1.xml";
			}
			slideRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideLayout", "../slideLayouts/" + layoutFilename);

			// background picture
			if (ndBg != null && section.background != null && section.background.getPicInd() != null)
			{
				int picInd = section.background.getPicInd().intValue();
				DocHeader.PictData pictData = (DocHeader.PictData) wrSrcDoc.getHeader().getPictCache().get(picInd);
				Relationship relSource = slideOn.getRelationshipsPart().getRelationshipByPartialTarget(pictData.getFilename(), true);
				TinyElement ndBlip = (TinyElement) ndBg.selectSingleNode(PptxControl.pptxNamespaces, "./p:bgPr/a:blipFill/a:blip");
				Relationship newRel = slideRels.addRelationship(relSource.getType(), relSource.getTarget());
				ndBlip.removeAttribute("r:embed", (string)PptxControl.pptxNamespaces.get("r"));
				ndBlip.addAttribute("r:embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", newRel.getId());
			}

			// slide tags
			TinyList ndlTags = ndCSld.selectNodes(PptxControl.pptxNamespaces, "./p:custDataLst/p:tags");
			// Tag lists found in the slide get their relationships copied into slideRels, with
			// r:id rewritten to the new id.
			java.util.Iterator itTags = ndlTags.iterator();
			while (itTags.hasNext())
			{
				TinyElement ndTags = (TinyElement) itTags.next();
				string relId = ndTags.getAttribute("r:id", (string)PptxControl.pptxNamespaces.get("r"));
				if (!StringUtils.isNullOrEmpty(relId))
				{
					Relationship relSource = slideOn.getRelationshipsPart().getRelationship(relId);
					Relationship newRel = slideRels.addRelationship(relSource.getType(), relSource.getTarget());
					ndTags.removeAttribute("r:id", (string)PptxControl.pptxNamespaces.get("r"));
					ndTags.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", newRel.getId());
				}
			}

			isFirstSlide = false;
		}

		public override void buildChar(ElementChar character)
		{
		}

		public override void buildPara(ElementPara para, ElementChar character)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void buildTable(ElementTable table)
		{
			inTable = true;
			rowHeights.clear();
			processSpTreeOn(table);
			appyTableToShape(table, spTreeOn);
		}

		public override void buildTableEnd(ElementTableEnd elem)
		{
			inTable = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void buildTextbox(ElementTextbox elemTextBox)
		{
			processSpTreeOn(elemTextBox);
			// textboxOn stays set until buildTextboxEnd, so pictures built in between are placed
			// at the text box position.
			textboxOn = elemTextBox;
			TextBox textBox = (TextBox) elemTextBox.getShapeTreeElement();
			TinyElement ndSpPr = textBox.getNdSpPr();
			if (ndSpPr != null)
			{
				// A picture fill on the text box keeps working because its relationship is copied
				// into this slide.
				TinyElement ndBlip = (TinyElement) ndSpPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:blipFill/a:blip");
				if (ndBlip != null)
				{
					copyBlipRel(ndBlip);
				}
			}

			// The id is set on the template content before the shape XML is generated from it.
			TinyElement ndCNvPr = (TinyElement) textBox.getContentDoc().selectSingleNode(PptxControl.pptxNamespaces, ".//p:cNvPr");
			ndCNvPr.addAttribute("id", shapeCount++ + "");

			TinyElement ndSp = textBox.generatePresentationML().getRootElement();
			TinyElement ndTxBody = (TinyElement) ndSp.selectSingleNode(PptxControl.pptxNamespaces, ".//p:txBody");
			processTxBody(ndTxBody, elemTextBox.getElementBody());
			normalizeTxBody(ndTxBody);
			if (elemTextBox.isZIndexSet())
			{
				ndSp.addAttribute("z", elemTextBox.getZIndex() + "");
			}

			// drop empty, invisible text boxes
			bool keepShape = isNormalShape(ndSp) || checkIfTextBoxHasVisibleText(ndTxBody) || textboxHasVisibleStyling(elemTextBox) || containsPlaceholder(ndSp);
			if (keepShape)
			{
				spTreeOn.addElement(ndSp);
			}
		}

		public override void buildTextboxEnd(ElementTextboxEnd elem)
		{
			textboxOn = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void buildChart(ElementChart elem)
		{
			// Outside a PowerPoint template, charts go to the inherited handling; otherwise they
			// are queued for finishSlide.
			if (!docHdr.isPowerPointTemplate())
			{
				TRAP.trap();
				base.buildChart(elem);
				return;
			}
			buildChartBase(elem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void buildChartNative(ElementChartNative elem)
		{
			if (!docHdr.isPowerPointTemplate())
			{
				TRAP.trap();
				base.buildChartNative(elem);
				return;
			}
			buildChartBase(elem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void buildPict(ElementPict pic)
		{
			// The tree is resolved first so the picture lands in its group or in the current
			// table's or text box's tree.
			processSpTreeOn(pic);
			addPictToTree(spTreeOn, pic);
		}

		public override void buildText(ElementDisplay elem)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void buildPptConnector(ElementPptxConnectorShape shape)
		{
			processSpTreeOn(shape);
			addShapeToTree(spTreeOn, shape);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void close()
		{
			bool isMacroEnabled = wrSrcDoc.getHeader().getTemplateFormat() == ProcessReport.TEMPLATE_TYPE_PPTM;
			Presentation presentation = wrSrcDoc.getHeader().getPresentation();
			writeFonts(presentation);
			createEntryWithComment(presentation.generatePresentationML().getRootElement(), "ppt/presentation.xml", isMacroEnabled ? "application/vnd.ms-powerpoint.presentation.macroEnabled.main+xml" : "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml", buildGeneratedByString(proc));
			presentation.getRelationshipsPart().addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme", "theme/theme1.xml");
			createEntry(presentation.getRelationshipsPart().generateOpenXML().getRootElement(), "ppt/_rels/presentation.xml.rels");
			finishSlide();
			finish();
		}

		public override void buildLink(ElementLink elemLink)
		{
			linkOn = elemLink;
		}

		public override void buildLinkEnd(ElementLinkEnd linkEnd)
		{
			linkOn = null;
		}
	}
}
