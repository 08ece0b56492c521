/*
 * Declares the fields of one part of the partial XlsxParser class, a subclass of ExcelParser, and
 * one accessor. The fields include many raw java.util.Map references, objects for styles, borders
 * and fonts, and integer counters and boolean flags. The only behaviour here is
 * hasNativeConditionalFormatting, which reports the hasNativeCondForm flag to callers. A nested
 * sealed AccessMarker class has a private constructor, so no code outside it can create an
 * instance.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.field;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using System;
namespace net.obteren.format.xlsx
{
	public partial class XlsxParser : ExcelParser
	{
		/// <summary>
		/// This field and the rest through excel_comments_tMap are raw, non-generic java.util.Map
		/// references with no initializer, so each starts as null until assigned.
		/// </summary>
		private java.util.Map contentTypeMap;
		private java.util.Map corePropertiesMap;
		private java.util.Map fontMap;
		private java.util.Map tablepartMap;
		private java.util.Map excel_workbookMap;
		private java.util.Map definedNamesMap;
		private java.util.Map excel_TablePartsMap;
		private java.util.Map excel_styleSheetMap;
		private java.util.Map excel_numFmtsMap;
		private java.util.Map excel_fontsMap;
		private java.util.Map excel_fontMap;
		private java.util.Map excel_fillsMap;
		private java.util.Map excel_fillMap;
		private java.util.Map excel_bordersMap;
		private java.util.Map excel_borderMap;
		private java.util.Map excel_border_colorMap;
		private java.util.Map excel_patternFillMap;
		private java.util.Map excel_gradientFillMap;
		private java.util.Map excel_stopMap;
		private java.util.Map excel_cellStyleXfsMap;
		private java.util.Map excel_xfMap;
		private java.util.Map excel_cellStylesMap;
		private java.util.Map colorsMap;
		private java.util.Map indexedColorsMap;
		private java.util.Map excel_dxfMap;
		private java.util.Map excel_sstMap;
		private java.util.Map excel_siMap;
		private java.util.Map excel_rMap;
		private java.util.Map excel_rPrMap;
		private java.util.Map excel_xdr_wsDr;
		private java.util.Map xdr_wsDrAlternateContent;
		private java.util.Map oneCellAnchor;
		private java.util.Map excel_xdr_twoCellAnchor;
		private java.util.Map excel_xdr_from;
		private java.util.Map excel_xdr_to;
		private java.util.Map excel_xdr_pic;
		private java.util.Map excel_xdr_nvPicPr;
		private java.util.Map blipFill;
		private java.util.Map spPr;
		private java.util.Map xfrm;
		private java.util.Map stretchMap;
		private java.util.Map excel_xdr_graphicFrame;
		private java.util.Map excel_a_graphic;
		private java.util.Map excel_xdr_nvGraphicFrame;
		private java.util.Map excel_a_graphicData;
		private java.util.Map excel_sheetsMap;
		private java.util.Map excel_bookViewsMap;
		private java.util.Map excel_worksheetMap;
		private java.util.Map excel_sheetViewsMap;
		private java.util.Map excel_sheetViewMap;
		private java.util.Map excel_sheetPrMap;
		private java.util.Map excel_colsMap;
		private java.util.Map excel_sheetDataMap;
		private java.util.Map excel_hyperlinksMap;
		private java.util.Map excel_rowMap;
		private java.util.Map excel_cMap;
		private java.util.Map excel_mergeCellsMap;
		private java.util.Map excel_headerFooterMap;
		private java.util.Map excel_rowBreaksMap;
		private java.util.Map excel_colBreaksMap;
		private java.util.Map worksheetOleObjectsMap;
		private java.util.Map worksheetOleObjects_AlternateContentMap;
		private java.util.Map worksheetOleObjects_AlternateContent_ChoiceMap;
		private java.util.Map worksheetOleObjectMap;
		private java.util.Map worksheetObjectPrMap;
		private java.util.Map worksheetOleObject_Anchor;
		private java.util.Map excel_TableStylesMap;
		private java.util.Map excel_dxfsMap;
		private java.util.Map excel_pivotCachesMap;
		private java.util.Map excel_richValueStructureMap;
		private java.util.Map excel_threadedCommentsMap;
		private java.util.Map excel_threadedComments_commentMap;
		private java.util.Map excel_commentsMap;
		private java.util.Map excel_comments_authorsMap;
		private java.util.Map excel_comments_commentListMap;
		private java.util.Map excel_comments_commentMap;
		private java.util.Map excel_comments_textMap;
		private java.util.Map excel_comments_tMap;
		private TableStyles tableStylesOn;
		private net.obteren.document.ParaStyle styleOn;
		private TableStyleProps tableStylePropsOn;
		/// <summary>
		/// dxfTbs and dxfTableStyleOn are public, so code outside the class can read or replace
		/// them directly; the other state fields here are private.
		/// </summary>
		public java.util.ArrayList dxfTbs;
		public TableStyle dxfTableStyleOn;
		private bool onTheme;
		private bool onStyles;
		private java.util.Map cellProps;
		private XmlElement elemOn;
		private ListWrapper allStructures;
		private ListWrapper elementStructure;
		private ListWrapper prElementStructure;
		private net.obteren.document.ParaStyle ParaStyleOn;
		/// <summary>
		/// These int fields have no initializer, so each starts at 0 when an XlsxParser is built.
		/// </summary>
		private int defaultDPI;
		private int sheetNumber;
		private java.util.ArrayList sharedStrings;
		private java.util.ArrayList drawings;
		private java.util.ArrayList legacyDrawings;
		private int sharedIndex;
		private java.util.Map sharedMap;
		private PointInt refCellOn;
		private int workbookViewsRead;
		private int workbookViewUsed;
		private int sheetViewOn;
		private int sheetWrData;
		private int firstSheet;
		private int activeTab;
		private FontAttributes fontOn;
		private bool inCellStyleXfs;
		private string headerText;
		private java.util.ArrayList colBreaks;
		private int tableLevel;
		/// <summary>
		/// Public, like dxfTbs, so other code can assign the drawing relationship directly.
		/// </summary>
		public Relationship relationshipDrawing;
		private java.util.Map pictCacheNames;
		private bool processingSharedStrings;
		private int skipLevel;
		private XlsxControl ctrlOn;
		private string nameOn;
		/// <summary>
		/// Starts as false, which is what hasNativeConditionalFormatting returns until something
		/// sets it.
		/// </summary>
		private bool hasNativeCondForm;
		/// <summary>
		/// The three MODE_ALT_* fields are readonly with no initializer, so they hold 0 unless a
		/// constructor of this class assigns them, and they cannot change after construction.
		/// </summary>
		private readonly int MODE_ALT_NO;
		private readonly int MODE_ALT_CHOICE;
		private readonly int MODE_ALT_FALLBACK;
		/// <summary>
		/// An ordinary int that can be reassigned, unlike the readonly MODE_ALT_* values it sits
		/// beside.
		/// </summary>
		private int modeAlternateContent;
		private ColorProperty borderColor;
		private int borderType;
		private int borderWidth;
		private string borderStyle;
		private Border brdrLeft;
		private Border brdrTop;
		private Border brdrRight;
		private Border brdrBottom;
		private Border brdrHorizontal;
		private Border brdrVertical;
		private Border brdrDiaganol;
		private FontAttributes fontFont;
		/// <summary>
		/// The font fields from here to fontCharset use boxed java.lang.Integer and
		/// java.lang.Boolean, which can hold null as well as a value, unlike int and bool.
		/// </summary>
		private java.lang.Integer fontVertAlign;
		private java.lang.Integer fontSize;
		private ColorProperty fontColor;
		private java.lang.Boolean fontBold;
		private java.lang.Boolean fontItalic;
		private java.lang.Boolean fontStrike;
		private java.lang.Boolean fontUnderline;
		private string fontScheme;
		private java.lang.Integer fontCharset;
		/// <summary>
		/// protected internal, so subclasses and any code in the same assembly can read or set it.
		/// </summary>
		protected internal int parseFlags;
		private ProcessReport proc;
		private float spaceWidth;
		private TextFormatter formatter;
		private bool trimAgressively;
		/// <summary>
		/// With no initializer this starts as false, not true.
		/// </summary>
		private bool firstTime;
		private int drawingCol;
		private int drawingColOff;
		private int drawingRow;
		private int drawingRowOff;
        /// <summary>
        /// Virtual, so a subclass can override the result; this version reads only the stored flag
        /// and changes no state.
        /// </summary>
        public virtual bool hasNativeConditionalFormatting()
        {
            return this.hasNativeCondForm;
        }

		/// <summary>
		/// The synthetic parameter of the package-access constructors of the nested classes (always
		/// null); it keeps them apart from the private constructors they call.
		/// </summary>
		internal sealed class AccessMarker : java.lang.Object
		{
			/// <summary>
			/// Only code inside AccessMarker can call this private constructor, and the class
			/// declares nothing else.
			/// </summary>
			private AccessMarker()
			{
			}
		}
	}
}
