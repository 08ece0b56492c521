/*
 * Coordinates vertical cell merging in tables while for-each groups expand, forwarding every call
 * to the CellMerger that the shared Context supplies for a table. Before an iteration,
 * startForEachIteration registers the group's merge cell, pushes merger state and may merge two
 * source cells. After an iteration, endForEachIteration walks the group and its child groups and,
 * for each merged cell, keeps, defers or drops the merge. breakForEachMerge takes a parent cell
 * out of the merge maps. Groups lying outside a table register no merge cells and get no
 * end-of-iteration processing.
 */
namespace net.obteren.report.data {
    using System;

    using net.obteren.document.element.table;
    using net.obteren.report.data.expansion;
    using global::java.lang;
    using global::java.util;
    using global::IKVM.Attributes;

    public class ForEachMergeHandler : global::java.lang.Object {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private Context context;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 167, 104, 103
        })]
        internal ForEachMergeHandler(Context context) {
            this.context = context;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            36, 109, 105
        })]
        public virtual void breakForEachMerge(ElementCell destParentCell, ElementTable srcTable) {
            // The merger is chosen by srcTable, not by the table holding destParentCell, so
            // destParentCell is removed from the merge maps of the source table's merger.
            CellMerger cellMerger = context.getCellMerger(srcTable);
            cellMerger.removeParentFromMergeMaps(destParentCell);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 173, 151, 104, 179, 166, 104,
            106
        })]
        internal virtual void startForEachIteration(
            ElementCell leftCellSrc,
            ElementCell mergeSrc,
            ForEachGroup group) {
            // The merger is found through the left source cell's row and that row's table.
            CellMerger cellMerger = context.getCellMerger(leftCellSrc.getRow().getTable());
            // Only groups inside a table are registered. The cell registered is leftCellSrc when
            // it is the first cell of a vertical merge, and null otherwise.
            if (!group.isOutsideOfTable())
                cellMerger.addMergeCellToForEachGroup(group, !leftCellSrc.isFirstVertMerged() ? null : leftCellSrc);
            // push runs for every group, whether or not it was registered above, and it always
            // runs before the merge below.
            cellMerger.push();
            // When leftCellSrc does not already start a vertical merge, it is merged with
            // mergeSrc.
            if(!leftCellSrc.isFirstVertMerged())
                cellMerger.merge(leftCellSrc, mergeSrc);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 188, 104, 129, 115, 141, 103,
            200, 127, 0, 106, 127, 18, 127, 4,
            110, 110, 191, 7, 104, 113, 205, 100,
            139, 104, 104, 101, 101
        })]
        internal virtual void endForEachIteration(ForEachGroup group, int iterationEnd) {
            // Groups outside a table were never registered with a merger in startForEachIteration,
            // so there is nothing to update for them.
            if (group.isOutsideOfTable())
                return;
            // The table is taken to be the for-each tag's parent of type 15, cast to ElementTable.
            global::java.lang.Object tableTag = group.getForEachTag().getParentOfType(15);
            CellMerger cellMerger = context.getCellMerger((ElementTable)tableTag);
            // The group itself is appended after the groups that getAllChildrenGroups returns, so
            // it is processed after them.
            global::java.util.List groupsToUpdate = group.getAllChildrenGroups();
            groupsToUpdate.add(group);
            global::java.util.Iterator i = groupsToUpdate.iterator();

            while (i.hasNext()) {
                ForEachGroup groupToUpdate = (ForEachGroup)i.next();
                global::java.util.List mergeCells = cellMerger.getMergeCellsForGroup(groupToUpdate);
                // Merges are kept across iterations only for row-order for-each tags whose
                // vertical-merge-across-iterations attribute equals the string "true"; the
                // comparison is case-sensitive.
                bool resetParentIteration = groupToUpdate.getForEachTag().isRowOrder() && groupToUpdate.getForEachTag().getAttribute("vertical-merge-across-iterations").Equals("true");
                global::java.util.Iterator j = mergeCells.iterator();
                while (j.hasNext()) {
                    ElementCell mergeCell = (ElementCell)j.next();
                    int startRow = mergeCell.getRow().getRowIndex();
                    // endRow is the last row the merge covers. For example, a cell at row 4 that
                    // spans 3 rows gives 4 + 3 - 1 = 6.
                    int endRow = startRow + mergeCell.getNumVertMerged() - 1;
                    // A merge matches only if it spans exactly the group's initial expansion rows.
                    // For example, initial bounds 4..6 match the cell above, while a span of 4..7
                    // does not.
                    bool matchesInitialBounds = startRow == groupToUpdate.getInitialExpansionBounds().startRow && endRow == groupToUpdate.getInitialExpansionBounds().endRow;
                    // A matching merge in a group that merges across iterations is kept. The
                    // group's merge map is reset here only if the group has no child groups.
                    if (matchesInitialBounds && resetParentIteration) {
                        if (groupToUpdate.getChildrenGroups().isEmpty())
                            cellMerger.resetGroupMergeMap(groupToUpdate);
                    } else {
                        // Otherwise, a matching merge is marked for removal at iterationEnd rather
                        // than removed now, and a merge that no longer matches the initial bounds
                        // is removed at once. In both cases the group's merge map is then reset.
                        if (matchesInitialBounds)
                            cellMerger.markCellAsPendingRemoval(mergeCell, iterationEnd);
                        else
                            cellMerger.removeCellFromMergeMaps(mergeCell);
                        cellMerger.resetGroupMergeMap(groupToUpdate);
                    }
                }
            }
            return;
        }
    }
}
