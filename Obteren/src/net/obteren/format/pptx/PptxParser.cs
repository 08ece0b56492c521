using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using Convert = net.obteren.util.Convert;
using XmlElement = net.obteren.util.xml.XmlElement;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// Title: PptxParser
	/// Description: Reads the parts of a PowerPoint template (presentation, properties, table styles,
	/// masters, layouts, slides) into the document model and the presentation model. Each part is read
	/// as a SAX stream: an element is looked up in the control map of its nearest parent that set one,
	/// and the control found handles it (and may set the map for its own children).
	/// </summary>
	public partial class PptxParser : OfficeMLParserBase
	{
		private static Logger log;

		/// <summary>Content type of a part to the map that holds the control of its root element.</summary>
		private static java.util.Map contentTypeMap;

		// The child-control maps. Key: element name with its prefix; value: the control.
		internal static java.util.Map corePropertiesMap;
		internal static java.util.Map ppt_presentationMap;
		internal static java.util.Map ppt_presentationExtLstMap;
		internal static java.util.Map ppt_presentationExtMap;
		internal static java.util.Map ppt_sectionLstMap;
		internal static java.util.Map ppt_sectionMap;
		internal static java.util.Map ppt_defaultTextStyleMap;
		internal static java.util.Map ppt_defPPrMap;
		internal static java.util.Map ppt_lvlpPrMap;
		internal static java.util.Map ppt_pPrMap;
		internal static java.util.Map ppt_spcNEXTMap;
		internal static java.util.Map ppt_tabLstMap;
		internal static java.util.Map ppt_defRPrMap;
		internal static java.util.Map ppt_rPrMap;
		internal static java.util.Map ppt_endParaRPrMap;
		internal static java.util.Map ppt_solidFillMap;
		internal static java.util.Map ppt_colorFamilyMap;
		internal static java.util.Map ppt_contourClrMap;
		internal static java.util.Map ppt_extrusionClrMap;
		internal static java.util.Map ppt_bgRefMap;
		internal static java.util.Map ppt_styleChildrenMap;
		internal static java.util.Map ppt_duoToneMap;
		internal static java.util.Map ppt_outerShdwMap;
		internal static java.util.Map ppt_clrMruMap;
		internal static java.util.Map ppt_fillMap;
		internal static java.util.Map ppt_fillOverlayMap;
		internal static java.util.Map ppt_lnMap;
		internal static java.util.Map ppt_ln_x_Map;
		internal static java.util.Map ppt_tcPrMap;
		internal static java.util.Map ppt_bdrSideMap;
		internal static java.util.Map ppt_tcBdrMap;
		internal static java.util.Map ppt_tcStyleMap;
		internal static java.util.Map ppt_tcTxStyleMap;
		internal static java.util.Map ppt_bandedMap;
		internal static java.util.Map ppt_firstLastColRowMap;
		internal static java.util.Map ppt_wholeTblMap;
		internal static java.util.Map ppt_tblStyleMap;
		internal static java.util.Map ppt_tblStyleLstMap;
		internal static java.util.Map ppt_viewPrMap;
		internal static java.util.Map ppt_normalViewPrMap;
		internal static java.util.Map ppt_slideViewPrMap;
		internal static java.util.Map ppt_cSldViewPrMap;
		internal static java.util.Map ppt_cViewPrMap;
		internal static java.util.Map ppt_scaleMap;
		internal static java.util.Map ppt_guideLstMap;
		internal static java.util.Map ppt_notesTextViewPrMap;
		internal static java.util.Map ppt_presentationPrMap;
		internal static java.util.Map ppt_tagLstMap;
		internal static java.util.Map ppt_SlideMasterMap;
		internal static java.util.Map ppt_txStylesMap;
		internal static java.util.Map ppt_titleStyleMap;
		internal static java.util.Map ppt_otherStyleMap;
		internal static java.util.Map ppt_lstStyleMap;
		internal static java.util.Map ppt_sldLayoutMap;
		internal static java.util.Map ppt_sldMap;
		internal static java.util.Map ppt_clrMapOvrMap;
		internal static java.util.Map ppt_cSldMap;
		internal static java.util.Map ppt_bgMap;
		internal static java.util.Map ppt_bgPrMap;
		internal static java.util.Map ppt_blipFillMap;
		internal static java.util.Map ppt_blipMap;
		internal static java.util.Map ppt_stretchMap;
		internal static java.util.Map ppt_spTreeMap;
		internal static java.util.Map ppt_nvGrpSpPrMap;
		internal static java.util.Map ppt_grpSpPrMap;
		internal static java.util.Map ppt_spMap;
		internal static java.util.Map ppt_cxnSpMap;
		internal static java.util.Map ppt_nvCxnSpPrMap;
		internal static java.util.Map ppt_nvSpPrMap;
		internal static java.util.Map ppt_cNvSpPrMap;
		internal static java.util.Map ppt_nvPrMap;
		internal static java.util.Map ppt_spPrMap;
		internal static java.util.Map ppt_xfrmMap;
		internal static java.util.Map ppt_prstGeomMap;
		internal static java.util.Map ppt_avLstMap;
		internal static java.util.Map ppt_custGeomMap;
		internal static java.util.Map ppt_gdLstMap;
		internal static java.util.Map ppt_ahLstMap;
		internal static java.util.Map ppt_ahXYMap;
		internal static java.util.Map ppt_ahPolarMap;
		internal static java.util.Map ppt_cxnLstMap;
		internal static java.util.Map ppt_cxnMap;
		internal static java.util.Map ppt_pathLstMap;
		internal static java.util.Map ppt_pathMap;
		internal static java.util.Map ppt_pathChildrenMap;
		internal static java.util.Map ppt_effectLstMap;
		internal static java.util.Map ppt_scene3dMap;
		internal static java.util.Map ppt_lightRigMap;
		internal static java.util.Map ppt_sp3dMap;
		internal static java.util.Map ppt_styleMap;
		internal static java.util.Map ppt_prstTxWarpMap;
		internal static java.util.Map ppt_txBodyMap;
		internal static java.util.Map ppt_pMap;
		internal static java.util.Map ppt_rMap;
		internal static java.util.Map ppt_picMap;
		internal static java.util.Map ppt_nvPicPrMap;
		internal static java.util.Map ppt_cNvPicPrMap;
		internal static java.util.Map ppt_graphicFrameMap;
		internal static java.util.Map ppt_nvGraphicFramePrMap;
		internal static java.util.Map ppt_graphicMap;
		internal static java.util.Map ppt_graphicDataMap;
		internal static java.util.Map ppt_tblMap;
		internal static java.util.Map ppt_tblPrMap;
		internal static java.util.Map ppt_tblGridMap;
		internal static java.util.Map ppt_trMap;
		internal static java.util.Map ppt_tcMap;
		internal static java.util.Map ppt_gf_txBodyMap;
		internal static java.util.Map ppt_gf_pMap;
		internal static java.util.Map ppt_gf_rMap;

		/// <summary>
		/// The table styles given to a table whose tblPr names no style: no part style overrides, so
		/// the cells keep their own formatting.
		/// </summary>
		internal static TableStyles DEFAULT_TBL_STYLES;

		/// <summary>The document built from the template.</summary>
		internal Document doc;
		internal ProcessReport proc;
		/// <summary>The package being read.</summary>
		internal OfficeZipParser pptxFile;
		/// <summary>The reader of the part being parsed; it captures fragments of raw XML for the controls.</summary>
		internal TinyReadDocument reader;
		/// <summary>Number of elements read (for error messages).</summary>
		internal int numElements;
		/// <summary>
		/// The elements open in the part being read, outermost first. An element is on it while its
		/// control's startElement runs and is taken off before its control's endElement runs.
		/// </summary>
		internal XmlElement.XmlElementList pptxElemStack;

		internal Presentation presentationOn;
		internal SlideBase slideBaseOn;
		internal SlideNormal slideNormalOn;
		internal SlideLayout slideLayoutOn;
		internal SlideMaster slideMasterOn;
		internal PptxTheme themeOn;
		/// <summary>The colour map of the slide master: scheme names (bg1, tx1...) to theme colour names.</summary>
		internal java.util.Map masterClrMap;
		internal ElementSection sectOn;
		internal int slideCount;
		internal bool doSectBreak;

		internal ShapeTree shapeTreeOn;
		internal ShapeBase shapeOn;
		internal ElementPict pictOn;
		internal ElementTextbox textboxOn;
		internal ElementPptxConnectorShape elementShapeOn;
		/// <summary>Index in the root body where the next picture of the slide goes (-1 if none yet).</summary>
		internal int pictInsertInd;
		internal bool usePicZLevel;
		internal int zLevel;
		internal int zLevelPic;
		internal int defaultDPI;

		internal TinyElement ndP;
		internal TinyElement ndR;
		internal ElementField fieldOn;
		internal ElementLink regularHyperlinkOn;
		internal bool onLinkTag;
		internal string tagOn;
		internal int onSpellErr;
		/// <summary>Tags opened in the text of the slide and not closed yet.</summary>
		internal java.util.List tagsInScope;

		internal ColorProperty colorOn;
		internal bool colorOnNoFill;
		internal BgRef bgRefOn;
		internal Border borderOn;
		internal bool onLn;

		internal TableStyles tableStylesOn;
		internal TableStyle tableStyleOn;
		internal TableStyleProps tblStylePropsOn;
		internal int tableLevel;
		internal bool isTcHMerged;
		/// <summary>Column number to the first cell of a vertical merge that is still open.</summary>
		internal java.util.Map vMergeMap;

		/// <summary>The AUTOTAGPROFILE blocks of the tags part, in order.</summary>
		internal java.util.ArrayList dataBlocks;

		/// <summary>The document positions: a new one is pushed for each text body, table and cell.</summary>
		private java.util.LinkedList posStack;
		private PptxControl ctrlOn;
		private string nameOn;
		/// <summary>-1 when reading; else the depth of the element whose content is skipped.</summary>
		private int skipLevel;

		/// <summary>
		/// Creates a parser for a PowerPoint package.
		/// </summary>
		/// <param name="pptxFile"> the package. </param>
		/// <param name="properties"> the report properties. </param>
		public PptxParser(OfficeZipParser pptxFile, ReportProperties properties) : base(properties)
		{
			this.pptxFile = pptxFile;
			doc = new Document();
			doc.getHeader().setTemplateFormat(pptxFile == null ? ProcessReport.TEMPLATE_TYPE_PPTX : pptxFile.getFileType());
			presentationOn = new Presentation();
			pptxElemStack = new XmlElement.XmlElementList();
			posStack = new java.util.LinkedList();
			pushPos(new DocPos(this));
			posOn().bodyOn = doc.getBody();
			masterClrMap = new java.util.HashMap();
			tagsInScope = new java.util.ArrayList();
			dataBlocks = new java.util.ArrayList();
			vMergeMap = new java.util.HashMap();
			pictInsertInd = -1;
			skipLevel = -1;
			defaultDPI = properties.getInt("default.image.dpi");
			chartParser = new net.obteren.chart.chartml.parse.ChartParser(this);
		}

		// IOfficeML / TemplateParser

		public override ProcessReport getProc()
		{
			return proc;
		}

		public override void setProc(ProcessReport proc)
		{
			this.proc = proc;
		}

		public override OfficeZipParser getZipParser()
		{
			return pptxFile;
		}

		public override Document getDocument()
		{
			return doc;
		}

		public override Theme getTheme()
		{
			return doc.getHeader().getTheme();
		}

		public override int getNumElements()
		{
			return numElements;
		}

		public virtual Presentation getPresentationOn()
		{
			return presentationOn;
		}

		/// <summary>
		/// Adds an image of the package to the document's pictures.
		/// </summary>
		/// <param name="imagePath"> path of the image in the package ("ppt/media/image2.png"). </param>
		/// <param name="type"> the bitmap type. </param>
		/// <param name="bytes"> the image; null to read it from the package. </param>
		/// <param name="deleteOriginal"> true if the image is a link rather than embedded. </param>
		/// <returns> the index of the picture in the document header. </returns>
		public override int addPicture(string imagePath, int type, byte[] bytes, bool deleteOriginal)
		{
			if (bytes == null)
				bytes = pptxFile.getFile(imagePath);
			return doc.getHeader().addPicture(imagePath, type, bytes, deleteOriginal);
		}

		/// <summary>
		/// Reads a whole package from the stream into this parser's document.
		/// </summary>
		[Throws(new string[] { "net.obteren.format.TemplateParseException", "java.io.IOException" })]
		public override void parse(java.io.InputStream @in)
		{
			OfficeZipParser old = pptxFile;
			try
			{
				OfficeZipParser zip = new OfficeZipParser(ProcessReport.TEMPLATE_TYPE_PPTX, @in, getProperties());
				pptxFile = zip;
				zip.parse(this);
				zip.close();
			}
			catch (TinyException te)
			{
				if (te.getCause() is TemplateParseException)
					throw (TemplateParseException)te.getCause();
				throw new TemplateParseException(te, TemplateParseException.TYPE_PARSE_ERROR, getStackPath(), numElements);
			}
			finally
			{
				pptxFile = old;
			}
		}

		public override void close()
		{
			pptxElemStack.clear();
			posStack.clear();
		}

		// The SAX handler

		/// <summary>
		/// A part starts: its root element is looked up in the map for the part's content type.
		/// </summary>
		public override void startDocument(TinyReadDocument reader)
		{
			this.reader = reader;
			pptxElemStack.clear();
			skipLevel = -1;
			ctrlOn = null;
			nodeStack.add(new OfficeMLParserBase.StackVars(""));
			java.util.Map map = (java.util.Map)contentTypeMap.get(getContentType());
			if (map != null)
				setProcessControl(map);
		}

		public override void endDocument()
		{
			nodeStack.removeLast();
			ctrlOn = null;
		}

		public override void startPrefixMapping(string prefix, string uri)
		{
		}

		public override void endPrefixMapping(string prefix)
		{
		}

		/// <summary>
		/// An element starts: it goes on the stacks, then the control of the nearest map above it
		/// handles it.
		/// </summary>
		public override void startElement(string namespaceURI, string lName, string qName, TinyReadAttributes attrs)
		{
			try
			{
				string eName = getElementName(namespaceURI, lName);
				numElements++;
				nodeStack.add(new OfficeMLParserBase.StackVars(eName));
				ctrlOn = null;
				OfficeMLParserBase.OfficeMLAttributes attributes = new OfficeMLParserBase.OfficeMLAttributes(attrs);
				XmlElement xmlElement = new XmlElement(eName);
				xmlElement.addAttributes(attributes);
				pptxElemStack.add(xmlElement);

				if (shouldCheckUnsupportedFeature(qName))
					checkUnsupportedFeature(qName, attrs.toMap(), createParentNodeList());

				if (skipLevel != -1 && nodeStack.size() >= skipLevel)
					return;

				// The choice of alternate content is read; its fallback repeats the same content.
				if ("mc:Fallback".Equals(eName))
				{
					skipLevel = nodeStack.size();
					return;
				}

				for (java.util.ListIterator it = nodeStack.listIterator(nodeStack.size() - 1); it.hasPrevious(); )
				{
					OfficeMLParserBase.StackVars st = (OfficeMLParserBase.StackVars)it.previous();
					if (st.map == null)
						continue;
					ctrlOn = (PptxControl)st.map.get(eName);
					if (ctrlOn == null)
					{
						// An unknown VML or Office element is skipped with all it holds; other
						// unknown elements are passed over and their children still looked up.
						int ind = eName.IndexOf(':');
						if (ind > 0)
						{
							string ns = eName.Substring(0, ind);
							if (ns.Equals("v") || ns.Equals("o"))
								skipLevel = nodeStack.size();
						}
						return;
					}
					nameOn = eName;
					ctrlOn.startElement(this, eName, attributes);
					return;
				}
			}
			catch (TemplateParseException ex)
			{
				throw new TinyException(ex);
			}
		}

		/// <summary>
		/// An element ends: it leaves the element stack, its control (found as in startElement)
		/// handles the end, then it leaves the node stack.
		/// </summary>
		public override void endElement(string namespaceURI, string lName, string qName)
		{
			try
			{
				string eName = getElementName(namespaceURI, lName);
				pptxElemStack.removeLast();
				if (skipLevel == -1)
				{
					for (java.util.ListIterator it = nodeStack.listIterator(nodeStack.size() - 1); it.hasPrevious(); )
					{
						OfficeMLParserBase.StackVars st = (OfficeMLParserBase.StackVars)it.previous();
						if (st.map == null)
							continue;
						PptxControl control = (PptxControl)st.map.get(eName);
						if (control != null)
							control.endElement(this, eName);
						break;
					}
				}
				nodeStack.removeLast();
				ctrlOn = null;
				if (nodeStack.size() < skipLevel)
					skipLevel = -1;
			}
			catch (TemplateParseException ex)
			{
				throw new TinyException(ex);
			}
		}

		/// <summary>
		/// Text goes to the control of the element that started last.
		/// </summary>
		public override void characters(char[] buf, int offset, int len)
		{
			try
			{
				if (ctrlOn != null)
					ctrlOn.addText(this, nameOn, new string(buf, offset, len));
			}
			catch (TemplateParseException ex)
			{
				throw new TinyException(ex);
			}
		}

		/// <summary>
		/// Sets the controls for the children of the element being started.
		/// </summary>
		internal virtual void setProcessControl(java.util.Map map)
		{
			((OfficeMLParserBase.StackVars)nodeStack.getLast()).map = map;
		}

		/// <returns> the path of the current element, for error messages. </returns>
		public override string getStackPath()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (java.util.Iterator it = nodeStack.iterator(); it.hasNext(); )
				sb.append(((OfficeMLParserBase.StackVars)it.next()).name).append('/');
			return sb.toString();
		}

		// Positions

		internal virtual DocPos posOn()
		{
			return (DocPos)posStack.getLast();
		}

		/// <summary>Pushes a copy of the position, so changes to the new one leave the saved one.</summary>
		internal virtual void pushPos(DocPos pos)
		{
			posStack.add(new DocPos(this, pos));
		}

		internal virtual void popPos()
		{
			posStack.removeLast();
		}

		/// <returns> the body of the document (the slides). </returns>
		internal virtual ListBody rootBody()
		{
			return ((DocPos)posStack.getFirst()).bodyOn;
		}

		internal virtual void setThemeOn(PptxTheme theme)
		{
			themeOn = theme;
		}

		/// <summary>
		/// The position in the document where parsed elements go.
		/// </summary>
		internal class DocPos : java.lang.Object
		{
			internal ListBody bodyOn;
			internal ElementPara paraOn;
			/// <summary>The run properties of the paragraph that each run starts from.</summary>
			internal ElementChar charPara;
			internal ElementChar charOn;
			internal ElementTable tableOn;
			internal ElementTableProps tablePropsOn;
			internal ElementRow rowOn;
			internal ElementCell cellOn;
			/// <summary>The widths (twips) of the grid columns of the table.</summary>
			internal java.util.List cellWidths;
			internal int mode;
			/// <summary>The largest font size (hundredths of a point) of the runs in the paragraph.</summary>
			private int largestFontSizeInPara;

			internal DocPos(PptxParser parser)
			{
				cellWidths = new java.util.ArrayList();
			}

			internal DocPos(PptxParser parser, DocPos src)
			{
				bodyOn = src.bodyOn;
				paraOn = src.paraOn;
				charPara = src.charPara;
				charOn = src.charOn;
				tableOn = src.tableOn;
				tablePropsOn = src.tablePropsOn;
				rowOn = src.rowOn;
				cellOn = src.cellOn;
				cellWidths = src.cellWidths;
				mode = src.mode;
				largestFontSizeInPara = src.largestFontSizeInPara;
			}

			internal virtual int getLargestFontSizeInPara()
			{
				return largestFontSizeInPara;
			}

			internal virtual void resetLargestFontSizeInPara()
			{
				largestFontSizeInPara = 0;
			}

			internal virtual void updateLargestFontSizeInPara(int size)
			{
				if (size > largestFontSizeInPara)
					largestFontSizeInPara = size;
			}

			/// <summary>
			/// Sets the size of the run (sz, hundredths of a point) on the character element, in half
			/// points, and counts it for the paragraph.
			/// </summary>
			internal virtual void setCharOnFontSize(int size)
			{
				updateLargestFontSizeInPara(size);
				if (charOn != null)
					charOn.setFontSize(java.lang.Integer.valueOf(size / 50));
			}

			internal virtual void setCharOnFontSize(java.lang.Integer size)
			{
				setCharOnFontSize(size.intValue());
			}
		}
	}
}
