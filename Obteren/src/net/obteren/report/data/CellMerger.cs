/*
 * Builds vertical cell merges in a destination table while source cells are copied into it. It
 * maps each source merge head to the destination cell that heads the copied merge. srcParentMaps
 * is a stack of levels, opened by push and closed by pop. Each level maps a source reference id to
 * a destination head. merge either extends the head found on the current level or, through
 * handleVertMergeParent and handleVertMergeChild, starts a new head or joins the merged cell in
 * the row above. destMergeMap keeps each destination head's children so that only the newest
 * carries the last-merged flag. At least one level must be pushed before merge, and cleanup
 * reverts heads that never gained a child.
 */
using java.lang;
using java.util;
using net.obteren.document.element.table;
using net.obteren.report.data.expansion;
using net.obteren.tags;

namespace net.obteren.report.data
{
    public class CellMerger : Object
    {
        /// <summary>
        /// Stack of levels, innermost first because push adds at the head; each level maps a source
        /// cell reference id to the destination cell heading its copied merge.
        /// </summary>
        private Deque srcParentMaps;

        /// <summary>
        /// Destination head reference id to a stack of that head's destination children, newest at
        /// the head.
        /// </summary>
        private Map destMergeMap;

        /// <summary>
        /// Source merge heads that were skipped, each mapped to the destination cell replacing it,
        /// or null until one is chosen.
        /// </summary>
        private Map skippedFirstMergeCells;

        /// <summary>
        /// For-each group to the source merge heads already copied while expanding that group.
        /// </summary>
        private Map forEachGroupMergeMap;

        /// <summary>
        /// For-each group id to the source cells queued for removePendingCells.
        /// </summary>
        private Map pendingRemovals;

        /// <summary>
        /// Copies the vertical merge state of srcCell onto dstCell; group and context may be null,
        /// as the two-argument overload passes.
        /// </summary>
        internal virtual void merge(ElementCell srcCell, ElementCell dstCell, ForEachGroup group, Context context)
        {
            // A child whose source head was skipped cannot point at it: the first such child
            // becomes the new head and later children point at that replacement.
            if (srcCell.isVertMerged() && !srcCell.isFirstVertMerged() && isVertMergeParentSkipped(srcCell))
            {
                if (!isVertMergeReplacementAssigned(srcCell))
                {
                    transferVertMergeParentToNext(srcCell, dstCell);
                }
                else
                {
                    assignNewVertMergeParentToCell(srcCell, dstCell);
                }
            }

            // An entry on the current level means this source cell already started a destination
            // merge, so dstCell may extend it.
            ElementCell elementCell = (ElementCell)((Map)srcParentMaps.peek()).get(Integer.valueOf(srcCell.getReferenceId()));

            if (elementCell != null)
            {
                // With a context, extension only happens when the cell in the same column of the
                // previous destination row is vertically merged; otherwise the stale entry is
                // dropped and a new merge is started below.
                if (context == null || continueMergeWithThisCell(dstCell, context))
                {
                    update(dstCell, elementCell);
                    // Tells the context to skip the source cell once its copy has joined an
                    // existing merge.
                    if (context != null && ((Map)srcParentMaps.peek()).containsKey(Integer.valueOf(srcCell.getReferenceId())))
                    {
                        context.setSkipCell(srcCell);
                    }
                    return;
                }
                else
                {
                    ((Map)srcParentMaps.peek()).remove(Integer.valueOf(srcCell.getReferenceId()));
                }
            }

            if (srcCell.isFirstVertMerged())
            {
                // A head with a for-each tag but no group is looked up from the current table's
                // expansion handler, so context must not be null here.
                if (group == null && srcCell.containsTagOfType(BaseTag.FOREACH))
                {
                    ForEachTag t = (ForEachTag)srcCell.getTagOfType(new int[] { BaseTag.FOREACH });
                    group = context.getCurrentTableForEachExpansionHandler().findGroupWithForeach(t);
                }

                handleVertMergeParent(srcCell, dstCell, group, context);

            }
            else if (srcCell.isChildVertMerged())
            {
                handleVertMergeChild(srcCell, dstCell, group, false, context);
            }
        }

        /// <summary>
        /// True when the cell's source head was registered through addSkippedFirstVertMergeCell,
        /// even if no replacement is set yet.
        /// </summary>
        public virtual bool isVertMergeParentSkipped(ElementCell srcCell)
        {
            return skippedFirstMergeCells.containsKey(srcCell.getVertMergeParent());
        }

