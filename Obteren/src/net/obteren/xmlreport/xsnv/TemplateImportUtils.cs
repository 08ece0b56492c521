/*
 * Merges a child template's document header and workbook formatting into a parent's so that the
 * child's content can be placed in the parent with matching references. It merges lists and list
 * indexes, paragraph styles, fonts, and Excel fonts, fills, borders and cell formats. For each
 * kind it records in maps how child ids or indexes turned into parent ones. The style path needs a
 * set order: call beginImport first, pass the map returned by cleanupAndMapLists to mapStyles,
 * then optionally call mapBasedOnStyles, then markChildProcessed. A template that is seen again
 * can then be remapped with mapExistingStyles instead of being merged again. Among the workbook
 * methods, the font, fill and border passes must run before mapCellXlsStyles and
 * mapCellXfsFormats, because those two read the three maps.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.env;
using java.lang;
using java.util;
using java.util.function;
using java.util.stream;

namespace net.obteren.xmlreport.xsnv
{
	public class TemplateImportUtils : Object
	{
		/// <summary>
		/// Maps child style id to parent style id for the current import. beginImport creates it
		/// and mapStyles, addStyleToHeader and mapToExistingStyle fill it, so those methods,
		/// containsStyle and getNewStyleName all need beginImport to have run first.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		private Map newStyleMap;

		/// <summary>
		/// Names of child templates passed to markChildProcessed; hasProcessedChild reads it.
		/// </summary>
		[Signature("Ljava/util/Set<Ljava/lang/String;>;")]
		private Set childImportTemplateCache;

		/// <summary>
		/// Template name to a snapshot of newStyleMap taken when that template was marked
		/// processed; mapExistingStyles replays it.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;>;")]
		private Map childImportStyleCache;

		/// <summary>
		/// The five workbook maps below take a child index to the parent index it was appended at.
		/// Only indexes that moved get an entry, and nothing in this class clears them.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		private Map childXlsCellFormatMap;

		[Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		private Map childXlsCellStyleFormatMap;

		[Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		private Map childXlsBorderMap;

		[Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		private Map childXlsFontMap;

		[Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		private Map childXlsFillMap;

		[LineNumberTable(new byte[]
		{
			159, 156, 200, 107, 107, 107, 107, 107,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplateImportUtils()
		{
			// Everything is set up here except newStyleMap, which is left to beginImport.
			this.childImportTemplateCache = new HashSet();
			this.childImportStyleCache = new HashMap();
			this.childXlsCellFormatMap = new HashMap();
			this.childXlsCellStyleFormatMap = new HashMap();
			this.childXlsBorderMap = new HashMap();
			this.childXlsFontMap = new HashMap();
			this.childXlsFillMap = new HashMap();
		}

		[Signature("(Lnet/obteren/document/DocHeader;Lnet/obteren/document/DocHeader;)Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		[LineNumberTable(new byte[]
		{
			57, 102, 127, 4, 103, 169, 120, 136,
			113, 101, 116, 165, 103, 127, 8, 137,
			121, 100, 142, 105, 107, 102, 118, 133
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Map cleanupAndMapLists(DocHeader childHeader, DocHeader parentHeader)
		{
			// Child list id to parent list id, filled only when addImportList returns a different
			// id.
			HashMap listIdMap = new HashMap();
			Iterator listIterator = childHeader.listValues().iterator();
			while (listIterator.hasNext())
			{
				ParaList childList = (ParaList)listIterator.next();
				int childListId = childList.getId();
				ParaList importedList = new ParaList(parentHeader, childList);
				// A copied list keeps its style link only when the parent has no style with that
				// id; when the parent has one, the link is dropped before the list is added.
				if ((importedList.getStyleLink() != null) && (parentHeader.getStyle(importedList.getStyleLink()) != null)) {
					importedList.setStyleLink(null);
				}
				int parentListId = parentHeader.addImportList(importedList, importedList.isNumbered());
				if (childListId != parentListId) {
					listIdMap.put(Integer.valueOf(childListId), Integer.valueOf(parentListId));
				}
			}
			HashMap listIndexMap = new HashMap();
			// List indexes are handled after all lists so their list ids can be rewritten through
			// listIdMap.
			listIterator = childHeader.listIndexValues().iterator();
			while (listIterator.hasNext())
			{
				ParaListIndex childListIndex = (ParaListIndex)listIterator.next();
				ParaListIndex importedListIndex = new ParaListIndex(childListIndex);
				Integer newListId = (Integer)listIdMap.get(Integer.valueOf(childListIndex.getId()));
				if (newListId != null) {
					importedListIndex.setId(newListId.intValue());
				}
				int childIndex = childListIndex.getIndex();
				// The returned map holds only indexes that changed. For example, if child index 2
				// is added as parent index 5, the entry is 2 to 5, and an index kept as 3 gets no
				// entry.
				int parentIndex = parentHeader.addImportListIndex(importedListIndex, true);
				if (childIndex != parentIndex) {
					listIndexMap.put(Integer.valueOf(childIndex), Integer.valueOf(parentIndex));
				}
			}
			return listIndexMap;
		}

		[LineNumberTable(39)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasProcessedChild(string childTemplateName)
		{
			return (childTemplateName != null) && (childImportTemplateCache.contains(childTemplateName));
		}

		[LineNumberTable(new byte[] { 159, 169, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void beginImport()
		{
			newStyleMap = new HashMap();
		}

		[Signature("(Lnet/obteren/document/DocHeader;Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;Lnet/obteren/document/DocHeader;ZLnet/obteren/xmlreport/xsnv/ThemeConflictResolver;)V")]
		[LineNumberTable(new byte[]
		{
			159, 105, 67, 159, 4, 173, 102, 169,
			112, 127, 3, 110, 120, 157, 105, 169,
			122, 98, 99, 105, 133, 108, 100, 142,
			138, 101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapStyles(DocHeader childHeader, Map listMap, DocHeader parentHeader, bool useChildStyles, ThemeConflictResolver themeConflictResolver)
		{
			// Dispatches on each child style: a style the parent lacks is copied in; a style the
			// parent has is kept from the parent unless useChildStyles is set, in which case an
			// equal style is skipped, a style matching another parent style is mapped onto it, and
			// any other is added under a new id.
			int useChild = useChildStyles ? 1 : 0;
			Iterator styleIterator = childHeader.styleValues().iterator();
			while (styleIterator.hasNext())
			{
				ParaStyle childStyle = (ParaStyle)styleIterator.next();
				ParaStyle parentStyle = parentHeader.getStyle(childStyle.getId());
				ParaStyle newStyle;
				if (parentStyle == null)
				{
					newStyle = ParaStyle.createStyle(parentHeader, childStyle);
					// The copied style's list index refers to child numbering. It is replaced
					// through listMap only when the index was renumbered and the copy's index
					// still differs from the new value.
					if (childStyle.getParaProps().getCalculatedListIndex() != null)
					{
						Integer newListIndex = (Integer)listMap.get(Integer.valueOf(childStyle.getParaProps().getCalculatedListIndex().getIndex()));
						ListIndexProperty listIndexProperty = newStyle.getParaProps().getCalculatedListIndex();
						if ((newListIndex != null) && (listIndexProperty != null) && (listIndexProperty.getIndex() != newListIndex.intValue()))
						{
							ElementParaProps paraProps = newStyle.getParaProps();
							ListIndexProperty.__clinit();
							paraProps.setListIndex(new ListIndexProperty(newListIndex.intValue()));
						}
					}
					newStyle.resolveThemes(themeConflictResolver);
					parentHeader.addImportStyle(newStyle);
					// An identity entry still records the style, so containsStyle reports it as
					// imported.
					newStyleMap.put(newStyle.getId(), newStyle.getId());
				}
				else if (useChild != 0)
				{
					if (childStyle.equals(parentStyle)) {
						continue;
					}
					newStyle = findMatchingStyle(childStyle, parentHeader, themeConflictResolver);
					if (newStyle == null) {
						addStyleToHeader(childStyle, parentStyle, parentHeader, childHeader, themeConflictResolver);
					} else {
						mapToExistingStyle(childStyle, newStyle, childHeader);
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 128, 135, 127, 6, 114, 104, 111,
			152, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapBasedOnStyles(DocHeader docHeader)
		{
			// For each style imported in this pass, a basedOn id that was itself renamed is
			// pointed at its new id. For example, with entries A to A and B to B0, a style based
			// on B becomes based on B0.
			Map styleMap = docHeader.getStyleMap();
			Iterator entryIterator = newStyleMap.entrySet().iterator();
			while (entryIterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)entryIterator.next();
				ParaStyle style = (ParaStyle)styleMap.get(entry.getValue());
				string basedOn = style.getBasedOn();
				if (newStyleMap.containsKey(basedOn)) {
					style.setBasedOn((string)newStyleMap.get(basedOn));
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 185, 109, 121 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void markChildProcessed(string childTemplateName)
		{
			childImportTemplateCache.add(childTemplateName);
			// The cache gets a separate map, so a later beginImport or put does not change the
			// stored snapshot.
			childImportStyleCache.put(childTemplateName, deepCopyMap(newStyleMap));
		}

		[LineNumberTable(new byte[]
		{
			160, 110, 113, 114, 127, 4, 114, 99,
			114, 105, 109, 109, 133
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapExistingStyles(string childTemplate, DocHeader childHeader, DocHeader parentHeader)
		{
			// Does nothing for a template that was never marked processed.
			if (childImportStyleCache.containsKey(childTemplate))
			{
				Map styleMap = (Map)childImportStyleCache.get(childTemplate);
				Iterator styleIterator = childHeader.styleValues().iterator();
				while (styleIterator.hasNext())
				{
					ParaStyle childStyle = (ParaStyle)styleIterator.next();
					string styleId = (string)styleMap.get(childStyle.getId());
					// A style not in the snapshot falls back to the parent style with the same id.
					if (styleId == null) {
						styleId = parentHeader.getStyle(childStyle.getId()).getId();
					}
					ParaStyle parentStyle = parentHeader.getStyle(styleId);
					// The child style takes the parent style's name and id, so the child content
					// points at the parent's styles.
					childStyle.setName(parentStyle.getName());
					childStyle.setId(parentStyle.getId());
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 179, 107, 104, 104, 100, 103, byte.MaxValue,
			0, 59, 230, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapCellXlsFonts(ElementWorkbook childWorkbook, ElementWorkbook parentWorkbook)
		{
			// Compares entries at the same index. An entry that differs from the parent's entry at
			// index i is appended to the parent, and i is mapped to its new last index. For
			// example, with 4 parent fonts and a differing child font 1, the map gets 1 to 4.
			for (int i = 0; i < childWorkbook.getNumFonts(); i++)
			{
				XlsFont childFont = childWorkbook.getFont(i);
				XlsFont parentFont = parentWorkbook.getFont(i);
				if (!childFont.equals(parentFont))
				{
					parentWorkbook.addFont(childFont);
					childXlsFontMap.put(Integer.valueOf(i), Integer.valueOf(parentWorkbook.getNumFonts() - 1));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 195, 107, 104, 104, 100, 103, byte.MaxValue,
			0, 59, 230, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapCellXlsFills(ElementWorkbook childWorkbook, ElementWorkbook parentWorkbook)
		{
			// Same index-by-index append and mapping as for fonts, applied to fills.
			for (int i = 0; i < childWorkbook.getNumFills(); i++)
			{
				Background childFill = childWorkbook.getFill(i);
				Background parentFill = parentWorkbook.getFill(i);
				if (!childFill.equals(parentFill))
				{
					parentWorkbook.addFill(childFill);
					childXlsFillMap.put(Integer.valueOf(i), Integer.valueOf(parentWorkbook.getNumFills() - 1));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 211, 107, 104, 104, 100, 103, byte.MaxValue,
			0, 59, 230, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapCellXlsBorders(ElementWorkbook childWorkbook, ElementWorkbook parentWorkbook)
		{
			// Same index-by-index append and mapping as for fonts, applied to borders.
			for (int i = 0; i < childWorkbook.getNumBorders(); i++)
			{
				XlsBorder childBorder = childWorkbook.getBorder(i);
				XlsBorder parentBorder = parentWorkbook.getBorder(i);
				if (!childBorder.equals(parentBorder))
				{
					parentWorkbook.addBorder(childBorder);
					childXlsBorderMap.put(Integer.valueOf(i), Integer.valueOf(parentWorkbook.getNumBorders() - 1));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 227, 110, 104, 107, 201, 125, 159,
			12, 125, 159, 12, 125, 159, 12, 105,
			103, byte.MaxValue, 0, 46, 233, 85
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapCellXlsStyles(ElementWorkbook childWorkbook, ElementWorkbook parentWorkbook)
		{
			for (int i = 0; i < childWorkbook.getNumCellStyleXfs(); i++)
			{
				XlsCellFormat childFormat = childWorkbook.getCellStyleXfs(i);
				// A child index past the parent's count is compared against null. Under the equals
				// contract that counts as a difference, so the format is appended.
				XlsCellFormat parentFormat = i < parentWorkbook.getNumCellStyleXfs() ? parentWorkbook.getCellStyleXfs(i) : null;
				// Font, fill and border indexes are rewritten to parent indexes before comparing,
				// so equality is judged on what the format refers to in the parent.
				if (childXlsFontMap.containsKey(Integer.valueOf(childFormat.getFont().getValue()))) {
					childFormat.setFont(((Integer)childXlsFontMap.get(Integer.valueOf(childFormat.getFont().getValue()))).intValue());
				}
				if (childXlsFillMap.containsKey(Integer.valueOf(childFormat.getFill().getValue()))) {
					childFormat.setFill(((Integer)childXlsFillMap.get(Integer.valueOf(childFormat.getFill().getValue()))).intValue());
				}
				if (childXlsBorderMap.containsKey(Integer.valueOf(childFormat.getBorder().getValue()))) {
					childFormat.setBorder(((Integer)childXlsBorderMap.get(Integer.valueOf(childFormat.getBorder().getValue()))).intValue());
				}
				if (!childFormat.equals(parentFormat))
				{
					parentWorkbook.addCellStyleXfs(childFormat);
					childXlsCellStyleFormatMap.put(Integer.valueOf(i), Integer.valueOf(parentWorkbook.getNumCellStyleXfs() - 1));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			161, 0, 110, 104, 168, 125, 159, 12,
			125, 159, 12, 125, 159, 12, 100, 103,
			byte.MaxValue, 0, 48, 233, 83
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mapCellXfsFormats(ElementWorkbook childWorkbook, ElementWorkbook parentWorkbook)
		{
			// Same remap-then-compare scheme as mapCellXlsStyles, applied to cell formats. The
			// resulting map is exposed through getChildXlsCellFormatMap.
			for (int i = 0; i < childWorkbook.getNumCellXfs(); i++)
			{
				XlsCellFormat childFormat = childWorkbook.getCellXfs(i);
				XlsCellFormat parentFormat = parentWorkbook.getCellXfs(i);
				if (childXlsFontMap.containsKey(Integer.valueOf(childFormat.getFont().getValue()))) {
					childFormat.setFont(((Integer)childXlsFontMap.get(Integer.valueOf(childFormat.getFont().getValue()))).intValue());
				}
				if (childXlsFillMap.containsKey(Integer.valueOf(childFormat.getFill().getValue()))) {
					childFormat.setFill(((Integer)childXlsFillMap.get(Integer.valueOf(childFormat.getFill().getValue()))).intValue());
				}
				if (childXlsBorderMap.containsKey(Integer.valueOf(childFormat.getBorder().getValue()))) {
					childFormat.setBorder(((Integer)childXlsBorderMap.get(Integer.valueOf(childFormat.getBorder().getValue()))).intValue());
				}
				if (!childFormat.equals(parentFormat))
				{
					parentWorkbook.addCellXfs(childFormat);
					childXlsCellFormatMap.put(Integer.valueOf(i), Integer.valueOf(parentWorkbook.getNumCellXfs() - 1));
				}
			}
		}

		[LineNumberTable(31)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsStyle(string styleId)
		{
			return newStyleMap.containsKey(styleId);
		}

		[LineNumberTable(35)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getNewStyleName(string oldStyleId)
		{
			return (string)newStyleMap.get(oldStyleId);
		}

		[Signature("()Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		public virtual Map getChildXlsCellFormatMap()
		{
			return childXlsCellFormatMap;
		}

		[LineNumberTable(new byte[]
		{
			161, 23, 159, 4, 98, 127, 2, 106,
			104, 98, 130, 162, 99, 104, 101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addFonts(DocHeader hdr, DocHeader destinationHeader)
		{
			// A linear search of the destination for each source font. An equal font only has its
			// usage merged in, and a font with no equal is imported.
			Iterator fontIterator = hdr.fontCollection().iterator();
			while (fontIterator.hasNext())
			{
				FontAttributes font = (FontAttributes)fontIterator.next();
				int found = 0;
				Iterator destinationIterator = destinationHeader.fontCollection().iterator();
				while (destinationIterator.hasNext())
				{
					FontAttributes destinationFont = (FontAttributes)destinationIterator.next();
					if (destinationFont.equals(font))
					{
						destinationFont.mergeUsed(font);
						found = 1;
						break;
					}
				}
				if (found == 0) {
					destinationHeader.addImportFont(font);
				}
			}
		}

		[LineNumberTable(new byte[] { 39, 114, 99, 97, 104, 99, 97, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void markDefaultFonts(Document file, int region, DocHeader destinationHeader)
		{
			// Returns quietly when the file has no font name for the region, or when the
			// destination has no font of that name.
			string fontName = file.getHeader().getCharProps().getFontNameByRegion(region);
			if (fontName == null) {
				return;
			}
			FontAttributes font = destinationHeader.getFont(fontName);
			if (font == null) {
				return;
			}
			font.setBothUsed(true);
		}

		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		[LineNumberTable(new byte[]
		{
			161, 46, 97, 101, 121, 239, 61
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Map deepCopyMap(Map originalMap)
		{
			// EntryKeyFunction and EntryValueFunction pull out each entry's key and value as
			// strings, building a new map with the same pairs.
			return (Map)originalMap.entrySet().stream().collect(Collectors.toMap(new EntryKeyFunction(), new EntryValueFunction()));
		}

		[LineNumberTable(new byte[]
		{
			160, 76, 104, 103, 127, 1, 110, 98,
			108, 108, 105, 98, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParaStyle findMatchingStyle(ParaStyle childStyle, DocHeader parentHeader, ThemeConflictResolver themeConflictResolver)
		{
			// The candidate is the child style as it would look in the parent with themes
			// resolved, so the comparison uses the same form as a style mapStyles would add.
			ParaStyle candidateStyle = ParaStyle.createStyle(parentHeader, childStyle);
			candidateStyle.resolveThemes(themeConflictResolver);
			Iterator styleIterator = parentHeader.styleValues().iterator();
			while (styleIterator.hasNext())
			{
				ParaStyle parentStyle = (ParaStyle)styleIterator.next();
				if (parentStyle.getStyleType() != candidateStyle.getStyleType()) {
					continue;
				}
				// Id and name are overwritten with each parent style's own values, so equals
				// judges only the other properties. The first parent style of the same type that
				// matches is returned.
				candidateStyle.setId(parentStyle.getId());
				candidateStyle.setName(parentStyle.getName());
				if (candidateStyle.equals(parentStyle)) {
					return parentStyle;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			160, 149, 103, 103, 98, 98, 99, 105,
			120, 120, 136, 103, 167, 120, 168, 168,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addStyleToHeader(ParaStyle childStyle, ParaStyle parentStyle, DocHeader destinationParentHeader, DocHeader childHeader, ThemeConflictResolver themeConflictResolver)
		{
			string baseId = childStyle.getId();
			string baseName = childStyle.getName();
			string newName = baseName;
			string newId = baseId;
			int suffix = 0;
			// Suffixes from 0 upward are tried until the id is free. For example, Heading taken
			// gives Heading0, and if that is taken too, Heading1. The name gets the same suffix.
			while (destinationParentHeader.getStyle(newId) != null)
			{
				newId = baseId + suffix;
				newName = baseName + suffix;
				suffix++;
			}
			childStyle.setName(newName);
			childStyle.setId(newId);
			// Keyed by the parent style's id, which the lookup in mapStyles matched to the child's
			// id before the rename.
			newStyleMap.put(parentStyle.getId(), childStyle.getId());
			childStyle.resolveThemes(themeConflictResolver);
			destinationParentHeader.addImportStyle(childStyle);
			// The renamed style is added to both headers, so both resolve the new id.
			childHeader.addImportStyle(childStyle);
		}

		[LineNumberTable(new byte[]
		{
			160, 96, 103, 108, 108, 115, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void mapToExistingStyle(ParaStyle childStyle, ParaStyle matchingStyle, DocHeader childHeader)
		{
			string oldId = childStyle.getId();
			childStyle.setId(matchingStyle.getId());
			childStyle.setName(matchingStyle.getName());
			// Keyed by the child's id before the rename, so content using the old id resolves to
			// the matching parent style.
			newStyleMap.put(oldId, matchingStyle.getId());
			childHeader.addImportStyle(childStyle);
		}

		[LineNumberTable(new byte[]
		{
			159, 191, 103, 99, 98, 109, 110, 13,
			198
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementChar getDestLastChar(DocBody destinationBody)
		{
			// Scans from the end and returns the last ElementChar. Returns null when there is no
			// body, when the body is empty, or when it holds no ElementChar.
			ListBody body = destinationBody.getBody();
			if (body == null) {
				return null;
			}
			for (int i = body.size() - 1; i >= 0; i--) {
				if (body.get(i) is ElementChar) {
					return (ElementChar)body.get(i);
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			12, 109, 204, 101, 112, 111, 99, 101,
			130, 101, 117, 108, 104, 103, 98, 229,
			52, 233, 78, 133
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementPara getDestLastPara(DocBody destinationBody)
		{
			// The current element body wins if it is a paragraph. Otherwise the outer levels are
			// searched from depth minus 2 down to 0, each from its end backward, and the first
			// ElementPara found is returned, or null.
			if ((destinationBody.getElementBody() is ElementPara)) {
				return (ElementPara)destinationBody.getElementBody();
			}
			TRAP.trap();
			for (int i = destinationBody.getDepth() - 2; i >= 0; i--)
			{
				ListBody body = destinationBody.getBody(i);
				if (body == null)
				{
					TRAP.trap();
				}
				else
				{
					TRAP.trap();
					ListIterator bodyIterator = body.listIterator(body.size());
					while (bodyIterator.hasPrevious())
					{
						Element element = (Element)bodyIterator.previous();
						if ((element is ElementPara)) {
							return (ElementPara)element;
						}
					}
					TRAP.trap();
				}
			}
			TRAP.trap();
			return null;
		}

		private sealed class EntryKeyFunction : Function
		{
			internal EntryKeyFunction() {}

			public object apply(object entry)
			{
				// The cast fits the String-to-String maps passed to deepCopyMap.
				return (string)((Map.Entry)entry).getKey();
			}

			public Function compose(Function before)
			{
				return Function.__n67dba47f1395bfb0dcac5b18(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__n371e0bbe69d3da72c8a9571a(this, after);
			}
		}

		private sealed class EntryValueFunction : Function
		{
			internal EntryValueFunction() {}

			public object apply(object entry)
			{
				// The value is cast to string like the key, so the copied map keeps the same
				// types.
				return (string)((Map.Entry)entry).getValue();
			}

			public Function compose(Function before)
			{
				return Function.__n67dba47f1395bfb0dcac5b18(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__n371e0bbe69d3da72c8a9571a(this, after);
			}
		}
	}
}
