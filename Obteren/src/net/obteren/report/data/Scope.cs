using System;
using net.obteren.document.element.table;
using net.obteren.report.data.logic;
using net.obteren.report.data.expansion;
using net.obteren.tags;

namespace net.obteren.report.data
{
    /// <summary>
    /// Loop or condition state for one nesting level while a template is expanded.
    /// </summary>
    public class Scope : java.lang.Object {
        public const int INVALID_INDEX = -1;
        /// <summary>
        /// Used if this scope was started by a foreach/forrow
        /// </summary>
        internal ForEachGroup foreachGroup;

        /// <summary>
        /// Used if this scope was started by a logic if or switch.
        /// </summary>
        internal LogicGroup logicGroup;

        /// <summary>
        /// Prime starting tag. For a if, the 1st if, for a switch, switch tag, and for a foreach/forrow, the foreach or forrow tag.
        /// </summary>
        internal BaseTag startTag = null;

        /// <summary>
        /// thing being switched for this scope.
        /// </summary>
        internal Object switchResult = null;

        /// <summary>
        /// the result of the cases for this scope.
        /// </summary>
        internal bool caseResult = false;

        /// <summary>
        /// Scope levels that are local to a tag body.
        /// </summary>
        internal int blockLevel = 0;

        /// <summary>
        /// set to true if we're on a skiprow tag or are inside an element that has a skiprow tag set on (for foreachrows only)
        /// </summary>
        internal bool onSkipRow = false;

        internal ScopeType scopeType;

        /// <summary>
        /// if we have expanded columns, this should always be true -- used so we don't expand tables for each row
        /// </summary>
        internal bool columnsAdjusted = false;

        /// <summary>
        /// Keeps track of the index of each list
        /// </summary>
        internal java.util.Map listIndexMap;


        internal Scope() {
            this.foreachGroup = null;
            this.logicGroup = null;
            this.blockLevel = 0;
            this.onSkipRow = false;
            this.columnsAdjusted = false;
            this.scopeType = ScopeType.defaultScope;
            this.listIndexMap = new java.util.HashMap();
        }

        /// <summary>
        /// Copies the fields one by one, but listIndexMap and the groups are shared with the source
        /// scope, not duplicated.
        /// </summary>
        internal Scope(Scope a) {
            this.startTag = a.startTag;
            this.switchResult = a.switchResult;
            this.caseResult = a.caseResult;
            this.blockLevel = a.blockLevel;
            this.onSkipRow = a.onSkipRow;
            this.columnsAdjusted = a.columnsAdjusted;
            this.foreachGroup = a.foreachGroup;
            this.logicGroup = a.logicGroup;
            this.scopeType = a.scopeType;
            this.listIndexMap = a.listIndexMap;
        }


        public virtual int getNumIterations() {
            // Only valid for expansion scopes; a null foreachGroup throws here.
            return this.foreachGroup.getNumIterations();
        }

        /// <summary>
        /// Begins an expansion scope for a foreach/forrow tag.
        /// </summary>
        internal virtual void beginExpansionScope(BaseTag startTag, ForEachGroup foreachGroup) {
            // Clearing logicGroup keeps a scope from being a logic scope and an expansion scope at
            // once.
            this.logicGroup = null;
            this.startTag = startTag;
            this.foreachGroup = foreachGroup;
            this.scopeType = ScopeType.expansionScope;
        }

        internal virtual bool willEnterTableAgain() {
            // True only while a table-contained foreach still has data left, so the table will be
            // entered again.
            return this.startTag != null && this.foreachGroup != null && this.startTag.getParentOfType(15) != null && this.foreachGroup.getDataSourceIterator() != null && this.foreachGroup.getDataSourceIterator().hasNext();
        }

        public virtual void nextIteration() {
            // Like getNumIterations, this requires a foreachGroup to be set.
            this.foreachGroup.incrementIteration();
        }
    }
}