        /// <summary>
        /// A key with a null value counts as registered but not replaced, which is the case
        /// transferVertMergeParentToNext handles.
        /// </summary>
        public virtual bool isVertMergeReplacementAssigned(ElementCell srcCell)
        {
            return skippedFirstMergeCells.get(srcCell.getVertMergeParent()) != null;
        }

        /// <summary>
        /// Turns srcCell into a head: it loses its parent and takes over the skipped head's merge
        /// count. dstCell is then assigned from it, and dstCell becomes the replacement that later
        /// children receive.
        /// </summary>
        public virtual void transferVertMergeParentToNext(ElementCell srcCell, ElementCell dstCell)
        {
            ElementCell vertMergeParent = srcCell.getVertMergeParent();
            srcCell.setVertMergeParent(null);
            // Example: a skipped head spanning 3 rows gives its first surviving child a count of
            // 3.
            srcCell.setNumVertMerged(vertMergeParent.getNumVertMerged());
            dstCell.assign(srcCell, false, true);
            skippedFirstMergeCells.put(vertMergeParent, dstCell);
        }

        /// <summary>
        /// Points srcCell at the replacement head recorded for its skipped parent; it throws if
        /// none is set, so transferVertMergeParentToNext must have run first.
        /// </summary>
        public virtual void assignNewVertMergeParentToCell(ElementCell srcCell, ElementCell dstCell)
        {
            ElementCell elementCell = (ElementCell)skippedFirstMergeCells.get(srcCell.getVertMergeParent());

            if (elementCell == null)
            {
                System.String text = "No replacement vert merge parent assigned";
                throw new IllegalStateException(text);
            }

            srcCell.setVertMergeParent(elementCell);
            dstCell.assign(srcCell, false, true);
        }

        /// <summary>
        /// Decides whether dstCell may continue the merge by checking the previous destination row
        /// at the same column.
        /// </summary>
        private bool continueMergeWithThisCell(ElementCell elementCell, Context context)
        {
            int destRowIndex = context.getCurrentTableForEachExpansionHandler().getBodyStateHandler().currentDestRowIndex();

            // The first destination row has no row above to merge with.
            if (destRowIndex == 0)
            {
                return false;
            }

            ElementRow row = context.getDestBody().getTable().getRow(destRowIndex - 1);

            // A shorter row above has no cell in this column.
            if (row.getNumCells() <= elementCell.getColumnIndex())
            {
                return false;
            }

            ElementCell trueCell = row.getTrueCell(elementCell.getColumnIndex());
            return trueCell.isVertMerged();
        }

        /// <summary>
        /// Makes child a member of parent's merge: child count 0, parent count +1 (a fresh head at
        /// 1 becomes 2), and child becomes the last merged cell.
        /// </summary>
        private void update(ElementCell child, ElementCell parent)
        {
            child.setVertMergeParent(parent);
            child.setNumVertMerged(0);
            parent.setNumVertMerged(parent.getNumVertMerged() + 1);
            updateLastVertMerged(child, parent.getReferenceId());
        }

        /// <summary>
        /// Starts a destination merge for a source head, unless the head is already listed for the
        /// group from an earlier expansion; then the copy is treated as a child of that earlier
        /// merge.
        /// </summary>
        private void handleVertMergeParent(ElementCell srcElt, ElementCell dstCell, ForEachGroup group, Context context)
        {
            if (group != null)
            {
                List mergeCellsForGroup = getMergeCellsForGroup(group);
                Iterator iterator = mergeCellsForGroup.iterator();

                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        CellMerger cellMerger = this;
                        cellMerger.createVertMergeParent(srcElt, dstCell);

                        // The head is remembered for the group only if its last source row lies
                        // inside the group's initial bounds; e.g. row index 3 and count 2 end at
                        // row 4, which an end row of 5 covers.
                        if (group.getInitialExpansionBounds().endRow >= Math.max(0, srcElt.getRow().getRowIndex() + srcElt.getNumVertMerged() - 1))
                        {
                            cellMerger.addMergeCellToForEachGroup(group, srcElt);
                        }

                        return;
                    }

                    // Comparison is by reference, so only the same source cell object matches.
                    if ((ElementCell)iterator.next() != srcElt)
                    {
                        continue;
                    }

                    handleVertMergeChild(srcElt, dstCell, group, true, context);

                    return;
                }
            }

