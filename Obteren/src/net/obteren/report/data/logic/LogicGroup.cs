/*
 * Models a tree of conditional logic groups in a report template: each group keeps an ordered list
 * of LogicBlock objects, a start tag, an optional end tag, a type, and initial and current
 * GroupBounds in row and column terms. Blocks are found by either their start or their end tag,
 * and their evaluation result is read through the group. When a non-final block is resized,
 * updateCurrentBounds moves the last block by the same offset. Groups link to a parent logic
 * group, which sets their nesting level, and to an enclosing ForEachGroup.
 */
using System;

using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;
using List = java.util.List;
using Logger = net.obteren.env.Logger;
using GroupBounds = net.obteren.report.data.expansion.GroupBounds;
using ForEachGroup = net.obteren.report.data.expansion.ForEachGroup;
using BaseTag = net.obteren.tags.BaseTag;

namespace net.obteren.report.data.logic
{
	public class LogicGroup : java.lang.Object
	{
		static LogicGroup()
		{
			log = Logger.getLogger(ikvm.@internal.ClassLiteral<LogicGroup>.Value);
		}

		private static Logger log;

		private BaseTag groupStartTag = null;

		private BaseTag groupEndTag = null;

		private LogicGroupType type = null;

		private GroupBounds initialBounds = null;

		private GroupBounds currentBounds = null;

		// true if this group is active (a block is still open)
		private bool active = false;

		// true if this group is finished
		private bool finished = false;

		/// <summary>
		/// Kept in insertion order; the first entry is read as the start block and the last as the
		/// end block.
		/// </summary>
		private List logicBlocks = new ArrayList();

		/// <summary>
		/// *************
		/// NESTED GROUPS
		/// *************
		/// </summary>
		private List childrenGroups = new ArrayList();

		private LogicGroup parentLogicGroup = null;

		private ForEachGroup parentForeachGroup = null;

		private int level = 0;

		private bool trueCasesHit = false;

		/// <summary>
		/// A final block only gets its new end. Otherwise the offset is measured from the block's
		/// old end, e.g. old end (5,2) and new end (7,2) give a row offset of 2, so both the start
		/// and end rows of the end block move down by 2.
		/// </summary>
		public virtual void updateCurrentBounds(int endRow, int endCol, LogicBlock block)
		{
			if (block.isFinalBlock())
			{
				block.setCurrentBounds(block.getCurrentBounds().startRow, block.getCurrentBounds().startCol, endRow, endCol);
				return;
			}
			// The offsets must be computed before setCurrentBounds overwrites the block's old end.
			int rowDifference = endRow - block.getCurrentBounds().endRow;
			int colDifference = endCol - block.getCurrentBounds().endCol;
			block.setCurrentBounds(block.getCurrentBounds().startRow, block.getCurrentBounds().startCol, endRow, endCol);
			LogicBlock endBlock = getEndLogicBlock();
			endBlock.setCurrentBounds(endBlock.getCurrentBounds().startRow + rowDifference, endBlock.getCurrentBounds().startCol + colDifference, endBlock.getCurrentBounds().endRow + rowDifference, endBlock.getCurrentBounds().endCol + colDifference);
		}

		/// <summary>
		/// The block keeps its start here, and the end block's offset is the new end minus the
		/// block's old start, e.g. old start (3,0) and new end (6,1) shift the end block by 3 rows
		/// and 1 column.
		/// </summary>
		public virtual void updateCurrentBounds(int startRow, int startCol, int endRow, int endCol, LogicBlock block)
		{
			if (block.isFinalBlock())
			{
				block.setCurrentBounds(block.getCurrentBounds().startRow, block.getCurrentBounds().startCol, endRow, endCol);
				return;
			}
			int rowDifference = endRow - block.getCurrentBounds().startRow;
			int colDifference = endCol - block.getCurrentBounds().startCol;
			block.setCurrentBounds(block.getCurrentBounds().startRow, block.getCurrentBounds().startCol, endRow, endCol);
			LogicBlock endBlock = getEndLogicBlock();
			endBlock.setCurrentBounds(endBlock.getCurrentBounds().startRow + rowDifference, endBlock.getCurrentBounds().startCol + colDifference, endBlock.getCurrentBounds().endRow + rowDifference, endBlock.getCurrentBounds().endCol + colDifference);
		}

		public virtual LogicGroupType getType()
		{
			return this.type;
		}

		public virtual bool isTrueCasesHit()
		{
			return this.trueCasesHit;
		}

		public virtual int getLevel()
		{
			return this.level;
		}

		/// <summary>
		/// Needs at least one block; on an empty list get(-1) throws.
		/// </summary>
		public virtual LogicBlock getEndLogicBlock()
		{
			return (LogicBlock)logicBlocks.get(logicBlocks.size() - 1);
		}

		/// <summary>
		/// Checks blocks in insertion order and returns the first whose start or end tag equals tag
		/// under ==, or null if none does.
		/// </summary>
		public virtual LogicBlock getLogicBlockFromTag(BaseTag tag)
		{
			Iterator itr = logicBlocks.iterator();
			while (itr.hasNext())
			{
				LogicBlock logicBlock = (LogicBlock)itr.next();
				if (logicBlock.getBlockStartTag() == tag || logicBlock.getBlockEndTag() == tag)
				{
					return logicBlock;
				}
			}
			return null;
		}

