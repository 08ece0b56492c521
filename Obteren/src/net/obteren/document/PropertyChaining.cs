/*
 * Resolves the effective value of one document property (character, paragraph, table, row or cell)
 * by passing a running result through a fixed sequence of sources. The sequence runs from document
 * defaults through table styles, conditional table regions, direct table, row and cell properties,
 * paragraph and character styles and numbering, and ends with the element's own and sublist
 * properties. Each source is read by readPropField, which hands the found element and the current
 * result to a ProcessProperty callback and gets back a ProcessStatus holding the new result and an
 * allDone flag. Style inheritance is followed by getPropertyAtLevel and
 * getPropertyFromTableOverride. They either walk basedOn links from the named style toward the
 * root until a step reports done, or recurse to the root first and apply each style on the way
 * back. The integer level and region arguments given to the callback match the HIERARCHY_ and
 * TABLE_STYLE_TYPE_ constants, so a callback can tell the sources apart.
 */
using java.lang;
using net.obteren.document.element;
using net.obteren.env;

namespace net.obteren.document
{
    /// <summary>
    /// Holds only static members and nested types; the public constructor is empty, so instances
    /// carry no state.
    /// </summary>
    public class PropertyChaining : Object
    {
        /// <summary>
        /// Exposes the shared default callback typed as object; the setter casts to ProcessObject,
        /// so assigning any other type throws InvalidCastException, while null clears the shared
        /// instance.
        /// </summary>
        public static object processObject
        {
            get => PropertyChaining.processObjectInstance;
            set => PropertyChaining.processObjectInstance = (ProcessObject)value;
        }

