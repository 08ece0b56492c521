using System;

using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;
using List = java.util.List;
using DocIterator = net.obteren.document.DocIterator;
using DataSourceIterator = net.obteren.datasource.DataSourceIterator;
using DataSourceNode = net.obteren.datasource.DataSourceNode;
using LogicBlock = net.obteren.report.data.logic.LogicBlock;
using ForEachTag = net.obteren.tags.ForEachTag;
using EndForEachTag = net.obteren.tags.EndForEachTag;
using NodeStack = net.obteren.xmlreport.xsnv.NodeStack;
using StringUtils = net.obteren.util.StringUtils;

namespace net.obteren.report.data.expansion
{
	/// <summary>
	/// One foreach loop of a template: its start and end tags, how it repeats (ForEachGroupType),
	/// the table cells it covers and the state of its iterations over the data source. The groups of
	/// a table form a tree whose root is built with no tag.
	/// </summary>
	public class ForEachGroup : java.lang.Object
	{
		private ForEachTag forEachTag = null;

		private EndForEachTag endForEachTag = null;

		private ForEachGroupType type = null;

		private ForEachBreakHandler forEachBreakHandler = null;

		// The cells of the template loop, of the iteration being written, and of all iterations
		// written so far.
		private GroupBounds initialExpansionBounds = null;

		private GroupBounds currentIterationBounds = null;

		private GroupBounds fullExpansionBounds = null;

		private bool started = false;

		private bool finished = false;

		private bool skipped = false;

		// no data: the loop body is dropped (completely empty) or its cell is kept (empty with content)
		private bool completelyEmpty = false;

		private bool emptyWithContent = false;

		// number of records written before the one being written now
		private int numIterations = 0;

		// where the next iteration restarts, and where an empty loop resumes after its end tag
		private DocIterator docIterator = null;

		private DocIterator endForEachContentIterator = null;

		private DataSourceIterator dataSourceIterator = null;

		// the record of the iteration being written, pushed on the node stack
		private DataSourceNode currentNode = null;

		private List childrenGroups = new ArrayList();

		private ForEachGroup parentForeachGroup = null;

		private LogicBlock parentLogicBlock = null;

		private int level = 0;

		// columns the group was moved left by a logic block that was not written
		private int initialColumnAdjustmentFromLogic = 0;

		/// <summary>
		/// The root of a group tree.
		/// </summary>
		public ForEachGroup()
		{
		}

		public ForEachGroup(ForEachTag tag, ForEachGroupType type, ForEachBreakHandler forEachBreakHandler)
		{
			this.forEachTag = tag;
			this.type = type;
			this.forEachBreakHandler = forEachBreakHandler;
		}

		public virtual bool isTreeRoot()
		{
			return forEachTag == null;
		}

		public virtual ForEachTag getForEachTag()
		{
			return forEachTag;
		}

		public virtual EndForEachTag getEndForEachTag()
		{
			return endForEachTag;
		}

		public virtual void setEndForEachTag(EndForEachTag endForEachTag)
		{
			this.endForEachTag = endForEachTag;
		}

		public virtual ForEachGroupType getType()
		{
			return type;
		}

		public virtual int getLevel()
		{
			return level;
		}

		//------------------------------------------------------------------
		// bounds

		public virtual GroupBounds getInitialExpansionBounds()
		{
			return initialExpansionBounds;
		}

		public virtual GroupBounds getCurrentIterationBounds()
		{
			return currentIterationBounds;
		}

		public virtual GroupBounds getFullExpansionBounds()
		{
			return fullExpansionBounds;
		}

		/// <summary>
		/// Sets the template cells of the loop; the first iteration and the expansion start there.
		/// </summary>
		public virtual void setInitialIterationBounds(int startRow, int startCol, int endRow, int endCol)
		{
			initialExpansionBounds = new GroupBounds(startRow, startCol, endRow, endCol);
			currentIterationBounds = new GroupBounds(startRow, startCol, endRow, endCol);
			fullExpansionBounds = new GroupBounds(startRow, startCol, endRow, endCol);
		}

