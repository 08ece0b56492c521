/*
 * Builds, once, the lookup tables the parser uses to pick a control for each XML element, and
 * defines the controls for graphic frames, groups, blip fills, grid columns, line breaks and
 * hyperlinks. Each table maps a qualified element name to a PptxControl. contentTypeMap gives each
 * part's content type a one-entry table for its root element. A control that starts an element can
 * switch the active table with setProcessControl, so the tables chain down the element tree. The
 * controls share parser state: the shape being built (shapeOn), its picture (pictOn), the current
 * shape tree (shapeTreeOn), the position stack behind posOn() and the z-order counters. The
 * graphic and graphic-data controls rely on the frame control having set shapeOn first.
 */
using System;
using ikvm.@internal;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using Convert = net.obteren.util.Convert;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// The control maps of the parser: for each element that sets one, which control handles each of
	/// its child elements (by the schema of PresentationML and DrawingML), and the controls of the
	/// graphic frames, groups, pictures' blip fills, grid columns, line breaks and hyperlinks.
	/// </summary>
	public partial class PptxParser
	{
		/// <summary>
		/// Runs once, before the parser class is first used, and assigns every static table. The
		/// shared leaf controls are created first because the tables below take them as values.
		/// </summary>
		static PptxParser()
		{
			log = Logger.getLogger(ClassLiteral<PptxParser>.Value);

			// Leaf controls shared by many maps. The controls keep no state of their own (but
			// their fragment check), so one instance serves every map.
			PptxControl extLst = new extLstControl();
			PptxControl solidFill = new solidFillControl();
			PptxControl noFill = new noFillControl();
			PptxControl pattFill = new ppt_pattFillControl();
			PptxControl blipFill = new blipFillControl();
			PptxControl effectLst = new ppt_effectLstControl();
			PptxControl avLst = new ppt_avLstControl();
			PptxControl cNvPr = new ppt_cNvPrControl();
			PptxControl nvPr = new ppt_nvPrControl();
			PptxControl pos = new ppt_posControl();
			PptxControl rPr = new ppt_rPrControl();
			PptxControl t = new ppt_tControl();
			PptxControl pPr = new ppt_pPrControl();
			PptxControl endParaRPr = new ppt_endParaRPrControl();
			PptxControl fld = new ppt_fldControl();
			// One line-break instance serves both ppt_pMap and ppt_gf_pMap, so breaks in shape
			// text and in table-cell text are handled the same way.
			PptxControl br = new brControl();
			PptxControl lstStyle = new ppt_lstStyleControl();
			PptxControl style = new ppt_styleControl();

			// The root element of each part.
			contentTypeMap = new java.util.HashMap();
			// The main and the macro-enabled presentation types each get a separate
			// PresentationControl and parse the same way. Each entry's table has only its root
			// name as a key, so a part whose root element has another name finds no control.
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml", "p:presentation", new PresentationControl());
			putRoot("application/vnd.ms-powerpoint.presentation.macroEnabled.main+xml", "p:presentation", new PresentationControl());
			putRoot("application/vnd.openxmlformats-package.core-properties+xml", "cp:coreProperties", new CoreFilePropertiesControl());
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.tags+xml", "p:tagLst", new TagsControl());
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.tableStyles+xml", "a:tblStyleLst", new TableStylesControl());
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.presProps+xml", "p:presentationPr", new PresentationPropertiesControl());
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.viewProps+xml", "p:viewPr", new ViewPropertiesControl());
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml", "p:sldMaster", new SlideMasterControl());
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml", "p:sldLayout", new SlideLayoutControl());
			putRoot("application/vnd.openxmlformats-officedocument.presentationml.slide+xml", "p:sld", new SlideControl());
			// Modern comments: the namespace has no prefix here, so the local name is the key.
			putRoot("application/vnd.ms-powerpoint.comments+xml", "cmLst", new ModernCommentsControl());

			// Children of the core properties part. The keys keep their Dublin Core (dc:) or core
			// (cp:) prefixes, because lookups use the qualified name.
			corePropertiesMap = new java.util.HashMap();
			corePropertiesMap.put("dc:creator", new AuthorControl());
			corePropertiesMap.put("dc:description", new DescriptionControl());
			corePropertiesMap.put("cp:keywords", new KeywordsControl());
			corePropertiesMap.put("dc:subject", new SubjectControl());
			corePropertiesMap.put("dc:title", new TitleControl());

			// presentation.xml
			ppt_presentationMap = new java.util.HashMap();
			// The presentation part's tables chain p:extLst to p:ext to p14:sectionLst to
			// p14:section. Each step is reached only through the control registered one level up.
			ppt_presentationMap.put("p:sldIdLst", new ppt_slideIdLstControl());
			ppt_presentationMap.put("p:sldSz", new sldSzControl());
			ppt_presentationMap.put("p:defaultTextStyle", new defaultTextStyleControl());
			ppt_presentationMap.put("p:extLst", new ppt_presentationExtLstControl());
			ppt_presentationExtLstMap = new java.util.HashMap();
			ppt_presentationExtLstMap.put("p:ext", new ppt_presentationExtControl());
			ppt_presentationExtMap = new java.util.HashMap();
			ppt_presentationExtMap.put("p14:sectionLst", new ppt_sectionLstControl());
			ppt_sectionLstMap = new java.util.HashMap();
			ppt_sectionLstMap.put("p14:section", new ppt_sectionControl());
			// The section reads its slide ids from its own fragment.
			ppt_sectionMap = new java.util.HashMap();

			// Text list styles (CT_TextListStyle) and paragraph properties (CT_TextParagraphProperties).
			ppt_defaultTextStyleMap = textListStyleMap();
			// Each textListStyleMap call returns a new table with its own controls. Adding an
			// entry to one of these four tables does not change the others.
			ppt_titleStyleMap = textListStyleMap();
			ppt_otherStyleMap = textListStyleMap();
			ppt_lstStyleMap = textListStyleMap();
			// The default paragraph properties take a defPPr_defRPrControl for their a:defRPr.
			// Level and paragraph properties each get a ppt_defRPrControl of their own.
			ppt_defPPrMap = paragraphPropertiesMap(new defPPr_defRPrControl());
			ppt_lvlpPrMap = paragraphPropertiesMap(new ppt_defRPrControl());
			ppt_pPrMap = paragraphPropertiesMap(new ppt_defRPrControl());
			// The two ways a spacing value can be given: as a percentage (a:spcPct) or in points
			// (a:spcPts).
			ppt_spcNEXTMap = new java.util.HashMap();
			ppt_spcNEXTMap.put("a:spcPct", new ppt_spcPctControl());
			ppt_spcNEXTMap.put("a:spcPts", new ppt_spcPtsControl());
			ppt_tabLstMap = new java.util.HashMap();
			ppt_tabLstMap.put("a:tab", new ppt_tabControl());

			// Run properties (CT_TextCharacterProperties).
			ppt_defRPrMap = characterPropertiesMap();
			// Of the three character-property tables, only the run's rPr table gets a:hlinkClick.
			// A link inside a:defRPr or a:endParaRPr is therefore not handled.
			ppt_rPrMap = characterPropertiesMap();
			ppt_rPrMap.put("a:hlinkClick", new hlinkClickControl());
			ppt_endParaRPrMap = characterPropertiesMap();

			// Colours (EG_ColorChoice) and their transforms.
			ppt_solidFillMap = colorMap();
			ppt_contourClrMap = colorMap();
			ppt_extrusionClrMap = colorMap();
			ppt_bgRefMap = colorMap();
			ppt_styleChildrenMap = colorMap();
			ppt_duoToneMap = colorMap();
			ppt_outerShdwMap = colorMap();
			ppt_clrMruMap = colorMap();
			// The colour transforms (tint, shade, alpha, hue, saturation, luminance, red, gamma
			// and their offset or modulation forms). Each key has its own control.
			ppt_colorFamilyMap = new java.util.HashMap();
			ppt_colorFamilyMap.put("a:tint", new ppt_tintControl());
			ppt_colorFamilyMap.put("a:shade", new ppt_shadeControl());
			ppt_colorFamilyMap.put("a:comp", new ppt_compControl());
			ppt_colorFamilyMap.put("a:inv", new ppt_invControl());
			ppt_colorFamilyMap.put("a:alpha", new ppt_alphaControl());
			ppt_colorFamilyMap.put("a:alphaOff", new ppt_alphaOffControl());
			ppt_colorFamilyMap.put("a:alphaMod", new ppt_alphaModControl());
			ppt_colorFamilyMap.put("a:hue", new ppt_hueControl());
			ppt_colorFamilyMap.put("a:hueOff", new ppt_hueOffControl());
			ppt_colorFamilyMap.put("a:hueMod", new ppt_hueModControl());
			ppt_colorFamilyMap.put("a:sat", new ppt_satControl());
			ppt_colorFamilyMap.put("a:satOff", new ppt_satOffControl());
			ppt_colorFamilyMap.put("a:satMod", new ppt_satModControl());
			ppt_colorFamilyMap.put("a:lum", new ppt_lumControl());
			ppt_colorFamilyMap.put("a:lumOff", new ppt_lumOffControl());
			ppt_colorFamilyMap.put("a:lumMod", new ppt_lumModControl());
			ppt_colorFamilyMap.put("a:red", new ppt_redControl());
			ppt_colorFamilyMap.put("a:redOff", new ppt_redOffControl());
			ppt_colorFamilyMap.put("a:redMod", new ppt_redModControl());
			ppt_colorFamilyMap.put("a:gamma", new ppt_gammaControl());
			ppt_colorFamilyMap.put("a:invGamma", new ppt_invGammaControl());

			// Fills and lines.
			ppt_fillMap = fillMap(noFill, solidFill, pattFill);
			ppt_fillOverlayMap = fillMap(noFill, solidFill, pattFill);
			// Unlike fillMap, a line's a:noFill goes to line_noFillControl. A missing fill on a
			// line is therefore handled apart from a missing fill on a shape.
			ppt_lnMap = new java.util.HashMap();
			ppt_lnMap.put("a:noFill", new line_noFillControl());
			ppt_lnMap.put("a:solidFill", solidFill);
			ppt_lnMap.put("a:pattFill", pattFill);
			ppt_lnMap.put("a:prstDash", new ppt_prstDashControl());
			ppt_lnMap.put("a:custDash", new ppt_custDashControl());
			ppt_lnMap.put("a:round", new ppt_roundControl());
			ppt_lnMap.put("a:miter", new ppt_miterControl());
			ppt_lnMap.put("a:headEnd", new headEndControl());
			ppt_lnMap.put("a:tailEnd", new ppt_tailEndControl());
			ppt_lnMap.put("a:extLst", extLst);
			// The sides of a table cell (lnL, lnR...).
			ppt_ln_x_Map = new java.util.HashMap();
			// A cell side has no a:pattFill, a:custDash or a:extLst entry, and its a:miter and
			// a:tailEnd go to miterControl and tailEndControl rather than the ppt_ forms used in
			// ppt_lnMap.
			ppt_ln_x_Map.put("a:noFill", new line_noFillControl());
			ppt_ln_x_Map.put("a:solidFill", solidFill);
			ppt_ln_x_Map.put("a:prstDash", new ppt_prstDashControl());
			ppt_ln_x_Map.put("a:round", new ppt_roundControl());
			ppt_ln_x_Map.put("a:miter", new miterControl());
			ppt_ln_x_Map.put("a:headEnd", new headEndControl());
			ppt_ln_x_Map.put("a:tailEnd", new tailEndControl());

			// Table styles (tableStyles.xml).
			ppt_tblStyleLstMap = new java.util.HashMap();
			// Table styles chain down through a:tblStyle, then a table part (wholeTbl, bands,
			// first or last row or column), then a:tcTxStyle or a:tcStyle, then a:tcBdr, then a
			// side, then a:ln or a:lnRef.
			ppt_tblStyleLstMap.put("a:tblStyle", new ppt_tblStyleControl());
			ppt_tblStyleMap = new java.util.HashMap();
			ppt_tblStyleMap.put("a:wholeTbl", new ppt_wholeTblControl());
			ppt_tblStyleMap.put("a:band1H", new ppt_band1HControl());
			ppt_tblStyleMap.put("a:band2H", new ppt_band2HControl());
			ppt_tblStyleMap.put("a:band1V", new ppt_band1VControl());
			ppt_tblStyleMap.put("a:band2V", new ppt_band2VControl());
			ppt_tblStyleMap.put("a:lastCol", new ppt_lastColControl());
			ppt_tblStyleMap.put("a:firstCol", new ppt_firstColControl());
			ppt_tblStyleMap.put("a:lastRow", new ppt_lastRowControl());
			ppt_tblStyleMap.put("a:firstRow", new ppt_firstRowControl());
			ppt_tblStyleMap.put("a:extLst", extLst);
			// The three part-style tables hold the same two keys, but each is a separate table
			// with its own controls.
			ppt_wholeTblMap = tablePartStyleMap();
			ppt_bandedMap = tablePartStyleMap();
			ppt_firstLastColRowMap = tablePartStyleMap();
			// A cell text style accepts a direct colour (from colorMap) besides a:fontRef and
			// a:extLst.
			ppt_tcTxStyleMap = colorMap();
			ppt_tcTxStyleMap.put("a:fontRef", new ppt_fontRefControl());
			ppt_tcTxStyleMap.put("a:extLst", extLst);
			ppt_tcStyleMap = new java.util.HashMap();
			ppt_tcStyleMap.put("a:tcBdr", new ppt_tcBdrControl());
			ppt_tcStyleMap.put("a:fill", new ppt_fillControl());
			ppt_tcStyleMap.put("a:fillRef", new ppt_fillRefControl());
			ppt_tcBdrMap = new java.util.HashMap();
			ppt_tcBdrMap.put("a:left", new ppt_leftControl());
			ppt_tcBdrMap.put("a:right", new ppt_rightControl());
			ppt_tcBdrMap.put("a:top", new ppt_topControl());
			ppt_tcBdrMap.put("a:insideH", new ppt_insideHControl());
			ppt_tcBdrMap.put("a:insideV", new ppt_insideVControl());
			ppt_bdrSideMap = new java.util.HashMap();
			ppt_bdrSideMap.put("a:ln", new ppt_lnBdrControl());
			ppt_bdrSideMap.put("a:lnRef", new ppt_lnRefControl());

			// viewProps.xml
			ppt_viewPrMap = new java.util.HashMap();
			// View properties chain from p:slideViewPr down through p:cSldViewPr to p:cViewPr,
			// then p:scale with its a:sx and a:sy.
			ppt_viewPrMap.put("p:normalViewPr", new normalViewPrControl());
			ppt_viewPrMap.put("p:slideViewPr", new slideViewPrControl());
			ppt_viewPrMap.put("p:notesTextViewPr", new notesTextViewPrControl());
			ppt_viewPrMap.put("p:gridSpacing", new gridSpacingControl());
			ppt_viewPrMap.put("p:extLst", extLst);
			ppt_normalViewPrMap = new java.util.HashMap();
			ppt_normalViewPrMap.put("p:restoredLeft", new restoredLeftControl());
			ppt_normalViewPrMap.put("p:restoredTop", new restoredTopControl());
			ppt_slideViewPrMap = new java.util.HashMap();
			ppt_slideViewPrMap.put("p:cSldViewPr", new cSldViewPrControl());
			ppt_cSldViewPrMap = new java.util.HashMap();
			ppt_cSldViewPrMap.put("p:cViewPr", new cViewPrControl());
			ppt_cSldViewPrMap.put("p:guideLst", new guideLstControl());
			ppt_cViewPrMap = new java.util.HashMap();
			ppt_cViewPrMap.put("p:scale", new scaleControl());
			ppt_cViewPrMap.put("p:origin", new originControl());
			ppt_scaleMap = new java.util.HashMap();
			ppt_scaleMap.put("a:sx", new sxControl());
			ppt_scaleMap.put("a:sy", new syControl());
			ppt_guideLstMap = new java.util.HashMap();
			ppt_guideLstMap.put("p:guide", new guideControl());
			ppt_notesTextViewPrMap = new java.util.HashMap();
			// The notes-text view's p:cViewPr goes to notesText_cViewPrControl, not the
			// cViewPrControl used for slide views.
			ppt_notesTextViewPrMap.put("p:cViewPr", new notesText_cViewPrControl());

			// presProps.xml and tags
			ppt_presentationPrMap = new java.util.HashMap();
			// Presentation properties keep only the recently used colours (p:clrMru). Their colour
			// children are looked up in ppt_clrMruMap, built from colorMap.
			ppt_presentationPrMap.put("p:clrMru", new clrMruControl());
			ppt_presentationPrMap.put("p:extLst", extLst);
			ppt_tagLstMap = new java.util.HashMap();
			ppt_tagLstMap.put("p:tag", new ppt_tagControl());

			// Masters, layouts and slides.
			ppt_SlideMasterMap = new java.util.HashMap();
			// A master has its own text styles (p:txStyles) and colour map (p:clrMap). Layouts and
			// slides below use p:clrMapOvr instead.
			ppt_SlideMasterMap.put("p:cSld", new cSldControl());
			ppt_SlideMasterMap.put("p:clrMap", new clrMapControl());
			ppt_SlideMasterMap.put("p:txStyles", new ppt_txStylesControl());
			ppt_SlideMasterMap.put("p:extLst", extLst);
			ppt_txStylesMap = new java.util.HashMap();
			ppt_txStylesMap.put("p:titleStyle", new ppt_titleStyleControl());
			// p:bodyStyle and p:otherStyle both go to ppt_otherStyleControl, each as its own
			// instance. Only the title style has a control of its own.
			ppt_txStylesMap.put("p:bodyStyle", new ppt_otherStyleControl());
			ppt_txStylesMap.put("p:otherStyle", new ppt_otherStyleControl());
			// slideMap gives layouts and slides the same three keys, each table with its own
			// controls.
			ppt_sldLayoutMap = slideMap();
			ppt_sldMap = slideMap();
			ppt_clrMapOvrMap = new java.util.HashMap();
			ppt_clrMapOvrMap.put("a:masterClrMapping", new masterClrMappingControl());
			ppt_clrMapOvrMap.put("a:overrideClrMapping", new overrideClrMappingControl());
			ppt_cSldMap = new java.util.HashMap();
			ppt_cSldMap.put("p:bg", new bgControl());
			ppt_cSldMap.put("p:spTree", new spTreeControl());
			ppt_cSldMap.put("p:custDataLst", new ppt_custDataLstControl());
			ppt_cSldMap.put("p:extLst", extLst);
			ppt_bgMap = new java.util.HashMap();
			ppt_bgMap.put("p:bgPr", new bgPrControl());
			ppt_bgMap.put("p:bgRef", new bgRefControl());
			// A background fill accepts the three plain fills, the gradient parts, an image fill
			// and effects.
			ppt_bgPrMap = fillMap(noFill, solidFill, pattFill);
			ppt_bgPrMap.put("a:blipFill", blipFill);
			ppt_bgPrMap.put("a:effectLst", effectLst);
			ppt_blipFillMap = new java.util.HashMap();
			// Every a:blipFill and p:blipFill uses the one shared blipFill control, which sets
			// this table. Its a:blip therefore goes to picBlipControl, whether the image belongs
			// to a picture, a background or a shape fill.
			ppt_blipFillMap.put("a:blip", new picBlipControl());
			ppt_blipFillMap.put("a:srcRect", new picSrcRectControl());
			ppt_blipFillMap.put("a:stretch", new stretchControl());
			ppt_blipFillMap.put("a:tile", new tileControl());
			ppt_blipMap = new java.util.HashMap();
			ppt_blipMap.put("a:duotone", new duoToneControl());
			ppt_stretchMap = new java.util.HashMap();
			ppt_stretchMap.put("a:fillRect", new fillRectControl());

			// Shape trees and shapes.
			ppt_spTreeMap = new java.util.HashMap();
			ppt_spTreeMap.put("p:nvGrpSpPr", new nvGrpSpPrControl());
			ppt_spTreeMap.put("p:grpSpPr", new grpSpPrControl());
			ppt_spTreeMap.put("p:sp", new ppt_spControl());
			ppt_spTreeMap.put("p:grpSp", new grpSpControl());
			ppt_spTreeMap.put("p:graphicFrame", new graphicFrameControl());
			ppt_spTreeMap.put("p:cxnSp", new ppt_cxnSpControl());
			ppt_spTreeMap.put("p:pic", new ppt_picControl());
			ppt_spTreeMap.put("p:extLst", extLst);
			// The three non-visual property tables share the single cNvPr and nvPr controls.
			ppt_nvGrpSpPrMap = nonVisualMap(cNvPr, nvPr);
			ppt_grpSpPrMap = fillMap(noFill, solidFill, pattFill);
			ppt_grpSpPrMap.put("a:xfrm", new xfrmControl());
			ppt_grpSpPrMap.put("a:blipFill", blipFill);
			ppt_grpSpPrMap.put("a:effectLst", effectLst);
			ppt_grpSpPrMap.put("a:scene3d", new ppt_scene3dControl());
			ppt_grpSpPrMap.put("a:extLst", extLst);
			ppt_spMap = new java.util.HashMap();
			ppt_spMap.put("p:nvSpPr", new nvSpPrControl());
			ppt_spMap.put("p:spPr", new spPrControl());
			ppt_spMap.put("p:style", style);
			ppt_spMap.put("p:txBody", new txBodyControl());
			ppt_spMap.put("p:extLst", extLst);
			ppt_cxnSpMap = new java.util.HashMap();
			ppt_cxnSpMap.put("p:nvCxnSpPr", new ppt_nvCxnSpPrControl());
			ppt_cxnSpMap.put("p:spPr", new spPrControl());
			ppt_cxnSpMap.put("p:style", style);
			ppt_cxnSpMap.put("p:extLst", extLst);
			ppt_nvCxnSpPrMap = nonVisualMap(cNvPr, nvPr);
			ppt_nvSpPrMap = nonVisualMap(cNvPr, nvPr);
			// Only a shape's non-visual properties add p:cNvSpPr, which leads to a:spLocks.
			ppt_nvSpPrMap.put("p:cNvSpPr", new ppt_cNvSpPrControl());
			ppt_cNvSpPrMap = new java.util.HashMap();
			ppt_cNvSpPrMap.put("a:spLocks", new spLocksControl());
			ppt_nvPrMap = new java.util.HashMap();
			ppt_nvPrMap.put("p:ph", new phControl());
			ppt_nvPrMap.put("p:custDataLst", new ppt_custDataLstControl());
			ppt_nvPrMap.put("p:extLst", extLst);
			ppt_spPrMap = fillMap(noFill, solidFill, pattFill);
			ppt_spPrMap.put("a:xfrm", new xfrmControl());
			ppt_spPrMap.put("a:custGeom", new custGeomControl());
			ppt_spPrMap.put("a:prstGeom", new prstGeomControl());
			ppt_spPrMap.put("a:blipFill", blipFill);
			ppt_spPrMap.put("a:ln", new lnControl());
			ppt_spPrMap.put("a:effectLst", effectLst);
			ppt_spPrMap.put("a:scene3d", new ppt_scene3dControl());
			ppt_spPrMap.put("a:sp3d", new ppt_sp3dControl());
			ppt_spPrMap.put("a:extLst", extLst);
			// Left empty, so no child of a:xfrm has a control in this table.
			ppt_xfrmMap = new java.util.HashMap();
			ppt_styleMap = new java.util.HashMap();
			ppt_styleMap.put("a:lnRef", new ppt_lnRefControl());
			ppt_styleMap.put("a:fillRef", new ppt_fillRefControl());
			ppt_styleMap.put("a:effectRef", new ppt_effectRefControl());
			ppt_styleMap.put("a:fontRef", new ppt_fontRefControl());

			// Geometry.
			ppt_prstGeomMap = new java.util.HashMap();
			ppt_prstGeomMap.put("a:avLst", avLst);
			ppt_avLstMap = new java.util.HashMap();
			ppt_avLstMap.put("a:gd", new ppt_gdControl());
			ppt_custGeomMap = new java.util.HashMap();
			ppt_custGeomMap.put("a:avLst", avLst);
			ppt_custGeomMap.put("a:gdLst", new ppt_gdLstControl());
			ppt_custGeomMap.put("a:ahLst", new ppt_ahLstControl());
			ppt_custGeomMap.put("a:cxnLst", new ppt_cxnLstControl());
			ppt_custGeomMap.put("a:rect", new ppt_rectControl());
			ppt_custGeomMap.put("a:pathLst", new ppt_pathLstControl());
			ppt_gdLstMap = new java.util.HashMap();
			ppt_gdLstMap.put("a:gd", new ppt_gdControl());
			ppt_ahLstMap = new java.util.HashMap();
			ppt_ahLstMap.put("a:ahXY", new ppt_ahXYControl());
			ppt_ahLstMap.put("a:ahPolar", new ppt_ahPolarControl());
			ppt_ahXYMap = new java.util.HashMap();
			// a:ahXY, a:ahPolar and a:cxn share the one pos control for their a:pos child.
			ppt_ahXYMap.put("a:pos", pos);
			ppt_ahPolarMap = new java.util.HashMap();
			ppt_ahPolarMap.put("a:pos", pos);
			ppt_cxnLstMap = new java.util.HashMap();
			ppt_cxnLstMap.put("a:cxn", new ppt_cxnControl());
			ppt_cxnMap = new java.util.HashMap();
			ppt_cxnMap.put("a:pos", pos);
			ppt_pathLstMap = new java.util.HashMap();
			ppt_pathLstMap.put("a:path", new ppt_pathControl());
			ppt_pathMap = new java.util.HashMap();
			ppt_pathMap.put("a:moveTo", new ppt_moveToControl());
			ppt_pathMap.put("a:lnTo", new ppt_lnToControl());
			ppt_pathMap.put("a:arcTo", new ppt_arcToControl());
			ppt_pathMap.put("a:quadBezTo", new ppt_quadBezToControl());
			ppt_pathMap.put("a:cubicBezTo", new ppt_cubicBezToControl());
			ppt_pathChildrenMap = new java.util.HashMap();
			// Every path command (moveTo, lnTo, arcTo, quadBezTo, cubicBezTo) looks up its a:pt
			// points in this one table.
			ppt_pathChildrenMap.put("a:pt", new ppt_ptControl());

			// Effects and 3D.
			ppt_effectLstMap = new java.util.HashMap();
			// Only a fill overlay and an outer shadow have controls among the effects. Their
			// children are found in ppt_fillOverlayMap and ppt_outerShdwMap.
			ppt_effectLstMap.put("a:fillOverlay", new ppt_fillOverlayControl());
			ppt_effectLstMap.put("a:outerShdw", new ppt_outerShdwControl());
			ppt_scene3dMap = new java.util.HashMap();
			ppt_scene3dMap.put("a:lightRig", new ppt_lightRigControl());
			ppt_lightRigMap = new java.util.HashMap();
			ppt_lightRigMap.put("a:rot", new ppt_rotControl());
			ppt_sp3dMap = new java.util.HashMap();
			ppt_sp3dMap.put("a:bevelB", new ppt_bevelBControl());
			ppt_sp3dMap.put("a:extrusionClr", new ppt_extrusionClrControl());
			ppt_sp3dMap.put("a:contourClr", new ppt_contourClrControl());

			// Text bodies: the body properties have no control, so their children are looked up
			// here too.
			ppt_txBodyMap = new java.util.HashMap();
			ppt_txBodyMap.put("a:lstStyle", lstStyle);
			ppt_txBodyMap.put("a:p", new ppt_pControl());
			ppt_txBodyMap.put("a:prstTxWarp", new ppt_prstTxWarp());
			ppt_txBodyMap.put("a:normAutofit", new normAutoFitControl());
			ppt_txBodyMap.put("a:spAutoFit", new ppt_spAutoFitControl());
			ppt_prstTxWarpMap = new java.util.HashMap();
			// A text warp's adjust values go to the same avLst control as a preset geometry's.
			ppt_prstTxWarpMap.put("a:avLst", avLst);
			// A field keeps this map for its own rPr, pPr and t.
			ppt_pMap = new java.util.HashMap();
			ppt_pMap.put("a:pPr", pPr);
			ppt_pMap.put("a:r", new ppt_rControl());
			ppt_pMap.put("a:br", br);
			ppt_pMap.put("a:fld", fld);
			ppt_pMap.put("a:endParaRPr", endParaRPr);
			ppt_pMap.put("a:rPr", rPr);
			ppt_pMap.put("a:t", t);
			// Inside a run, only its properties and text have controls.
			ppt_rMap = new java.util.HashMap();
			ppt_rMap.put("a:rPr", rPr);
			ppt_rMap.put("a:t", t);

			// Pictures.
			ppt_picMap = new java.util.HashMap();
			ppt_picMap.put("p:nvPicPr", new ppt_nvPicPrControl());
			// A picture's p:blipFill uses the same blipFill control as a:blipFill, so its image
			// lands on parser.shapeOn in the same way.
			ppt_picMap.put("p:blipFill", blipFill);
			// A picture's shape properties go to picSpPrControl, not the spPrControl of shapes and
			// connectors.
			ppt_picMap.put("p:spPr", new picSpPrControl());
			ppt_picMap.put("p:style", style);
			ppt_picMap.put("p:extLst", extLst);
			ppt_nvPicPrMap = new java.util.HashMap();
			// The picture's own non-visual properties go to picCNvPrControl, while p:nvPr still
			// uses the shared control.
			ppt_nvPicPrMap.put("p:cNvPr", new picCNvPrControl());
			ppt_nvPicPrMap.put("p:cNvPicPr", new cNvPicPrControl());
			ppt_nvPicPrMap.put("p:nvPr", nvPr);
			ppt_cNvPicPrMap = new java.util.HashMap();
			ppt_cNvPicPrMap.put("a:picLocks", new picLocksControl());

			// Graphic frames: tables and charts.
			ppt_graphicFrameMap = new java.util.HashMap();
			// Frames chain p:graphicFrame to a:graphic to a:graphicData, then to a:tbl or c:chart.
			ppt_graphicFrameMap.put("p:nvGraphicFramePr", new ppt_nvGraphicFramePrControl());
			ppt_graphicFrameMap.put("p:xfrm", new ppt_p_xfrmControl());
			ppt_graphicFrameMap.put("a:graphic", new graphicControl());
			ppt_graphicFrameMap.put("p:extLst", extLst);
			ppt_nvGraphicFramePrMap = nonVisualMap(cNvPr, nvPr);
			ppt_graphicMap = new java.util.HashMap();
			ppt_graphicMap.put("a:graphicData", new graphicDataControl());
			ppt_graphicDataMap = new java.util.HashMap();
			ppt_graphicDataMap.put("a:tbl", new ppt_tblControl());
			ppt_graphicDataMap.put("c:chart", new chartControl());
			ppt_tblMap = new java.util.HashMap();
			// A table chains a:tbl to a:tr to a:tc, then to a:txBody and a:tcPr. a:tblGrid feeds
			// the column widths.
			ppt_tblMap.put("a:tblPr", new ppt_tblPrControl());
			ppt_tblMap.put("a:tblGrid", new ppt_tblGridControl());
			ppt_tblMap.put("a:tr", new ppt_trControl());
			ppt_tblPrMap = fillMap(noFill, solidFill, pattFill);
			ppt_tblPrMap.put("a:blipFill", blipFill);
			ppt_tblPrMap.put("a:effectLst", effectLst);
			ppt_tblPrMap.put("a:tableStyleId", new ppt_tblStyleIdControl());
			ppt_tblPrMap.put("a:extLst", extLst);
			ppt_tblGridMap = new java.util.HashMap();
			ppt_tblGridMap.put("a:gridCol", new gridColControl());
			ppt_trMap = new java.util.HashMap();
			ppt_trMap.put("a:tc", new ppt_tcControl());
			ppt_trMap.put("a:extLst", extLst);
			ppt_tcMap = new java.util.HashMap();
			// Text in a table cell goes to ppt_gf_txBodyControl, which leads to the gf_ tables
			// below, not to ppt_txBodyMap.
			ppt_tcMap.put("a:txBody", new ppt_gf_txBodyControl());
			ppt_tcMap.put("a:tcPr", new ppt_tcPrControl());
			ppt_tcMap.put("a:extLst", extLst);
			ppt_tcPrMap = fillMap(noFill, solidFill, pattFill);
			// One control instance handles all six cell borders. Their children are found in
			// ppt_ln_x_Map.
			PptxControl lnSide = new ppt_ln_x_Control();
			ppt_tcPrMap.put("a:lnL", lnSide);
			ppt_tcPrMap.put("a:lnR", lnSide);
			ppt_tcPrMap.put("a:lnT", lnSide);
			ppt_tcPrMap.put("a:lnB", lnSide);
			ppt_tcPrMap.put("a:lnTlToBr", lnSide);
			ppt_tcPrMap.put("a:lnBlToTr", lnSide);
			ppt_tcPrMap.put("a:blipFill", blipFill);
			ppt_tcPrMap.put("a:extLst", extLst);
			// A cell's text body has only a:lstStyle and a:p, with no text warp or autofit
			// entries. Its paragraphs go to ppt_gf_pControl.
			ppt_gf_txBodyMap = new java.util.HashMap();
			ppt_gf_txBodyMap.put("a:lstStyle", lstStyle);
			ppt_gf_txBodyMap.put("a:p", new ppt_gf_pControl());
			ppt_gf_pMap = new java.util.HashMap();
			ppt_gf_pMap.put("a:pPr", pPr);
			ppt_gf_pMap.put("a:r", new ppt_gf_rControl());
			ppt_gf_pMap.put("a:br", br);
			ppt_gf_pMap.put("a:fld", fld);
			ppt_gf_pMap.put("a:endParaRPr", endParaRPr);
			ppt_gf_pMap.put("a:rPr", rPr);
			ppt_gf_pMap.put("a:t", t);
			ppt_gf_rMap = new java.util.HashMap();
			// Cell runs use their own rPr and t controls, unlike ppt_rMap, which shares rPr and t
			// with the paragraph tables.
			ppt_gf_rMap.put("a:rPr", new ppt_gf_rPrControl());
			ppt_gf_rMap.put("a:t", new ppt_gf_tControl());

			// A table-styles object with a fixed style id, built once and kept in a static field.
			DEFAULT_TBL_STYLES = new TableStyles();
			DEFAULT_TBL_STYLES.setStyleId("obteren-default");
		}

		/// <summary>
		/// Gives the content type a new one-entry table from the root element name to its control.
		/// With HashMap.put, a second call for the same content type replaces the earlier table.
		/// </summary>
		private static void putRoot(string contentType, string rootName, PptxControl control)
		{
			java.util.Map map = new java.util.HashMap();
			map.put(rootName, control);
			contentTypeMap.put(contentType, map);
		}

		/// <summary>
		/// Returns a new table of the six colour forms (scRGB, sRGB, HSL, system, scheme, preset),
		/// with new control instances on each call.
		/// </summary>
		private static java.util.Map colorMap()
		{
			java.util.Map map = new java.util.HashMap();
			map.put("a:scrgbClr", new ppt_scrgbClrControl());
			map.put("a:srgbClr", new ppt_srgbClrControl());
			map.put("a:hslClr", new ppt_hslClrControl());
			map.put("a:sysClr", new ppt_sysClrControl());
			map.put("a:schemeClr", new ppt_schemeClrControl());
			map.put("a:prstClr", new ppt_prstClrControl());
			return map;
		}

		/// <summary>
		/// The three plain fill controls are taken as parameters so callers can share them. The
		/// gradient controls are new on each call.
		/// </summary>
		private static java.util.Map fillMap(PptxControl noFill, PptxControl solidFill, PptxControl pattFill)
		{
			java.util.Map map = new java.util.HashMap();
			map.put("a:noFill", noFill);
			map.put("a:solidFill", solidFill);
			map.put("a:pattFill", pattFill);
			// A gradient fill sets no map, so the children of its a:gsLst, a:path and a:lin are
			// looked up in the map it is in.
			map.put("a:lin", new ppt_linControl());
			map.put("a:tileRect", new ppt_tileRectControl());
			map.put("a:fillToRect", new ppt_fillToRectControl());
			return map;
		}

		/// <summary>
		/// Builds the keys a:lvl1pPr to a:lvl9pPr in a loop that runs from 1 to 9, all mapped to
		/// one level control. For example, i = 3 gives "a:lvl3pPr". With a:defPPr and a:extLst, the
		/// table ends with eleven entries.
		/// </summary>
		private static java.util.Map textListStyleMap()
		{
			java.util.Map map = new java.util.HashMap();
			map.put("a:defPPr", new ppt_defPPrControl());
			PptxControl lvl = new ppt_lvlpPrControl();
			for (int i = 1; i <= 9; i++)
				map.put("a:lvl" + i + "pPr", lvl);
			map.put("a:extLst", new extLstControl());
			return map;
		}

		/// <summary>
		/// Only the a:defRPr control is chosen by the caller. Spacing, bullet, tab and extension
		/// controls are new instances on each call.
		/// </summary>
		private static java.util.Map paragraphPropertiesMap(PptxControl defRPr)
		{
			java.util.Map map = new java.util.HashMap();
			map.put("a:lnSpc", new ppt_lnSpcControl());
			map.put("a:spcBef", new ppt_spcBefControl());
			map.put("a:spcAft", new ppt_spcAftControl());
			map.put("a:buFont", new ppt_pPrbuFontControl());
			map.put("a:buChar", new ppt_pPrbuCharControl());
			map.put("a:tabLst", new ppt_tabLstControl());
			map.put("a:defRPr", defRPr);
			map.put("a:extLst", new extLstControl());
			return map;
		}

		/// <summary>
		/// Creates new fill and effect controls rather than taking the shared ones. Its a:extLst
		/// goes to ppt_extLstControl, not extLstControl.
		/// </summary>
		private static java.util.Map characterPropertiesMap()
		{
			java.util.Map map = new java.util.HashMap();
			map.put("a:ln", new ppt_lnControl());
			map.put("a:noFill", new noFillControl());
			map.put("a:solidFill", new solidFillControl());
			map.put("a:pattFill", new ppt_pattFillControl());
			map.put("a:effectLst", new ppt_effectLstControl());
			map.put("a:latin", new ppt_latinControl());
			map.put("a:ea", new ppt_eaControl());
			map.put("a:cs", new ppt_csControl());
			map.put("a:sym", new ppt_symControl());
			map.put("a:extLst", new ppt_extLstControl());
			return map;
		}

		/// <summary>
		/// Holds a table part's text style and cell style. Three part-style tables are built from
		/// it.
		/// </summary>
		private static java.util.Map tablePartStyleMap()
		{
			java.util.Map map = new java.util.HashMap();
			map.put("a:tcTxStyle", new ppt_tcTxStyleControl());
			map.put("a:tcStyle", new ppt_tcStyleControl());
			return map;
		}

		/// <summary>
		/// Holds the common content of a layout or slide: its common slide data, colour-map
		/// override and extension list.
		/// </summary>
		private static java.util.Map slideMap()
		{
			java.util.Map map = new java.util.HashMap();
			map.put("p:cSld", new cSldControl());
			map.put("p:clrMapOvr", new clrMapOvrControl());
			map.put("p:extLst", new extLstControl());
			return map;
		}

		/// <summary>
		/// The two controls are passed in, so every table built here shares them.
		/// </summary>
		private static java.util.Map nonVisualMap(PptxControl cNvPr, PptxControl nvPr)
		{
			java.util.Map map = new java.util.HashMap();
			map.put("p:cNvPr", cNvPr);
			map.put("p:nvPr", nvPr);
			return map;
		}

		/// <summary>
		/// p:graphicFrame: a table or a chart. The frame is a shape of the tree with a picture
		/// holding its position; a chart replaces the picture.
		/// </summary>
		internal class graphicFrameControl : PptxControl
		{
			/// <summary>
			/// Opens a fragment for the frame's markup and creates the picture and the
			/// GraphicFrame. a:graphic and a:graphicData cast parser.shapeOn to GraphicFrame, so
			/// they rely on this having run first.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				startFragment(parser);
				parser.createPict();
				parser.shapeOn = new GraphicFrame();
				parser.setProcessControl(ppt_graphicFrameMap);
			}

			/// <summary>
			/// The frame's content document is the fragment recorded since its start. Nested
			/// a:graphic and a:graphicData store their own fragments as they end, which comes
			/// before this.
			/// </summary>
			internal override void endElement(PptxParser parser, string name)
			{
				TinyDocument frag = endFragment(parser);
				parser.shapeOn.setContentDoc(frag);
				// Only a chart control can have replaced the picture with an ElementChartBase.
				// Otherwise nothing is placed in the document body here.
				if (parser.pictOn is ElementChartBase)
				{
					((ElementChartBase)parser.pictOn).setOoxmlDrawingElement(frag.buildString(true));
					parser.pictOn.setSpTree(parser.shapeTreeOn);
					parser.pictOn.setShapeTreeElement(parser.shapeOn);
					if (parser.slideBaseOn is SlideNormal)
					{
						// Placed at the frame's offset on the slide and handed on in z-order as a
						// slide's picture is (picSpPrControl, ppt_picControl).
						parser.pictOn.msoWrap = new WrapProperty(110);
						parser.pictOn.positionHorizontalRelative = new HorzPositionRelativeProperty(2);
						parser.pictOn.positionVerticalRelative = new VertPositionRelativeProperty(2);
						parser.pictOn.setPadding(java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0));
						// Both counters are post-incremented, so successive objects stack upward.
						// With usePicZLevel true and zLevelPic at -3, the z-index is -3 and
						// zLevelPic becomes -2, so behind-document is true. At -1 the counter
						// becomes 0, so behind-document is false.
						parser.pictOn.setZIndex(parser.usePicZLevel ? parser.zLevelPic++ : parser.zLevel++);
						parser.pictOn.getBehindDoc().setValue(!parser.usePicZLevel || parser.zLevelPic < 0);
						// With tags in scope the chart is appended at the end. Otherwise it is
						// inserted at pictInsertInd, and moving that index on keeps successive
						// charts in document order.
						if (parser.tagsInScope.size() > 0)
							parser.rootBody().add(parser.pictOn);
						else
							parser.rootBody().add(parser.pictInsertInd++, parser.pictOn);
					}
					else
						((SlideWithPH)parser.slideBaseOn).getStaticContentBody().add(parser.pictOn);
				}
				// The frame joins the current tree whether or not it held a chart. shapeOn and
				// pictOn are then cleared, so the next shape or picture starts with nothing left
				// over.
				parser.shapeTreeOn.addShape(parser.shapeOn);
				parser.shapeOn = null;
				parser.pictOn = null;
			}
		}

		/// <summary>a:graphic of a graphic frame: its markup is kept with the frame.</summary>
		internal class graphicControl : PptxControl
		{
			/// <summary>
			/// Its fragment becomes the frame's graphic content. This needs parser.shapeOn to still
			/// be the GraphicFrame, which holds because this element ends before its frame does.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				startFragment(parser);
				parser.setProcessControl(ppt_graphicMap);
			}

			internal override void endElement(PptxParser parser, string name)
			{
				TinyDocument frag = endFragment(parser);
				((GraphicFrame)parser.shapeOn).getGraphic().setContentDoc(frag);
			}
		}

		/// <summary>
		/// a:graphicData: for a table a new table (and position) is started here, which the a:tbl
		/// control ends.
		/// </summary>
		internal class graphicDataControl : PptxControl
		{
			/// <summary>
			/// A table is recognised only when the uri attribute ends with "/table" (ordinal
			/// compare). A missing uri or a chart uri starts no table state. A new position is
			/// pushed, and the fields below are set on what posOn() returns after the push.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				startFragment(parser);
				string uri = attrs.getValue("uri");
				if (uri != null && uri.EndsWith("/table", StringComparison.Ordinal))
				{
					parser.tableLevel++;
					ElementTable table = new ElementTable();
					parser.pushPos(parser.posOn());
					parser.posOn().tableOn = table;
					parser.posOn().tablePropsOn = table.getProps();
					// Each table gets a new list for a:gridCol to fill and a new vertical-merge
					// table. Clearing rowOn and cellOn means the first a:tr and a:tc do not
					// continue an earlier table's row or cell.
					parser.posOn().cellWidths = new java.util.ArrayList();
					parser.posOn().rowOn = null;
					parser.posOn().cellOn = null;
					parser.vMergeMap = new java.util.HashMap();
				}
				parser.setProcessControl(ppt_graphicDataMap);
			}

			internal override void endElement(PptxParser parser, string name)
			{
				TinyDocument frag = endFragment(parser);
				((GraphicFrame)parser.shapeOn).getGraphic().getGraphicData().setContentDoc(frag);
			}
		}

		/// <summary>a:gridCol: the width of a column of the table.</summary>
		internal class gridColControl : PptxControl
		{
			/// <summary>
			/// Widths are appended in document order, so a list index is the column index. A column
			/// without a w attribute still adds 0, which keeps later columns at their right index.
			/// The list must already exist, set by graphicDataControl for this table.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string w = attrs.getValue("w");
				int width = w == null ? 0 : Convert.emuToTwips(w);
				parser.posOn().cellWidths.add(java.lang.Integer.valueOf(width));
			}
		}

		/// <summary>
		/// p:grpSp: a group is a shape tree inside the tree, holding its own shapes until it ends.
		/// </summary>
		internal class grpSpControl : PptxControl
		{
			/// <summary>
			/// The group is added to its parent before it becomes current, so it holds its parent's
			/// place in shape order at its start tag. Its children then use the same shape-tree
			/// table.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				startFragment(parser);
				GroupShapeTree group = new GroupShapeTree(parser.shapeTreeOn);
				parser.shapeTreeOn.addShape(group);
				parser.shapeTreeOn = group;
				parser.setProcessControl(ppt_spTreeMap);
			}

			/// <summary>
			/// The cast relies on every shape nested in the group having put shapeTreeOn back
			/// before this end. Restoring the parent returns later siblings to the outer tree.
			/// </summary>
			internal override void endElement(PptxParser parser, string name)
			{
				TinyDocument frag = endFragment(parser);
				GroupShapeTree group = (GroupShapeTree)parser.shapeTreeOn;
				group.setContentDoc(frag);
				parser.shapeTreeOn = group.getParentShapeTree();
			}
		}

		/// <summary>
		/// a:blipFill / p:blipFill: the image of a picture or of a background or shape fill.
		/// </summary>
		internal class blipFillControl : PptxControl
		{
			/// <summary>
			/// Opens a fragment for the image markup. Its children, a:blip, a:srcRect, a:stretch
			/// and a:tile, are looked up in ppt_blipFillMap.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				startFragment(parser);
				parser.setProcessControl(ppt_blipFillMap);
			}

			/// <summary>
			/// The fill's root element is kept only when a shape is being built. For a fill with no
			/// current shape, such as a background, the fragment is ended and not stored here.
			/// </summary>
			internal override void endElement(PptxParser parser, string name)
			{
				TinyDocument frag = endFragment(parser);
				if (parser.shapeOn != null)
					parser.shapeOn.setNdBlipFill(frag.getRootElement());
			}
		}

		/// <summary>a:br: a line break in the paragraph.</summary>
		internal class brControl : PptxControl
		{
			/// <summary>
			/// Does nothing unless a paragraph and its character format exist. The break first adds
			/// a character element built from the open run's format, or the paragraph's when no run
			/// is open, then an end-of-line element.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				if (parser.posOn().paraOn == null || parser.posOn().charPara == null)
					return;
				ElementChar chr = parser.posOn().charOn != null ? parser.posOn().charOn : parser.posOn().charPara;
				parser.posOn().bodyOn.add(new ElementChar(chr));
				parser.posOn().bodyOn.add(new ElementEoln(1));
			}
		}

		/// <summary>
		/// a:hlinkClick of a run: a link to an external target opens before the run's text. Text
		/// runs of a table add the link themselves.
		/// </summary>
		internal class hlinkClickControl : PptxControl
		{
			/// <summary>
			/// Does nothing for a missing or empty r:id, when no run is open, or when the
			/// relationship or its target cannot be found. The link is still kept in
			/// regularHyperlinkOn inside a graphic frame, but is added to the body only outside
			/// one.
			/// </summary>
			internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string rId = attrs.getValue("r:id");
				if (rId == null || rId.Length == 0 || parser.posOn().charOn == null)
					return;
				Relationship rel = parser.pptxFile.getPartRelationship(rId);
				if (rel == null || rel.getTarget() == null)
					return;
				parser.regularHyperlinkOn = new ElementLink(rel.getTarget(), rId);
				if (!parser.pptxElemStack.containsD("p:graphicFrame"))
					parser.posOn().bodyOn.add(parser.regularHyperlinkOn);
			}
		}
	}
}
