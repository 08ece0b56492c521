using System;
using System.Collections.Generic;
using System.Linq;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.report.data.exception;
using net.obteren.report.data.logic;
using net.obteren.tags;
using net.obteren.util.datastructure;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.report.data.expansion {
    /// <summary>
    /// This class will store the structure of the foreach tags contained inside of a table using a tree.
    ///
    /// It will account for the children of the foreach tags being in a different cell or outside of the current
    /// table.
    /// </summary>
    public partial class TableForEachExpansionHandler : Object {
        /// <summary>
        /// This holds the JVM assertion status of the class. The AssertionError checks below run
        /// only when assertions are enabled.
        /// </summary>
        internal static readonly bool assertionsDisabled = !((java.lang.Class)typeof(TableForEachExpansionHandler)).desiredAssertionStatus();

        private static Logger log = Logger.getLogger(typeof(TableForEachExpansionHandler));

        /**
         * The tree structure of the foreach groups in the table.
         */
        private Tree forEachGroupTree;

        /**
         * The source table of the groups.
         */
        private readonly ElementTable srcTable;

        /**
         * The context of the main report.
         */
        private Context ctx;

        /**
         * The body state handler of the main report;
         */
        private BodyStateHandler bodyStateHandler;

        private ForEachBreakHandler forEachBreakHandler;

        private RowExpansionMode rowExpansionMode;

        internal enum EmptyColumnExpandState {
            FULLY_EMPTY,
            EMPTY_WITH_CONTENT
        }

        public TableForEachExpansionHandler(ElementTable table, NodeHandler nodeHandler) {
            srcTable = table;
            ctx = nodeHandler.getContext();
            bodyStateHandler = nodeHandler.getBodyStateHandler();
            forEachBreakHandler = nodeHandler.getForEachBreakHandler();
            forEachGroupTree = new Tree(new ForEachGroup());
            // The row expansion mode is fixed per handler, based on whether the destination is an
            // Excel template. It decides column validation and whether row-legacy groups may
            // expand to the right.
            rowExpansionMode = ctx.getDestHeader().isExcelTemplate() ? RowExpansionMode.ANY_COLUMN : RowExpansionMode.FIRST_COLUMN;
        }


        /// <summary>
        /// These constructors leave ctx, the body state handler and the break handler null. They
        /// are only fit for building and validating groups. Runtime callbacks would dereference the
        /// null fields.
        /// </summary>
        public TableForEachExpansionHandler(ElementTable table) {
            srcTable = table;
            ctx = null;
            bodyStateHandler = null;
            forEachBreakHandler = null;
            forEachGroupTree = new Tree(new ForEachGroup());
            rowExpansionMode = RowExpansionMode.FIRST_COLUMN;
        }

        public TableForEachExpansionHandler(ElementTable table, RowExpansionMode rowExpansionMode) {
            srcTable = table;
            ctx = null;
            bodyStateHandler = null;
            forEachBreakHandler = null;
            forEachGroupTree = new Tree(new ForEachGroup());
            this.rowExpansionMode = rowExpansionMode;
        }

        /**
         * Setup foreach groups for table.
         */
        public virtual void onTableStart() {
            // The tree must be built before validation, because every check walks
            // forEachGroupTree.
            buildGroups();
            validateGroups();
        }

        /// <summary>
        ///  Called when a foreach tag is encountered.
        /// </summary>
        ///
        /// <param name="tag">       foreach tag</param>
        /// <param name="currentIt"> DocIterator used to keep track of the source document body's position</param>
        /// <param name="nodeStack"> contains variables to be tracked</param>
        public virtual bool onForEachStart(ForEachTag tag, DocIterator currentIt, NodeStack nodeStack) {
            // An unknown tag throws error 102 instead of returning null.
            ForEachGroup group = requireGroupForStart(tag);

            // The destination table is flagged before iterating. This happens even when the
            // foreach turns out to have no data.
            markExpansionTypeOnTable(group);
            group.start();

            bool isBlockEmpty = group.onForEachStart(currentIt, nodeStack);

            // A false result from the group means it has no data for this pass. It is then handled
            // as completely empty, or as an empty column expansion.
            if (!isBlockEmpty) {
                handleStartWithNoData(group, currentIt, tag);
            }

            return isBlockEmpty;
        }

        /// <summary>
        /// The tags of a cell (as the cell lists them) in a list of this class.
        /// </summary>
        private static List<BaseTag> toTagList(java.util.List tags) {
            List<BaseTag> list = new List<BaseTag>(tags.size());
            for (java.util.Iterator it = tags.iterator(); it.hasNext();) {
                list.Add((BaseTag)it.next());
            }
            return list;
        }

        public virtual ForEachGroup findGroupWithForeach(ForEachTag tag) {
            TreeNode root = forEachGroupTree.getRoot();
            return findGroupWithTagHelper(tag, root);
        }

        public virtual BodyStateHandler getBodyStateHandler() {
            return bodyStateHandler;
        }

        public virtual Tree getForEachGroupTree() {
            return forEachGroupTree;
        }

        /// <summary>
        ///  Called when an endForEach tag is encountered.
        /// </summary>
        ///
        /// <param name="tag">       endForEach tag</param>
        /// <param name="currentIt"> DocIterator used to keep track of the source document body's position</param>
        /// <returns> false to process the body as normal or true if the &lt;minusword:foreach&gt; section is to be
        ///            repeated (which will have been setup by the tag)</returns>
        public virtual bool onForEachEnd(EndForEachTag tag, DocIterator currentIt, NodeStack nodeStack) {
            ForEachGroup group = requireGroupForEnd(tag);

            bool isBlockFinished = group.onForEachEnd(bodyStateHandler, currentIt, nodeStack);

            // An unfinished block returns false, so the body is processed normally. For ROW_BLOCK
            // and COLUMN groups, the table handler pop may also be delayed until the row ends.
            if (!isBlockFinished) {
                return handleGroupCompletion(group);
            }

            // A sheet-breaking group that has already iterated keeps its bounds. resetForNewSheet
            // rebases them instead. Groups closing outside the table have no table bounds to move.
            if (shouldSkipBoundsUpdate(group) || group.isOutsideOfTable()) {
                return true;
            }

            updateBoundsForNextIteration(group);
            return true;
        }

        /// <summary>
        ///  Determines if the specified foreach group is valid for the given search criteria and returns it, otherwise returns null.
        /// </summary>
        public virtual ForEachGroup determineForEachGroup(ExpansionGroupSearchCriteria searchCriteria) {
            return determineForEachGroupHelper(forEachGroupTree.getRoot(), searchCriteria);
        }

        /// <summary>
        /// Walks up from the given group through its parents and returns the first column group that is still
        /// expanding or is completely empty, or null if there is none.
        /// </summary>
        public virtual ForEachGroup determineIfInColumnExpansionAndReturnGroup(ForEachGroup currGroup) {
            // A finished but completely empty column group still counts as in column expansion,
            // because its placeholder cell is still being emitted.
            if (currGroup.getType() == ForEachGroupType.COLUMN) {
                if (!currGroup.isFinished() || currGroup.isCompletelyEmpty()) {
                    return currGroup;
                }
            }

            if (currGroup.getParentForeachGroup() != null) {
                return determineIfInColumnExpansionAndReturnGroup(currGroup.getParentForeachGroup());
            }

            return null;
        }

        /// <summary>
        /// Searches the foreach group tree and returns the group that the specified cell indices are in.
        /// <para>It has the row index take precedence when searching and then determines if the cell indices are
        /// within the found group's full expansion bounds.
        /// </para>
        /// <para>This may return group for foreach tags that have started, finished or are not started.</para>
        /// </summary>
        /// <returns> The foreach group that the row, col pair matches with, or null if there are no
        /// foreach groups that this pair belongs to.</returns>
        public virtual ForEachGroup determineForEachGroupFromColAndRowIndices(int rowIndex, int colIndex) {
            // Finished groups are included, so rows and cells already covered by a completed
            // expansion still map to their group.
            ExpansionGroupSearchCriteria searchCriteria = new ExpansionGroupSearchCriteria.ExpansionSearchBuilder()
                    .setRowIndex(rowIndex)
                    .setColIndex(colIndex)
                    .setIncludeFinishedGroups(true)
                    .setCheckCurrentCell(true)
                    .build();
            return determineForEachGroupHelper(forEachGroupTree.getRoot(), searchCriteria);
        }

        /// <summary>
        /// Searches the foreach group tree and returns all row foreach groups to the left of the given cell indices
        /// in order of the closest group to the farthest group.
        ///
        /// It will reject groups that have a start index greater than the given cell indices.
        /// </summary>
        public virtual List<ForEachGroup> findAllRowForeachGroupsToLeft(int rowIndex, int colIndex) {
            return findAllAdjacentForeachGroups(
                    new List<ForEachGroupType> {
                            ForEachGroupType.ROW,
                            ForEachGroupType.ROW_BLOCK,
                            ForEachGroupType.COLUMN
                    },
                    SearchDirection.LEFT,
                    rowIndex,
                    colIndex, true, false
            );
        }

        /// <summary>
        /// Searches the foreach group tree and returns all column foreach groups to the left of the given cell indices.
        ///
        /// This may include foreach tags that have not started.
        /// <para>It will reject groups that have a start index greater than the given cell indices.</para>
        /// </summary>
        public virtual List<ForEachGroup> findLeftAdjacentColumnForeachGroups(int rowIndex, int colIndex, bool nonFinishedOnly) {
            return findAllAdjacentForeachGroups(ForEachGroupType.COLUMN, SearchDirection.LEFT, rowIndex, colIndex, nonFinishedOnly, false);
        }

        /// <summary>
        /// Searches the foreach group tree and returns all row block foreach groups adjacent to the left and right of the given
        /// cell indices in order of the closest groups to the farthest groups.
        /// </summary>
        public virtual List<ForEachGroup> findAllAdjacentRowBlockForeachGroups(int rowIndex, int colIndex, bool nonFinishedOnly) {
            List<ForEachGroup> toLeft = findAllAdjacentForeachGroups(
                    ForEachGroupType.ROW_BLOCK,
                    SearchDirection.LEFT,
                    rowIndex,
                    colIndex, nonFinishedOnly, false);

            toLeft.AddRange(findAllAdjacentForeachGroups(
                    ForEachGroupType.ROW_BLOCK,
                    SearchDirection.RIGHT,
                    rowIndex,
                    colIndex, nonFinishedOnly, false));

            return toLeft;
        }

        /// <summary>
        /// Searches the foreach group tree and returns all row block foreach groups to the right of the given
        /// cell indices in order of the closest groups to the farthest groups.
        /// </summary>
        public virtual List<ForEachGroup> findAllAdjacentBlockForeachGroupsToRight(int rowIndex, int colIndex, bool nonFinishedOnly) {
            return findAllAdjacentForeachGroups(
                    ForEachGroupType.ROW_BLOCK,
                    SearchDirection.RIGHT,
                    rowIndex,
                    colIndex, nonFinishedOnly, false).OrderBy(group => ForEachGroup.getInitialExpansionBoundsStartCol(group)).ToList();
        }

        /// <summary>
        /// Searches the foreach group tree and returns all row block foreach groups to the left of the given
        /// cell indices in order of the closest groups to the farthest groups.
        /// </summary>
        public virtual List<ForEachGroup> findAllAdjacentBlockForeachGroupsToLeft(int rowIndex, int colIndex, bool nonFinishedOnly) {
            return findAllAdjacentForeachGroups(
                    ForEachGroupType.ROW_BLOCK,
                    SearchDirection.LEFT,
                    rowIndex,
                    colIndex, nonFinishedOnly, false).OrderByDescending(group => ForEachGroup.getInitialExpansionBoundsEndCol(group)).ToList();
        }

        /// <summary>
        /// Searches the foreach group tree and returns all row foreach groups to the right of the given cell indices
        /// in order of the closest group to the farthest group.
        /// </summary>
        public virtual List<ForEachGroup> findRightAdjacentRowForeachGroups(int rowIndex, int colIndex, bool nonFinishedOnly) {
            // Only valid in the Excel template mode where rows can be extended
            if (!assertionsDisabled && rowExpansionMode != RowExpansionMode.ANY_COLUMN) {
                throw new java.lang.AssertionError();
            }
            return findAllAdjacentForeachGroups(
                    ForEachGroupType.ROW,
                    SearchDirection.RIGHT,
                    rowIndex,
                    colIndex, nonFinishedOnly, false);
        }

        public virtual ElementAction onRowStart(int rowInd) {
            ForEachGroup foreachGroup = determineForEachGroupFromColAndRowIndices(rowInd, 0);

            // If row Block is complete then skip processing this row, the foreach will handle the rows
            if (foreachGroup != null && foreachGroup.isFinished()) {
                // Rows already handed to a finished group are skipped, because the foreach has
                // replayed them. Rows marked removed are processed anyway.
                if (!ctx.getRemovedRows().contains(rowInd)) {
                    return ElementAction.SKIP;
                }
            }
            return ElementAction.ADD_ALL;
        }

        public virtual ForEachGroup isSrcCellInEmptyColumnExpand(ElementCell srcCell) {
            var emptyColumnExpands = getAllCurrentEmptyColumnExpands(forEachGroupTree.getRoot());
            PointInt srcCoords = srcCell.getSourceCell();
            foreach (ForEachGroup group in emptyColumnExpands) {
                if (group.getInitialExpansionBounds()
                        .isWithinBounds(group, srcCoords.getY(), srcCoords.getX(), rowExpansionMode)) {
                    return group;
                }
            }

            return null;
        }

        public virtual DocIterator onRowEnd() {
            int rowInd = bodyStateHandler.currentDestRowIndex();
            // The search column is the last true cell, so every row group ending on this row
            // counts as being to the left.
            int colInd = bodyStateHandler.currentDestRow().getTrueNumCells() - 1;

            List<ForEachGroup> toLeft = findAllRowForeachGroupsToLeft(rowInd, colInd);

            ExpansionGroupSearchCriteria searchCrit = new ExpansionGroupSearchCriteria.ExpansionSearchBuilder()
                    .setRowIndex(rowInd)
                    .setColIndex(colInd)
                    .setDestCell(null)
                    .setIncludeNonStartedGroups(false)
                    .setIncludeFinishedGroups(true)
                    .build();
            ForEachGroup endForEachRowGroup = determineForEachGroup(searchCrit); // first closest group to the left

            // The closest group whose bounds include the row end goes first, so it is tried first
            // as the return target.
            if (endForEachRowGroup != null && !toLeft.Contains(endForEachRowGroup)) {
                toLeft.Insert(0, endForEachRowGroup);
            }

            ForEachGroup groupToReturnTo = ctx.getEndForEachRowExpandRowGroup();
            // When the context names no group, this assumes at least one group lies to the left.
            // With an empty list the index throws.
            groupToReturnTo = groupToReturnTo == null ? toLeft[0] : groupToReturnTo;

            // Bounds are moved down before the iterator snapshot is returned. The caller replays
            // the source rows against the updated bounds.
            updateRowBoundsForNextIteration(toLeft);

            if (ctx.isAllExpandsInRowAreEmpty()) {
                ctx.setAllExpandsInRowAreEmpty(false);
            }

            return groupToReturnTo.getDocIterator().snapshot();
        }

        /// <summary>
        /// Moves the current iteration bounds of the given groups down by one row and shifts their children
        /// that now start above them.
        /// </summary>
        private void updateRowBoundsForNextIteration(List<ForEachGroup> groups) {
            foreach (ForEachGroup group in groups) {
                GroupBounds currBounds = group.getCurrentIterationBounds();
                // Every listed group moves down exactly one row, whatever its height. For example,
                // rows 2..3 become 3..4.
                group.setCurrentIterationBounds(currBounds.startRow + 1, currBounds.startCol, currBounds.endRow + 1,
                        currBounds.endCol);

                // A column group moves its full bounds as a whole. A row group only extends the
                // end of its full bounds.
                if (group.getType() == ForEachGroupType.COLUMN) {
                    GroupBounds fullBounds = group.getFullExpansionBounds();
                    group.setFullExpansionBounds(fullBounds.startRow + 1, fullBounds.startCol, fullBounds.endRow + 1,
                            fullBounds.endCol);
                }
                else {
                    group.updateFullExpansionBounds(currBounds.endRow + 1, currBounds.endCol);
                }

                foreach (ForEachGroup child in group.getChildrenGroups()) {
                    GroupBounds childBounds = child.getCurrentIterationBounds();
                    // A child that now starts above its parent is moved down by the difference.
                    // Its height stays the same.
                    if (childBounds.startRow < group.getCurrentIterationBounds().startRow) {
                        int shift = group.getCurrentIterationBounds().startRow - childBounds.startRow;
                        child.setCurrentIterationBounds(childBounds.startRow + shift, childBounds.startCol,
                                childBounds.endRow + shift, childBounds.endCol);
                        child.setFullExpansionBounds(
                                child.getFullExpansionBounds().startRow + shift,
                                child.getFullExpansionBounds().startCol,
                                child.getFullExpansionBounds().endRow + shift,
                                child.getFullExpansionBounds().endCol);
                    }
                }
            }
        }

        /// <summary>
        ///  Returns an enum representing the action to perform on this run of chars
        /// </summary>
        ///
        /// <param name="rowInd">    the row index of the destination cell run</param>
        /// <param name="columnInd"> the column index of the destination cell run</param>
        /// <param name="currentGroup">        the foreach group the cell is in, may be null</param>
        ///
        /// <returns> value indicating the element must be processed or skipped</returns>
        public virtual ElementAction onCellStart(int rowInd, int columnInd, ForEachGroup currentGroup, ElementCell srcCell, ElementCell destCell) {
            // Finished block groups are included while the table pop is delayed, or while the
            // current row or legacy group holds block children. Otherwise only unfinished groups
            // count.
            bool includeFinishedGroups =
                    ((java.lang.Boolean)ctx.getDelayTableExpansionHandlerPopTillRow().first).booleanValue() ||
                    currentGroupContainsBlockChildren(currentGroup);

            List<ForEachGroup> allBlockGroups = findAllAdjacentRowBlockForeachGroups(
                    rowInd,
                    columnInd, !includeFinishedGroups
            );

            // Row-legacy groups to the right only affect cell actions in EXCEL_TEMPLATE mode.
            // findRightAdjacentRowForeachGroups asserts this mode.
            if (rowExpansionMode == RowExpansionMode.ANY_COLUMN) {
                allBlockGroups.AddRange(findRightAdjacentRowForeachGroups(rowInd, columnInd, !includeFinishedGroups));
            }

            if (currentGroup != null) {
                ElementAction action = handleCellStartWithCurrentGroup(currentGroup, rowInd, columnInd, srcCell,
                        allBlockGroups);
                // A null result means the current group gave no decision. The merge and
                // indentation checks below then decide.
                if (action != null) {
                    return action;
                }
            } else if (allBlockGroups.Count != 0) {
                return handleRowExpandWithStrictStartCellCellStart(rowInd, columnInd, allBlockGroups, srcCell);
            }

            // This block dereferences currentGroup, so it assumes a column expansion is found here
            // only when a current group was passed.
            if (ctx.currentColumnExpansion(rowInd, columnInd, destCell) != null && srcCell.isHorzMerged()) {
                if (currentGroup.getNumIterations() > 0 ||
                    srcCell.getColumnIndex() < currentGroup.getInitialExpansionBounds().startCol) {
                    int groupIterations = currentGroup.getCurrentIterationBounds().endCol -
                                          currentGroup.getCurrentIterationBounds().startCol + 1;

                    // On the first iteration, a merged cell is skipped when an earlier column
                    // group lies to its left in this destination row. The neighbouring expansion
                    // already covers it.
                    if (currentGroup.getNumIterations() == 0) {
                        ForEachGroup prevGroup = destCell == null ? null : ctx.getCurrentTableForEachExpansionHandler()
                                .findLeftAdjacentColumnForeachGroups(
                                        destCell.getRow().getRowIndex(),
                                        currentGroup.getCurrentIterationBounds().startCol,
                                        false)
                                .OrderByDescending(group => ForEachGroup.getInitialExpansionBoundsEndCol(group))
                                .FirstOrDefault();

                        if (prevGroup != null && destCell != null) {
                            ctx.setSkipCell(srcCell);
                            return ElementAction.SKIP;
                        }
                    }
                    else if (handleHorizontallyMergedCellColumnExpand(currentGroup, srcCell, groupIterations)) {
                        ctx.setSkipCell(srcCell);
                        return ElementAction.SKIP;
                    }
                }
            }

            // Same-cell indentation applies only when both this group and its parent start in this
            // very cell.
            if (currentGroup != null && currentGroup.isBoundsStartCell(rowInd, columnInd) &&
                    currentGroup.parentBoundsStartsInSameCell()) {
                return ElementAction.SKIP_TILL_FOREACH;
            }

            return ElementAction.ADD_ALL;
        }

        /// <summary>
        /// Determines the action for a cell that lies in a current foreach group. Returns null if no decision
        /// could be made from the group.
        /// </summary>
        private ElementAction handleCellStartWithCurrentGroup(ForEachGroup currentGroup, int rowInd, int columnInd,
            ElementCell srcCell, List<ForEachGroup> blockGroups) {

            // Cells of a completely empty column group that lie outside its source columns are
            // still processed. Cells inside those columns are skipped.
            if (currentGroup.isFinished() || currentGroup.isCompletelyEmpty()) {
                if (currentGroup.isCompletelyEmpty() &&
                    srcCellIsNotContainedInEmptyGroupColumnBounds(srcCell, currentGroup)) {
                    return ElementAction.ADD_ALL;
                }

                // A group that is empty but not finished, and not a column group, falls through to
                // the shared checks below.
                if (currentGroup.isFinished() || currentGroup.getType() == ForEachGroupType.COLUMN) {
                    ctx.setSkipCell(srcCell);
                    return ElementAction.SKIP;
                }
            }
            else {
                // Later iterations of a row block re-enter its start cell, so that cell gets
                // same-cell indentation.
                if (currentGroup.isBoundsStartCell(rowInd, columnInd)
                    && currentGroup.getType() == ForEachGroupType.ROW_BLOCK
                    && currentGroup.getNumIterations() > 0) {
                    return ElementAction.SKIP_TILL_FOREACH;
                }

                if (currentGroup.isEmptyWithContent()) {
                    return ElementAction.ADD_NO_BODY;
                }
            }

            // After the first iteration, cells to the left of a row block are skipped when logic
            // has shifted the block right. Those cells were written on the first pass.
            if (currentGroup.getType() == ForEachGroupType.ROW_BLOCK
                && currentGroup.getInitialColumnAdjustmentFromLogic() > 0
                && currentGroup.getNumIterations() > 0
                && srcCell.getColumnIndex() < currentGroup.getInitialExpansionBounds().startCol) {
                ctx.setSkipCell(srcCell);
                return ElementAction.SKIP;
            }

            foreach (ForEachGroup group in blockGroups) {
                bool isRowExpand = group.getType() == ForEachGroupType.ROW_BLOCK
                                   || (group.getType() == ForEachGroupType.ROW
                                       && rowExpansionMode == RowExpansionMode.ANY_COLUMN);
                // The cell is handed to the adjacent-row rule only when a row-expanding group is a
                // direct child of the current group.
                if (group.getParentForeachGroup() == currentGroup && isRowExpand) {
                    return handleRowExpandWithStrictStartCellCellStart(rowInd, columnInd, blockGroups, srcCell);
                }
            }

            return null;
        }

        /// <summary>
        /// Determines the action for a cell that is adjacent to row block foreach groups.
        /// </summary>
        private ElementAction handleRowExpandWithStrictStartCellCellStart(int rowInd, int columnInd,
            List<ForEachGroup> blockGroups, ElementCell srcCell) {

            // Finished block and column groups are looked up by the first group's initial start
            // row. This assumes the list is not empty.
            List<ForEachGroup> finishedBlockGroups =
                    findAllFinishedAdjacentBlockTypeForeachGroups(blockGroups[0].getInitialExpansionBounds().startRow);

            bool anyNotIterated = false;
            bool anyEndsOnRow = false;
            bool anyHasMoreData = false;
            bool cellRightOfAny = false;
            bool cellLeftOfAny = false;
            bool repeatingOnRow = false;
            bool mergeRunsIntoAny = false;

            foreach (ForEachGroup group in blockGroups) {
                GroupBounds fullBounds = group.getFullExpansionBounds();
                anyNotIterated |= group.getNumIterations() == 0;
                anyEndsOnRow |= rowInd == fullBounds.endRow;
                anyHasMoreData |= group.getDataSourceIterator() != null && group.getDataSourceIterator().hasNext();
                repeatingOnRow |= !group.isFinished() && group.getNumIterations() > 1
                                 && group.getCurrentIterationBounds().startRow == rowInd;
                cellRightOfAny |= columnInd > fullBounds.endCol;
                cellLeftOfAny |= columnInd < fullBounds.startCol;
                mergeRunsIntoAny |= srcCell.isHorzMerged()
                                    && columnInd < fullBounds.startCol
                                    && columnInd + (srcCell.getNumHorzMerge() - 1) >= fullBounds.startCol;
            }

            // Once every adjacent group has iterated, or a group ends on this row, the cells
            // beside them are blanked on later passes. This applies while data remains, or while
            // the cell sits outside a group and the row is still inside the expansion.
            if (!anyNotIterated || anyEndsOnRow) {
                if (anyHasMoreData
                    || (cellRightOfAny && (!anyEndsOnRow || repeatingOnRow))
                    || (cellLeftOfAny && !anyEndsOnRow)) {
                    // In EXCEL_TEMPLATE mode, a merge that runs into a block keeps its content.
                    // Blanking it would drop the visible merged text.
                    if (rowExpansionMode == RowExpansionMode.ANY_COLUMN && mergeRunsIntoAny) {
                        return ElementAction.ADD_ALL;
                    }
                    return ElementAction.ADD_NO_BODY;
                }
            }

            bool allFinished = blockGroups.All(group => group.isFinished());
            bool anyFinishedColumn = finishedBlockGroups.Any(group => group.getType() == ForEachGroupType.COLUMN);

            // Cells inside the full bounds of any finished block on this row are blanked. This is
            // skipped only when all groups are finished and one of them is a column group.
            if (!allFinished || !anyFinishedColumn) {
                foreach (ForEachGroup group in finishedBlockGroups) {
                    if (columnInd >= group.getFullExpansionBounds().startCol
                        && columnInd <= group.getFullExpansionBounds().endCol) {
                        return ElementAction.ADD_NO_BODY;
                    }
                }
            }
            else {
                // In that case the check uses the source cell one column to the right against each
                // group's initial bounds.
                int srcRow = bodyStateHandler.currentDestCell().getSourceCell().getY();
                int srcCol = bodyStateHandler.currentDestCell().getSourceCell().getX() + 1;
                foreach (ForEachGroup group in finishedBlockGroups) {
                    if (group.getInitialExpansionBounds().isWithinBounds(group, srcRow, srcCol, rowExpansionMode)) {
                        return ElementAction.ADD_NO_BODY;
                    }
                }
            }

            ForEachGroup firstGroup = blockGroups[0];
            // On later iterations, a cell at least the logic column shift away from the block's
            // start is skipped.
            if (firstGroup.getType() == ForEachGroupType.ROW_BLOCK
                && firstGroup.getInitialColumnAdjustmentFromLogic() > 0
                && firstGroup.getNumIterations() > 0
                && firstGroup.getInitialExpansionBounds().startCol - srcCell.getColumnIndex()
                   >= firstGroup.getInitialColumnAdjustmentFromLogic()) {
                ctx.setSkipCell(srcCell);
                return ElementAction.SKIP;
            }

            return ElementAction.ADD_ALL;
        }

        /// <summary>
        /// Extends the horizontal merge of the last destination cell for a column expansion.
        /// </summary>
        /// <returns> true if the source cell is handled by the merge and should be skipped.</returns>
        private bool handleHorizontallyMergedCellColumnExpand(ForEachGroup group, ElementCell srcCell, int groupIterations) {
            ElementCell lastDestCell = bodyStateHandler.currentDestRow().getLastCell();
            // Only an existing merge on the last destination cell can absorb the source cell.
            // Without one, the cell is processed normally.
            if (!lastDestCell.isHorzMerged()) {
                return false;
            }

            // Merging across iterations only happens when a column-order tag sets
            // horizontal-merge-across-iterations to the string "true". The merge must also span
            // exactly the group's columns. For example, 2 iterations add 2 to the merge count.
            bool mergeAcrossIterations = group.getForEachTag().isColumnOrder()
                    && "true".Equals(group.getForEachTag().getAttribute("horizontal-merge-across-iterations"));

            if (mergeAcrossIterations && horizontalMergeIsFullWidthOfForeachBounds(group, srcCell)) {
                lastDestCell.setNumHorzMerge(lastDestCell.getNumHorzMerge() + groupIterations);
                return true;
            }

            // A merge lying fully inside the group's columns is repeated per iteration. It does
            // not extend the previous cell.
            if (horizontalMergeIsContainedInForeachBounds(group, srcCell)) {
                return false;
            }

            // A merge that reaches outside the group widens by the iteration width and swallows
            // this source cell. With a width of zero, the cell is still skipped.
            if (groupIterations > 0) {
                lastDestCell.setNumHorzMerge(lastDestCell.getNumHorzMerge() + groupIterations);
            }
            return true;
        }

        /// <summary>
        /// Determines if the source cell lies outside of the column bounds of an empty column group.
        /// </summary>
        private bool srcCellIsNotContainedInEmptyGroupColumnBounds(ElementCell srcCell, ForEachGroup group) {
            if (group.getType() != ForEachGroupType.COLUMN) {
                return true;
            }

            int colInd = srcCell.getColumnIndex();
            int startCol = group.getInitialExpansionBounds().startCol;
            int endCol = group.getInitialExpansionBounds().endCol;
            return !(colInd >= startCol && colInd <= endCol);
        }

        public virtual DocIterator onCellEnd(DocIterator si, int columnCheckAdjustment) {
            ElementCell destCell = bodyStateHandler.currentDestCell();
            int destRow = bodyStateHandler.currentDestRowIndex();
            // columnCheckAdjustment shifts the search column for overflow column expansions.
            int destCol = bodyStateHandler.currentDestColumnIndex() + columnCheckAdjustment;

            ExpansionGroupSearchCriteria.ExpansionSearchBuilder searchCriteriaBuilder =
                    new ExpansionGroupSearchCriteria.ExpansionSearchBuilder()
                            .setRowIndex(destRow)
                            .setColIndex(destCol)
                            .setDestCell(destCell)
                            .setCheckCurrentCell(false);

            // The first search excludes finished groups while a cell skip is pending. It also
            // never returns a finished group whose initial bounds are a single cell.
            ExpansionGroupSearchCriteria searchCriteria = searchCriteriaBuilder
                    .setIncludeNonStartedGroups(ctx.isEndForEachColumnExpandCol())
                    .setIncludeFinishedGroups(ctx.getSkipCell() == null)
                    .setIncludeFinishedSameCellGroups(false)
                    .build();

            ForEachGroup group = determineForEachGroup(searchCriteria);
            // Empty groups are then searched again by initial bounds. A match is kept only if it
            // is empty with content or completely empty.
            if (group == null || ctx.isEmptyColumnExpandWithContentMode()) {
                ExpansionGroupSearchCriteria searchCriteriaWithInitialBounds = searchCriteriaBuilder
                        .setIncludeNonStartedGroups(true)
                        .setIncludeFinishedGroups(true)
                        .build();

                group = determineForEachGroup(searchCriteriaWithInitialBounds);

                if (group != null && !group.isEmptyWithContent() && !group.isCompletelyEmpty()) {
                    group = null;
                }
            }

            // When no column group contains the cell, the farthest column group to its left is
            // used. The current row-return group is kept if it matched.
            if (group == null || group.getType() != ForEachGroupType.COLUMN) {
                ForEachGroup rightGroup = null;
                List<ForEachGroup> right = findLeftAdjacentColumnForeachGroups(destRow, destCol, false);

                if (right.Count != 0) {
                    rightGroup = right[right.Count - 1];
                }

                if (rightGroup != null) {
                    if (group == null || ctx.getEndForEachRowExpandRowGroup() != group) {
                        group = rightGroup;
                    }
                }
            }

            // The end-of-column flag is consumed once here. It sends the iterator past the
            // expansion and is cleared before returning.
            if (group != null && ctx.isEndForEachColumnExpandCol()) {
                si = setToFirstCellAfterForEach(group, si);
                ctx.setEndForEachColumnExpandCol(false);
                return si;
            }

            if (group != null && group.getType() == ForEachGroupType.COLUMN) {
                // When every expansion in the row is empty, the rows were already queued for
                // removal, so no column end handling runs.
                if (!ctx.isAllExpandsInRowAreEmpty()) {
                    return handleOnCellEndColumnExpand(group, si, destCell, columnCheckAdjustment);
                }
            }

            return si;
        }

        /// <summary>
        /// Determines if the row or legacy foreach group currently contains foreach tags that are ROW_BLOCK or COLUMN
        /// type.
        /// </summary>
        private bool currentGroupContainsBlockChildren(ForEachGroup currentGroup) {
            if (currentGroup == null) {
                return false;
            }

            // Only row-legacy and legacy groups are checked. Block and column groups never report
            // block children here.
            if (currentGroup.getType() != ForEachGroupType.ROW && currentGroup.getType() != ForEachGroupType.LEGACY) {
                return false;
            }

            return currentGroup.getChildrenGroups().Cast<ForEachGroup>().Any(group => group.getType() == ForEachGroupType.ROW_BLOCK || group.getType() == ForEachGroupType.COLUMN);
        }

        public virtual void setEndForEachColumnExpandCol(bool endCol) {
            ctx.setEndForEachColumnExpandCol(endCol);
        }

        public virtual bool containsGroup(ForEachGroup group) {
            return forEachGroupTree.getNode(group) != null;
        }

        public virtual List<ForEachGroup> getColumnForeachGroups() {
            List<ForEachGroup> groups = new List<ForEachGroup>();
            getColumnForeachGroupsHelper(forEachGroupTree.getRoot(), groups);
            return groups;
        }

        public virtual ElementTable getSrcTable() {
            return srcTable;
        }

        public virtual RowExpansionMode getRowExpansionMode() {
            return rowExpansionMode;
        }

        /// <summary>
        /// For debugging purposes.
        /// </summary>
        public virtual void printForEachGroupTree() {
            java.lang.System.@out.println("TREE START");
            TreeNode root = forEachGroupTree.getRoot();
            printForEachGroupTreeHelper(root);
            java.lang.System.@out.println("TREE END");
        }

        /// <summary>
        /// For debugging purposes.
        /// </summary>
        public virtual void printForEachGroupTreeHelper(TreeNode node) {
            ForEachGroup foreachGroup = (ForEachGroup)node.getValue();
            if (!foreachGroup.isTreeRoot()) {
                java.lang.System.@out.println("GROUP : " + foreachGroup.getForEachTag().getReferenceId());
                java.lang.System.@out.println("startRow: " + foreachGroup.getCurrentIterationBounds().startRow);
                java.lang.System.@out.println("endRow: " + foreachGroup.getCurrentIterationBounds().endRow);
                java.lang.System.@out.println("startCol: " + foreachGroup.getCurrentIterationBounds().startCol);
                java.lang.System.@out.println("endCol: " + foreachGroup.getCurrentIterationBounds().endCol);
                java.lang.System.@out.println();
            }
            foreach (TreeNode childNode in node.getChildren()) {
                printForEachGroupTreeHelper(childNode);
            }
        }

        public virtual void setSkipForEach(ForEachTag tag) {
            ForEachGroup group = findGroupWithForeach(tag);
            // Only LEGACY groups can be marked skipped. Other types ignore the request.
            if (group != null && group.getType().Equals(ForEachGroupType.LEGACY)) {
                group.setSkipped(true);
            }
        }

        /// <summary>
        /// Determines if all foreach groups in the tree are finished or skipped.
        /// </summary>
        public virtual bool allGroupsFinishedProcessing() {
            // Skipped groups count as finished, so a skipped LEGACY group does not hold up the
            // delayed pop.
            TreeNode root = forEachGroupTree.getRoot();
            return groupsFinishedProcessing(root);
        }

        /// <summary>
        /// Recomputes bounds after a BREAK="page" on this foreach fires, so the next iteration resumes on the new
        /// sheet. Each handler instance corresponds to one source-table copy, so visiting a breaking group here
        /// only updates this sheet's tracking -- other sheets' handlers (from boundary splits) are unaffected.
        /// </summary>
        /// <param name="breakingGroup">group whose foreach just issued a page break</param>
        /// <param name="newStartRow">absolute destination row where the next iteration should start</param>
        public virtual void resetForNewSheet(ForEachGroup breakingGroup, int newStartRow) {
            if (breakingGroup == null) {
                return;
            }

            // Rebase every group reachable from the breaking group's subtree: shift rows so the break group's
            // initial start lands at newStartRow. Descendants nested inside (or before) the break group also
            // get shifted, but that's fine since they've also already finished their current iteration.
            int rowShift = newStartRow - breakingGroup.getInitialExpansionBounds().startRow;
            rebaseBounds(breakingGroup, rowShift);

            // Only the breaking group itself keeps its iterator and logic shift. Its children are
            // fully reset, including the column adjustment and the doc iterator.
            foreach (ForEachGroup child in breakingGroup.getChildrenGroups()) {
                resetForNewSheetHelper(child, rowShift);
            }
        }

        /// <summary>
        /// Build out the foreach nodes and add them to the tree.
        /// </summary>
        public virtual List<ForEachGroup> buildGroups() {
            List<ForEachGroup> groups = buildForeachGroups();
            buildForEachGroupTree(groups);
            return groups;
        }

        /// <summary>
        /// Validates that the tags in the table have valid placement.
        /// </summary>
        public virtual void validateGroups() {
            checkForInvalidChildBounds();
            checkForInvalidBlockExpandSetups();
            checkForInvalidMergesWithGroups();
        }

        /// <summary>
        /// Builds the foreach groups but does not create the tree structure for the groups.
        /// </summary>
        private List<ForEachGroup> buildForeachGroups() {
            HashSet<EndForEachTag> unmatchedEndTags = new HashSet<EndForEachTag>();
            Dictionary<EndForEachTag, ForEachTag> takenEndForEachTags = new Dictionary<EndForEachTag, ForEachTag>();
            List<ForEachGroup> orderedForEachGroups = new List<ForEachGroup>();

            int tableRows = srcTable.getNumRows();
            int tableCols = srcTable.getTrueNumColumns();

            bool[][] visited = Enumerable.Range(0, tableRows).Select(row => new bool[tableCols]).ToArray();

            for (int i = 0; i < srcTable.getNumRows(); ++i) {
                ElementRow row = srcTable.getRow(i);
                int rowStart = row.getProps().getCellsBefore();
                int rowEnd = rowStart + row.getTrueNumCells();

                for (int j = 0; j < srcTable.getTrueNumColumns(); ++j) {
                    // When the row has fewer true cells than the table has columns, it is flagged
                    // as jagged. Later padding and iterator code reads this flag.
                    if (j >= row.getTrueNumCells()) {
                        row.setForceJaggedRowBehavior(true);
                        break;
                    }

                    if (visited[i][j]) {
                        continue;
                    }

                    // Columns before the row's cells-before offset, or past its last cell, have no
                    // real cell. They are marked visited so the end-tag search skips them too.
                    if (j < rowStart || j >= rowEnd) {
                        visited[i][j] = true; // Skip any merged cells
                        continue;
                    }

                    ElementCell cell = row.getTrueCell(j);

                    if (ctx != null) {
                        List<BaseTag> cellTags = toTagList(cell.getAllTags());
                        foreach (BaseTag t in cellTags) {
                            ctx.getDuplicateTagHandler().validateTag(t);
                        }
                    }

                    if (cell.containsTagOfType(EndForEachTag.END_FOREACH_TAG_TYPES)) {
                        List<BaseTag> endForEachTags = toTagList(cell.getAllTagsOfType(EndForEachTag.END_FOREACH_TAG_TYPES));

                        foreach (BaseTag endTag in endForEachTags) {
                            // An end tag goes into the unmatched set only if no group has taken it
                            // yet. Groups built later remove their own end tags after the scan.
                            if (!takenEndForEachTags.ContainsKey((EndForEachTag)endTag)) {
                                unmatchedEndTags.Add((EndForEachTag)endTag);
                            }
                        }
                    }

                    // A cell already claimed by earlier groups' nested searches may still hold
                    // start tags. A new group is built only when at least one start tag here does
                    // not belong to a group yet.
                    if (cell.containsTagOfType(ForEachTag.FOREACH_TAG_TYPES) &&
                        cellContainsTagNotInGroup(cell, orderedForEachGroups)) {
                        buildForEachGroupOfType(cell, ForEachTag.FOREACH_TAG_TYPES, orderedForEachGroups, i, j,
                                visited, takenEndForEachTags);
                    }

                    visited[i][j] = true;

                }
            }

            // Remove the valid endForEachTags from the list
            foreach (ForEachGroup group in orderedForEachGroups) {
                unmatchedEndTags.Remove(group.getEndForEachTag());
            }

            // Any end tag still left over has no start tag in this table. The first one found is
            // reported.
            if (unmatchedEndTags.Count != 0) {
                BaseTag tag = unmatchedEndTags.First();
                throw new TagException(TagException.UNEXPECTED_END_FOREACH,
                        "End ForEach Tags may not exist in a table without their associated ForEach Tag. Tag ID: " +
                        tag.getAttribute("id"), tag);
            }

            return orderedForEachGroups;
        }

        /// <summary>
        /// Adds each group to the tree in the appropriate child node. Only the root groups can be added at this
        /// call level, since none of the child nodes have been created yet.
        /// </summary>
        private void buildForEachGroupTree(List<ForEachGroup> forEachGroups) {
            TreeNode root = forEachGroupTree.getRoot();
            foreach (ForEachGroup group in forEachGroups) {
                // Only level-0 groups are attached to the root here. The helper adds their
                // descendants through getChildrenGroups, so deeper groups are never attached
                // twice.
                if (group.getLevel() == 0) {
                    buildForEachGroupTreeHelper(root, group);
                }
            }
        }

        private void checkForInvalidChildBounds() {
            TreeNode root = forEachGroupTree.getRoot();

            foreach (TreeNode child in root.getChildren()) {
                checkForInvalidChildBoundsHelper(child);
            }
        }

        private void checkForInvalidBlockExpandSetups() {
            List<ForEachGroup> groupsWithBlockTypes = getForEachGroupsByType(
                    new List<ForEachGroupType> { ForEachGroupType.ROW_BLOCK, ForEachGroupType.COLUMN });
            HashSet<ForEachGroup> checkedGroups = new HashSet<ForEachGroup>();

            foreach (ForEachGroup group in groupsWithBlockTypes) {
                foreach (ForEachGroup otherGroup in groupsWithBlockTypes) {
                    // Do not check this group against itself
                    if (group == otherGroup) {
                        continue;
                    }

                    // We've checked for the nesting bounds already, no need to check them again
                    if (checkedGroups.Contains(otherGroup)) {
                        continue;
                    }

                    checkInvalidSetupBetweenTwoGroups(group, otherGroup);
                }
                checkedGroups.Add(group);
            }
        }

        private void checkForInvalidMergesWithGroups() {
            List<ForEachGroup> groupsThatCanCreateMerge = getForEachGroupsByType(new List<ForEachGroupType> {
                    ForEachGroupType.ROW,
                    ForEachGroupType.LEGACY
            });

            List<ForEachGroup> altGroupsThatCanCreateMerge = getForEachGroupsByType(
                    new List<ForEachGroupType> { ForEachGroupType.ROW_BLOCK }
            );

            List<ForEachGroup> columnForEaches = getForEachGroupsByType(
                    new List<ForEachGroupType> { ForEachGroupType.COLUMN }
            );

            List<ForEachGroup> columnAndRowBlocksForEaches =
                    altGroupsThatCanCreateMerge.Concat(columnForEaches).ToList();

            java.util.Iterator rowIt = srcTable.listIterator();

            while (rowIt.hasNext()) {
                ElementRow row = (ElementRow)rowIt.next();
                java.util.Iterator cellIt = row.listIterator();

                while (cellIt.hasNext()) {
                    ElementCell cell = (ElementCell)cellIt.next();

                    if (columnAndRowBlocksForEaches.Count != 0 && cell.isHorzMerged()) {
                        handleHorzMergeValidityCheck(cell, columnAndRowBlocksForEaches);
                    }

                    if (cell.isVertMerged()) {
                        handleVertMergeValidityCheck(cell, groupsThatCanCreateMerge, altGroupsThatCanCreateMerge,
                                columnForEaches);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures that a given ForEach tag was constructed by a foreach group, otherwise throws an exception.
        /// </summary>
        private ForEachGroup requireGroupForStart(ForEachTag tag) {
            ForEachGroup foreachGroup = findGroupWithForeach(tag);
            if (foreachGroup == null) {
                string id = tag.getAttribute("id") == null ? "UNKNOWN_ID" : tag.getAttribute("id");
                throw new ForeachTagException("ForEachGroup not found for tag id: " + id, 102, tag);
            }
            return foreachGroup;
        }

        private void markExpansionTypeOnTable(ForEachGroup group) {
            if (group.getType() == ForEachGroupType.COLUMN) {
                bodyStateHandler.currentDestTable().setContainedColumnExpansion(true);
            }

            if (group.getType() == ForEachGroupType.ROW_BLOCK) {
                bodyStateHandler.currentDestTable().setContainedBlockExpansion(true);
            }
        }

        private void handleStartWithNoData(ForEachGroup group, net.obteren.document.DocIterator currentIt,
            ForEachTag tag) {

            if (group.getType() == ForEachGroupType.COLUMN) {
                handleEmptyColumnExpand(group, currentIt, tag);
                return;
            }

            group.setIsCompletelyEmpty(true);
            group.setBoundsToStartCell();
            group.iterateToEndForEachTag(currentIt);
            // A row group with no record writes no row: the row it started goes when nothing else
            // was written in it (Removals keeps a row with content).
            if (group.getType() == ForEachGroupType.ROW) {
                ctx.pendingRemoval(bodyStateHandler.currentDestRow());
            }
        }

        public virtual void handleEmptyColumnExpand(ForEachGroup group, DocIterator currentIt, ForEachTag tag) {
            GroupBounds initBounds = group.getInitialExpansionBounds();
            GroupBounds currIterBounds = group.getCurrentIterationBounds();
            // A blank tag plus an empty end cell gives FULLY_EMPTY. Any content at either end
            // gives EMPTY_WITH_CONTENT.
            bool isBlankTag = bodyStateHandler.currentDestCell().isEmpty(true);

            DocIterator endTagIt = currentIt.snapshot();

            // The scan runs on a snapshot, so currentIt stays on the start tag for the fully empty
            // branch.
            group.iterateToEndForEachTag(endTagIt);

            DocIterator endForEachCell = endTagIt.snapshot();
            bool isEndTagEmpty = isEndForEachCellEmpty(endTagIt);

            EmptyColumnExpandState state = determineEmptyColumnExpandState(isBlankTag, isEndTagEmpty);

            // The group is set as empty but not finished, so onCellEnd still finds it and closes
            // the placeholder cell.
            group.setBoundsToEmpty();
            group.setIsFinished(false);
            bodyStateHandler.popDestOffToTable();
            group.setEndForEachContentIterator(endForEachCell);

            // The shift pulls later groups left by the group's width. For example, columns 2..4
            // give 2 - 4 = -2. When fully empty, its single cell is also removed, giving -3.
            int indShift = initBounds.startCol - initBounds.endCol;

            if (state == EmptyColumnExpandState.FULLY_EMPTY) {
                handleCompletelyEmptyColumnExpand(group, currentIt, tag, initBounds, currIterBounds.endRow);
                indShift += -1;
            } else {
                handleEmptyColumnExpandWithContent(group);
            }

            int colInd = bodyStateHandler.currentDestColumnIndex();
            updateColumnExpansionBoundsForEmpty(group, colInd + 1, indShift);
        }

        /// <summary>
        /// Determines if the endForeach tag source cell is non-existent in this column expansion case.
        /// </summary>
        /// <returns> True if the end of the foreach is reached and there is not a dataMan source cell in the same base cell.</returns>
        public virtual bool isEndForEachCellEmpty(DocIterator endIt) {
            bool value = false;
            // The end tag itself is stepped over. Then only more end tags and paragraph ends may
            // follow, before the cell end, for the cell to count as empty.
            endIt.next();
            while (endIt.peek() is EndForEachTag || endIt.peek() is ElementParaEnd) {
                if (endIt.peek() is ElementParaEnd) {
                    endIt.next();
                    value = endIt.peek() is ElementCellEnd;
                    break;
                }
                endIt.next();
            }

            return value;
        }

        internal virtual EmptyColumnExpandState determineEmptyColumnExpandState(bool isBlankTag, bool isEndTagEmpty) {
            return !isBlankTag || !isEndTagEmpty ? EmptyColumnExpandState.EMPTY_WITH_CONTENT : EmptyColumnExpandState.FULLY_EMPTY;
        }

        private void handleCompletelyEmptyColumnExpand(ForEachGroup group, DocIterator currentIt, ForEachTag tag,
            GroupBounds initBounds, int iterEndRow) {

            group.setIsCompletelyEmpty(true);

            ElementRow currDestRow = bodyStateHandler.currentDestRow();

            // Rows are removed only when the empty group reaches the last source column and the
            // destination row so far has no content. Otherwise only this cell is deleted.
            bool allExpandsInRowAreEmpty = initBounds.endCol == srcTable.getRow(initBounds.startRow).getNumCells() - 1
                                           && currDestRow.isEmpty(true);

            if (allExpandsInRowAreEmpty) {
                ctx.setAllExpandsInRowAreEmpty(true);
                int rowIdx = currDestRow.getRowIndex();

                // Removal is limited to the iteration end row and to rows that exist in the
                // destination table.
                while (rowIdx <= iterEndRow && rowIdx < bodyStateHandler.currentDestTable().getNumRows()) {
                    ElementRow row = bodyStateHandler.currentDestTable().getRow(rowIdx);
                    ctx.pendingRemoval(row);
                    ctx.addRemovedRow(rowIdx);
                    ++rowIdx;
                }

                iterateToLastParaEndOfColumnExpand(currentIt, initBounds, iterEndRow);
            } else {
                bodyStateHandler.currentDestRow().deleteLastCell();
                // The row end is cleared to -1 after the cell is deleted, so the body does not
                // point at the removed cell.
                ctx.getDestBody().setRowEnd(bodyStateHandler.currentDestRowIndex(), -1);
            }

            // The cell holding the start tag is skipped, so its template content is not emitted.
            ctx.setSkipCell((ElementCell)tag.getParentOfType(ElementType.CELL));
        }

        private void handleEmptyColumnExpandWithContent(ForEachGroup group) {
            group.setIsEmptyWithContent(true);
            ctx.setSkipCell(bodyStateHandler.currentDestCell());
            ctx.setEmptyColumnExpandWithContentMode(true);
        }

        /// <summary>
        /// Update all the column expansion bounds if the empty column expand does not contain any src cell content.
        /// </summary>
        private void updateColumnExpansionBoundsForEmpty(ForEachGroup changedGroup, int startIndExclusive, int shiftCount) {
            Tree groupTree = getForEachGroupTree();
            updateColumnExpansionBoundsForEmptyHelper(groupTree.getRoot(), changedGroup, startIndExclusive, shiftCount);
        }

        /// <summary>
        /// Advances the iterator to the last paragraph end of the column expansion in the specified end row.
        /// </summary>
        private void iterateToLastParaEndOfColumnExpand(DocIterator it, GroupBounds expandBounds, int completelyEmptyEndRow) {
            while (it.hasNext()) {
                Element el = it.peek();

                if (el is ElementParaEnd ele) {
                    ElementPara para = ele.getPara();

                    ElementCell parentCell = (ElementCell)para.getParentOfType(ElementType.CELL);
                    ElementRow parentRow = (ElementRow)para.getParentOfType(ElementType.ROW);
                    // The walk stops at the last paragraph of the source row's last cell in the
                    // end column. Reaching the table end first raises an assertion only when
                    // assertions are enabled.
                    Element destLastCell = srcTable.getRow(expandBounds.endRow).getLastCell().getBodyLast();
                    if (parentRow.getRowIndex() == completelyEmptyEndRow
                        && parentCell.getColumnIndex() == expandBounds.endCol
                        && destLastCell.Equals(para)) {
                        break;
                    }
                }

                if (el is ElementTableEnd && !assertionsDisabled) {
                    throw new java.lang.AssertionError("Table end reached before end of column expansion");
                }
                it.next();
            }
        }

        private ForEachGroup requireGroupForEnd(EndForEachTag tag) {
            ForEachGroup foreachGroup = findGroupWithEndForeach(tag);
            if (foreachGroup == null) {
                string id = tag.getAttribute("id") == null ? "UNKNOWN_ID" : tag.getAttribute("id");
                throw new ForeachTagException("ForEachGroup not found for tag id: " + id, 102, tag);
            }
            return foreachGroup;
        }

        private bool handleGroupCompletion(ForEachGroup group) {
            if (group.getType() == ForEachGroupType.ROW_BLOCK || group.getType() == ForEachGroupType.COLUMN) {
                if (allGroupsFinishedProcessing()) {
                    ctx.setDelayTableExpansionHandlerPopTillRowEnd(true, bodyStateHandler.currentDestRowIndex());
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if the bounds update should be skipped for the next FOREACH iteration.
        /// </summary>
        /// <returns> True if the group breaks by sheet and has already iterated, false otherwise</returns>
        internal virtual bool shouldSkipBoundsUpdate(ForEachGroup group) {
            // The break value "sheet" is compared ignoring case.
            return (string.Equals(group.getForEachTag().getAttribute("break"), "sheet", StringComparison.OrdinalIgnoreCase)
                    && group.getNumIterations() > 0);
        }

        private void updateBoundsForNextIteration(ForEachGroup group) {
            int rowIndex = bodyStateHandler.currentDestRowIndex();
            int colIndex = bodyStateHandler.currentDestColumnIndex();

            GroupBounds initBounds = group.getInitialExpansionBounds();
            // The bounds are widths counted from zero. For example, rows 3..5 give 2, and a single
            // row gives 0.
            int initBoundRowShift = initBounds.endRow - initBounds.startRow;
            int initBoundColShift = initBounds.endCol - initBounds.startCol;

            switch ((ForEachGroupType.__Enum)group.getType().ordinal()) {
                case ForEachGroupType.__Enum.LEGACY:
                case ForEachGroupType.__Enum.ROW:
                    updateRowExpansionBounds(group, rowIndex, initBoundRowShift, true);
                    break;
                case ForEachGroupType.__Enum.ROW_BLOCK:
                    updateRowExpansionBounds(
                        group,
                        rowIndex,
                        initBoundRowShift,
                        allAdjacentBlockGroupsWillFinishThisIteration(rowIndex, colIndex)
                    );
                    break;
                case ForEachGroupType.__Enum.COLUMN:
                    // The next iteration starts in the column after the current cell and keeps the
                    // template width.
                    updateColumnExpansionBounds(group, colIndex + 1, initBoundColShift);
                    endForEachColumnOrder(group);
                    break;
            }
        }

        public virtual ForEachGroup findGroupWithEndForeach(EndForEachTag tag) {
            TreeNode root = forEachGroupTree.getRoot();
            return findGroupWithTagHelper(tag, root);
        }

        private void updateRowExpansionBounds(ForEachGroup changedGroup, int iterEndRow, int groupInitRowChange, bool shouldFinish) {
            int indValue = shouldFinish ? 1 : 0;
            Tree groupTree = getForEachGroupTree();
            updateRowExpansionBoundsHelper(groupTree.getRoot(), changedGroup, iterEndRow, groupInitRowChange,
                    indValue != 0);
        }

        /// <summary>
        /// Determines if all block groups in the specified row will finish processing in this
        /// iteration.
        /// </summary>
        /// <returns> True if all block groups will finish processing and false otherwise.</returns>
        private bool allAdjacentBlockGroupsWillFinishThisIteration(int rowIndex, int columnIndex) {
            List<ForEachGroup> adjacentBlockGroups = findAllAdjacentBlockForeachGroupsToRight(
                    rowIndex,
                    columnIndex,
                    true
            );

            foreach (ForEachGroup group in adjacentBlockGroups) {
                if (!group.isStarted() || !group.getDataSourceIterator().isLast()) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates all column expansion bounds to the row index specified on the group.
        ///
        /// This will skip over the firstCell that started the group.
        /// </summary>
        private void updateColumnExpansionBounds(ForEachGroup changedGroup, int startIndInclusive, int groupColCount) {
            Tree groupTree = getForEachGroupTree();
            updateColumnExpansionBoundsHelper(groupTree.getRoot(), changedGroup, startIndInclusive, groupColCount);
        }

        /// <summary>
        /// Sets the iterator to after the end for each tag and move the current indice to the cell at the
        /// end of column expansion bounds.
        /// </summary>
        private void endForEachColumnOrder(ForEachGroup group) {
            int rowIndex = group.getFullExpansionBounds().startRow;

            // The destination is popped back to the table before the row cell is reset. Then the
            // duplicated start cell is appended at the end of the row.
            bodyStateHandler.popDestOffToTable();
            DocBody destBody = ctx.getDestBody();
            destBody.setRowCell(rowIndex, -1);

            setupNextIterationCell(group, destBody);
        }

        /// <summary>
        /// Sets up the destination document by adding the content of the EachForTag cell to the
        /// end of the destination document. Adds the cell, paragraph, and char elements to the
        /// destination document. Ensures that the current indices of the destination body documents
        /// are in the correct state for future iterations.
        /// </summary>
        /// <param name="group"> The group who's next iteration is being setup.</param>
        /// <param name="destBody"> The destination body document that content is being populated.</param>
        private void setupNextIterationCell(ForEachGroup group, DocBody destBody) {
            int destRowNumCells = bodyStateHandler.currentDestRow().getTrueNumCells();
            int destRowIndex = bodyStateHandler.currentDestRowIndex();

            // Need to add merge cells that merge downwards from above this row
            addExpansionPaddingCellsAbove(destRowIndex, destRowNumCells);

            // Check for vertical merging and fix up the antecedent cell in the vertical chain.
            if (destRowIndex > 0) {
                ElementRow destAbove = bodyStateHandler.currentDestTable().getRow(destRowIndex - 1);
                // A vertical merge from the row above that crosses the insertion column is broken.
                // Otherwise the new cell would sit inside a merge chain.
                if (destAbove.getTrueNumCells() > destRowNumCells) {
                    ElementCell aboveCell = bodyStateHandler.currentDestTable().getRow(destRowIndex - 1).getTrueCell(destRowNumCells);
                    if (aboveCell != null && aboveCell.isVertMerged()) {
                        ElementTable destTable = (ElementTable)group.getForEachTag().getParentOfType(
                                ElementType.TABLE);
                        ElementCell mergeParent = !aboveCell.isFirstVertMerged()
                                ? aboveCell.getVertMergeParent()
                                : aboveCell;
                        ForEachMergeHandler mergeHandler = ctx.getForEachMergeHandler();
                        mergeHandler.breakForEachMerge(mergeParent, destTable);
                    }
                }
            }

            ElementCell groupFirstCell = (ElementCell)group.getForEachTag()
                    .getParentOfType(ElementType.CELL);
            ElementCell nextFirstCell = (ElementCell)Element.dup(groupFirstCell);
            // The copied start cell takes the next free column of the destination row.
            nextFirstCell.setColumnIndex(destRowNumCells);

            destBody.add(nextFirstCell);

            ElementPara para = (ElementPara)group.getForEachTag()
                    .getParentOfType(ElementType.PARA);
            destBody.add(Element.dup(para));

            // The start cell, its paragraph and the character before the tag are added in document
            // order. The body then resumes where the tag sat.
            ElementChar ch = bodyStateHandler.findCharToLeft(group.getForEachTag());
            destBody.add(Element.dup(ch));
        }

        /// <summary>
        /// Adds padding cells that vertical merge downwards from the row above starting at the end of the row
        /// in the destination body. This will continue iterating until the end index is reached.
        /// </summary>
        private void addExpansionPaddingCellsAbove(int mergingToRowIndex, int startColIndex) {
            ElementTable destTable = bodyStateHandler.currentDestTable();

            Dictionary<int, ElementCell> vertMergeCell = new Dictionary<int, ElementCell>();

            for (int i = 0; i < mergingToRowIndex; i++) {
                ElementRow rowAbove = destTable.getRow(i);
                // Jagged rows above are not padded.
                if (rowAbove.isForceJaggedRowBehavior()) continue;

                ElementCell cell = rowAbove.getLastCell();
                int cellCount = rowAbove.getTrueNumCells();
                while (cellCount < startColIndex) {
                    // An existing horizontal merge at the row end is widened instead of adding a
                    // cell. The count is re-read after each change, so the loop always moves
                    // forward.
                    if (cell.isHorzMerged()) {
                        // add to it.
                        cell.setNumHorzMerge(cell.getNumHorzMerge() + 1);
                        cellCount = rowAbove.getTrueNumCells();
                        continue;
                    }

                    ElementCell newCell = cell.duplicate(3, 0);
                    rowAbove.addCell(newCell);

                    if (newCell.isFirstVertMerged()) {
                        newCell.setNumVertMerged(1);
                        vertMergeCell[cellCount] = newCell;
                    }
                    else if (newCell.isChildVertMerged()) {
                        ElementCell parent;
                        vertMergeCell.TryGetValue(cellCount, out parent);
                        // A merge child with no parent earlier in this pass becomes the start of a
                        // new chain.
                        if (parent == null) {
                            // fix it as not vertically merged
                            newCell.unVerticallyMerge();
                            newCell.setNumVertMerged(1);
                            vertMergeCell[cellCount] = newCell;
                        }
                        else {
                            newCell.setVertMergeParent(parent);
                            parent.setNumVertMerged(parent.getNumVertMerged() + 1);
                        }
                    }
                    cellCount = rowAbove.getTrueNumCells();
                }
            }
        }

        /// <summary>
        /// Searches the foreach group tree and returns all current empty column foreach groups that
        /// are in the tree. An empty column for each means that a Column foreach tag was declared, but
        /// there was no data source data to expand into.
        /// </summary>
        public virtual List<ForEachGroup> getAllCurrentEmptyColumnExpands(TreeNode currentNode) {
            ForEachGroup currentGroup = (ForEachGroup)currentNode.getValue();
            List<ForEachGroup> groups = new List<ForEachGroup>();

            if (!currentGroup.isTreeRoot() && currentGroup.isEmpty()) {
                groups.Add(currentGroup);
            }

            foreach (TreeNode childNode in currentNode.getChildren()) {
                groups.AddRange(getAllCurrentEmptyColumnExpands(childNode));
            }

            return groups;
        }

        /// <summary>
        /// Searches the foreach group tree and returns all finished row block and column foreach groups whose
        /// initial start row equals the specified startRowIndex.
        /// </summary>
        /// <param name="startRowIndex"> start row index to check against</param>
        /// <returns> A list of the finished block type groups that start on the specified row.</returns>
        public virtual List<ForEachGroup> findAllFinishedAdjacentBlockTypeForeachGroups(int startRowIndex) {
            List<ForEachGroup> groups = new List<ForEachGroup>();
            findAllFinishedAdjacentBlockTypeForeachGroupsHelper(forEachGroupTree.getRoot(), startRowIndex, groups);

            return groups;
        }

        private void findAllFinishedAdjacentBlockTypeForeachGroupsHelper(TreeNode node, int startRowIndex,
            List<ForEachGroup> groups) {
            ForEachGroup group = (ForEachGroup)node.getValue();

            if (group.getType() == ForEachGroupType.ROW_BLOCK || group.getType() == ForEachGroupType.COLUMN) {
                if (group.isFinished()) {
                    GroupBounds initBounds = group.getInitialExpansionBounds();
                    if (initBounds.startRow == startRowIndex) {
                        groups.Add(group);
                    }
                }
            }

            foreach (TreeNode childNode in node.getChildren()) {
                findAllFinishedAdjacentBlockTypeForeachGroupsHelper(childNode, startRowIndex, groups);
            }
        }

        /// <summary>
        /// Determines if the ending merge index is equal to the group's ending index
        /// and the horizontal merge starting index is the same as the group's start index.
        /// </summary>
        /// <returns> true if the merge index is equal</returns>
        private bool horizontalMergeIsFullWidthOfForeachBounds(ForEachGroup group, ElementCell cell) {
            return cell.getColumnIndex() == group.getInitialExpansionBounds().startCol
                    && cell.getColumnIndex() + cell.getNumHorzMerge() - 1 ==
                    group.getInitialExpansionBounds().endCol;
        }

        /// <summary>
        /// Determines if the horizontal merge indices are contained with the
        /// group's expansion bounds
        /// </summary>
        /// <returns> true if the ending merge index is within the group's ending index. </returns>
        private bool horizontalMergeIsContainedInForeachBounds(ForEachGroup group, ElementCell cell) {
            return !(cell.getColumnIndex() < group.getInitialExpansionBounds().startCol
                    || cell.getColumnIndex() > group.getInitialExpansionBounds().endCol
                    || cell.getColumnIndex() + cell.getNumHorzMerge() - 1 >
                    group.getInitialExpansionBounds().endCol);
        }

        /// <summary>
        /// Iterates to the first cell after the column expand set that are finished processing and
        /// updates the body document indexes.
        /// </summary>
        /// <param name="group"> The column group</param>
        /// <param name="currIt"> The document iterator where the structural element content in the foreach group is stored</param>
        /// <returns> The updated iterator that is ready for use in the destination document.</returns>
        private DocIterator setToFirstCellAfterForEach(ForEachGroup group, DocIterator currIt) {
            if (group.getType() == ForEachGroupType.COLUMN && group.getDocIterator() == null) { // case of Empty Column Group
                return currIt;
            }
            else if (group.getType() == ForEachGroupType.COLUMN && moreColumnsInSourceTable(group)) { // we need to iterate to the last cell in the group
                currIt = group.getDocIterator();

                GroupBounds initExpand = group.getInitialExpansionBounds();
                int rowShift = 0;
                // The loop stops at the first cell past the group's initial end column. Each
                // jagged row end passed on the way pushes the target row down by one.
                while (currIt.hasNext() && (!(currIt.peek() is ElementCell)
                                            || ((ElementCell)currIt.peek()).getColumnIndex() <= initExpand.endCol))
                {
                    if (currIt.peek() is ElementRowEnd &&
                            ((ElementRowEnd)currIt.peek()).getRow().isForceJaggedRowBehavior()) {
                        rowShift++;
                    }
                    currIt.next();
                }

                // We have to pop off dest body bc we process every row in table.
                bodyStateHandler.popDestOffToTable();
                // Destination indices are set to the start row plus the jagged shift, with cell
                // -1, so the next cell written is the first of that row.
                ctx.getDestBody().setTrueRowCell(group.getCurrentIterationBounds().startRow + rowShift, -1);
                return currIt;
            }
            return currIt;
        }

        /// <summary>
        /// Determines if the source table has columns to the right of the group's initial bounds.
        /// </summary>
        private bool moreColumnsInSourceTable(ForEachGroup group) {
            return group.getInitialExpansionBounds().endCol < srcTable.getNumCells() - 1;
        }

        /// <summary>
        /// Handles a column expansion at the end of a cell. This will determine if the column expansion bounds were
        /// met and if the source and destination bodies need to be updated.
        /// </summary>
        /// <param name="group"> column expansion group</param>
        /// <param name="currIt"> The document iterator where the structural element content in the
        /// foreach group is stored</param>
        /// <param name="destCell"> The ending cell of the column expansion in the destination document</param>
        /// <param name="columnCheckAdjustment"> Adjustment that is needed when a column expansion is set up for overflow</param>
        /// <returns> The updated DocIterator based on the determination of an end column for each expansion set.</returns>
        private DocIterator handleOnCellEndColumnExpand(ForEachGroup group, DocIterator currIt, ElementCell destCell,
            int columnCheckAdjustment) {

            if (determineIfEndOfColumnBounds(group, destCell) && !group.isFinished()) {
                // On the first iteration with no destination row below, the cell end means the row
                // end. Otherwise the iterator moves to the next row's last cell.
                if (group.getNumIterations() < 1
                    && !bodyStateHandler.isRowInDestTable(bodyStateHandler.currentDestRowIndex() + 1)) {

                    if (bodyStateHandler.currentDestRowIndex() == group.getCurrentIterationBounds().endRow
                        && group.isEmpty()) {
                        if (group.isEmptyWithContent()) {
                            // The empty-with-content placeholder is closed. Its merge is shrunk,
                            // and the skip and content mode are cleared before the content after
                            // the end tag resumes.
                            ctx.setSkipCell(null);
                            ensureParaInCell(group);
                            updateDestCellHorzMerge(destCell, group);
                            ctx.setEmptyColumnExpandWithContentMode(false);
                        }
                        else {
                            bodyStateHandler.popDestOffToTable();
                        }

                        return group.getEndForEachContentIterator();
                    }

                    if (group.isEmptyWithContent() && destCell.isHorzMerged()) {
                        updateDestCellHorzMerge(destCell, group);
                    }

                    if (columnExpansionBoundsShrunkFromNestedLogicGroup(group, currIt)) {
                        return currIt;
                    }

                    bodyStateHandler.adjustDestBodyIteratorToRowEnd(currIt);
                }
                else if (destCell != null) {
                    if (columnExpansionBoundsShrunkFromNestedLogicGroup(group, currIt)) {
                        return currIt;
                    }
                    bodyStateHandler.adjustDestBodyIteratorToLastCellInNextRow(currIt, group, destCell);
                }
                else {
                    bodyStateHandler.adjustDestBodyIteratorToForeachGroupEnd(currIt, group);
                }

                return currIt;
            }

            ForEachGroup group1 = ctx.currentColumnExpansion(bodyStateHandler.currentDestRowIndex(),
                bodyStateHandler.currentDestColumnIndex(), destCell);
            if (group1 == null || group1.isFinished()) {
                return handleCellsAfterColumnExpandComplete(currIt, columnCheckAdjustment);
            }
            else {
                // We say that we have reached a foreach group in this case, and thus
                // we should not throw an exception because we do not expect the expansion to continue
                return currIt;
            }
        }

        /// <summary>
        /// Determines if the end of the expansion bounds has been reached.
        /// </summary>
        /// <returns> Returns true if the end of the destination cell index is equal to the
        /// column expansion bounds and false otherwise.</returns>
        private bool determineIfEndOfColumnBounds(ForEachGroup group, ElementCell destCell) {

            if (destCell == null) {
                return true;
            }

            // Force-deleted cells are subtracted, so indices match the group bounds. For example,
            // column 6 with 2 deleted cells compares as 4.
            int destCellInd = bodyStateHandler.currentDestRow().getNumForceDeleteCells();

            int destCellIndex = destCell.getColumnIndex() - destCellInd;

            if (destCellIndex == group.getCurrentIterationBounds().endCol) {
                return true;
            }

            if (destCell.isHorzMerged() && determineIfEndOfColumnBoundsHorizMerge(group, destCell, destCellIndex)) {
                return true;
            }

            // This handles the specific case when we are in an Empty ColumnOrder iteration of a ForEachGroup.
            // This prevents the iteration from expanding into more columns (since our Empty ColumnOrder iteration should
            // be 1 column).
            if (group.isCompletelyEmpty()) {
                // A completely empty group fills one column, so its end is the cell index plus the
                // merge width.
                int destCellRightInd = destCell.getNumHorzMerge() + destCellIndex;
                if (destCellRightInd  == group.getCurrentIterationBounds().endCol ) {
                    return true;
                }
            } else if (group.getInitialColumnAdjustmentFromLogic() > 0) {
                // When logic moved the group right, the end is expected that many columns later.
                if (destCellIndex == group.getCurrentIterationBounds().endCol + group.getInitialColumnAdjustmentFromLogic()) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines if the ending merge index is equal to the group's current
        /// iteration's last index.
        /// </summary>
        private bool determineIfEndOfColumnBoundsHorizMerge(ForEachGroup group, ElementCell destCell, int destCellIndex) {
            int mergedEndIndex = destCellIndex + destCell.getNumHorzMerge() - 1;
            if (mergedEndIndex - group.getCurrentIterationBounds().endCol >= 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ensures that the destination body has a paragraph in it when the column expansion is being
        /// performed while the group is in empty-with-content mode.
        /// </summary>
        private void ensureParaInCell(ForEachGroup group) {
            DocIterator endIt = group.getEndForEachContentIterator().snapshot();
            endIt.next();

            EndForEachTag tag = group.getEndForEachTag();
            ElementPara para = (ElementPara)tag.getParentOfType(ElementType.PARA);

            ctx.getDestBody().add(para.duplicate(3, 0));

            ElementChar ch = bodyStateHandler.findCharToLeft(tag);
            ctx.getDestBody().add(ch.duplicate(3, 0));
        }

        /// <summary>
        /// Updates the number of cells that the horizontal merge spans from the destCell that was just ended. This is
        /// necessary for the destination body cell when a column expansion is performed.
        /// </summary>
        /// <param name="destCell"> The destination body cell to update</param>
        /// <param name="group"> The column group that was just ended.</param>
        private void updateDestCellHorzMerge(ElementCell destCell, ForEachGroup group) {

            if (destCell.isHorzMerged()) {
                int groupColBoundsCount = group.getInitialExpansionBounds().endCol
                                          - group.getInitialExpansionBounds().startCol;
                // The merge loses the group's width, because the placeholder stands for only one
                // column. For example, 4 merged over columns 2..4 becomes 2.
                int newNumHorzMerge = destCell.getNumHorzMerge() - groupColBoundsCount;
                destCell.setNumHorzMerge(newNumHorzMerge);
            }
        }

        /// <summary>
        /// Determines if the column expansion bounds were shrunk in the logic because of some nested
        /// logic group that didn't finish its column bounds.
        /// </summary>
        private bool columnExpansionBoundsShrunkFromNestedLogicGroup(ForEachGroup group, DocIterator currIt) {
            int groupColumnCount = group.getInitialExpansionBounds().endCol - group.getInitialExpansionBounds().startCol;
            int currIterCount = group.getCurrentIterationBounds().endCol - group.getCurrentIterationBounds().startCol;

            // When a nested logic group narrowed this iteration on its last row, the body skips to
            // the end-if instead.
            if (currIterCount < groupColumnCount && group.getCurrentIterationBounds().endRow ==
                    bodyStateHandler.currentDestRowIndex()) {
                bodyStateHandler.adjustDestBodyIteratorToEndIf(currIt);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to ensure that there are no more source document rows in the source table. If there are then it
        /// fetches the next rows and assigns it to the destination body. If there are no more rows, it sets
        /// the row end to the last cell of the last row in the destination body.
        /// </summary>
        private DocIterator handleCellsAfterColumnExpandComplete(DocIterator currIt, int columnCheckAdjustment) {

            ForEachGroup rightGroup = findLeftAdjacentColumnForeachGroups(bodyStateHandler.currentDestRowIndex(),
                bodyStateHandler.currentDestColumnIndex() + columnCheckAdjustment, false)
                .OrderByDescending(group => ForEachGroup.getInitialExpansionBoundsEndCol(group))
                .FirstOrDefault();

            if (currIt.peek() is ElementRowEnd && rightGroup != null &&
                rightGroup.getType() == ForEachGroupType.COLUMN
                && bodyStateHandler.currentDestRowIndex() !=
                rightGroup.getFullExpansionBounds().endRow)
            {
                // The current destination row is already updated, so we check
                // that we aren't already at the last row.
                if (bodyStateHandler.currentDestRowIndex() == bodyStateHandler.currentDestTable().getNumRows() - 1) {
                    return currIt;
                }

                ctx.getDestBody().setTrueRowCell(bodyStateHandler.currentDestRowIndex() + 1, -1);

                int rowShift = 0;
                GroupBounds initExpand = rightGroup.getInitialExpansionBounds();

                while (currIt.hasNext()
                    && (!(currIt.peek() is ElementCell)
                        || ((ElementCell)currIt.peek()).getColumnIndex()
                            <= (initExpand.endCol + rightGroup.getInitialColumnAdjustmentFromLogic())))
                {
                    currIt.next();

                    if (currIt.hasNext() && currIt.peek() is ElementRowEnd) {
                        rowShift++;
                    }
                }

                ctx.getDestBody().setTrueRowCell(bodyStateHandler.currentDestRowIndex() + rowShift, -1);
            }
            return currIt;
        }

        private void handleVertMergeValidityCheck(ElementCell cell,
            List<ForEachGroup> rowForEaches, List<ForEachGroup> blockForEaches, List<ForEachGroup> columnForEaches) {

            int startRow = cell.getRow().getRowIndex();
            int endRow = cell.getRow().getRowIndex() + cell.getNumVertMerged() - 1;
            int startCol = cell.getColumnIndex();

            foreach (ForEachGroup group in rowForEaches) {
                handleRowLegacyVertMergeValidityCheck(group, startRow, endRow);
            }

            foreach (ForEachGroup group in blockForEaches) {
                handleRowBlockVertMergeValidityCheck(group, startRow, endRow, startCol);
            }

            foreach (ForEachGroup group in columnForEaches) {
                handleColumnVertMergeValidityCheck(group, startRow, endRow, startCol);
            }
        }

        private void handleRowLegacyVertMergeValidityCheck(ForEachGroup group, int mergeStart, int mergeEnd) {
            GroupBounds initBounds = group.getInitialExpansionBounds();

            // A vertical merge may not cross only one boundary of a row group. For example, with a
            // group spanning rows 2..4, a merge over rows 1..3 is rejected, while a merge over
            // rows 1..5 is allowed.
            if (mergeStart < initBounds.startRow && mergeEnd >= initBounds.startRow &&
                mergeEnd < initBounds.endRow)
            {
                throw new ForeachTagException("Vertically merged cell that " +
                        "starts before the Row/Legacy Foreach group and ends before the end of the group",
                        108, group.getForEachTag());
            }
            else if (mergeStart > initBounds.startRow && mergeStart <= initBounds.endRow &&
                    mergeEnd > initBounds.endRow)
            {
                throw new ForeachTagException("Vertically merged cell that " +
                        "starts in the Row/Legacy Foreach group and ends after the end of the group",
                        108, group.getForEachTag());
            }
        }

        private void handleRowBlockVertMergeValidityCheck(ForEachGroup group, int mergeStart, int mergeEnd, int mergeStartCol) {
            GroupBounds initBounds = group.getInitialExpansionBounds();

            // Row-block groups only care about merges whose start column lies inside the block's
            // columns.
            if (mergeStartCol < initBounds.startCol || mergeStartCol > initBounds.endCol) {
                return;
            }

            if (mergeStart < initBounds.startRow && mergeEnd >= initBounds.startRow &&
                mergeEnd < initBounds.endRow)
            {
                throw new ForeachTagException("Vertically merged cell that " +
                        "starts before the Row-Block Foreach group and ends before the end of the group",
                        108, group.getForEachTag());
            }
            else if (mergeStart > initBounds.startRow && mergeStart <= initBounds.endRow &&
                    mergeEnd > initBounds.endRow)
            {
                throw new ForeachTagException("Vertically merged cell that " +
                        "starts in the Row-Block Foreach group and ends after the end of the group",
                        108, group.getForEachTag());
            }
        }

        private void handleColumnVertMergeValidityCheck(ForEachGroup group, int mergeStart, int mergeEnd, int mergeStartCol) {
            GroupBounds initBounds = group.getInitialExpansionBounds();

            // Here a merge is rejected if it crosses the start row or the end row of the column
            // group. The check uses strict comparisons, so a merge that ends exactly on the start
            // row passes.
            bool fallWithinAtAnyBounds =
                    (mergeStart < initBounds.startRow && mergeEnd > initBounds.startRow)
                        || (mergeEnd > initBounds.endRow && mergeStart < initBounds.endRow);

            // The end column is exclusive here, so a merge starting in the group's last column is
            // not checked.
            bool fallsWithinColBounds = mergeStartCol >= initBounds.startCol && mergeStartCol < initBounds.endCol;

            if (fallWithinAtAnyBounds && fallsWithinColBounds)
            {
                throw new ForeachTagException("Vertically merged cell that " +
                        "is not fully contained within the Column Foreach group",
                        108, group.getForEachTag());
            }
        }

        /// <summary>
        /// Checks to ensure that all cells that are horizontally merged are within the bounds of their
        /// respective groups, and if the horizontal merge is spanning multiple groups, that those starting
        /// and ending indices are within the group bounds (i.e. a horizontal merge that is spanning from
        /// column 1 of one group to column 4 of another group)
        /// </summary>
        /// <param name="cell"> The cell with horizontal merge count &gt; 1 to check</param>
        /// <param name="cfgs"> All column foreach groups that the cells should be checked against</param>
        /// <returns> true if the horizontally merged cell falls within the bounds of the column foreach groups</returns>
        private bool checkForValidHorizontalMergeBounds(ElementCell cell, List<ForEachGroup> cfgs) {
            int cellStartIndex = cell.getColumnIndex();
            int size = cfgs.Count;
            ForEachGroup secondForeachGroup = null;

            for (int i = 0; i < size; i++) {
                GroupBounds cell2Bounds = cfgs[i].getInitialExpansionBounds();
                int mergeEndIndex = cellStartIndex + cell.getNumHorzMerge() - 1;

                // Groups whose rows do not include this cell's row are ignored.
                if (cell.getRow().getRowIndex() < cell2Bounds.startRow ||
                    cell.getRow().getRowIndex() > cell2Bounds.endRow)
                {
                    continue;
                }

                if (cell.getColumnIndex() > cell2Bounds.startCol && cell.getColumnIndex() < cell2Bounds.endCol &&
                    mergeEndIndex > cell2Bounds.endCol)
                {
                    return false;
                }

                // Once a merge has run past one group's end, it must not reach into a later
                // group's start as well.
                if (secondForeachGroup != null && mergeEndIndex >= cell2Bounds.startCol) {
                    return false;
                }

                if (cell.getColumnIndex() > cell2Bounds.startCol && cell.getColumnIndex() <= cell2Bounds.endCol
                                                                 && mergeEndIndex > cell2Bounds.endCol) {
                    secondForeachGroup = cfgs[i];
                }

                // A merge that starts before a group may end inside it only exactly at its last
                // column.
                if (cell.getColumnIndex() < cell2Bounds.startCol && mergeEndIndex >= cell2Bounds.startCol &&
                    mergeEndIndex < cell2Bounds.endCol)
                {
                    return false;
                }
            }
            return true;
        }

        private void updateRowExpansionBoundsHelper(TreeNode node, ForEachGroup changedGroup, int iterEndRow, int groupInitRowChange, bool shouldFinishAll) {
            int indValue = shouldFinishAll ? 1 : 0;
            java.util.List children = node.getChildren();
            GroupBounds changedGroupInitBounds = changedGroup.getInitialExpansionBounds();

            foreach (TreeNode child in children) {
                ForEachGroup group = (ForEachGroup)child.getValue();
                GroupBounds currIterBounds = group.getCurrentIterationBounds();
                GroupBounds initBounds = group.getInitialExpansionBounds();
                // The group that changed
                if (group == changedGroup) {
                    // The changed group restarts at the iteration's end row and keeps its template
                    // height. For example, rows 5..7 get height 2.
                    group.setCurrentIterationBounds(iterEndRow, currIterBounds.startCol, iterEndRow + groupInitRowChange,
                            currIterBounds.endCol);
                    group.updateFullExpansionBounds(iterEndRow + groupInitRowChange, currIterBounds.endCol);

                    updateRowExpansionBoundsHelper(child, changedGroup, iterEndRow, groupInitRowChange, indValue != 0);

                }
                else if (group.getAllParentGroups().contains(changedGroup)) {
                    int rowShift = initBounds.endRow - initBounds.startRow;
                    int rowOffset = initBounds.startRow - changedGroupInitBounds.startRow;
                    // A child that starts in the parent's cell keeps the same offset. Otherwise it
                    // is placed one row lower.
                    int possibleOffset = group.parentBoundsStartsInSameCell() ? 0 : 1;

                    int groupStartIndex = changedGroup.getCurrentIterationBounds().startRow
                                          + rowOffset + possibleOffset;
                    int groupEndIndex = groupStartIndex + rowShift;

                    group.setCurrentIterationBounds(groupStartIndex, initBounds.startCol, groupEndIndex,
                            initBounds.endCol);
                    group.setFullExpansionBounds(groupStartIndex, initBounds.startCol, groupEndIndex,
                            initBounds.endCol);
                    // Descendants are reset so they run again inside the new iteration.
                    group.resetForNextIteration();

                    updateRowExpansionBoundsHelper(child, changedGroup, iterEndRow, groupInitRowChange, indValue != 0);
                }
                else if ((changedGroup.getType() != ForEachGroupType.ROW_BLOCK ||
                          changedGroup.getAllParentGroups().contains(group))
                         && initBounds.startRow <= changedGroupInitBounds.startRow
                         && initBounds.endRow >= changedGroupInitBounds.startRow
                         && !group.getAllParentGroups().contains(changedGroup))
                {
                    // A group that spans the changed group's start row without being nested in it gets its
                    // end bounds extended by the number of shifted rows.
                    if (changedGroup.getType() != ForEachGroupType.ROW_BLOCK || indValue != 0) {
                        int realEnd = Math.Max(currIterBounds.endRow + groupInitRowChange,
                                iterEndRow + groupInitRowChange);
                        group.setCurrentIterationBounds(currIterBounds.startRow, currIterBounds.startCol, realEnd,
                                currIterBounds.endCol);
                        group.updateFullExpansionBounds(realEnd, currIterBounds.endCol);
                    }
                    updateRowExpansionBoundsHelper(child, changedGroup, iterEndRow, groupInitRowChange, indValue != 0);
                }
                else if (initBounds.startRow > changedGroupInitBounds.startRow) {
                    GroupBounds groupFullBounds = group.getFullExpansionBounds();
                    // Groups that start lower move down by the height plus one. With a height of
                    // 0, they do not move.
                    int modifier = groupInitRowChange > 0 ? 1 : 0;
                    group.setCurrentIterationBounds(
                            currIterBounds.startRow + groupInitRowChange + modifier,
                            currIterBounds.startCol,
                            currIterBounds.endRow + groupInitRowChange + modifier,
                            currIterBounds.endCol);

                    group.setFullExpansionBounds(
                            groupFullBounds.startRow + groupInitRowChange + modifier,
                            groupFullBounds.startCol,
                            groupFullBounds.endRow + groupInitRowChange + modifier,
                            groupFullBounds.endCol);

                    updateRowExpansionBoundsHelper(child, changedGroup, iterEndRow, groupInitRowChange, indValue != 0);
                }
            }
        }

        private void updateColumnExpansionBoundsHelper(TreeNode node, ForEachGroup changedGroup, int startIndInclusive, int groupColShift) {
            java.util.List children = node.getChildren();
            GroupBounds changedBounds = changedGroup.getInitialExpansionBounds();

            foreach (TreeNode child in children) {
                ForEachGroup group = (ForEachGroup)child.getValue();
                bool isBlockType =
                        group.getType() == ForEachGroupType.ROW_BLOCK
                        || group.getType() == ForEachGroupType.COLUMN;

                GroupBounds currIterBounds = group.getCurrentIterationBounds();
                GroupBounds groupInit = group.getInitialExpansionBounds();

                // The group that changed, unless it is empty
                if (group == changedGroup) {
                    // An empty changed group keeps its bounds. Only its neighbours shift.
                    if (changedGroup.isEmpty()) {
                        continue;
                    }

                    group.setCurrentIterationBounds(currIterBounds.startRow, startIndInclusive, currIterBounds.endRow,
                            startIndInclusive + groupColShift);
                    group.updateFullExpansionBounds(currIterBounds.endRow,startIndInclusive + groupColShift);

                    // The enclosing logic block is widened to the new end column.
                    if (group.getParentLogicBlock() != null) {
                        var logicBlock = group.getParentLogicBlock();
                        GroupBounds logicBlockBounds = logicBlock.getCurrentBounds();
                        group.getParentLogicBlock().getLogicGroup().updateCurrentBounds(
                            logicBlockBounds.endRow,
                            logicBlockBounds.endCol + groupColShift + 1,
                            logicBlock
                        );
                    }
                }
                else if (isBlockType
                         && groupInit.startRow == changedBounds.startRow
                         && groupInit.endRow == changedBounds.endRow
                         && groupInit.startCol >= changedBounds.startCol)
                {
                    GroupBounds updateBounds = group.getFullExpansionBounds();
                    // Neighbours move one column further than the width when the changed group is
                    // not empty, to make room for the new iteration.
                    int emptyShift = changedGroup.isEmpty() ? 0 : 1;
                    int shift = groupColShift + emptyShift;

                    group.setCurrentIterationBounds(
                            currIterBounds.startRow, currIterBounds.startCol + shift,
                            currIterBounds.endRow, currIterBounds.endCol + shift
                    );
                    group.setFullExpansionBounds(
                        updateBounds.startRow, updateBounds.startCol + shift,
                        updateBounds.endRow, updateBounds.endCol + shift
                    );

                    if (group.getParentLogicBlock() != null) {
                        LogicBlock parentBlock = group.getParentLogicBlock();
                        GroupBounds parentLogicBounds = parentBlock.getCurrentBounds();

                        group.getParentLogicBlock().getLogicGroup().updateCurrentBounds(
                            parentLogicBounds.startRow, parentLogicBounds.startCol + shift,
                            parentLogicBounds.endRow, parentLogicBounds.endCol + shift,
                            parentBlock
                        );
                    }
                }
                else if (groupInit.startRow <= changedBounds.startRow
                         && groupInit.endRow >= changedBounds.startRow)
                {
                    updateColumnExpansionBoundsHelper(child, changedGroup, startIndInclusive, groupColShift);
                }
            }
        }

        private void updateColumnExpansionBoundsForEmptyHelper(TreeNode node, ForEachGroup changedGroup, int startIndInclusive, int groupColShift) {
            java.util.List children = node.getChildren();
            GroupBounds changedBounds = changedGroup.getInitialExpansionBounds();

            foreach (TreeNode child in children) {
                ForEachGroup group = (ForEachGroup)child.getValue();
                GroupBounds currIterBounds = group.getCurrentIterationBounds();
                GroupBounds groupInit = group.getInitialExpansionBounds();

                bool isBlockType = group.getType() == ForEachGroupType.ROW_BLOCK
                                   || group.getType() == ForEachGroupType.COLUMN;

                if (isBlockType && group != changedGroup
                                && groupInit.startRow == changedBounds.startRow
                                && groupInit.endRow == changedBounds.endRow
                                && groupInit.startCol >= changedBounds.startCol)
                {
                    GroupBounds updateBounds = group.getFullExpansionBounds();
                    group.setCurrentIterationBounds(
                        currIterBounds.startRow, currIterBounds.startCol + groupColShift,
                        currIterBounds.endRow, currIterBounds.endCol + groupColShift
                    );
                    group.setFullExpansionBounds(
                        updateBounds.startRow, updateBounds.startCol + groupColShift,
                        updateBounds.endRow, updateBounds.endCol + groupColShift
                    );
                }
                else if (groupInit.startRow <= changedBounds.startRow
                         && groupInit.endRow >= changedBounds.startRow)
                {
                    updateColumnExpansionBoundsHelper(child, changedGroup, startIndInclusive, groupColShift);
                }
            }
        }

        /// <summary>
        /// Searches the foreach group tree and returns all foreach groups of the specified type
        /// contained within the group list.
        /// </summary>
        /// <returns> a list of groups that match the given type</returns>
        private List<ForEachGroup> getForEachGroupsByType(List<ForEachGroupType> types) {
            List<ForEachGroup> groups = new List<ForEachGroup>();
            getForEachGroupsByTypeHelper(types, forEachGroupTree.getRoot(), groups);

            return groups;
        }

        private void getForEachGroupsByTypeHelper(List<ForEachGroupType> types, TreeNode node, List<ForEachGroup> groups) {
            ForEachGroup group = (ForEachGroup)node.getValue();

            if (types.Contains(group.getType())) {
                groups.Add(group);
            }

            foreach (TreeNode childNode in node.getChildren()) {
                getForEachGroupsByTypeHelper(types, childNode, groups);
            }
        }

        /// <summary>
        /// Searches the tree structure by DFS to find the foreach group whose initial bounds match the given
        /// indices. The initial bounds are the first foreach block that created the group. Iterations of the foreach
        /// will have "current" bounds and therefore will not be found by this method.
        ///
        /// <para>This does not match with empty column expand case when checking the column expansion bounds.</para>
        ///
        /// If the bounds are &gt;= the start and &lt;= the end index, then the group is valid.
        /// </summary>
        /// <param name="rowIndex"> The staring index value</param>
        /// <param name="colIndex"> The cell number in that row that the expansion starts at.</param>
        /// <param name="includeNonStartedGroups"> Determines if groups that have not started should be included in the search</param>
        /// <returns> The foreach group that the row, col pair matches with, or null if there are no
        /// foreach groups that this pair belongs to.</returns>
        public virtual ForEachGroup determineForEachGroupFromInitialBounds(int rowIndex, int colIndex,
            bool includeNonStartedGroups) {
            ExpansionGroupSearchCriteria searchCriteria = new ExpansionGroupSearchCriteria.ExpansionSearchBuilder()
                    .setRowIndex(rowIndex)
                    .setColIndex(colIndex)
                    .setIncludeNonStartedGroups(includeNonStartedGroups)
                    .setIncludeFinishedGroups(true)
                    .setUseInitialBounds(true)
                    .setCheckCurrentCell(true)
                    .build();
            return determineForEachGroupHelper(forEachGroupTree.getRoot(), searchCriteria);
        }

        /// <summary>
        /// Searches the tree structure by DFS to find the foreach group whose bounds match the given
        /// indices. The bounds used are the full expansion bounds. So this will include iterations of the
        /// foreach that have been finished, including the last iteration.
        ///
        /// If the bounds are &gt;= the start and &lt;= the end index, then the group is valid.
        /// <para>This will skip tree nodes where the foreach group is finished and will not search those child nodes.
        /// The search also will not return the group that contains the args if it is finished.</para>
        /// </summary>
        private ForEachGroup determineForEachGroupHelper(TreeNode node, ExpansionGroupSearchCriteria criteria) {
            ForEachGroup group = (ForEachGroup)node.getValue();
            if (!group.isTreeRoot()) {
                bool isGroupWithinBounds;

                if (criteria.isUseInitialBounds()) {
                    isGroupWithinBounds =
                            group.getInitialExpansionBounds().isWithinBounds(group, criteria.getRowIndex(),
                                criteria.getColIndex(), criteria.getDestCell(), rowExpansionMode);
                }
                else if (group.isCompletelyEmpty()) {
                    // For a completely empty group, cell-end searches look just past the current
                    // cell, including its merge width. This is because the group takes up no
                    // columns of its own.
                    int emptyCheckColInd = criteria.getColIndex();
                    if (!criteria.isCheckCurrentCell()) {
                        if (criteria.getDestCell() != null) {
                            emptyCheckColInd += criteria.getDestCell().getNumHorzMerge();
                        }
                        else {
                            ++emptyCheckColInd;
                        }
                    }

                    isGroupWithinBounds =
                            group.getCurrentIterationBounds().isWithinBounds(group, criteria.getRowIndex(),
                                emptyCheckColInd, null, rowExpansionMode);
                }
                else {
                    isGroupWithinBounds =
                            group.getCurrentIterationBounds().isWithinBounds(group, criteria.getRowIndex(),
                                criteria.getColIndex(), criteria.getDestCell(), rowExpansionMode);
                }

                if (!isGroupWithinBounds) {
                    return null;
                }

                // Completely empty groups are returned even when not started or already finished.
                if (!criteria.isIncludeNonStartedGroups() && !group.isStarted() && !group.isCompletelyEmpty()) {
                    return null;
                }

                if (!criteria.isIncludeFinishedGroups() && group.isFinished() && !group.isCompletelyEmpty()) {
                    return null;
                }

                if (!criteria.isIncludedFinishedSameCellGroups()
                    && group.isFinished() && group.getInitialExpansionBounds().isSameCell())
                {
                    return null;
                }
            }

            // A non-empty matching child wins over an empty one. The empty one is used only when
            // nothing else matches.
            ForEachGroup emptySameCellGroup = null;
            foreach (TreeNode child in node.getChildren()) {
                ForEachGroup resultGroup = determineForEachGroupHelper(child, criteria);
                if (resultGroup != null) {
                    if (resultGroup.isCompletelyEmpty()) {
                        emptySameCellGroup = resultGroup;
                    }
                    else {
                        return resultGroup;
                    }
                }
            }

            if (emptySameCellGroup != null) {
                return emptySameCellGroup;
            }

            return group.isTreeRoot() ? null : group;
        }

        /// <summary>
        /// Searches the foreach group tree and returns all foreach groups adjacent to the left of the given
        /// cell indices in order of the closest groups to the farthest groups.
        /// ForEach groups that have not been finished or begun will be included.
        /// <para>It will reject groups that have any indices greater than
        /// the given cell indices.</para>
        /// </summary>
        /// <param name="rowIndex"> row Index of the search</param>
        /// <param name="colIndex"> col Index of the search</param>
        /// <param name="nonFinishedOnly"> true if finished groups should be excluded.
        /// False if non-started, started and finished groups should be returned.</param>
        /// <param name="isFirstCall"> true if started groups should be excluded.</param>
        private List<ForEachGroup> findAllAdjacentForeachGroups(ForEachGroupType type, SearchDirection direction, int rowIndex, int colIndex, bool nonFinishedOnly, bool isFirstCall) {
            int indValue = nonFinishedOnly ? 1 : 0;
            int indValue1 = isFirstCall ? 1 : 0;
            return findAllAdjacentForeachGroups(
                    new List<ForEachGroupType> { type }, direction, rowIndex, colIndex, indValue != 0, indValue1 != 0
            );
        }

        /// <summary>
        /// Searches the foreach group tree and returns all foreach groups whose type is contained with the
        /// List of the specified types.
        /// </summary>
        private List<ForEachGroup> findAllAdjacentForeachGroups(List<ForEachGroupType> types, SearchDirection direction, int rowIndex, int colIndex, bool nonFinishedOnly, bool isFirstCall) {
            int indValue = nonFinishedOnly ? 1 : 0;
            int indValue1 = isFirstCall ? 1 : 0;

            List<ForEachGroup> groups = new List<ForEachGroup>();
            findAllAdjacentForeachGroupsHelper(forEachGroupTree.getRoot(),
                    types, direction, rowIndex, colIndex, indValue != 0,  indValue1 != 0, groups);
            return groups;
        }

        /// <summary>
        /// Searches the foreach group tree and returns all foreach groups whose type is contained with the
        /// List of the specified types.
        /// </summary>
        private void findAllAdjacentForeachGroupsHelper(TreeNode node, List<ForEachGroupType> types, SearchDirection direction, int rowIndex, int colIndex, bool nonFinishedOnly, bool isFirstCall, List<ForEachGroup> groups) {
            int indValue = nonFinishedOnly ? 1 : 0;
            int indValue1 = isFirstCall ? 1 : 0;
            ForEachGroup group = (ForEachGroup)node.getValue();
            bool isAdjacent = false;

            if (!group.isTreeRoot()) {
                if (types == null || types.Contains(group.getType())) {
                    bool startRowWithinBounds =
                            group.getCurrentIterationBounds().startRow <= rowIndex
                            && group.getCurrentIterationBounds().endRow >= rowIndex;

                    bool correctAdjacentDirection;
                    if (direction == SearchDirection.LEFT) {
                        if (!group.isCompletelyEmpty()) {
                            // A completely empty group also counts as left when its end column
                            // equals the search column.
                            correctAdjacentDirection = group.getCurrentIterationBounds().endCol
                                                       < colIndex;
                        }
                        else {
                            correctAdjacentDirection = group.getCurrentIterationBounds().endCol
                                                       <= colIndex;
                        }
                    }
                    else {
                        correctAdjacentDirection = group.getCurrentIterationBounds().startCol > colIndex;
                    }

                    isAdjacent = startRowWithinBounds && correctAdjacentDirection;
                }
            }

            // Descendants are searched before this group is added, so deeper groups appear first
            // in the list.
            foreach (TreeNode childNode in node.getChildren()) {
                findAllAdjacentForeachGroupsHelper(childNode, types, direction, rowIndex, colIndex, indValue != 0,  indValue1 != 0, groups);
            }

            if (!isAdjacent) {
                return;
            }

            if (indValue1 != 0 && group.isStarted()) {
                return; // Already started
            }

            if (indValue != 0 && group.isFinished()) {
                return; // Already finished
            }

            groups.Add(group);
        }

        private bool groupsFinishedProcessing(TreeNode node) {
            if (node == null) {
                return true;
            }

            if (!((ForEachGroup)node.getValue()).isTreeRoot()) {
                ForEachGroup group = (ForEachGroup)node.getValue();
                if (!group.isFinished() && !group.isSkipped()) {
                    return false;
                }
            }

            foreach (TreeNode tempNode in node.getChildren()) {
                bool childFinished = groupsFinishedProcessing(tempNode);
                if (!childFinished) {
                    return false;
                }
            }

            return true;
        }

        private void rebaseBounds(ForEachGroup group, int rowShift) {
            var initBounds = group.getInitialExpansionBounds();
            int updatedStart = shiftRow(initBounds.startRow, rowShift);
            int updatedEnd = shiftRow(initBounds.endRow, rowShift);
            group.setCurrentIterationBounds(updatedStart,
                    initBounds.startCol, updatedEnd, initBounds.endCol);
            group.setFullExpansionBounds(updatedStart,
                    initBounds.startCol, updatedEnd, initBounds.endCol);
        }

        private void resetForNewSheetHelper(ForEachGroup group, int rowShift) {
            group.resetForNextIteration();
            group.setInitialColumnAdjustmentFromLogic(0);
            group.setDocIterator(null);
            rebaseBounds(group, rowShift);

            foreach (ForEachGroup child in group.getChildrenGroups()) {
                resetForNewSheetHelper(child, rowShift);
            }
        }

        private static int shiftRow(int row, int rowShift) {
            return row == GroupBounds.OUTSIDE_OF_TABLE ? row : row + rowShift;
        }

        /// <summary>
        /// Searches the foreach group tree and returns the foreach group that has its start or end foreach tag
        /// equal to the parameter given.
        /// </summary>
        private ForEachGroup findGroupWithTagHelper(BaseTag tag, TreeNode node) {
            if (!((ForEachGroup)node.getValue()).isTreeRoot()) {
                if (node == null) {
                    return null;
                }

                ForEachGroup group = (ForEachGroup)node.getValue();
                // A match on either the start tag or the end tag returns the group, so one lookup
                // serves both callbacks.
                if (group.getForEachTag().Equals(tag) || group.getEndForEachTag().Equals(tag)) {
                    return group;
                }
            }

            foreach (TreeNode child in node.getChildren()) {
                ForEachGroup found = findGroupWithTagHelper(tag, child);
                if (found != null) {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Helper method to find the all column foreach groups in the tree structure.
        /// </summary>
        private void getColumnForeachGroupsHelper(TreeNode node, List<ForEachGroup> groups) {
            ForEachGroup group = (ForEachGroup)node.getValue();

            if (group.getType() == ForEachGroupType.COLUMN) {
                groups.Add(group);
            }

            foreach (TreeNode childNode in node.getChildren()) {
                getColumnForeachGroupsHelper(childNode, groups);
            }
        }

        /// <summary>
        /// Determines if the cell contains a foreach tag that is not the start tag of any of the specified
        /// groups.
        /// </summary>
        private bool cellContainsTagNotInGroup(ElementCell cell, List<ForEachGroup> orderedForEachGroups) {

            List<BaseTag> cellTags = toTagList(cell.getAllTagsOfType(ForEachTag.FOREACH_TAG_TYPES));

            foreach (BaseTag tag in cellTags) {
                bool isTagInGroup = orderedForEachGroups.Any(group => group.getForEachTag().Equals(tag));
                if (!isTagInGroup) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the foreach group of the specified type for the cell and adds it to the list.
        /// </summary>
        public virtual void buildForEachGroupOfType(ElementCell cell, int[] tagType,
            List<ForEachGroup> foreachGroups, int i, int j, bool[][] visited, Dictionary<EndForEachTag, ForEachTag> takenEndFetTags) {

            int preSize = foreachGroups.Count;

            // The parent is null here because this is only called for cells not already claimed by
            // a group. Nesting is set up later, inside the end-tag search.
            ForEachGroup group = createForeachGroup((ForEachTag)cell.getTagOfType(tagType),
                    i, j, null, visited, takenEndFetTags, foreachGroups);

            if (group != null) {
                foreachGroups.Add(group);
                int postSize = foreachGroups.Count;
                // Children are appended by the recursive search before their parent is added here.
                // Reversing the slice puts the parent ahead of its descendants. For example, [A,
                // c2, c1, P] becomes [A, P, c1, c2]. buildForEachGroupTree depends on level-0
                // groups being present in this list.
                foreachGroups.Reverse(preSize, postSize - preSize);
            }
        }
        /// <summary>
        /// Creates a foreach group based on the specified tag.
        /// Throws an exception if the group is not created correctly.
        /// <para>For all parameters; rowInd and colInd are in 0-based index form.</para>
        /// </summary>
        /// <param name="tag"> foreach tag that is being used to create the group</param>
        /// <param name="rowInd"> the starting row index of the cell that the foreach tag was found in</param>
        /// <param name="colInd"> the starting column of the cell that the foreach tag was found in.</param>
        /// <param name="currentGroup"> the current group that is the parent of the foreach tag. This may be null.</param>
        /// <param name="visited"> visited is a 2d boolean array that determines if a cell has been visited.</param>
        /// <param name="takenEndFetTags"> a map containing end foreach tags as the keys and their matches foreach tag group values. These are already taken</param>
        /// <param name="foreachGroups"> a list containing all foreach groups that have been created
        /// so far. Used to determine proper nested indentation.</param>
        /// <returns> The foreach group created from the specified tag.</returns>
        private ForEachGroup createForeachGroup(ForEachTag tag, int rowInd, int colInd,
            ForEachGroup currentGroup, bool[][] visited, Dictionary<EndForEachTag, ForEachTag> takenEndFetTags,
            List<ForEachGroup> foreachGroups) {

            ForEachGroupType type = determineType(tag);

            // A non-block row tag must start in a valid column. In LEGACY mode that is column 0.
            // In EXCEL_TEMPLATE mode it is the parent's start column.
            if (type == ForEachGroupType.ROW && !tag.isBlock() && !isValidRowExpandStartColumn(rowInd,
                    colInd, currentGroup, tag.getLevel(), foreachGroups)) {

                if (rowExpansionMode == RowExpansionMode.ANY_COLUMN &&
                    currentGroup != null)
                {
                    throw new ForeachTagException("Row Foreach tag must be in the same start column as the " +
                            "parent group's foreach tag when block=false", 100, tag);
                }

                throw new ForeachTagException("Foreach tag must be in first column for row tags that have block=false",
                        100, tag);
            }

            if (type == ForEachGroupType.COLUMN && tag.isBlock()) {
                throw new ForeachTagException("Using block=true with a column order foreach tag is not supported.",
                        101, tag);
            }

            ForEachGroup group = new ForEachGroup(tag, type, forEachBreakHandler);

            if (currentGroup != null) {
                GroupBounds currGroupBounds = currentGroup.getInitialExpansionBounds();

                // A child that starts on the block parent's first row, but in a different column,
                // sits beside the parent rather than inside it. It is therefore hung on the
                // grandparent. If there is no grandparent, it gets no parent and stays at tree
                // level.
                if (rowInd == currGroupBounds.startRow && colInd != currGroupBounds.startCol &&
                    (currentGroup.getType() == ForEachGroupType.COLUMN ||
                     currentGroup.getType() == ForEachGroupType.ROW_BLOCK) )
                {
                    ForEachGroup blockParent = currentGroup.getParentForeachGroup();
                    if (blockParent != null) {
                        group.setParentForeachGroup(blockParent);
                        blockParent.addChildGroup(group);
                    }
                }
                else {
                    group.setParentForeachGroup(currentGroup);
                    currentGroup.addChildGroup(group);
                }
            }

            // The end is set to -1 for now, because the end tag has not been found yet. The real
            // end row and column replace it once findEndForEachTag returns.
            group.setInitialIterationBounds(rowInd, colInd, -1, -1);

            // now try to find the appropriate ending tag
            EndTagPosition tagPosition = findEndForEachTag(group, tag, type, rowInd, colInd, visited,
                    takenEndFetTags, foreachGroups);
            group.setEndForEachTag(tagPosition.endTag);
            group.setInitialIterationBounds(rowInd, colInd, tagPosition.row, tagPosition.col);

            // Only LEGACY groups that span more than one cell must start in a valid column. A
            // start and end tag in the same cell may sit anywhere.
            if (type == ForEachGroupType.LEGACY && !group.isContaintedToOneCell() &&
                !isValidRowExpandStartColumn(rowInd, colInd, currentGroup, tag.getLevel(), foreachGroups))
            {
                if (rowExpansionMode == RowExpansionMode.ANY_COLUMN) {
                    throw new ForeachTagException("Legacy Foreach tag must be in the same start column as the " +
                                                  "parent group's foreach tag", 100, tag);
                }

                if (rowExpansionMode == RowExpansionMode.FIRST_COLUMN) {
                    throw new ForeachTagException("Legacy ForEach tags must either start in the first " +
                            "column, or have the start and end tags in the same cell.", 100, tag);
                }
            }

            return group;
        }

        /// <summary>
        /// Determines the ForEachGroupType based on the ForEachTag's flags.
        /// </summary>
        private ForEachGroupType determineType(ForEachTag tag) {
            ForEachGroupType type;
            if (tag.isLegacy()) type = ForEachGroupType.LEGACY;
            else if (tag.isColumnOrder()) type = ForEachGroupType.COLUMN;
            else if (tag.isBlock()) type = ForEachGroupType.ROW_BLOCK;
            else type = ForEachGroupType.ROW;
            return type;
        }

        /// <summary>
        /// Determines if the cell is a valid ForEach start column. In legacy mode it must be the first column,
        /// otherwise the foreach must be in the same start column as its parent if it has one.
        /// </summary>
        private bool isValidRowExpandStartColumn(int rowInd, int colInd, ForEachGroup currentGroup, int level,
            List<ForEachGroup> foreachGroups) {

            if (rowExpansionMode == RowExpansionMode.FIRST_COLUMN) {
                return colInd == 0;
            }

            ForEachGroup parentGroup = currentGroup;
            // With no direct parent but a nesting level above 1, the parent is inferred from the
            // groups built so far. Only a group whose rows strictly contain this row below its
            // start counts.
            if (parentGroup == null && level > 1) {
                parentGroup = findParentForRowStartValidation(rowInd, foreachGroups);
            }

            return parentGroup == null || colInd == parentGroup.getInitialExpansionBounds().startCol;
        }

        /// <summary>
        /// Loops through the created groups from last to first and returns the first group whose initial row
        /// bounds contain the specified row below its start row, or null if there is none.
        /// </summary>
        /// <returns> The parent foreach group </returns>
        private ForEachGroup findParentForRowStartValidation(int rowInd, List<ForEachGroup> foreachGroups) {
            for (int i = foreachGroups.Count - 1; i >= 0; i--) {
                ForEachGroup group = foreachGroups[i];
                GroupBounds groupBounds = group.getInitialExpansionBounds();
                if (rowInd > groupBounds.startRow && rowInd <= groupBounds.endRow) {
                    return group;
                }
            }

            return null;
        }



        /// <summary>
        /// Finds the endForEachTag for the given start foreach tag. Throws an exception if the endForEach tag is not
        /// found in the table.
        /// </summary>
        /// <param name="parentGroup"> the current group that is the parent of the foreach tag, this may be null</param>
        /// <param name="srcTag"> the start foreach tag to search by.</param>
        /// <param name="type">foreachGroup type</param>
        /// <param name="foreachRow">start row of the foreach tag that the endForEachTag is being searched for</param>
        /// <param name="foreachCol">start column of the foreach tag that the endForEachTag is being searched for</param>
        /// <param name="visited">visited is a 2d boolean array that determines if a cell has been visited.</param>
        /// <param name="takenEndFetTags">a map containing end foreach tags as the keys and their matches foreach tag group values. These are already taken.</param>
        /// <param name="foreachGroups">a list containing all foreach groups that have been created
        /// so far. Used to determine proper nested indentation and to verify no start tags exist.</param>
        /// <returns>EndTagPosition object that contains the end foreach tag and its row, col indices.</returns>
        private EndTagPosition findEndForEachTag(ForEachGroup parentGroup, ForEachTag srcTag, ForEachGroupType type,
            int foreachRow, int foreachCol, bool[][] visited, Dictionary<EndForEachTag, ForEachTag> takenEndFetTags,
            List<ForEachGroup> foreachGroups) {

            int startRow = foreachRow;
            int numRows = srcTable.getNumRows();
            int startCol = foreachCol;
            int numCols = srcTable.getTrueNumColumns();
            int foreachTagInd = srcTable.getRow(foreachRow).getTrueCell(foreachCol).getIndexOfTag(srcTag);

            for (int rowInd = startRow; rowInd < numRows; rowInd++) {
                int trueCellCount = srcTable.getRow(rowInd).getTrueNumCells();

                // The scan starts at the foreach column on every row, so an end tag to the left of
                // the start column is never seen. This matches the error text below.
                for (int colInd = startCol; colInd < numCols; colInd++) {

                    if (visited[rowInd][colInd]) {
                        continue;
                    }

                    // Jagged rows end early. Columns past the row's true cell count do not exist
                    // in that row.
                    if (colInd >= trueCellCount) {
                        break;
                    }

                    ElementCell cell = srcTable.getRow(rowInd).getTrueCell(colInd);

                    if (cell.containsTagOfType(ForEachTag.FOREACH_TAG_TYPES)) {
                        ForEachGroup nested = createNestedGroupIfNecessary(cell, parentGroup, foreachTagInd, rowInd,
                                colInd, foreachRow, foreachCol, takenEndFetTags, visited, foreachGroups);

                        if (nested != null) {
                            foreachGroups.Add(nested);
                        }
                    }

                    if (cell.containsTagOfType(EndForEachTag.END_FOREACH_TAG_TYPES)) {
                        EndTagPosition position = determineEndTagPosition(cell, parentGroup, srcTag, rowInd, colInd,
                                foreachRow, foreachCol, takenEndFetTags);

                        if (position != null) {
                            return position;
                        }
                    }

                    // A cell is marked visited only after nested groups and end tags are handled.
                    // This lets a cell holding both an end tag and a nested start tag be processed
                    // before it is marked.
                    visited[rowInd][colInd] = true;

                    // We don't need to look at any horizontally merged cells as they can not contain a foreach or
                    // end for each tag.
                    if (cell.isHorzMerged()) {
                        int merges = cell.getNumHorzMerge();

                        // Every column covered by a horizontal merge is marked visited, so the
                        // merged span is not read again as separate cells.
                        for (int i = 0; i < merges; i++) {
                            int checkInd = cell.getColumnIndex() + i;

                            // Mark that we've visited for future iteration
                            visited[rowInd][checkInd] = true;
                        }
                    }
                }
            }

            // Only LEGACY groups may close outside the table. Every other type must find its end
            // tag inside the table, or the template is rejected here.
            if (type != ForEachGroupType.LEGACY) {
                throw new ForeachTagException("EndForEachTag not found for tag id: "
                                              + srcTag.getAttribute("id") +
                                              ". Make sure the End ForEach Tag is in a column greater or equal to the " +
                                              "Foreach Tag", 100, srcTag);
            }

            EndForEachTag endTag = findEndForEachTagOutsideTable(srcTable.getNext(), srcTag, foreachGroups);

            // Both row and column are OUTSIDE_OF_TABLE. shiftRow and getTakenEndFetTagWithLevel
            // treat this value as a marker and never as a real index.
            return new EndTagPosition(endTag, GroupBounds.OUTSIDE_OF_TABLE, GroupBounds.OUTSIDE_OF_TABLE);
        }

        /// <summary>
        /// Creates a nested for each tag if there is a start foreach tag in the same cell as the end foreach tag.
        /// This occurs under the following conditions:
        ///  - If the cell contains more than one foreach tag then the nested foreach group will be found
        ///  - If the cell contains more than one foreach tag and the next tag nested is in the same cell as the end
        ///    foreach tag for the parent group, then the nested foreach group will be found
        ///  - If the cell contains more than one foreach tag and there is a nested foreach in the same cell as the
        ///    end foreach tag for the parent group that has already been used as the endFet for another group,
        ///    the nested foreach group will be returned
        /// </summary>
        private ForEachGroup createNestedGroupIfNecessary(ElementCell cell, ForEachGroup parentGroup,
            int endForeachTagInd, int rowInd, int colInd, int foreachRow, int foreachCol,
            Dictionary<EndForEachTag, ForEachTag> takenEndFetTags, bool[][] visited, List<ForEachGroup> foreachGroups)
        {
            List<BaseTag> foreachTags = toTagList(cell.getAllTagsOfType(ForEachTag.FOREACH_TAG_TYPES));
            List<BaseTag> endTags = toTagList(cell.getAllTagsOfType(EndForEachTag.END_FOREACH_TAG_TYPES));

            foreach (BaseTag baseTag in foreachTags) {
                ForEachTag forEachTag = (ForEachTag)baseTag;

                int nestedTagInd = cell.getIndexOfTag(forEachTag);

                // Check to see if there are any endForEachTags not yet taken in the cell before the
                // current foreachTag. If there are, then this is not the start of a nested loop.
                bool endForEachFound = false;
                foreach (BaseTag value in endTags) {
                    int endLoopInd = cell.getIndexOfTag(value);
                    // An end tag that comes before this start tag in the cell and is not yet taken
                    // belongs to an enclosing loop. A start tag after it therefore does not open a
                    // nested group.
                    if (endLoopInd < nestedTagInd && !takenEndFetTags.ContainsKey((EndForEachTag)value)) {
                        endForEachFound = true; // The endForEach is used for the parent, so this isn't first
                        break;
                    }
                }

                // The nested group cannot be created if the group is also the root group itself
                bool foreachPositionedInSameCell = foreachRow == rowInd && foreachCol == colInd;


                // In the start tag's own cell, only start tags after the outer tag's index are
                // nested. Otherwise the outer tag would be created again as its own child.
                if (!endForEachFound && (!foreachPositionedInSameCell || endForeachTagInd < nestedTagInd)) {
                    return createForeachGroup(forEachTag, rowInd, colInd, parentGroup, visited, takenEndFetTags,
                            foreachGroups);
                }
            }

            return null;
        }

        /// <summary>
        /// Finds and returns the position on where the endForEachTag should be located when
        /// associated with the current startForeachTag.
        ///
        /// First, it tries to find the endForEachTag of the proper level in the same cell.
        /// If that exists, it then determines if the type of foreachGroup should be the type of Legacy and if not an
        /// exception should be thrown since legacy's are the only type that formally allow endForEachTags to be in the
        /// same cell.
        /// </summary>
        /// <param name="endForeachTagCell"> The cell searched for the endForeachTag</param>
        /// <param name="parentGroup"> The parent foreach group</param>
        /// <param name="srcTag"> the start foreach tag to search by.</param>
        /// <param name="endForeachTagRow">start row of the foreach tag that the endForEachTag is being searched for</param>
        /// <param name="endForeachTagCol">start column of the foreach tag that the endForEachTag is being searched for</param>
        /// <param name="foreachRow">row index of the start foreach tag</param>
        /// <param name="foreachCol">column index of the start foreach tag</param>
        /// <param name="takenEndFetTags">a map containing end foreach tags as the keys and their matches foreach tag group values. These are already taken</param>
        /// <returns> The endTagPosition if the ending tag was found or null.</returns>
        private EndTagPosition determineEndTagPosition(ElementCell endForeachTagCell, ForEachGroup parentGroup,
            ForEachTag srcTag, int endForeachTagRow, int endForeachTagCol, int foreachRow, int foreachCol,
            Dictionary<EndForEachTag, ForEachTag> takenEndFetTags) {

            List<BaseTag> allEndTags = toTagList(endForeachTagCell.getAllTagsOfType(EndForEachTag.END_FOREACH_TAG_TYPES));

            int currGroupLevel = parentGroup.getLevel();
            int idx;
            EndForEachTag baseTag;
            do {
                // The end tags in a cell are read from the innermost outward: with three end tags
                // and a parent at level 0, index 3 - 1 - 0 = 2 is tried first, and each loop step
                // lowers the level so an index nearer the front is tried. The index is clamped at
                // 0, so a level deeper than the tag count keeps retrying the first tag. The loop
                // stops at the first tag not yet taken, or once the level drops below zero.
                idx = Math.Max(allEndTags.Count - 1 - currGroupLevel, 0);
                baseTag = (EndForEachTag)allEndTags[idx];
                currGroupLevel--;
            } while (takenEndFetTags.ContainsKey(baseTag) && currGroupLevel >= 0);

            bool isInSameIndex = true;
            // When the start and end tags share a cell, an end tag is accepted only if it comes
            // after the start tag in that cell. Otherwise it may close an earlier loop in the same
            // cell.
            if (foreachRow == endForeachTagRow && foreachCol == endForeachTagCol)
            {
                var startTagInd = endForeachTagCell.getIndexOfTag(srcTag);
                var endTagInd = endForeachTagCell.getIndexOfTag(baseTag);

                // if a found tag is in the same index, then we need to ensure that the start tag is before it
                isInSameIndex = startTagInd < endTagInd;
            }

            // Despite its name, this flag is true whenever the parent is not LEGACY. For a LEGACY
            // parent, the end tag must also have the same level as the start tag.
            bool isLegacy = parentGroup.getType() != ForEachGroupType.LEGACY
                    || srcTag.getLevel() == baseTag.getLevel();

            // We found the endForEachTag, now we need to ensure the end foreach tag that we found is the
            // end foreach tag we were looking for. If the row and col we found the tag in is less then the
            // row and col of the foreach tag, the tag is not the one we are looking for.
            if (isInSameIndex && isLegacy && !takenEndFetTags.ContainsKey(baseTag)) {
                checkInvalidPlacment(srcTag, foreachRow, foreachCol, endForeachTagRow, endForeachTagCol);
                takenEndFetTags[baseTag] = srcTag;

                return new EndTagPosition(baseTag, endForeachTagRow, endForeachTagCol);
            }

            // A level mismatch under a LEGACY parent is only an error when an end tag of the start
            // tag's level, at or after the start cell, is already claimed. That means a child has
            // taken the end tag this group needed.
            if (!isLegacy) {
                // we found a tag in this end for each, but its not what we want.  We will verify that there is a
                // tag with a greater level not taken, or we will throw an exception
                EndForEachTag currForeachTag = getTakenEndFetTagWithLevel(srcTag.getLevel(), foreachRow,
                        foreachCol, takenEndFetTags);
                if (currForeachTag != null) {
                    ForEachTag takenEndTag = takenEndFetTags[currForeachTag];

                    string id = takenEndTag.getAttribute("id");
                    string tagType = takenEndTag.getTagName();

                    throw new ForeachTagException("ForEachGroup invalid nesting. Cannot group child " +
                                                  "foreach tag id: " + id + " type: " + tagType +
                                                  " inside parent foreach tag [id: " +
                                                  srcTag.getAttribute("id") + ", type: " + srcTag.getType()
                                                  + "]. This is unsupported behavior.", 104, takenEndTag);
                }
            }

            return null;
        }

        /// <summary>
        /// The end foreach tag can appear in a table that does not contain its matching foreach tag.
        /// This occurs when the end foreach tag is declared after the table that the foreach is in.
        /// This method iterates through all nodes in source document till end for each or table is found.
        /// If no end for each is found, an exception is thrown.
        /// </summary>
        private EndForEachTag findEndForEachTagOutsideTable(Element currNode, ForEachTag startForeachTag,
            List<ForEachGroup> foreachGroups) {
            Element element = currNode;
            int blockStartCount = 0;
            // The walk stops at the next table, so an end tag inside a later table is never
            // matched. It descends into bodies with IElementBody and climbs back out through the
            // parent's next sibling when a body runs out.
            while (element != null && !(element is ElementTable)) {
                if (element is BaseTag && ctx != null) {
                    ctx.getDuplicateTagHandler().validateTag(element as BaseTag);
                }

                // An end tag already owned by a group from this table is skipped. This keeps two
                // outside-table LEGACY groups from sharing one end tag.
                if (element is EndForEachTag &&
                    !foreachGroupsAlreadyContainsEndForeach((EndForEachTag)element, foreachGroups)) {
                    return (EndForEachTag)element;
                }

                if (element is IElementBody) {
                    element = ((IElementBody)element).getElementBody().getFirst();
                    blockStartCount++;
                }
                else if (blockStartCount > 0 && element.getNext() is null) {
                    blockStartCount--;
                    element = element.getParent().getNext();
                }
                else {
                    element = element.getNext();
                }
            }

            throw new ForeachTagException("End ForEachTag not found for tag id: "
                                          + startForeachTag.getAttribute("id") +
                                          ". Ensure End ForEachTag is not in a different table", 103, startForeachTag);
        }

        /// <summary>
        /// Checks to ensure that the end foreach tag is in a column after or equal to the row start tag.
        /// Also checks that the end foreach is in a row after the start tag.
        /// </summary>
        private void checkInvalidPlacment(ForEachTag srcTag, int foreachStartRow, int foreachStartCol, int endRow,
            int endCol) {

            // Placement limits apply only to column-order and block tags. Plain row and LEGACY
            // tags may end in any column.
            if (!srcTag.isColumnOrder() && !srcTag.isBlock()) {
                return;
            }

            if (endCol < foreachStartCol) {
                throw new ForeachTagException("The End ForEach tag must be in a column greater or equal to the " +
                                              "Foreach Tag for tag: " +
                                              srcTag.getAttribute("id"), 100, srcTag);
            }

            // Every row from the start row to the end row must reach the end column. For example,
            // a block ending at column 3 needs at least 4 true cells in each of its rows.
            for (int rowInd = foreachStartRow; rowInd <= endRow; rowInd++) {
                ElementRow row = srcTable.getRow(rowInd);
                if (row.getTrueNumCells() - 1 < endCol) {
                    throw new ForeachTagException("Creating a foreach with type block in a jagged row" +
                                                  " that doesn't contain enough cells for the bounds" +
                                                  " is not supported", 100, srcTag);
                }
            }
        }

        /// <summary>
        /// Returns the ending ForEach tag that is of the given level. It iterates through the specified indices
        /// and returns the first end for each tag of the specified level.
        /// If no tag is found, then it returns null.
        /// </summary>
        private EndForEachTag getTakenEndFetTagWithLevel(int level, int rowInd, int colInd, Dictionary<EndForEachTag, ForEachTag> takenEndFetTags) {
            foreach (EndForEachTag tag in takenEndFetTags.Keys) {
                int tagRow = tag.getParentOfType(ElementType.ROW) != null
                        ? ((ElementRow)tag.getParentOfType(ElementType.ROW)).getRowIndex()
                        : GroupBounds.OUTSIDE_OF_TABLE;
                int tagCol = tag.getParentOfType(ElementType.CELL) != null
                        ? ((ElementCell)tag.getParentOfType(ElementType.CELL)).getColumnIndex()
                        : GroupBounds.OUTSIDE_OF_TABLE;

                // An end tag counts as "below" the foreach if it lies outside the table, on a
                // later row, or on the same row at or after the start column.
                bool belowCurrForeach =
                        tagRow == GroupBounds.OUTSIDE_OF_TABLE
                        || tagRow > rowInd
                        || (tagRow == rowInd && tagCol >= colInd);

                if (tag.getLevel() == level && belowCurrForeach) {
                    return tag;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks to see if another foreach group already has its endForEachTag equal to the one
        /// in the parameter.
        /// <para>The foreachGroups should be in order from first to last.</para>
        /// </summary>
        /// <param name="tag"> the tag to search for</param>
        /// <param name="foreachGroups"> the list of foreach groups to search</param>
        /// <returns> true if the tag is equal to a tag in one of the foreach groups, otherwise returns false.</returns>
        private bool foreachGroupsAlreadyContainsEndForeach(EndForEachTag tag, List<ForEachGroup> foreachGroups) {
            foreach (ForEachGroup group in foreachGroups) {
                if (group.getEndForEachTag().Equals(tag)) return true;
            }
            return false;
        }

        /// <summary>
        /// An end foreach tag was found at this point, not all horizontal merges will have the same size of the initial
        /// expansion bounds. We need to ensure that the beginning of the horizontal merge is in the same group as the
        /// merge, and that the end of the horizontal merge is a valid start for the other group.
        /// </summary>
        private void handleHorzMergeValidityCheck(ElementCell cell, List<ForEachGroup> cfgs) {
            bool validBounds =
                checkForValidHorizontalMergeBounds(cell, cfgs);

            if (validBounds) {
                return;
            }

            throw new ForeachTagException("Horizontally merged cell that spans into multiple Column Foreach " +
                    "groups must start at the same index of the first group and end at the same index of the second " +
                    "group.",  107, cell.getTagOfType(ForEachTag.FOREACH_TAG_TYPES));
        }

        private void buildForEachGroupTreeHelper(TreeNode parentNode, ForEachGroup group) {
            TreeNode childNode = new TreeNode(group);
            parentNode.addChild(childNode);

            foreach (ForEachGroup child in group.getChildrenGroups()) {
                buildForEachGroupTreeHelper(childNode, child);
            }
        }

        /// <summary>
        /// Checks to ensure that the given group is a valid nesting inside of the parent and is within the parent
        /// bounds.
        /// </summary>
        private void checkForInvalidChildBoundsHelper(TreeNode parentNode) {
            ForEachGroup parentGroup = (ForEachGroup)parentNode.getValue();
            GroupBounds parentExpansion = parentGroup.getFullExpansionBounds();

            foreach (TreeNode childNode in parentNode.getChildren()) {
                ForEachGroup group = (ForEachGroup)childNode.getValue();
                GroupBounds childExpansion = group.getFullExpansionBounds();


                if (!GroupBounds.isValidExpansionNesting(parentGroup.getType(), group.getType(), parentExpansion,
                        childExpansion)) {
                    throw new ForeachTagException(
                            "ForEachGroup invalid nesting. Cannot group child group foreach tag id: " +
                            group.getForEachTag().getAttribute("id") +
                            " type: " + group.getType() +
                            " inside parent group foreach tag " + "[id: " +
                            parentGroup.getForEachTag().getAttribute("id") +
                            ", type: " + parentGroup.getType() + "]. This is unsupported behavior.", 106,
                            group.getForEachTag());
                }

                if (!GroupBounds.isWithinBounds(group.getType(), parentExpansion, childExpansion)) {
                    throw new ForeachTagException("ForEachGroup not fully nested within parent group. " +
                                                  "Child group's foreach tag id: " +
                                                  group.getForEachTag().getAttribute("id"), 104,
                            group.getForEachTag());
                }

                checkForInvalidChildBoundsHelper(childNode);
            }
        }

        /// <summary>
        /// Checks that two row block or column foreach groups that share rows start and end on the same rows.
        /// </summary>
        /// <exception cref="ForeachTagException">In the case that the two groups overlap in an
        /// unsupported way.</exception>
        private void checkInvalidSetupBetweenTwoGroups(ForEachGroup g1, ForEachGroup g2) {
            GroupBounds g1Bounds = g1.getInitialExpansionBounds();
            GroupBounds g2Bounds = g2.getInitialExpansionBounds();

            // g2 starting below g1's last row means the two groups share no rows, so no rule
            // applies. The reverse ordering is checked in the last block.
            if (g2Bounds.startRow > g1Bounds.endRow) {
                return;
            }

            // Block and column groups that start on the same row must also end on the same row.
            // This keeps side-by-side expansions the same height.
            if (g2Bounds.startRow == g1Bounds.startRow) {
                if (g2Bounds.endRow == g1Bounds.endRow) {
                    return;
                }

                throw new ForeachTagException(
                        "Row block / Column foreach group cannot end on a different row than an adjacent Row block " +
                        "/ Column foreach group", 100, g2.getForEachTag());
            }
            else if (g2Bounds.startRow > g1Bounds.startRow && g2Bounds.startRow <= g1Bounds.endRow) {
                throw new ForeachTagException(
                        "Row block / Column foreach group cannot start in the middle of another row block foreach " +
                        "group", 100, g2.getForEachTag());
            }

            // This is the mirror case, where g1 starts inside g2.
            if (g1Bounds.startRow > g2Bounds.startRow && g1Bounds.startRow <= g2Bounds.endRow) {
                throw new ForeachTagException(
                        "Row block / Column foreach group cannot start in the middle of another row block foreach " +
                                "group", 100, g2.getForEachTag());
            }
        }
    }
}
