/*
 * Tracks one logic block of a report template: the tag that opens it, the tag that closes it, its
 * position in a table, and the logic groups and for-each groups nested in it. The position is held
 * twice. initialBounds is set by setInitialBounds, and currentBounds starts as a separate copy
 * that setCurrentBounds can replace. The type of the owning LogicGroup decides how
 * isWithinInitialBlockBounds reads initialBounds, while containsCell always tests currentBounds as
 * a rectangle. shouldProcess combines the block's own evaluation result with its group's state.
 * Static tables list which tag types start and end blocks and how they pair.
 */
namespace net.obteren.report.data.logic {
    using System;

    using global::java.io;
    using global::java.lang;
    using global::java.util;
    using net.obteren.document.element.table;
    using net.obteren.env;
    using net.obteren.report.data.expansion;
    using net.obteren.tags;
    using global::IKVM.Attributes;

    /// <summary>
    /// LogicBlocks are created from a start tag and its matching end tag. A LogicBlock lives in a LogicGroup
    /// and can hold nested LogicGroups and ForEachGroups. Whether a position lies inside the block depends
    /// on the type of its LogicGroup: row, block or content.
    /// </summary>
    public class LogicBlock : global::java.lang.Object {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static Logger log;
        /// <summary>
        /// Tag types that may open a block. The end list is set next to it in the static
        /// constructor, and types 1 and 23 appear in both lists.
        /// </summary>
        public static int[] START_LOGIC_BLOCK_TAG_TYPES;
        public static int[] END_LOGIC_BLOCK_TAG_TYPES;
        /// <summary>
        /// The keys are java.lang.Integer values, so a lookup must pass an Integer such as
        /// Integer.valueOf(8) to find an entry.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/Integer;[I>;")]
        public static global::java.util.Map START_TO_END_LOGIC_BLOCK_TAG_MAP;
        private BaseTag blockStartTag;
        private BaseTag blockEndTag;
        private LogicGroup logicGroup;
        /// <summary>
        /// Only setInitialBounds and setLogicBlock replace initialBounds. currentBounds is a
        /// distinct object, so replacing it through setCurrentBounds leaves initialBounds
        /// unchanged.
        /// </summary>
        private GroupBounds initialBounds;
        private GroupBounds currentBounds;
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/report/data/logic/LogicGroup;>;")]
        private global::java.util.List childLogicGroups;
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/report/data/expansion/ForEachGroup;>;")]
        private global::java.util.List childForEachGroups;
        private bool active;
        /// <summary>
        /// evaluationResult alone does not decide whether the block runs; shouldProcess also
        /// consults the group.
        /// </summary>
        private bool evaluationResult;
        private bool contentBeforeStart;
        private bool contentAfterEnd;


        public virtual GroupBounds getCurrentBounds()
        {
            return this.currentBounds;
        }

