using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using Convert = net.obteren.util.Convert;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// What the controls ask of the parser: pictures, colours, borders and backgrounds, the
	/// position of text boxes, and the formatting a paragraph or run inherits from its shape, its
	/// layout, its master and the presentation.
	/// </summary>
	public partial class PptxParser
	{
		private const string REL_IMAGE = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
		private const string REL_SLIDE_LAYOUT = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideLayout";

		// Pictures

		/// <summary>
		/// Starts the picture of a picture, connector or graphic frame; it has no image until its
		/// blip is read.
		/// </summary>
		internal virtual void createPict()
		{
			pictOn = new ElementPict();
			pictOn.setLegit(false);
		}

		/// <summary>
		/// Reads the name and description of the shape (p:cNvPr) into the picture being built. A
		/// description that is a tag makes the picture that tag.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "net.obteren.format.TemplateParseException" })]
		internal virtual void getNameAndDescr(OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			if (pictOn == null)
				return;
			string descr = attrs.getValue("descr");
			string name = attrs.getValue("name");
			if (name == null)
				name = new java.lang.StringBuilder().append("Image").append(doc.getHeader().getNumPictures() + 1).toString();
			pictOn.setName(name);
			pictOn.setDescription(descr);
			if (descr != null && (descr.StartsWith("<wr:", StringComparison.Ordinal) || descr.StartsWith("</wr:", StringComparison.Ordinal)))
			{
				try
				{
					BaseTag tag = BaseTag.factory(descr, 0, true);
					tag.reduceToObjectAttributes();
					pictOn.setTag(tag);
				}
				catch (TagException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, getStackPath(), numElements);
				}
			}
		}

		/// <summary>
		/// Adds the image a relationship of the part points at to the document's pictures.
		/// </summary>
		/// <param name="rId"> the relationship id (r:embed). </param>
		/// <param name="isPicture"> true if the image is that of the picture being built. </param>
		/// <returns> the picture index, -1 if the part has no such image. </returns>
		internal virtual int ppt_saveImage(string rId, bool isPicture)
		{
			Relationship rel = pptxFile.getPartRelationship(rId);
			if (rel == null || rel.getTarget() == null || !REL_IMAGE.Equals(rel.getType()))
				return -1;
			string entry = pptxFile.getEntryFilename().Replace('\\', '/');
			int slash = entry.LastIndexOf('/');
			string path = net.obteren.util.FileUtils.combine(slash == -1 ? "ppt" : entry.Substring(0, slash), rel.getTarget()).Replace('\\', '/');
			byte[] data = pptxFile.getFile(path);
			if (data == null)
				return -1;
			// The media of the package are kept under their name without extension (see
			// OfficeZipParser), so the same image is stored once.
			int dot = path.LastIndexOf('.');
			string key = dot > path.LastIndexOf('/') ? path.Substring(0, dot) : path;
			int ind = doc.getHeader().addPicture(key, net.obteren.format.htm.HtmlImage.stringToTypeNoError(path), data, false);
			if (isPicture && pictOn != null)
			{
				pictOn.setImageIndex(ind);
				pictOn.setLegit(true);
				if (shapeOn is Picture)
					((Picture)shapeOn).setRid(rId);
			}
			return ind;
		}

		/// <summary>
		/// Reads a rectangle given as l, t, r, b in thousandths of a percent (a:srcRect, a:fillRect).
		/// </summary>
		internal static EdgeProperty readRect(ElementPict pict, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			return new EdgeProperty(rectSide(attrs, "l"), rectSide(attrs, "t"), rectSide(attrs, "r"), rectSide(attrs, "b"));
		}

		private static java.lang.Integer rectSide(OfficeMLParserBase.OfficeMLAttributes attrs, string name)
		{
			string val = attrs.getValue(name);
			if (val == null || val.Length == 0)
				return null;
			return java.lang.Integer.valueOf(java.lang.Integer.parseInt(val));
		}

		// Colours, borders and backgrounds

		/// <summary>
		/// The colour of a scheme colour: the master's colour map names the theme colour (bg1 is
		/// lt1...), which the current theme gives; black if the theme has no such colour.
		/// </summary>
		internal virtual RgbColor getThemeColor(TinyElement schemeClr)
		{
			RgbColor rgb = resolveSchemeColor(schemeClr);
			return rgb == null ? new RgbColor() : rgb;
		}

		/// <returns> the theme colour of a scheme colour, null if the theme has none. </returns>
		private RgbColor resolveSchemeColor(TinyElement schemeClr)
		{
			string val = schemeClr.getAttribute("val");
			if (val == null)
				return null;
			string mapped = masterClrMap == null ? null : (string)masterClrMap.get(val);
			if (mapped != null)
				val = mapped;
			Theme theme = themeOn != null ? themeOn : doc.getHeader().getTheme();
			return theme == null ? null : theme.getColorFromClrMap(val);
		}

		/// <summary>
		/// The colour of a colour element (srgbClr, schemeClr, sysClr); null for the others.
		/// </summary>
		private RgbColor getColor(TinyElement clr)
		{
			if (clr == null)
				return null;
			string tag = clr.getQualifiedName();
			if ("a:srgbClr".Equals(tag))
				return RgbColor.fromHexCode(clr.getAttribute("val"));
			if ("a:sysClr".Equals(tag))
				return RgbColor.fromHexCode(clr.getAttribute("lastClr"));
			if ("a:schemeClr".Equals(tag))
				return resolveSchemeColor(clr);
			return null;
		}

		/// <summary>The colour of the first colour element that is a child of the element.</summary>
		private RgbColor getChildColor(TinyElement parent)
		{
			if (parent == null)
				return null;
			TinyList children = parent.children();
			if (children == null)
				return null;
			for (java.util.Iterator it = children.iterator(); it.hasNext(); )
			{
				object child = it.next();
				if (child is TinyElement && PptxUtils.is_ClrTag(((TinyElement)child).getQualifiedName()))
					return getColor((TinyElement)child);
			}
			return null;
		}

		/// <summary>
		/// The solid fill colour of shape properties (p:spPr); null when the shape is not filled
		/// with a colour.
		/// </summary>
		internal virtual RgbColor getColorFromElement(TinyElement spPr)
		{
			return getChildColor((TinyElement)spPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:solidFill"));
		}

		/// <summary>
		/// The border type of a DrawingML compound line (a:ln cmpd); a plain line when none is given.
		/// </summary>
		internal virtual int borderTypeFromST_CompoundLine(string cmpd)
		{
			if ("dbl".Equals(cmpd) || "thickThin".Equals(cmpd) || "thinThick".Equals(cmpd))
				return Border.type_double;
			if ("tri".Equals(cmpd))
				return Border.type_triple;
			return Border.type_single;
		}

		/// <summary>
		/// The border of a table cell side (a:lnL, a:lnR, a:lnT, a:lnB): width, line type and colour;
		/// none when the side has no fill.
		/// </summary>
		internal static Border processBorder(TinyElement ln, PptxParser parser)
		{
			if (ln.selectSingleNode(PptxControl.pptxNamespaces, "./a:noFill") != null)
				return new Border(Border.NONE, 0);
			string w = ln.getAttribute("w");
			int width = w == null ? 12700 : java.lang.Integer.parseInt(w);
			int type = parser.borderTypeFromST_CompoundLine(ln.getAttribute("cmpd"));
			RgbColor rgb = parser.getChildColor((TinyElement)ln.selectSingleNode(PptxControl.pptxNamespaces, "./a:solidFill"));
			return Border.fromEmus(type, width, rgb == null ? ColorProperty.BLACK : new ColorProperty(rgb));
		}

		/// <summary>
		/// Gives the slide being read the background of its layout or master: the colour of its
		/// background properties or reference, and its background picture. The slide's own
		/// background, read later, overrides it.
		/// </summary>
		internal virtual void applyBackground(SlideBase slide)
		{
			RgbColor rgb = null;
			TinyElement bg = slide.selectBg();
			if (bg != null)
			{
				TinyElement bgPr = (TinyElement)bg.selectSingleNode(PptxControl.pptxNamespaces, "./p:bgPr");
				if (bgPr != null)
					rgb = getChildColor((TinyElement)bgPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:solidFill"));
				else
					rgb = getChildColor((TinyElement)bg.selectSingleNode(PptxControl.pptxNamespaces, "./p:bgRef"));
			}
			java.lang.Integer picInd = slide.getBgPicInd();
			if (rgb == null && picInd == null)
				return;
			ColorProperty color = rgb == null ? null : new ColorProperty(rgb);
			Background background = sectOn.background == null ? new Background() : sectOn.background;
			sectOn.background = background.dupWithOverrides(null, color, null, null, null, picInd);
			if (slideCount == 1)
			{
				Background hdr = doc.getHeader().background == null ? new Background() : doc.getHeader().background;
				doc.getHeader().background = hdr.dupWithOverrides(null, color, null, null, null, picInd);
			}
		}

		// Slides

		/// <returns> the file name of the layout the slide's relationships point at ("slideLayout2.xml"). </returns>
		internal virtual string getRelLayoutOn(SlideNormal slide)
		{
			if (slide == null || slide.getRelationshipsPart() == null)
				return null;
			Relationship rel = slide.getRelationshipsPart().getRelationshipByType(REL_SLIDE_LAYOUT);
			if (rel == null)
				return null;
			return OfficeMLParserBase.sanitizeFilename(rel.getTarget());
		}

		/// <summary>
		/// Joins the AUTOTAGPROFILE blocks of the tags part into the document's data.
		/// </summary>
		internal virtual void completeAutoTagData()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (java.util.Iterator it = dataBlocks.iterator(); it.hasNext(); )
				sb.append((string)it.next());
			doc.getHeader().setAutoTagData(sb.toString());
		}

		// Text boxes

		/// <summary>Places the text box (offset and size in EMUs).</summary>
		internal virtual void setTextboxPosition(int x, int y, int cx, int cy)
		{
			textboxOn.left = java.lang.Integer.valueOf(Convert.emuToTwips(x));
			textboxOn.top = java.lang.Integer.valueOf(Convert.emuToTwips(y));
			textboxOn.setExtent(new ExtentProperty(java.lang.Integer.valueOf(Convert.emuToTwips(cx)), java.lang.Integer.valueOf(Convert.emuToTwips(cy))));
		}

		/// <summary>Sets the rotation of the text box (60000ths of a degree, as a:xfrm gives it).</summary>
		internal virtual void setTBoxRotation(string rot)
		{
			if (rot == null || rot.Length == 0)
				return;
			textboxOn.setRotation(java.lang.Integer.valueOf(java.lang.Integer.parseInt(rot)));
		}

		/// <summary>
		/// The vertical anchor of the text (a:bodyPr anchor); other values keep the current one.
		/// </summary>
		internal virtual void setTBoxJustification(string anchor)
		{
			if ("t".Equals(anchor))
				textboxOn.textAnchor = new TextAnchorProperty(0);
			else if ("ctr".Equals(anchor))
				textboxOn.textAnchor = new TextAnchorProperty(1);
			else if ("b".Equals(anchor))
				textboxOn.textAnchor = new TextAnchorProperty(2);
		}

		/// <summary>
		/// The insets of the text (EMUs); a side not given keeps its current value.
		/// </summary>
		internal virtual void setTBoxInset(string bottom, string right, string left, string top)
		{
			EdgeProperty inset = textboxOn.getInset();
			int l = left == null ? inset.getLeft() : Convert.emuToTwips(left);
			int t = top == null ? inset.getTop() : Convert.emuToTwips(top);
			int r = right == null ? inset.getRight() : Convert.emuToTwips(right);
			int b = bottom == null ? inset.getBottom() : Convert.emuToTwips(bottom);
			textboxOn.inset = new EdgeProperty(java.lang.Integer.valueOf(l), java.lang.Integer.valueOf(t), java.lang.Integer.valueOf(r), java.lang.Integer.valueOf(b));
		}

		// Inherited formatting

		/// <summary>
		/// The formatting element that applies to a paragraph of a shape on a slide: the
		/// paragraph's own properties, the shape's list style, the placeholder of the layout, then
		/// what the master gives.
		/// </summary>
		/// <param name="tagName"> the element ("a:spcBef", "a:latin"). </param>
		/// <param name="shape"> the shape of the paragraph. </param>
		/// <param name="levelName"> the level of the paragraph ("a:lvl1pPr"). </param>
		/// <param name="useLevel"> true to look only in that level. </param>
		internal virtual TinyElement getAppliedFormattingElement(string tagName, ShapeNonTable shape, string levelName, bool useLevel)
		{
			TinyElement el = getOwnFormattingElement(tagName, shape, levelName, useLevel);
			if (el != null)
				return el;
			SlideLayout layout = presentationOn.getLayout(getRelLayoutOn(slideNormalOn));
			if (layout == null)
				return null;
			if (shape != null && shape.isPlaceholder())
			{
				ShapeNonTable ph = layout.getPlaceholder(shape.getPHtype(), shape.getPHidx());
				if (ph != null)
				{
					el = ph.getFormattingElement(tagName, levelName, useLevel);
					if (el != null)
						return el;
				}
			}
			return getAppliedFormattingElementFromLayout(layout, tagName, null, levelName, useLevel, shape);
		}

		/// <summary>
		/// As getAppliedFormattingElement, for a shape of a layout: the shape, the placeholder of
		/// the master, the master's text styles and the presentation's default text style.
		/// </summary>
		internal virtual TinyElement getAppliedFormattingElementFromLayout(SlideLayout layout, string tagName, ShapeNonTable shape, string levelName, bool useLevel)
		{
			return getAppliedFormattingElementFromLayout(layout, tagName, shape, levelName, useLevel, shape);
		}

		private TinyElement getAppliedFormattingElementFromLayout(SlideLayout layout, string tagName, ShapeNonTable own, string levelName, bool useLevel, ShapeNonTable placeholder)
		{
			TinyElement el = getOwnFormattingElement(tagName, own, levelName, useLevel);
			if (el != null)
				return el;
			SlideMaster master = layout == null ? null : presentationOn.getMaster(layout.getMasterName());
			if (master != null && placeholder != null && placeholder.isPlaceholder())
			{
				ShapeNonTable ph = master.getPlaceholder(placeholder.getPHtype(), placeholder.getPHidx());
				if (ph != null)
				{
					el = ph.getFormattingElement(tagName, levelName, useLevel);
					if (el != null)
						return el;
				}
			}
			return getAppliedFormattingElementFromMaster(master, tagName, null, levelName, useLevel, placeholder);
		}

		/// <summary>
		/// As getAppliedFormattingElement, for a shape of a master: the shape, the master's text
		/// styles (title or body by the placeholder type) and the presentation's default text style.
		/// </summary>
		internal virtual TinyElement getAppliedFormattingElementFromMaster(SlideMaster master, string tagName, ShapeNonTable shape, string levelName, bool useLevel)
		{
			return getAppliedFormattingElementFromMaster(master, tagName, shape, levelName, useLevel, shape);
		}

		private TinyElement getAppliedFormattingElementFromMaster(SlideMaster master, string tagName, ShapeNonTable own, string levelName, bool useLevel, ShapeNonTable placeholder)
		{
			TinyElement el = getOwnFormattingElement(tagName, own, levelName, useLevel);
			if (el != null)
				return el;
			if (master != null)
			{
				el = master.getFormattingElement(tagName, placeholder == null ? null : placeholder.getPHtype(), levelName, useLevel);
				if (el != null)
					return el;
			}
			return presentationOn.getFormattingElement(tagName, levelName, useLevel);
		}

		/// <summary>
		/// The element in the paragraph being read (its a:pPr) or in the list style of the shape.
		/// </summary>
		private TinyElement getOwnFormattingElement(string tagName, ShapeNonTable shape, string levelName, bool useLevel)
		{
			if (shape == null)
				return null;
			if (shape == shapeOn && ndP != null)
			{
				TinyElement el = (TinyElement)ndP.selectSingleNode(PptxControl.pptxNamespaces, "./a:pPr/" + tagName);
				if (el != null)
					return el;
			}
			TinyElement lstStyle = shape is TextBox ? ((TextBox)shape).getLstStyle() : null;
			if (lstStyle != null)
			{
				string path = useLevel ? "./" + levelName + "//" + tagName : ".//" + tagName;
				TinyElement el = (TinyElement)lstStyle.selectSingleNode(PptxControl.pptxNamespaces, path);
				if (el != null)
					return el;
			}
			return shape.getFormattingElement(tagName, levelName, useLevel);
		}

		/// <summary>The run defaults (a:defRPr) that apply to the paragraph being read.</summary>
		private TinyElement getAppliedDefRPr()
		{
			ShapeNonTable shape = shapeOn as ShapeNonTable;
			string level = ndP == null ? "a:lvl1pPr" : PptxUtils.getLvlPPrTag(ndP);
			if (slideBaseOn is SlideLayout)
				return getAppliedFormattingElementFromLayout(slideLayoutOn, "a:defRPr", shape, level, true);
			if (slideBaseOn is SlideMaster)
				return getAppliedFormattingElementFromMaster(slideMasterOn, "a:defRPr", shape, level, true);
			return getAppliedFormattingElement("a:defRPr", shape, level, true);
		}

		/// <summary>The size (hundredths of a point) the run of the fragment has.</summary>
		internal virtual int getTextSizeForRun(TinyDocument run)
		{
			TinyElement rPr = (TinyElement)run.getRootElement().selectSingleNode(PptxControl.pptxNamespaces, "./a:rPr");
			if (rPr != null && rPr.getAttribute("sz") != null)
				return java.lang.Integer.parseInt(rPr.getAttribute("sz"));
			return getTextSizeForShape();
		}

		/// <summary>The size (hundredths of a point) the text of the paragraph inherits.</summary>
		internal virtual int getTextSizeForShape()
		{
			TinyElement defRPr = getAppliedDefRPr();
			if (defRPr != null && defRPr.getAttribute("sz") != null)
				return java.lang.Integer.parseInt(defRPr.getAttribute("sz"));
			return presentationOn.get_defaultTextStyle_lvl1pPr_defaultFontSize();
		}

		/// <summary>
		/// Gives the run its size, bold and italic: what its own run properties set, else what the
		/// run defaults of its shape, layout, master and presentation give.
		/// </summary>
		internal virtual void buildInheritedCharNonTable()
		{
			ElementChar chr = posOn().charOn;
			if (chr == null)
				return;
			TinyElement rPr = ndR == null ? null : (TinyElement)ndR.selectSingleNode(PptxControl.pptxNamespaces, "./a:rPr");
			TinyElement defRPr = getAppliedDefRPr();
			string sz = runAttribute(rPr, defRPr, "sz");
			posOn().setCharOnFontSize(sz == null ? presentationOn.get_defaultTextStyle_lvl1pPr_defaultFontSize() : java.lang.Integer.parseInt(sz));
			string b = runAttribute(rPr, defRPr, "b");
			if (b != null)
				chr.setBold(OfficeMLParserBase.isTrueAttribute(b) ? ToggleProp.ON : ToggleProp.OFF);
			string i = runAttribute(rPr, defRPr, "i");
			if (i != null)
				chr.setItalic(OfficeMLParserBase.isTrueAttribute(i) ? ToggleProp.ON : ToggleProp.OFF);
		}

		private static string runAttribute(TinyElement rPr, TinyElement defRPr, string name)
		{
			if (rPr != null && rPr.containsAttribute(name))
				return rPr.getAttribute(name);
			if (defRPr != null && defRPr.containsAttribute(name))
				return defRPr.getAttribute(name);
			return null;
		}

		/// <summary>
		/// Gives the run the run defaults of its level in the list style of its own text box,
		/// which come before what it inherits; what the run sets itself stays.
		/// </summary>
		internal virtual void applyTextboxListStyle()
		{
			ElementChar chr = posOn().charOn;
			TextBox textBox = shapeOn as TextBox;
			if (chr == null || textBox == null || textBox.getLstStyle() == null || ndP == null)
				return;
			TinyElement defRPr = (TinyElement)textBox.getLstStyle().selectSingleNode(PptxControl.pptxNamespaces, "./" + PptxUtils.getLvlPPrTag(ndP) + "/a:defRPr");
			if (defRPr == null)
				return;
			TinyElement rPr = ndR == null ? null : (TinyElement)ndR.selectSingleNode(PptxControl.pptxNamespaces, "./a:rPr");
			if ((rPr == null || !rPr.containsAttribute("sz")) && defRPr.containsAttribute("sz"))
				posOn().setCharOnFontSize(java.lang.Integer.parseInt(defRPr.getAttribute("sz")));
			if ((rPr == null || !rPr.containsAttribute("b")) && defRPr.containsAttribute("b"))
				chr.setBold(OfficeMLParserBase.isTrueAttribute(defRPr.getAttribute("b")) ? ToggleProp.ON : ToggleProp.OFF);
			if ((rPr == null || !rPr.containsAttribute("i")) && defRPr.containsAttribute("i"))
				chr.setItalic(OfficeMLParserBase.isTrueAttribute(defRPr.getAttribute("i")) ? ToggleProp.ON : ToggleProp.OFF);
		}

		/// <summary>
		/// The colour of the run's text: its own solid fill, else that of the run defaults it
		/// inherits.
		/// </summary>
		internal virtual void solidfillProcessing()
		{
			ElementChar chr = posOn().charOn;
			if (chr == null)
				return;
			TinyElement fill = ndR == null ? null : (TinyElement)ndR.selectSingleNode(PptxControl.pptxNamespaces, "./a:rPr/a:solidFill");
			if (fill == null && slideBaseOn != null && shapeOn is ShapeNonTable)
			{
				TinyElement defRPr = getAppliedDefRPr();
				if (defRPr != null)
					fill = (TinyElement)defRPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:solidFill");
			}
			RgbColor rgb = getChildColor(fill);
			if (rgb != null)
				chr.setForeColor(new ColorProperty(rgb));
		}

		/// <summary>
		/// The font of a font element (a:latin): a theme font (+mj-lt, +mn-lt) is resolved, and the
		/// font is added to the document's fonts if it is new.
		/// </summary>
		internal virtual string getOrCreateFont(TinyElement font)
		{
			if (font == null)
				return null;
			string typeface = font.getAttribute("typeface");
			if (typeface == null || typeface.Length == 0)
				return null;
			if (themeOn != null && typeface.StartsWith("+", StringComparison.Ordinal))
				typeface = themeOn.convertToFontName(typeface);
			if (doc.getHeader().getFont(typeface) == null)
				doc.getHeader().addFont(new FontAttributes(typeface));
			return typeface;
		}

		// Paragraphs

		/// <summary>
		/// The alignment of the paragraph: its own, else the one of its level it inherits.
		/// </summary>
		internal virtual void setShapeAlignment()
		{
			ElementPara para = posOn().paraOn;
			if (para == null || ndP == null)
				return;
			string algn = getParagraphAttribute("algn");
			if (algn == null || algn.Length == 0)
				return;
			para.getProps().setAlignment(new HorzAlignProperty(algn[0]));
		}

		/// <summary>
		/// The margins and first line indent of the paragraph (marL, marR, indent).
		/// </summary>
		internal virtual void setShapeMarginsAndIndents()
		{
			ElementPara para = posOn().paraOn;
			if (para == null || ndP == null)
				return;
			string marL = getParagraphAttribute("marL");
			string marR = getParagraphAttribute("marR");
			string indent = getParagraphAttribute("indent");
			if (marL == null && marR == null && indent == null)
				return;
			java.lang.Integer left = java.lang.Integer.valueOf(marL == null ? 0 : Convert.emuToTwips(marL));
			java.lang.Integer right = marR == null ? null : java.lang.Integer.valueOf(Convert.emuToTwips(marR));
			java.lang.Integer first = java.lang.Integer.valueOf(indent == null ? 0 : Convert.emuToTwips(indent));
			para.getProps().setIndent(new IndentProperty(left, right, first, null));
		}

		/// <summary>
		/// An attribute of the paragraph's properties, else of the properties of its level that it
		/// inherits.
		/// </summary>
		private string getParagraphAttribute(string attr)
		{
			TinyElement pPr = (TinyElement)ndP.selectSingleNode(PptxControl.pptxNamespaces, "./a:pPr");
			if (pPr != null && pPr.containsAttribute(attr))
				return pPr.getAttribute(attr);
			string level = PptxUtils.getLvlPPrTag(ndP);
			ShapeNonTable shape = shapeOn as ShapeNonTable;
			TinyElement lvl;
			if (slideBaseOn is SlideLayout)
				lvl = getAppliedFormattingElementFromLayout(slideLayoutOn, level, shape, level, false);
			else if (slideBaseOn is SlideMaster)
				lvl = getAppliedFormattingElementFromMaster(slideMasterOn, level, shape, level, false);
			else if (slideBaseOn is SlideNormal)
				lvl = getAppliedFormattingElement(level, shape, level, false);
			else
				lvl = null;
			return lvl == null ? null : lvl.getAttribute(attr);
		}

		/// <summary>
		/// Makes the paragraph a list item when it has (or inherits) a bullet. The paragraphs of a
		/// text box share one list, with a level for each paragraph level.
		/// </summary>
		internal virtual void handleListStuff()
		{
			ShapeNonTable shape = shapeOn as ShapeNonTable;
			ElementPara para = posOn().paraOn;
			if (para == null || ndP == null || shape == null || para.getProps().getListIndex() != null)
				return;
			TinyElement pPr = (TinyElement)ndP.selectSingleNode(PptxControl.pptxNamespaces, "./a:pPr");
			if (pPr != null && pPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:buNone") != null)
				return;
			string level = PptxUtils.getLvlPPrTag(ndP);
			TinyElement bullet = getAppliedFormattingElement("a:buChar", shape, level, true);
			if (bullet == null)
				bullet = getAppliedFormattingElement("a:buAutoNum", shape, level, true);
			if (bullet == null)
				return;
			int index;
			if (shape.hasList())
				index = shape.getListIndex();
			else
			{
				index = createList();
				shape.setListIndex(index);
			}
			setListItem(para, index, PptxUtils.getListLevel(ndP), bullet, getAppliedFormattingElement("a:buFont", shape, level, true));
		}

		/// <summary>
		/// As handleListStuff, for a paragraph of a table cell, which has only its own bullet.
		/// </summary>
		internal virtual void handleListStuff_table()
		{
			ElementPara para = posOn().paraOn;
			if (para == null || ndP == null || para.getProps().getListIndex() != null)
				return;
			TinyElement pPr = (TinyElement)ndP.selectSingleNode(PptxControl.pptxNamespaces, "./a:pPr");
			if (pPr == null)
				return;
			TinyElement bullet = (TinyElement)pPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:buChar");
			if (bullet == null)
				bullet = (TinyElement)pPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:buAutoNum");
			if (bullet == null)
				return;
			setListItem(para, createList(), PptxUtils.getListLevel(ndP), bullet, (TinyElement)pPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:buFont"));
		}

		/// <summary>Adds a list with nine levels to the document.</summary>
		/// <returns> the list index of the list. </returns>
		private int createList()
		{
			DocHeader header = doc.getHeader();
			ParaList list = new ParaList(header);
			for (int i = 0; i < 9; i++)
				list.addSublist(new ParaSubList(list, i));
			header.addList(list);
			ParaListIndex listIndex = new ParaListIndex();
			listIndex.setId(list.getId());
			header.addListIndex(listIndex);
			return listIndex.getIndex();
		}

		private void setListItem(ElementPara para, int index, int level, TinyElement bullet, TinyElement buFont)
		{
			ParaSubList sub = doc.getHeader().getSubListByIndex(index, level);
			if (sub != null)
			{
				if ("a:buChar".Equals(bullet.getQualifiedName()))
				{
					string chr = bullet.getAttribute("char");
					sub.setBullet(chr == null ? "" : chr);
					sub.setNumbers(null);
				}
				else
				{
					sub.setBullet(".");
					sub.setNumbers(new int[] { 0 });
				}
				if (buFont != null && buFont.getAttribute("typeface") != null)
					sub.getChar().setFont(new FontProperty(buFont.getAttribute("typeface")));
			}
			para.getProps().setListIndex(new ListIndexProperty(index));
			para.getProps().setListLevel(java.lang.Integer.valueOf(level));
		}

		/// <returns> true if the paragraph being read is an item of a list. </returns>
		internal virtual bool isParagraphOnAListItem()
		{
			ElementPara para = posOn().paraOn;
			return para != null && para.getProps().getListIndex() != null;
		}

		/// <returns> the level of the list the paragraph being read is an item of; null if none. </returns>
		internal virtual ParaSubList getSubListOn()
		{
			if (!isParagraphOnAListItem())
				return null;
			ElementParaProps props = posOn().paraOn.getProps();
			java.lang.Integer level = props.getListLevel();
			return doc.getHeader().getSubListByIndex(props.getListIndex().getIndex(), level == null ? 0 : level.intValue());
		}
	}
}
