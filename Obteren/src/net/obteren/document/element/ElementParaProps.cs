using System;
using java.lang;
using System.Collections;
using System.Collections.Generic;
using javax.xml.bind;
using java.util;
using net.obteren.document;
using net.obteren.document.element.table;

using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.document.element {


	/**
	 * The paragraph properties - the DOCX pPr element. The sections are:
	 *
	 * 0  IndentProperty       ind   Paragraph Indentation
	 * 1  SpacingProperty      spacing   Vertical Spacing Between Lines in Paragraph
	 * 2  Boolean              contextualSpacing     Different Font Ignore Before/After Spacing
	 * 3  HorzAlignProperty    jc     Paragraph Alignment
	 * 4  Boolean              bidi    Right To Left Paragraph Layout
	 * 5  Boolean              widowControl  Allow First/Last Line to Display on a Separate Page
	 * 6  Boolean              keepLines   Keep All Lines On One Page
	 * 7  Boolean              keepNext   Keep Paragraph With Next Paragraph
	 * 8  Boolean              pageBreakBefore     Start Paragraph on Next Page
	 * 9  Boolean              mirrorIndents   Use Left/Right Indents as Inside/Outside Indents
	 *10  Integer              textAlignment   Vertical Character Alignment on Line
	 *11  Integer              textboxTightWrap  Allow Lines Within a Text Box To Wrap Tightly
	 *12  ListIndexProperty    numPr num ID    List Identification Reference
	 *13  Integer              numPr'    ilvl      List Item Level
	 *14  Integer              outlineLvl  Associated Outline Level
	 *15  BorderProperty       pbdr    Paragraph Border
	 *16  Background           shd     Paragraph Shading
	 *17  TabsProperty         tabs    Set of Custom Tab Stops
	 *18  ElementChar          rPr ERunPrBase   Paragraph Mark Run Properties
	 *
	 * DOCX does it quite differently (pPr) but I think this is easier to understand and the differences in the
	 * various file formats are dealt with in the import / export methods.  In other words, this is the way
	 * the code sees the paraProps after it's been imported from a report. In addition, default styles (defined in the
	 * header of the report) are incorporated into this as we work with the paragraph.
	 */
	[Serializable]
	public partial class ElementParaProps : java.lang.Object, IPropParent, IBorderProps {
		// Class initialisation (the IKVM static-init hook callers trigger).
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static void __clinit()
		{
		}


		#region Constants

		public const int TEXT_ALIGNMENT_AUTO = 0;
		public const int TEXT_ALIGNMENT_BASELINE = 1;
		public const int TEXT_ALIGNMENT_BOTTOM = 2;
		public const int TEXT_ALIGNMENT_CENTER = 3;
		public const int TEXT_ALIGNMENT_TOP = 4;

		public const int TEXTBOX_TIGHT_WRAP_NONE = 0;
		public const int TEXTBOX_TIGHT_WRAP_ALL_LINES = 1;
		public const int TEXTBOX_TIGHT_WRAP_FIRST_AND_LAST_LINE = 2;
		public const int TEXTBOX_TIGHT_WRAP_FIRST_LINE_ONLY = 3;
		public const int TEXTBOX_TIGHT_WRAP_LAST_LINE_ONLY = 4;
		public const int TEXTBOX_TIGHT_WRAP_DEFAULT = 0;

		#endregion

		#region Fields

		private string style;								// name of style for paragraph (MUST be a paragraph style)

		private IndentProperty indent;						// paragraph indents

		private SpacingProperty spacing;					// paragraph spacing

		private java.lang.Boolean contextualSpacing;		// whether to ignore spacing between tagged paragraphs

		private HorzAlignProperty alignment;				// paragraph alignment

		private java.lang.Boolean bidi;						// text is right to left

		private java.lang.Boolean widowsOn;					// allow first line to display seperate than rest of para

		private java.lang.Boolean keepTogether;				// keep this paragraph on the same page

		private java.lang.Boolean keepWithNext;				// keep this paragraph with the next

		private java.lang.Boolean pageBreakBefore;			// start a new page before this paragraph

		private java.lang.Boolean mirrorIndents;			// reverse indents on facing pages

		private Integer textAlignment;						// vertical line alignment (auto, baseline, etc.)

		private Integer textboxTightWrap;					// options for how to wrap lines of text

		private ListIndexProperty listIndex;				// paragraph is part of abstract numbering definition

		private Integer listLevel;							// Paragraph's Associated Numbering Level

		private Integer outlineLevel;						// outline level

		private BorderProperty border;						// paragraph borders

		private Background background;						// paragraph background

		private TabsProperty tabList;						// paragraph custom tabs

		private IPropParent propParent;						// parent of this properties
		private ElementPara parent;							// the paragraph these properties belong to, or null
		private ElementChar rPr;							// run properties of the paragraph mark (bullet)

		#endregion

		/**
		 * Creates paragraph properties for a section or header / footer.
		 *
		 * @param parent parent or this. Cannot be null.
		 */
		public ElementParaProps(IPropParent propParent) {
			// Section or header/footer variant. No paragraph parent is set, so getPara returns
			// null.
			this.propParent = propParent;
			ctor();
		}


		/**
		 * Creates paragraph properties as a duplicate of src.
		 *
		 * @param propParent parent or this. Cannot be null.
		 * @param src what to duplicate. Cannot be null.
		 */
		public ElementParaProps(IPropParent propParent, ElementParaProps src) {
			this.propParent = propParent;
			assign(src);
		}


		/**
		 * Sets the name of the paragraph style to use for all settings below. Setting this value to null will cause the current settings to
		 * not be inherited.
		 *
		 * @param style paragraph style.
		 */
		public virtual void setStyle(string style) {
			this.style = style;
			// The style is part of the inheritance chain, so every calculated value may change and
			// all caches are dropped.
			clearCache();
		}

		#region Fields Access


		public virtual string getStyle() {	
			return style;
		}

		public virtual IndentProperty getIndent() {
			return this.indent;
		}

		/** 
		 * Sets paragraph indents to a duplicate of specified value.
		 *
		 * @param indent  paragraph indents. If NULL, inherits from style.
		 */
		public virtual void setIndent(IndentProperty indent) {
			this.indent = indent;
			this.cacheIndent = null;
		}

		public virtual SpacingProperty getSpacing() {
			return spacing;
		}

  		/**
		 * Sets paragraph spacing to a duplicate of specified value.
		 *
		 * @param spacing paragraph spacing. If NULL, inherits from style.
		 */
		public virtual void setSpacing(SpacingProperty spacing) {
			this.spacing = spacing;
			cacheSpacing = null;
		}

		/**
		 * Sets contextual spacing (does not insert spaces between tagged paragraphs).
		 *
		 * @param contextualSpacing contextual spacing. If NULL, inherits from style.
		 */
		public virtual void setContextualSpacing(java.lang.Boolean contextualSpacing) {
			this.contextualSpacing = contextualSpacing;
			cacheContextualSpacing = null;
		}

		/**
		 * Sets paragraph alignment.
		 *
		 * @param alignment paragraph alignment. If NULL, inherits from style.
		 */
		public virtual void setAlignment(HorzAlignProperty alignment) {
			this.alignment = alignment;
			cacheAlignment = null;
		}

		public virtual java.lang.Boolean getBidi() {
			return bidi;
		}

		/** 
		 * Sets bidirectional flag (where the flow of text is reversed).
		 *
		 * @param bidi  bidirectional flag . If NULL, inherits from style.
		 */
		public virtual void setBidi(java.lang.Boolean bidi) {
			this.bidi = bidi;
			cacheBidi = null;
		}

		/**
		 * Sets widoww (makes sure first and last lines stay with the rest of the paragraph, instead of breaking onto a
		 * new page).
		 *
		 * @param widowsOn widows. If NULL, inherits from style.
		 */
		public virtual void setWidowsOn(java.lang.Boolean widowsOn) {
			this.widowsOn = widowsOn;
			cacheWidowsOn = null;
		}
	
		/**
		 * Sets keep together property (when set to true, it keeps the paragraph on one page).
		 *
		 * @param keepTogether keep together. If NULL, inherits from style.
		 */
		public virtual void setKeepTogether(java.lang.Boolean keepTogether) {
			this.keepTogether = keepTogether;
			cacheKeepTogether = null;
		}

		public virtual java.lang.Boolean getKeepWithNext() {
			return keepWithNext;
		}

		/**
		 * Sets keep with next property (when set to true, it keeps the paragraph with the next).
		 *
		 * @param keep keep with next. If NULL, inherits from style.
		 */
		public virtual void setKeepWithNext(java.lang.Boolean keepWithNext) {
			this.keepWithNext = keepWithNext;
			cacheKeepWithNext = null;
		}

		public virtual java.lang.Boolean getPageBreakBefore() {
			return pageBreakBefore;
		}

		/**
		 * Sets page break before (when set to true, it starts a new page at start of paragraph).
		 *
		 * @param pageBreakBefore page break before. If NULL, inherits from style.
		 */
		public virtual void setPageBreakBefore(java.lang.Boolean pageBreakBefore) {
			this.pageBreakBefore = pageBreakBefore;
			cachePageBreakBefore = null;
		}

		public virtual java.lang.Boolean getMirrorIndents() {
			return mirrorIndents;
		}

		/**
		 * Sets mirrror indents (when set to true, it reverses left/right indents on facing pages).
		 *
		 * @param mirrorIndents mirror indents. If NULL, inherits from style.
		 */
		public virtual void setMirrorIndents(java.lang.Boolean mirrorIndents) {
			this.mirrorIndents = mirrorIndents;
			cacheMirrorIndents = null;
		}

		public virtual java.lang.Integer getTextAlignment() {
			return textAlignment;
		}

		/**
		 * Sets vertical line alignment (auto, baseline, bottom, center, top).
		 *
		 * @param textAlignment text alignment . If NULL, inherits from style.
		 */
		public virtual void  setTextAlignment(java.lang.Integer textAlignment) {
			this.textAlignment = textAlignment;
			cacheTextAlignment = null;
		}

		public virtual java.lang.Integer getTextboxTightWrap() {
			return textboxTightWrap;
		}

		/**
		 * Sets option for how to wrap lines of text.
		 *
		 * @param textboxTightWrap the wrap options. If NULL, inherits from style.
		 */
		public virtual void setTextboxTightWrap(java.lang.Integer textboxTightWrap) {
			this.textboxTightWrap = textboxTightWrap;
			this.cacheTextboxTightWrap = null;
		}

		public virtual ListIndexProperty getListIndex() {
			return listIndex;
		}

		/**
		 * Sets ListIndexProperty (paragraph is part of abstract numbering definition).
		 *
		 * @param listIndex List Identification Reference. If NULL, inherits from style.
		 */
		public virtual void setListIndex(ListIndexProperty listIndex) 
		{
			this.listIndex = listIndex;
			cacheListIndex = null;
		}

		public virtual java.lang.Integer getListLevel() {
			return listLevel;
		}

		/**
		 * Sets the associated numbering indentation level.
		 *
		 * @param listLevel list level . If NULL, inherits from style.
		 */
		public virtual void  setListLevel(java.lang.Integer listLevel) {
			this.listLevel = listLevel;
			this.cacheListLevel = null;
		}

		public virtual java.lang.Integer getOutlineLevel() {
			return outlineLevel;
		}

		/**
		 * Sets the outline level (true outline level, where 0=level 1, 1=level 2, etc.)
		 *
		 * @param outlineLevel text alignment . If NULL, inherits from style..
		 */
		public virtual void setOutlineLevel(java.lang.Integer outlineLevel) {
			this.outlineLevel = outlineLevel;
			this.cacheOutlineLevel = null;
		}

		public virtual BorderProperty getBorder() {
			return border;
		}

		/**
		 * Sets borders of paragraph.
		 *
		 * @param border the border of the paragraph. If NULL, inherits from style.
		 */
		public virtual void setBorder(BorderProperty border) {
			this.border = border;
			cacheBorder = null;
		}

		public virtual Background getBackground() {
			return background;
		}

		/**
		 * Sets background(shading) of paragraph (the area holding all the lines of the paragraph).
		 *
		 * @param background the background. If NULL, inherits from style.
		 */
		public virtual void setBackground(Background background) {
			this.background = background;
			cacheBackground = null;
		}
		
		/**
		 * Returns tab stops.
		 * @return the tab stops.
		 */
		public virtual TabsProperty getTabList() {
			return tabList;
		}

		/**
		 * Sets tab stops.
		 * WARNING: any existing tabs will be lost.
		 * @param tabList tab stops.
		 */
		public virtual void setTabList(TabsProperty tabList) {
			this.tabList = tabList;
			cacheTabList = null;
			cacheNormalizedTabList = null;
		}

		/**
		 * Returns the properties parent.
		 * @return the properties parent.
		 */
		public virtual IPropParent getPropParent() {
			return propParent;
		}

		/**
		 * Returns the parent paragraph.
		 * @return the parent paragraph.
		 */
		public virtual ElementPara getParent() {
			return parent;
		}

		/**
		 * Returns the run properties of the bullet (paragraph mark).
		 * @return the bullet run properties.
		 */
		public virtual ElementChar getBulletRunProps() {
			return rPr;
		}

		#endregion

		#region Helper Methods - set fields

		/** 
		 * Assigns the indents, overriding only the values that are not null.
		 *
		 * @param left left indent or null to ignore.
		 * @param right right indent or null to ignore.
		 * @param firstLine first line indent or null to ignore.
		 * @param hanging hanging indent or null to ignore.
		 */
		public virtual void setIndent(java.lang.Integer left, java.lang.Integer right, java.lang.Integer firstLine, java.lang.Integer hanging) {
			// Without existing indents, a new one is built from the four values. Otherwise only
			// the non-null arguments override, through a duplicate, and the previous object is
			// left untouched.
			if (this.indent == null)
				this.indent = new IndentProperty(left, right, firstLine, hanging);
			else
				this.indent = this.indent.dupWithOverrides(left, right, firstLine, hanging);
			this.cacheIndent = null;
		}

		/** 
		 * Assigns this to a duplicate of specified value.
		 *
		 * @param spacing paragraph spacing.
		 */
		public virtual void setSpacing(java.lang.Integer before, java.lang.Integer line, java.lang.Integer lineRule, java.lang.Integer after) {
			// Same override rule as setIndent. The two auto flags are passed as null so that they
			// keep their current values.
			if (this.spacing == null)
				this.spacing = new SpacingProperty(before, line, lineRule, after);
			else
				this.spacing = this.spacing.dupWithOverrides(before, line, lineRule, after, null, null);
			this.cacheSpacing = null;
		}

		/**
		 * Assigns  borders for the paragaph. These are the lines that surround the paragraph (left, right, top, bottom) the lines between the paragraphs
		 * the lines between the lines within the paragraph and the lines between the first and last lines. Any border set to null is ignored.
		 *
		 * @param left left border or null to ignore.
		 * @param top top border or null to ignore.
		 * @param right right border or null to ignore.
		 * @param bottom bottom border or null to ignore.
		 * @param horizontal the lines between the lines within the paragraph or null to ignore.
		 * @param vertical the lines between the first and last lines or null to ignore.
		 * @param between  the lines between the paragraphs or null to ignore.
		 */
		public virtual void setBorder(Border left, Border top, Border right, Border bottom, Border horizontal, Border vertical, Border between) {
			if (this.border == null)
				this.border = new BorderProperty(left, top, right, bottom, horizontal, vertical, between);
			else
				this.border = this.border.dupWithOverrides(left, top, right, bottom, horizontal, vertical, between);
			this.cacheBorder = null;
		}
		
		/**
		 * Sets tab to custom tab stop.
		 * WARNING: any existing tabs will be lost.
		 * @param tab tab stop.
		 */
		public virtual void setTabList(TabAttributes tab) {
			// The TabsProperty is created with this as its owner. Both tab caches are cleared
			// because either could hold the old stops.
			this.tabList = new TabsProperty(this, tab);
			cacheTabList = null;
			cacheNormalizedTabList = null;
		}
		
		/**
		 * Sets custom tab stops.
		 * WARNING: any existing tabs will be lost.
		 * @param tabList tab stops.
		 */
		public virtual void setTabList(java.util.List tabList)	{
			this.tabList = new TabsProperty(this, tabList);
			cacheTabList = null;
			cacheNormalizedTabList = null;
		}

		/**
		 * Sets the tab stops to a copy of the tab stops of src.
		 * WARNING: any existing tabs will be lost.
		 * @param src the properties to copy the tabs from.
		 */
		public virtual void assignTabs(ElementParaProps src) {
			// src.tabList is used directly, not the resolved list of src, so inherited stops are
			// not copied.
			this.tabList = new TabsProperty(this, src.tabList);
			cacheTabList = null;
			cacheNormalizedTabList = null;
		}
		
		
		#region Calculated Properties

		/*
			Because many of the properties a paragraph inherits, we have a concept of "calculated" values - which means what the value of the properties
			would be if all inheritance was totally resolved. The calculated value is cached, meaning that the it will use the calculated value cached in a
			different ElementSectionProps if the property has not been defined anywhere else, avoiding the costly recalulation.

			There is a major bug with cached Calculated properties - they are cached into immutable fields. If later on the calculation changes (for example
			we load an additional style at a later point in the document) and the app tries to use the old cached calculated value, it would be incorrect. To
			prevent this the cached calculated values are cleared in the clearCache function below.
		 */

		/** 
		 * Returns paragraph indents converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the paragraph indents.
		 */
		public virtual IndentProperty  getCalculatedIndent() {
			// Each calculated getter returns the cached value when present. Otherwise it resolves
			// through the chain and stores the result. Any setter or clearCache must null the
			// matching cache, or a stale value is returned.
			if (this.cacheIndent != null)	
				return cacheIndent;

			// processIndent merges the levels field by field. A level that sets any indent value
			// overrides only the values it defines.
			IndentProperty cur = (IndentProperty)getProperty(new IndentElement(this), IndentProperty.DEFAULT_INDENT, processIndent, false);
			cacheIndent = cur;
			return cur;
		}

		/**
		 * Returns contextual indents converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return contextual indents.
		 */
		public virtual SpacingProperty getCalculatedSpacing()
		{
			if (this.cacheSpacing != null)	
				return cacheSpacing;

			SpacingProperty cur = (SpacingProperty)getProperty(new SpacingElement(this), SpacingProperty.DEFAULT_SPACING, processSpacing, false);
			cacheSpacing = cur;
			return cur;
		}

		/**
		 * Returns contextual spacing converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return contextual spacing.
		 */
		public virtual bool getCalculatedContextualSpacing() {
			if (this.cacheContextualSpacing != null)	
				return this.cacheContextualSpacing.booleanValue();

			java.lang.Boolean cur = (java.lang.Boolean)getObjectProperty(new ContextualSpacingElement(this), java.lang.Boolean.valueOf(false));
			this.cacheContextualSpacing = cur;
			return cur.booleanValue();
		}

		
		/**
		 * Returns paragraph alignment converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the paragraph alignment.
		 */
		public virtual HorzAlignProperty getCalculatedAlignment()
		{
			if (this.cacheAlignment != null)	
				return this.cacheAlignment;

			HorzAlignProperty cur = (HorzAlignProperty)getObjectProperty(new AlignmentElement(this), HorzAlignProperty.DEFAULT_HORZ_ALIG);
			this.cacheAlignment = cur;
			return cur;
		}

		/**
		 * Returns bidi converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the bidi.
		 */
		public virtual bool getCalculatedBidi() {
			if (this.cacheBidi != null)	
				return cacheBidi.booleanValue();

			java.lang.Boolean cur = (java.lang.Boolean)getObjectProperty(new BidiElement(this), java.lang.Boolean.valueOf(false));
			this.cacheBidi = cur;
			return cur.booleanValue();
		}

		/**
		 * Returns widows converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the widows.
		 */
		public virtual bool getCalculatedWidows() {
			if (this.cacheWidowsOn != null)	
				return this.cacheWidowsOn.booleanValue();

			// Widow control defaults to true when nothing in the chain sets it. The other boolean
			// flags default to false.
			java.lang.Boolean cur = (java.lang.Boolean)getObjectProperty(new WidowsElement(this), java.lang.Boolean.valueOf(true));
			this.cacheWidowsOn = cur;
			return cur.booleanValue();
		}

		/**
		 * Returns keep with next converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the keep with next.
		 */
		public virtual bool getCalculatedKeepWithNext()
		{
			if (this.cacheKeepWithNext != null)	
				return this.cacheKeepWithNext.booleanValue();

			java.lang.Boolean cur = (java.lang.Boolean)getObjectProperty(new KeepWithNextElement(this), java.lang.Boolean.valueOf(false));
			this.cacheKeepWithNext = cur;
			return cur.booleanValue();
		}

		/**
		 * Returns para keep together converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the para keep together.
		 */
		public virtual bool getCalculatedKeepTogether() {
			if (this.cacheKeepTogether != null)	
				return this.cacheKeepTogether.booleanValue();

			java.lang.Boolean cur = (java.lang.Boolean)getObjectProperty(new KeepTogetherElement(this), java.lang.Boolean.valueOf(false));
			this.cacheKeepTogether = cur;
			return cur.booleanValue();
		}

		/**
		 * Returns page break before converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the page break before.
		 */
		public virtual bool getCalculatedPageBreakBefore() {
			if (this.cachePageBreakBefore != null)	
				return this.cachePageBreakBefore.booleanValue();

			java.lang.Boolean cur = (java.lang.Boolean)getObjectProperty(new PageBreakBeforeElement(this), java.lang.Boolean.valueOf(false));
			this.cachePageBreakBefore = cur;
			return cur.booleanValue();
		}

		/**
		 * Returns mirror indents converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the mirror indents.
		 */
		public virtual bool getCalculatedMirrorIndents() {
			if (this.cacheMirrorIndents != null)	
				return this.cacheMirrorIndents.booleanValue();

			java.lang.Boolean cur = (java.lang.Boolean)getObjectProperty(new MirrorIndentsElement(this), java.lang.Boolean.valueOf(false));
			this.cacheMirrorIndents = cur;
			return cur.booleanValue();
		}

		/**
		 * Returns text alignment converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the text alignment.
		 */
		public virtual int getCalculatedTextAlignment() {
			if (this.cacheTextAlignment != null)	
				return this.cacheTextAlignment.intValue();

			// The value is unboxed and then cached boxed, so later calls skip the cast and lookup.
			int cur = ((Integer)getObjectProperty(new TextAlignmentElement(this), Integer.valueOf(TEXT_ALIGNMENT_AUTO))).intValue();
			this.cacheTextAlignment = Integer.valueOf(cur);
			return cur;
		}

		/**
		 * Returns textbox tight wrap converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the textbox tight wrap.
		 */
		public virtual int getCalculatedTextboxTightWrap() {
			if (this.cacheTextboxTightWrap != null)	
				return this.cacheTextboxTightWrap.intValue();

			int cur = ((Integer)getObjectProperty(new TextboxTightWrapElement(this), Integer.valueOf(TEXTBOX_TIGHT_WRAP_DEFAULT))).intValue();
			this.cacheTextboxTightWrap = Integer.valueOf(cur);
			return cur;
		}

		/**
		 * Returns listIndex converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the listIndex.
		 */
		public virtual ListIndexProperty getCalculatedListIndex()
		{
			// A non-null wrapper means "already resolved", even when the resolved list index is
			// null. A bare null field could not tell a cached null from "not computed".
			if (this.cacheListIndex != null)	
				return this.cacheListIndex.getValue();

			// The default is null, so a paragraph without a list anywhere in its chain resolves to
			// no list index.
			ListIndexProperty cur = (ListIndexProperty)getObjectProperty(new ListIndexElement(this), null);
			// The result is stored wrapped so that a null result is also cached.
			this.cacheListIndex = new CacheListIndexProperty(cur);
			return cur;
		}

		/**
		 * Returns list level converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the list level.
		 */
		public virtual int getCalculatedListLevel()	{
			if (this.cacheListLevel != null)	
				return this.cacheListLevel.intValue();

			int cur = ((Integer)getObjectProperty(new ListLevelElement(this), Integer.valueOf(0))).intValue();
			this.cacheListLevel = Integer.valueOf(cur);
			return cur;
		}

		/**
		 * Returns outline level converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the outline level.
		 */
		public virtual int getCalculatedOutlineLevel() {
			if (this.cacheOutlineLevel != null)	
				return this.cacheOutlineLevel.intValue();

			int cur = ((Integer)getObjectProperty(new OutlineLevelElement(this), Integer.valueOf(0))).intValue();
			this.cacheOutlineLevel = Integer.valueOf(cur);
			return cur;
		}

		/**
		 * Returns border converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the border.
		 */
		public virtual BorderProperty getCalculatedBorder()
		{
			if (this.cacheBorder != null)	
				return cacheBorder;

			BorderProperty cur = (BorderProperty)getProperty(new BorderElement(this), BorderProperty.DEFAULT_NONE, processBorder, false);
			cacheBorder = cur;
			return cur;
		}

		/**
		 * Returns background converted to a definitive form for all undefined values (recursive).
		 * For changes in header/style/page settings to be recognized, getSectionProps must be called prior to this.
		 *
		 * @return the background.
		 */
		public virtual Background getCalculatedBackground()  {
			if (this.cacheBackground != null)	
				return cacheBackground;

			Background cur = (Background)getObjectProperty(new BackgroundElement(this), Background.DEFAULT_NONE);
			cacheBackground = cur;
			return cur;
		}

		/** Return tabs properties. */
		public virtual TabsProperty getCalculatedTabList(ElementSection sectionOn) {
			// if not on a page, the normalization does not happen (normalization makes last tab = right margin)
			if ((this.cacheTabList != null) && (sectionOn == null))
				return cacheTabList;
			if ((this.cacheNormalizedTabList != null) && (sectionOn != null))
				return this.cacheNormalizedTabList;

			// The inherited tab lists are merged in position order by processTabs, starting from
			// an empty list.
			java.util.List cur = (java.util.List)getProperty(new TabListElement(this), new java.util.ArrayList(), processTabs, false);

			if (sectionOn == null) {
				TabsProperty tabs = new TabsProperty(this, cur);
				this.cacheTabList = tabs;
				return tabs;
			}

			// CALCULATE LAST TAB
			int right = sectionOn.getTextWidth() - getCalculatedIndent().getRight().intValue();

			// remove any tabs past right indent
			for (int i = 0; i < cur.size(); ++i) {
				TabAttributes ta = (TabAttributes)cur.get(i);
				if (ta.getPosition() <= right)
					continue;

				// Removing from the tail at i + 1 leaves the stop at i in place to be replaced.
				while (cur.size() > i + 1)
					cur.remove(i + 1);
				ta = new TabAttributes(right, ta.getTabStop(), ta.getLeader());
				cur.set(i, ta);
				break;
			}

			TabsProperty ret = new TabsProperty(this, cur);
			this.cacheNormalizedTabList = ret;
			return ret;
		}

		#endregion

		#endregion
		/** 
		 * Assigns this to a duplicate of specified value.
		 *
		 * @param parent parent paragraph properties.  Must be non-null (and cannot be us).
		 */
		public ElementParaProps(ElementPara parent, ElementParaProps src) {
			// Paragraph-owned variant. The property parent stays null, so lookups that need it go
			// through the paragraph.
			this.parent = parent;
			assign(src);
		}

		/** 
		 * Creates paragraph properties for a paragraph.
		 *
		 * @param parent parent paragraph properties.  Must be non-null (and cannot be us).
		 */
		public ElementParaProps(ElementPara parent) {
			this.parent = parent;
			ctor();
		}

		#region equals / hashCode / toString

		/**
		 * Returns a hash code for this.
		 * @see java.lang.Object.hashCode
		 */
		public override int hashCode() {
			// Mixes each explicit field with the usual 31 multiplier, using 0 for null. It uses
			// the same fields as equals, and neither includes rPr or the parents.
			int hash = style == null ? 0 : java.lang.String.instancehelper_hashCode(style);
			hash = 31 * hash + (indent == null ? 0 : indent.hashCode());
			hash = 31 * hash + (spacing == null ? 0 : spacing.hashCode());
			hash = 31 * hash + (contextualSpacing == null ? 0 : contextualSpacing.hashCode());
			hash = 31 * hash + (alignment == null ? 0 : alignment.hashCode());
			hash = 31 * hash + (bidi == null ? 0 : bidi.hashCode());
			hash = 31 * hash + (widowsOn == null ? 0 : widowsOn.hashCode());
			hash = 31 * hash + (keepTogether == null ? 0 : keepTogether.hashCode());
			hash = 31 * hash + (keepWithNext == null ? 0 : keepWithNext.hashCode());
			hash = 31 * hash + (pageBreakBefore == null ? 0 : pageBreakBefore.hashCode());
			hash = 31 * hash + (mirrorIndents == null ? 0 : mirrorIndents.hashCode());
			hash = 31 * hash + (textAlignment == null ? 0 : textAlignment.hashCode());
			hash = 31 * hash + (textboxTightWrap == null ? 0 : textboxTightWrap.hashCode());
			hash = 31 * hash + (listIndex == null ? 0 : listIndex.hashCode());
			hash = 31 * hash + (listLevel == null ? 0 : listLevel.hashCode());
			hash = 31 * hash + (outlineLevel == null ? 0 : outlineLevel.hashCode());
			hash = 31 * hash + (border == null ? 0 : border.hashCode());
			hash = 31 * hash + (background == null ? 0 : background.hashCode());
			hash = 31 * hash + (tabList == null ? 0 : tabList.hashCode());

			return hash;
		}
	
		/**
		 * Assigns this to a duplicate of specified value.
		 *
		 * @param src source value.  Must be non-null.
		 *
		 */
		public virtual void assign(ElementParaProps src) {
			// The tab list is rebuilt with this as its owner, not shared with src. The other
			// property objects are assigned by reference.
			if (src.tabList != null)
				this.tabList = new TabsProperty(this, src.tabList);
			else
				this.tabList = null;
			this.style = src.style;
			this.indent = src.indent; 
			this.spacing = src.spacing;
			this.alignment = src.alignment;
			this.textAlignment = src.textAlignment;
			this.spacing = src.spacing;
			this.textboxTightWrap = src.textboxTightWrap;
			this.listIndex = src.listIndex;
			this.listLevel = src.listLevel;
			this.outlineLevel = src.outlineLevel;
			this.contextualSpacing = src.contextualSpacing;
			this.bidi = src.bidi;
			this.widowsOn = src.widowsOn;
			this.keepTogether = src.keepTogether;
			this.keepWithNext = src.keepWithNext;
			this.pageBreakBefore = src.pageBreakBefore;
			this.mirrorIndents = src.mirrorIndents;
			this.border = src.border;
			this.background = src.background;
			// The paragraph-mark run properties get a new ElementChar owned by this, built from
			// src.
			this.rPr = new ElementChar(this, src.rPr);
			// Copied values change the inheritance, so every cached result is dropped.
			clearCache();
		}

		/**
		 * Returns true if the specified object is equal to this. Per the API docs for Object, "it is not always necessary to override the hashCode method, but doing
		 * so will be necessary if an object is to be stored in a hash table". So if you override equals you always hash.
		 *
		 * @param o the object to check.
		 * @return true if o is equal to this.
		 * @see java.lang.Object.equals
		 */
		public override bool equals(object o) {
			if (this == o)
				return true;
			// Exact type match, so a subclass instance never equals an ElementParaProps.
			if ((o == null) || (this.GetType() != o.GetType()))
				return false;
		
			ElementParaProps other = (ElementParaProps) o;
			// Compares only the explicit fields. Two paragraphs with the same resolved values but
			// different explicit ones are not equal.
			if (style == null ? other.style != null : !java.lang.String.instancehelper_equals(style, other.style))
				return false;
			if (indent == null ? other.indent != null : !indent.equals(other.indent))
				return false;
			if (spacing == null ? other.spacing != null : !spacing.equals(other.spacing))
				return false;
			if (contextualSpacing == null ? other.contextualSpacing != null : !contextualSpacing.equals(other.contextualSpacing))
				return false;
			if (alignment == null ? other.alignment != null : !alignment.equals(other.alignment))
				return false;
			if (bidi == null ? other.bidi != null : !bidi.equals(other.bidi))
				return false;
			if (widowsOn == null ? other.widowsOn != null : !widowsOn.equals(other.widowsOn))
				return false;
			if (keepTogether == null ? other.keepTogether != null : !keepTogether.equals(other.keepTogether))
				return false;
			if (keepWithNext == null ? other.keepWithNext != null : !keepWithNext.equals(other.keepWithNext))
				return false;
			if (pageBreakBefore == null ? other.pageBreakBefore != null : !pageBreakBefore.equals(other.pageBreakBefore))
				return false;
			if (mirrorIndents == null ? other.mirrorIndents != null : !mirrorIndents.equals(other.mirrorIndents))
				return false;
			if (textAlignment == null ? other.textAlignment != null : !textAlignment.equals(other.textAlignment))
				return false;
			if (textboxTightWrap == null ? other.textboxTightWrap != null : !textboxTightWrap.equals(other.textboxTightWrap))
				return false;
			if (listIndex == null ? other.listIndex != null : !listIndex.equals(other.listIndex))
				return false;
			if (listLevel == null ? other.listLevel != null : !listLevel.equals(other.listLevel))
				return false;
			if (outlineLevel == null ? other.outlineLevel != null : !outlineLevel.equals(other.outlineLevel))
				return false;
			if (border == null ? other.border != null : !border.equals(other.border))
				return false;
			if (background == null ? other.background != null : !background.equals(other.background))
				return false;
			if (tabList == null ? other.tabList != null : !tabList.equals(other.tabList))
				return false;
			return true;
		}

		/**
		 * Returns a string representation of this.
		 *
		 * @return string.
		 * @see java.lang.Object.toString
		 */
		public override string toString() {
			// Only fields that are set are listed, and the flags appear only when true. The tab
			// list is always written, as "null" when unset.
			java.lang.StringBuilder ret = new java.lang.StringBuilder("paraProps:{" + "sty:" + java.lang.String.valueOf(style)
					+ (indent == null ? "" : ",ind:" + indent.toString()) + (spacing == null ? "" : ",spacing:" + spacing.toString())
					+ (alignment == null ? "" : ",Aln:" + alignment) + ((keepWithNext != null) && keepWithNext.booleanValue() 
					? ",KeepWithNext" : "") + ((keepTogether != null) && keepTogether.booleanValue() ? ",KeepTogether" : "")
					+ ((widowsOn != null) && widowsOn.booleanValue() ? ",NoWidows," : "") + ((pageBreakBefore != null) 
					&& pageBreakBefore.booleanValue() ? ",PgBrk," : ""));
			if (background != null)
				ret.append("," + background.toString());
			if (border != null)
				ret.append(",border:" + border);
			ret.append(",tabs:").append(tabList);
			return ret.toString();
		}

		#endregion

		/**
		 * Sets us to the values in desiredValues, where this occurs, creating fields, as required. So at the
		 * end of this us == desiredValues, but at the time we are called we may actually assume values.
		 *
		 * @param desiredProperties the desired properties as our keepTogether this.
		 *
		 */
		public virtual void setDiffAsExplicit(ElementParaProps desiredProperties) {
			setDiffAsExplicit(desiredProperties, false);
		}

		/**
		 * Sets us to the values in desiredValues, where this occurs, creating fields, as required. So at the
		 * end of this us == desiredValues, but at the time we are called we may actually assume values.
		 *
		 * @param desiredProperties the desired properties as our keepTogether this.
		 * @param forceProps if true, every property is set explicitly, even if it matches the calculated value.
		 */
		public virtual void setDiffAsExplicit(ElementParaProps desiredProperties, bool forceProps) {
			// Without forceProps, a property is only written when this paragraph does not set it
			// itself and its inherited value differs from the desired one. Values that already
			// match through inheritance stay unset.
			if (forceProps || ((this.alignment == null) && !getCalculatedAlignment().equals(desiredProperties.getCalculatedAlignment())))
				this.alignment = desiredProperties.getCalculatedAlignment();
			if (forceProps || ((this.contextualSpacing == null) && (getCalculatedContextualSpacing() != desiredProperties.getCalculatedContextualSpacing())))
				this.contextualSpacing = java.lang.Boolean.valueOf(desiredProperties.getCalculatedContextualSpacing());
			if (forceProps || ((this.keepTogether == null) && (getCalculatedKeepTogether() != desiredProperties.getCalculatedKeepTogether())))
				this.keepTogether = java.lang.Boolean.valueOf(desiredProperties.getCalculatedKeepTogether());
			if (forceProps || ((this.keepWithNext == null) && (getCalculatedKeepWithNext() != desiredProperties.getCalculatedKeepWithNext())))
				this.keepWithNext = java.lang.Boolean.valueOf(desiredProperties.getCalculatedKeepWithNext());
			if (forceProps || ((this.mirrorIndents == null) && (getCalculatedMirrorIndents() != desiredProperties.getCalculatedMirrorIndents())))
				this.mirrorIndents = java.lang.Boolean.valueOf(desiredProperties.getCalculatedMirrorIndents());
			if (forceProps || ((this.pageBreakBefore == null) && (getCalculatedPageBreakBefore() != desiredProperties.getCalculatedPageBreakBefore())))
				this.pageBreakBefore = java.lang.Boolean.valueOf(desiredProperties.getCalculatedPageBreakBefore());
			if (forceProps || ((this.indent == null) && !getCalculatedIndent().equals(desiredProperties.getCalculatedIndent())))
				this.indent = desiredProperties.getCalculatedIndent();
			if (forceProps || ((this.border == null) && !getCalculatedBorder().equals(desiredProperties.getCalculatedBorder())))
				this.border = desiredProperties.getCalculatedBorder();
			if (forceProps || ((this.background == null) && !getCalculatedBackground().equals(desiredProperties.getCalculatedBackground())))
				this.background = desiredProperties.getCalculatedBackground();
			if (forceProps || ((this.spacing == null) && !getCalculatedSpacing().equals(desiredProperties.getCalculatedSpacing())))
				this.spacing = desiredProperties.getCalculatedSpacing();

			TabsProperty desiredTabs = desiredProperties.getCalculatedTabList(null);
			// Tabs are handled outside the forceProps rule. They are only rewritten when the
			// resolved lists differ.
			if (!getCalculatedTabList(null).equals(desiredTabs)) {
				this.tabList = desiredTabs;
				// this.tabList was set to desiredTabs above, and the cache still holds the old
				// value. That means oldTabs can be the earlier resolved list only if the cache was
				// filled by the call at 1024.
				TabsProperty oldTabs = getCalculatedTabList(null);
				java.util.ArrayList newTabs = new java.util.ArrayList(this.tabList.getListTabs());
				// clear the tabs we had that the desired tabs do not have
				java.util.Iterator iter = oldTabs.getListTabs().iterator();
				while (iter.hasNext()) {
					TabAttributes ta = (TabAttributes)iter.next();
					// Entries with stop type 'x' are clear markers, not real stops, so they are
					// never copied as clears again.
					if (ta.getTabStop() == 'x')
						continue;
					// Every old stop missing from the desired list gets an 'x' entry at its
					// position, so the inherited stop is cancelled.
					if (desiredTabs.getTabAtPosition(ta.getPosition()) == null)
						newTabs.add(new TabAttributes(ta.getPosition(), 'x', ' '));
				}
				this.tabList = new TabsProperty(this, newTabs);
			}

			if (forceProps || ((this.textAlignment == null) && (getCalculatedTextAlignment() != desiredProperties.getCalculatedTextAlignment())))
				this.textAlignment = Integer.valueOf(desiredProperties.getCalculatedTextAlignment());
			if (forceProps || ((this.textboxTightWrap == null) && (getCalculatedTextboxTightWrap() != desiredProperties.getCalculatedTextboxTightWrap())))
				this.textboxTightWrap = Integer.valueOf(desiredProperties.getCalculatedTextboxTightWrap());
			if (forceProps || ((this.widowsOn == null) && (getCalculatedWidows() != desiredProperties.getCalculatedWidows())))
				this.widowsOn = java.lang.Boolean.valueOf(desiredProperties.getCalculatedWidows());

			// The paragraph-mark run properties are diffed with the same forceProps flag, and the
			// caches are cleared because explicit values changed.
			this.rPr.setDiffAsExplicit(desiredProperties.rPr, forceProps);
			clearCache();
		}
		
		/**
		 * Sets us to the values in desiredValues, where this occurs, creating fields, as required. So at the
		 * end of this us == desiredValues, but at the time we are called we may actually assume values.

		 * NOTE: this sets only explicit properties, not calculated ones. It is designed to be used to save a subset
		 * off of another paragraph before it is updated. Normally you should use setDiffAsExplicit(ElementChar desiredProperties).
		 *
		 * @param desiredProperties the desired properties as our keepTogether this.
		 *
		 */
		public virtual void setDiffAsExplicitNoCalculated(ElementParaProps desiredProperties) {
			// Explicit values only: a field already set here wins, and an unset one takes the
			// source's own explicit value, which may also be null. Nothing is resolved through
			// inheritance.
			if (this.alignment == null)
				this.alignment = desiredProperties.getAlignment();
			if (this.contextualSpacing == null)
				this.contextualSpacing = desiredProperties.getContextualSpacing();
			if (this.keepTogether == null)
				this.keepTogether = desiredProperties.getKeepTogether();
			if (this.keepWithNext == null)
				this.keepWithNext = desiredProperties.getKeepWithNext();
			if (this.mirrorIndents == null)
				this.mirrorIndents = desiredProperties.getMirrorIndents();
			if (this.pageBreakBefore == null)
				this.pageBreakBefore = desiredProperties.getPageBreakBefore();
			if (this.indent == null)
				this.indent = desiredProperties.getIndent();
			if (this.border == null)
				this.border = desiredProperties.getBorder();
			if (this.background == null)
				this.background = desiredProperties.getBackground();
			if (this.spacing == null)
				this.spacing = desiredProperties.getSpacing();
			if (this.tabList == null)
				this.tabList = desiredProperties.getTabList();
			if (this.textAlignment == null)
				this.textAlignment = desiredProperties.getTextAlignment();
			if (this.textboxTightWrap == null)
				this.textboxTightWrap = desiredProperties.getTextboxTightWrap();
			if (this.widowsOn == null)
				this.widowsOn = desiredProperties.getWidowsOn();
			
			// The run properties do go through their resolved diff, unlike the fields above.
			this.rPr.setDiffAsExplicit(desiredProperties.rPr);
			clearCache();
		}
		
		/**
		 * Clears the cached "calculated" properties. This MUST be called prior to generating, but can also be called whenever we
		 * know the paragraphs have changed (header paragraph changes, table style changes, etc.).
		 */
		public virtual void clearCache()	{
			// Covers every calculated value, including both tab caches. A new cached property must
			// be added here too, or style and header changes will not reach it.
			this.cacheIndent = null;
			this.cacheSpacing = null;
			this.cacheAlignment = null; 
			this.cacheListIndex = null;
			this.cacheBorder = null;
			this.cacheBackground = null;
			this.cacheTabList = null;
			this.cacheNormalizedTabList = null;

			this.cacheContextualSpacing = null;
			this.cacheBidi = null;
			this.cacheWidowsOn = null;
			this.cacheKeepTogether = null;
			this.cacheKeepWithNext = null;
			this.cachePageBreakBefore = null;
			this.cacheMirrorIndents = null;
			this.cacheTextAlignment = null;
			this.cacheTextboxTightWrap = null;
			this.cacheListLevel = null;
			this.cacheOutlineLevel = null;
		}

 		/**
		 * Scale all measurements by the specified percentage (stored as a decimal value - ie .25 for twenty-five percent, 1.0 for one hundred percent).
		 *
		 * @param pct the percent of properties (ex: .25 for twenty-five percent, 1.0 for one hundred percent).
		 */
		public virtual void scale(double pct)	{
			// Only explicit measurements are scaled. Inherited values and tab positions are not.
			// Caches are not cleared, so calculated values resolved before this call stay as they
			// were.
			if (spacing != null)
				spacing = spacing.scale((double)pct);
			if (indent != null)
				indent = indent.scale((double)pct);
			if (border != null)
				border = border.scale((double)pct);
		}

		/**
		 * Calculates the properties ahead of assigning values. Call saveCacheValues afterwards to store them.
		 */
		public virtual void setAllCalculatedValues() {
			// Each call fills its cache as a side effect. The return values are not used here.
			getCalculatedIndent();
			getCalculatedSpacing();
			getCalculatedContextualSpacing();
			getCalculatedAlignment();
			getCalculatedBidi();
			getCalculatedWidows();
			getCalculatedKeepTogether();
			getCalculatedKeepWithNext();
			getCalculatedPageBreakBefore();
			getCalculatedMirrorIndents();
			getCalculatedTextAlignment();
			getCalculatedTextboxTightWrap();
			getCalculatedListIndex();
			getCalculatedListLevel();
			getCalculatedOutlineLevel();
			getCalculatedBorder();
			getCalculatedBackground();
			// Only the unclipped tab list is filled, which is the one saveCacheValues reads.
			getCalculatedTabList(null);
		}
		
		/**
		 * Saves the current cache values into the regular properties. NOTE: This call must be preceded by setAllCalculatedValues.
		 */
		public virtual void saveCacheValues() {
			// Copies resolved values into fields that are unset, so after this the paragraph no
			// longer depends on inheritance for them. Fields already set keep their own values.
			if (this.indent == null)
				this.indent = this.cacheIndent;
			if (this.spacing == null)
				this.spacing = this.cacheSpacing;
			if (this.alignment == null)
				this.alignment = this.cacheAlignment;
			if (this.listIndex == null)
				this.listIndex = this.cacheListIndex == null ? null : this.cacheListIndex.getValue();
			if (this.border == null)
				this.border = this.cacheBorder;
			if (this.background == null)
				this.background = this.cacheBackground;
			if (this.tabList == null)
				this.tabList = this.cacheTabList;

			if (this.contextualSpacing == null)
				this.contextualSpacing = this.cacheContextualSpacing;
			if (this.bidi == null)
				this.bidi = this.cacheBidi;
			if (this.widowsOn == null)
				this.widowsOn = this.cacheWidowsOn;
			if (this.keepTogether == null)
				this.keepTogether = this.cacheKeepTogether;
			if (this.keepWithNext == null)
				this.keepWithNext = this.cacheKeepWithNext;
			if (this.pageBreakBefore == null)
				this.pageBreakBefore = this.cachePageBreakBefore;
			if (this.mirrorIndents == null)
				this.mirrorIndents = this.cacheMirrorIndents;
			if (this.textAlignment == null)
				this.textAlignment = this.cacheTextAlignment;
			if (this.textboxTightWrap == null)
				this.textboxTightWrap = this.cacheTextboxTightWrap;
			if (this.listLevel == null)
				this.listLevel = this.cacheListLevel;
			if (this.outlineLevel == null)
				this.outlineLevel = this.cacheOutlineLevel;
		}

		#region Methods
		
		/** Inits (either constructor or after parent/parse). */
		private void ctor() {
			this.style = null;
			this.indent = null;
			this.spacing = null;
			this.contextualSpacing = null;
			this.bidi = null;
			this.widowsOn = null;
			this.keepTogether = null;
			this.keepWithNext = null;
			this.pageBreakBefore = null;
			this.mirrorIndents = null;
			this.textAlignment = null;
			this.textboxTightWrap = null;
			this.listIndex = null;
			this.outlineLevel = null;
			this.listLevel = null;
			this.alignment = null;
			this.widowsOn = null;
			this.keepTogether = null;
			this.keepWithNext = null;
			this.pageBreakBefore = null;
			this.background = null;
			this.border = null;
			// Every instance starts with its own empty paragraph-mark run properties owned by
			// this, so rPr is never null after construction.
			this.rPr = new ElementChar(this);
			this.tabList = null;
		}

		/**
		 * Returns the document header, from the parent paragraph if it has one, else from the properties parent.
		 *
		 * @return the document header, or null if there is none.
		 */
		public virtual DocHeader getDocHeader() {
			// A paragraph parent is asked first. The property parent is used only when there is no
			// paragraph or it finds no header.
			if (this.parent != null) {
				DocHeader dh = this.parent.findDocHeader();
				if (dh != null)
					return dh;
			}
			// Returns null when neither source gives a header. List methods call this without a
			// null check.
			return this.propParent == null ? null : this.propParent.getDocHeader();
		}

		/**
		 * Returns paragraph alignment, or null if not defined in this paragraph.
		 *
		 * @return paragraph alignment, or null if not defined in this paragraph.
		 */
		public virtual HorzAlignProperty getAlignment() {
			return alignment;
		}
		
		/**
		 * Returns contextual spacing ignores spaces between paragraphs with like tags, or null if not defined in this paragraph.
		 *
		 * @return contextual spacing.
		 */
		public virtual java.lang.Boolean getContextualSpacing() {
			return contextualSpacing;
		}
		
		/**
		 * Returns keep paragraph together (does not allow break within paragraph), or null if not defined in this paragraph.
		 *
		 * @return keep paragraph together.
		 */
		public virtual java.lang.Boolean getKeepTogether() {
			return keepTogether;
		}

		public virtual java.lang.Boolean getWidowsOn() {
			return widowsOn;
		}

		/**
		 * Returns actual first line indent value (including hanging indent), bulletTwips for bulleting list.
		 *
		 * @return the actual (absolute, not relative to left indent) first line indent (or the hanging indent).
		 */
		public virtual int getActualFirstIndent() {
			IndentProperty indent = getCalculatedIndent();
    		// calculateFirst gives an absolute position, so it is not added to the left indent.
    		return indent.calculateFirst();
		}

		/**
		 * Returns actual left indent value.
		 *
		 * @return the actual (absolute, not relative to right indent) left indent.
		 */
		public virtual int getActualLeftIndent() {
			return getCalculatedIndent().getLeft().intValue();
		}

		/**
		 * Determines where the next char in this para should be at.
		 *
		 * @param bulletTwips the width of the bullet, or 0 if not a list.
		 * @param spaceWidth the width of a space for the paragraph's character properties.
		 */
		public virtual int getActualLineStart(int bulletTwips, int spaceWidth) {
			// Both indents come from the resolved (inherited) indent, not only the values set on
			// this paragraph.
			int firstIndent = getActualFirstIndent();
			int leftIndent = getActualLeftIndent();

			DocHeader dh = getDocHeader();
			// Passing null means the tab list is not clipped to the right margin.
			TabsProperty tabsProp = getCalculatedTabList(null);

			// A plain paragraph starts at the first-line indent plus bulletTwips.
			if (!isList())
				return getCalculatedIndent().calculateFirst() + bulletTwips;

			// Only reached for list paragraphs. This needs a document header and a resolved list
			// index, and dh is not null-checked here.
			ParaSubList subList = dh.getSubListByIndex(getCalculatedListIndex().getIndex(), getCalculatedListLevel());
			// Start of the text after the number: the first-line position plus the bullet width,
			// plus a fixed gap of 10. For example, a first indent of 360 and a bullet of 200 give
			// 570.
			int curPos = firstIndent + bulletTwips + 10;

			// The list suffix decides what follows the number. With no tab the text starts right
			// after it: with a space it starts one space width later, with nothing it starts at
			// curPos. Only the tab suffix goes on to the tab-stop search below.
			if (subList.getSuffix().getValue() != ParaSubList.SUFFIX_TAB) {
				if (subList.getSuffix().getValue() == ParaSubList.SUFFIX_SPACE)
					return curPos + spaceWidth;
				return curPos;
			}

			// default next tab is "no next tab"
			int nextTab = (this.tabList != null) && this.tabList.hasSetTabs() ? tabsProp.getNextTabOrDefault(curPos).getPosition() : int.MaxValue;

			// list tab is:
			TabAttributes firstSubListTab = subList.getTabList().getNumTabs() > 0 ? subList.getTabList().getTab(0) : null;
			// int.MinValue marks "no usable list tab". It can never pass the curPos <
			// firstSubListTabPos test below.
			int firstSubListTabPos = firstSubListTab == null ? int.MinValue : firstSubListTab.getPosition();
			// A paragraph tab that clears the list level's first tab position turns that list tab
			// off.
			if ((this.tabList != null) && tabList.isTabCleared(firstSubListTabPos))
				firstSubListTabPos = int.MinValue;

			// find first custom tab after left indent
			TabAttributes nextCustomTab = tabsProp.getNextTab(leftIndent);

			// The left indent also acts as a stop when there is no usable list tab before it, and
			// either this paragraph has a tab list with no set tabs, or its first custom tab after
			// the left indent is still less than the left indent.
			bool treatAsList = (firstSubListTabPos < leftIndent) && (((this.tabList != null) && !this.tabList.hasSetTabs())
					|| ((nextCustomTab != null) && (nextCustomTab.getPosition() < leftIndent)));
			
			// Whether from the document-wide setting or from treatAsList, the left indent is only
			// a candidate when the number hangs left of it and the number still ends before it.
			if ((dh.getUseIndentAsNumberingTabStop().getValue() == true) || treatAsList) {
				if ((firstIndent < leftIndent) && (curPos < leftIndent))
					nextTab = java.lang.Math.min(nextTab, leftIndent);
			}
	
			// The list level's own tab is a candidate only if it lies past the end of the number.
			// Math.min keeps whichever candidate is nearest.
			if (curPos < firstSubListTabPos)
				nextTab = java.lang.Math.min(nextTab, firstSubListTabPos);

			// No candidate was found, so fall back to the next stop after the number.
			if (nextTab == int.MaxValue)
				nextTab = tabsProp.getNextTabOrDefault(curPos).getPosition();
			return nextTab;
		}

		/**
		 * Returns the parent para, or null if the parent is not a para.
		 *
		 * @return the parent cast to a para. Null if parent is now a para.
		 */
		public virtual ElementPara getPara()	{
			// Returns null when no paragraph parent was given, as with the section or header
			// constructors.
			return this.parent is ElementPara ? parent : null;
		}

		/**
		 * Returns the parent table, or null if the parent chain has no table.
		 *
		 * @return the parent table. Null if parent chain has no table.
		 */
		public virtual ElementTable getTable()	{
			// A paragraph parent is searched up its element tree. Otherwise the property parent
			// answers, or null when there is none.
			if (this.parent != null)
				return (ElementTable)this.parent.getParentOfType(ElementType.ELEM_TABLE);
			return this.propParent == null ? null : this.propParent.getTable();
		}
		
		/**
		 * Returns the parent row, or null if the parent chain has no row.
		 *
		 * @return the parent row. Null if parent chain has no row.
		 */
		public virtual ElementRow getRow()	{
			if (this.parent != null)
				return (ElementRow)this.parent.getParentOfType(ElementType.ELEM_TABLE_ROW);
			return this.propParent == null ? null : this.propParent.getRow();
		}
		
		/**
		 * Returns the parent cell, or null if the parent chain has no cell.
		 *
		 * @return the parent cell. Null if parent chain has no cell.
		 */
		public virtual ElementCell getCell()	{
			if (this.parent != null)
				return (ElementCell)this.parent.getParentOfType(ElementType.ELEM_TABLE_CELL);
			return this.propParent == null ? null : this.propParent.getCell();
		}
		
		/** Resolve any reference to a theme value using the current context. */
		public virtual void resolveThemes(ThemeConflictResolver resolver)	{
			// Only the explicit borders of this paragraph are updated, not inherited ones. Each
			// side's theme color name is replaced in place by the resolver's rename.
			BorderProperty borders = this.getBorder();
			if (borders != null) {
				Border border;
				if (borders.getLeft() != null) {
					border = borders.getLeft();
					border.getColor().setThemeColor(resolver.getRenamedColorName(border.getColor().getThemeColor()));
				}
				if (borders.getTop() != null) {
					border = borders.getTop();
					border.getColor().setThemeColor(resolver.getRenamedColorName(border.getColor().getThemeColor()));
				}
				if (borders.getRight() != null) {
					border = borders.getRight();
					border.getColor().setThemeColor(resolver.getRenamedColorName(border.getColor().getThemeColor()));
				}
				if (borders.getBottom() != null) {
					border = borders.getBottom();
					border.getColor().setThemeColor(resolver.getRenamedColorName(border.getColor().getThemeColor()));
				}
			}
		}
		#endregion

		#region List / Style Methods

		/**
		 * Returns true if this paragraph is a list, false otherwise.
		 *
		 * @return true if this paragraph is a list, false otherwise.
		 */
		public virtual bool isList() {
			ListIndexProperty listIndex = getCalculatedListIndex();
			// A list index that is present but switched off counts as not a list. This lets a
			// paragraph cancel a list inherited from its style.
			return ((listIndex != null) && !listIndex.isOff());
		}
		
		/**
		 * Returns the list associated with this paragraph (if there is one).
		 *
		 * @return the list associated with this paragraph (if there is one).
		 */
		public virtual ParaList getList() {
			// Assumes a list is present. The resolved list index is not null-checked.
			return getDocHeader().getListByIndex(getCalculatedListIndex().getIndex());
		}

		/**
		 * Returns the sub list associated with this paragraph (if there is one).
		 * 
		 * @return the sub list associated with this paragraph (if there is one).
		 */
		public virtual ParaSubList getSubList() {
			return getDocHeader().getSubListByIndex(getCalculatedListIndex().getIndex(), getCalculatedListLevel());
		}

		/** 
		 * True if this is within a numbered list.
		 * @return
		 */
		public virtual bool isSubList()	{
			return isList();
		}

		/** 
		 * Resets everything to defaults.
		 */
		public virtual void reset() {
			this.style = null;
			this.indent = null;
			this.spacing = null;
			this.contextualSpacing = null;
			this.bidi = null;
			this.pageBreakBefore = null;
			this.keepWithNext = null;
			this.keepTogether = null;
			this.widowsOn = null;
			this.mirrorIndents = null;
			this.textAlignment = null;
			this.textboxTightWrap = null;
			this.listIndex = null;
			this.listLevel = null;
			this.outlineLevel = null;
			this.alignment = null;
			this.border = null;
			this.background = null;
			this.tabList = null;
			// rPr is reset in place rather than replaced. The caches are not cleared here.
			this.rPr.resetLayout();
		}

		/**
		 * Sets us to the values in desiredValues, where this occurs, creating fields, as required. So at the
		 * end of this us == desiredValues, but at the time we are called we may actually assume values.
		 *
		 * @param desiredProperties the desired properties as our keepTogether this.
		 *
		 */

		public virtual void forceDiffAsExplicit(ElementParaProps desiredProperties) {
			setDiffAsExplicit(desiredProperties, true);
		}
		

		/**
		 * Returns the style. If not defined, returns the default paragraph style.
		 *
		 * @return the style.
		 */
		public virtual string getStyleOrDefault() {
			// A null or empty style name falls back to the header's default paragraph style.
			if ((style != null) && (java.lang.String.instancehelper_length(style) > 0))
				return style;
			// Needs a document header and a default paragraph style. Neither is null-checked.
			ParaStyle ps = getDocHeader().getDefStyle(ParaStyle.PARAGRAPH);
			return ps.getId();
		}

		#endregion

		#region Cache Properties

		/** cache of indents */
		private IndentProperty cacheIndent;							// paragraph indents

		/** cache of spacing */
		private SpacingProperty cacheSpacing;						// paragraph spacing

		/** cache of alignment */
		private HorzAlignProperty cacheAlignment;					// paragraph alignment

		/** cache of listIndex */
		private CacheListIndexProperty cacheListIndex;				// paragraph is part of abstract numbering definition

		/** cache of borders */
		private BorderProperty cacheBorder;							// paragraph borders

		/** cache of background */
		private Background cacheBackground;							// paragraph background

		/** cache of tabList */
		private TabsProperty cacheTabList;							// tabs list

		/** cache of Normalized tabList */
		private TabsProperty cacheNormalizedTabList;				// tabs list

		/** cache of contextualSpacing */
		private java.lang.Boolean cacheContextualSpacing;			// no spacing between tagged paragraphs

		/** cache of bidi */
		private java.lang.Boolean cacheBidi;						// text is right to left

		/** cache of widowsOn */
		private java.lang.Boolean cacheWidowsOn;					// allow first line to display seperate than rest of para

		/** cache of keepTogether */
		private java.lang.Boolean cacheKeepTogether;				// keep this paragraph on the same page

		/** cache of keepWithNext */
		private java.lang.Boolean cacheKeepWithNext;				// keep this paragraph with the next

		/** cache of pageBreakBefore */
		private java.lang.Boolean cachePageBreakBefore;				// start a new page before this paragraph

		/** cache of mirrorIndents */
		private java.lang.Boolean cacheMirrorIndents;				// reverse indents on facing pages

		/** cache of textAlignment */
		private Integer cacheTextAlignment;							// vertical line alignment (auto, baseline, etc.)

		/** cache of textboxTightWrap */
		private Integer cacheTextboxTightWrap;						// options for how to wrap lines of text

		/** cache of listLevel */
		private Integer cacheListLevel;								// Paragraph's Associated Numbering Level

		/** cache of outlineLevel */
		private Integer cacheOutlineLevel;							// outline level

		#endregion


		#region Property inerites

		private static ProcessIndent processIndent = new ProcessIndent();
		private static ProcessSpacing processSpacing = new ProcessSpacing();
		private static BorderProperty.ProcessBorder processBorder = new BorderProperty.ProcessBorder(true, true, true, true);
		private static ProcessTabs processTabs = new ProcessTabs();

		/** Resolves a property through the inheritance chain. */
		private object getProperty(PropertyElement element, object defaultValue, PropertyChaining.ProcessProperty processor, bool isObject) {
			// Every property lookup goes through PropertyChaining with this object as the start of
			// the chain.
			return PropertyChaining.getProperty(this, PropertyChaining.PROPERTY_PARA, element, defaultValue, processor, isObject);
		}

		/** Resolves a property that is a single object through the inheritance chain. */
		private object getObjectProperty(PropertyElement element, object defaultValue) {
			// Single-object properties take the first defined value found, with no field-level
			// merging.
			return getProperty(element, defaultValue, (PropertyChaining.ProcessProperty)PropertyChaining.processObjectInstance, true);
		}

		[Serializable]
        internal class CacheListIndexProperty : java.lang.Object {
			internal ListIndexProperty listIndexProperty;

			/** 
			 * Returns the value of the list index.
			 * @return the value.
			 */
			public virtual ListIndexProperty getValue() {
				return listIndexProperty;
			}

			public CacheListIndexProperty(ListIndexProperty listIndexProperty)
			: base() {
				this.listIndexProperty = listIndexProperty;
			}
		}

        internal class IndentElement : PropertyElement {
			internal ElementParaProps props;

			internal IndentElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).indent;
			}
		}

        internal class KeepTogetherElement : PropertyElement {
			internal ElementParaProps props;

			internal KeepTogetherElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).keepTogether;
			}
		}

        internal class KeepWithNextElement : PropertyElement {
			internal ElementParaProps props;

			internal KeepWithNextElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).keepWithNext;
			}
		}

        internal class PageBreakBeforeElement : PropertyElement {
			internal ElementParaProps props;

			internal PageBreakBeforeElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).pageBreakBefore;
			}
		}

        internal class ListIndexElement : PropertyElement {
			internal ElementParaProps props;

			internal ListIndexElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).listIndex;
			}

			public override bool isListIndex() {
				return true;
			}
		}

        internal class ListLevelElement : PropertyElement {
			internal ElementParaProps props;

			internal ListLevelElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).listLevel;
			}

			public override bool isListIndex() {
				return true;
			}
		}

        internal class OutlineLevelElement : PropertyElement {
			internal ElementParaProps props;

			internal OutlineLevelElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).outlineLevel;
			}
		}

        internal class BorderElement : PropertyElement {
			internal ElementParaProps props;

			internal BorderElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).border;
			}
		}

        internal class BackgroundElement : PropertyElement {
			internal ElementParaProps props;

			internal BackgroundElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).background;
			}
		}

        internal class TabListElement : PropertyElement {
			internal ElementParaProps props;

			internal TabListElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).tabList;
			}
		}

        internal class SpacingElement : PropertyElement {
			internal ElementParaProps props;

			internal SpacingElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).spacing;
			}
		}

        internal class ContextualSpacingElement : PropertyElement {
			internal ElementParaProps props;

			internal ContextualSpacingElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).contextualSpacing;
			}
		}

        internal class MirrorIndentsElement : PropertyElement {
			internal ElementParaProps props;

			internal MirrorIndentsElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).mirrorIndents;
			}
		}

        internal class TextAlignmentElement : PropertyElement {
			internal ElementParaProps props;

			internal TextAlignmentElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).textAlignment;
			}
		}

        internal class TextboxTightWrapElement : PropertyElement {
			internal ElementParaProps props;

			internal TextboxTightWrapElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).textboxTightWrap;
			}
		}

        internal class BidiElement : PropertyElement {
			internal ElementParaProps props;

			internal BidiElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).bidi;
			}
		}

        internal class AlignmentElement : PropertyElement {
			internal ElementParaProps props;

			internal AlignmentElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).alignment;
			}
		}

        internal class WidowsElement : PropertyElement {
			internal ElementParaProps props;

			internal WidowsElement(ElementParaProps props) {
				this.props = props;
			}

			public override object getElement(IPropParent item) {
				return ((ElementParaProps)item).widowsOn;
			}
		}

        internal class ProcessIndent : java.lang.Object, PropertyChaining.ProcessProperty {
			/// <summary>
			/// Merges one inheritance level's indents onto the accumulated value. Only a level that
			/// defines at least one of the four values produces a duplicate. Otherwise the
			/// accumulated object is passed on unchanged.
			/// </summary>
			public virtual PropertyChaining.ProcessStatus process(object owner, object prop, int type, int in0, int in1) {
				IndentProperty curProp = (IndentProperty)owner;
				IndentProperty props = (IndentProperty)prop;

				// if values are defined in this indent, override what we have - if not, keep previous value.
				if ((props.getLeft() != null) || (props.getRight() != null) || (props.getFirstLine() != null) || (props.getHanging() != null))
					curProp = curProp.dupWithOverrides(props.getLeft(), props.getRight(), props.getFirstLine(), props.getHanging());
				// The status carries the merged value on to the next level.
				return new PropertyChaining.ProcessStatus(curProp, false);
			}
		}

        internal class ProcessSpacing : java.lang.Object, PropertyChaining.ProcessProperty {
			/// <summary>
			/// Same merge rule as indents. The auto-before and auto-after flags of the level are
			/// carried over only when one of the four spacing values is set.
			/// </summary>
			public virtual PropertyChaining.ProcessStatus process(object owner, object prop, int type, int in0, int in1) {
				SpacingProperty curProp = (SpacingProperty)owner;
				SpacingProperty props = (SpacingProperty)prop;

				// if values are defined in this indent, override what we have - if not, keep previous value.
				if ((props.getBefore() != null) || (props.getLine() != null) || (props.getLineRule() != null) || (props.getAfter() != null))
					curProp = curProp.dupWithOverrides(props.getBefore(), props.getLine(), props.getLineRule(), props.getAfter(), props.getAutoBefore(),
						props.getAutoAfter());
				return new PropertyChaining.ProcessStatus(curProp, false);
			}
		}
		
        internal class ProcessTabs : java.lang.Object, PropertyChaining.ProcessProperty {
            /// <summary>
            /// Merges one level's tab stops into the list built so far, which is kept sorted by
            /// position. A stop at an existing position replaces that entry. Otherwise it is
            /// inserted before the first larger position, or appended at the end.
            /// </summary>
            public virtual PropertyChaining.ProcessStatus process(object owner, object prop, int type, int in0, int in1)
            {
                java.util.List listProps = (java.util.List)owner;
                TabsProperty tabProps = (TabsProperty)prop;

                java.util.ListIterator iter = tabProps.listIterator();
                while (iter.hasNext()) {
                    TabAttributes ta = (TabAttributes)iter.next();
                    int insertIndex = listProps.size();
                    java.util.ListIterator iter2 = listProps.listIterator();
                    while (iter2.hasNext()) {
                        TabAttributes ta2 = (TabAttributes)iter2.next();
                        if (ta2.getPosition() == ta.getPosition()) {
                            // -1 means the stop already replaced an entry at the same position, so
                            // nothing is inserted.
                            insertIndex = -1;
                            listProps.set(iter2.previousIndex(), ta);
                            break;
                        } else if (ta2.getPosition() > ta.getPosition()) {
                            // previousIndex is the index of the element just returned. Inserting
                            // there places the new stop before it.
                            insertIndex = iter2.previousIndex();
							break;
						}
					}
                    if (insertIndex != -1)
                        listProps.add(insertIndex, ta);
				}
				// The same list object is passed on, so every level adds to one accumulator.
				return new PropertyChaining.ProcessStatus(listProps, false);
			}
		}
		#endregion
	}
}