            createVertMergeParent(srcElt, dstCell);
        }

        /// <summary>
        /// Places dstCell in a merge: it extends the destination head for the source parent when
        /// that head is directly above, and otherwise joins or starts a merge.
        /// </summary>
        private void handleVertMergeChild(ElementCell elementCell, ElementCell dstCell, ForEachGroup group, bool parentAlreadyMerged, Context context)
        {
            // When called from handleVertMergeParent the source cell is itself the head; otherwise
            // its recorded parent is used.
            ElementCell parent = (parentAlreadyMerged ? elementCell : elementCell.getVertMergeParent());
            ElementCell destParent = findMergeParent(parent.getReferenceId());
            ElementTable table = context.getDestBody().getTable();
            int columnIndex = dstCell.getColumnIndex();
            int rowInd = context.getDestBody().getRowInd();
            // Index of the destination row above the current one, clamped to 0 for the first row.
            int index = ((rowInd <= 0) ? 0 : (rowInd - 1));
            ElementRow row = table.getRow(index);
            int cellsBefore = elementCell.getRow().getProps().getCellsBefore();
            // The source row's leading cell offset shifts the column used to read the cell above.
            ElementCell trueCell = (((row.getTrueNumCells() <= columnIndex) ? null : row.getTrueCell(columnIndex + cellsBefore)));
            ElementCell aboveParent = null;

            if (trueCell != null && trueCell.isVertMerged())
            {
                aboveParent = (trueCell.isFirstVertMerged() ? trueCell : trueCell.getVertMergeParent());
            }

            // No destination head exists for this source parent at any level.
            if (destParent == null)
            {
                // The cell above is merged and has the same horizontal span, so dstCell joins that
                // cell's head instead of starting a new merge.
                if (rowInd > 0 && trueCell != null && trueCell.isVertMerged() && trueCell.getNumHorzMerge() == dstCell.getNumHorzMerge())
                {
                    ElementCell joinedParent = (trueCell.isFirstVertMerged() ? trueCell : trueCell.getVertMergeParent());
                    update(dstCell, joinedParent);
                }
                else
                {
                    dstCell.setNotVertMerged();
                    dstCell.setNumVertMerged(1);
                    handleVertMergeParent(elementCell, dstCell, group, context);
                }
            }
            else if (aboveParent != destParent)
            {
                // The recorded head is not the one directly above, so the merge cannot continue
                // and dstCell starts a fresh one with a count of 1.
                dstCell.setNotVertMerged();
                dstCell.setNumVertMerged(1);
                handleVertMergeParent(elementCell, dstCell, group, context);
            }
            else
            {
                // The head above matches the recorded head, so dstCell extends it.
                update(dstCell, destParent);
            }
        }

        /// <summary>
        /// Registers dstCell as the destination head for srcCell on the current level; it fails if
        /// no level has been pushed.
        /// </summary>
        private void createVertMergeParent(ElementCell srcCell, ElementCell dstCell)
        {
            dstCell.setNumVertMerged(1);
            ((Map)srcParentMaps.peek()).put(Integer.valueOf(srcCell.getReferenceId()), dstCell);
        }

        /// <summary>
        /// Returns the stored list, or a new empty list that is not stored when the group is null
        /// or unknown.
        /// </summary>
        internal virtual List getMergeCellsForGroup(ForEachGroup group)
        {
            if (group == null)
            {
                return new ArrayList();
            }

            if (!forEachGroupMergeMap.containsKey(group))
            {
                return new ArrayList();
            }

            return (List)forEachGroupMergeMap.get(group);
        }

        /// <summary>
        /// Creates the group's list when missing; a null cell only registers the group.
        /// </summary>
        internal virtual void addMergeCellToForEachGroup(ForEachGroup group, ElementCell srcCell)
        {
            if (!forEachGroupMergeMap.containsKey(group))
            {
                forEachGroupMergeMap.put(group, new ArrayList());
            }

            if (srcCell == null)
            {
                return;
            }

            ((List)forEachGroupMergeMap.get(group)).add(srcCell);
        }

        /// <summary>
        /// Searches levels from innermost outward and returns the first destination head found for
        /// the source id, or null.
        /// </summary>
        private ElementCell findMergeParent(int id)
        {
            Iterator iterator = srcParentMaps.iterator();

            while (true)
            {
                if (!iterator.hasNext())
                {
                    return null;
                }

                Map map = (Map)iterator.next();

                if (map.containsKey(Integer.valueOf(id)))
                {
                    return (ElementCell)map.get(Integer.valueOf(id));
                }
            }
        }

        /// <summary>
        /// A head still counting 1 never gained a child, so its merge flag is removed.
        /// </summary>
        private void cleanupLevel(Map map)
        {
            Iterator iterator = map.values().iterator();

            while (true)
            {
                if (!iterator.hasNext())
                {
                    return;
                }

                ElementCell elementCell = (ElementCell)iterator.next();

                if (elementCell.getNumVertMerged() == 1)
                {
                    elementCell.setNotVertMerged();
                }
            }
        }

        /// <summary>
        /// Removes the source id from the innermost level holding it only, then drops the
        /// destination stack keyed by the same id.
        /// </summary>
        internal virtual void removeCellFromMergeMaps(ElementCell cell)
        {
            Iterator iterator = srcParentMaps.iterator();

            while (iterator.hasNext())
            {
                Map map = (Map)iterator.next();

                if (map.containsKey(Integer.valueOf(cell.getReferenceId())))
                {
                    map.remove(Integer.valueOf(cell.getReferenceId()));

                    break;
                }
            }

            destMergeMap.remove(Integer.valueOf(cell.getReferenceId()));
        }

        /// <summary>
        /// Marks dstCell as last in its head's merge and clears the flag on the previous last cell;
        /// e.g. children A then B leave only B flagged.
        /// </summary>
        private void updateLastVertMerged(ElementCell dstCell, int srcCellId)
        {
            dstCell.setLastVertMerged(true);

            if (destMergeMap.containsKey(Integer.valueOf(srcCellId)))
            {
                ((ElementCell)((Deque)destMergeMap.get(Integer.valueOf(srcCellId))).peek()).setLastVertMerged(false);
                ((Deque)destMergeMap.get(Integer.valueOf(srcCellId))).push(dstCell);
            }
            else
            {
                // First child of this head, so a new stack is started.
                LinkedList linkedList = new LinkedList();
                linkedList.push(dstCell);

                destMergeMap.put(Integer.valueOf(srcCellId), linkedList);
            }
        }

        /// <summary>
        /// Drops the child stack kept for a destination head.
        /// </summary>
        private void removeDestMergeEntry(ElementCell cell)
        {
            destMergeMap.remove(Integer.valueOf(cell.getReferenceId()));
        }

        public CellMerger()
        {
            srcParentMaps = new LinkedList();
            destMergeMap = new HashMap();
            skippedFirstMergeCells = new HashMap();
            forEachGroupMergeMap = new HashMap();
            pendingRemovals = new HashMap();
        }

        /// <summary>
        /// Replaces the group's remembered heads with an empty list.
        /// </summary>
        internal virtual void resetGroupMergeMap(ForEachGroup group)
        {
            forEachGroupMergeMap.put(group, new ArrayList());
        }

        /// <summary>
        /// Opens a new innermost level for merge heads.
        /// </summary>
        internal virtual void push()
        {
            srcParentMaps.push(new HashMap());
        }

        /// <summary>
        /// Closes the innermost level and discards the child stacks of the destination heads it
        /// held.
        /// </summary>
        internal virtual void pop()
        {
            Map map = (Map)srcParentMaps.pop();

            Iterator iterator = map.entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                ElementCell cell = (ElementCell)entry.getValue();
                if (cell != null)
                {
                    removeDestMergeEntry(cell);
                }
            }
        }

        /// <summary>
        /// Merge without group or context: an existing head is always extended, and no skip cell is
        /// set.
        /// </summary>
        internal virtual void merge(ElementCell srcCell, ElementCell dstCell)
        {
            merge(srcCell, dstCell, null, null);
        }

        /// <summary>
        /// Attaches destCell to the destination head recorded for srcCell at the innermost level
        /// holding it; nothing happens unless that head already has a child stack.
        /// </summary>
        internal virtual void addCellToSrcMergeParent(ElementCell srcCell, ElementCell destCell)
        {
            HashMap hashMap = null;
            Iterator iterator = srcParentMaps.iterator();

            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                HashMap levelMap = (HashMap)((Map)iterator.next());

                if (!levelMap.isEmpty() && levelMap.containsKey(Integer.valueOf(srcCell.getReferenceId())))
                {
                    hashMap = levelMap;
                    break;
                }
            }

            if (hashMap == null)
            {
                return;
            }

            ElementCell elementCell = (ElementCell)((Map)hashMap).get(Integer.valueOf(srcCell.getReferenceId()));

            // add appends at the tail while peek reads the head, so destCell does not take the
            // last-merged flag from the newest child.
            if (destMergeMap.containsKey(Integer.valueOf(elementCell.getReferenceId())))
            {
                ((Deque)destMergeMap.get(Integer.valueOf(elementCell.getReferenceId()))).add(destCell);

                destCell.setVertMergeParent(elementCell);
                elementCell.setNumVertMerged(elementCell.getNumVertMerged() + 1);
            }
        }

        /// <summary>
        /// Reverts one-cell heads on every level, then empties the level stack, the skipped heads
        /// and the child stacks; group lists and pending removals are kept, and push is needed
        /// before the next merge.
        /// </summary>
        internal virtual void cleanup()
        {
            Iterator iterator = srcParentMaps.iterator();

            while (iterator.hasNext())
            {
                Map map = (Map)iterator.next();

                cleanupLevel(map);
            }

            srcParentMaps.clear();
            skippedFirstMergeCells.clear();
            destMergeMap.clear();
        }

        /// <summary>
        /// Removes every entry on every level whose destination head is this exact cell object,
        /// then its child stack.
        /// </summary>
        internal virtual void removeParentFromMergeMaps(ElementCell srcCell)
        {
            Iterator iterator = srcParentMaps.iterator();

            while (iterator.hasNext())
            {
                Map map = (Map)iterator.next();
                // Keys are collected first and removed afterwards because removing during the
                // entry iteration would break the iterator.
                ArrayList arrayList = new ArrayList();
                Iterator iterator2 = map.entrySet().iterator();

                while (true)
                {
                    if (!iterator2.hasNext())
                    {
                        break;
                    }

                    Map.Entry entry = (Map.Entry)iterator2.next();

                    if (entry.getValue() == srcCell)
                    {
                        ((List)arrayList).add(entry.getKey());
                    }
                }

                iterator2 = ((List)arrayList).iterator();

                while (true)
                {
                    if (!iterator2.hasNext())
                    {
                        break;
                    }

                    Integer key = (Integer)iterator2.next();
                    map.remove(key);
                }
            }

            destMergeMap.remove(Integer.valueOf(srcCell.getReferenceId()));
        }

        /// <summary>
        /// Queues a source cell under a for-each group id; the same cell may be queued more than
        /// once.
        /// </summary>
        internal virtual void markCellAsPendingRemoval(ElementCell srcCell, int forEachGroupId)
        {
            if (pendingRemovals.containsKey(Integer.valueOf(forEachGroupId))) 
            {
                ((List)pendingRemovals.get(Integer.valueOf(forEachGroupId))).add(srcCell);
            }
            else
            {
                ArrayList arrayList = new ArrayList();
                ((List)arrayList).add(srcCell);

                pendingRemovals.put(Integer.valueOf(forEachGroupId), arrayList);
            }
        }

        /// <summary>
        /// Removes each queued cell through removeCellFromMergeMaps and then forgets the group's
        /// queue; an unknown id does nothing.
        /// </summary>
        internal virtual void removePendingCells(int forEachGroupId)
        {
            if (!pendingRemovals.containsKey(Integer.valueOf(forEachGroupId)))
            {
                return;
            }

            List list = (List)pendingRemovals.get(Integer.valueOf(forEachGroupId));
            Iterator iterator = list.iterator();

            while (iterator.hasNext())
            {
                ElementCell cell = (ElementCell)iterator.next();

                removeCellFromMergeMaps(cell);
            }

            pendingRemovals.remove(Integer.valueOf(forEachGroupId));
        }

        /// <summary>
        /// Reverts one-cell heads on the innermost level without removing it.
        /// </summary>
        internal virtual void cleanupLevel()
        {
            cleanupLevel((Map)srcParentMaps.peek());
        }

        internal virtual bool srcParentMapEmpty()
        {
            return srcParentMaps.isEmpty();
        }

        /// <summary>
        /// Discards the innermost level but, unlike pop, leaves destMergeMap untouched.
        /// </summary>
        public virtual void removeTopSrcMergeParent()
        {
            srcParentMaps.remove(srcParentMaps.peek());
        }

        /// <summary>
        /// Records a source head as skipped with no replacement yet; its first child reaching merge
        /// becomes the new head.
        /// </summary>
        public virtual void addSkippedFirstVertMergeCell(ElementCell srcCell)
        {
            skippedFirstMergeCells.put(srcCell, null);
        }
    }
}
