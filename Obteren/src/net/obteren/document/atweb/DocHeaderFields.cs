/*
 * Holds document-wide settings and shared tables: template, charset and compatibility numbers,
 * page layout flags, hyphenation options, maps for lists, styles, chart files and shape types,
 * caches for pictures and embeddings, metadata strings, theme, presentation, fonts and footnotes.
 * Most fields are boxed wrappers or property objects, so null can mean a value was never given.
 * Collections use raw java.util types, so their keys and elements are not type-checked at compile
 * time.
 */
using java.lang;
using net.obteren.document.element;
using net.obteren.document.element.word;
using net.obteren.format.pptx;

namespace net.obteren.document.atweb
{
	public class DocHeaderFields : Object
	{
		public Integer templateFormat;
		public Integer templateOfficeVersion;
		public Integer charset;
		public Integer codepage;
		public Integer defaultTab;
		public Integer numPages;
		public Boolean facingPages;
		public Boolean mirrorMargins;
		public Boolean widowsOn;
		public Boolean formshade;
		public Boolean breakWrappedTables;
		public Boolean trackRevisions;
		/// <summary>
		/// From here on, some settings use BoolProperty or IntProperty wrappers rather than bare
		/// boxed values like the flags above.
		/// </summary>
		public BoolProperty useIndentAsNumberingTabStop;
		public BoolProperty noColumnBalance;
		public IntProperty compatibilityMode;
		public java.util.Map listIndexMap;
		public java.util.Map listMap;
		public java.util.Map styleMap;
		public java.util.List colorTable;
		public BoolProperty hyphenateAutomatic;
		public BoolProperty hyphenateNoCaps;
		public IntProperty hyphenateConsecutiveLines;
		public IntProperty hyphenateZone;
		public java.util.List pictCache;
		public java.util.Map chartRelFiles;
		public java.util.List externalLinks;
		public java.util.List xlsxNativeCharts;
		public java.util.List embedCache;
		public string title;
		public string subject;
		public string keywords;
		public string author;
		public string description;
		public StringProperty masterTemplate;
		public string autoTagData;
		public StringProperty documentProtection;
		public ElementParaProps paraProps;
		public Background background;
		public BoolProperty displayBackground;
		public Boolean someRtlContent;
		/// <summary>
		/// fontList and nextFontNum are separate fields; nothing in this class keeps them
		/// consistent.
		/// </summary>
		public java.util.List fontList;
		public Integer nextFontNum;
		public Theme theme;
		public ListWrapper allStructures;
		public Presentation presentation;
		public FootnoteProperty globalFootnotes;
		public java.util.List macros;
		public java.util.List blindCopy;
		public Integer picNum;
		public Integer numLevels;
		public java.util.Map shapeTypes;
		public ListBody footnotes;
	}
}
