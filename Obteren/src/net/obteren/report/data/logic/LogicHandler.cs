/*
 * Decides, for one template table, which elements inside IF and SWITCH logic groups get written to
 * the output. onTableStart scans the cells once and pairs start, middle (ELSE/CASE) and end tags
 * into LogicGroup objects. Each group is split into LogicBlock spans with row and column bounds,
 * and the groups are placed in logicGroupTree. Nesting against other groups and against foreach
 * expansion groups is then checked, and bad layouts raise LogicTagException. While output is
 * produced, onIf/onElse/onCase/onEndIf/onEndSwitch activate, evaluate and finish blocks, and the
 * paragraph, cell and row hooks plus isSkipElement find the deepest active block covering an
 * element and answer CONTINUE, SKIP or SKIP_TENTATIVE. Those hooks read ctx and bodyStateHandler,
 * which only the two-argument constructor sets.
 */
using java.util;
using java.util.function;
using org.apache.commons.lang3;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.report.data.exception;
using net.obteren.report.data.expansion;
using net.obteren.tags;
using net.obteren.util.datastructure;

namespace net.obteren.report.data.logic
{
	public partial class LogicHandler : java.lang.Object
	{
		private static readonly Logger log = Logger.getLogger(ikvm.@internal.ClassLiteral<LogicHandler>.Value);

		/// <summary>
		/// Tag types that open a logic group; each cell holding one of them starts a group search
		/// in buildLogicGroups.
		/// </summary>
		public static int[] START_LOGIC_GROUP_TAG_TYPES = new int[] { BaseTag.IF, BaseTag.SWITCH };

		/// <summary>
		/// Tag types that close one block of a group and open the next block in the same group.
		/// </summary>
		public static int[] MID_LOGIC_GROUP_TAG_TYPES = new int[] { BaseTag.ELSE, BaseTag.CASE };

		/// <summary>
		/// Tag types that close a whole group; findGroupEndTag only returns a position when one of
		/// these is reached.
		/// </summary>
		public static int[] END_LOGIC_GROUP_TAG_TYPES = new int[] { BaseTag.END_IF, BaseTag.END_SWITCH };

		public static int[] LOGIC_GROUP_START_END_TAG_TYPES = new int[] { BaseTag.IF, BaseTag.SWITCH, BaseTag.END_IF, BaseTag.END_SWITCH };

		/// <summary>
		/// Every logic tag kind; findGroupEndTag pulls these from each scanned cell, in cell order.
		/// </summary>
		public static int[] LOGIC_GROUP_ALL_TAG_TYPES = new int[] { BaseTag.IF, BaseTag.SWITCH, BaseTag.ELSE, BaseTag.CASE, BaseTag.END_IF, BaseTag.END_SWITCH };

		/// <summary>
		/// Tree of logic groups. Top-level groups hang under a placeholder root group, and nested
		/// groups hang under their parent group. The tree helpers skip any node whose group reports
		/// isTreeRoot.
		/// </summary>
		private readonly Tree logicGroupTree;

		/// <summary>
		/// Template table that all row and column bounds in this class index into.
		/// </summary>
		private readonly ElementTable srcTable;

		/// <summary>
		/// Null when built with the one-argument constructor; buildLogicGroups and
		/// findEndTagOutsideTable check for that, but the output hooks dereference it directly.
		/// </summary>
		private readonly Context ctx;

		private readonly BodyStateHandler bodyStateHandler;

		/// <summary>
		/// Generic skip test for elements that are not cells, paragraphs, rows or their end
		/// markers; those six kinds go through their own on* hooks and always get false here. With
		/// no covering active block the element is kept. The end marker of the table owned by the
		/// current logic handler is also always kept.
		/// </summary>
		public virtual bool isSkipElement(Element element)
		{
			if (isElementAlreadyChecked(element))
			{
				return false;
			}
			LogicBlock block = getCurrentLogicBlock(element);
			if (block == null)
			{
				return false;
			}
			if (element is ElementTableEnd && ctx.getCurrentLogicHandler().getSrcTable() == ((ElementTableEnd)element).getTable())
			{
				return false;
			}
			// Skips when the block is switched off, or when an earlier CASE in the same group
			// already evaluated true. In the second case, later CASE bodies of a SWITCH are
			// dropped even if their own block would process.
			return (!block.shouldProcess() || block.getLogicGroup().isTrueCasesHit()) ? true : false;
		}

		/// <summary>
		/// Skips a whole source row only when its covering block removes full rows. A BLOCK-type
		/// block that stops before the last column covers only part of the row, so the row is kept
		/// and the cell hooks decide. Example: in a 5-column table, a block with endCol 2 is less
		/// than 4, so the answer is CONTINUE. The same holds when the block has content beside it.
		/// </summary>
		public virtual LogicAction onRowStart(ElementRow row)
		{
			LogicBlock block = getCurrentLogicBlock(row);
			if (block == null)
			{
				return LogicAction.CONTINUE;
			}
			if (block.getType() == LogicGroupType.BLOCK && block.getInitialBounds().endCol < srcTable.getNumColumns() - 1)
			{
				return LogicAction.CONTINUE;
			}
			if (block.getType() == LogicGroupType.BLOCK && block.hasContentBeforeOrAfterBlock())
			{
				return LogicAction.CONTINUE;
			}
			return (!block.shouldProcess()) ? LogicAction.SKIP : LogicAction.CONTINUE;
		}

		/// <summary>
		/// Also the point where a ROW block's end, deferred by onEndIf, is completed. onEndIf set
		/// the delay flag after queuing the destination row for deletion. Here the block (and, if
		/// it is the final block, its group) is finished and the delay and skip-row flags are
		/// cleared. Afterwards the method returns SKIP while the group's scope is on a skip row,
		/// CONTINUE for the last template row, and otherwise SKIP when the block is off.
		/// </summary>
		public virtual LogicAction onRowEnd(ElementRowEnd rowEnd)
		{
			LogicBlock block = getCurrentLogicBlock(rowEnd);
			if (block == null)
			{
				return LogicAction.CONTINUE;
			}
			Scope scope = ctx.getScopeForLogicGroup(block.getLogicGroup());
			bool delayedLogicBlockEnd = false;
			if (block.getType() == LogicGroupType.ROW && ctx.isDelayEndLogicBlockTillRowEnd(block))
			{
				// finishLogicBlock deactivates the block and finishes every nested group under it,
				// so nested logic closes with the row.
				ctx.getCurrentLogicHandler().finishLogicBlock(block);
				if (block.isFinalBlock())
				{
					ctx.getCurrentLogicHandler().finishLogicGroup(block.getLogicGroup());
				}
				ctx.setDelayEndLogicBlockTillRowEnd(block, false);
				ctx.setOnSkipRow(false);
				delayedLogicBlockEnd = true;
			}
			if (ctx.isOnSkipRow(scope))
			{
				return LogicAction.SKIP;
			}
			// The last template row (index numRows - 1) always continues its row end, even when
			// its block is off.
			if (rowEnd.getRow().getRowIndex() == srcTable.getNumRows() - 1)
			{
				return LogicAction.CONTINUE;
			}
			if (block.getType() == LogicGroupType.BLOCK && block.hasContentBeforeOrAfterBlock())
			{
				return LogicAction.CONTINUE;
			}
			// After a deferred block end, pops destination body levels while the destination is
			// inside a table level that holds no table object.
			if (delayedLogicBlockEnd)
			{
				while (ctx.getDestBody().isInsideTable() && ctx.getDestBody().getTable() == null)
				{
					ctx.getDestBody().pop();
				}
			}
			if (!delayedLogicBlockEnd && !block.shouldProcess())
			{
				// For Excel reports, an empty destination row under a skipped ROW block is queued
				// for removal. pendingRemoval receives the current destination row from
				// bodyStateHandler.
				if (ctx.getReport().isReportTypeExcel() && block.getType() == LogicGroupType.ROW && bodyStateHandler.currentDestRow().isEmpty(true))
				{
					ctx.pendingRemoval(bodyStateHandler.currentDestRow());
				}
				return LogicAction.SKIP;
			}
			return LogicAction.CONTINUE;
		}

		/// <summary>
		/// A switched-off BLOCK block that has content before or after it still opens some cells.
		/// These are cells in the block's start column on rows strictly between its start and end
		/// rows, and the cell at its end row and end column. Example: for a block spanning rows
		/// 1..3 and columns 2..4, cell (2,2) and cell (3,4) continue, while cell (1,3) is skipped.
		/// </summary>
		public virtual LogicAction onCellStart(ElementCell cell)
		{
			LogicBlock block = getCurrentLogicBlock(cell);
			if (block == null)
			{
				return LogicAction.CONTINUE;
			}
			if (block.getType() == LogicGroupType.BLOCK && !block.shouldProcess() && block.hasContentBeforeOrAfterBlock())
			{
				if (cell.getRow().getRowIndex() != block.getInitialBounds().startRow && cell.getRow().getRowIndex() != block.getInitialBounds().endRow && cell.getColumnIndex() == block.getInitialBounds().startCol)
				{
					return LogicAction.CONTINUE;
				}
				if (cell.getRow().getRowIndex() == block.getInitialBounds().endRow && cell.getColumnIndex() == block.getInitialBounds().endCol)
				{
					return LogicAction.CONTINUE;
				}
			}
			return (!block.shouldProcess()) ? LogicAction.SKIP : LogicAction.CONTINUE;
		}

		/// <summary>
		/// Closing counterpart of onCellStart. Cells opened as padding there are closed here by the
		/// same start-column rule. The cell at the BLOCK's end column on its start row is always
		/// closed.
		/// </summary>
		public virtual LogicAction onCellEnd(ElementCellEnd cellEnd)
		{
			LogicBlock block = getCurrentLogicBlock(cellEnd);
			if (block == null)
			{
				return LogicAction.CONTINUE;
			}
			Scope scope = ctx.getScopeForLogicGroup(block.getLogicGroup());
			if (ctx.isOnSkipRow(scope))
			{
				return LogicAction.SKIP;
			}
			ElementCell cell = cellEnd.getCell();
			// Uses the table's true column count, so index getTrueNumColumns() - 1 marks the last
			// cell of a row.
			bool lastCell = cell.getColumnIndex() == srcTable.getTrueNumColumns() - 1;
			if (ctx.isOnSkipRow(scope) && block.getType() == LogicGroupType.ROW && lastCell)
			{
				return LogicAction.CONTINUE;
			}
			if (block.getType() == LogicGroupType.BLOCK && cell.getColumnIndex() == block.getInitialBounds().endCol && cell.getRow().getRowIndex() == block.getInitialBounds().startRow)
			{
				return LogicAction.CONTINUE;
			}
			// When the final block of a group is off and the group's start block has a child
			// foreach group of COLUMN type that is already finished, the answer is SKIP_TENTATIVE
			// instead of a plain SKIP.
			if (block.isFinalBlock() && !block.shouldProcess())
			{
				LogicBlock startBlock = block.getLogicGroup().getStartLogicBlock();
				bool containsForEachGroup = startBlock.getChildForEachGroups().stream().anyMatch(new FinishedColumnExpandPredicate());
				if (containsForEachGroup)
				{
					return LogicAction.SKIP_TENTATIVE;
				}
			}
			if (block.getType() == LogicGroupType.BLOCK && !block.shouldProcess() && block.hasContentBeforeOrAfterBlock() && cell.getRow().getRowIndex() != block.getInitialBounds().startRow && cell.getRow().getRowIndex() != block.getInitialBounds().endRow && cell.getColumnIndex() == block.getInitialBounds().startCol)
			{
				return LogicAction.CONTINUE;
			}
			return (!block.shouldProcess()) ? LogicAction.SKIP : LogicAction.CONTINUE;
		}

		/// <summary>
		/// Sorts active blocks by level, deepest first, and returns the first one whose initial
		/// bounds hold the element's row and column. For an element inside a nested table, the cell
		/// holding that nested table is also tried against each block. Elements outside any table
		/// get the deepest active block, whatever their position. Returns null when nothing is
		/// active or no block covers the element.
		/// </summary>
		public virtual LogicBlock getCurrentLogicBlock(Element element)
		{
			java.util.List activeLogicBlocks = getAllActiveLogicBlocks();
			if (activeLogicBlocks.isEmpty())
			{
				return null;
			}
			// Sorting changes the list in place; this is harmless because getAllActiveLogicBlocks
			// builds a new list on every call.
			activeLogicBlocks.sort(Comparator.comparingInt(new LogicBlockLevelFunction()).reversed());
			if (elementIsInTable(element))
			{
				// Pseudo end markers are located by their start element, so an end falls in the
				// same block as its start.
				Element checkElement = getCheckElement(element);
				int currentRow = getElementRowIndex(checkElement);
				int currentCol = getElementColumnIndex(checkElement);
				java.util.Iterator iter = activeLogicBlocks.iterator();
				while (iter.hasNext())
				{
					LogicBlock currentBlock = (LogicBlock)iter.next();
					if (currentBlock.isWithinInitialBlockBounds(currentRow, currentCol))
					{
						return currentBlock;
					}
					if (isInNestedTable(checkElement))
					{
						ElementTable nestedTable = getNestedTable(checkElement);
						if (nestedTable != null)
						{
							// The nested table's enclosing cell (cast to ElementCell) belongs to
							// the outer table, so its row and column are in the same coordinate
							// space as the block bounds.
							ElementCell nestedCell = (ElementCell)nestedTable.getParentOfType(2);
							int nestedRowIndex = nestedCell.getRow().getRowIndex();
							int nestedColIndex = nestedCell.getColumnIndex();
							if (currentBlock.isWithinInitialBlockBounds(nestedRowIndex, nestedColIndex))
							{
								return currentBlock;
							}
						}
					}
				}
			}
			else
			{
				// Outside a table there are no coordinates to compare, so the deepest active block
				// governs.
				return (LogicBlock)activeLogicBlocks.get(0);
			}
			return null;
		}

		/// <summary>
		/// Takes the shared context and body state handler from the node handler. The tree starts
		/// with a placeholder root group, and real groups are added by onTableStart.
		/// </summary>
		public LogicHandler(ElementTable table, NodeHandler nodeHandler)
		{
			srcTable = table;
			ctx = nodeHandler.getContext();
			bodyStateHandler = nodeHandler.getBodyStateHandler();
			logicGroupTree = new Tree(new LogicGroup());
		}

		/// <summary>
		/// Builds a handler without context or body state. onTableStart still works, and
		/// duplicate-tag validation is then skipped, but the output hooks need the other
		/// constructor.
		/// </summary>
		public LogicHandler(ElementTable table)
		{
			srcTable = table;
			ctx = null;
			bodyStateHandler = null;
			logicGroupTree = new Tree(new LogicGroup());
		}