        /// <summary>
        /// Returns the resolved value for propElement on property; propertyType must be one of the
        /// PROPERTY_ constants and defaultValue seeds the running result, which each later source
        /// may replace. outerIn is forwarded as alwaysSearchTop to every style search, selecting
        /// the top-down walk that stops at the first done result instead of the root-first
        /// recursion.
        /// </summary>
        public static object getProperty(IPropParent property, int propertyType, PropertyElement propElement,
            object defaultValue, ProcessProperty processProp, bool outerIn)
        {
            try
            {
                DocHeader docHeader = property.getDocHeader();
                // Without a document header there are no styles or defaults to consult, so only
                // the element's own fields are read, tagged with level 0, and nothing else is
                // applied.
                if (docHeader == null)
                {
                    return PropertyChaining.readPropField(property, propElement, defaultValue, processProp, 0, 0, propertyType).combinedResult;
                }
                // Document defaults come first; for table, row and cell types
                // getHeaderPropertyByType yields null, so readPropField returns the value
                // unchanged.
                defaultValue = PropertyChaining.readPropField(PropertyChaining.getHeaderPropertyByType(propertyType, docHeader), propElement, defaultValue, processProp, 0, 0, propertyType).combinedResult;

                // Toggle callbacks are treated specially in the conditional-region steps: a
                // completed region result is held in toggleResult and merged by XOR at the end
                // instead of replacing the value.
                bool isToggle = processProp is ElementChar.ProcessToggle;
                // Any of table, row and cell may be null; each step below checks the ones it
                // needs, so a lookup outside a table skips straight to the border and style steps.
                net.obteren.document.element.table.ElementTable table = property.getTable();
                net.obteren.document.element.table.ElementRow elementRow = property.getRow();
                net.obteren.document.element.table.ElementCell elementCell = property.getCell();
                if (table != null)
                {
                    bool handledByOverride = false;
                    // A row carrying an override style is searched at level 1 in place of the
                    // table's style; only if that search reports done is the table style,
                    // including all conditional regions, skipped.
                    if (elementRow != null && elementRow.getProps().getOverride() != null)
                    {
                        PropertyChaining.ProcessStatus overrideStatus;
                        // Row and cell lookups read the override style's table-level properties,
                        // not its row or cell properties; every other type reads its own group.
                        if (propertyType == PROPERTY_ROW || propertyType == PROPERTY_CELL)
                        {
                            overrideStatus = PropertyChaining.getPropertyAtLevel(docHeader, elementRow.getProps().getOverride().getStyleOrDefault(), PROPERTY_TABLE, propElement, defaultValue, processProp, 1, outerIn);
                        }
                        else
                        {
                            overrideStatus = PropertyChaining.getPropertyAtLevel(docHeader, elementRow.getProps().getOverride().getStyleOrDefault(), propertyType, propElement, defaultValue, processProp, 1, outerIn);
                        }
                        if (overrideStatus.allDone)
                        {
                            TRAP.trap();
                            defaultValue = overrideStatus.combinedResult;
                            handledByOverride = true;
                        }
                    }
                    if (!handledByOverride)
                    {
                        // For row and cell lookups the style's table properties are applied first
                        // and then, on the next step, its row or cell properties, so the more
                        // specific group is processed last.
                        if (propertyType == PROPERTY_ROW || propertyType == PROPERTY_CELL)
                        {
                            defaultValue = PropertyChaining.getPropertyAtLevel(docHeader, table.getProps().getStyleOrDefault(), PROPERTY_TABLE, propElement, defaultValue, processProp, 1, outerIn).combinedResult;
                        }
                        defaultValue = PropertyChaining.getPropertyAtLevel(docHeader, table.getProps().getStyleOrDefault(), propertyType, propElement, defaultValue, processProp, 1, outerIn).combinedResult;
                        // Conditional regions apply only when the table has table-style flags and
                        // its style resolves to a TableStyle with a region set; any other case
                        // leaves the value as it stands.
                        if (table.getProps().getTblStyleProps() != null)
                        {
                            TableStyleProps tblStyleProps = table.getProps().getTblStyleProps();
                            string styleOrDefault = table.getProps().getStyleOrDefault();
                            ParaStyle style = docHeader.getStyle(styleOrDefault);
                            TableStyle tableStyle = style as TableStyle;
                            if (tableStyle != null)
                            {
                                TableStyles tblStyles = tableStyle.getTblStyles();
                                if (tblStyles != null)
                                {
                                    // isLastRow also needs getNextPage to be null, so only the
                                    // final segment of a table split across pages can match; the
                                    // first-row test uses the full row index while the last-row
                                    // test compares the per-segment index with getNumRows.
                                    bool isFirstRow = elementRow != null && elementRow.getFullRowIndex() == 0;
                                    bool isLastRow = elementRow != null && table.getNextPage() == null && elementRow.getRowIndex() == table.getNumRows() - 1;
                                    bool isFirstCol = elementCell != null && elementCell.getColumnIndex() == 0;
                                    bool isLastCol = elementRow != null && elementCell != null && elementCell.getColumnIndex() == elementRow.getNumCells() - 1;
                                    object toggleResult = null;
                                    // PowerPoint templates apply the wholeTable region before
                                    // bands and edges; its result always replaces the value, even
                                    // for toggle callbacks.
                                    if (docHeader.isPowerPointTemplate())
                                    {
                                        PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "wholeTable", propertyType, propElement, defaultValue, processProp, 2, 0, outerIn);
                                        defaultValue = processStatus.combinedResult;
                                    }
                                    if (elementRow != null)
                                    {
                                        // A row matched by an active first-row or last-row region
                                        // is not banded, because isEdge excludes it from the band
                                        // step.
                                        bool hasFirst = tblStyleProps.isFirstRow().booleanValue() && tblStyles.getFirstRow() != null;
                                        bool hasLast = tblStyleProps.isLastRow().booleanValue() && tblStyles.getLastRow() != null;
                                        bool isEdge = (isFirstRow && hasFirst) || (isLastRow && hasLast);
                                        if (!isEdge && tblStyles.getHorzBandSize() > 0)
                                        {
                                            // When a first-row region exists, rows are counted
                                            // from the row after it, so the header does not shift
                                            // banding; even band numbers select band1. Example:
                                            // band size 1, first row present, full index 3 gives
                                            // bandIndex 2, band 2, band1Horz; band size 2, no
                                            // first row, index 3 gives band 1, band2Horz.
                                            int bandIndex = !hasFirst ? elementRow.getFullRowIndex() : (elementRow.getFullRowIndex() - 1);
                                            int bandSize = tblStyles.getHorzBandSize();
                                            int band = (bandSize == -1) ? (-bandIndex) : (bandIndex / bandSize);
                                            bool isBand1 = (band & 1) == 0;
                                            if (isBand1 && tblStyleProps.isBand1Horz())
                                            {
                                                PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "band1Horz", propertyType, propElement, defaultValue, processProp, 2, 1, outerIn);
                                                // For toggles a done result is held in toggleResult;
                                                // a later region that also completes overwrites it,
                                                // so only the last completed toggle region is merged
                                                // at the end.
                                                if (isToggle && processStatus.allDone)
                                                {
                                                    toggleResult = processStatus.combinedResult;
                                                }
                                                else
                                                {
                                                    defaultValue = processStatus.combinedResult;
                                                }
                                            }
                                            else if (!isBand1 && tblStyleProps.isBand2Horz())
                                            {
                                                PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "band2Horz", propertyType, propElement, defaultValue, processProp, 2, 3, outerIn);
                                                if (isToggle && processStatus.allDone)
                                                {
                                                    toggleResult = processStatus.combinedResult;
                                                }
                                                else
                                                {
                                                    defaultValue = processStatus.combinedResult;
                                                }
                                            }
                                        }
                                    }
                                    if (elementCell != null)
                                    {
                                        // Columns mirror the row logic using the first/last column
                                        // flags and the vertical band size. Example: vertical band
                                        // size 1 with a first-column region, column 2 gives
                                        // bandIndex 1, band 1, so band2Vert applies.
                                        bool hasFirst = tblStyleProps.isFirstCol().booleanValue() && tblStyles.getFirstCol() != null;
                                        bool hasLast = tblStyleProps.isLastCol().booleanValue() && tblStyles.getLastCol() != null;
                                        bool isEdge = (isFirstCol && hasFirst) || (isLastCol && hasLast);
                                        if (!isEdge && tblStyles.getVertBandSize() > 0)
                                        {
                                            int bandIndex = !hasFirst ? elementCell.getColumnIndex() : (elementCell.getColumnIndex() - 1);
                                            int bandSize = tblStyles.getVertBandSize();
                                            int band = (bandSize == -1) ? (-bandIndex) : (bandIndex / bandSize);
                                            bool isBand1 = (band & 1) == 0;
                                            if (isBand1 && tblStyleProps.isBand1Vert())
                                            {
                                                PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "band1Vert", propertyType, propElement, defaultValue, processProp, 2, 2, outerIn);
                                                if (isToggle && processStatus.allDone)
                                                {
                                                    toggleResult = processStatus.combinedResult;
                                                }
                                                else
                                                {
                                                    defaultValue = processStatus.combinedResult;
                                                }
                                            }
                                            else if (!isBand1 && tblStyleProps.isBand2Vert())
                                            {
                                                PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "band2Vert", propertyType, propElement, defaultValue, processProp, 2, 4, outerIn);
                                                if (isToggle && processStatus.allDone)
                                                {
                                                    toggleResult = processStatus.combinedResult;
                                                }
                                                else
                                                {
                                                    defaultValue = processStatus.combinedResult;
                                                }
                                            }
                                        }
                                    }
                                    // Edge regions come after the bands, so with the default
                                    // callback a first or last column value replaces a band value;
                                    // first column is tested first, so a one-column table gets
                                    // only firstCol.
                                    if (elementCell != null)
                                    {
                                        if (isFirstCol && tblStyleProps.isFirstCol().booleanValue())
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "firstCol", propertyType, propElement, defaultValue, processProp, 2, 5, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                        else if (isLastCol && tblStyleProps.isLastCol().booleanValue() && tblStyles.getLastCol() != null)
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "lastCol", propertyType, propElement, defaultValue, processProp, 2, 7, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                    }
                                    // Row edges follow column edges, so under the default callback
                                    // a first-row or last-row value takes precedence over a column
                                    // edge.
                                    if (elementRow != null)
                                    {
                                        if (isFirstRow && tblStyleProps.isFirstRow().booleanValue())
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "firstRow", propertyType, propElement, defaultValue, processProp, 2, 6, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                        else if (isLastRow && tblStyleProps.isLastRow().booleanValue() && tblStyles.getLastRow() != null)
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "lastRow", propertyType, propElement, defaultValue, processProp, 2, 8, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                    }
                                    // Corner regions come last, and only the first matching corner
                                    // in the order nw, ne, sw, se is applied; for example a
                                    // one-row, one-column table with all four corner flags set
                                    // gets only nwCell.
                                    if (elementRow != null && elementCell != null)
                                    {
                                        if (isFirstRow && isFirstCol && tblStyleProps.isNwCell())
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "nwCell", propertyType, propElement, defaultValue, processProp, 2, 10, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                        else if (isFirstRow && isLastCol && tblStyleProps.isNeCell())
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "neCell", propertyType, propElement, defaultValue, processProp, 2, 9, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                        else if (isLastRow && isFirstCol && tblStyleProps.isSwCell())
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "swCell", propertyType, propElement, defaultValue, processProp, 2, 12, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                        else if (isLastRow && isLastCol && tblStyleProps.isSeCell())
                                        {
                                            PropertyChaining.ProcessStatus processStatus = getPropertyFromTableOverride(docHeader, styleOrDefault, "seCell", propertyType, propElement, defaultValue, processProp, 2, 11, outerIn);
                                            if (isToggle && processStatus.allDone)
                                            {
                                                toggleResult = processStatus.combinedResult;
                                            }
                                            else
                                            {
                                                defaultValue = processStatus.combinedResult;
                                            }
                                        }
                                    }
                                    // Merges the held toggle result: with no value yet it is taken
                                    // as is, otherwise both values must be java.lang.Boolean and
                                    // are XORed, so true from a style and true from a region
                                    // yields false.
                                    if (toggleResult != null)
                                    {
                                        if (defaultValue == null)
                                        {
                                            TRAP.trap();
                                            defaultValue = toggleResult;
                                        }
                                        else
                                        {
                                            defaultValue = java.lang.Boolean.valueOf(((java.lang.Boolean)defaultValue).booleanValue() ^ ((java.lang.Boolean)toggleResult).booleanValue());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                ConditionalStyleProps rowConditionalProps = null;
                ConditionalStyleProps cellConditionalProps = null;
                TableStyle borderTableStyle = null;
                // Conditional border gating is prepared only for border callbacks on cell lookups
                // with a cell present, a style name set on the table and a style that defines
                // regions; in all other cases both conditional props stay null and
                // allowBorderOverridden returns true.
                if (processProp is BorderProperty.ProcessBorder && propertyType == PROPERTY_CELL && elementCell != null)
                {
                    string tableStyleName = table.getProps().getStyle();
                    if (tableStyleName != null)
                    {
                        borderTableStyle = (TableStyle)docHeader.getStyle(tableStyleName);
                        if (borderTableStyle != null && borderTableStyle.getTblStyles() != null)
                        {
                            rowConditionalProps = ((elementRow == null) ? null : elementRow.getProps().getConditionalStyleProps());
                            cellConditionalProps = ((elementCell == null) ? null : elementCell.getProps().getConditionalStyleProps());
                        }
                    }
                }
                // Indexes fall back to -1 when there is no row or cell; they are used only by
                // allowBorderOverridden.
                int rowIndex = (elementRow == null) ? -1 : elementRow.getRowIndex();
                int columnIndex = (elementCell == null) ? -1 : elementCell.getColumnIndex();
                // Direct table, row and cell properties apply to every type except character and
                // paragraph, in the order table, row, cell, at levels 8, 9 and 10, so the cell's
                // own setting is processed last.
                if (propertyType != PROPERTY_CHAR && propertyType != PROPERTY_PARA)
                {
                    // Table properties are gated with the row's conditional props and row
                    // properties with the cell's; each is skipped only when an applicable
                    // conditional region of the table style defines a border.
                    if (table != null && PropertyChaining.allowBorderOverridden(processProp, borderTableStyle, rowConditionalProps, table, elementCell, rowIndex, columnIndex, 9))
                    {
                        defaultValue = PropertyChaining.readPropField(table.getProps(), propElement, defaultValue, processProp, 8, 0, propertyType).combinedResult;
                    }
                    if (elementRow != null && PropertyChaining.allowBorderOverridden(processProp, borderTableStyle, cellConditionalProps, table, elementCell, rowIndex, columnIndex, 10))
                    {
                        defaultValue = PropertyChaining.readPropField(elementRow.getProps(), propElement, defaultValue, processProp, 9, 0, propertyType).combinedResult;
                    }
                    if (elementCell != null)
                    {
                        defaultValue = PropertyChaining.readPropField(elementCell.getProps(), propElement, defaultValue, processProp, 10, 0, propertyType).combinedResult;
                    }
                }
                bool numberingFirst = false;
                // When the paragraph's style is a list style or sets a list level, numbering is
                // applied before style properties so the style is processed later; otherwise
                // numbering comes after the styles.
                if (propertyType == PROPERTY_PARA)
                {
                    net.obteren.document.element.ElementPara para = property.getPara();
                    if (para != null)
                    {
                        ParaStyle paraStyle = docHeader.getStyle(para.getProps().getStyleOrDefault());
                        if (paraStyle != null)
                        {
                            numberingFirst = paraStyle.getParaProps().isList() || paraStyle.getParaProps().getListLevel() != null;
                        }
                    }
                }
                bool useSubListProps = false;
                if (propertyType == PROPERTY_CHAR || propertyType == PROPERTY_PARA)
                {
                    // Sublist bullet properties are used only for an ElementChar flagged as
                    // paragraph bullet props with a sublist present and when the element is not a
                    // list index; in that case they are read after the run properties below rather
                    // than in the numbering step.
                    if (!propElement.isListIndex() && property.isSubList())
                    {
                        useSubListProps = (property is ElementChar && ((ElementChar)property).isParaBulletProps() && property.getSubList() != null);
                    }
                }
                if (numberingFirst)
                {
                    defaultValue = PropertyChaining.applyNumberingProperties(propertyType, property, defaultValue, propElement, processProp, useSubListProps);
                    defaultValue = PropertyChaining.applyStyleProperties(docHeader, propertyType, property, defaultValue, propElement, processProp, outerIn);
                }
                else
                {
                    defaultValue = PropertyChaining.applyStyleProperties(docHeader, propertyType, property, defaultValue, propElement, processProp, outerIn);
                    defaultValue = PropertyChaining.applyNumberingProperties(propertyType, property, defaultValue, propElement, processProp, useSubListProps);
                }
                // The element's own fields are read at run-props level 7, after all styles and
                // numbering.
                defaultValue = PropertyChaining.readPropField(property, propElement, defaultValue, processProp, 7, 0, propertyType).combinedResult;
                if (useSubListProps)
                {
                    object subListProps;
                    // Character lookups read the sublist's character properties and paragraph
                    // lookups its paragraph properties.
                    if (propertyType == PROPERTY_CHAR)
                    {
                        subListProps = property.getSubList().getChar();
                    }
                    else
                    {
                        subListProps = property.getSubList().getParaProps();
                    }
                    IPropParent subListParent;
                    // The sublist object must implement IPropParent, otherwise
                    // IncompatibleClassChangeError is thrown; null leaves the value unchanged
                    // inside readPropField.
                    if (subListProps != null)
                    {
                        subListParent = subListProps as IPropParent;
                        if (subListParent == null)
                        {
                            throw new IncompatibleClassChangeError();
                        }
                    }
                    else
                    {
                        subListParent = null;
                    }
                    // Read at numbering-list level 3, but as the last step, so these bullet
                    // properties are processed after the element's own fields.
                    defaultValue = readPropField(subListParent, propElement, defaultValue, processProp, 3, 0, propertyType).combinedResult;
                }
                return defaultValue;
            }
            catch (NoSuchFieldException)
            {
                // These exceptions return the value accumulated so far, not the caller's original
                // default, because defaultValue is reassigned after every step.
                TRAP.trap();
                return defaultValue;
            }
            catch (IllegalAccessException)
            {
                TRAP.trap();
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads one source: a null source, or a source where propElement finds nothing, returns
        /// the result unchanged and not done; otherwise the callback decides the new result and
        /// whether a search may stop. type is the hierarchy level and level the table region code,
        /// both passed through to the callback.
        /// </summary>
        private static PropertyChaining.ProcessStatus readPropField(IPropParent property, PropertyElement propElement,
            object combinedResult, PropertyChaining.ProcessProperty processObject, int type, int level, int propertyType)
        {
            if (property == null)
            {
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            object element = propElement.getElement(property);
            if (element != null)
            {
                return processObject.process(combinedResult, element, type, level, propertyType);
            }
            return new PropertyChaining.ProcessStatus(combinedResult, false);
        }

        /// <summary>
        /// Only character and paragraph types have document-wide defaults; any other type returns
        /// null, which readPropField treats as an absent source.
        /// </summary>
        private static IPropParent getHeaderPropertyByType(int propertyType, DocHeader docHeader)
        {
            if (propertyType == PROPERTY_CHAR)
            {
                return docHeader.getCharProps();
            }
            if (propertyType == PROPERTY_PARA)
            {
                return docHeader.getParaProps();
            }
            return null;
        }

        /// <summary>
        /// Follows a style's basedOn chain at the given level. With alwaysSearchTop it starts at
        /// stype and walks toward the root, returning as soon as one step is done. Otherwise it
        /// recurses to the root first and reads each style on the way back, unless a base step
        /// already reported done. A null name, an unknown name or an ignored parent name ends the
        /// chain.
        /// </summary>
        private static PropertyChaining.ProcessStatus getPropertyAtLevel(DocHeader docHeader, string stype,
            int propertyType, PropertyElement propElement, object combinedResult, PropertyChaining.ProcessProperty processObject,
            int level, bool alwaysSearchTop)
        {
            ParaStyle style;
            if (alwaysSearchTop)
            {
                while (true)
                {
                    if (stype == null)
                    {
                        break;
                    }
                    style = docHeader.getStyle(stype);
                    if (style == null)
                    {
                        break;
                    }
                    // Any result from this step is kept even when not done, so the next parent in
                    // the chain receives it as its starting value.
                    PropertyChaining.ProcessStatus processStatus = PropertyChaining.readPropField(PropertyChaining.getStylePropertyByType(propertyType, style), propElement, combinedResult, processObject, level, 0, propertyType);
                    combinedResult = processStatus.combinedResult;
                    if (processStatus.allDone)
                    {
                        return processStatus;
                    }
                    stype = PropertyChaining.getBasedOnSkipIgnored(style);
                }
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            // In the recursive mode the starting name itself is checked against the ignored list,
            // whereas the top-down loop only skips ignored names reached through basedOn.
            if (PropertyChaining.IsIgnoredStyleName(stype))
            {
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            style = docHeader.getStyle(stype);
            if (style == null)
            {
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            stype = PropertyChaining.getBasedOnSkipIgnored(style);
            if (stype != null)
            {
                // The base is resolved first; a done base result is returned as is and this style
                // is not read, so with the default callback the style nearest the root that has
                // the value is the one returned.
                PropertyChaining.ProcessStatus baseStatus = PropertyChaining.getPropertyAtLevel(docHeader, stype, propertyType, propElement, combinedResult, processObject, level, false);
                if (baseStatus.allDone)
                {
                    TRAP.trap();
                    return baseStatus;
                }
                combinedResult = baseStatus.combinedResult;
            }
            return PropertyChaining.readPropField(PropertyChaining.getStylePropertyByType(propertyType, style), propElement, combinedResult, processObject, level, 0, propertyType);
        }

        /// <summary>
        /// Same two search modes as getPropertyAtLevel, but for one named conditional region of a
        /// table style; propTypeField and tableStyleFieldType are forwarded as the hierarchy level
        /// and region code.
        /// </summary>
        private static PropertyChaining.ProcessStatus getPropertyFromTableOverride(DocHeader docHeader, string tableStyleName,
            string tableStyleType, int propertyType, PropertyElement propElement, object combinedResult,
            PropertyChaining.ProcessProperty processObject, int propTypeField, int tableStyleFieldType,
            bool alwaysSearchTop)
        {
            ParaStyle style;
            TableStyle tableStyle;
            if (alwaysSearchTop)
            {
                while (true)
                {
                    if (tableStyleName == null)
                    {
                        break;
                    }
                    style = docHeader.getStyle(tableStyleName);
                    // A style that is not a TableStyle ends the search in either mode.
                    if (!(style is TableStyle))
                    {
                        break;
                    }
                    tableStyle = (TableStyle)style;
                    // In the top-down mode a style without regions, or without the requested
                    // region, is passed over toward its base rather than ending the walk.
                    if (tableStyle.getTblStyles() == null)
                    {
                        tableStyleName = PropertyChaining.getBasedOnSkipIgnored(style);
                    }
                    else
                    {
                        TableStyle region = tableStyle.getTblStyles().getTableStyle(tableStyleType);
                        if (region == null)
                        {
                            tableStyleName = PropertyChaining.getBasedOnSkipIgnored(style);
                        }
                        else
                        {
                            // The region is itself a TableStyle, so getStylePropertyByType selects
                            // its table, row, cell, paragraph or run group for the requested type.
                            PropertyChaining.ProcessStatus processStatus = PropertyChaining.readPropField(PropertyChaining.getStylePropertyByType(propertyType, region), propElement, combinedResult, processObject, propTypeField, tableStyleFieldType, propertyType);
                            combinedResult = processStatus.combinedResult;
                            if (processStatus.allDone)
                            {
                                return processStatus;
                            }
                            tableStyleName = PropertyChaining.getBasedOnSkipIgnored(style);
                        }
                    }
                }
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            if (PropertyChaining.IsIgnoredStyleName(tableStyleName))
            {
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            style = docHeader.getStyle(tableStyleName);
            if (!(style is TableStyle))
            {
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            tableStyle = (TableStyle)style;
            if (PropertyChaining.getBasedOnSkipIgnored(style) != null)
            {
                // The base chain's region is resolved before this style's own; a done base result
                // is returned without reading this style.
                PropertyChaining.ProcessStatus baseStatus = PropertyChaining.getPropertyFromTableOverride(docHeader, PropertyChaining.getBasedOnSkipIgnored(style), tableStyleType, propertyType, propElement, combinedResult, processObject, propTypeField, tableStyleFieldType, false);
                if (baseStatus.allDone)
                {
                    TRAP.trap();
                    return baseStatus;
                }
                combinedResult = baseStatus.combinedResult;
            }
            // A style without regions or without this region contributes nothing, but still
            // returns whatever its bases produced.
            if (tableStyle.getTblStyles() == null)
            {
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }

            TableStyle regionStyle = tableStyle.getTblStyles().getTableStyle(tableStyleType);
            if (regionStyle == null)
            {
                return new PropertyChaining.ProcessStatus(combinedResult, false);
            }
            return PropertyChaining.readPropField(PropertyChaining.getStylePropertyByType(propertyType, regionStyle), propElement, combinedResult, processObject, propTypeField, tableStyleFieldType, propertyType);
        }

        /// <summary>
        /// Returns false only for border callbacks when an applicable conditional region of the
        /// table style defines a border, in which case getProperty skips the direct table or row
        /// properties. It returns true at once when there are no conditional props, the callback is
        /// not a border one, or the cell's own border is set to none.
        /// </summary>
        private static bool allowBorderOverridden(PropertyChaining.ProcessProperty processProp, TableStyle tableStyle,
            BaseStyleProps conditionalStyleProps, net.obteren.document.element.table.ElementTable table,
            net.obteren.document.element.table.ElementCell cell, int rowIndex, int columnIndex, int type)
        {
            if (conditionalStyleProps == null || !(processProp is BorderProperty.ProcessBorder))
            {
                return true;
            }
            BorderProperty cellBorder = (cell == null) ? null : cell.getProps().getBorder();
            if (cellBorder != null && cellBorder.isNone())
            {
                return true;
            }
            // Candidates are checked in order first/last row, band1Horz, band2Vert, then
            // first/last column for type 10, and each later match overwrites overrideStyle. Row
            // and band candidates are taken whether or not they define a border, so a first-row
            // region with a border followed by a band1Horz region without one returns true.
            TableStyle overrideStyle = null;
            TableStyle candidate;
            if (rowIndex == 0 && conditionalStyleProps.isFirstRow().booleanValue())
            {
                candidate = tableStyle.getTblStyles().getTableStyle(TableStyles.TYPE_FIRST_ROW);
                if (candidate != null)
                {
                    overrideStyle = candidate;
                }
            }
            else if (rowIndex == table.getNumRows() - 1 && conditionalStyleProps.isLastRow().booleanValue())
            {
                candidate = tableStyle.getTblStyles().getTableStyle(TableStyles.TYPE_LAST_ROW);
                if (candidate != null)
                {
                    overrideStyle = candidate;
                }
            }
            if (conditionalStyleProps.isBand1Horz())
            {
                candidate = tableStyle.getTblStyles().getTableStyle(TableStyles.TYPE_BAND_1_HORZ);
                if (candidate != null)
                {
                    overrideStyle = candidate;
                }
            }
            if (conditionalStyleProps.isBand2Vert())
            {
                candidate = tableStyle.getTblStyles().getTableStyle(TableStyles.TYPE_BAND_2_VERT);
                if (candidate != null)
                {
                    overrideStyle = candidate;
                }
            }
            // Column regions are considered only for type 10, which getProperty passes when
            // deciding whether the row's own properties apply.
            if (type == 10)
            {
                if (columnIndex == 0 && conditionalStyleProps.isFirstCol().booleanValue())
                {
                    candidate = tableStyle.getTblStyles().getTableStyle(TableStyles.TYPE_FIRST_COL);
                    if (candidate != null && candidate.getTableProps().getBorder() != null)
                    {
                        overrideStyle = candidate;
                    }
                }
                else if (columnIndex == table.getNumCells() - 1 && conditionalStyleProps.isLastCol().booleanValue())
                {
                    candidate = tableStyle.getTblStyles().getTableStyle(TableStyles.TYPE_LAST_COL);
                    if (candidate != null && candidate.getTableProps().getBorder() != null)
                    {
                        overrideStyle = candidate;
                    }
                }
            }
            // No applicable region, or a chosen region without a border, lets the direct
            // properties apply.
            return overrideStyle == null || overrideStyle.getTableProps().getBorder() == null;
        }

        /// <summary>
        /// For char and para types, reads the sublist's character or paragraph properties at
        /// numbering-list level 3 when the element has a sublist and is not a list index.
        /// alwaysSearchTop receives useSubListProps from getProperty; when true the step is
        /// skipped, because getProperty reads the same props after the run properties.
        /// </summary>
        private static object applyNumberingProperties(int propertyType, IPropParent property, object combinedResult,
            PropertyElement propElement, PropertyChaining.ProcessProperty processProp, bool alwaysSearchTop)
        {
            if (propertyType == PROPERTY_CHAR || propertyType == PROPERTY_PARA)
            {
                if (!propElement.isListIndex() && property.isSubList() && !alwaysSearchTop)
                {
                    ParaSubList subList = property.getSubList();
                    if (subList != null)
                    {
                        object subListProps;
                        if (propertyType == PROPERTY_CHAR)
                        {
                            subListProps = subList.getChar();
                        }
                        else
                        {
                            subListProps = subList.getParaProps();
                        }
                        IPropParent subListParent;
                        if (subListProps != null)
                        {
                            subListParent = (subListProps as IPropParent);
                            if (subListParent == null)
                            {
                                throw new IncompatibleClassChangeError();
                            }
                        }
                        else
                        {
                            subListParent = null;
                        }

                        combinedResult = PropertyChaining.readPropField(subListParent, propElement, combinedResult, processProp, 3, 0, propertyType).combinedResult;
                    }
                }
            }
            return combinedResult;
        }

        /// <summary>
        /// For char and para types, applies the containing paragraph's style at level 5, then the
        /// element's own style at level 6 for characters or 5 for paragraphs, so the element's
        /// style is processed last; other types pass through unchanged.
        /// </summary>
        private static object applyStyleProperties(DocHeader docHeader, int propertyType, IPropParent property,
            object combinedResult, PropertyElement propElement, PropertyChaining.ProcessProperty processProp,
            bool alwaysSearchTop)
        {
            if (propertyType == PROPERTY_CHAR || propertyType == PROPERTY_PARA)
            {
                net.obteren.document.element.ElementPara para = property.getPara();
                if (para != null)
                {
                    // Elements without a containing paragraph skip this step and use only their
                    // own style.
                    combinedResult = PropertyChaining.getPropertyAtLevel(docHeader, para.getProps().getStyleOrDefault(), propertyType, propElement, combinedResult, processProp, 5, alwaysSearchTop).combinedResult;
                }
                combinedResult = PropertyChaining.getPropertyAtLevel(docHeader, property.getStyleOrDefault(), propertyType, propElement, combinedResult, processProp, (propertyType != PROPERTY_CHAR) ? 5 : 6, alwaysSearchTop).combinedResult;
            }
            return combinedResult;
        }

        /// <summary>
        /// Picks a style's property group for a type; table, row and cell types require a
        /// TableStyle, otherwise the cast throws InvalidCastException, and any other type code
        /// throws IllegalArgumentException.
        /// </summary>
        private static IPropParent getStylePropertyByType(int propertyType, ParaStyle style)
        {
            switch (propertyType)
            {
                case PROPERTY_CHAR:
                    return style.getRunProps();
                case PROPERTY_PARA:
                    return style.getParaProps();
                case PROPERTY_TABLE:
                    {
                        return ((TableStyle)style).getTableProps();
                    }
                case PROPERTY_ROW:
                    {
                        return ((TableStyle)style).getRowProps();
                    }
                case PROPERTY_CELL:
                    {
                        return ((TableStyle)style).getCellProps();
                    }
            }
            string text = "unknown type " + propertyType;

            throw new IllegalArgumentException(text);
        }

        /// <summary>
        /// Returns the parent style name, or null when it is one of the ignored names, which ends
        /// every basedOn walk at that point.
        /// </summary>
        private static string getBasedOnSkipIgnored(ParaStyle style)
        {
            string basedOn = style.getBasedOn();
            return PropertyChaining.IsIgnoredStyleName(basedOn) ? null : basedOn;
        }

        /// <summary>
        /// These three names count as no style, both as a start name in the recursive searches and
        /// as any parent name; null is not among them.
        /// </summary>
        private static bool IsIgnoredStyleName(string styleName)
        {
            return "NoList".Equals(styleName) || "DefaultParagraphFont".Equals(styleName) ||
                   "TableNormal".Equals(styleName);
        }

        /// <summary>
        /// Property type codes used as propertyType throughout; row and cell lookups also consult
        /// table-level style properties.
        /// </summary>
        public const int PROPERTY_CHAR = 1;

        public const int PROPERTY_PARA = 2;

        public const int PROPERTY_TABLE = 3;

        public const int PROPERTY_ROW = 4;

        public const int PROPERTY_CELL = 5;

        /// <summary>
        /// Shared default callback, created by the static constructor and replaceable through
        /// processObject.
        /// </summary>
        internal static PropertyChaining.ProcessObject processObjectInstance;

        static PropertyChaining()
        {
            PropertyChaining.processObjectInstance = new PropertyChaining.ProcessObject();
        }

        public PropertyChaining()
        {
        }

        /// <summary>
        /// Callback that combines a found value with the running result; readPropField passes the
        /// current result, the found element, the hierarchy level, the table region code and the
        /// property type, in that order.
        /// </summary>
        public interface ProcessProperty
        {
            PropertyChaining.ProcessStatus process(object obj1, object obj2, int i1, int i2, int i3);

            public static class __Fields
            {
                /// <summary>
                /// Hierarchy level codes passed as the callback's third argument; getProperty
                /// passes them as literal numbers, for example 5 for paragraph styles and 10 for
                /// cell properties.
                /// </summary>
                public const int HIERARCHY_DOC_DEFAULTS = 0;

                public const int HIERARCHY_TABLE_STYLE = 1;

                public const int HIERARCHY_TABLE_STYLE_OVERRIDE = 2;

                public const int HIERARCHY_NUMBERING_LIST = 3;

                public const int HIERARCHY_NUMBERING_STYLE = 4;

                public const int HIERARCHY_PARAGRAPH_STYLE = 5;

                public const int HIERARCHY_CHARACTER_STYLE = 6;

                public const int HIERARCHY_RUN_PROPS = 7;

                public const int HIERARCHY_TABLE_PROPS = 8;

                public const int HIERARCHY_ROW_PROPS = 9;

                public const int HIERARCHY_CELL_PROPS = 10;

                /// <summary>
                /// Region codes passed as the callback's fourth argument; they match the numbers
                /// getProperty passes with each region name, for example 1 with band1Horz and 10
                /// with nwCell.
                /// </summary>
                public const int TABLE_STYLE_TYPE_NONE = 0;

                public const int TABLE_STYLE_TYPE_BAND_1_HORIZ = 1;

                public const int TABLE_STYLE_TYPE_BAND_1_VERT = 2;

                public const int TABLE_STYLE_TYPE_BAND_2_HORIZ = 3;

                public const int TABLE_STYLE_TYPE_BAND_2_VERT = 4;

                public const int TABLE_STYLE_TYPE_FIRST_COL = 5;

                public const int TABLE_STYLE_TYPE_FIRST_ROW = 6;

                public const int TABLE_STYLE_TYPE_LAST_COL = 7;

                public const int TABLE_STYLE_TYPE_LAST_ROW = 8;

                public const int TABLE_STYLE_TYPE_NE_CELL = 9;

                public const int TABLE_STYLE_TYPE_NW_CELL = 10;

                public const int TABLE_STYLE_TYPE_SE_CELL = 11;

                public const int TABLE_STYLE_TYPE_SW_CELL = 12;
            }
        }

        /// <summary>
        /// Result of one step: combinedResult is the value so far, and allDone, when true, stops
        /// the style searches; getProperty consults allDone only for the row override and for
        /// toggle regions.
        /// </summary>
        public class ProcessStatus : Object
        {
            public ProcessStatus(object combinedResult, bool allDone)
            {
                this.combinedResult = combinedResult;
                this.allDone = allDone;
            }

            public object combinedResult;

            public bool allDone;
        }

        /// <summary>
        /// Default callback: ignores the previous result and returns the found element with allDone
        /// set, so in getProperty's sequence the last source read wins, and in a top-down style
        /// search the first style that has the value wins.
        /// </summary>
        internal class ProcessObject : Object, ProcessProperty
        {
            internal ProcessObject()
            {
            }

            public virtual PropertyChaining.ProcessStatus process(object obj1, object obj2, int i1, int i2, int i3)
            {
                return new PropertyChaining.ProcessStatus(obj2, true);
            }
        }
    }
}
