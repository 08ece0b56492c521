using System.Collections.Generic;
using Obteren.Culture;
using Obteren.Drawing;
using Obteren.Graphics;
using Obteren.IO;
using Obteren.Report;
using Obteren.Report.Elements;
using Obteren.Report.FlashDb;
using Obteren.Report.Legacy;
using Obteren.Report.Legacy.Elements;
using Obteren.Util;
using Obteren.Xml;

namespace net.obteren.format.wordml
{    /// <summary>
	/// This handles parsing a Microsoft Word WordML document.
	/// </summary>
	public partial class WordMLParser
	{
		/// <summary>
		/// Runs once, before the first use of WordMLParser. Every map below is filled here and only
		/// read afterwards. Dictionary.Add throws on a repeated key, so a duplicate key in any map
		/// makes the type initializer fail, and the whole parser becomes unusable. Check for an
		/// existing key before adding one.
		/// </summary>
		static WordMLParser()
		{
			// The logger is assigned before anything else, so every later step in this constructor
			// can already use it.
			log = DebugLogger.getLogger(typeof(WordMLParser));
			initContentTypeMap();
			word12DocumentMap = new Dictionary<string, Control>();
			// The root map only recognises the body and the background. Anything deeper is looked
			// up in the map for its parent element.
			word12DocumentMap.Add("w:body", new bodyControl());

			// Some Word 12 documents use <w:background> instead of <v:background>,
			// So just map it if it comes up.
			word12DocumentMap.Add("w:background", new backgroundControl());

			// Document property maps. Each one is keyed by a qualified element name, so the prefix
			// is part of the key.
			appPropertiesMap = new Dictionary<string, Control>();
			appPropertiesMap.Add("prop:AppVersion", new AppVersionControl());

			corePropertiesMap = new Dictionary<string, Control>();
			corePropertiesMap.Add("dc:creator", new AuthorControl());
			corePropertiesMap.Add("dc:description", new DescriptionControl());
			corePropertiesMap.Add("dc:subject", new SubjectControl());
			corePropertiesMap.Add("dc:title", new TitleControl());
			corePropertiesMap.Add("cp:keywords", new KeywordsControl());

			fontsMap = new Dictionary<string, Control>();
			fontsMap.Add("w:defaultFonts", new defaultFontsControl());
			fontsMap.Add("w:font", new fontControl());

			// Both "w:panose1" and "w:panose-1" go to panoseControl, so either spelling is read
			// the same way.
			fontMap = new Dictionary<string, Control>();
			fontMap.Add("w:panose1", new panoseControl());
			fontMap.Add("w:altName", new altNameControl());
			fontMap.Add("w:panose-1", new panoseControl());
			fontMap.Add("w:charset", new charsetControl());
			fontMap.Add("w:family", new familyControl());
			fontMap.Add("w:pitch", new pitchControl());
			fontMap.Add("w:embedRegular", new embedRegularControl());
			fontMap.Add("w:embedBold", new embedBoldControl());
			fontMap.Add("w:embedItalic", new embedItalicControl());
			fontMap.Add("w:embedBoldItalic", new embedBoldItalicControl());

			numberingMap = new Dictionary<string, Control>();
			numberingMap.Add("w:abstractNum", new abstractNumControl());
			numberingMap.Add("w:num", new numControl());

			// "w:lvlOverride" appears in both numMap and listMap with the same control type, so an
			// override is handled the same way under either parent.
			numMap = new Dictionary<string, Control>();
			numMap.Add("w:abstractNumId", new abstractNumIdControl());
			numMap.Add("w:lvlOverride", new lvlOverrideControl());

            listPicBulletMap = new Dictionary<string, Control>();
            listPicBulletMap.Add("w:pict", new pictControl());

			listMap = new Dictionary<string, Control>();
			listMap.Add("w:ilst", new ilstControl());
			listMap.Add("w:lvlOverride", new lvlOverrideControl());

			lvlOverrideMap = new Dictionary<string, Control>();
			lvlOverrideMap.Add("w:startOverride", new startOverrideControl());
			lvlOverrideMap.Add("w:lvl", new lvlControl());

			// Several keys share one control type here. "w:multiLevelType" and "w:plt" both use
			// pltControl. "w:numStyleLink" and "w:listStyleLink" both use listStyleLinkControl.
			// Keep each pair pointing at the same type if either one changes.
			listDefMap = new Dictionary<string, Control>();
			listDefMap.Add("w:lvl", new lvlControl());
			listDefMap.Add("w:multiLevelType", new pltControl());
			listDefMap.Add("w:name", new list_nameControl());
			listDefMap.Add("w:numStyleLink", new listStyleLinkControl());
			listDefMap.Add("w:styleLink", new styleLinkControl());
			listDefMap.Add("w:tmpl", new tmplControl());
			listDefMap.Add("w:listStyleLink", new listStyleLinkControl());
			listDefMap.Add("w:plt", new pltControl());

			lvlMap = new Dictionary<string, Control>();
			lvlMap.Add("w:isLgl", new isLglControl());
			lvlMap.Add("w:lvlJc", new lvlJcControl());
			lvlMap.Add("w:lvlRestart", new lvlRestartControl());
			lvlMap.Add("w:lvlText", new lvlTextControl());
			lvlMap.Add("w:numFmt", new numFmtControl());
			lvlMap.Add("w:pPr", new pPrControl());
			// A level's paragraph style uses lvlpStyleControl rather than the pStyleControl used
			// in pPrMap. The two element names are the same, but they are handled differently.
			lvlMap.Add("w:pStyle", new lvlpStyleControl());
			lvlMap.Add("w:rPr", new rPrControl());
			lvlMap.Add("w:start", new startControl());
			lvlMap.Add("w:suff", new suffControl());
			lvlMap.Add("w:nfc", new nfcControl());
                    

			stylesMap = new Dictionary<string, Control>();
			stylesMap.Add("w:style", new styleControl());
			stylesMap.Add("w:docDefaults", new docDefaultsControl());
			stylesMap.Add("w:latentStyles", new latentStylesControl());

			latentStylesMap = new Dictionary<string, Control>();
			latentStylesMap.Add("w:lsdException", new lsdExceptionControl());

			docDefaultsMap = new Dictionary<string, Control>();
			docDefaultsMap.Add("w:rPrDefault", new rPrDefaultControl());
			docDefaultsMap.Add("w:pPrDefault", new pPrDefaultControl());

			styleMap = new Dictionary<string, Control>();
			styleMap.Add("w:basedOn", new basedOnControl());
			styleMap.Add("w:link", new linkControl());
			styleMap.Add("w:locked", new lockedControl());
			styleMap.Add("w:semiHidden", new semiHiddenControl());
			styleMap.Add("w:unhideWhenUsed", new unhideWhenUsedControl());
			styleMap.Add("w:name", new style_nameControl());
			styleMap.Add("w:uiPriority", new style_uiPriorityControl());
			styleMap.Add("w:pPr", new pPrControl());
			styleMap.Add("w:rPr", new rPrControl());
			styleMap.Add("w:tblPr", new tblPrControl());
			// Inside a style definition, "w:tcPr" goes to tbstyle_tcprControl, whose child map is
			// tcprTbStyleMap. That map leaves out gridSpan, vMerge and cnfStyle, which tcPrMap
			// does include.
			styleMap.Add("w:tcPr", new tbstyle_tcprControl());
			styleMap.Add("w:tblStylePr", new tblStylePrControl());
			styleMap.Add("w:trPr", new trPrControl());
            styleMap.Add("w:qFormat", new qFormatControl());


			// This is a subset of tcPrMap. Cell properties that only make sense on a real cell are
			// not listed here.
			tcprTbStyleMap = new Dictionary<string, Control>(); 
			tcprTbStyleMap.Add("w:noWrap", new noWrapControl());
			tcprTbStyleMap.Add("w:shd", new tc_shdControl());
			tcprTbStyleMap.Add("w:tcBorders", new tcBordersControl());
			tcprTbStyleMap.Add("w:tcFitText", new tcFitTextControl());
			tcprTbStyleMap.Add("w:tcMar", new tcMarControl());
			tcprTbStyleMap.Add("w:tcW", new tcWControl());
			tcprTbStyleMap.Add("w:textDirection", new textDirectionControl());
			tcprTbStyleMap.Add("w:vAlign", new vAlignControl());

			pPrMap = new Dictionary<string, Control>();
			pPrMap.Add("w:bidi", new bidiControl());
			pPrMap.Add("w:contextualSpacing", new contextualSpacingControl());
			pPrMap.Add("w:ind", new indControl());
			pPrMap.Add("w:jc", new para_jcControl());
			pPrMap.Add("w:keepLines", new keepLinesControl());
			pPrMap.Add("w:keepNext", new keepNextControl());
			// "w:listPr" and "w:numPr" are two routes to list membership. Their child maps both
			// use ilvlControl, and both send the list id ("w:ilfo" or "w:numId") to ilfoControl.
			pPrMap.Add("w:listPr", new listPrControl()); // Word 12
			pPrMap.Add("w:mirrorIndents", new mirrorIndentsControl());
			pPrMap.Add("w:numPr", new numPrControl());
			pPrMap.Add("w:outlineLvl", new outlineLvlControl());
			pPrMap.Add("w:pageBreakBefore", new pageBreakBeforeControl());
			pPrMap.Add("w:pBdr", new pBdrControl());
			pPrMap.Add("w:pStyle", new pStyleControl());
			pPrMap.Add("w:rPr", new rPrControl());
			pPrMap.Add("w:sectPr", new sectPrControl());
			pPrMap.Add("w:shd", new para_shdControl());
			pPrMap.Add("w:spacing", new spacingControl());
			pPrMap.Add("w:tabs", new tabsControl());
			pPrMap.Add("w:textAlignment", new textAlignmentControl());
			pPrMap.Add("w:textboxTightWrap", new textboxTightWrapControl());
			pPrMap.Add("w:widowControl", new widowControlControl());

			// "w:numId" is deliberately mapped to ilfoControl, so a numbering id is read through
			// the same path as the id in listPrMap.
			numPrMap = new Dictionary<string, Control>();
			numPrMap.Add("w:ilvl", new ilvlControl());
			numPrMap.Add("w:numId", new ilfoControl());

			listPrMap = new Dictionary<string, Control>();
			listPrMap.Add("w:ilvl", new ilvlControl());
			listPrMap.Add("w:ilfo", new ilfoControl());

			pBdrMap = new Dictionary<string, Control>();
			pBdrMap.Add("w:top", new bdr_topControl());
			pBdrMap.Add("w:left", new bdr_leftControl());
			pBdrMap.Add("w:bottom", new bdr_bottomControl());
			pBdrMap.Add("w:right", new bdr_rightControl());
			pBdrMap.Add("w:between", new bdr_betweenControl());
			pBdrMap.Add("w:insideH", new insideHControl());
			pBdrMap.Add("w:insideV", new insideVControl());

			tabsMap = new Dictionary<string, Control>();
			tabsMap.Add("w:tab", new tabs_tabControl());

			// Several keys are paired aliases sharing one control type. "w:bCs" goes with
			// "w:b-cs", "w:iCs" with "w:i-cs", and "w:szCs" with "w:sz-cs". "w:hidden" and
			// "w:vanish" both use vanishControl. When changing one key of a pair, change the other
			// as well.
			rPrMap = new Dictionary<string, Control>();
			rPrMap.Add("w:b", new bControl());
			rPrMap.Add("w:bCs", new bcsControl());
            rPrMap.Add("w:b-cs", new bcsControl());
			rPrMap.Add("w:bdr", new bdrControl());
			rPrMap.Add("w:caps", new capsControl());
			rPrMap.Add("w:color", new colorControl());
			rPrMap.Add("w:cs", new csControl());
			rPrMap.Add("w:dstrike", new dstrikeControl());
			rPrMap.Add("w:emboss", new embossControl());
			rPrMap.Add("w:fitText", new fitTextControl());
			// This key uses the "wx" prefix, unlike its neighbours. It is the only run property
			// here that is not under "w:".
			rPrMap.Add("wx:font", new wxfontControl());
			rPrMap.Add("w:hidden", new vanishControl());
			rPrMap.Add("w:highlight", new highlightControl());
            rPrMap.Add("w:i", new iControl());
			rPrMap.Add("w:iCs", new icsControl());
            rPrMap.Add("w:i-cs", new icsControl());
			rPrMap.Add("w:imprint", new imprintControl());
			rPrMap.Add("w:kern", new kernControl());
			rPrMap.Add("w:lang", new langControl());
			rPrMap.Add("w:outline", new outlineControl());
			rPrMap.Add("w:position", new positionControl());
			rPrMap.Add("w:rFonts", new rFontsControl());
			rPrMap.Add("w:rStyle", new rStyleControl());
			rPrMap.Add("w:rtl", new rtlControl());
			rPrMap.Add("w:shadow", new shadowControl());
			rPrMap.Add("w:shd", new char_shdControl());
			rPrMap.Add("w:smallCaps", new smallCapsControl());
			rPrMap.Add("w:spacing", new rPr_spacingControl());
			rPrMap.Add("w:strike", new strikeControl());
			rPrMap.Add("w:sz", new szControl());
            rPrMap.Add("w:sz-cs", new szcsControl());
			rPrMap.Add("w:szCs", new szcsControl());
			rPrMap.Add("w:u", new uControl());
            rPrMap.Add("w:vanish", new vanishControl());
			rPrMap.Add("w:vertAlign", new vertAlignControl());
			rPrMap.Add("w:w", new wControl());

			// Some entries in this map use control classes without the Control suffix. They are
			// registered the same way as the others.
			docPrMap = new Dictionary<string, Control>();
			docPrMap.Add("w:attachedTemplate", new attachedTemplateControl());
			docPrMap.Add("w:autoHyphenation", new autoHyphenation());
			docPrMap.Add("w:bordersDoNotSurroundFooter", new bordersDoNotSurroundFooter());
			docPrMap.Add("w:bordersDoNotSurroundHeader", new bordersDoNotSurroundHeader());
			docPrMap.Add("w:clrSchemeMapping", new clrSchemeMappingControl());
			docPrMap.Add("w:compat", new compatControl());
			docPrMap.Add("w:consecutiveHyphenLimit", new consecutiveHyphenLimit());
			docPrMap.Add("w:defaultTabStop", new defaultTabStopControl());
			docPrMap.Add("w:displayBackgroundShape", new displayBackgroundShapeControl());
			docPrMap.Add("w:documentProtection", new documentProtectionControl());
			docPrMap.Add("w:docVars", new docVarsControl());
			docPrMap.Add("w:doNotHyphenateCaps", new doNotHyphenateCaps());
			docPrMap.Add("w:evenAndOddHeaders", new evenAndOddHeadersControl());
			docPrMap.Add("w:footnotePr", new footnotePrControl());
			docPrMap.Add("w:hyphenationZone", new hyphenationZone());
			docPrMap.Add("w:mirrorMargins", new mirrorMarginsControl());
			docPrMap.Add("w:trackRevisions", new trackRevisionsControl());

			// The same "w:footnotePr" element can appear in both document settings and section
			// properties. Both parents register footnotePrControl, and both lead to this map.
			footnotePrMap = new Dictionary<string, Control>();
			footnotePrMap.Add("w:footnote", new footnote_footnoteControl());
			footnotePrMap.Add("w:numFmt", new footnote_numFmtControl());
			footnotePrMap.Add("w:numRestart", new footnote_numRestartControl());
			footnotePrMap.Add("w:numStart", new footnote_numStartControl());
			footnotePrMap.Add("w:pos", new footnote_posControl());

			docVarsMap = new Dictionary<string, Control>();
			docVarsMap.Add("w:docVar", new docVarControl());

			compatMap = new Dictionary<string, Control>();
			compatMap.Add("w:doNotUseIndentAsNumberingTabStop", new doNotUseIndentAsNumberingTabStopControl());
            compatMap.Add("w:doNotUseHTMLParagraphAutoSpacing", new doNotUseHTMLParagraphAutoSpacing());
			compatMap.Add("w:noColumnBalance", new noColumnBalanceControl());
			compatMap.Add("w:compatSetting", new compatSettingControl());

			// footnotesMap holds the footnote elements themselves. footnotePrMap, above, holds
			// footnote settings. The two share the "w:footnote" key but use different controls.
			footnotesMap = new Dictionary<string, Control>();
			footnotesMap.Add("w:footnote", new footnoteControl());

			// The content allowed in a footnote mirrors bodyMap, minus section properties,
			// permission ranges and nested bodies.
			footnoteMap = new Dictionary<string, Control>();
			footnoteMap.Add("w:p", new pControl());
			footnoteMap.Add("w:sdt", new sdtControl()); // Word 12
			footnoteMap.Add("aml:annotation", new annotationControl());
            footnoteMap.Add("w:bookmarkStart", new bookmarkStartControl());
            footnoteMap.Add("w:bookmarkEnd", new bookmarkEndControl());
            footnoteMap.Add("w:tbl", new tblControl());

			// bodyMap maps "w:body" to itself, so a body nested inside a body is parsed with this
			// same map.
			bodyMap = new Dictionary<string, Control>();
			bodyMap.Add("w:p", new pControl());
			bodyMap.Add("w:sdt", new sdtControl()); // Word 12
			bodyMap.Add("aml:annotation", new annotationControl());
            bodyMap.Add("w:bookmarkStart", new bookmarkStartControl());
            bodyMap.Add("w:bookmarkEnd", new bookmarkEndControl());
            // Permission markers use a separate control type for each container: body_, p_, tbl_,
            // tr_ and tc_. Each container's own map picks the right one.
            bodyMap.Add("w:permStart", new body_permStartControl());
            bodyMap.Add("w:permEnd", new body_permEndControl());
            bodyMap.Add("w:tbl", new tblControl());
			bodyMap.Add("w:sectPr", new sectPrControl());
			bodyMap.Add("w:body", new bodyControl());

			pMap = new Dictionary<string, Control>();
			pMap.Add("w:pPr", new pPrControl());
			pMap.Add("w:r", new rControl());
			pMap.Add("w:sdt", new sdtControl()); // Word 12
			pMap.Add("w:fldSimple", new fldSimpleControl());
			pMap.Add("w:hlink", new hlinkControl());
			pMap.Add("w:hyperlink", new hyperlinkControl());
			pMap.Add("aml:annotation", new annotationControl());
            pMap.Add("w:bookmarkStart", new bookmarkStartControl());
            pMap.Add("w:bookmarkEnd", new bookmarkEndControl());
            pMap.Add("w:permStart", new p_permStartControl());
            pMap.Add("w:permEnd", new p_permEndControl());

			sdtMap = new Dictionary<string, Control>();
			// Only the tag and the plain-text flag of a content control's properties are
			// recognised. Every other child of "w:sdtPr" has no entry here.
			sdtMap.Add("w:sdtPr", new sdtPrControl());
			sdtMap.Add("w:sdtEndPr", new sdtEndPrControl());
			sdtMap.Add("w:sdtContent", new sdtContentControl());

			sdtPrMap = new Dictionary<string, Control>();
			sdtPrMap.Add("w:tag", new tagControl());
			sdtPrMap.Add("w:text", new sdtPrTextControl());

			rMap = new Dictionary<string, Control>();
			// "mc:AlternateContent" is given a Choice and a Fallback through alternateContentMap.
			rMap.Add("mc:AlternateContent", new AlternateContentControl());			
			rMap.Add("w:br", new brControl());
			rMap.Add("w:continuationSeparator", new continuationSeparatorControl());
			rMap.Add("w:drawing", new drawingControl());
			rMap.Add("w:fldChar", new fldCharControl());	
			rMap.Add("w:footnoteRef", new footnoteRefControl());
			rMap.Add("w:footnoteReference", new footnoteReferenceControl());
			rMap.Add("w:instrText", new instrTextControl());
			rMap.Add("w:noBreakHyphen", new noBreakHyphenControl());
			rMap.Add("w:object", new objectControl()); // olePackage in word12
			rMap.Add("w:pict", new pictControl()); // movie inserts show up as this
			rMap.Add("w:ptab", new ptabControl());
			rMap.Add("w:rPr", new rPrControl());
			rMap.Add("w:separator", new separatorControl());
			rMap.Add("w:softHyphen", new softHyphenControl());
			rMap.Add("w:sym", new symControl());
			rMap.Add("w:t", new tControl());
			rMap.Add("w:tab", new r_tabControl());

			fldCharMap = new Dictionary<string, Control>();
			fldCharMap.Add("w:ffData", new ffDataControl());

			objectMap = new Dictionary<string, Control>();
			objectMap.Add("v:shape", new shapeControl());
			objectMap.Add("o:OLEObject", new OLEObjectControl());

			drawingMap = new Dictionary<string, Control>();
			drawingMap.Add("wp:inline", new inlineControl());
			drawingMap.Add("wp:anchor", new anchorControl());

			inlineMap = new Dictionary<string, Control>();
			inlineMap.Add("wp:effectExtent", new effectExtentControl());
			inlineMap.Add("wp:extent", new extentControl());
			// Both inline and anchored drawings route "wp:docPr" to bitmap_docPrControl. Its
			// alt-text extension chain runs through wpDocPrMap, then aExtLstMap, then aExtMap.
			inlineMap.Add("wp:docPr", new bitmap_docPrControl());
			inlineMap.Add("a:graphic", new graphicControl());

			// An anchored drawing has everything an inline one has, plus position, wrap and frame
			// properties. Keep effectExtent, extent, docPr and graphic the same in both maps.
			anchorMap = new Dictionary<string, Control>();
			anchorMap.Add("wp:simplePos", new simplePosControl());
			anchorMap.Add("wp:positionH", new positionHControl());
			anchorMap.Add("wp:positionV", new positionVControl());
			anchorMap.Add("wp:effectExtent", new effectExtentControl());
			anchorMap.Add("wp:extent", new extentControl());
			anchorMap.Add("wp:wrapNone", new wrapNoneControl());
			anchorMap.Add("wp:wrapSquare", new wrapSquareControl());
			anchorMap.Add("wp:wrapThrough", new wrapThroughControl());
			anchorMap.Add("wp:wrapTight", new wrapTightControl());
			anchorMap.Add("wp:wrapTopAndBottom", new wrapTopAndBottomControl());
			anchorMap.Add("wp:docPr", new bitmap_docPrControl());
			anchorMap.Add("wp:cNvGraphicFramePr", new cNvGraphicFramePrControl());
			anchorMap.Add("a:graphic", new graphicControl());

			wpDocPrMap = new Dictionary<string, Control>();
			wpDocPrMap.Add("a:extLst", new bitMapAExtLstControl());

			aExtLstMap = new Dictionary<string, Control>();
			aExtLstMap.Add("a:ext", new bitMapAExtControl());

			aExtMap = new Dictionary<string, Control>();
			aExtMap.Add("adec:decorative", new adecDecorativeControl());

			positionHMap = new Dictionary<string, Control>();
			positionHMap.Add("wp:posOffset", new positionH_posOffsetControl());
			positionHMap.Add("wp:align", new positionH_alignControl());

			positionVMap = new Dictionary<string, Control>();
			positionVMap.Add("wp:posOffset", new positionV_posOffsetControl());
			positionVMap.Add("wp:align", new positionV_alignControl());

			graphicMap = new Dictionary<string, Control>();
			graphicMap.Add("a:graphicData", new graphicDataControl());

			// One graphicData element may hold a picture, a chart, a diagram reference, a shape or
			// a group. Each of these gets its own control.
			graphicDataMap = new Dictionary<string, Control>();
			graphicDataMap.Add("pic:pic", new picControl());
			graphicDataMap.Add("c:chart", new chartControl());
			graphicDataMap.Add("dgm:relIds", new chartDgmRelIdsControl());
			graphicDataMap.Add("wps:wsp", new wspControl());
            graphicDataMap.Add("wpg:wgp", new wgpControl());

			picMap = new Dictionary<string, Control>();
			picMap.Add("pic:nvPicPr", new nvPicPrControl());
			picMap.Add("pic:blipFill", new blipFillControl());
			picMap.Add("pic:spPr", new spPrControl());

			nvPicPrMap = new Dictionary<string, Control>();
			nvPicPrMap.Add("pic:cNvPr", new cNvPrControl());

			blipFillMap = new Dictionary<string, Control>();
			blipFillMap.Add("a:blip", new blipControl());
			blipFillMap.Add("a:srcRect", new srcRectControl());
			blipFillMap.Add("a:stretch", new stretchControl());

			stretchMap = new Dictionary<string, Control>();
			stretchMap.Add("a:fillRect", new fillRectControl());

			// VML pictures can hold their image data either directly under "w:pict" or under
			// "v:shape". For that reason, binDataControl is registered in both maps.
			pictMap = new Dictionary<string, Control>();
			pictMap.Add("w:binData", new binDataControl());
			pictMap.Add("v:shape", new shapeControl());

			shapeMap = new Dictionary<string, Control>();
			shapeMap.Add("w:binData", new binDataControl());
			shapeMap.Add("v:imagedata", new imagedataControl());
			shapeMap.Add("v:stroke", new strokeControl());
			shapeMap.Add("v:textbox", new textboxControl());
			shapeMap.Add("w10:wrap", new wrapControl());

			textboxMap = new Dictionary<string, Control>();
			textboxMap.Add("w:txbxContent", new txbxContentControl());

			tblMap = new Dictionary<string, Control>();
			tblMap.Add("w:tblPr", new tblPrControl());
			tblMap.Add("w:tblGrid", new tblGridControl());
			tblMap.Add("w:tr", new trControl());
			tblMap.Add("w:bookmarkStart", new bookmarkStartControl());
			tblMap.Add("w:bookmarkEnd", new bookmarkEndControl());
			tblMap.Add("w:permStart", new tbl_permStartControl());
			tblMap.Add("w:permEnd", new tbl_permEndControl());

			tblPrMap = new Dictionary<string, Control>();
			tblPrMap.Add("w:bidiVisual", new bidiVisualControl());
			tblPrMap.Add("w:jc", new tbl_jcControl());
			tblPrMap.Add("w:shd", new tbl_shdControl());
			tblPrMap.Add("w:tblBorders", new tblBordersControl());
			tblPrMap.Add("w:tblCellMar", new tblCellMarControl());
			tblPrMap.Add("w:tblCellSpacing", new tblCellSpacingControl());
			tblPrMap.Add("w:tblInd", new tblIndControl());
			tblPrMap.Add("w:tblLayout", new tblLayoutControl());
			tblPrMap.Add("w:tblLook", new tblLookControl());
			tblPrMap.Add("w:tblOverlap", new tblOverlapControl());
			tblPrMap.Add("w:tblpPr", new tblpPrControl());
			tblPrMap.Add("w:tblStyle", new tblStyleControl());
			tblPrMap.Add("w:tblStyleColBandSize", new tblStyleColBandSizeControl());
			tblPrMap.Add("w:tblStyleRowBandSize", new tblStyleRowBandSizeControl());
			tblPrMap.Add("w:tblW", new tblWControl());

			tblStylePrMap = new Dictionary<string, Control>();
			tblStylePrMap.Add("w:tblPr", new tblPrControl());
			tblStylePrMap.Add("w:trPr", new trPrControl());
			tblStylePrMap.Add("w:tcPr", new tblStyles_tcPrControl());
			tblStylePrMap.Add("w:pPr", new pPrControl());
			tblStylePrMap.Add("w:rPr", new rPrControl());

			tblCellMarMap = new Dictionary<string, Control>();
			tblCellMarMap.Add("w:top", new tbl_topControl());
			tblCellMarMap.Add("w:left", new tbl_leftControl());
			tblCellMarMap.Add("w:bottom", new tbl_bottomControl());
			tblCellMarMap.Add("w:right", new tbl_rightControl());

			tblGridMap = new Dictionary<string, Control>();
			tblGridMap.Add("w:gridCol", new gridColControl());

			trMap = new Dictionary<string, Control>();
			trMap.Add("w:tblPrEx", new tblPrExControl());
			trMap.Add("w:trPr", new trPrControl());
			trMap.Add("w:tc", new tcControl());
			trMap.Add("w:permStart", new tr_permStartControl());
			trMap.Add("w:permEnd", new tr_permEndControl());
			trMap.Add("w:sdt", new sdtControl()); // Word 12

			trPrMap = new Dictionary<string, Control>();
			trPrMap.Add("w:cantSplit", new cantSplitControl());
			trPrMap.Add("w:gridAfter", new gridAfterControl());
			trPrMap.Add("w:gridBefore", new gridBeforeControl());
			trPrMap.Add("w:jc", new row_jcControl());
			trPrMap.Add("w:tblCellSpacing", new row_tblCellSpacingControl());
			trPrMap.Add("w:tblHeader", new tblHeaderControl());
			trPrMap.Add("w:trHeight", new trHeightControl());
			trPrMap.Add("w:wAfter", new wAfterControl());
			trPrMap.Add("w:wBefore", new wBeforeControl());
			trPrMap.Add("w:cnfStyle", new cellStylePrControl());
			trPrMap.Add("w:tblBorders", new tblBordersControl());

			tcMap = new Dictionary<string, Control>();
			tcMap.Add("w:tcPr", new tcPrControl());
			tcMap.Add("w:sdt", new sdtControl()); // Word 12
			tcMap.Add("w:bookmarkStart", new bookmarkStartControl());
			tcMap.Add("w:bookmarkEnd", new bookmarkEndControl());
			tcMap.Add("w:p", new pControl());
			tcMap.Add("w:permStart", new tc_permStartControl());
			tcMap.Add("w:permEnd", new tc_permEndControl());
			tcMap.Add("w:tbl", new tblControl());

			tcPrMap = new Dictionary<string, Control>();
			tcPrMap.Add("w:gridSpan", new gridSpanControl());
			tcPrMap.Add("w:noWrap", new noWrapControl());
			tcPrMap.Add("w:shd", new tc_shdControl());
			tcPrMap.Add("w:tcBorders", new tcBordersControl());
			tcPrMap.Add("w:tcFitText", new tcFitTextControl());
			tcPrMap.Add("w:tcMar", new tcMarControl());
			tcPrMap.Add("w:tcW", new tcWControl());
			tcPrMap.Add("w:textDirection", new textDirectionControl());
			tcPrMap.Add("w:vAlign", new vAlignControl());
			// "w:vmerge" and "w:vMerge" both go to vmergeControl, because one producer writes the
			// name in lowercase. Keep both keys.
			tcPrMap.Add("w:vmerge", new vmergeControl()); // Word 2008 for Mac spells it all lowercase					 
			tcPrMap.Add("w:vMerge", new vmergeControl());
			tcPrMap.Add("w:cnfStyle", new cellStylePrControl());

			tcMarMap = new Dictionary<string, Control>();
			tcMarMap.Add("w:top", new tc_topControl());
			tcMarMap.Add("w:left", new tc_leftControl());
			tcMarMap.Add("w:bottom", new tc_bottomControl());
			tcMarMap.Add("w:right", new tc_rightControl());

			sectPrMap = new Dictionary<string, Control>();
			sectPrMap.Add("w:bidi", new sect_bidiControl());
			sectPrMap.Add("w:cols", new colsControl());
			sectPrMap.Add("w:footnotePr", new footnotePrControl());
			sectPrMap.Add("w:footerReference", new footerReferenceControl());
			sectPrMap.Add("w:formProt", new formProtControl());
			sectPrMap.Add("w:headerReference", new headerReferenceControl());
			sectPrMap.Add("w:lnNumType", new lnNumTypeControl());
			sectPrMap.Add("w:paperSrc", new paperSrcControl());
			sectPrMap.Add("w:pgBorders", new pgBordersControl());
			sectPrMap.Add("w:pgMar", new pgMarControl());
			sectPrMap.Add("w:pgNumType", new pgNumTypeControl());
			sectPrMap.Add("w:pgSz", new pgSzControl());
			sectPrMap.Add("w:textDirection", new sect_textDirectionControl());
			sectPrMap.Add("w:titlePg", new titlePgControl());
			sectPrMap.Add("w:type", new typeControl());
			sectPrMap.Add("w:ftr", new ftrControl());
			// Headers and footers can appear inline in section properties as "w:hdr" and "w:ftr",
			// besides the reference elements. Their content is read through hdrMap.
			sectPrMap.Add("w:hdr", new hdrControl()); // Word 12

			colsMap = new Dictionary<string, Control>();
			colsMap.Add("w:col", new colControl());

			hdrMap = new Dictionary<string, Control>();
			hdrMap.Add("w:p", new pControl());
			hdrMap.Add("w:tbl", new tblControl());
			hdrMap.Add("w:sdt", new sdtControl());

			fldSimpleMap = new Dictionary<string, Control>();
			fldSimpleMap.Add("w:r", new rControl());

			alternateContentMap = new Dictionary<string, Control>();
			alternateContentMap.Add("mc:Choice", new ChoiceControl());
			alternateContentMap.Add("mc:Fallback", new FallbackControl());

			wspMap = new Dictionary<string, Control>();
			wspMap.Add("wps:cNvPr", new cNvPrControl());
			wspMap.Add("wps:cNvSpPr", new cNvSpPrControl());
			wspMap.Add("wps:cNvCnPr", new cNvCnPrControl());
			wspMap.Add("wps:spPr", new wpsSpPrControl());
			wspMap.Add("wps:extLst", new extLstControl());
			wspMap.Add("wps:style", new wpsStyleControl());
			wspMap.Add("wps:txbx", new txbxControl());
			wspMap.Add("wps:linkedTxbx", new linkedTxbxControl());
			wspMap.Add("wps:bodyPr", new bodyPrControl());

			cNvPrMap = new Dictionary<string, Control>();
			// cNvPr reuses the same alt-text extension path as bitmap docPr. Both register
			// bitMapAExtLstControl for "a:extLst".
			cNvPrMap.Add("a:extLst", new bitMapAExtLstControl());

			spPrMap = new Dictionary<string, Control>();
			spPrMap.Add("a:xfrm", new xfrmControl());
			spPrMap.Add("a:custGeom", new custGeomControl());

			xfrmMap = new Dictionary<string, Control>();
			xfrmMap.Add("a:off", new offControl());
			xfrmMap.Add("a:ext", new extControl());

			pathLstMap = new Dictionary<string, Control>();
			pathLstMap.Add("a:path", new pathControl());

			pathMap = new Dictionary<string, Control>();
			pathMap.Add("a:moveTo", new moveToControl());
			pathMap.Add("a:cubicBezTo", new cubicBezToControl());
			pathMap.Add("a:lnTo", new lnToControl());
			pathMap.Add("a:close", new closeControl());

			ptMap = new Dictionary<string, Control>();
			ptMap.Add("a:pt", new ptControl());
			
			custGeomMap = new Dictionary<string, Control>();
			custGeomMap.Add("a:pathLst", new pathLstControl());

			schemeClrMap = new Dictionary<string, Control>();
			schemeClrMap.Add("a:shade", new shadeControl());
			schemeClrMap.Add("a:alpha", new alphaControl());

			bodyPrMap = new Dictionary<string, Control>();
			bodyPrMap.Add("a:spAutoFit", new spAutoFitControl());
			
			solidFillMap = new Dictionary<string, Control>();
			solidFillMap.Add("a:schemeClr", new schemeClrControl());
			solidFillMap.Add("a:prstClr", new prstClrControl());
			
			wgpMap = new Dictionary<string, Control>();
			wgpMap.Add("wpg:cNvPr", new cNvPrControl());
			wgpMap.Add("wpg:cNvGrpSpPr", new cNvGrpSpPrControl());
			wgpMap.Add("wpg:grpSpPr", new grpSpPrControl());
			// A group may contain further groups. "wpg:grpSp" is sent back to wgpControl, so
			// nesting of any depth is parsed with this same map.
			wgpMap.Add("wpg:grpSp", new wgpControl());
			wgpMap.Add("wps:wsp", new wspControl());
			wgpMap.Add("wgp:extLst", new extLstControl());

            // Content inside a structured document tag can be block-level, inline, run-level or
            // row-level. So this map is the union of bodyMap, pMap, rMap and trMap. The indexer
            // overwrites duplicate keys, so the order of the loops decides which control wins. For
            // example, "w:permStart" ends up as tr_permStartControl, because trMap is copied last.
            // These loops must run after all four source maps are filled.
            sdtContentMap = new Dictionary<string, Control>();
            foreach (KeyValuePair<string, Control> entry in bodyMap) sdtContentMap[entry.Key] = entry.Value;
            foreach (KeyValuePair<string, Control> entry in pMap) sdtContentMap[entry.Key] = entry.Value;
            foreach (KeyValuePair<string, Control> entry in rMap) sdtContentMap[entry.Key] = entry.Value;
            foreach (KeyValuePair<string, Control> entry in trMap) sdtContentMap[entry.Key] = entry.Value;

               // These are VML style property names listed as ignored. ignoredStyles2 is kept as a
               // separate list from ignoredStyles.
               ignoredStyles = new string[]{
                 "text-align", "flip", "rotation", "mso-fit-shape-to-text", "mso-next-textbox", "v-text-anchor"
               };
               ignoredStyles2 = new string[]{"mso-layout-flow-alt"};
        }
    }
}