		/// <summary>
		/// Order matters here. Groups must exist with bounds and parent links before the tree is
		/// built from the level-0 groups, and the block placement checks run over the finished
		/// list. A null expansionTree skips the foreach nesting checks.
		/// </summary>
		public virtual void onTableStart(Tree expansionTree)
		{
			java.util.List logicGroups = buildLogicGroups(expansionTree);
			buildLogicGroupTree(logicGroups);
			checkForInvalidBlockChildBounds(logicGroups);
		}

		/// <summary>
		/// True when no group in the tree is active; the placeholder root is ignored.
		/// </summary>
		public virtual bool allGroupsInactive()
		{
			TreeNode root = logicGroupTree.getRoot();
			return allGroupsInactiveHelper(root);
		}

		/// <summary>
		/// A paragraph in the padding position of a BLOCK block (see
		/// addParaElementsForBlockPadding) continues even when the block is off.
		/// </summary>
		public virtual LogicAction onParaStart(ElementPara para)
		{
			LogicBlock block = getCurrentLogicBlock(para);
			if (block == null)
			{
				return LogicAction.CONTINUE;
			}
			ElementCell cell = (ElementCell)para.getParentOfType(2);
			if (addParaElementsForBlockPadding(block, para, cell, isStart: true))
			{
				return LogicAction.CONTINUE;
			}
			if (!block.shouldProcess())
			{
				return LogicAction.SKIP;
			}
			return LogicAction.CONTINUE;
		}

		/// <summary>
		/// Checks keep-cases in order before falling back to the block's process flag. These cases
		/// are: the end of a deferred ROW or CONTENT block's last cell, the final paragraph of the
		/// BLOCK's end column on its start row, and padding paragraphs.
		/// </summary>
		public virtual LogicAction onParaEnd(ElementParaEnd paraEnd)
		{
			LogicBlock block = getCurrentLogicBlock(paraEnd);
			if (block == null)
			{
				return LogicAction.CONTINUE;
			}
			ElementPara para = paraEnd.getPara();
			ElementCell cell = (ElementCell)para.getParentOfType(2);
			Scope scope = ctx.getScopeForLogicGroup(block.getLogicGroup());
			// lastCell needs a cell, so a paragraph outside a cell never counts as being in the
			// last column.
			bool lastCell = cell != null && cell.getColumnIndex() == srcTable.getTrueNumColumns() - 1;
			if (ctx.isOnSkipRow(scope) && block.getType() == LogicGroupType.ROW && cell.getRow().getRowIndex() == block.getInitialBounds().endRow && lastCell)
			{
				return LogicAction.CONTINUE;
			}
			if (ctx.isDelayEndLogicBlockTillRowEnd(block) && lastCell)
			{
				return LogicAction.CONTINUE;
			}
			// The final paragraph of a cell is the one with no next sibling.
			bool isFinalPara = para.getNext() == null;
			if (block.getType() == LogicGroupType.BLOCK && cell.getColumnIndex() == block.getInitialBounds().endCol && cell.getRow().getRowIndex() == block.getInitialBounds().startRow && isFinalPara)
			{
				return LogicAction.CONTINUE;
			}
			if (block.getType() == LogicGroupType.CONTENT && ctx.isDelayEndLogicBlockTillRowEnd(block))
			{
				return LogicAction.CONTINUE;
			}
			if (addParaElementsForBlockPadding(block, para, cell, isStart: false))
			{
				return LogicAction.CONTINUE;
			}
			if (!block.shouldProcess())
			{
				return LogicAction.SKIP;
			}
			return LogicAction.CONTINUE;
		}

		/// <summary>
		/// Re-bases every logic group under the breaking foreach group by rowOffset rows, starting
		/// from the tree root.
		/// </summary>
		public virtual void resetForNewSheet(ForEachGroup breakingGroup, int rowOffset)
		{
			resetForNewSheetHelper(logicGroupTree.getRoot(), rowOffset, breakingGroup);
		}

		/// <summary>
		/// Walks every template cell row by row, left to right. The visited grid keeps merged
		/// cells, and cells already consumed while searching for an end tag, from being scanned
		/// again. takenEndLogicTags collects middle and end tags already paired with a start.
		/// currentStartLogicTags maps each start tag seen to whether its group has found its end.
		/// Groups come back in the order buildLogicGroupOfType appends them.
		/// </summary>
		public virtual java.util.List buildLogicGroups(Tree expansionTree)
		{
			HashSet takenEndLogicTags = new HashSet();
			HashMap currentStartLogicTags = new HashMap();
			ArrayList logicGroups = new ArrayList();
			int numRows = srcTable.getNumRows();
			int numCols = srcTable.getTrueNumColumns();
			bool[][] visited = new bool[numRows][];
			for (int r = 0; r < numRows; r++)
			{
				visited[r] = new bool[numCols];
			}
			for (int i = 0; i < srcTable.getNumRows(); i++)
			{
				ElementRow row = srcTable.getRow(i);
				// Leading empty cell positions on this row; they are added to j so the true cell
				// at the matching column is fetched.
				int rowOffset = row.getProps().getCellsBefore();
				for (int j = 0; j < srcTable.getTrueNumColumns(); j++)
				{
					// A row with fewer true cells than the table has columns is flagged jagged and
					// the rest of the row is skipped. Example: with 4 true columns and a row of 3
					// cells, j = 3 sets the flag.
					if (j >= row.getTrueNumCells())
					{
						row.setForceJaggedRowBehavior(true);
						break;
					}
					if (!visited[i][j])
					{
						ElementCell thisCell = row.getTrueCell(j + rowOffset);
						// Duplicate tag validation needs the context, so it only runs for handlers
						// built with a node handler.
						if (ctx != null)
						{
							java.util.List all = thisCell.getAllTags();
							java.util.Iterator iterator = all.iterator();
							while (iterator.hasNext())
							{
								BaseTag tag = (BaseTag)iterator.next();
								ctx.getDuplicateTagHandler().validateTag(tag);
							}
						}
						if (thisCell.containsTagOfType(START_LOGIC_GROUP_TAG_TYPES))
						{
							buildLogicGroupOfType(thisCell, START_LOGIC_GROUP_TAG_TYPES, logicGroups, i, j, visited, takenEndLogicTags, currentStartLogicTags, expansionTree);
						}
						if (thisCell.containsTagOfType(LogicBlock.END_LOGIC_BLOCK_TAG_TYPES))
						{
							java.util.List endTags = thisCell.getAllTagsOfType(LogicBlock.END_LOGIC_BLOCK_TAG_TYPES);
							java.util.Iterator endTagIterator = endTags.iterator();
							while (endTagIterator.hasNext())
							{
								BaseTag endTag = (BaseTag)endTagIterator.next();
								// An end tag not yet paired by an earlier start scan means it sits
								// before its start tag. This is tolerated when the cell body
								// contains an element of type 15.
								if (!takenEndLogicTags.contains(endTag) && !thisCell.getBody().containsElementType(15))
								{
									throw new LogicTagException("End tag placed before a start tag. End tags must come after start tags.", 100, endTag);
								}
							}
						}
						visited[i][j] = true;
						if (thisCell.isHorzMerged())
						{
							// Marks the columns covered by a horizontal merge, capped at the table
							// width. Example: a cell at j = 1 merging 3 columns marks columns 2
							// and 3.
							for (int mergedCols = j + 1; mergedCols <= j + thisCell.getNumHorzMerge() - 1 && mergedCols < numCols; mergedCols++)
							{
								visited[i][mergedCols] = true;
							}
						}
					}
				}
			}
			return logicGroups;
		}

		/// <summary>
		/// Only level-0 groups attach to the root; the helper adds each group's children
		/// recursively under it.
		/// </summary>
		private void buildLogicGroupTree(java.util.List logicGroups)
		{
			TreeNode rootNode = logicGroupTree.getRoot();
			foreach (LogicGroup group in logicGroups)
			{
				if (group.getLevel() == 0)
				{
					buildLogicGroupTreeHelper(rootNode, group);
				}
			}
		}

		/// <summary>
		/// Compares every ordered pair of distinct groups. A group whose parent is a BLOCK group
		/// must fit inside one of that parent's blocks. Any other pair goes through the placement
		/// check, which only acts on two BLOCK groups.
		/// </summary>
		private void checkForInvalidBlockChildBounds(java.util.List logicGroups)
		{
			foreach (LogicGroup group1 in logicGroups)
			{
				foreach (LogicGroup group2 in logicGroups)
				{
					if (group1 != group2 && group1.getType() == LogicGroupType.BLOCK && group2.getParentLogicGroup() == group1)
					{
						assertValidLogicGroupNesting(group1, group2);
					}
					else if (group1 != group2)
					{
						assertValidLogicBlockPlacement(group1, group2);
					}
				}
			}
		}