		/// <summary>
		/// Gives every corner the one value, e.g. GroupBounds.OUTSIDE_OF_TABLE for a loop outside a table.
		/// </summary>
		public virtual void setInitialIterationBounds(int bounds)
		{
			setInitialIterationBounds(bounds, bounds, bounds, bounds);
		}

		public virtual void setCurrentIterationBounds(int startRow, int startCol, int endRow, int endCol)
		{
			currentIterationBounds = new GroupBounds(startRow, startCol, endRow, endCol);
		}

		public virtual void setFullExpansionBounds(int startRow, int startCol, int endRow, int endCol)
		{
			fullExpansionBounds = new GroupBounds(startRow, startCol, endRow, endCol);
		}

		/// <summary>
		/// Moves the end of the expansion to the end of the newest iteration.
		/// </summary>
		public virtual void updateFullExpansionBounds(int endRow, int endCol)
		{
			fullExpansionBounds = new GroupBounds(fullExpansionBounds.startRow, fullExpansionBounds.startCol, endRow, endCol);
		}

		public virtual void updateFullAndCurrentExpansionBounds(int endRow, int endCol)
		{
			updateFullExpansionBounds(endRow, endCol);
			currentIterationBounds = new GroupBounds(currentIterationBounds.startRow, currentIterationBounds.startCol, endRow, endCol);
		}

		/// <summary>
		/// Moves the end row of the iteration and of the expansion up by the rows of a block that is
		/// not written.
		/// </summary>
		public virtual void updateFullAndCurrentEndRowExpansionBounds(int rowOffset)
		{
			currentIterationBounds = new GroupBounds(currentIterationBounds.startRow, currentIterationBounds.startCol, currentIterationBounds.endRow - rowOffset, currentIterationBounds.endCol);
			fullExpansionBounds = new GroupBounds(fullExpansionBounds.startRow, fullExpansionBounds.startCol, fullExpansionBounds.endRow - rowOffset, fullExpansionBounds.endCol);
		}

		/// <summary>
		/// A loop with no data keeps only the cell of its start tag.
		/// </summary>
		public virtual void setBoundsToStartCell()
		{
			int row = currentIterationBounds.startRow;
			int col = currentIterationBounds.startCol;
			setCurrentIterationBounds(row, col, row, col);
			setFullExpansionBounds(row, col, row, col);
		}

		/// <summary>
		/// A column loop with no data keeps its rows in a single column.
		/// </summary>
		public virtual void setBoundsToEmpty()
		{
			GroupBounds bounds = currentIterationBounds;
			setCurrentIterationBounds(bounds.startRow, bounds.startCol, bounds.endRow, bounds.startCol);
			setFullExpansionBounds(bounds.startRow, bounds.startCol, bounds.endRow, bounds.startCol);
		}

		public virtual bool isBoundsStartCell(int rowInd, int colInd)
		{
			return currentIterationBounds.startRow == rowInd && currentIterationBounds.startCol == colInd;
		}

		public virtual bool isContaintedToOneCell()
		{
			return initialExpansionBounds.isSameCell();
		}

		/// <summary>
		/// True if the loop ends outside the table it starts in, or is not in a table.
		/// </summary>
		public virtual bool isOutsideOfTable()
		{
			return initialExpansionBounds.endRow == GroupBounds.OUTSIDE_OF_TABLE || initialExpansionBounds.endCol == GroupBounds.OUTSIDE_OF_TABLE;
		}

		public virtual bool parentBoundsStartsInSameCell()
		{
			return parentForeachGroup != null && !parentForeachGroup.isTreeRoot() && GroupBounds.isSameStartCell(parentForeachGroup.getInitialExpansionBounds(), initialExpansionBounds);
		}

		public static int getInitialExpansionBoundsStartCol(ForEachGroup group)
		{
			return group.getInitialExpansionBounds().startCol;
		}

