
/*
 * Builds, once per process, the static tables that tie tag names to the control objects that
 * handle them; the tags are written with their namespace prefix, such as "w:", "wp:", "a:" or
 * "v:". Most maps are named for a tag that is itself a key in another map, so the tables chain:
 * bodyMap routes "w:p" to pControl, pMap routes "w:r" to rControl, and rMap routes "w:t" to
 * tControl. One tag can reach different controls depending on which map is consulted, as "w:shd"
 * does in pPrMap, rPrMap, tblPrMap and tcPrMap. Every map is a static field shared by all parsers.
 * Only sdtContentMap depends on the order of filling, since it copies four other maps.
 */
namespace net.obteren.format.wordml
{    /// <summary>
	/// This handles parsing a Microsoft Word WordML document.
	/// </summary>
	public partial class WordMLParser
	{
		/// <summary>
		/// Runs once, before the first use of WordMLParser. Every map below is filled here and only
		/// read afterwards. A key put twice into one map keeps the control put last.
		/// </summary>
		static WordMLParser()
		{
			// Assigned first, so the logger is already set while initContentTypeMap and every
			// later step run.
			log = net.obteren.env.Logger.getLogger(typeof(WordMLParser));
			// Runs before any element map below is created, so those static fields still hold null
			// during this call.
			initContentTypeMap();
			// Top-level table with two keys. bodyMap also maps "w:body" to its own bodyControl, so
			// a body met where bodyMap is consulted goes to the same control type.
			word12DocumentMap = new java.util.HashMap();
			word12DocumentMap.put("w:body", new bodyControl());

			// Some Word 12 documents use <w:background> instead of <v:background>,
			// So just map it if it comes up.
			word12DocumentMap.put("w:background", new backgroundControl());

			// The property tables use other prefixes than "w:": "prop:" here, and "dc:" or "cp:"
			// in corePropertiesMap. A key is found only when the prefix matches the whole string
			// exactly.
			appPropertiesMap = new java.util.HashMap();
			appPropertiesMap.put("prop:AppVersion", new AppVersionControl());

			corePropertiesMap = new java.util.HashMap();
			corePropertiesMap.put("dc:creator", new AuthorControl());
			corePropertiesMap.put("dc:description", new DescriptionControl());
			corePropertiesMap.put("dc:subject", new SubjectControl(null));
			corePropertiesMap.put("dc:title", new TitleControl());
			corePropertiesMap.put("cp:keywords", new KeywordsControl(null));

			// "w:font" goes to fontControl here. fontMap, named for that tag, holds the entries
			// for the font's parts.
			fontsMap = new java.util.HashMap();
			fontsMap.put("w:defaultFonts", new defaultFontsControl());
			fontsMap.put("w:font", new fontControl());

			fontMap = new java.util.HashMap();
			// "w:panose1" and "w:panose-1" are both entered, each with its own panoseControl. Keys
			// are compared as whole strings, so each spelling needs its own entry.
			fontMap.put("w:panose1", new panoseControl(null));
			fontMap.put("w:altName", new altNameControl());
			fontMap.put("w:panose-1", new panoseControl(null));
			fontMap.put("w:charset", new charsetControl(null));
			fontMap.put("w:family", new familyControl());
			fontMap.put("w:pitch", new pitchControl(null));
			fontMap.put("w:embedRegular", new embedRegularControl(null));
			fontMap.put("w:embedBold", new embedBoldControl(null));
			fontMap.put("w:embedItalic", new embedItalicControl(null));
			fontMap.put("w:embedBoldItalic", new embedBoldItalicControl(null));

			// numberingMap sends "w:num" to numControl. numMap, named for that tag, routes
			// "w:abstractNumId" and "w:lvlOverride".
			numberingMap = new java.util.HashMap();
			numberingMap.put("w:abstractNum", new abstractNumControl());
			numberingMap.put("w:num", new numControl(null));

			// lvlOverrideControl is entered in both numMap and listMap. lvlOverrideMap then sends
			// "w:lvl" to lvlControl, the same type listDefMap uses, so a level under an override
			// and a level in a list definition reach the same kind of control.
			numMap = new java.util.HashMap();
			numMap.put("w:abstractNumId", new abstractNumIdControl());
			numMap.put("w:lvlOverride", new lvlOverrideControl());

            // The only entry is the pictControl type that rMap also uses for "w:pict", and pictMap
            // holds the entries below it.
            listPicBulletMap = new java.util.HashMap();
            listPicBulletMap.put("w:pict", new pictControl(null));

			listMap = new java.util.HashMap();
			listMap.put("w:ilst", new ilstControl(null));
			listMap.put("w:lvlOverride", new lvlOverrideControl());

			lvlOverrideMap = new java.util.HashMap();
			lvlOverrideMap.put("w:startOverride", new startOverrideControl(null));
			lvlOverrideMap.put("w:lvl", new lvlControl());

			// Two pairs of keys share one control type each: "w:multiLevelType" and "w:plt" both
			// go to pltControl, and "w:numStyleLink" and "w:listStyleLink" both go to
			// listStyleLinkControl. "w:styleLink" has a control type of its own.
			listDefMap = new java.util.HashMap();
			listDefMap.put("w:lvl", new lvlControl());
			listDefMap.put("w:multiLevelType", new pltControl(null));
			listDefMap.put("w:name", new list_nameControl());
			listDefMap.put("w:numStyleLink", new listStyleLinkControl());
			listDefMap.put("w:styleLink", new styleLinkControl(null));
			listDefMap.put("w:tmpl", new tmplControl());
			listDefMap.put("w:listStyleLink", new listStyleLinkControl());
			listDefMap.put("w:plt", new pltControl(null));

			// "w:pPr" and "w:rPr" go to the pPrControl and rPrControl types that styleMap,
			// defaultPrMap and pMap also use, so property tags inside a level reach the same
			// controls. "w:pStyle" is lvlpStyleControl here but pStyleControl in pPrMap.
			lvlMap = new java.util.HashMap();
			lvlMap.put("w:isLgl", new isLglControl(null));
			lvlMap.put("w:lvlJc", new lvlJcControl());
			lvlMap.put("w:lvlRestart", new lvlRestartControl());
			lvlMap.put("w:lvlText", new lvlTextControl());
			lvlMap.put("w:numFmt", new numFmtControl(null));
			lvlMap.put("w:pPr", new pPrControl(null));
			lvlMap.put("w:pStyle", new lvlpStyleControl());
			lvlMap.put("w:rPr", new rPrControl(null));
			lvlMap.put("w:start", new startControl(null));
			lvlMap.put("w:suff", new suffControl(null));
			lvlMap.put("w:nfc", new nfcControl(null));
                    

			// stylesMap has three keys. styleMap, docDefaultsMap and latentStylesMap are named for
			// the tags they lead to.
			stylesMap = new java.util.HashMap();
			stylesMap.put("w:style", new styleControl(null));
			stylesMap.put("w:docDefaults", new docDefaultsControl());
			stylesMap.put("w:latentStyles", new latentStylesControl(null));

			latentStylesMap = new java.util.HashMap();
			latentStylesMap.put("w:lsdException", new lsdExceptionControl());

			docDefaultsMap = new java.util.HashMap();
			docDefaultsMap.put("w:rPrDefault", new rPrDefaultControl(null));
			docDefaultsMap.put("w:pPrDefault", new pPrDefaultControl(null));

			// rPrDefault and pPrDefault hold one w:rPr or w:pPr each.
			defaultPrMap = new java.util.HashMap();
			defaultPrMap.put("w:rPr", new rPrControl(null));
			defaultPrMap.put("w:pPr", new pPrControl(null));

			// This table also takes table-level tags. "w:tcPr" here goes to tbstyle_tcprControl,
			// tblStylePrMap sends it to tblStyles_tcPrControl, and tcMap sends it to tcPrControl,
			// so the three places it can appear are handled apart.
			styleMap = new java.util.HashMap();
			styleMap.put("w:basedOn", new basedOnControl());
			styleMap.put("w:link", new linkControl(null));
			styleMap.put("w:locked", new lockedControl());
			styleMap.put("w:semiHidden", new semiHiddenControl(null));
			styleMap.put("w:unhideWhenUsed", new unhideWhenUsedControl());
			styleMap.put("w:name", new style_nameControl(null));
			styleMap.put("w:uiPriority", new style_uiPriorityControl(null));
			styleMap.put("w:pPr", new pPrControl(null));
			styleMap.put("w:rPr", new rPrControl(null));
			styleMap.put("w:tblPr", new tblPrControl());
			styleMap.put("w:tcPr", new tbstyle_tcprControl(null));
			styleMap.put("w:tblStylePr", new tblStylePrControl());
			styleMap.put("w:trPr", new trPrControl());
            styleMap.put("w:qFormat", new qFormatControl(null));


			// Holds eight of tcPrMap's twelve keys with the same control types. "w:gridSpan",
			// "w:vmerge", "w:vMerge" and "w:cnfStyle" are absent here.
			tcprTbStyleMap = new java.util.HashMap(); 
			tcprTbStyleMap.put("w:noWrap", new noWrapControl(null));
			tcprTbStyleMap.put("w:shd", new tc_shdControl());
			tcprTbStyleMap.put("w:tcBorders", new tcBordersControl(null));
			tcprTbStyleMap.put("w:tcFitText", new tcFitTextControl(null));
			tcprTbStyleMap.put("w:tcMar", new tcMarControl(null));
			tcprTbStyleMap.put("w:tcW", new tcWControl(null));
			tcprTbStyleMap.put("w:textDirection", new textDirectionControl());
			tcprTbStyleMap.put("w:vAlign", new vAlignControl());

			// "w:shd" goes to para_shdControl here, char_shdControl in rPrMap, tbl_shdControl in
			// tblPrMap and tc_shdControl in tcPrMap. Likewise "w:spacing" is spacingControl here
			// but rPr_spacingControl in rPrMap.
			pPrMap = new java.util.HashMap();
			pPrMap.put("w:bidi", new bidiControl(null));
			pPrMap.put("w:contextualSpacing", new contextualSpacingControl());
			pPrMap.put("w:ind", new indControl(null));
			pPrMap.put("w:jc", new para_jcControl(null));
			pPrMap.put("w:keepLines", new keepLinesControl(null));
			pPrMap.put("w:keepNext", new keepNextControl(null));
			pPrMap.put("w:listPr", new listPrControl()); // Word 12
			pPrMap.put("w:mirrorIndents", new mirrorIndentsControl(null));
			// "w:numPr" and "w:listPr" sit side by side in this map. Their own tables, numPrMap
			// and listPrMap, lead to the same control types.
			pPrMap.put("w:numPr", new numPrControl(null));
			pPrMap.put("w:outlineLvl", new outlineLvlControl(null));
			pPrMap.put("w:pageBreakBefore", new pageBreakBeforeControl(null));
			pPrMap.put("w:pBdr", new pBdrControl(null));
			pPrMap.put("w:pStyle", new pStyleControl(null));
			pPrMap.put("w:rPr", new rPrControl(null));
			pPrMap.put("w:sectPr", new sectPrControl(null));
			pPrMap.put("w:shd", new para_shdControl(null));
			pPrMap.put("w:spacing", new spacingControl());
			pPrMap.put("w:tabs", new tabsControl());
			pPrMap.put("w:textAlignment", new textAlignmentControl());
			pPrMap.put("w:textboxTightWrap", new textboxTightWrapControl());
			pPrMap.put("w:widowControl", new widowControlControl());

			// numPrMap maps "w:numId" and listPrMap maps "w:ilfo" to ilfoControl, and both map
			// "w:ilvl" to ilvlControl. Content under either tag therefore reaches the same two
			// control types.
			numPrMap = new java.util.HashMap();
			numPrMap.put("w:ilvl", new ilvlControl(null));
			numPrMap.put("w:numId", new ilfoControl(null));

			listPrMap = new java.util.HashMap();
			listPrMap.put("w:ilvl", new ilvlControl(null));
			listPrMap.put("w:ilfo", new ilfoControl(null));

			// Seven keys, each with a control of its own. "w:top", "w:left", "w:bottom" and
			// "w:right" also appear in tblCellMarMap and tcMarMap, but with different control
			// types there.
			pBdrMap = new java.util.HashMap();
			pBdrMap.put("w:top", new bdr_topControl(null));
			pBdrMap.put("w:left", new bdr_leftControl(null));
			pBdrMap.put("w:bottom", new bdr_bottomControl(null));
			pBdrMap.put("w:right", new bdr_rightControl(null));
			pBdrMap.put("w:between", new bdr_betweenControl(null));
			pBdrMap.put("w:insideH", new insideHControl(null));
			pBdrMap.put("w:insideV", new insideVControl(null));

			// "w:tab" goes to tabs_tabControl here, while rMap sends the same tag to r_tabControl.
			tabsMap = new java.util.HashMap();
			tabsMap.put("w:tab", new tabs_tabControl());

			// Several properties are entered under two spellings that share one control type:
			// "w:bCs" and "w:b-cs", "w:iCs" and "w:i-cs", "w:szCs" and "w:sz-cs". "w:hidden" and
			// "w:vanish" likewise both go to vanishControl.
			rPrMap = new java.util.HashMap();
			rPrMap.put("w:b", new bControl());
			rPrMap.put("w:bCs", new bcsControl());
            rPrMap.put("w:b-cs", new bcsControl());
			rPrMap.put("w:bdr", new bdrControl(null));
			rPrMap.put("w:caps", new capsControl(null));
			rPrMap.put("w:color", new colorControl());
			rPrMap.put("w:cs", new csControl());
			rPrMap.put("w:dstrike", new dstrikeControl(null));
			rPrMap.put("w:emboss", new embossControl(null));
			rPrMap.put("w:fitText", new fitTextControl());
			// This is the only key in rPrMap with the "wx:" prefix.
			rPrMap.put("wx:font", new wxfontControl());
			rPrMap.put("w:hidden", new vanishControl());
			rPrMap.put("w:highlight", new highlightControl(null));
            rPrMap.put("w:i", new iControl(null));
			rPrMap.put("w:iCs", new icsControl(null));
            rPrMap.put("w:i-cs", new icsControl(null));
			rPrMap.put("w:imprint", new imprintControl(null));
			rPrMap.put("w:kern", new kernControl(null));
			rPrMap.put("w:lang", new langControl(null));
			rPrMap.put("w:outline", new outlineControl(null));
			rPrMap.put("w:position", new positionControl(null));
			rPrMap.put("w:rFonts", new rFontsControl(null));
			rPrMap.put("w:rStyle", new rStyleControl(null));
			rPrMap.put("w:rtl", new rtlControl(null));
			rPrMap.put("w:shadow", new shadowControl());
			rPrMap.put("w:shd", new char_shdControl(null));
			rPrMap.put("w:smallCaps", new smallCapsControl());
			rPrMap.put("w:spacing", new rPr_spacingControl(null));
			rPrMap.put("w:strike", new strikeControl(null));
			rPrMap.put("w:sz", new szControl(null));
            rPrMap.put("w:sz-cs", new szcsControl());
			rPrMap.put("w:szCs", new szcsControl());
			rPrMap.put("w:u", new uControl());
            rPrMap.put("w:vanish", new vanishControl());
			rPrMap.put("w:vertAlign", new vertAlignControl());
			rPrMap.put("w:w", new wControl());

			// "w:footnotePr" goes to footnotePrControl both here and in sectPrMap, and
			// footnotePrMap holds the five entries for its parts. "w:docVars" and "w:compat"
			// likewise lead on to docVarsMap and compatMap.
			docPrMap = new java.util.HashMap();
			docPrMap.put("w:attachedTemplate", new attachedTemplateControl());
			docPrMap.put("w:autoHyphenation", new autoHyphenation());
			docPrMap.put("w:bordersDoNotSurroundFooter", new bordersDoNotSurroundFooter());
			docPrMap.put("w:bordersDoNotSurroundHeader", new bordersDoNotSurroundHeader());
			docPrMap.put("w:clrSchemeMapping", new clrSchemeMappingControl(null));
			docPrMap.put("w:compat", new compatControl());
			docPrMap.put("w:consecutiveHyphenLimit", new consecutiveHyphenLimit());
			docPrMap.put("w:defaultTabStop", new defaultTabStopControl());
			docPrMap.put("w:displayBackgroundShape", new displayBackgroundShapeControl());
			docPrMap.put("w:documentProtection", new documentProtectionControl());
			docPrMap.put("w:docVars", new docVarsControl());
			docPrMap.put("w:doNotHyphenateCaps", new doNotHyphenateCaps());
			docPrMap.put("w:evenAndOddHeaders", new evenAndOddHeadersControl(null));
			docPrMap.put("w:footnotePr", new footnotePrControl(null));
			docPrMap.put("w:hyphenationZone", new hyphenationZone());
			docPrMap.put("w:mirrorMargins", new mirrorMarginsControl(null));
			docPrMap.put("w:trackRevisions", new trackRevisionsControl());

			// "w:numFmt" here is footnote_numFmtControl, not the numFmtControl in lvlMap.
			// "w:footnote" is footnote_footnoteControl here, while footnotesMap sends the same tag
			// to footnoteControl.
			footnotePrMap = new java.util.HashMap();
			footnotePrMap.put("w:footnote", new footnote_footnoteControl(null));
			footnotePrMap.put("w:numFmt", new footnote_numFmtControl(null));
			footnotePrMap.put("w:numRestart", new footnote_numRestartControl(null));
			footnotePrMap.put("w:numStart", new footnote_numStartControl(null));
			footnotePrMap.put("w:pos", new footnote_posControl(null));

			docVarsMap = new java.util.HashMap();
			docVarsMap.put("w:docVar", new docVarControl());

			compatMap = new java.util.HashMap();
			compatMap.put("w:doNotUseIndentAsNumberingTabStop", new doNotUseIndentAsNumberingTabStopControl());
            compatMap.put("w:doNotUseHTMLParagraphAutoSpacing", new doNotUseHTMLParagraphAutoSpacing());
			compatMap.put("w:noColumnBalance", new noColumnBalanceControl(null));
			compatMap.put("w:compatSetting", new compatSettingControl());

			// footnotesMap has one key. footnoteMap then holds six of bodyMap's keys with the same
			// control types, leaving out "w:permStart", "w:permEnd", "w:sectPr" and "w:body".
			footnotesMap = new java.util.HashMap();
			footnotesMap.put("w:footnote", new footnoteControl(null));

			footnoteMap = new java.util.HashMap();
			footnoteMap.put("w:p", new pControl(null));
			footnoteMap.put("w:sdt", new sdtControl(null)); // Word 12
			footnoteMap.put("aml:annotation", new annotationControl());
            footnoteMap.put("w:bookmarkStart", new bookmarkStartControl());
            footnoteMap.put("w:bookmarkEnd", new bookmarkEndControl());
            footnoteMap.put("w:tbl", new tblControl());

			// "w:sectPr" goes to sectPrControl both here and in pPrMap, and both lead to
			// sectPrMap. The permission markers use body_ variants; pMap, tblMap, trMap and tcMap
			// each have their own variants.
			bodyMap = new java.util.HashMap();
			bodyMap.put("w:p", new pControl(null));
			bodyMap.put("w:sdt", new sdtControl(null)); // Word 12
			bodyMap.put("aml:annotation", new annotationControl());
            bodyMap.put("w:bookmarkStart", new bookmarkStartControl());
            bodyMap.put("w:bookmarkEnd", new bookmarkEndControl());
            bodyMap.put("w:permStart", new body_permStartControl());
            bodyMap.put("w:permEnd", new body_permEndControl());
            bodyMap.put("w:tbl", new tblControl());
			bodyMap.put("w:sectPr", new sectPrControl(null));
			bodyMap.put("w:body", new bodyControl());

			// "w:r" goes to rControl here and in fldSimpleMap, so runs inside a simple field reach
			// the same control type as runs in a paragraph.
			pMap = new java.util.HashMap();
			pMap.put("w:pPr", new pPrControl(null));
			pMap.put("w:r", new rControl(null));
			pMap.put("w:sdt", new sdtControl(null)); // Word 12
			pMap.put("w:fldSimple", new fldSimpleControl());
			pMap.put("w:hlink", new hlinkControl(null));
			pMap.put("w:hyperlink", new hyperlinkControl(null));
			pMap.put("aml:annotation", new annotationControl());
            pMap.put("w:bookmarkStart", new bookmarkStartControl());
            pMap.put("w:bookmarkEnd", new bookmarkEndControl());
            pMap.put("w:permStart", new p_permStartControl(null));
            pMap.put("w:permEnd", new p_permEndControl(null));

			// "w:sdtContent" goes to sdtContentControl. Its table, sdtContentMap, is built last as
			// a union of four maps.
			sdtMap = new java.util.HashMap();
			sdtMap.put("w:sdtPr", new sdtPrControl(null));
			sdtMap.put("w:sdtEndPr", new sdtEndPrControl(null));
			sdtMap.put("w:sdtContent", new sdtContentControl(null));

			sdtPrMap = new java.util.HashMap();
			sdtPrMap.put("w:tag", new tagControl());
			sdtPrMap.put("w:text", new sdtPrTextControl(null));

			// "mc:AlternateContent" leads to alternateContentMap, which has two keys: "mc:Choice"
			// and "mc:Fallback".
			rMap = new java.util.HashMap();
			rMap.put("mc:AlternateContent", new AlternateContentControl());			
			rMap.put("w:br", new brControl());
			rMap.put("w:continuationSeparator", new continuationSeparatorControl());
			rMap.put("w:drawing", new drawingControl());
			rMap.put("w:fldChar", new fldCharControl());	
			rMap.put("w:footnoteRef", new footnoteRefControl(null));
			rMap.put("w:footnoteReference", new footnoteReferenceControl(null));
			rMap.put("w:instrText", new instrTextControl(null));
			rMap.put("w:noBreakHyphen", new noBreakHyphenControl(null));
			rMap.put("w:object", new objectControl(null)); // olePackage in word12
			rMap.put("w:pict", new pictControl(null)); // movie inserts show up as this
			rMap.put("w:ptab", new ptabControl(null));
			rMap.put("w:rPr", new rPrControl(null));
			rMap.put("w:separator", new separatorControl(null));
			rMap.put("w:softHyphen", new softHyphenControl());
			rMap.put("w:sym", new symControl(null));
			rMap.put("w:t", new tControl(null));
			rMap.put("w:tab", new r_tabControl(null));

			// This table has a single key, "w:ffData".
			fldCharMap = new java.util.HashMap();
			fldCharMap.put("w:ffData", new ffDataControl());

			// "v:shape" goes to shapeControl both here and in pictMap, and shapeMap holds its
			// entries. "w:binData" is entered in both pictMap and shapeMap.
			objectMap = new java.util.HashMap();
			objectMap.put("v:shape", new shapeControl());
			objectMap.put("o:OLEObject", new OLEObjectControl(null));

			// All four keys of inlineMap also appear in anchorMap with the same control types.
			// anchorMap adds the simple-position, positionH, positionV, wrap and cNvGraphicFramePr
			// keys.
			drawingMap = new java.util.HashMap();
			drawingMap.put("wp:inline", new inlineControl(null));
			drawingMap.put("wp:anchor", new anchorControl());

			inlineMap = new java.util.HashMap();
			inlineMap.put("wp:effectExtent", new effectExtentControl(null));
			inlineMap.put("wp:extent", new extentControl(null));
			inlineMap.put("wp:docPr", new bitmap_docPrControl(null));
			inlineMap.put("a:graphic", new graphicControl(null));

			anchorMap = new java.util.HashMap();
			anchorMap.put("wp:simplePos", new simplePosControl());
			anchorMap.put("wp:positionH", new positionHControl(null));
			anchorMap.put("wp:positionV", new positionVControl(null));
			anchorMap.put("wp:effectExtent", new effectExtentControl(null));
			anchorMap.put("wp:extent", new extentControl(null));
			anchorMap.put("wp:wrapNone", new wrapNoneControl());
			anchorMap.put("wp:wrapSquare", new wrapSquareControl());
			anchorMap.put("wp:wrapThrough", new wrapThroughControl());
			anchorMap.put("wp:wrapTight", new wrapTightControl());
			anchorMap.put("wp:wrapTopAndBottom", new wrapTopAndBottomControl());
			anchorMap.put("wp:docPr", new bitmap_docPrControl(null));
			anchorMap.put("wp:cNvGraphicFramePr", new cNvGraphicFramePrControl(null));
			anchorMap.put("a:graphic", new graphicControl(null));

			// wpDocPrMap, aExtLstMap and aExtMap chain one key each: "wp:docPr", then "a:extLst",
			// then "a:ext", then "adec:decorative". cNvPrMap also enters this chain through
			// "a:extLst". "a:ext" in xfrmMap goes to extControl instead.
			wpDocPrMap = new java.util.HashMap();
			wpDocPrMap.put("a:extLst", new bitMapAExtLstControl(null));

			aExtLstMap = new java.util.HashMap();
			aExtLstMap.put("a:ext", new bitMapAExtControl(null));

			aExtMap = new java.util.HashMap();
			aExtMap.put("adec:decorative", new adecDecorativeControl());

			// positionHMap and positionVMap use the same two keys, but each map has its own
			// control types, so offsets and alignments under positionH and positionV go to
			// separate controls.
			positionHMap = new java.util.HashMap();
			positionHMap.put("wp:posOffset", new positionH_posOffsetControl(null));
			positionHMap.put("wp:align", new positionH_alignControl(null));

			positionVMap = new java.util.HashMap();
			positionVMap.put("wp:posOffset", new positionV_posOffsetControl(null));
			positionVMap.put("wp:align", new positionV_alignControl(null));

			// graphicMap's single key leads to graphicDataMap, which branches five ways:
			// "pic:pic", "c:chart", "dgm:relIds", "wps:wsp" and "wpg:wgp".
			graphicMap = new java.util.HashMap();
			graphicMap.put("a:graphicData", new graphicDataControl(null));

			graphicDataMap = new java.util.HashMap();
			graphicDataMap.put("pic:pic", new picControl(null));
			graphicDataMap.put("c:chart", new chartControl(null));
			graphicDataMap.put("dgm:relIds", new chartDgmRelIdsControl(null));
			graphicDataMap.put("wps:wsp", new wspControl());
            graphicDataMap.put("wpg:wgp", new wgpControl());

			// picMap leads to nvPicPrMap through "pic:nvPicPr" and to blipFillMap through
			// "pic:blipFill". blipFillMap in turn reaches stretchMap, whose one key is
			// "a:fillRect".
			picMap = new java.util.HashMap();
			picMap.put("pic:nvPicPr", new nvPicPrControl(null));
			picMap.put("pic:blipFill", new blipFillControl());
			picMap.put("pic:spPr", new spPrControl());

			nvPicPrMap = new java.util.HashMap();
			nvPicPrMap.put("pic:cNvPr", new cNvPrControl());

			blipFillMap = new java.util.HashMap();
			blipFillMap.put("a:blip", new blipControl(null));
			blipFillMap.put("a:srcRect", new srcRectControl(null));
			blipFillMap.put("a:stretch", new stretchControl(null));

			stretchMap = new java.util.HashMap();
			stretchMap.put("a:fillRect", new fillRectControl());

			pictMap = new java.util.HashMap();
			pictMap.put("w:binData", new binDataControl(null));
			pictMap.put("v:shape", new shapeControl());

			// "v:textbox" goes to textboxControl, and textboxMap holds a single key,
			// "w:txbxContent".
			shapeMap = new java.util.HashMap();
			shapeMap.put("w:binData", new binDataControl(null));
			shapeMap.put("v:imagedata", new imagedataControl(null));
			shapeMap.put("v:stroke", new strokeControl(null));
			shapeMap.put("v:textbox", new textboxControl());
			shapeMap.put("w10:wrap", new wrapControl());

			textboxMap = new java.util.HashMap();
			textboxMap.put("w:txbxContent", new txbxContentControl());

			// tcMap also maps "w:tbl" to tblControl, so a table met while tcMap is consulted
			// routes back through this map.
			tblMap = new java.util.HashMap();
			tblMap.put("w:tblPr", new tblPrControl());
			tblMap.put("w:tblGrid", new tblGridControl());
			tblMap.put("w:tr", new trControl());
			tblMap.put("w:bookmarkStart", new bookmarkStartControl());
			tblMap.put("w:bookmarkEnd", new bookmarkEndControl());
			tblMap.put("w:permStart", new tbl_permStartControl(null));
			tblMap.put("w:permEnd", new tbl_permEndControl(null));

			// "w:jc" goes to tbl_jcControl here, para_jcControl in pPrMap and row_jcControl in
			// trPrMap. "w:tblCellSpacing" is tblCellSpacingControl here but
			// row_tblCellSpacingControl in trPrMap.
			tblPrMap = new java.util.HashMap();
			tblPrMap.put("w:bidiVisual", new bidiVisualControl(null));
			tblPrMap.put("w:jc", new tbl_jcControl());
			tblPrMap.put("w:shd", new tbl_shdControl(null));
			tblPrMap.put("w:tblBorders", new tblBordersControl());
			tblPrMap.put("w:tblCellMar", new tblCellMarControl());
			tblPrMap.put("w:tblCellSpacing", new tblCellSpacingControl());
			tblPrMap.put("w:tblInd", new tblIndControl());
			tblPrMap.put("w:tblLayout", new tblLayoutControl());
			tblPrMap.put("w:tblLook", new tblLookControl());
			tblPrMap.put("w:tblOverlap", new tblOverlapControl());
			tblPrMap.put("w:tblpPr", new tblpPrControl());
			tblPrMap.put("w:tblStyle", new tblStyleControl());
			tblPrMap.put("w:tblStyleColBandSize", new tblStyleColBandSizeControl());
			tblPrMap.put("w:tblStyleRowBandSize", new tblStyleRowBandSizeControl());
			tblPrMap.put("w:tblW", new tblWControl());

			// Five keys. "w:tblPr", "w:trPr", "w:pPr" and "w:rPr" go to the same control types
			// used elsewhere, while "w:tcPr" has a variant of its own.
			tblStylePrMap = new java.util.HashMap();
			tblStylePrMap.put("w:tblPr", new tblPrControl());
			tblStylePrMap.put("w:trPr", new trPrControl());
			tblStylePrMap.put("w:tcPr", new tblStyles_tcPrControl());
			tblStylePrMap.put("w:pPr", new pPrControl(null));
			tblStylePrMap.put("w:rPr", new rPrControl(null));

			// These four margin keys use tbl_ control types. tcMarMap uses the same four tags with
			// tc_ types.
			tblCellMarMap = new java.util.HashMap();
			tblCellMarMap.put("w:top", new tbl_topControl(null));
			tblCellMarMap.put("w:left", new tbl_leftControl());
			tblCellMarMap.put("w:bottom", new tbl_bottomControl());
			tblCellMarMap.put("w:right", new tbl_rightControl(null));

			tblGridMap = new java.util.HashMap();
			tblGridMap.put("w:gridCol", new gridColControl(null));

			// Because trMap is copied last into sdtContentMap, its "w:sdt", "w:permStart" and
			// "w:permEnd" entries are the ones sdtContentMap keeps.
			trMap = new java.util.HashMap();
			trMap.put("w:tblPrEx", new tblPrExControl());
			trMap.put("w:trPr", new trPrControl());
			trMap.put("w:tc", new tcControl(null));
			trMap.put("w:permStart", new tr_permStartControl());
			trMap.put("w:permEnd", new tr_permEndControl());
			trMap.put("w:sdt", new sdtControl(null)); // Word 12

			// "w:tblBorders" goes to tblBordersControl here and in tblPrMap. "w:cnfStyle" goes to
			// cellStylePrControl here and in tcPrMap.
			trPrMap = new java.util.HashMap();
			trPrMap.put("w:cantSplit", new cantSplitControl(null));
			trPrMap.put("w:gridAfter", new gridAfterControl(null));
			trPrMap.put("w:gridBefore", new gridBeforeControl(null));
			trPrMap.put("w:jc", new row_jcControl(null));
			trPrMap.put("w:tblCellSpacing", new row_tblCellSpacingControl(null));
			trPrMap.put("w:tblHeader", new tblHeaderControl());
			trPrMap.put("w:trHeight", new trHeightControl());
			trPrMap.put("w:wAfter", new wAfterControl());
			trPrMap.put("w:wBefore", new wBeforeControl());
			trPrMap.put("w:cnfStyle", new cellStylePrControl(null));
			trPrMap.put("w:tblBorders", new tblBordersControl());

			// "w:p" and "w:tbl" use the same control types as bodyMap. Only the permission markers
			// use tc_ variants.
			tcMap = new java.util.HashMap();
			tcMap.put("w:tcPr", new tcPrControl(null));
			tcMap.put("w:sdt", new sdtControl(null)); // Word 12
			tcMap.put("w:bookmarkStart", new bookmarkStartControl());
			tcMap.put("w:bookmarkEnd", new bookmarkEndControl());
			tcMap.put("w:p", new pControl(null));
			tcMap.put("w:permStart", new tc_permStartControl());
			tcMap.put("w:permEnd", new tc_permEndControl(null));
			tcMap.put("w:tbl", new tblControl());

			tcPrMap = new java.util.HashMap();
			tcPrMap.put("w:gridSpan", new gridSpanControl(null));
			tcPrMap.put("w:noWrap", new noWrapControl(null));
			tcPrMap.put("w:shd", new tc_shdControl());
			tcPrMap.put("w:tcBorders", new tcBordersControl(null));
			tcPrMap.put("w:tcFitText", new tcFitTextControl(null));
			tcPrMap.put("w:tcMar", new tcMarControl(null));
			tcPrMap.put("w:tcW", new tcWControl(null));
			tcPrMap.put("w:textDirection", new textDirectionControl());
			tcPrMap.put("w:vAlign", new vAlignControl());
			tcPrMap.put("w:vmerge", new vmergeControl()); // Word 2008 for Mac spells it all lowercase					 
			// Both spellings are entered, each with its own vmergeControl, because the two keys
			// differ as strings.
			tcPrMap.put("w:vMerge", new vmergeControl());
			tcPrMap.put("w:cnfStyle", new cellStylePrControl(null));

			tcMarMap = new java.util.HashMap();
			tcMarMap.put("w:top", new tc_topControl());
			tcMarMap.put("w:left", new tc_leftControl(null));
			tcMarMap.put("w:bottom", new tc_bottomControl(null));
			tcMarMap.put("w:right", new tc_rightControl());

			// "w:hdr" and "w:ftr" appear alongside "w:headerReference" and "w:footerReference".
			// hdrMap holds the three keys that lead from "w:hdr".
			sectPrMap = new java.util.HashMap();
			sectPrMap.put("w:bidi", new sect_bidiControl(null));
			sectPrMap.put("w:cols", new colsControl());
			sectPrMap.put("w:footnotePr", new footnotePrControl(null));
			sectPrMap.put("w:footerReference", new footerReferenceControl(null));
			sectPrMap.put("w:formProt", new formProtControl(null));
			sectPrMap.put("w:headerReference", new headerReferenceControl(null));
			sectPrMap.put("w:lnNumType", new lnNumTypeControl());
			sectPrMap.put("w:paperSrc", new paperSrcControl(null));
			sectPrMap.put("w:pgBorders", new pgBordersControl(null));
			sectPrMap.put("w:pgMar", new pgMarControl(null));
			sectPrMap.put("w:pgNumType", new pgNumTypeControl(null));
			sectPrMap.put("w:pgSz", new pgSzControl(null));
			sectPrMap.put("w:textDirection", new sect_textDirectionControl(null));
			sectPrMap.put("w:titlePg", new titlePgControl());
			sectPrMap.put("w:type", new typeControl());
			sectPrMap.put("w:ftr", new ftrControl(null));
			sectPrMap.put("w:hdr", new hdrControl(null)); // Word 12

			colsMap = new java.util.HashMap();
			colsMap.put("w:col", new colControl());

			// Three keys, all with the control types bodyMap also uses: "w:p", "w:tbl" and
			// "w:sdt".
			hdrMap = new java.util.HashMap();
			hdrMap.put("w:p", new pControl(null));
			hdrMap.put("w:tbl", new tblControl());
			hdrMap.put("w:sdt", new sdtControl(null));

			// A single key. Inside a simple field only runs have an entry.
			fldSimpleMap = new java.util.HashMap();
			fldSimpleMap.put("w:r", new rControl(null));

			alternateContentMap = new java.util.HashMap();
			alternateContentMap.put("mc:Choice", new ChoiceControl(null));
			alternateContentMap.put("mc:Fallback", new FallbackControl(null));

			// wspMap shares cNvPrControl with nvPicPrMap and wgpMap, and extLstControl with
			// wgpMap. "wps:spPr" uses wpsSpPrControl, not the spPrControl that picMap uses.
			wspMap = new java.util.HashMap();
			wspMap.put("wps:cNvPr", new cNvPrControl());
			wspMap.put("wps:cNvSpPr", new cNvSpPrControl());
			wspMap.put("wps:cNvCnPr", new cNvCnPrControl(null));
			wspMap.put("wps:spPr", new wpsSpPrControl());
			wspMap.put("wps:extLst", new extLstControl(null));
			wspMap.put("wps:style", new wpsStyleControl());
			wspMap.put("wps:txbx", new txbxControl());
			wspMap.put("wps:linkedTxbx", new linkedTxbxControl(null));
			wspMap.put("wps:bodyPr", new bodyPrControl());

			cNvPrMap = new java.util.HashMap();
			cNvPrMap.put("a:extLst", new bitMapAExtLstControl(null));

			// Geometry chains through several tables: "a:custGeom" to custGeomMap, then
			// "a:pathLst" to pathLstMap, then "a:path" to pathMap. pathMap has four keys.
			spPrMap = new java.util.HashMap();
			spPrMap.put("a:xfrm", new xfrmControl());
			spPrMap.put("a:custGeom", new custGeomControl());

			xfrmMap = new java.util.HashMap();
			xfrmMap.put("a:off", new offControl(null));
			xfrmMap.put("a:ext", new extControl(null));

			pathLstMap = new java.util.HashMap();
			pathLstMap.put("a:path", new pathControl(null));

			pathMap = new java.util.HashMap();
			pathMap.put("a:moveTo", new moveToControl(null));
			pathMap.put("a:cubicBezTo", new cubicBezToControl());
			pathMap.put("a:lnTo", new lnToControl());
			pathMap.put("a:close", new closeControl(null));

			// A single key, "a:pt", going to ptControl.
			ptMap = new java.util.HashMap();
			ptMap.put("a:pt", new ptControl(null));
			
			custGeomMap = new java.util.HashMap();
			custGeomMap.put("a:pathLst", new pathLstControl(null));

			// solidFillMap sends "a:schemeClr" to schemeClrControl, and schemeClrMap holds two
			// keys, "a:shade" and "a:alpha".
			schemeClrMap = new java.util.HashMap();
			schemeClrMap.put("a:shade", new shadeControl());
			schemeClrMap.put("a:alpha", new alphaControl());

			bodyPrMap = new java.util.HashMap();
			bodyPrMap.put("a:spAutoFit", new spAutoFitControl());
			
			solidFillMap = new java.util.HashMap();
			solidFillMap.put("a:schemeClr", new schemeClrControl(null));
			solidFillMap.put("a:prstClr", new prstClrControl(null));
			
			// "wpg:grpSp" goes to wgpControl, the same type graphicDataMap uses for "wpg:wgp", so
			// a group inside a group comes back to this map. "wps:wsp" reuses wspControl.
			wgpMap = new java.util.HashMap();
			wgpMap.put("wpg:cNvPr", new cNvPrControl());
			wgpMap.put("wpg:cNvGrpSpPr", new cNvGrpSpPrControl());
			wgpMap.put("wpg:grpSpPr", new grpSpPrControl(null));
			wgpMap.put("wpg:grpSp", new wgpControl());
			wgpMap.put("wps:wsp", new wspControl());
			wgpMap.put("wgp:extLst", new extLstControl(null));

            // Content inside a structured document tag can be block-level, inline, run-level or
            // row-level. So this map is the union of bodyMap, pMap, rMap and trMap. putAll
            // overwrites duplicate keys, so the order of the calls decides which control wins. For
            // example, "w:permStart" ends up as tr_permStartControl, because trMap is copied last.
            // These calls must run after all four source maps are filled.
            sdtContentMap = new java.util.HashMap();
            // Other overlaps resolve the same way. "w:sdt" is in bodyMap, pMap and trMap, so
            // trMap's entry stays. "w:bookmarkStart" is in bodyMap and pMap but not trMap, so
            // pMap's entry stays. "w:tab" comes only from rMap, so it is r_tabControl here, not
            // tabs_tabControl.
            sdtContentMap.putAll(bodyMap);
            sdtContentMap.putAll(pMap);
            sdtContentMap.putAll(rMap);
            sdtContentMap.putAll(trMap);

               // Six style property names kept in one static array, and filled after all the
               // element maps.
               ignoredStyles = new string[]{
                 "text-align", "flip", "rotation", "mso-fit-shape-to-text", "mso-next-textbox", "v-text-anchor"
               };
               // A second, separate array that holds a single style property name.
               ignoredStyles2 = new string[]{"mso-layout-flow-alt"};
        }
    }
}