		/// <summary>
		/// True means the paragraph must be written even if the block is off. Only BLOCK blocks
		/// with content beside them qualify. The qualifying paragraphs are the one holding the
		/// block's end tag, and the first paragraph of a start-column cell not on the end row (for
		/// end callbacks, not the block's own start cell). Example: for a block starting at (1,2)
		/// and ending on row 3, cell (2,2) gives true, cell (1,2) gives true at start and false at
		/// end, and cell (3,2) gives false.
		/// </summary>
		private bool addParaElementsForBlockPadding(LogicBlock block, ElementPara para, ElementCell cell, bool isStart)
		{
			if (block.getType() == LogicGroupType.BLOCK && block.hasContentBeforeOrAfterBlock())
			{
				if (para.containsTag(block.getBlockEndTag()))
				{
					return true;
				}
				bool isFirstPara = cell != null && cell.getBodyFirst() == para;
				bool isEndRow = cell != null && cell.getRow().getRowIndex() == block.getInitialBounds().endRow;
				bool isStartCell = !isStart && cell != null && cell.getColumnIndex() == block.getInitialBounds().startCol && cell.getRow().getRowIndex() == block.getInitialBounds().startRow;
				if (!isStartCell && !isEndRow && isFirstPara && cell.getColumnIndex() == block.getInitialBounds().startCol)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates a group from the cell's first matching start tag; a null result means that tag
		/// already starts a group.
		/// </summary>
		public virtual void buildLogicGroupOfType(ElementCell cell, int[] tagTypes, java.util.List logicGroups, int i, int j, bool[][] visited, java.util.Set takenEndLogicTags, java.util.Map currentStartLogicTags, Tree expansionTree)
		{
			// Nested groups found while searching for this group's end are appended first, then
			// this group is appended, and the slice from listIndex is reversed so the outer group
			// comes first. Example: with size 2 before, nested groups land at 2 and 3 and the
			// outer group at 4, and the reverse puts the outer group at index 2.
			int listIndex = logicGroups.size();
			LogicGroup group = createLogicGroup(cell.getTagOfType(tagTypes), i, j, null, null, visited, takenEndLogicTags, currentStartLogicTags, logicGroups);
			if (group == null)
			{
				return;
			}
			if (expansionTree != null)
			{
				verifyLogicGroupBoundsWithExpansionGroups(group, expansionTree);
			}
			logicGroups.add(group);
			int endListIndex = logicGroups.size();
			Collections.reverse(logicGroups.subList(listIndex, endListIndex));
		}

		/// <summary>
		/// Builds one group from its start tag, links it to its parent, searches for its end tag
		/// and sets its bounds. Returns null if a group with this start tag already exists, because
		/// later scans can meet the same tag again. ROW groups must start in column 0.
		/// </summary>
		private LogicGroup createLogicGroup(BaseTag thisTag, int rowIndex, int colIndex, LogicGroup parentGroup, LogicBlock parentBlock, bool[][] visited, java.util.Set takenEndLogicTags, java.util.Map currentStartLogicTags, java.util.List logicGroups)
		{
			LogicGroupType type = determineType(thisTag);
			if (logicGroups.stream().anyMatch(new GroupStartTagPredicate(thisTag)))
			{
				return null;
			}
			if (type == LogicGroupType.ROW && colIndex != 0)
			{
				throw new LogicTagException("Row logic tag must start in the first column", 100, thisTag);
			}
			LogicGroup currentGroup = new LogicGroup(thisTag, type);
			// Registers the start tag as unfinished; findGroupEndTag sets it true once the group's
			// end is found, and nested searches skip registered tags.
			currentStartLogicTags.put(thisTag, java.lang.Boolean.valueOf(false));
			if (parentGroup != null)
			{
				GroupBounds parentBounds = parentGroup.getInitialBounds();
				// A child that starts on a BLOCK parent's start row but in another column is
				// attached to the grandparent instead, if there is one, and not to any block of
				// that parent.
				if (rowIndex == parentBounds.startRow && colIndex != parentBounds.startCol && parentGroup.getType() == LogicGroupType.BLOCK)
				{
					LogicGroup newParent = parentGroup.getParentLogicGroup();
					if (newParent != null)
					{
						currentGroup.setParentLogicGroup(newParent);
						newParent.addChildGroup(currentGroup);
					}
				}
				else
				{
					currentGroup.setParentLogicGroup(parentGroup);
					parentGroup.addChildGroup(currentGroup);
					parentBlock.addChildLogicGroup(currentGroup);
				}
			}
			// Provisional bounds with end -1 while the end search runs; the real end row and
			// column replace them on the following lines.
			currentGroup.setInitialBounds(rowIndex, colIndex, -1, -1);
			EndTagPosition endTagPos = findGroupEndTag(currentGroup, thisTag, type, rowIndex, colIndex, visited, takenEndLogicTags, currentStartLogicTags, logicGroups);
			currentGroup.setGroupEndTag(endTagPos.endTag);
			currentGroup.setInitialBounds(rowIndex, colIndex, endTagPos.row, endTagPos.col);
			if (currentGroup.getType() == LogicGroupType.BLOCK)
			{
				java.util.Iterator iterator = currentGroup.getLogicBlocks().iterator();
				while (iterator.hasNext())
				{
					LogicBlock currentBlock = (LogicBlock)iterator.next();
					// Every block of a BLOCK group is stretched down to the group's end row and
					// keeps its own columns. Example: a group ending on row 4 turns block
					// (1,0)-(1,2) into (1,0)-(4,2). Child groups are then reassigned to the blocks
					// that now contain them.
					currentBlock.setInitialBounds(currentBlock.getInitialBounds().startRow, currentBlock.getInitialBounds().startCol, endTagPos.row, currentBlock.getInitialBounds().endCol);
				}
				correctChildBlockGroups(currentGroup);
			}
			return currentGroup;
		}

		/// <summary>
		/// Checks each block of the group against the top-level foreach groups. The
		/// invalidExpansionGroups set is shared across the group's blocks, and checking stops once
		/// the helper meets a foreach group already placed under a logic block.
		/// </summary>
		private void verifyLogicGroupBoundsWithExpansionGroups(LogicGroup group, Tree expansionTree)
		{
			java.util.Set invalidExpansionGroups = new HashSet();
			foreach (LogicBlock block in group.getLogicBlocks())
			{
				if (verifyLogicBlockBoundsWithExpansionGroups(block, expansionTree, invalidExpansionGroups))
				{
					break;
				}
			}
		}

		/// <summary>
		/// IF tags with row order give ROW, IF tags with block order give BLOCK, and every other IF
		/// and all SWITCH tags give CONTENT. Any other tag throws.
		/// </summary>
		private LogicGroupType determineType(BaseTag tag)
		{
			if (!(tag is IfTag) && !(tag is SwitchTag))
			{
				throw new java.lang.IllegalArgumentException("Tag must be an IfTag or SwitchTag");
			}
			if (tag is IfTag && ((IfTag)tag).isOrderRow())
			{
				return LogicGroupType.ROW;
			}
			if (tag is IfTag && ((IfTag)tag).isOrderBlock())
			{
				return LogicGroupType.BLOCK;
			}
			return LogicGroupType.CONTENT;
		}

		/// <summary>
		/// Scans forward from the start cell for the tag that closes this group, creating a block
		/// at each middle tag. For BLOCK groups the column range stays from curCol to the table
		/// width on every row; other types wrap to column 0 from the next row. If the table runs
		/// out, ROW and BLOCK groups throw, and CONTENT groups continue in the elements after the
		/// table. Example: CONTENT IF at (0,0), ELSE at (1,0) and END_IF at (2,0) give blocks
		/// (0,0)-(1,0) and (1,0)-(2,0), and the method returns position (2,0).
		/// </summary>
		private EndTagPosition findGroupEndTag(LogicGroup group, BaseTag startTag, LogicGroupType type, int curRow, int curCol, bool[][] visited, java.util.Set takenEndLogicTags, java.util.Map currentStartLogicTags, java.util.List logicGroups)
		{
			int minRow = curRow;
			int maxRow = srcTable.getNumRows();
			int minCol = curCol;
			int maxCol = srcTable.getTrueNumColumns();
			LogicBlock last = null;
			LogicBlock current = new LogicBlock(startTag, group, curRow, curCol);
			current.setContentBeforeStart(isContentBeforeTag(startTag));
			EndTagPosition endTagPos = null;
			for (int i = minRow; i < maxRow; i++)
			{
				if (type != LogicGroupType.BLOCK && i > minRow)
				{
					minCol = 0;
					maxCol = srcTable.getTrueNumColumns();
				}
				int numCells = srcTable.getRow(i).getTrueNumCells();
				for (int j = minCol; j < maxCol; j++)
				{
					if (visited[i][j])
					{
						continue;
					}
					if (j >= numCells)
					{
						continue;
					}
					ElementCell thisCell = srcTable.getRow(i).getTrueCell(j);
					java.util.List allTags = thisCell.getAllTagsOfType(LOGIC_GROUP_ALL_TAG_TYPES);
					// Counts start tags seen in this cell minus ends and nested groups created, so
					// the start handler and the extra-end check can tell nesting apart; it resets
					// for every cell.
					int nestedCounter = 0;
					java.util.Iterator iterator = allTags.iterator();
					while (iterator.hasNext())
					{
						BaseTag tag = (BaseTag)iterator.next();
						if (currentStartLogicTags.containsKey(tag))
						{
							continue;
						}
						if (takenEndLogicTags.contains(tag))
						{
							continue;
						}
						if (ArrayUtils.contains(START_LOGIC_GROUP_TAG_TYPES, tag.getXmlType()))
						{
							nestedCounter++;
							nestedCounter = findGroupEndTagHandleStartOfLogicBlock(thisCell, tag, group, current, i, j, curRow, curCol, takenEndLogicTags, currentStartLogicTags, visited, logicGroups, nestedCounter);
						}
						if (ArrayUtils.contains(MID_LOGIC_GROUP_TAG_TYPES, tag.getXmlType()) || ArrayUtils.contains(END_LOGIC_GROUP_TAG_TYPES, tag.getXmlType()))
						{
							if (endTagPos == null)
							{
								EndTagPositionReturn tagPositionReturn = findGroupEndTagHandleEndOfLogicBlock(thisCell, startTag, tag, group, current, last, i, j, curRow, curCol, takenEndLogicTags);
								if (tagPositionReturn.getEndTagPos() != null)
								{
									if (tagPositionReturn.isCreatedBlock())
									{
										// A finalized block with an end position means the group
										// is complete, so its start tag is marked finished.
										currentStartLogicTags.replace(group.getGroupStartTag(), java.lang.Boolean.valueOf(true));
									}
									endTagPos = tagPositionReturn.getEndTagPos();
									nestedCounter--;
									// Counts start tags whose groups are still open. On a group
									// end tag with any still open, the method returns before
									// marking the cell visited, so the outer searches can still
									// read the rest of this cell's tags.
									long startTagCount = currentStartLogicTags.entrySet().stream()
															.filter(new UnfinishedStartTagPredicate())
															.count();
									if (ArrayUtils.contains(END_LOGIC_GROUP_TAG_TYPES, endTagPos.endTag.getXmlType()) && startTagCount > 0)
									{
										return endTagPos;
									}
								}
								else if (tagPositionReturn.isCreatedBlock())
								{
									last = current;
									current = new LogicBlock(tag, group, i, j);
									current.setContentBeforeStart(isContentBeforeTag(tag));
								}
							}
							else if (nestedCounter < 0 && group.getParentLogicGroup() == null)
							{
								throw new LogicTagException("End tag placed after an end tag with no correlating start tag.", 100, tag);
							}
						}
					}
					// Marked visited only after all of the cell's tags have been examined.
					visited[i][j] = true;
					if (endTagPos != null)
					{
						return endTagPos;
					}
					// Marks columns covered by a merge, starting at the cell's own column index.
					// The end cell returns just above, so its merged columns stay unvisited.
					if (thisCell.isHorzMerged())
					{
						int numCellsMerged = thisCell.getNumHorzMerge();
						for (int k = 0; k < numCellsMerged; k++)
						{
							int colIndex = thisCell.getColumnIndex() + k;
							visited[i][colIndex] = true;
						}
					}
				}
			}
			if (type != LogicGroupType.CONTENT)
			{
				throw new LogicTagException("End tag must be inside the table for logic group type: " + type, 100, startTag);
			}
			return findGroupEndTagOutsideTable(startTag, group, current, last, curRow, curCol, takenEndLogicTags);
		}

		/// <summary>
		/// Each child group is listed only under the blocks whose initial bounds contain the
		/// child's start cell and is removed from every other block. This is needed after BLOCK
		/// blocks were widened to the group's end row.
		/// </summary>
		private void correctChildBlockGroups(LogicGroup group)
		{
			java.util.Iterator iter = group.getChildrenGroups().iterator();
			while (iter.hasNext())
			{
				LogicGroup childGroup = (LogicGroup)iter.next();
				GroupBounds childBounds = childGroup.getInitialBounds();
				java.util.Iterator iter1 = group.getLogicBlocks().iterator();
				while (iter1.hasNext())
				{
					LogicBlock block = (LogicBlock)iter1.next();
					if (block.isWithinInitialBlockBounds(childBounds.startRow, childBounds.startCol))
					{
						block.addChildLogicGroup(childGroup);
					}
					else
					{
						block.removeChildLogicGroup(childGroup);
					}
				}
			}
		}

		/// <summary>
		/// Looks at the cell holding the tag (the ancestor cast to ElementCell) from its first
		/// paragraph up to the tag.
		/// </summary>
		private bool isContentBeforeTag(BaseTag tag)
		{
			ElementCell cell = (ElementCell)tag.getParentOfType(2);
			return isContentBeforeTagHelper(cell.getFirstPara(), tag);
		}

		/// <summary>
		/// Ignores the group's own start tag and tags that already start a group. Because the
		/// caller increments the counter first, it is zero here only if the counter had already
		/// gone below zero in this cell, for example after this group's end was found. In that case
		/// a standalone group with no parent is built; otherwise a nested child of this group and
		/// block is tried.
		/// </summary>
		private int findGroupEndTagHandleStartOfLogicBlock(ElementCell srcCell, BaseTag tag, LogicGroup group, LogicBlock block, int i, int j, int minRow, int minCol, java.util.Set takenEndLogicTags, java.util.Map currentStartLogicTags, bool[][] visited, java.util.List logicGroups, int nestedCounter)
		{
			if (tag != group.getGroupStartTag() && !logicGroups.stream().anyMatch(new GroupStartTagPredicate(tag)))
			{
				LogicGroup newNestedGroup;
				if (nestedCounter != 0)
				{
					newNestedGroup = createNestedGroupIfNecessary(srcCell, group, block, i, j, minRow, minCol, takenEndLogicTags, currentStartLogicTags, visited, logicGroups);
					if (newNestedGroup != null)
					{
						logicGroups.add(newNestedGroup);
						nestedCounter--;
					}
				}
				else
				{
					newNestedGroup = createLogicGroup(tag, i, j, null, null, visited, takenEndLogicTags, currentStartLogicTags, logicGroups);
					nestedCounter--;
					if (newNestedGroup != null)
					{
						logicGroups.add(newNestedGroup);
					}
				}
			}
			return nestedCounter;
		}

		/// <summary>
		/// determineEndTagPosition may reject the tag: it may sit before the start in the start
		/// cell or may already be taken. Then no block is made. An accepted tag must be a valid
		/// successor of the previous block's end tag according to START_TO_END_LOGIC_BLOCK_TAG_MAP,
		/// and then it closes the current block. A middle tag returns a null position with
		/// createdBlock true so the caller opens the next block; a group end tag returns its
		/// position.
		/// </summary>
		private EndTagPositionReturn findGroupEndTagHandleEndOfLogicBlock(ElementCell srcCell, BaseTag startTag, BaseTag tag, LogicGroup group, LogicBlock current, LogicBlock last, int i, int j, int minRow, int minCol, java.util.Set takenEndLogicTags)
		{
			EndTagPosition endTagPos = determineEndTagPosition(srcCell, tag, startTag, i, j, minRow, minCol, takenEndLogicTags);
			if (endTagPos == null)
			{
				return new EndTagPositionReturn(null, createdBlock: false);
			}
			if (last != null)
			{
				int startTagType = last.getBlockEndTag().getXmlType();
				int endTagType = tag.getXmlType();
				if (!ArrayUtils.contains((int[])LogicBlock.START_TO_END_LOGIC_BLOCK_TAG_MAP.get(java.lang.Integer.valueOf(startTagType)), endTagType))
				{
					throw new LogicTagException("Invalid logic block setup. End tag type: " + endTagType + " is not valid after start tag type: " + startTagType, 100, tag);
				}
			}
			finalizeLogicBlock(group, current, last, current.getInitialBounds().startRow, current.getInitialBounds().startCol, i, j, tag);
			if (ArrayUtils.contains(END_LOGIC_GROUP_TAG_TYPES, tag.getXmlType()))
			{
				return new EndTagPositionReturn(endTagPos, createdBlock: true);
			}
			return new EndTagPositionReturn(null, createdBlock: true);
		}

		/// <summary>
		/// Handles a CONTENT group whose end lies after the table. Each pass searches the elements
		/// after srcTable for the next untaken ELSE or END_IF and closes the current block there
		/// with OUTSIDE_OF_TABLE bounds. END_IF is marked taken and returned. For ELSE, the tag
		/// that opened the closed block is marked taken, and the ELSE becomes the new search's own
		/// start, so the next pass moves past it.
		/// </summary>
		private EndTagPosition findGroupEndTagOutsideTable(BaseTag startTag, LogicGroup group, LogicBlock current, LogicBlock last, int minRow, int minCol, java.util.Set takenEndLogicTags)
		{
			BaseTag checkTag = startTag;
			BaseTag endTag;
			do
			{
				endTag = findEndTagOutsideTable(srcTable.getNext(), checkTag, takenEndLogicTags);
				finalizeLogicBlock(group, current, last, minRow, minCol, GroupBounds.OUTSIDE_OF_TABLE, GroupBounds.OUTSIDE_OF_TABLE, endTag);
				EndTagPosition endTagPos = new EndTagPosition(endTag, GroupBounds.OUTSIDE_OF_TABLE, GroupBounds.OUTSIDE_OF_TABLE);
				if (ArrayUtils.contains(END_LOGIC_GROUP_TAG_TYPES, endTag.getXmlType()))
				{
					takenEndLogicTags.add(endTag);
					return endTagPos;
				}
				takenEndLogicTags.add(checkTag);
				last = current;
				checkTag = endTagPos.endTag;
				current = new LogicBlock(checkTag, group, GroupBounds.OUTSIDE_OF_TABLE, GroupBounds.OUTSIDE_OF_TABLE);
				current.setContentBeforeStart(isContentBeforeTag(startTag));
				current.setInitialBounds(GroupBounds.OUTSIDE_OF_TABLE);
			}
			while (endTag != null);
			throw new LogicTagException("End tag not found for start tag: " + startTag, 101, startTag);
		}

		/// <summary>
		/// Tries each start tag in the cell in order and returns the first group that
		/// createLogicGroup actually builds. In the group's own start cell, tags already registered
		/// are skipped.
		/// </summary>
		private LogicGroup createNestedGroupIfNecessary(ElementCell srcCell, LogicGroup group, LogicBlock block, int i, int j, int minRow, int minCol, java.util.Set takenEndLogicTags, java.util.Map currentStartLogicTags, bool[][] visited, java.util.List logicGroups)
		{
			java.util.List allNestedTags = srcCell.getAllTagsOfType(START_LOGIC_GROUP_TAG_TYPES);
			java.util.Iterator iter = allNestedTags.iterator();
			while (iter.hasNext())
			{
				BaseTag nestedTag = (BaseTag)iter.next();
				if (i != minRow || j != minCol || !currentStartLogicTags.containsKey(nestedTag))
				{
					LogicGroup newNestedGroup = createLogicGroup(nestedTag, i, j, group, block, visited, takenEndLogicTags, currentStartLogicTags, logicGroups);
					if (newNestedGroup != null)
					{
						return newNestedGroup;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// In the group's start cell a tag only counts if it comes after the start tag in the
		/// cell's tag order. Example: END_IF at index 0 and IF at index 2 give null. ROW tags must
		/// end in column 0. BLOCK end tags cannot be left of the start column, and BLOCK middle
		/// tags must stay on the start row. An accepted tag is added to takenEndLogicTags.
		/// </summary>
		private EndTagPosition determineEndTagPosition(ElementCell srcCell, BaseTag tag, BaseTag startTag, int i, int j, int minRow, int minCol, java.util.Set takenEndLogicTags)
		{
			bool inSameCell = true;
			if (i == minRow && j == minCol)
			{
				int thisTagIndex = srcCell.getIndexOfTag(tag);
				int checkStartTagIndex = srcCell.getIndexOfTag(startTag);
				inSameCell = thisTagIndex > checkStartTagIndex;
			}
			if (inSameCell && !takenEndLogicTags.contains(tag))
			{
				LogicGroupType groupType = determineType(startTag);
				if (groupType == LogicGroupType.ROW)
				{
					if (j != 0)
					{
						throw new LogicTagException("Row logic tag must start/end in the first column", 100, tag);
					}
				}
				else if (groupType == LogicGroupType.BLOCK)
				{
					if (ArrayUtils.contains(END_LOGIC_GROUP_TAG_TYPES, tag.getXmlType()) && j < minCol)
					{
						throw new LogicTagException("Block logic tag must end after the start tag column", 100, tag);
					}
					if (ArrayUtils.contains(MID_LOGIC_GROUP_TAG_TYPES, tag.getXmlType()) && i != minRow)
					{
						throw new LogicTagException("Block logic tag must end in the same row as the start tag", 100, tag);
					}
				}
				takenEndLogicTags.add(tag);
				return new EndTagPosition(tag, i, j);
			}
			return null;
		}

		/// <summary>
		/// Sets the block's bounds and end tag and adds the block to the group. For BLOCK groups a
		/// middle tag's column is moved one to the left, and the next block starts one column right
		/// of the previous end. Example: IF (2,1), ELSE (2,3) and END_IF (2,5) give blocks
		/// (2,1)-(2,2) and (2,3)-(2,5). For other types the next block starts at the cell of the
		/// previous end tag.
		/// </summary>
		private void finalizeLogicBlock(LogicGroup group, LogicBlock current, LogicBlock last, int minRow, int minCol, int i, int j, BaseTag tag)
		{
			current.setLogicBlock(current);
			if (group.getType() == LogicGroupType.BLOCK && ArrayUtils.contains(MID_LOGIC_GROUP_TAG_TYPES, tag.getXmlType()))
			{
				j--;
			}
			if (last != null)
			{
				minRow = last.getInitialBounds().endRow;
				minCol = last.getInitialBounds().endCol;
				if (group.getType() == LogicGroupType.BLOCK)
				{
					minCol++;
				}
			}
			current.setInitialBounds(minRow, minCol, i, j);
			current.setLogicGroup(group);
			current.setBlockEndTag(tag);
			// Content after the end is only measured for group end tags; blocks ending at ELSE or
			// CASE get false.
			bool isMidLogicGroupEndtag = ArrayUtils.contains(MID_LOGIC_GROUP_TAG_TYPES, tag.getXmlType());
			if (!isMidLogicGroupEndtag)
			{
				current.setContentAfterEnd(isContentAfterTag(tag));
			}
			else
			{
				current.setContentAfterEnd(false);
			}
			group.addLogicBlock(current);
		}

		/// <summary>
		/// Walks document order after the table. It steps into element bodies and, at a body's last
		/// element, climbs to the parent's next sibling, with nestedCounter tracking the depth. It
		/// returns the first EndIfTag or ElseTag that is not taken and not the search's own start.
		/// It throws if it runs off the end.
		/// </summary>
		private BaseTag findEndTagOutsideTable(Element objectNext, BaseTag startTag, java.util.Set takenEndLogicTags)
		{
			int nestedCounter = 0;
			while (objectNext != null)
			{
				// Tags met on this walk are checked for duplicates too, when a context exists.
				if (objectNext is BaseTag && ctx != null)
				{
					ctx.getDuplicateTagHandler().validateTag((BaseTag)objectNext);
				}
				if ((objectNext is EndIfTag || objectNext is ElseTag) && !takenEndLogicTags.contains(objectNext) && !object.Equals(objectNext, startTag))
				{
					return (BaseTag)objectNext;
				}
				if (objectNext is IElementBody)
				{
					nestedCounter++;
					objectNext = ((IElementBody)objectNext).getElementBody().getFirst();
				}
				else if (nestedCounter > 0 && objectNext.getNext() == null)
				{
					nestedCounter--;
					objectNext = objectNext.getParent().getNext();
				}
				else
				{
					objectNext = objectNext.getNext();
				}
			}
			throw new LogicTagException("End tag not found for tag id: " + startTag.getAttribute("id") + ". Ensure End Tag is not in a different table", 101, startTag);
		}

		/// <summary>
		/// Scans from the tag itself through its following siblings and nested bodies until the
		/// cell end.
		/// </summary>
		private bool isContentAfterTag(BaseTag tag)
		{
			return isContentAfterTagHelper(tag);
		}

		/// <summary>
		/// For a paragraph, walks its children and returns true if startTag comes before endTag and
		/// false if endTag comes first. The first nested body met decides the result by recursion.
		/// Non-paragraphs give false. isValidTagOrder passes the inner and outer end tags, so true
		/// means the inner end appears first.
		/// </summary>
		private bool validateTagOrderInElementBody(Element element, BaseTag startTag, BaseTag endTag)
		{
			if (element is ElementPara)
			{
				Element parentElement = ((ElementPara)element).getElementBody().getFirst();
				while (parentElement != null)
				{
					if (parentElement == startTag)
					{
						return true;
					}
					if (parentElement is IElementBody)
					{
						return validateTagOrderInElementBody(parentElement, startTag, endTag);
					}
					if (parentElement == endTag)
					{
						return false;
					}
					parentElement = parentElement.getNext();
				}
			}
			return false;
		}

		/// <summary>
		/// Depth-first check that every non-root group is finished; a null node counts as finished.
		/// </summary>
		private bool allGroupsFinishedHelper(TreeNode node)
		{
			if (node == null)
			{
				return true;
			}
			if (!((LogicGroup)node.getValue()).isTreeRoot())
			{
				LogicGroup group = (LogicGroup)node.getValue();
				if (!group.isFinished())
				{
					return false;
				}
			}
			java.util.Iterator iterator = node.getChildren().iterator();
			while (iterator.hasNext())
			{
				TreeNode childNode = (TreeNode)iterator.next();
				if (!allGroupsFinishedHelper(childNode))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Depth-first check that no non-root group is active.
		/// </summary>
		private bool allGroupsInactiveHelper(TreeNode node)
		{
			if (!((LogicGroup)node.getValue()).isTreeRoot())
			{
				LogicGroup group = (LogicGroup)node.getValue();
				if (group.isActive())
				{
					return false;
				}
			}
			java.util.Iterator iterator = node.getChildren().iterator();
			while (iterator.hasNext())
			{
				TreeNode childNode = (TreeNode)iterator.next();
				if (!allGroupsInactiveHelper(childNode))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Walks up the parent foreach chain from thisGroup; a null start gives false.
		/// </summary>
		private bool isWithinBreakingScope(ForEachGroup thisGroup, ForEachGroup breakingGroup)
		{
			while (thisGroup != null)
			{
				if (thisGroup == breakingGroup)
				{
					return true;
				}
				thisGroup = thisGroup.getParentForeachGroup();
			}
			return false;
		}

		/// <summary>
		/// Puts the logic groups inside the breaking foreach (and the groups nested in them) back on
		/// their template rows moved by rowOffset, with their blocks, for the new sheet.
		/// </summary>
		private void resetForNewSheetHelper(TreeNode node, int rowOffset, ForEachGroup breakingGroup)
		{
			java.util.Iterator iterator = node.getChildren().iterator();
			while (iterator.hasNext())
			{
				TreeNode childNode = (TreeNode)iterator.next();
				LogicGroup group = (LogicGroup)childNode.getValue();
				// Recursion stops at the first group in scope, because resetGroupForNewSheet
				// handles that group's whole subtree.
				if (isWithinBreakingScope(group.getParentForeachGroup(), breakingGroup))
				{
					resetGroupForNewSheet(childNode, rowOffset);
				}
				else
				{
					resetForNewSheetHelper(childNode, rowOffset, breakingGroup);
				}
			}
		}

		/// <summary>
		/// Rewrites current bounds from initial bounds shifted by rowOffset, for the group, each of
		/// its blocks and all nested groups. Initial bounds are left unchanged.
		/// </summary>
		private void resetGroupForNewSheet(TreeNode node, int rowOffset)
		{
			LogicGroup group = (LogicGroup)node.getValue();
			resetBounds(group.getInitialBounds(), rowOffset, new GroupCurrentBoundsSetter(group));
			foreach (LogicBlock block in group.getLogicBlocks())
			{
				resetBounds(block.getInitialBounds(), rowOffset, new BlockCurrentBoundsSetter(block));
			}
			java.util.Iterator iterator = node.getChildren().iterator();
			while (iterator.hasNext())
			{
				resetGroupForNewSheet((TreeNode)iterator.next(), rowOffset);
			}
		}

		private void resetBounds(GroupBounds bounds, int rowOffset, BoundsSetter setter)
		{
			if (bounds == null)
			{
				return;
			}
			setter.set(shiftRow(bounds.startRow, rowOffset), bounds.startCol, shiftRow(bounds.endRow, rowOffset), bounds.endCol);
		}

		/// <summary>
		/// Example: start row 2 with offset 10 becomes 12. OUTSIDE_OF_TABLE is kept as it is, so
		/// groups ending after the table keep that marker.
		/// </summary>
		private static int shiftRow(int row, int amt)
		{
			if (row == GroupBounds.OUTSIDE_OF_TABLE)
			{
				return row;
			}
			return row + amt;
		}

		/// <summary>
		/// Adds one node for the group and recurses through getChildrenGroups, so the tree mirrors
		/// the parent links set in createLogicGroup.
		/// </summary>
		private void buildLogicGroupTreeHelper(TreeNode parentNode, LogicGroup group)
		{
			TreeNode groupNode = new TreeNode(group);
			parentNode.addChild(groupNode);
			java.util.Iterator iterator = group.getChildrenGroups().iterator();
			while (iterator.hasNext())
			{
				LogicGroup childGroup = (LogicGroup)iterator.next();
				buildLogicGroupTreeHelper(groupNode, childGroup);
			}
		}

		/// <summary>
		/// The child must fit the current bounds of at least one block of the BLOCK parent. ROW
		/// children use the strict row rule, CONTENT children use reading-order containment, and
		/// BLOCK children use rectangle containment. The error points at the parent's start tag.
		/// </summary>
		private void assertValidLogicGroupNesting(LogicGroup parentGroup, LogicGroup childGroup)
		{
			if (parentGroup.getType() == LogicGroupType.BLOCK)
			{
				java.util.List blocks = parentGroup.getLogicBlocks();
				GroupBounds childBounds = childGroup.getInitialBounds();
				bool isValid = false;
				java.util.Iterator iterator = blocks.iterator();
				while (iterator.hasNext())
				{
					LogicBlock block = (LogicBlock)iterator.next();
					if (childGroup.getType() == LogicGroupType.ROW)
					{
						if (isValidRowGroupNesting(block.getCurrentBounds(), childBounds))
						{
							isValid = true;
						}
					}
					else if (childGroup.getType() == LogicGroupType.CONTENT)
					{
						if (isValidLegacyGroupNesting(block.getCurrentBounds(), childBounds))
						{
							isValid = true;
						}
					}
					else if (childGroup.getType() == LogicGroupType.BLOCK && isValidBlockGroupNesting(block.getCurrentBounds(), childBounds, block.getType() == LogicGroupType.CONTENT))
					{
						isValid = true;
					}
				}
				if (!isValid)
				{
					throw new LogicTagException("Invalid logic group nesting. Logic group cannot be nested within a block group", 102, parentGroup.getGroupStartTag());
				}
			}
		}

		/// <summary>
		/// Two BLOCK groups that are not parent and child may not partly overlap in rows. Example:
		/// rows 1-3 and 4-5 pass, rows 1-3 and 1-3 pass, and rows 1-3 and 2-4 throw.
		/// </summary>
		private void assertValidLogicBlockPlacement(LogicGroup group1, LogicGroup group2)
		{
			if (group1.getType() != LogicGroupType.BLOCK || group2.getType() != LogicGroupType.BLOCK)
			{
				return;
			}
			if (group1.getChildrenGroups().contains(group2) || group2.getChildrenGroups().contains(group1))
			{
				return;
			}
			GroupBounds bounds1 = group1.getInitialBounds();
			GroupBounds bounds2 = group2.getInitialBounds();
			if (bounds1.startRow > bounds2.endRow || bounds1.endRow < bounds2.startRow)
			{
				return;
			}
			if (bounds1.startRow == bounds2.startRow && bounds1.endRow == bounds2.endRow)
			{
				return;
			}
			throw new LogicTagException("Invalid logic group placement. Block-Type Logic groups cannot overlap. Adjacent groups must start/end on same rows", 102, group1.getGroupStartTag());
		}

		private bool isValidRowGroupNesting(GroupBounds outer, GroupBounds inner)
		{
			return isValidRowGroupNesting(outer, inner, false);
		}

		/// <summary>
		/// Reading-order containment: inner starts no earlier and ends no later than outer, and
		/// columns only matter on a shared start or end row. An outer end of OUTSIDE_OF_TABLE lifts
		/// the end-row limit. Example: outer (1,2)-(3,1) holds inner (2,0)-(3,1).
		/// </summary>
		private bool isValidLegacyGroupNesting(GroupBounds outer, GroupBounds inner)
		{
			if (inner.startRow < outer.startRow)
			{
				return false;
			}
			if (inner.endRow > outer.endRow && outer.endRow != GroupBounds.OUTSIDE_OF_TABLE)
			{
				return false;
			}
			if (inner.startRow == outer.startRow && inner.startCol < outer.startCol)
			{
				return false;
			}
			if (inner.endRow == outer.endRow && inner.endCol > outer.endCol)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rectangle containment on rows and columns. For a CONTENT outer block, the inner group
		/// may pass the outer end column when it ends on an earlier row. Example: outer (1,1)-(3,2)
		/// and inner (1,1)-(2,4) pass with isContentBlock and fail without it.
		/// </summary>
		private bool isValidBlockGroupNesting(GroupBounds outer, GroupBounds inner, bool isContentBlock)
		{
			if (inner.startRow < outer.startRow)
			{
				return false;
			}
			if (inner.endRow > outer.endRow)
			{
				return false;
			}
			if (inner.startCol < outer.startCol)
			{
				return false;
			}
			if (inner.endCol > outer.endCol && (!isContentBlock || inner.endRow == outer.endRow))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Validates against a ROW foreach group. Groups whose rows do not interact pass. A logic
		/// block inside the foreach rows becomes its child, and a foreach inside the block becomes
		/// the block's child foreach. Shared start or end cells are settled by tag order, and BLOCK
		/// groups may end on the foreach's end row.
		/// </summary>
		private bool isValidLogicGroupNestingRowExpand(ForEachGroup group, LogicBlock block)
		{
			GroupBounds expansionBounds = group.getInitialExpansionBounds();
			GroupBounds logicBounds = block.getInitialBounds();
			if (!areGroupsNestedRow(group, block))
			{
				return true;
			}
			bool isBlockGroup = block.getLogicGroup() != null && block.getLogicGroup().getType() == LogicGroupType.BLOCK;
			if (isValidRowGroupNesting(expansionBounds, logicBounds, isBlockGroup))
			{
				block.getLogicGroup().setParentForeachGroup(group);
				return true;
			}
			if (isValidRowGroupNesting(logicBounds, expansionBounds))
			{
				block.addChildForEachGroup(group);
				return true;
			}
			if (isSameStartCellValidNesting(expansionBounds, logicBounds, group, block))
			{
				return true;
			}
			if (isSameEndCellValidNesting(expansionBounds, logicBounds, group, block))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Validates against a LEGACY foreach group. Groups where neither contains the other pass.
		/// A logic block inside the foreach with valid tag order gets it as parent. A foreach
		/// inside the block needs valid tag order to become the block's child. Any other case is
		/// accepted.
		/// </summary>
		private bool isValidLogicGroupNestingLegacyExpand(ForEachGroup group, LogicBlock block)
		{
			GroupBounds expansionBounds = group.getInitialExpansionBounds();
			GroupBounds logicBounds = block.getInitialBounds();
			if (!expansionBounds.contains(logicBounds) && !logicBounds.contains(expansionBounds))
			{
				return true;
			}
			if (isValidLegacyGroupNesting(expansionBounds, logicBounds) && isValidTagOrder(expansionBounds, logicBounds, srcTable, group, block))
			{
				block.getLogicGroup().setParentForeachGroup(group);
				return true;
			}
			if (isValidLegacyGroupNesting(logicBounds, expansionBounds))
			{
				if (!isValidTagOrder(logicBounds, expansionBounds, srcTable, group, block))
				{
					return false;
				}
				block.addChildForEachGroup(group);
				return true;
			}
			return true;
		}

		/// <summary>
		/// Validates against a COLUMN foreach group. Groups whose row spans do not touch pass;
		/// otherwise the rule depends on the block type.
		/// </summary>
		private bool isValidLogicGroupNestingColumnExpand(ForEachGroup group, LogicBlock block)
		{
			GroupBounds expansionBounds = group.getInitialExpansionBounds();
			GroupBounds logicBounds = block.getInitialBounds();
			bool expansionAbove = expansionBounds.startRow < logicBounds.startRow && expansionBounds.endRow < logicBounds.startRow;
			bool expansionBelow = expansionBounds.startRow > logicBounds.endRow && expansionBounds.endRow > logicBounds.endRow;
			bool logicAbove = logicBounds.startRow < expansionBounds.startRow && logicBounds.endRow < expansionBounds.startRow;
			bool logicBelow = logicBounds.startRow > expansionBounds.endRow && logicBounds.endRow > expansionBounds.endRow;
			if (expansionAbove || expansionBelow || logicAbove || logicBelow)
			{
				return true;
			}
			if (block.getType() == LogicGroupType.CONTENT)
			{
				return isValidContentGroupWithColumnExpand(logicBounds, expansionBounds, block, group);
			}
			if (block.getType() == LogicGroupType.ROW)
			{
				return isValidRowGroupWithColumnExpand(logicBounds, expansionBounds, block, group);
			}
			return block.getType() == LogicGroupType.BLOCK && isValidBlockGroupWithColumnExpand(logicBounds, expansionBounds, block, group);
		}

		/// <summary>
		/// Validates against a ROW_BLOCK foreach group. Inside the foreach rectangle only a
		/// single-cell CONTENT block is allowed. A foreach inside the block with valid tag order
		/// becomes its child. Remaining CONTENT and ROW cases use their own checks, and remaining
		/// BLOCK cases are accepted.
		/// </summary>
		private bool isValidLogicGroupNestingBlockExpand(ForEachGroup group, LogicBlock block)
		{
			GroupBounds expansionBounds = group.getInitialExpansionBounds();
			GroupBounds logicBounds = block.getInitialBounds();
			if (isValidBlockGroupNesting(expansionBounds, logicBounds, false))
			{
				if (block.getType() != LogicGroupType.CONTENT)
				{
					return false;
				}
				if (logicBounds.startRow != logicBounds.endRow || logicBounds.startCol != logicBounds.endCol)
				{
					return false;
				}
				block.getLogicGroup().setParentForeachGroup(group);
				return true;
			}
			if (isValidBlockGroupNesting(logicBounds, expansionBounds, block.getType() == LogicGroupType.CONTENT))
			{
				if (!isValidTagOrder(logicBounds, expansionBounds, srcTable, group, block))
				{
					return false;
				}
				block.addChildForEachGroup(group);
				return true;
			}
			if (block.getType() == LogicGroupType.CONTENT)
			{
				return isContentLogicGroupValidWithBlockExpand(logicBounds, expansionBounds);
			}
			return block.getType() != LogicGroupType.ROW || isRowLogicGroupValidWithBlockExpand(logicBounds, expansionBounds);
		}

		/// <summary>
		/// When the foreach ends on the row where the block starts, it compares tag positions in
		/// the cell at the foreach's end row and start column. If the end-foreach tag comes first,
		/// the groups do not nest; the reverse case is treated the same way. Otherwise only row
		/// ranges that are separate, not counting OUTSIDE_OF_TABLE ends, give false.
		/// </summary>
		private bool areGroupsNestedRow(ForEachGroup group, LogicBlock block)
		{
			GroupBounds expansionBounds = group.getInitialExpansionBounds();
			GroupBounds logicBounds = block.getInitialBounds();
			if (expansionBounds.endRow == logicBounds.startRow)
			{
				ElementCell cell = srcTable.getRow(expansionBounds.endRow).getTrueCell(expansionBounds.startCol);
				int endForEachIndex = cell.getIndexOfTag(group.getEndForEachTag());
				int blockStartIndex = cell.getIndexOfTag(block.getBlockStartTag());
				bool expansionEndsFirst = endForEachIndex < blockStartIndex;
				return !expansionEndsFirst;
			}
			if (logicBounds.endRow == expansionBounds.startRow)
			{
				ElementCell cell = srcTable.getRow(logicBounds.endRow).getTrueCell(logicBounds.startCol);
				int blockEndIndex = cell.getIndexOfTag(block.getBlockEndTag());
				int forEachIndex = cell.getIndexOfTag(group.getForEachTag());
				bool logicEndsFirst = blockEndIndex < forEachIndex;
				return !logicEndsFirst;
			}
			if ((expansionBounds.endRow < logicBounds.startRow && expansionBounds.endRow != GroupBounds.OUTSIDE_OF_TABLE) || (logicBounds.endRow < expansionBounds.startRow && logicBounds.endRow != GroupBounds.OUTSIDE_OF_TABLE))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Inner rows must lie within outer rows, and a shared end row is allowed only when
		/// allowSameEndRow is true. Example: outer 1-4 holds inner 2-3; inner 2-4 passes only with
		/// the flag.
		/// </summary>
		private bool isValidRowGroupNesting(GroupBounds outer, GroupBounds inner, bool allowSameEndRow)
		{
			if (inner.startRow < outer.startRow)
			{
				return false;
			}
			if (inner.endRow > outer.endRow && outer.endRow != GroupBounds.OUTSIDE_OF_TABLE)
			{
				return false;
			}
			return inner.endRow != outer.endRow || allowSameEndRow;
		}

		/// <summary>
		/// When both groups start in the same cell, the tag that comes first in that cell is the
		/// outer one. If the foreach comes first, the logic group gets it as parent and must end
		/// inside it; otherwise the foreach becomes the block's child and must end inside the
		/// block.
		/// </summary>
		private bool isSameStartCellValidNesting(GroupBounds expansionBounds, GroupBounds logicBounds, ForEachGroup group, LogicBlock block)
		{
			if (logicBounds.startRow == expansionBounds.startRow && logicBounds.startCol == expansionBounds.startCol)
			{
				ElementCell cell = srcTable.getRow(expansionBounds.startRow).getTrueCell(expansionBounds.startCol);
				int forEachIndex = cell.getIndexOfTag(group.getForEachTag());
				int blockStartIndex = cell.getIndexOfTag(block.getBlockStartTag());
				if (forEachIndex < blockStartIndex)
				{
					block.getLogicGroup().setParentForeachGroup(group);
					return isExpansionGroupOuterValidNesting(expansionBounds, logicBounds, group, block);
				}
				block.addChildForEachGroup(group);
				return isLogicBlockOuterValidNesting(expansionBounds, logicBounds, group, block);
			}
			return false;
		}

		/// <summary>
		/// When both groups end in the same cell, the end-foreach tag sitting after the block's end
		/// tag makes the foreach the outer group.
		/// </summary>
		private bool isSameEndCellValidNesting(GroupBounds expansionBounds, GroupBounds logicBounds, ForEachGroup group, LogicBlock block)
		{
			if (logicBounds.endRow == expansionBounds.endRow && logicBounds.endCol == expansionBounds.endCol)
			{
				ElementCell cell = srcTable.getRow(expansionBounds.endRow).getTrueCell(expansionBounds.endCol);
				int endForEachIndex = cell.getIndexOfTag(group.getEndForEachTag());
				int blockEndIndex = cell.getIndexOfTag(block.getBlockEndTag());
				if (endForEachIndex > blockEndIndex)
				{
					block.getLogicGroup().setParentForeachGroup(group);
					return isExpansionGroupOuterValidNesting(expansionBounds, logicBounds, group, block);
				}
				block.addChildForEachGroup(group);
				return isLogicBlockOuterValidNesting(expansionBounds, logicBounds, group, block);
			}
			return false;
		}

		/// <summary>
		/// The logic block must end no later than the foreach. Ending on an earlier row or column
		/// passes, and sharing the end cell passes only when the block's end tag comes before the
		/// end-foreach tag.
		/// </summary>
		private bool isExpansionGroupOuterValidNesting(GroupBounds expansionBounds, GroupBounds logicBounds, ForEachGroup group, LogicBlock block)
		{
			ElementCell cell = srcTable.getRow(expansionBounds.endRow).getTrueCell(expansionBounds.endCol);
			int endForEachIndex = cell.getIndexOfTag(group.getEndForEachTag());
			int blockEndIndex = cell.getIndexOfTag(block.getBlockEndTag());
			if (logicBounds.endRow > expansionBounds.endRow)
			{
				return false;
			}
			if (logicBounds.endRow < expansionBounds.endRow || logicBounds.endCol < expansionBounds.endCol)
			{
				return true;
			}
			if (logicBounds.endRow == expansionBounds.endRow && logicBounds.endCol == expansionBounds.endCol && blockEndIndex < endForEachIndex)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Mirror of the previous check with the logic block as outer; every passing case also
		/// records the foreach as the block's child.
		/// </summary>
		private bool isLogicBlockOuterValidNesting(GroupBounds expansionBounds, GroupBounds logicBounds, ForEachGroup group, LogicBlock block)
		{
			ElementCell cell = srcTable.getRow(logicBounds.endRow).getTrueCell(logicBounds.endCol);
			int endForEachIndex = cell.getIndexOfTag(group.getEndForEachTag());
			int blockEndIndex = cell.getIndexOfTag(block.getBlockEndTag());
			if (expansionBounds.endRow > logicBounds.endRow)
			{
				return false;
			}
			if (expansionBounds.endRow < logicBounds.endRow || expansionBounds.endCol < logicBounds.endCol)
			{
				block.addChildForEachGroup(group);
				return true;
			}
			if (expansionBounds.endRow == logicBounds.endRow && expansionBounds.endCol == logicBounds.endCol && endForEachIndex < blockEndIndex)
			{
				block.addChildForEachGroup(group);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The outer group is recognised by reference equality with the foreach's initial expansion
		/// bounds, and the four tags are picked to match. In a shared start and end cell, an outer
		/// end before the inner start means the groups run one after the other, which is valid. In
		/// a shared start cell the outer start must come first, and in a shared end cell the outer
		/// end must come last, except that a non-final BLOCK block as outer passes. When both
		/// groups lie outside the table, the elements after the table must show the inner end
		/// before the outer end.
		/// </summary>
		private bool isValidTagOrder(GroupBounds outer, GroupBounds inner, ElementTable table, ForEachGroup forEachGroup, LogicBlock block)
		{
			bool isOuterExpansionGroup = outer == forEachGroup.getInitialExpansionBounds();
			BaseTag innerStartTag = ((!isOuterExpansionGroup) ? forEachGroup.getForEachTag() : block.getBlockStartTag());

			BaseTag innerEndTag = ((!isOuterExpansionGroup) ? forEachGroup.getEndForEachTag() : block.getBlockEndTag());

			BaseTag outerStartTag = ((!isOuterExpansionGroup) ? block.getBlockStartTag() : forEachGroup.getForEachTag());

			BaseTag outerEndTag = ((!isOuterExpansionGroup) ? block.getBlockEndTag() : forEachGroup.getEndForEachTag());

			if (GroupBounds.isSameStartCell(outer, inner) && GroupBounds.isSameEndCell(outer, inner))
			{
				ElementCell cell = table.getRow(outer.startRow).getTrueCell(outer.startCol);
				int innerStartIndex = cell.getIndexOfTag(innerStartTag);
				int outerEndIndex = cell.getIndexOfTag(outerEndTag);
				if (outerEndIndex < innerStartIndex)
				{
					return true;
				}
			}
			if (GroupBounds.isSameStartCell(outer, inner))
			{
				ElementCell startCell = table.getRow(outer.startRow).getTrueCell(outer.startCol);
				int outerStartIndex = startCell.getIndexOfTag(outerStartTag);
				int innerStartIndex = startCell.getIndexOfTag(innerStartTag);
				if (outerStartIndex > innerStartIndex)
				{
					return false;
				}
			}
			if (GroupBounds.isSameEndCell(outer, inner))
			{
				if (!isOuterExpansionGroup && block.getType() == LogicGroupType.BLOCK && !block.isFinalBlock())
				{
					return true;
				}
				ElementCell endCell = table.getRow(outer.endRow).getTrueCell(outer.endCol);
				int outerEndIndex = endCell.getIndexOfTag(outerEndTag);
				int innerEndIndex = endCell.getIndexOfTag(innerEndTag);
				if (outerEndIndex < innerEndIndex)
				{
					return false;
				}
			}
			if (GroupBounds.bothGroupsOutsideOfTable(outer, inner))
			{
				Element element = table.getNext();
				// The walk stops at whichever end tag it reaches first, the foreach's or the
				// block's.
				while (element != null && element != forEachGroup.getEndForEachTag() && element != block.getBlockEndTag())
				{
					if (element is IElementBody && validateTagOrderInElementBody(element, innerEndTag, outerEndTag))
					{
						return true;
					}
					element = element.getNext();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compares row spans for a CONTENT block against a COLUMN foreach. Equal spans go to
		/// handleBothGroupsAsParents. A span held by the foreach goes to
		/// handleExpansionGroupAsParent. A span held by the logic block makes the block the
		/// foreach's parent. Anything else is accepted.
		/// </summary>
		private bool isValidContentGroupWithColumnExpand(GroupBounds logicBounds, GroupBounds expansionBounds, LogicBlock block, ForEachGroup group)
		{
			bool logicContainsRows = logicBounds.startRow <= expansionBounds.startRow && logicBounds.endRow >= expansionBounds.endRow;
			bool expansionContainsRows = expansionBounds.startRow <= logicBounds.startRow && expansionBounds.endRow >= logicBounds.endRow;
			if (logicContainsRows && expansionContainsRows)
			{
				return handleBothGroupsAsParents(logicBounds, expansionBounds, group, block);
			}
			if (expansionContainsRows)
			{
				return handleExpansionGroupAsParent(logicBounds, expansionBounds, group, block);
			}
			if (logicContainsRows)
			{
				group.setParentLogicBlock(block);
				return true;
			}
			return true;
		}

		/// <summary>
		/// For a ROW block against a COLUMN foreach: logic rows strictly around the foreach make
		/// the block its parent, and foreach rows strictly around the logic are invalid. A block
		/// starting on or before the foreach must end after it with valid tag order. Example: logic
		/// rows 1-5 around foreach rows 2-3 pass, while logic rows 2-3 against foreach rows 2-4
		/// fail.
		/// </summary>
		private bool isValidRowGroupWithColumnExpand(GroupBounds logicBounds, GroupBounds expansionBounds, LogicBlock block, ForEachGroup group)
		{
			bool logicSurrounds = logicBounds.startRow < expansionBounds.startRow && logicBounds.endRow > expansionBounds.endRow;
			if (logicSurrounds)
			{
				group.setParentLogicBlock(block);
				return true;
			}
			bool expansionSurrounds = expansionBounds.startRow < logicBounds.startRow && expansionBounds.endRow > logicBounds.endRow;
			if (expansionSurrounds)
			{
				return false;
			}
			bool logicStartsFirst = logicBounds.startRow <= expansionBounds.startRow;
			if (logicStartsFirst)
			{
				if (logicBounds.endRow <= expansionBounds.endRow)
				{
					return false;
				}
				if (!isValidTagOrder(logicBounds, expansionBounds, srcTable, group, block))
				{
					return false;
				}
				group.setParentLogicBlock(block);
				return true;
			}
			return true;
		}

		/// <summary>
		/// A BLOCK block and a COLUMN foreach must span exactly the same rows. The columns may then
		/// be separate, or the foreach may lie inside the block (it becomes the block's child), or
		/// the block may lie inside the foreach (the foreach becomes the group's parent), each with
		/// valid tag order.
		/// </summary>
		private bool isValidBlockGroupWithColumnExpand(GroupBounds logicBounds, GroupBounds expansionBounds, LogicBlock block, ForEachGroup group)
		{
			if (expansionBounds.startRow == logicBounds.startRow && expansionBounds.endRow == logicBounds.endRow)
			{
				bool noColumnOverlap = expansionBounds.endCol < logicBounds.startCol || expansionBounds.startCol > logicBounds.endCol;
				if (noColumnOverlap)
				{
					return true;
				}
				if (expansionBounds.startCol >= logicBounds.startCol && expansionBounds.endCol <= logicBounds.endCol)
				{
					if (!isValidTagOrder(logicBounds, expansionBounds, srcTable, group, block))
					{
						return false;
					}
					block.addChildForEachGroup(group);
					return true;
				}
				if (logicBounds.startCol >= expansionBounds.startCol && logicBounds.endCol <= expansionBounds.endCol)
				{
					if (!isValidTagOrder(expansionBounds, logicBounds, srcTable, group, block))
					{
						return false;
					}
					block.getLogicGroup().setParentForeachGroup(group);
					return true;
				}
			}
			return false;
		}

		private bool handleBothGroupsAsParents(GroupBounds logicBounds, GroupBounds expansionBounds, ForEachGroup group, LogicBlock block)
		{
			// Because of the OR, the logic counts as starting first when it starts on an earlier
			// row or in the same or an earlier column.
			bool logicStartsFirst = logicBounds.startRow < expansionBounds.startRow || logicBounds.startCol <= expansionBounds.startCol;
			if (logicStartsFirst)
			{
				if (logicBounds.startCol == expansionBounds.startCol)
				{
					return validateAndSetParentLogicBlock(logicBounds, expansionBounds, group, block);
				}
				if (logicBounds.startCol < expansionBounds.startCol)
				{
					return handleLogicStartsOuter(logicBounds, expansionBounds, group, block);
				}
			}
			return false;
		}

		/// <summary>
		/// A single-cell logic block always nests under the foreach. A multi-row block is invalid.
		/// A single-row block must lie inside the foreach's columns with valid tag order.
		/// </summary>
		private bool handleExpansionGroupAsParent(GroupBounds logicBounds, GroupBounds expansionBounds, ForEachGroup group, LogicBlock block)
		{
			bool isSingleCell = logicBounds.startRow == logicBounds.endRow && logicBounds.startCol == logicBounds.endCol;
			if (isSingleCell)
			{
				block.getLogicGroup().setParentForeachGroup(group);
				return true;
			}
			if (logicBounds.startRow != logicBounds.endRow)
			{
				return false;
			}
			if (logicBounds.startCol >= expansionBounds.startCol && logicBounds.endCol <= expansionBounds.endCol)
			{
				if (!isValidTagOrder(expansionBounds, logicBounds, srcTable, group, block))
				{
					return false;
				}
				block.getLogicGroup().setParentForeachGroup(group);
				return true;
			}
			return false;
		}

		private bool validateAndSetParentLogicBlock(GroupBounds logicBounds, GroupBounds expansionBounds, ForEachGroup group, LogicBlock block)
		{
			if (!isValidTagOrder(logicBounds, expansionBounds, srcTable, group, block))
			{
				return false;
			}
			group.setParentLogicBlock(block);
			return true;
		}

		/// <summary>
		/// The logic block becomes the foreach's parent when it reaches past the foreach's end
		/// column. Ending in the same column requires valid tag order, and ending short of it
		/// fails.
		/// </summary>
		private bool handleLogicStartsOuter(GroupBounds logicBounds, GroupBounds expansionBounds, ForEachGroup group, LogicBlock block)
		{
			if (logicBounds.endCol > expansionBounds.endCol)
			{
				group.setParentLogicBlock(block);
				return true;
			}
			return logicBounds.endCol == expansionBounds.endCol && validateAndSetParentLogicBlock(logicBounds, expansionBounds, group, block);
		}

		/// <summary>
		/// A CONTENT block passes a ROW_BLOCK foreach if their rows do not touch or the block is a
		/// single cell. It fails only when it ends left of the foreach's start column.
		/// </summary>
		private bool isContentLogicGroupValidWithBlockExpand(GroupBounds logicBounds, GroupBounds expansionBounds)
		{
			if (logicBounds.endRow < expansionBounds.startRow || logicBounds.startRow > expansionBounds.endRow)
			{
				return true;
			}
			if (logicBounds.startRow == logicBounds.endRow && logicBounds.startCol == logicBounds.endCol)
			{
				return true;
			}
			if (logicBounds.endCol < expansionBounds.startCol)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A ROW block may not share any row with a ROW_BLOCK foreach.
		/// </summary>
		private bool isRowLogicGroupValidWithBlockExpand(GroupBounds logicBounds, GroupBounds expansionBounds)
		{
			if (logicBounds.endRow < expansionBounds.startRow || logicBounds.startRow > expansionBounds.endRow)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Walks the top-level foreach groups and checks each subtree. Returns true, stopping the
		/// caller's loop, at the first top-level group already recorded as placed under a logic
		/// block, before checking it.
		/// </summary>
		private bool verifyLogicBlockBoundsWithExpansionGroups(LogicBlock block, Tree expansionTree, java.util.Set invalidExpansionGroups)
		{
			TreeNode rootNode = expansionTree.getRoot();
			java.util.Iterator iterator = rootNode.getChildren().iterator();
			while (iterator.hasNext())
			{
				TreeNode childNode = (TreeNode)iterator.next();
				if (invalidExpansionGroups.contains(childNode.getValue()))
				{
					return true;
				}
				checkForInvalidChildBoundsHelper(childNode, block, invalidExpansionGroups);
			}
			return false;
		}

		/// <summary>
		/// Throws on the first invalid nesting anywhere in the subtree. Any foreach group that now
		/// has a parent logic block is recorded in the set.
		/// </summary>
		private void checkForInvalidChildBoundsHelper(TreeNode node, LogicBlock logicBlock, java.util.Set invalidExpansionGroups)
		{
			ForEachGroup group = (ForEachGroup)node.getValue();
			if (!isValidGroupNesting(group, logicBlock))
			{
				throw new LogicTagException("Logic Group contains invalid nesting with Expansion Group. Logic group's start tag id: " + logicBlock.getBlockStartTag().getAttribute("id"), 102, logicBlock.getBlockStartTag());
			}
			if (group.getParentLogicBlock() != null)
			{
				invalidExpansionGroups.add(group);
			}
			foreach (TreeNode childNode in node.getChildren())
			{
				checkForInvalidChildBoundsHelper(childNode, logicBlock, invalidExpansionGroups);
			}
		}

		/// <summary>
		/// Dispatches on the foreach type; a type that is not handled here counts as invalid.
		/// </summary>
		private bool isValidGroupNesting(ForEachGroup group, LogicBlock block)
		{
			if (group.getType() == ForEachGroupType.ROW)
			{
				return isValidLogicGroupNestingRowExpand(group, block);
			}
			if (group.getType() == ForEachGroupType.LEGACY)
			{
				return isValidLogicGroupNestingLegacyExpand(group, block);
			}
			if (group.getType() == ForEachGroupType.COLUMN)
			{
				return isValidLogicGroupNestingColumnExpand(group, block);
			}
			if (group.getType() == ForEachGroupType.ROW_BLOCK && isValidLogicGroupNestingBlockExpand(group, block))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Content means text, or a tag that can produce content, found at any depth inside nested
		/// bodies before the cell's end.
		/// </summary>
		private bool isContentAfterTagHelper(Element element)
		{
			while (element != null)
			{
				if (element is ElementCellEnd)
				{
					break;
				}
				if (element is ElementText)
				{
					return true;
				}
				if (element is BaseTag && ((BaseTag)element).canTagProduceContent())
				{
					return true;
				}
				if (element is IElementBody && isContentAfterTagHelper(((IElementBody)element).getElementBody().getFirst()))
				{
					return true;
				}
				element = element.getNext();
			}
			return false;
		}

		/// <summary>
		/// Same content test, but it stops at the given tag; the recursive call scans each nested
		/// body up to that tag.
		/// </summary>
		private bool isContentBeforeTagHelper(Element element, BaseTag tag)
		{
			while (element != null && element != tag)
			{
				if (element is ElementCellEnd)
				{
					break;
				}
				if (element is ElementText)
				{
					return true;
				}
				if (element is BaseTag && ((BaseTag)element).canTagProduceContent())
				{
					return true;
				}
				if (element is IElementBody && isContentBeforeTagHelper(((IElementBody)element).getElementBody().getFirst(), tag))
				{
					return true;
				}
				element = element.getNext();
			}
			return false;
		}

		/// <summary>
		/// Depth-first over the foreach tree; a node with no value ends that branch. Only groups
		/// with current iteration bounds are shifted, by block width for BLOCK blocks and by row
		/// span for ROW and CONTENT blocks.
		/// </summary>
		private void traverseForEachGroupsAndAdjustBounds(TreeNode node, LogicBlock block)
		{
			if (node == null)
			{
				return;
			}
			ForEachGroup group = (ForEachGroup)node.getValue();
			if (group == null)
			{
				return;
			}
			if (group.getCurrentIterationBounds() != null)
			{
				LogicGroupType type = block.getType();
				if (type == LogicGroupType.BLOCK)
				{
					adjustBoundsForBlock(group, block);
				}
				else if (type == LogicGroupType.ROW || type == LogicGroupType.CONTENT)
				{
					adjustBoundsForRow(group, block);
				}
			}
			foreach (TreeNode childNode in node.getChildren())
			{
				traverseForEachGroupsAndAdjustBounds(childNode, block);
			}
		}

		public virtual Tree getLogicGroupTree()
		{
			return logicGroupTree;
		}

		/// <summary>
		/// Depth-first over the logic tree, shifting each group that lies after the skipped block,
		/// by block width or by row span depending on the group's type.
		/// </summary>
		private void traverseLogicGroupsAndAdjustBounds(TreeNode node, LogicBlock block)
		{
			if (node == null)
			{
				return;
			}
			LogicGroup group = (LogicGroup)node.getValue();
			if (group == null)
			{
				return;
			}
			LogicGroupType type = group.getType();
			if (type == LogicGroupType.BLOCK)
			{
				adjustBoundsForBlock(group, block);
			}
			else if (type == LogicGroupType.ROW || type == LogicGroupType.CONTENT)
			{
				adjustBoundsForRow(group, block);
			}
			foreach (TreeNode childNode in node.getChildren())
			{
				traverseLogicGroupsAndAdjustBounds(childNode, block);
			}
		}

		/// <summary>
		/// Foreach groups starting at or right of the skipped block's start column, and not
		/// belonging to the block's group, move left. The offset is the block's width (endCol -
		/// startCol), plus one when the block has no content beside it. Example: block columns 2-4
		/// without padding give offset 3, and iteration columns 6-7 become 3-4. Full expansion
		/// bounds move too, and the offset is recorded on the group.
		/// </summary>
		private void adjustBoundsForBlock(ForEachGroup group, LogicBlock logicBlock)
		{
			if (group.getInitialExpansionBounds().startCol < logicBlock.getInitialBounds().startCol || logicBlock.getLogicGroup().getAllForEachGroups().contains(group))
			{
				return;
			}
			int offset = logicBlock.getCurrentBounds().endCol - logicBlock.getCurrentBounds().startCol;
			if (!logicBlock.hasContentBeforeOrAfterBlock())
			{
				offset++;
			}
			group.setInitialColumnAdjustmentFromLogic(offset);
			GroupBounds curBounds = group.getCurrentIterationBounds();
			int newStartCol = curBounds.startCol - offset;
			int newEndCol = curBounds.endCol - offset;
			int newStartRow = curBounds.startRow;
			int newEndRow = curBounds.endRow;
			group.setCurrentIterationBounds(newStartRow, newStartCol, newEndRow, newEndCol);
			GroupBounds fullBounds = group.getFullExpansionBounds();
			newStartCol = fullBounds.startCol - offset;
			newEndCol = fullBounds.endCol - offset;
			newStartRow = fullBounds.startRow;
			newEndRow = fullBounds.endRow;
			group.setFullExpansionBounds(newStartRow, newStartCol, newEndRow, newEndCol);
		}

		/// <summary>
		/// Only foreach groups starting at or below the block's start row are touched. A foreach on
		/// the block's own start row has its end rows updated by the offset, and one further down
		/// is shifted up.
		/// </summary>
		private void adjustBoundsForRow(ForEachGroup group, LogicBlock logicBlock)
		{
			if (group.getInitialExpansionBounds().startRow < logicBlock.getInitialBounds().startRow || logicBlock.getLogicGroup().getAllForEachGroups().contains(group))
			{
				return;
			}
			if (group.getInitialExpansionBounds().startRow == logicBlock.getInitialBounds().startRow)
			{
				adjustBoundsForRowGroupsSameRow(group, logicBlock);
			}
			else
			{
				adjustBoundsForRowGroupsDifferentRow(group, logicBlock);
			}
		}

		private void adjustBoundsForRowGroupsSameRow(ForEachGroup group, LogicBlock logicBlock)
		{
			if (group.getInitialExpansionBounds().startRow < logicBlock.getInitialBounds().startRow || logicBlock.getLogicGroup().getAllForEachGroups().contains(group))
			{
				return;
			}
			// The offset is the skipped block's row span. Example: rows 3-5 give 2.
			int offset = logicBlock.getCurrentBounds().endRow - logicBlock.getCurrentBounds().startRow;
			group.updateFullAndCurrentEndRowExpansionBounds(offset);
		}

		private void adjustBoundsForRowGroupsDifferentRow(ForEachGroup group, LogicBlock logicBlock)
		{
			if (group.getInitialExpansionBounds().startRow < logicBlock.getInitialBounds().startRow || logicBlock.getLogicGroup().getAllForEachGroups().contains(group))
			{
				return;
			}
			// Example: offset 2 moves iteration rows 7-8 to 5-6; full expansion bounds move by the
			// same amount.
			int offset = logicBlock.getCurrentBounds().endRow - logicBlock.getCurrentBounds().startRow;
			GroupBounds curBounds = group.getCurrentIterationBounds();
			int newStartRow = curBounds.startRow - offset;
			int newEndRow = curBounds.endRow - offset;
			int newStartCol = curBounds.startCol;
			int newEndCol = curBounds.endCol;
			group.setCurrentIterationBounds(newStartRow, newStartCol, newEndRow, newEndCol);
			GroupBounds fullBounds = group.getFullExpansionBounds();
			newStartRow = fullBounds.startRow - offset;
			newEndRow = fullBounds.endRow - offset;
			newStartCol = fullBounds.startCol;
			newEndCol = fullBounds.endCol;
			group.setFullExpansionBounds(newStartRow, newStartCol, newEndRow, newEndCol);
		}

		/// <summary>
		/// Logic groups starting at or right of the skipped block's start column, other than the
		/// one owning the block, move left by the block width. The width is plus one without
		/// padding content, as for foreach groups. Both current and initial bounds are shifted.
		/// </summary>
		private void adjustBoundsForBlock(LogicGroup group, LogicBlock logicBlock)
		{
			if (group.getInitialBounds().startCol < logicBlock.getInitialBounds().startCol || group.getLogicBlocks().contains(logicBlock))
			{
				return;
			}
			int offset = logicBlock.getCurrentBounds().endCol - logicBlock.getCurrentBounds().startCol;
			if (!logicBlock.hasContentBeforeOrAfterBlock())
			{
				offset++;
			}
			GroupBounds curBounds = group.getCurrentBounds();
			int newStartCol = curBounds.startCol - offset;
			int newEndCol = curBounds.endCol - offset;
			int newStartRow = curBounds.startRow;
			int newEndRow = curBounds.endRow;
			group.setCurrentBounds(newStartRow, newStartCol, newEndRow, newEndCol);
			GroupBounds initialBounds = group.getInitialBounds();
			newStartCol = initialBounds.startCol - offset;
			newEndCol = initialBounds.endCol - offset;
			newStartRow = initialBounds.startRow;
			newEndRow = initialBounds.endRow;
			group.setInitialBounds(newStartRow, newStartCol, newEndRow, newEndCol);
		}

		/// <summary>
		/// Logic groups starting at or below the block's start row move up by its row span.
		/// Example: offset 2 turns rows 6-9 into 4-7. An end of OUTSIDE_OF_TABLE is kept in both
		/// current and initial bounds.
		/// </summary>
		private void adjustBoundsForRow(LogicGroup group, LogicBlock logicBlock)
		{
			if (group.getInitialBounds().startRow < logicBlock.getInitialBounds().startRow)
			{
				return;
			}
			int offset = logicBlock.getCurrentBounds().endRow - logicBlock.getCurrentBounds().startRow;
			bool isFinalGroup = group.getInitialBounds().endRow == GroupBounds.OUTSIDE_OF_TABLE;
			GroupBounds curBounds = group.getCurrentBounds();
			int newStartRow = curBounds.startRow - offset;
			int newEndRow = (isFinalGroup ? GroupBounds.OUTSIDE_OF_TABLE : curBounds.endRow - offset);
			int newStartCol = curBounds.startCol;
			int newEndCol = curBounds.endCol;
			group.setCurrentBounds(newStartRow, newStartCol, newEndRow, newEndCol);
			GroupBounds initialBounds = group.getInitialBounds();
			newStartRow = initialBounds.startRow - offset;
			newEndRow = (isFinalGroup ? GroupBounds.OUTSIDE_OF_TABLE : ((initialBounds.endRow != GroupBounds.OUTSIDE_OF_TABLE) ? (initialBounds.endRow - offset) : GroupBounds.OUTSIDE_OF_TABLE));
			newStartCol = initialBounds.startCol;
			newEndCol = initialBounds.endCol;
			group.setInitialBounds(newStartRow, newStartCol, newEndRow, newEndCol);
		}

		/// <summary>
		/// These six element kinds are handled by the dedicated on* hooks, so isSkipElement leaves
		/// them alone.
		/// </summary>
		private bool isElementAlreadyChecked(Element element)
		{
			int type = element.getType();
			return type == Element.TYPE_CELL || type == Element.TYPE_PARA || type == Element.TYPE_ROW || type == Element.TYPE_ROW_END || type == Element.TYPE_CELL_END || type == Element.TYPE_PARA_END;
		}

		public virtual ElementTable getSrcTable()
		{
			return srcTable;
		}

		private LogicGroup findLogicGroupWithTag(BaseTag tag, bool isStartTag)
		{
			TreeNode root = logicGroupTree.getRoot();
			return findLogicGroupWithTagHelper(root, tag, isStartTag);
		}

		private LogicBlock findLogicBlockWithTag(BaseTag tag, bool isStartTag)
		{
			TreeNode root = logicGroupTree.getRoot();
			return findLogicBlockWithTagHelper(root, tag, isStartTag);
		}

		/// <summary>
		/// Depth-first search, skipping the placeholder root. Returns the first group whose start
		/// tag, or end tag, equals the given tag, or null.
		/// </summary>
		private LogicGroup findLogicGroupWithTagHelper(TreeNode node, BaseTag tag, bool isStartTag)
		{
			if (!((LogicGroup)node.getValue()).isTreeRoot())
			{
				LogicGroup group = (LogicGroup)node.getValue();
				if (isStartTag && group.getGroupStartTag().equals(tag))
				{
					return group;
				}
				if (!isStartTag && group.getGroupEndTag().equals(tag))
				{
					return group;
				}
			}
			java.util.Iterator iterator = node.getChildren().iterator();
			while (iterator.hasNext())
			{
				TreeNode childNode = (TreeNode)iterator.next();
				LogicGroup found = findLogicGroupWithTagHelper(childNode, tag, isStartTag);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Depth-first search through every block of every group. Returns the first block whose
		/// start tag, or end tag, equals the given tag, or null.
		/// </summary>
		private LogicBlock findLogicBlockWithTagHelper(TreeNode node, BaseTag tag, bool isStartTag)
		{
			if (!((LogicGroup)node.getValue()).isTreeRoot())
			{
				LogicGroup group = (LogicGroup)node.getValue();
				java.util.Iterator blockIter = group.getLogicBlocks().iterator();
				while (blockIter.hasNext())
				{
					LogicBlock block = (LogicBlock)blockIter.next();
					if (isStartTag && block.getBlockStartTag().equals(tag))
					{
						return block;
					}
					if (!isStartTag && block.getBlockEndTag().equals(tag))
					{
						return block;
					}
				}
			}
			java.util.Iterator iterator = node.getChildren().iterator();
			while (iterator.hasNext())
			{
				TreeNode childNode = (TreeNode)iterator.next();
				LogicBlock found = findLogicBlockWithTagHelper(childNode, tag, isStartTag);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a new list on every call, in tree order, with a group's active blocks listed
		/// before those of its nested groups.
		/// </summary>
		public virtual java.util.List getAllActiveLogicBlocks()
		{
			return getAllActiveLogicBlocksHelper(logicGroupTree.getRoot(), new ArrayList());
		}

		/// <summary>
		/// In a table means being a cell, row or table, or having an ancestor of type 15.
		/// </summary>
		private bool elementIsInTable(Element element)
		{
			element = getCheckElement(element);
			return element is ElementCell || element is ElementRow || element is ElementTable || element.getParentOfType(15) != null;
		}

		private Element getCheckElement(Element element)
		{
			if (element is ElementPsuedoEnd)
			{
				return ((ElementPsuedoEnd)element).getStartElement();
			}
			return element;
		}

		/// <summary>
		/// A table counts as row 0; elements other than cells, rows and tables use their enclosing
		/// row.
		/// </summary>
		private int getElementRowIndex(Element element)
		{
			if (element is ElementCell)
			{
				return ((ElementCell)element).getRow().getRowIndex();
			}
			if (element is ElementRow)
			{
				return ((ElementRow)element).getRowIndex();
			}
			if (element is ElementTable)
			{
				return 0;
			}
			return ((ElementRow)element.getParentOfType(16)).getRowIndex();
		}

		/// <summary>
		/// Tables and rows count as column 0; other elements use their enclosing cell.
		/// </summary>
		private int getElementColumnIndex(Element element)
		{
			if (element is ElementTable || element is ElementRow)
			{
				return 0;
			}
			if (element is ElementCell)
			{
				return ((ElementCell)element).getColumnIndex();
			}
			return ((ElementCell)element.getParentOfType(2)).getColumnIndex();
		}

		/// <summary>
		/// A table is nested when it has an ancestor table; any other element is nested when its
		/// enclosing table has one.
		/// </summary>
		private bool isInNestedTable(Element element)
		{
			if (element is ElementTable)
			{
				return element.getParentOfType(15) != null;
			}
			ElementTable table = (ElementTable)element.getParentOfType(15);
			return table != null && table.getParentOfType(15) != null;
		}

		private ElementTable getNestedTable(Element element)
		{
			if (element is ElementTable)
			{
				return (ElementTable)element;
			}
			return (ElementTable)element.getParentOfType(15);
		}

		private java.util.List getAllActiveLogicBlocksHelper(TreeNode node, java.util.List activeBlocks)
		{
			java.util.Iterator iterator = node.getChildren().iterator();
			while (iterator.hasNext())
			{
				TreeNode childNode = (TreeNode)iterator.next();
				LogicGroup group = (LogicGroup)childNode.getValue();
				java.util.Iterator blockIter = group.getLogicBlocks().iterator();
				while (blockIter.hasNext())
				{
					LogicBlock block = (LogicBlock)blockIter.next();
					if (block.isActive())
					{
						activeBlocks.add(block);
					}
				}
				getAllActiveLogicBlocksHelper(childNode, activeBlocks);
			}
			return activeBlocks;
		}

		/// <summary>
		/// True when a CONTENT block ending inside the table covers whole rows. It must start at a
		/// row start (spanning several rows, or column 0 with nothing before the start tag). It
		/// must also end at a row end (the end tag's row is before the block's end row, or the end
		/// column is the row's last cell with nothing after it). Example: block (2,0)-(2,3) in a
		/// 4-cell row with no surrounding content gives true, so onEndIf deletes the row.
		/// </summary>
		private bool checkIfContentAndExtendsRow(LogicBlock block)
		{
			if (block.getType() != LogicGroupType.CONTENT)
			{
				return false;
			}
			if (block.getInitialBounds().endRow == LogicBounds.OUTSIDE_OF_TABLE)
			{
				return false;
			}
			ElementRow row = (ElementRow)block.getBlockEndTag().getParentOfType(16);
			int rowIndex = row.getRowIndex();
			bool coversRowStart = !block.getInitialBounds().isSameRow() || (block.getInitialBounds().startCol == 0 && !block.hasContentBeforeStart());
			bool coversRowEnd = rowIndex < block.getInitialBounds().endRow || (row.getIndex(block.getInitialBounds().endCol) == row.getNumCells() - 1 && !block.hasContentAfterEnd());
			if (coversRowStart)
			{
				if (coversRowEnd)
				{
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Marks the current destination row for forced deletion and queues it for removal.
		/// </summary>
		private void forceDeleteCurrentRow()
		{
			ElementRow row = bodyStateHandler.currentDestRow();
			row.setForceDelete(true);
			ctx.pendingRemoval(row);
		}

		/// <summary>
		/// Runs only when the ELSE block of a BLOCK group is written and has child foreach groups.
		/// Those groups move left by the column distance from the IF block to the ELSE block.
		/// Example: IF at column 1 and ELSE at column 4 give offset 3, so iteration columns 5-6
		/// become initial columns 2-3.
		/// </summary>
		private void updateChildForEachGroupBounds(bool evaluationResult, LogicBlock ifBlock, LogicBlock elseBlock)
		{
			if (!evaluationResult || elseBlock.getChildForEachGroups().isEmpty() || elseBlock.getType() != LogicGroupType.BLOCK)
			{
				return;
			}
			int currentColOffset = elseBlock.getInitialBounds().startCol - ifBlock.getInitialBounds().startCol;
			java.util.Iterator iterator = elseBlock.getChildForEachGroups().iterator();
			while (iterator.hasNext())
			{
				ForEachGroup group = (ForEachGroup)iterator.next();
				GroupBounds initBounds = group.getCurrentIterationBounds();
				group.setInitialColumnAdjustmentFromLogic(currentColOffset);
				group.setInitialIterationBounds(initBounds.startRow, initBounds.startCol - currentColOffset, initBounds.endRow, initBounds.endCol - currentColOffset);
			}
		}

		/// <summary>
		/// When an inactive ELSE block spans several rows and the destination cell stayed empty, a
		/// horizontal merge copied from the ELSE cell is reset to one column.
		/// </summary>
		private void resetCellHorzMergeIfNecessary(ElseTag elseTag, LogicBlock elseBlock)
		{
			if (elseBlock.getInitialBounds().startRow == elseBlock.getInitialBounds().endRow)
			{
				return;
			}
			ElementCell cell = (ElementCell)elseTag.getParentOfType(2);
			if (cell == null)
			{
				return;
			}
			if (!bodyStateHandler.currentDestCell().isEmpty(true))
			{
				return;
			}
			if (cell.isHorzMerged())
			{
				bodyStateHandler.currentDestCell().setNumHorzMerge(1);
			}
		}

		/// <summary>
		/// A BLOCK group under a COLUMN foreach shrinks the foreach's end column by the block's
		/// width (plus one without padding content). Example: block columns 2-3 without padding
		/// give width 2, so a full end column of 8 becomes 6.
		/// </summary>
		private void adjustParentForeachGroupBounds(LogicGroup group, LogicBlock block)
		{
			if (group.getType() == LogicGroupType.BLOCK && group.getParentForeachGroup() != null)
			{
				ForEachGroup parentGroup = group.getParentForeachGroup();
				if (parentGroup.getType() == ForEachGroupType.COLUMN)
				{
					int padding = block.hasContentBeforeOrAfterBlock() ? 0 : 1;
					int blockWidth = block.getInitialBounds().endCol - block.getInitialBounds().startCol + padding;
					parentGroup.updateFullAndCurrentExpansionBounds(parentGroup.getFullExpansionBounds().endRow, parentGroup.getFullExpansionBounds().endCol - blockWidth);
				}
			}
		}

		/// <summary>
		/// Without a foreach expansion handler nothing is shifted, not even the logic groups.
		/// Otherwise the foreach groups are shifted first, then the current logic handler's groups.
		/// </summary>
		private void adjustGroupBounds(LogicBlock block)
		{
			if (ctx.getCurrentTableForEachExpansionHandler() == null)
			{
				return;
			}
			traverseForEachGroupsAndAdjustBounds(ctx.getCurrentTableForEachExpansionHandler().getForEachGroupTree().getRoot(), block);
			traverseLogicGroupsAndAdjustBounds(ctx.getCurrentLogicHandler().getLogicGroupTree().getRoot(), block);
		}

		public virtual void setActiveLogicGroup(LogicGroup group)
		{
			group.setActive(true);
		}

		public virtual void setActiveLogicBlock(LogicBlock block, bool evalResult)
		{
			block.setActive(true);
			block.setEvaluationResult(evalResult);
		}

		/// <summary>
		/// Searches only the blocks stored on the tree root's group, not those of nested groups.
		/// </summary>
		public virtual LogicBlock determineCurrentLogicBlock(ElementCell srcCell)
		{
			java.util.List blocks = ((LogicGroup)logicGroupTree.getRoot().getValue()).getLogicBlocks();
			foreach (LogicBlock block in blocks)
			{
				if (block.containsCell(srcCell))
				{
					return block;
				}
			}
			return null;
		}

		/// <summary>
		/// Activates the group and its IF block with the evaluation result. CONTENT groups mark the
		/// destination table, and a false result makes the current destination row jagged. If the
		/// block that will be dropped is a BLOCK block, later groups are shifted to close the gap.
		/// On a false result every child foreach group of the IF block is marked finished.
		/// </summary>
		public virtual void onIf(IfTag tag, LogicGroup group, bool evalResult)
		{
			int activeLogicGroup = (evalResult ? 1 : 0);
			if (group.getType() == LogicGroupType.CONTENT)
			{
				bodyStateHandler.currentDestTable().setContainedContentLogicTag(true);
				if (activeLogicGroup == 0)
				{
					bodyStateHandler.currentDestRow().setForceJaggedRowBehavior(true);
				}
			}
			LogicBlock block = getLogicBlockWithStartTag(tag);
			adjustParentForeachGroupBounds(group, block);
			// If the start block will be processed, the end block is the one that may be dropped;
			// otherwise the start block is.
			LogicBlock relevantBlock = (group.getStartLogicBlock().shouldProcess() ? group.getEndLogicBlock() : group.getStartLogicBlock());
			if (!relevantBlock.shouldProcess() && relevantBlock.getType() == LogicGroupType.BLOCK)
			{
				adjustGroupBounds(relevantBlock);
			}
			setActiveLogicGroup(group);
			setActiveLogicBlock(block, activeLogicGroup != 0);
			if (activeLogicGroup != 0)
			{
				return;
			}
			java.util.Iterator iterator = block.getChildForEachGroups().iterator();
			while (iterator.hasNext())
			{
				ForEachGroup forEachGroup = (ForEachGroup)iterator.next();
				forEachGroup.setIsFinished(true);
			}
		}

		public virtual bool allGroupsFinished()
		{
			TreeNode root = logicGroupTree.getRoot();
			return allGroupsFinishedHelper(root);
		}

		/// <summary>
		/// Works on the block the ELSE ends, which is the IF branch; if it is inactive, nothing
		/// happens. Non-BLOCK IF blocks are finished here, while BLOCK ones stay active until the
		/// group ends. The ELSE block is active exactly when the IF block is not processed.
		/// </summary>
		public virtual void onElse(ElseTag tag)
		{
			LogicBlock ifBlock = getLogicBlockWithEndTag(tag);
			if (!ifBlock.isActive())
			{
				return;
			}
			if (ifBlock.getType() != LogicGroupType.BLOCK)
			{
				finishLogicBlock(ifBlock);
			}
			bool elseActive = !ifBlock.shouldProcess();
			LogicBlock elseBlock = getLogicBlockWithStartTag(tag);
			setActiveLogicBlock(elseBlock, elseActive);
			updateChildForEachGroupBounds(elseActive, ifBlock, elseBlock);
			if (!elseActive)
			{
				resetCellHorzMergeIfNecessary(tag, elseBlock);
			}
		}

		/// <summary>
		/// Finishes the previous CASE block and records a true hit on the group if it evaluated
		/// true, which makes isSkipElement drop all later CASE bodies. Then it activates the new
		/// CASE block with evalResult and returns it.
		/// </summary>
		public virtual LogicBlock onCase(CaseTag tag, bool evalResult)
		{
			int activeLogicBlock = (evalResult ? 1 : 0);
			LogicBlock caseBlock = getLogicBlockWithEndTag(tag);
			LogicGroup group = caseBlock.getLogicGroup();
			finishLogicBlock(caseBlock);
			if (caseBlock.getEvaluationResult())
			{
				group.setTrueCasesHit(true);
			}
			LogicBlock currentCaseBlock = getLogicBlockWithStartTag(tag);
			setActiveLogicBlock(currentCaseBlock, activeLogicBlock != 0);
			return currentCaseBlock;
		}

		/// <summary>
		/// Returns null and does nothing for an unknown or inactive group. A dropped ROW or CONTENT
		/// block shifts later groups. When the final block is active, not processed, and either ROW
		/// or a CONTENT block covering whole rows, the current destination row is deleted and the
		/// block end is delayed. For ROW the group is returned unfinished, and onRowEnd finishes
		/// it.
		/// </summary>
		public virtual LogicGroup onEndIf(EndIfTag tag)
		{
			LogicGroup group = getLogicGroupWithEndTag(tag);
			LogicBlock endIfBlock = getLogicBlockWithEndTag(tag);
			if (group == null || !group.isActive())
			{
				return null;
			}
			LogicBlock blockToCheck = (group.getStartLogicBlock().shouldProcess() ? group.getEndLogicBlock() : group.getStartLogicBlock());
			if (!blockToCheck.shouldProcess() && (blockToCheck.getType() == LogicGroupType.ROW || blockToCheck.getType() == LogicGroupType.CONTENT))
			{
				adjustGroupBounds(blockToCheck);
			}
			if (endIfBlock.isActive() && (endIfBlock.getType() == LogicGroupType.ROW || checkIfContentAndExtendsRow(endIfBlock)) && !endIfBlock.shouldProcess())
			{
				forceDeleteCurrentRow();
				ctx.setDelayEndLogicBlockTillRowEnd(endIfBlock, true);
				if (endIfBlock.getType() == LogicGroupType.ROW)
				{
					return group;
				}
			}
			finishLogicGroup(group);
			return group;
		}

		/// <summary>
		/// Finishes the SWITCH group without any activity check.
		/// </summary>
		public virtual LogicGroup onEndSwitch(EndSwitchTag tag)
		{
			LogicGroup group = getLogicGroupWithEndTag(tag);
			finishLogicGroup(group);
			return group;
		}

		/// <summary>
		/// Deactivates the block and finishes every group nested in it. Together with
		/// finishLogicGroup this closes a whole subtree in one call.
		/// </summary>
		public virtual void finishLogicBlock(LogicBlock block)
		{
			block.setActive(false);
			java.util.Iterator iterator = block.getChildLogicGroups().iterator();
			while (iterator.hasNext())
			{
				LogicGroup group = (LogicGroup)iterator.next();
				finishLogicGroup(group);
			}
		}

		/// <summary>
		/// Marks the group inactive and finished, then finishes each of its blocks, which in turn
		/// finishes their nested groups.
		/// </summary>
		public virtual void finishLogicGroup(LogicGroup group)
		{
			group.setActive(false);
			group.setFinished(true);
			java.util.Iterator iterator = group.getLogicBlocks().iterator();
			while (iterator.hasNext())
			{
				LogicBlock block = (LogicBlock)iterator.next();
				finishLogicBlock(block);
			}
		}

		public virtual LogicGroup getLogicGroupWithStartTag(BaseTag startTag)
		{
			return findLogicGroupWithTag(startTag, isStartTag: true);
		}

		public virtual LogicBlock getLogicBlockWithStartTag(BaseTag startTag)
		{
			return findLogicBlockWithTag(startTag, isStartTag: true);
		}

		public virtual LogicGroup getLogicGroupWithEndTag(BaseTag endTag)
		{
			return findLogicGroupWithTag(endTag, isStartTag: false);
		}

		public virtual LogicBlock getLogicBlockWithEndTag(BaseTag endTag)
		{
			return findLogicBlockWithTag(endTag, isStartTag: false);
		}

		/// <summary>
		/// True only when the cell holds exactly one start tag and that tag equals the given one.
		/// </summary>
		private bool checkIfSameStartTag(ElementCell cell, BaseTag tag)
		{
			java.util.List allTags = cell.getAllTagsOfType(START_LOGIC_GROUP_TAG_TYPES);
			if (allTags.size() == 1)
			{
				if (object.Equals(allTags.get(0), tag))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		private static bool isFinishedColumnExpandGroup(ForEachGroup group)
		{
			return group.getType() == ForEachGroupType.COLUMN && group.isFinished();
		}

		private static bool hasGroupStartTag(BaseTag tag, LogicGroup group)
		{
			return group.getGroupStartTag().equals(tag);
		}

		/// <summary>
		/// Entries come from currentStartLogicTags; false means the start tag's group has not found
		/// its end yet.
		/// </summary>
		private static bool isUnfinishedStartTag(java.util.Map.Entry entry)
		{
			return !((java.lang.Boolean)entry.getValue()).booleanValue();
		}

		/// <summary>
		/// Result of handling a middle or end tag. endTagPos is set only when a group end tag
		/// closed the group, and createdBlock is true whenever a block was finalized.
		/// </summary>
		internal class EndTagPositionReturn : java.lang.Object
		{
			private EndTagPosition endTagPos;

			private bool createdBlock;

			internal EndTagPositionReturn(EndTagPosition endTagPos, bool createdBlock)
			{
				this.endTagPos = endTagPos;
				this.createdBlock = createdBlock;
			}

			public virtual EndTagPosition getEndTagPos()
			{
				return endTagPos;
			}

			public virtual bool isCreatedBlock()
			{
				return createdBlock;
			}
		}

		/// <summary>
		/// Lets resetBounds write shifted bounds into either a group or a block.
		/// </summary>
		internal interface BoundsSetter
		{
			void set(int startRow, int startCol, int endRow, int endCol);
		}

		/// <summary>
		/// Stream filter for COLUMN foreach groups that are finished, used by onCellEnd.
		/// </summary>
		private sealed class FinishedColumnExpandPredicate : Predicate
		{
			public bool test(object obj)
			{
				return isFinishedColumnExpandGroup((ForEachGroup)obj);
			}

			public Predicate and(Predicate other)
			{
				return Predicate.__DefaultMethods.and(this, other);
			}

			public Predicate negate()
			{
				return Predicate.__DefaultMethods.negate(this);
			}

			public Predicate or(Predicate other)
			{
				return Predicate.__DefaultMethods.or(this, other);
			}
		}

		/// <summary>
		/// Sort key for getCurrentLogicBlock; the comparator is reversed so deeper blocks come
		/// first.
		/// </summary>
		private sealed class LogicBlockLevelFunction : ToIntFunction
		{
			public int applyAsInt(object obj)
			{
				return ((LogicBlock)obj).getLevel();
			}
		}

		/// <summary>
		/// Matches a group whose start tag equals the captured tag; used to avoid building a group
		/// twice.
		/// </summary>
		private sealed class GroupStartTagPredicate : Predicate
		{
			private readonly BaseTag tag;

			internal GroupStartTagPredicate(BaseTag tag)
			{
				this.tag = tag;
			}

			public bool test(object obj)
			{
				return hasGroupStartTag(tag, (LogicGroup)obj);
			}

			public Predicate and(Predicate other)
			{
				return Predicate.__DefaultMethods.and(this, other);
			}

			public Predicate negate()
			{
				return Predicate.__DefaultMethods.negate(this);
			}

			public Predicate or(Predicate other)
			{
				return Predicate.__DefaultMethods.or(this, other);
			}
		}

		/// <summary>
		/// Keeps map entries whose start tag is still unfinished.
		/// </summary>
		private sealed class UnfinishedStartTagPredicate : Predicate
		{
			public bool test(object obj)
			{
				return isUnfinishedStartTag((java.util.Map.Entry)obj);
			}

			public Predicate and(Predicate other)
			{
				return Predicate.__DefaultMethods.and(this, other);
			}

			public Predicate negate()
			{
				return Predicate.__DefaultMethods.negate(this);
			}

			public Predicate or(Predicate other)
			{
				return Predicate.__DefaultMethods.or(this, other);
			}
		}

		/// <summary>
		/// Writes only the group's current bounds; initial bounds stay as the template positions.
		/// </summary>
		private sealed class GroupCurrentBoundsSetter : BoundsSetter
		{
			private readonly LogicGroup group;

			internal GroupCurrentBoundsSetter(LogicGroup group)
			{
				this.group = group;
			}

			public void set(int startRow, int startCol, int endRow, int endCol)
			{
				group.setCurrentBounds(startRow, startCol, endRow, endCol);
			}
		}

		/// <summary>
		/// Writes only the block's current bounds.
		/// </summary>
		private sealed class BlockCurrentBoundsSetter : BoundsSetter
		{
			private readonly LogicBlock block;

			internal BlockCurrentBoundsSetter(LogicBlock block)
			{
				this.block = block;
			}

			public void set(int startRow, int startCol, int endRow, int endCol)
			{
				block.setCurrentBounds(startRow, startCol, endRow, endCol);
			}
		}
	}
}