		/// <summary>
		/// With no start tag, a group built this way reports isTreeRoot as true.
		/// </summary>
		public LogicGroup()
		{
			groupStartTag = null;
			groupEndTag = null;
			type = null;
			initialBounds = null;
			currentBounds = null;
			active = false;
			finished = false;
			logicBlocks = new ArrayList();
			childrenGroups = new ArrayList();
			parentLogicGroup = null;
			parentForeachGroup = null;
			level = 0;
			trueCasesHit = false;
		}

		/// <summary>
		/// Leaves finished and trueCasesHit at their field defaults of false.
		/// </summary>
		public LogicGroup(BaseTag startTag, LogicGroupType type)
		{
			groupStartTag = startTag;
			groupEndTag = null;
			this.type = type;
			initialBounds = null;
			currentBounds = null;
			active = false;
			logicBlocks = new ArrayList();
			childrenGroups = new ArrayList();
			parentLogicGroup = null;
			parentForeachGroup = null;
			level = 0;
		}

		public virtual void setCurrentBounds(int startRow, int startCol, int endRow, int endCol)
		{
			currentBounds = new GroupBounds(startRow, startCol, endRow, endCol);
		}

		/// <summary>
		/// Separate GroupBounds objects are made, so a later setCurrentBounds leaves the initial
		/// bounds unchanged.
		/// </summary>
		public virtual void setInitialBounds(int startRow, int startCol, int endRow, int endCol)
		{
			initialBounds = new GroupBounds(startRow, startCol, endRow, endCol);
			currentBounds = new GroupBounds(startRow, startCol, endRow, endCol);
		}

		/// <summary>
		/// This sets both the initial and the current bounds to a single point.
		/// </summary>
		public virtual void setInitialBounds(int bounds)
		{
			initialBounds = new GroupBounds(bounds, bounds, bounds, bounds);
			currentBounds = new GroupBounds(bounds, bounds, bounds, bounds);
		}

		/// <summary>
		/// True only for a single cell such as (4,2,4,2).
		/// </summary>
		public virtual bool isContainedToOneCell()
		{
			// Needs setInitialBounds to have run first, otherwise initialBounds
			// is null.
			return initialBounds.startRow == initialBounds.endRow && initialBounds.startCol == initialBounds.endCol;
		}

		public virtual void addChildGroup(LogicGroup child)
		{
			childrenGroups.add(child);
		}

		public virtual BaseTag getGroupStartTag()
		{
			return this.groupStartTag;
		}

		public virtual BaseTag getGroupEndTag()
		{
			return this.groupEndTag;
		}

		public virtual void setGroupEndTag(BaseTag groupEndTag)
		{
			this.groupEndTag = groupEndTag;
		}

		public virtual GroupBounds getInitialBounds()
		{
			return this.initialBounds;
		}

		public virtual GroupBounds getCurrentBounds()
		{
			return this.currentBounds;
		}

		public virtual void setTrueCasesHit(bool trueCasesHit)
		{
			this.trueCasesHit = trueCasesHit;
		}

		public virtual bool isActive()
		{
			return this.active;
		}

		public virtual void setActive(bool isActive)
		{
			this.active = isActive;
		}

		public virtual bool isFinished()
		{
			return this.finished;
		}

		public virtual void setFinished(bool isFinished)
		{
			this.finished = isFinished;
		}

		public virtual List getLogicBlocks()
		{
			return this.logicBlocks;
		}

		/// <summary>
		/// Throws on an empty block list.
		/// </summary>
		public virtual LogicBlock getStartLogicBlock()
		{
			return (LogicBlock)logicBlocks.get(0);
		}

		/// <summary>
		/// A missing block and a block that evaluated to false both yield false; only the missing
		/// case is logged, which needs tag to be non-null.
		/// </summary>
		public virtual bool getLogicBlockEvalFromTag(BaseTag tag)
		{
			LogicBlock block = getLogicBlockFromTag(tag);
			if (block != null)
			{
				return block.getEvaluationResult();
			}
			else
			{
				log.error("Could not find logic block for tag: " + tag.getReferenceId());
				return false;
			}
		}

		public virtual void addLogicBlock(LogicBlock block)
		{
			logicBlocks.add(block);
		}

		public virtual List getChildrenGroups()
		{
			return this.childrenGroups;
		}

		public virtual LogicGroup getParentLogicGroup()
		{
			return this.parentLogicGroup;
		}

		/// <summary>
		/// The level is copied once from the parent, so a root at level 0 gives its child level 1;
		/// a later change to the parent's level is not passed down.
		/// </summary>
		public virtual void setParentLogicGroup(LogicGroup parentLogicGroup)
		{
			this.parentLogicGroup = parentLogicGroup;
			level = this.parentLogicGroup.getLevel() + 1;
		}

		public virtual ForEachGroup getParentForeachGroup()
		{
			return this.parentForeachGroup;
		}

		public virtual void setParentForeachGroup(ForEachGroup parentForeachGroup)
		{
			this.parentForeachGroup = parentForeachGroup;
		}

		/// <summary>
		/// Only a null start tag marks the root.
		/// </summary>
		public virtual bool isTreeRoot()
		{
			return this.groupStartTag == null;
		}

		/// <summary>
		/// Builds a new list on each call from the direct blocks of this group in block order;
		/// child logic groups are not searched.
		/// </summary>
		public virtual List getAllForEachGroups()
		{
			ArrayList childrenFEGroups = new ArrayList();
			Iterator itr = logicBlocks.iterator();
			while (itr.hasNext())
			{
				LogicBlock logicBlock = (LogicBlock)itr.next();
				childrenFEGroups.addAll(logicBlock.getChildForEachGroups());
			}
			return childrenFEGroups;
		}
	}
}
