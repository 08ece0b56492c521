/*
 * Holds the nested helper types that XmlSubNodeVisitor uses while walking report XML: a small
 * tag-start holder, the vertical-merge bookkeeping for table cells, and two predicates over tags
 * and tag states. VertMergeInfo keeps state across calls for one table. skippingCell records cells
 * dropped from output, updateFirstVertMerge reattaches later merged cells to a replacement first
 * cell, and clearCell forgets a pending entry. processEndOfTable then rebuilds the merge links of
 * the finished table, column by column, using VertMergeCellInfo slots. The enclosing visitor
 * reaches the private members only through static forwarding helpers.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;
using java.util.stream;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.report;
using net.obteren.report.data;
using net.obteren.tags;
using net.obteren.xmlreport.xsnv;




namespace net.obteren.xmlreport
{
	public partial class XmlSubNodeVisitor
	{
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal partial class TagStart : Object
		{
			[LineNumberTable(new byte[]
			{
				172,
				19,
				104,
				103
			}), MethodImpl(MethodImplOptions.NoInlining)]
			private TagStart()
			{
				// Both references start out null.
				this.topPara = null;
				this.topChar = null;
			}

			/// <summary>
			/// Entry point for the enclosing class; the marker argument is ignored and the work is
			/// done by the private constructor.
			/// </summary>
			[ModifiersAttribute(Modifiers.Synthetic), LineNumberTable(3205), MethodImpl(MethodImplOptions.NoInlining)]
			internal TagStart(XmlSubNodeVisitor.AccessMarker supercall) : this()
			{
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal partial class VertMergeCellInfo : Object
		{
			/// <summary>
			/// Row index at which the run tracked by this slot began.
			/// </summary>
			internal int firstVertRowIndex;

			/// <summary>
			/// Tracks one column slot during processEndOfTable: the first cell of the open vertical
			/// run, or null when no run is open.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				208,
				32,
				127,
				104,
				103,
				103
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public VertMergeCellInfo(ElementCell firstVertParent, int firstVertRowIndex)
			{
				this.firstVertParent = firstVertParent;
				this.firstVertRowIndex = firstVertRowIndex;
			}

			/// <summary>
			/// True while a run is open in this slot.
			/// </summary>
			public virtual bool hasParent()
			{
				return this.firstVertParent != null;
			}

			/// <summary>
			/// Closes the open run. A first cell that ended with fewer than two rows is not really
			/// merged, so it is unmarked: one left at count 1 because the next row held a plain
			/// cell reverts, while one at count 2 stays merged. The slot is emptied either way, so
			/// a second call does nothing.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				208,
				32,
				140,
				118,
				107,
				103
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void endMerge()
			{
				if (this.firstVertParent != null && this.firstVertParent.getNumVertMerged() < 2)
				{
					this.firstVertParent.setNotVertMerged();
				}
				this.firstVertParent = null;
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal partial class VertMergeInfo : Object
		{
			/// <summary>
			/// First cells keyed by reference id; skippingCell looks up a skipped continuation's
			/// parent here to lower its row count. As a java.util.Hashtable it rejects null keys
			/// and values.
			/// </summary>
			[Signature("Ljava/util/Map<Ljava/lang/Integer;Lnet/obteren/document/element/table/ElementCell;>;")]
			private Map vertCellParents;

			/// <summary>
			/// Pending entries for skipped first cells. A null value means no replacement first
			/// cell has been picked yet, which needs HashMap because it allows null values.
			/// </summary>
			[Signature("Ljava/util/Map<Ljava/lang/Integer;Lnet/obteren/document/element/table/ElementCell;>;")]
			private Map removedFirstVertMerge;

			/// <summary>
			/// Turned on by any skipped cell; the enclosing visitor reads and resets it through the
			/// static accessors.
			/// </summary>
			private bool noVertMergeRowOn;

			[ModifiersAttribute(Modifiers.Synthetic), LineNumberTable(8269), MethodImpl(MethodImplOptions.NoInlining)]
			internal VertMergeInfo(XmlSubNodeVisitor.AccessMarker supercall) : this()
			{
			}

			/// <summary>
			/// These static helpers let the enclosing visitor reach private members; each one only
			/// passes its arguments through.
			/// </summary>
			[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(8269), MethodImpl(MethodImplOptions.NoInlining)]
			internal static void callProcessEndOfTable(XmlSubNodeVisitor.VertMergeInfo _this, ElementTable table)
			{
				_this.processEndOfTable(table);
			}

			/// <summary>
			/// Returns the assigned value so the call can be used as an expression.
			/// </summary>
			[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(8269)]
			internal static bool setNoVertMergeRowOn(XmlSubNodeVisitor.VertMergeInfo _this, bool value)
			{
				_this.noVertMergeRowOn = value;
				return value;
			}

			[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(8269), MethodImpl(MethodImplOptions.NoInlining)]
			internal static void callClearCell(XmlSubNodeVisitor.VertMergeInfo _this, ElementCell cell)
			{
				_this.clearCell(cell);
			}

			[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(8269)]
			internal static bool isNoVertMergeRowOn(XmlSubNodeVisitor.VertMergeInfo _this)
			{
				return _this.noVertMergeRowOn;
			}

			[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(8269), MethodImpl(MethodImplOptions.NoInlining)]
			internal static void callSkippingCell(XmlSubNodeVisitor.VertMergeInfo _this, ElementCell cell)
			{
				_this.skippingCell(cell);
			}

			[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(8269), MethodImpl(MethodImplOptions.NoInlining)]
			internal static void callUpdateFirstVertMerge(XmlSubNodeVisitor.VertMergeInfo _this, int cellIndex, ElementCell cell)
			{
				_this.updateFirstVertMerge(cellIndex, cell);
			}

			[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(8269)]
			internal static Map getVertCellParents(XmlSubNodeVisitor.VertMergeInfo _this)
			{
				return _this.vertCellParents;
			}

			/// <summary>
			/// Reattaches a continuation cell whose first cell was skipped. Cells that are not
			/// continuations, or whose index has no pending entry, are left alone. For a null
			/// entry, the first continuation seen becomes the new first cell and is stored. Later
			/// continuations point to it and add one to its row count.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				208,
				32,
				35,
				123,
				129,
				119,
				99,
				115,
				104,
				193,
				135,
				112
			}), MethodImpl(MethodImplOptions.NoInlining)]
			private void updateFirstVertMerge(int cellIndex, ElementCell cell)
			{
				if (!cell.isChildVertMerged() || !this.removedFirstVertMerge.containsKey(Integer.valueOf(cellIndex)))
				{
					return;
				}
				ElementCell elementCell = (ElementCell)this.removedFirstVertMerge.get(Integer.valueOf(cellIndex));
				if (elementCell == null)
				{
					this.removedFirstVertMerge.put(Integer.valueOf(cellIndex), cell);
					cell.setFirstVertMerged();
					return;
				}
				cell.setVertMergeParent(elementCell);
				elementCell.setNumVertMerged(elementCell.getNumVertMerged() + 1);
			}

			/// <summary>
			/// Any skip turns noVertMergeRowOn on, even for a cell that is not in a merge. A
			/// skipped first cell leaves a null placeholder keyed by its reference id, while
			/// updateFirstVertMerge looks entries up by the index it is given. A skipped
			/// continuation lowers its first cell's row count by one.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				208,
				32,
				5,
				135,
				104,
				161,
				104,
				120,
				193,
				127,
				2,
				131,
				112,
				103
			}), MethodImpl(MethodImplOptions.NoInlining)]
			private void skippingCell(ElementCell cell)
			{
				this.noVertMergeRowOn = true;
				if (!cell.isVertMerged())
				{
					return;
				}
				if (cell.isFirstVertMerged())
				{
					this.removedFirstVertMerge.put(Integer.valueOf(cell.getReferenceId()), null);
					return;
				}
				ElementCell elementCell = (ElementCell)this.vertCellParents.get(Integer.valueOf(cell.getVertMergeParent().getReferenceId()));
				if (elementCell != null)
				{
					elementCell.setNumVertMerged(elementCell.getNumVertMerged() - 1);
					return;
				}
				TRAP.trap();
			}

			/// <summary>
			/// Drops any pending entry keyed by this cell's reference id; an absent key is ignored.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				208,
				32,
				58,
				119
			}), MethodImpl(MethodImplOptions.NoInlining)]
			private void clearCell(ElementCell cell)
			{
				this.removedFirstVertMerge.remove(Integer.valueOf(cell.getReferenceId()));
			}

			/// <summary>
			/// Slots are sized from row 0 and grow when a row reaches further right. Each row's
			/// column position starts at its cellsBefore value and advances by each cell's
			/// horizontal span, so a cell spanning 2 at column 1 places the next cell at column 3.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				208,
				32,
				68,
				104,
				193,
				183,
				110,
				104,
				108,
				112,
				170,
				117,
				46,
				168,
				142,
				140,
				126,
				110,
				188,
				103,
				103,
				210,
				105,
				103,
				104,
				178,
				167,
				110,
				52,
				136,
				234,
				31,
				235,
				61,
				233,
				106,
				127,
				0,
				105
			}), MethodImpl(MethodImplOptions.NoInlining)]
			private void processEndOfTable(ElementTable table)
			{
				// An empty table has nothing to link, and row 0 is needed for the initial
				// capacity.
				if (table.getNumRows() == 0)
				{
					return;
				}
				List list = new ArrayList(table.getRow(0).getNumCells());
				for (int i = 0; i < table.getNumRows(); i++)
				{
					ElementRow row = table.getRow(i);
					int column = row.getProps().getCellsBefore();
					for (int j = 0; j < row.getNumCells(); j++)
					{
						ElementCell cell = row.getCell(j);
						// Pads with empty slots so that every column this cell covers has one.
						for (int size = list.size(); size < column + cell.getNumHorzMerge(); size++)
						{
							list.add(new VertMergeCellInfo(null, 0));
						}
						VertMergeCellInfo vertMergeCellInfo = (VertMergeCellInfo)list.get(column);
						if (cell.isChildVertMerged())
						{
							// A continuation joins the open run only if that run's first cell
							// spans the same number of columns. Otherwise it starts a new run as
							// its own first cell.
							if (vertMergeCellInfo.hasParent() && vertMergeCellInfo.firstVertParent.getNumHorzMerge() == cell.getNumHorzMerge())
							{
								cell.setVertMergeParent(vertMergeCellInfo.firstVertParent);
								vertMergeCellInfo.firstVertParent.setNumVertMerged(vertMergeCellInfo.firstVertParent.getNumVertMerged() + 1);
							}
							else
							{
								vertMergeCellInfo.endMerge();
								cell.setFirstVertMerged();
								list.set(column, new VertMergeCellInfo(cell, i));
							}
						}
						else if (cell.isFirstVertMerged())
						{
							vertMergeCellInfo.endMerge();
							// An explicit first cell starts at one row; continuations raise the
							// count, and endMerge unmarks the cell if the count stays at one.
							cell.setNumVertMerged(1);
							list.set(column, new VertMergeCellInfo(cell, i));
						}
						else
						{
							vertMergeCellInfo.endMerge();
						}
						// Columns covered to the right of the cell's left edge cannot continue a
						// run, so their slots are closed.
						for (int k = 1; k < cell.getNumHorzMerge(); k++)
						{
							((VertMergeCellInfo)list.get(column + k)).endMerge();
						}
						column += cell.getNumHorzMerge();
					}
				}
				// Runs still open after the last row are closed here, so first cells with a single
				// row are unmarked too.
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					VertMergeCellInfo vertMergeCellInfo2 = (VertMergeCellInfo)iterator.next();
					vertMergeCellInfo2.endMerge();
				}
			}

			[LineNumberTable(new byte[]
			{
				191,
				219,
				232,
				70,
				235,
				84
			}), MethodImpl(MethodImplOptions.NoInlining)]
			private VertMergeInfo()
			{
				this.vertCellParents = new Hashtable();
				this.removedFirstVertMerge = new HashMap();
			}
		}

        /// <summary>
        /// Matches TagState objects against a fixed tag through isStateOfTag; and, negate and or
        /// delegate to the Predicate interface's default implementations.
        /// </summary>
        [SpecialName]
        private sealed class StateOfTagPredicate : Predicate
        {
            private readonly BaseTag tag;

            internal StateOfTagPredicate(BaseTag targetTag)
            {
                this.tag = targetTag;
            }

            public bool test(object tagState)
            {
                // Any argument that is not a TagState fails the cast.
                return XmlSubNodeVisitor.isStateOfTag(this.tag, (TagState)tagState);
            }

            [SpecialName]
            public Predicate and(Predicate predicate)
            {
                return Predicate.__n25bf7eae7cd432260432898c((Predicate)(object)this, predicate);
            }

            [SpecialName]
            public Predicate negate()
            {
                return Predicate.__nb80c15481f5b7b3aabb3d495((Predicate)(object)this);
            }
            [SpecialName]
            public Predicate or(Predicate predicate)
            {
                return Predicate.__n5ac97d0c1e6e613eb5ff74ff((Predicate)(object)this, predicate);
            }
        }

        /// <summary>
        /// Matches candidate BaseTag objects against a fixed element through isTagOfElement;
        /// composition works as in StateOfTagPredicate.
        /// </summary>
        [SpecialName]
        private sealed class TagOfElementPredicate : object, Predicate
        {
            private readonly Element element;

            internal TagOfElementPredicate(Element targetElement)
            {
                this.element = targetElement;
            }

            public bool test(object candidateTag)
            {
                return XmlSubNodeVisitor.isTagOfElement(this.element, (BaseTag)candidateTag);
            }

            [SpecialName]
            public Predicate and(Predicate predicate)
            {
                return Predicate.__n25bf7eae7cd432260432898c((Predicate)(object)this, predicate);
            }

            [SpecialName]
            public Predicate negate()
            {
                return Predicate.__nb80c15481f5b7b3aabb3d495((Predicate)(object)this);
            }

            [SpecialName]
            public Predicate or(Predicate predicate)
            {
                return Predicate.__n5ac97d0c1e6e613eb5ff74ff((Predicate)(object)this, predicate);
            }
        }
    }
}
