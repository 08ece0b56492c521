/*
 * Holds document elements marked for removal, keyed by reference id, and deletes them in passes
 * until a pass marks nothing new. Callers mark elements with add or clear marks with unmark, then
 * call remove(). Each marked element is sent by type to a consider method, which decides whether
 * the element may go. If so, the matching private remove takes it out of its body, table or row
 * and clears its mark. Elements that are kept stay marked, and deleting the last cell of a row
 * marks that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.table;
using Logger = net.obteren.env.Logger;

namespace net.obteren.report.data
{
    /// <summary>
    /// Collects elements marked for removal and removes them.
    /// </summary>
    public class Removals : java.lang.Object {

        /// <summary>
        /// Set once by the static constructor. Each debug message is guarded by isDebugEnabled, so
        /// its text is built only when debug output is on.
        /// </summary>
        private static Logger log;

        /// <summary>
        /// Elements marked for removal, keyed by their reference id.
        /// </summary>
        private java.util.Map items;

        public  Removals()  {
            this.items = new java.util.HashMap();
        }

        static  Removals() {
            log = Logger.getLogger(ikvm.@internal.ClassLiteral<net.obteren.report.data.Removals>.Value);
        }

        /// <summary>
        /// Do all removals. 
        /// </summary>
        public virtual void remove() {
            // True when a pass added a key that was not in the map when the pass began, for
            // example a row marked because its last cell was removed.
            bool newKeysMarked;
            do {
                java.util.HashSet keysBefore = new java.util.HashSet(this.items.keySet());
                // Iterates over a copy of the values because the removals below delete map
                // entries, and changing a HashMap while iterating it directly breaks the
                // iteration. The order of consideration is the HashMap's own order.
                java.util.Iterator iterator = new java.util.ArrayList(this.items.values()).iterator();
                while (iterator.hasNext()) {
                    net.obteren.document.element.Element element = (net.obteren.document.element.Element)iterator.next();
                    if (Removals.log.isDebugEnabled()) {
                        Removals.log.debug(java.lang.String.format("Considering %s", new object[]
                        {
                            element
                        }));
                    }
                    // An element earlier in this pass may already have removed and unmarked this
                    // one, so the entry from the copy is checked again.
                    if (!this.isMarkedForRemoval(element))
                        continue;
                    // Elements of types not listed here stay marked and are never removed by this
                    // method.
                    switch (element.getType()) {
                        case Element.TYPE_PARA:
                            this.consider((ElementPara)element);
                            break;
                        case Element.TYPE_TABLE:
                            this.consider((ElementTable)element);
                            break;
                        case Element.TYPE_ROW:
                            this.consider((ElementRow)element);
                            break;
                        case Element.TYPE_CONTENT_CONTROL:
                            this.consider((ElementContentControl)element);
                            break;
                        case Element.TYPE_CELL:
                            this.consider((ElementCell)element);
                            break;
                    }
                }
                // Only added keys start another pass, so elements kept on this pass are
                // re-examined only if something new was marked. For example, when a row's only
                // cell is removed, the row gets forceDelete and is marked, and the next pass
                // deletes the row.
                newKeysMarked = false;
                iterator = this.items.keySet().iterator();
                while (iterator.hasNext()) {
                    java.lang.Integer key = (java.lang.Integer)iterator.next();
                    if (!keysBefore.contains(key)) {
                        newKeysMarked = true;
                        break;
                    }
                }
            } while (newKeysMarked);
        }

        /// <summary>
        /// Mark an element for removal.
        /// </summary>
        /// <param name="elem">element to remove</param>
        public virtual void add(net.obteren.document.element.Element elem) {
            // Adding a second element with the same reference id replaces the stored element, so
            // each id holds at most one mark.
            this.items.put(java.lang.Integer.valueOf(elem.getReferenceId()), elem);
        }

        /// <summary>
        /// Remove the mark to remove for an element.
        /// </summary>
        /// <param name="elem">element to remove</param>
        public virtual void unmark(net.obteren.document.element.Element elem) {
            this.items.remove(java.lang.Integer.valueOf(elem.getReferenceId()));
        }

        /// <summary>
        /// Returns true if this element is marked for removal.
        /// </summary>
        /// <param name="e">element</param>
        /// <returns>true if this element is marked for removal</returns>
        public virtual bool isMarkedForRemoval(net.obteren.document.element.Element e) {
            return this.items.containsKey(java.lang.Integer.valueOf(e.getReferenceId()));
        }

        /// <summary>
        /// Consider a paragraph for removal.
        /// </summary>
        /// <param name="e">paragraph to consider deleting</param>
        private void consider(ElementPara e) {
            // A paragraph that is not empty stays marked.
            if (!e.isEmpty())
                return;
            net.obteren.document.element.Element parent = e.getParent();
            // A paragraph under any other parent type stays marked.
            switch (parent.getType()) {
                case Element.TYPE_DOCUMENT:
                    // An empty paragraph at document level is kept when the element after it is a
                    // section.
                    if (e.getNext() != null && e.getNext().getType() == Element.TYPE_SECTION)
                        break;
                    this.remove(((IElementBody)parent).getElementBody(), e);
                    break;
                case Element.TYPE_CELL:
                    ElementCell cell = (ElementCell)parent;
                    // A cell always keeps at least one element, so the paragraph stays when the
                    // cell body has one element or fewer.
                    if (cell.getBody().size() <= 1)
                        break;
                    this.remove(cell.getBody(), e);
                    break;
            }
        }

        /// <summary>
        /// Consider a content control for removal.
        /// </summary>
        /// <param name="e">content control to consider deleting</param>
        private void consider(ElementContentControl e) {
            // The parent is cast to IElementBody, so it must implement that interface.
            if (!e.getElementBody().isEmpty())
                return;
            this.remove(((IElementBody)e.getParent()).getElementBody(), e);
        }

        /// <summary>
        /// Consider a table for removal.
        /// </summary>
        /// <param name="e">table to consider deleting</param>
        private void consider(ElementTable e) {
            // The table goes only if every row it still holds is marked. Rows removed earlier in
            // the pass have left both the table and the map, so a table with zero rows passes this
            // check.
            bool allRowsMarked = true;
            for (int index = 0; index < e.getNumRows(); ++index) {
                if (!this.items.containsKey(java.lang.Integer.valueOf(e.getRow(index).getReferenceId()))) {
                    allRowsMarked = false;
                    break;
                }
            }
            if (!allRowsMarked)
                return;
            // A table directly in a body leaves that body, a table inside a cell leaves the cell's
            // body, and under any other parent it stays marked.
            if (e.getParent() is IElementBody)
                this.remove(((IElementBody)e.getParent()).getElementBody(), e);
            else {
                if (!(e.getParent() is ElementCell))
                    return;
                ElementCell parent = (ElementCell)e.getParent();
                this.remove(parent.getBody(), e);
            }
        }

        /// <summary>
        /// Consider a row for removal.
        /// </summary>
        /// <param name="e">row to consider deleting</param>
        private void consider(ElementRow e) {
            // Foreach rows are never removed here. Any other row goes when it is force-deleted,
            // when it is empty, or when its table had column expansion without block expansion.
            if (e.isForeachRow() || !e.isForceDelete() && !e.isEmpty(true) && !(e.getTable().containedColumnExpansion() && !e.getTable().containedBlockExpansion()))
                return;
            this.remove(e);
        }

        /// <summary>
        /// Consider a cell for removal.
        /// </summary>
        /// <param name="e">cell to consider deleting</param>
        private void consider(ElementCell e) {
            // Cells of a foreach row are never removed here. Other cells go when they are empty,
            // force-deleted, or in a table that had column expansion.
            if (e.getRow().isForeachRow())
                return;
            if (!e.isEmpty(true) && !e.getRow().getTable().containedColumnExpansion() && !e.isForceDelete())
                return;
            this.remove(e);
        }

        /// <summary>
        /// Removes a generic element from the body holding it.
        /// </summary>
        /// <param name="elementBody">the body to remove the element from</param>
        /// <param name="elem">element to remove</param>
        private void remove(net.obteren.document.ListBody elementBody, net.obteren.document.element.Element elem) {
            // The mark is cleared below even when the body did not hold the element; only a
            // successful removal is logged.
            if (elementBody.remove(elem) && Removals.log.isDebugEnabled())
                Removals.log.debug(java.lang.String.format("Removed %s", new object[1]
                {
                    elem
                }));
            this.items.remove(java.lang.Integer.valueOf(elem.getReferenceId()));
        }

        /// <summary>
        /// Remove a row from a document.
        /// </summary>
        /// <param name="e">row to delete</param>
        private void remove(ElementRow e) {
            ElementTable table = e.getTable();
            // The stored index is used only if it is in range and the row at that index has the
            // same reference id; otherwise the table is searched. A row that is not found is just
            // unmarked.
            int index = e.getRowIndex();
            if (index < 0 || index >= table.getNumRows() || table.getRow(index).getReferenceId() != e.getReferenceId()) {
                index = -1;
                for (int i = 0; i < table.getNumRows(); ++i) {
                    if (table.getRow(i).getReferenceId() == e.getReferenceId()) {
                        index = i;
                        break;
                    }
                }
                if (index < 0) {
                    this.items.remove(java.lang.Integer.valueOf(e.getReferenceId()));
                    return;
                }
            }
            // Adjusts vertical merges before the row goes. Each cell that continues a merge lowers
            // the count on the merge's parent cell. For example, a merge over three rows has count
            // 3; deleting its last row lowers the count to 2, makes the cell above the merge's
            // last cell, and points it at the parent.
            for (int i = 0; i < e.getNumCells(); ++i) {
                ElementCell cell1 = e.getCell(i);
                if (cell1.isVertMerged() && !cell1.isFirstVertMerged()) {
                    ElementCell vertMergeParent = cell1.getVertMergeParent();
                    vertMergeParent.setNumVertMerged(vertMergeParent.getNumVertMerged() - 1);
                    if (index > 0) {
                        ElementRow row = table.getRow(index - 1);
                        if (cell1.isFirstVertMerged())
                            row.getCell(i).setFirstVertMerged();
                        if (cell1.isLastVertMerged()) {
                            row.getCell(i).setLastVertMerged(true);
                            row.getCell(i).setVertMergeParent(vertMergeParent);
                        } else if (row.getCell(i) != vertMergeParent)
                            row.getCell(i).setVertMergeParent(vertMergeParent);
                    }
                    // A count of 1 means the parent cell spans only itself, so it is set as not
                    // merged.
                    if (vertMergeParent.getNumVertMerged() == 1)
                        vertMergeParent.setNotVertMerged();
                }
            }
            table.deleteRows(index, 1);
            this.items.remove(java.lang.Integer.valueOf(e.getReferenceId()));
            if (!Removals.log.isDebugEnabled())
                return;
            Removals.log.debug(java.lang.String.format("Removed %s", new object[1]
            {
                e
            }));
        }

        /// <summary>
        /// Remove a cell from a document.
        /// </summary>
        /// <param name="e">cell to delete</param>
        private void remove(ElementCell e) {
            ElementRow row = e.getRow();
            // The cell is found the same way as a row: the stored column index is checked against
            // the reference id, then the row's cells are searched. A cell that is not found is
            // just unmarked.
            int index = e.getColumnIndex();
            if (index < 0 || index >= row.getNumCells() || row.getCell(index).getReferenceId() != e.getReferenceId()) {
                index = -1;
                for (int i = 0; i < row.getNumCells(); ++i) {
                    if (row.getCell(i).getReferenceId() == e.getReferenceId()) {
                        index = i;
                        break;
                    }
                }
            }
            if (index < 0) {
                this.items.remove(java.lang.Integer.valueOf(e.getReferenceId()));
                return;
            }
            // Cells to the right shift one column left. For example, with cells at 0, 1 and 2,
            // removing cell 1 gives the former cell 2 the index 1.
            for (int i = index + 1; i < row.getNumCells(); ++i) {
                ElementCell cell = row.getCell(i);
                cell.setColumnIndex(cell.getColumnIndex() - 1);
            }
            row.deleteCells(index, 1);
            this.items.remove(java.lang.Integer.valueOf(e.getReferenceId()));
            // An emptied row that is not yet marked gets forceDelete and a mark, so the next
            // pass's row check deletes it. A row that is already marked is left unchanged.
            if (row.getNumCells() == 0 && !this.items.containsKey(java.lang.Integer.valueOf(row.getReferenceId()))) {
                row.setForceDelete(true);
                this.add(row);
            }
            if (!Removals.log.isDebugEnabled())
                return;
            Removals.log.debug(java.lang.String.format("Removed %s", new object[1]
            {
                e
            }));
        }
    }
}
