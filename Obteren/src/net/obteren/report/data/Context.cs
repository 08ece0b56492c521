using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.report.data.logic;
using net.obteren.tags;
using net.obteren.util.enums;

namespace net.obteren.report.data
{
    /// <summary>
    /// The context for the ProcessReport context.
    /// </summary>
    public interface Context : DataContext
    {
        /// <summary>
        /// Top handler of the table expansion stack; see getTableForEachExpansionHandlers.
        /// </summary>
        net.obteren.report.data.expansion.TableForEachExpansionHandler getCurrentTableForEachExpansionHandler();

        /// <summary>
        /// Handle the passed Element. 
        /// <suggestion>
        /// After handling the element,
        /// the context could stop the RowElementIterator from throwing
        /// an EndOfRow to indicate the end of a row/do over the same row
        /// etc.
        /// </suggestion>
        /// </summary>
        /// <param name="e"> Possibly null Element to examine. </param>
        /// <param name="di"> Must be a RowElementIterator. </param>
        /// <returns> null, dri or the new incremented RowElementIterator. </returns>
        /// <exception cref="DataSourceException"> </exception>
        /// <exception cref="java.io.IOException"> </exception>
        /// <exception cref="OutputLimitationException"> </exception>
        /// <exception cref="TagException"> </exception>
        /// <exception cref="net.obteren.format.TemplateParseException"> </exception>
        /// <exception cref="InvalidImportException"> </exception>
        /// <exception cref="net.obteren.report.data.exception.TableForEachExpansionHandlerException"> </exception>
        DocIterator handle(Element e, DocIterator di);

        /// <returns> the Map of DataSourceProviders that are managing data sources for Expands and ForEaches. </returns>
        java.util.Map getDataProviders();

        /// <summary>
        /// Turns output suppression on or off; isSkip then tells whether a given element is
        /// suppressed.
        /// </summary>
        void setSkip(bool b);

        /// <param name="e"> check if we are currently suppressing the element you pass (from outputting). </param>
        /// <returns> true if the passed element should be not be output. </returns>
        bool isSkip(Element e);

        /// <summary>
        /// True while output is skipped until the next ForEach.
        /// </summary>
        bool isSkipTillForeach();

        /// <summary>
        /// Push a scope onto the scope stack.
        /// </summary>
        void pushScope();

        /// <returns> the current Scope which is on the top of the scope stack. </returns>
        Scope scope();

        /// <summary>
        /// Pop a scope off the scope stack (will complain if the stack is empty).
        /// </summary>
        /// <returns> the current Scope which was on the top of the scope stack. </returns>
        Scope popScope();

        /// <returns> the Scope at the top of the scope stack (won't remove it from stack) </returns>
        Scope peekScope();

        /// <summary>
        /// Handle the case where we are removing a Scope that is part of ExpansionGroup.
        /// Note that Scopes for ForEach's also call this.
        /// </summary>
        /// <param name="s"> the Scope we are removing </param>
        /// <returns> true after success </returns>
        bool removeScope(Scope s);

        /// <param name="b"> set to true if the current scope causes the whole row scope to be skipped. </param>
        void setOnSkipRow(bool b);

        /// <summary>
        /// This string gets passed to the Context when we want to delay
        /// as the processing of a OpenXML row without the Context
        /// actually incrementing it. Currently (29 June, 2019) used for the "EmptyColumnExpandWithOutputOption"
        /// which can conditionally remove a Table's whole column, based on its content.
        /// </summary>
        /// <param name="lb"> is the name of the pulling object LogicBlock </param>
        /// <param name="b"> Has a value of true if the process should be delayed. </param>
        void setDelayEndLogicBlockTillRowEnd(LogicBlock lb, bool b);

        /// <summary>
        /// This gets the value from the delay map if the processing of
        /// a OpenXML row should be delayed. Currently (29 June, 2019) used for the "EmptyColumnExpandWithOutputOption"
        /// which can conditionally remove a Table's whole column, based on its content.
        /// </summary>
        /// <param name="lb"> is the name of the pulling object LogicBlock. </param>
        /// <returns> true if the processing should be delayed (overridden for this map). </returns>
        bool isDelayEndLogicBlockTillRowEnd(LogicBlock lb);

        /// <summary>
        /// The scope tells us everything we need to know about the current doc iterator position.
        /// We have to loop to find the topmost scope that pertains, which we should then add info to.
        /// </summary>
        /// <param name="s"> A scope that we want to search down from, current pageout state is important to searching.
        /// (Don't want to save and restore?) </param>
        /// <returns> true if the scope is on a skipped row. </returns>
        bool isOnSkipRow(Scope s);

        /// <param name="lg"> Any LogicGroup A.K.A. any real tag </param>
        /// <returns> the scope if it's top scope is the given LogicGroup. </returns>
        Scope getScopeForLogicGroup(LogicGroup lg);

        /// <summary>
        /// Don't process e when we hit it. 
        /// Remove it as we walk back (used to delete multiple row/column elements expanded by one field).
        /// </summary>
        /// <param name="e"> Pending removal element. </param>
        void pendingRemoval(Element e);

        /// <summary>
        /// Unmark something for removal if we don't remove it after all (used to delete last column if there are others).
        /// </summary>
        /// <param name="e"> Unmark for removal element. </param>
        void unmarkRemoval(Element e);

        /// <summary>
        /// Used to track when every cell in a row is empty. If so, the code which stops processing delayed parts of
        /// the template when a column is going to be removed will also remove the row.
        /// </summary>
        void setAllExpandsInRowAreEmpty(bool b);

        /// <summary>
        /// Read back after a row is finished to decide whether the whole row should be removed.
        /// </summary>
        bool isAllExpandsInRowAreEmpty();