		public static int getInitialExpansionBoundsEndCol(ForEachGroup group)
		{
			return group.getInitialExpansionBounds().endCol;
		}

		public virtual int getInitialColumnAdjustmentFromLogic()
		{
			return initialColumnAdjustmentFromLogic;
		}

		public virtual void setInitialColumnAdjustmentFromLogic(int initialColumnAdjustmentFromLogic)
		{
			this.initialColumnAdjustmentFromLogic = initialColumnAdjustmentFromLogic;
		}

		//------------------------------------------------------------------
		// state

		public virtual void start()
		{
			started = true;
		}

		public virtual bool isStarted()
		{
			return started;
		}

		public virtual bool isFinished()
		{
			return finished;
		}

		public virtual void setIsFinished(bool finished)
		{
			this.finished = finished;
		}

		public virtual bool isSkipped()
		{
			return skipped;
		}

		public virtual void setSkipped(bool skipped)
		{
			this.skipped = skipped;
		}

		public virtual bool isCompletelyEmpty()
		{
			return completelyEmpty;
		}

		public virtual void setIsCompletelyEmpty(bool completelyEmpty)
		{
			this.completelyEmpty = completelyEmpty;
		}

		public virtual bool isEmptyWithContent()
		{
			return emptyWithContent;
		}

		public virtual void setIsEmptyWithContent(bool emptyWithContent)
		{
			this.emptyWithContent = emptyWithContent;
		}

		/// <summary>
		/// True if the loop had no data, whether its cell is kept or not.
		/// </summary>
		public virtual bool isEmpty()
		{
			return completelyEmpty || emptyWithContent;
		}

		public virtual int getNumIterations()
		{
			return numIterations;
		}

		public virtual void incrementIteration()
		{
			numIterations++;
		}

		/// <summary>
		/// Makes a nested loop run again from its start in the next iteration of its parent. The bounds,
		/// the restart position and the column adjustment are left to the caller.
		/// </summary>
		public virtual void resetForNextIteration()
		{
			started = false;
			finished = false;
			skipped = false;
			completelyEmpty = false;
			emptyWithContent = false;
			numIterations = 0;
			currentNode = null;
		}

		public virtual DocIterator getDocIterator()
		{
			return docIterator;
		}

		public virtual void setDocIterator(DocIterator docIterator)
		{
			this.docIterator = docIterator;
		}

		public virtual DocIterator getEndForEachContentIterator()
		{
			return endForEachContentIterator;
		}

		public virtual void setEndForEachContentIterator(DocIterator endForEachContentIterator)
		{
			this.endForEachContentIterator = endForEachContentIterator;
		}

		public virtual DataSourceIterator getDataSourceIterator()
		{
			return dataSourceIterator;
		}

		public virtual void setDataSourceIterator(DataSourceIterator dataSourceIterator)
		{
			this.dataSourceIterator = dataSourceIterator;
		}

		public virtual void closeDataSourceIterator()
		{
			if (dataSourceIterator != null)
			{
				dataSourceIterator.close();
				dataSourceIterator = null;
			}
		}

		//------------------------------------------------------------------
		// iterations

		/// <summary>
		/// Called on the start tag: writes the first record if there is one. </summary>
		/// <returns> true if the loop body is written for a record, false if there is no data </returns>
		public virtual bool onForEachStart(DocIterator docIt, NodeStack nodeStack)
		{
			// A loop outside a table learns its end tag here; the tags of a table are paired when its
			// groups are built.
			if (endForEachTag == null)
			{
				DocIterator endIt = docIt.snapshot();
				iterateToEndForEachTag(endIt);
				if (endIt.hasNext())
				{
					endForEachTag = (EndForEachTag)endIt.peek();
				}
			}
			if (dataSourceIterator == null || !dataSourceIterator.hasNext())
			{
				return false;
			}
			nextRecord(docIt, nodeStack);
			return true;
		}