        public virtual LogicGroup getLogicGroup() {
            return logicGroup;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 107, 112, 112 })]
        public virtual void setInitialBounds(int startRow, int startCol, int endRow, int endCol)
        {
            // Both bounds are rebuilt together, so calling this after setCurrentBounds discards
            // the current bounds.
            this.initialBounds = new GroupBounds(startRow, startCol, endRow, endCol);
            this.currentBounds = new GroupBounds(startRow, startCol, endRow, endCol);
        }

        [LineNumberTable(112)]
        private bool isWithinRowTypeInitialBounds(int rowIndex)
        {
            // Row-type blocks ignore the column. Any column of a row between startRow and endRow
            // inclusive counts, so bounds 2..4 accept row 3, column 99.
            return rowIndex >= initialBounds.startRow && rowIndex <= initialBounds.endRow;
        }

        [LineNumberTable(122)]
        private bool isWithinBlockTypeInitialBounds(int rowIndex, int columnIndex)
        {
            // Block-type blocks are a rectangle, inclusive on all four sides. Rows 2..4 with
            // columns 1..3 accept (3,2) but reject (3,4).
            return rowIndex >= initialBounds.startRow && rowIndex <= initialBounds.endRow
                && columnIndex >= initialBounds.startCol && columnIndex <= initialBounds.endCol;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 83, 124, 130, 124, 130, 127, 15, 162 })]
        private bool isWithinContentTypeInitialBounds(int rowIndex, int columnIndex)
        {
            // Content-type blocks run like text from (startRow,startCol) to (endRow,endCol). On
            // the start row, every column from startCol on counts, and the row stops at endCol
            // only when the block also ends on that row.
            if (rowIndex == initialBounds.startRow && columnIndex >= initialBounds.startCol
                && (rowIndex != initialBounds.endRow || columnIndex <= initialBounds.endCol))
                return true;
            // On the end row, every column up to endCol counts; the row starts at startCol only if
            // the block also starts there.
            if (rowIndex == initialBounds.endRow && columnIndex <= initialBounds.endCol
                && (rowIndex != initialBounds.startRow || columnIndex >= initialBounds.startCol))
                return true;
            // Rows strictly between the start and end rows are wholly inside, and every row after
            // startRow is inside when endRow equals GroupBounds.OUTSIDE_OF_TABLE. For example,
            // with start (2,5) and end (4,1), the cells (2,7) and (3,0) are in, and (2,3) and
            // (4,2) are out.
            return rowIndex > initialBounds.startRow
                && (rowIndex < initialBounds.endRow || initialBounds.endRow == GroupBounds.OUTSIDE_OF_TABLE);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 10, 104, 103, 103, 103, 103, 103, 103, 103, 103, 103, 107, 107 })]
        public LogicBlock()
        {
            // The bounds and logicGroup stay null here. setInitialBounds and setLogicGroup, or
            // setLogicBlock, must run before isWithinInitialBlockBounds, containsCell, getType or
            // getLevel, which dereference them.
            blockStartTag = null;
            blockEndTag = null;
            initialBounds = null;
            currentBounds = null;
            active = false;
            logicGroup = null;
            evaluationResult = false;
            contentBeforeStart = false;
            contentAfterEnd = false;
            childLogicGroups = new ArrayList();
            childForEachGroups = new ArrayList();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 24, 104, 103, 103, 103, 103, 103, 103, 103, 107, 107, 109 })]
        public LogicBlock(BaseTag startTag, LogicGroup logicGroup, int startRow, int startCol)
        {
            blockStartTag = startTag;
            blockEndTag = null;
            active = false;
            this.logicGroup = logicGroup;
            evaluationResult = false;
            contentBeforeStart = false;
            contentAfterEnd = false;
            childLogicGroups = new ArrayList();
            childForEachGroups = new ArrayList();
            // The end row and column start as -1. Until they are replaced, a row-type or
            // block-type block contains no row with a non-negative index.
            setInitialBounds(startRow, startCol, -1, -1);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 44, 108, 159, 2, 138, 171 })]
        public virtual bool isWithinInitialBlockBounds(int rowInd, int colInd)
        {
            // The group's type picks the test, and any type other than ROW or BLOCK falls through
            // to the content rule.
            LogicGroupType type = logicGroup.getType();
            if (type == LogicGroupType.ROW)
                return isWithinRowTypeInitialBounds(rowInd);
            if (type == LogicGroupType.BLOCK)
                return isWithinBlockTypeInitialBounds(rowInd, colInd);
            return isWithinContentTypeInitialBounds(rowInd, colInd);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(153)]
        public virtual bool shouldProcess()
        {
            // A block runs only if its own evaluation was true and its group reports no true case
            // hit yet. When isTrueCasesHit returns true, a block whose evaluationResult is true is
            // still skipped.
            return evaluationResult && !getLogicGroup().isTrueCasesHit();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 112, 108 })]
        public virtual void setInitialBounds(int value)
        {
            // Collapses both bounds to one point. For example, setInitialBounds(3) gives (3,3) to
            // (3,3) for both initialBounds and currentBounds.
            setInitialBounds(value, value, value, value);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 116, 112 })]
        public virtual void setCurrentBounds(int startRow, int startCol, int endRow, int endCol)
        {
            // Only currentBounds changes. isWithinInitialBlockBounds keeps using initialBounds,
            // while containsCell uses these values.
            currentBounds = new GroupBounds(startRow, startCol, endRow, endCol);
        }

        [LineNumberTable(170)]
        public virtual bool isFinalBlock()
        {
            // True only once an end tag has been set and that tag is an EndIfTag; a block with no
            // end tag yet is not final.
            return blockEndTag != null && blockEndTag is EndIfTag;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(174)]
        public virtual int getLevel()
        {
            return logicGroup.getLevel();
        }

        public virtual BaseTag getBlockStartTag()
        {
            return blockStartTag;
        }

        public virtual BaseTag getBlockEndTag()
        {
            return blockEndTag;
        }

        public virtual void setBlockEndTag(BaseTag blockEndTag)
        {
            this.blockEndTag = blockEndTag;
        }

        public virtual void setLogicGroup(LogicGroup logicGroup)
        {
            this.logicGroup = logicGroup;
        }

        public virtual GroupBounds getInitialBounds()
        {
            return initialBounds;
        }

        public virtual bool isActive()
        {
            return active;
        }

        public virtual void setActive(bool isActive)
        {
            active = isActive;
        }

        public virtual bool getEvaluationResult()
        {
            return evaluationResult;
        }

        public virtual void setEvaluationResult(bool evaluationResult)
        {
            this.evaluationResult = evaluationResult;
        }

        [global::IKVM.Attributes.Signature("()Ljava/util/List<Lnet/obteren/report/data/logic/LogicGroup;>;")]
        public virtual global::java.util.List getChildLogicGroups()
        {
            return childLogicGroups;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 160, 112, 109 })]
        public virtual void addChildLogicGroup(LogicGroup child)
        {
            childLogicGroups.add(child);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 160, 116, 109 })]
        public virtual void removeChildLogicGroup(LogicGroup child)
        {
            // Java List.remove drops the first element equal to child, and a group that is not in
            // the list is ignored.
            childLogicGroups.remove(child);
        }

        [global::IKVM.Attributes.Signature("()Ljava/util/List<Lnet/obteren/report/data/expansion/ForEachGroup;>;")]
        public virtual global::java.util.List getChildForEachGroups()
        {
            return childForEachGroups;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 160, 124, 109, 105 })]
        public virtual void addChildForEachGroup(ForEachGroup child)
        {
            // Unlike addChildLogicGroup, this also points the child back at this block, so the
            // link runs both ways.
            childForEachGroups.add(child);
            child.setParentLogicBlock(this);
        }

        public virtual bool hasContentBeforeStart()
        {
            return contentBeforeStart;
        }

        public virtual void setContentBeforeStart(bool contentBeforeStart)
        {
            this.contentBeforeStart = contentBeforeStart;
        }

        public virtual bool hasContentAfterEnd()
        {
            return contentAfterEnd;
        }

        public virtual void setContentAfterEnd(bool contentAfterEnd)
        {
            this.contentAfterEnd = contentAfterEnd;
        }

        public virtual bool hasContentBeforeOrAfterBlock()
        {
            // True when either content flag is set; both flags are written only through their
            // setters and by setLogicBlock.
            return contentBeforeStart || contentAfterEnd;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 160, 149, 127, 18, 63, 10 })]
        public virtual bool containsCell(ElementCell srcCell)
        {
            // containsCell tests currentBounds as an inclusive rectangle whatever the group type.
            // For example, current rows 2..4 and columns 1..3 contain a cell at row 4, column 3.
            int rowIndex = srcCell.getRow().getRowIndex();
            int columnIndex = srcCell.getColumnIndex();
            return rowIndex >= currentBounds.startRow && rowIndex <= currentBounds.endRow
                && columnIndex >= currentBounds.startCol && columnIndex <= currentBounds.endCol;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(268)]
        public virtual LogicGroupType getType()
        {
            return logicGroup.getType();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 160, 158, 108, 108, 108, 108, 108, 108, 108, 108, 108, 118, 118 })]
        public virtual void setLogicBlock(LogicBlock logicBlock)
        {
            // The tags, the group and both GroupBounds objects become shared with logicBlock. The
            // two child lists are new ArrayLists, so adding or removing children later affects
            // only one block.
            blockStartTag = logicBlock.blockStartTag;
            blockEndTag = logicBlock.blockEndTag;
            logicGroup = logicBlock.logicGroup;
            initialBounds = logicBlock.initialBounds;
            currentBounds = logicBlock.currentBounds;
            active = logicBlock.active;
            evaluationResult = logicBlock.evaluationResult;
            contentBeforeStart = logicBlock.contentBeforeStart;
            contentAfterEnd = logicBlock.contentAfterEnd;
            childLogicGroups = new ArrayList(logicBlock.childLogicGroups);
            childForEachGroups = new ArrayList(logicBlock.childForEachGroups);
        }

        [LineNumberTable(new byte[] { 159, 169, 143, 125, 157 })]
        static LogicBlock()
        {
            log = Logger.getLogger(global::ikvm.@internal.ClassLiteral<LogicBlock>.Value);
            START_LOGIC_BLOCK_TAG_TYPES = new int[] { 8, 21, 1, 23 };
            END_LOGIC_BLOCK_TAG_TYPES = new int[] { 3, 22, 1, 23 };
            // The start-to-end map is filled once, here, by StartToEndTagMap's constructor.
            START_TO_END_LOGIC_BLOCK_TAG_MAP = new StartToEndTagMap();
        }

        [global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/Integer;[I>;")]
        internal sealed class StartToEndTagMap : HashMap
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 174, 104, 123, 119, 126, 126 })]
            internal StartToEndTagMap()
            {
                // Maps each start tag type to the end tag types that may follow it; for type 23
                // this includes a later start of the same kind.
                put(Integer.valueOf(8), new int[] { 1, 3 });
                // Type 8 may be followed by 1 or 3, and 1 is itself a start type whose only listed
                // end is 3.
                put(Integer.valueOf(1), new int[] { 3 });
                put(Integer.valueOf(21), new int[] { 23, 22 });
                put(Integer.valueOf(23), new int[] { 23, 22 });
            }
        }
    }
}