        /// <summary>
        /// Add the rows deleted because all expands in one row are empty.
        /// </summary>
        void addRemovedRow(int i);

        /// <returns> All the removed rows in this line of processing. </returns>
        java.util.Set getRemovedRows();

        /// <summary>
        /// Clear all the removed rows in this line of processing. </summary>
        void clearRemovedRows();

        /// <summary>
        /// How Expand output is written as text.
        /// </summary>
        TextModeSetting getExpandOutText();

        /// <summary>
        /// Merges the output of ForEach blocks.
        /// </summary>
        ForEachMergeHandler getForEachMergeHandler();

        /// <exception cref="DataSourceException"> </exception>
        /// <exception cref="TagException"> </exception>
        string pseudoOutValue(string str1, string str2);

        /// <summary>
        /// pushTableForEachExpansionHandler adds to this stack, and the popping of it can be
        /// delayed until the row ends.
        /// </summary>
        java.util.Stack getTableForEachExpansionHandlers();

        /// <summary>
        /// The pushed handler becomes the one returned by getCurrentTableForEachExpansionHandler.
        /// </summary>
        void pushTableForEachExpansionHandler(net.obteren.report.data.expansion.TableForEachExpansionHandler tfeeh);

        /// <returns> the current Stack of LogicHandlers </returns>
        java.util.Stack getLogicHandlers();

        /// <summary>
        /// This gets used when encountering an "IF" LogicBlock.
        /// </summary>
        /// <param name="lh"> Will supply specific IFBlock information to the stack. </param>
        void pushLogicHandler(LogicHandler lh);

        /// <summary>
        /// The current LogicHandler represents the top of the stack (last pushed and not yet popped).
        /// </summary>
        /// <returns> the current LogicHandler or null if the stack is empty </returns>
        LogicHandler getCurrentLogicHandler();

        /// <summary>
        /// This gets use to delay the processing of an OpenXML row from being incremented if an
        /// EmptyColumnExpand field tells us that we should remove a whole column of a table when
        /// the rest of the column content has no output.
        /// </summary>
        /// <param name="di"> row iterator </param>
        void setCurrentRowIt(DocIterator di, int i);

        /// <returns> the current row iterator. </returns>
        DocIterator getCurrentRowIt(int i);

        /// <summary>
        /// This gets use to delay the processing of an OpenXML row from being incremented if an
        /// EmptyColumnExpand field tells us that we should remove a whole column of a table when
        /// the rest of the column content has no output.
        /// </summary>
        /// <param name="feg"> </param>
        void setEndForEachRowExpandRowGroup(net.obteren.report.data.expansion.ForEachGroup feg);

        /// <returns> EndForEach RowExpand List of Rows </returns>
        net.obteren.report.data.expansion.ForEachGroup getEndForEachRowExpandRowGroup();

        /// <summary>
        /// This gets use to delay the processing of an OpenXML row from being incremented if an
        /// EmptyColumnExpand field tells us that we should remove a whole column of a table when
        /// the rest of the column content has no output.
        /// </summary>
        /// <param name="b"> Has a value of true if the process should be delayed. </param>
        void setEndForEachColumnExpandCol(bool b);

        /// <returns> true if the processing of a OpenXML row should be delayed. 
        /// during the processing of an EndForEach ColumnExpand field </returns>
        bool isEndForEachColumnExpandCol();

        /// <summary>
        /// Sets the delay value for the tableForEachExpansionHandler. (t/f)
        /// </summary>
        /// <param name="b"> true if the processing should be delayed (table expansion handler stack pop()). </param>
        void setDelayTableExpansionHandlerPopTillRowEnd(bool b, int i);

        /// <summary>
        /// Returns the delay flag and row index set by setDelayTableExpansionHandlerPopTillRowEnd,
        /// as a pair.
        /// </summary>
        net.obteren.util.TwoTuple getDelayTableExpansionHandlerPopTillRow();

        /// <summary>
        /// These gets use to delay the processing of an OpenXML row from being incremented if an
        /// EmptyColumnExpand field tells us that we should remove a whole column of a table when
        /// the rest of the column content has no output.
        /// </summary>
        /// <param name="b"> Has a value of true if in "EmptyColumnExpandWithContentMode". </param>
        void setEmptyColumnExpandWithContentMode(bool b);

        /// <summary>
        /// Read together with the column-removal delay flags above.
        /// </summary>
        bool isEmptyColumnExpandWithContentMode();

        /// <summary>
        /// Handles tags that appear more than once.
        /// </summary>
        DuplicateTagHandler getDuplicateTagHandler();

        Scope getForeachScope(ForEachTag tag);

        Scope getEndForeachScope(EndForEachTag tag);

        ForEachTag getSkipTillForeachTag();

        void setSkipTillForeach(ForEachTag foreachTag);

        net.obteren.document.element.table.ElementCell getSkipCell();

        void setSkipCell(net.obteren.document.element.table.ElementCell cell);

        ElementSection getSection();

        void setSection(ElementSection sect);

        void setBookmark(ElementMark mark);

        CellMerger getCellMerger(net.obteren.document.element.table.ElementTable table);

        CellMerger addCellMerger(net.obteren.document.element.table.ElementTable table);

        CellMerger removeCellMerger(net.obteren.document.element.table.ElementTable table);

        void restoreCellMerger(net.obteren.document.element.table.ElementTable table, CellMerger merger);

        net.obteren.report.data.expansion.ForEachGroup currentColumnExpansion(int row, int col, net.obteren.document.element.table.ElementCell destCell);

        void finishTable(net.obteren.document.element.table.ElementTable srcTable);
    }
}