		/// <summary>
		/// Called on the end tag: drops the record just written and moves to the next one. </summary>
		/// <returns> true if the loop body is written again for the next record, false when the loop is finished </returns>
		public virtual bool onForEachEnd(BodyStateHandler bodyStateHandler, DocIterator docIt, NodeStack nodeStack)
		{
			if (currentNode != null)
			{
				nodeStack.removeNodeStackWithNode(currentNode);
				currentNode.close();
				currentNode = null;
				numIterations++;
			}
			if (dataSourceIterator != null && dataSourceIterator.hasNext())
			{
				nextRecord(docIt, nodeStack);
				return true;
			}
			finished = true;
			closeDataSourceIterator();
			return false;
		}

		private void nextRecord(DocIterator docIt, NodeStack nodeStack)
		{
			currentNode = (DataSourceNode)dataSourceIterator.next();
			nodeStack.pushNodeStack(currentNode, forEachTag.getDatasource());
			// A break (page, sheet, slide...) goes before each record; the break handler leaves out the
			// ones that are not due, and a sheet is named from the record.
			if (forEachBreakHandler != null && !StringUtils.isNullOrEmpty(forEachTag.getAttribute("break")))
			{
				forEachBreakHandler.forEachBreak(forEachTag, docIt);
			}
		}

		/// <summary>
		/// Moves the iterator up to the end tag of this loop, so that the end tag is the next element.
		/// </summary>
		public virtual void iterateToEndForEachTag(DocIterator it)
		{
			while (it.hasNext() && !isOwnEndTag(it.peek()))
			{
				it.next();
			}
		}

		private bool isOwnEndTag(object element)
		{
			if (endForEachTag != null)
			{
				return element == endForEachTag;
			}
			// a start tag and its end tag have the same nesting level
			return element is EndForEachTag && ((EndForEachTag)element).getLevel() == forEachTag.getLevel();
		}

		//------------------------------------------------------------------
		// nesting

		public virtual ForEachGroup getParentForeachGroup()
		{
			return parentForeachGroup;
		}

		public virtual void setParentForeachGroup(ForEachGroup parentForeachGroup)
		{
			this.parentForeachGroup = parentForeachGroup;
			level = parentForeachGroup.getLevel() + 1;
		}

		public virtual LogicBlock getParentLogicBlock()
		{
			return parentLogicBlock;
		}

		public virtual void setParentLogicBlock(LogicBlock parentLogicBlock)
		{
			this.parentLogicBlock = parentLogicBlock;
		}

		public virtual void addChildGroup(ForEachGroup child)
		{
			childrenGroups.add(child);
		}

		public virtual List getChildrenGroups()
		{
			return childrenGroups;
		}

		/// <summary>
		/// All nested groups, children before their own children; a new list.
		/// </summary>
		public virtual List getAllChildrenGroups()
		{
			ArrayList groups = new ArrayList();
			Iterator itr = childrenGroups.iterator();
			while (itr.hasNext())
			{
				ForEachGroup child = (ForEachGroup)itr.next();
				groups.add(child);
				groups.addAll(child.getAllChildrenGroups());
			}
			return groups;
		}

		/// <summary>
		/// The parent, its parent and so on up to the top group; a new list.
		/// </summary>
		public virtual List getAllParentGroups()
		{
			ArrayList groups = new ArrayList();
			for (ForEachGroup parent = parentForeachGroup; parent != null; parent = parent.getParentForeachGroup())
			{
				groups.add(parent);
			}
			return groups;
		}

		/// <summary>
		/// True if a nested loop still running ends in the cell this loop ends in; that loop's end
		/// tag is handled first.
		/// </summary>
		public virtual bool activeChildGroupEndsInSameCell()
		{
			Iterator itr = childrenGroups.iterator();
			while (itr.hasNext())
			{
				ForEachGroup child = (ForEachGroup)itr.next();
				if (child.isStarted() && !child.isFinished() && GroupBounds.isSameEndCell(child.getInitialExpansionBounds(), initialExpansionBounds))
				{
					return true;
				}
			}
			return false;
		}
	}
}
