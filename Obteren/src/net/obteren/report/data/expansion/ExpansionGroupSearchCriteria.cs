/*
 * Immutable set of options for searching expansion groups at a table position, created only
 * through the nested builder. Callers set values on ExpansionSearchBuilder with chained setters,
 * and build() copies them into readonly fields. The criteria object only exposes these values
 * through getters and holds no search logic, so the effect of each flag is decided by the code
 * that reads it.
 */
using System;
using net.obteren.document.element.table;

namespace net.obteren.report.data.expansion;

public class ExpansionGroupSearchCriteria : java.lang.Object
{
    private readonly int rowIndex;
    private readonly int colIndex;
    private readonly bool includeNonStartedGroups;
    private readonly bool includeFinishedGroups;
    private readonly bool includedFinishedSameCellGroups;
    private readonly bool useInitialBounds;
    private readonly bool checkCurrentCell;
    private readonly bool searchEmptyGroups;
    /// <summary>
    /// The destination cell; it stays null unless setDestCell was called with a cell.
    /// </summary>
    private readonly ElementCell destCell;

    /// <summary>
    /// Private, so build() is the only way to create criteria. Because every builder field is
    /// copied here, later builder changes do not affect criteria already built, and one builder can
    /// build several.
    /// </summary>
    private ExpansionGroupSearchCriteria(ExpansionSearchBuilder builder) {
        rowIndex = builder.rowIndex;
        colIndex = builder.colIndex;
        includeNonStartedGroups = builder.includeNonStartedGroups;
        includeFinishedGroups = builder.includeFinishedGroups;
        // The builder's includeFinishedSameCellGroups is stored under the name
        // includedFinishedSameCellGroups, which isIncludedFinishedSameCellGroups returns.
        includedFinishedSameCellGroups = builder.includeFinishedSameCellGroups;
        useInitialBounds = builder.useInitialBounds;
        checkCurrentCell = builder.checkCurrentCell;
        searchEmptyGroups = builder.searchEmptyGroups;
        destCell = builder.destCell;
    }

    public virtual int getRowIndex() {
        return rowIndex;
    }

    public virtual int getColIndex() {
        return colIndex;
    }

    public virtual bool isIncludeNonStartedGroups() {
        return includeNonStartedGroups;
    }

    public virtual bool isIncludeFinishedGroups() {
        return includeFinishedGroups;
    }

    public virtual bool isIncludedFinishedSameCellGroups() {
        return includedFinishedSameCellGroups;
    }

    public virtual bool isUseInitialBounds() {
        return useInitialBounds;
    }

    public virtual bool isCheckCurrentCell() {
        return checkCurrentCell;
    }

    public virtual bool isSearchEmptyGroups() {
        return searchEmptyGroups;
    }

    public virtual ElementCell getDestCell() {
        return destCell;
    }

    /// <summary>
    /// Its fields are internal, so code in the same assembly can set them directly, bypassing the
    /// setters; the criteria constructor copies whatever they hold.
    /// </summary>
    public class ExpansionSearchBuilder : java.lang.Object {
        internal int rowIndex;
        internal int colIndex;
        internal bool includeNonStartedGroups;
        internal bool includeFinishedGroups;
        internal bool includeFinishedSameCellGroups;
        internal bool useInitialBounds;
        internal bool checkCurrentCell;
        internal bool searchEmptyGroups;
        internal ElementCell destCell;

        /// <summary>
        /// Defaults are position (0, 0), no destination cell, and every flag false except
        /// includeFinishedSameCellGroups, which starts true. A search built without calling any
        /// setter uses exactly these values.
        /// </summary>
        public ExpansionSearchBuilder() {
            rowIndex = 0;
            colIndex = 0;
            includeNonStartedGroups = false;
            includeFinishedGroups = false;
            includeFinishedSameCellGroups = true;
            useInitialBounds = false;
            checkCurrentCell = false;
            searchEmptyGroups = false;
            destCell = null;
        }

        /// <summary>
        /// Each setter stores its value without checks, so negative indices are accepted, and
        /// returns this for chaining. For example, new
        /// ExpansionSearchBuilder().setRowIndex(2).setColIndex(3).build() gives row 2, column 3 and
        /// the defaults for everything else.
        /// </summary>
        public virtual ExpansionSearchBuilder setRowIndex(int rowIndex) {
            this.rowIndex = rowIndex;
            return this;
        }

        public virtual ExpansionSearchBuilder setColIndex(int colIndex) {
            this.colIndex = colIndex;
            return this;
        }

        public virtual ExpansionSearchBuilder setIncludeNonStartedGroups(bool includeNonStartedGroups) {
            this.includeNonStartedGroups = includeNonStartedGroups;
            return this;
        }

        public virtual ExpansionSearchBuilder setIncludeFinishedGroups(bool includeFinishedGroups) {
            this.includeFinishedGroups = includeFinishedGroups;
            return this;
        }

        public virtual ExpansionSearchBuilder setIncludeFinishedSameCellGroups(bool includeFinishedSameCellGroups) {
            this.includeFinishedSameCellGroups = includeFinishedSameCellGroups;
            return this;
        }

        public virtual ExpansionSearchBuilder setUseInitialBounds(bool useInitialBounds) {
            this.useInitialBounds = useInitialBounds;
            return this;
        }

        public virtual ExpansionSearchBuilder setCheckCurrentCell(bool checkCurrentCell) {
            this.checkCurrentCell = checkCurrentCell;
            return this;
        }

        public virtual ExpansionSearchBuilder setSearchEmptyGroups(bool searchEmptyGroups) {
            this.searchEmptyGroups = searchEmptyGroups;
            return this;
        }

        public virtual ExpansionSearchBuilder setDestCell(ElementCell destCell) {
            this.destCell = destCell;
            return this;
        }

        /// <summary>
        /// Each call creates a new criteria object from the builder's current values.
        /// </summary>
        public virtual ExpansionGroupSearchCriteria build() {
            return new ExpansionGroupSearchCriteria(this);
        }
    }
}
