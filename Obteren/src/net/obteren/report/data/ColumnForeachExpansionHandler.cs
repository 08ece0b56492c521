/*
 * Tracks how many extra columns column-order foreach tags have inserted into a table, so later
 * cells can be offset by that amount. addColumnExpansion records each expansion in a map sorted by
 * source row and then column. getNumColumnsExpandedAtLoc scans those records for ones at or above
 * a cell's row and left of its column, and its tag overload caches that result per ForEachTag.
 * newRowForeachIteration drops records and cached offsets that a new row iteration makes stale and
 * clears end-tag completion flags. beginTable resets all three structures so one handler can serve
 * successive tables.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.function;
using net.obteren.tags;

namespace net.obteren.report.data
{
	/// <summary>
	/// One recorded expansion, used as a map key. Within the map only srcStartRow and srcStartCol
	/// decide which key is which.
	/// </summary>
	[IKVM.Attributes.SourceFile("ColumnForeachExpansionHandler.java")]
	internal class ColumnExpansionNode : java.lang.Object
	{
		public int srcStartRow;

		public int srcStartCol;

		/// <summary>
		/// Set by addColumnExpansion to srcCol + colOffset - 1, floored at 0.
		/// </summary>
		public int adjustedStartCol;

		[LineNumberTable(new byte[] { 159, 169, 104, 103, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColumnExpansionNode(int srcStartRow, int srcStartCol, int adjustedStartCol)
		{
			this.srcStartRow = srcStartRow;
			this.srcStartCol = srcStartCol;
			this.adjustedStartCol = adjustedStartCol;
		}
	}

	/// <summary>
	/// Orders nodes ascending by source row, then by source column. Nodes at the same cell compare
	/// equal, so the TreeMap holds one entry per source cell.
	/// </summary>
	[IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/util/Comparator<Lnet/obteren/report/data/ColumnExpansionNode;>;")]
	[IKVM.Attributes.SourceFile("ColumnForeachExpansionHandler.java")]
	internal class ColumnExpansionNodeComparitor : java.lang.Object, java.util.Comparator
	{
		[LineNumberTable(40)]
		public virtual int compare(ColumnExpansionNode left, ColumnExpansionNode right)
		{
			return ((left.srcStartRow != right.srcStartRow) ? (left.srcStartRow - right.srcStartRow) : (left.srcStartCol - right.srcStartCol));
		}

		[LineNumberTable(37)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ColumnExpansionNodeComparitor()
		{
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable(37)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object left, object right)
		{
			// Casts and forwards; any argument that is not a ColumnExpansionNode throws
			// InvalidCastException.
			return compare((ColumnExpansionNode)left, (ColumnExpansionNode)right);
		}

		/// <summary>
		/// This and the following members delegate to Comparator's default implementations.
		/// </summary>
		public virtual Comparator thenComparing(Comparator other)
		{
			return Comparator.__DefaultMethods.thenComparing(this, other);
		}

		public virtual Comparator reversed()
		{
			return Comparator.__DefaultMethods.reversed(this);
		}

		public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
		{
			return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
		}

		public virtual Comparator thenComparing(Function keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
		}

		public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
		}

		public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
		}

		public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
		}

		/// <summary>
		/// Equality is object identity.
		/// </summary>
		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	public class ColumnForeachExpansionHandler : java.lang.Object
	{
		/// <summary>
		/// Expansion records mapped to the number of columns each expansion added.
		/// </summary>
		[IKVM.Attributes.Signature("Ljava/util/SortedMap<Lnet/obteren/report/data/ColumnExpansionNode;Ljava/lang/Integer;>;")]
		private SortedMap columnExpansionMap;

		/// <summary>
		/// Per-tag offsets, computed once and reused until newRowForeachIteration evicts them.
		/// </summary>
		[IKVM.Attributes.Signature("Ljava/util/Map<Lnet/obteren/tags/ForEachTag;Ljava/lang/Integer;>;")]
		private Map offsetCache;

		/// <summary>
		/// End tags mapped to whether they are complete. A tracked tag maps to false until it is
		/// completed.
		/// </summary>
		[IKVM.Attributes.Signature("Ljava/util/Map<Lnet/obteren/tags/EndForEachTag;Ljava/lang/Boolean;>;")]
		private Map completedColumnEndForEachTags;

		[LineNumberTable(new byte[]
		{
			78, 98, 98, 127, 9, 120, 114, 110, 115, 135,
			133
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNumColumnsExpandedAtLoc(int row, int col)
		{
			// Returns 0 when no record lies at or above row and left of col.
			int maxExpanded = 0;
			int prevStartCol = -1;
			Iterator iterator = columnExpansionMap.keySet().iterator();
			while (iterator.hasNext())
			{
				ColumnExpansionNode columnExpansionNode = (ColumnExpansionNode)iterator.next();
				int numExpanded = ((Integer)columnExpansionMap.get(columnExpansionNode)).intValue();
				if (row >= columnExpansionNode.srcStartRow && col > columnExpansionNode.srcStartCol)
				{
					// The first matching node uses a gap of 1. Later ones use the distance from
					// the previous match's source column, taken in row-then-column order.
					int gap = (prevStartCol > -1) ? (col - prevStartCol - 1) : 1;
					// Example: the node has adjustedStartCol 1 and 3 added columns, and the query
					// is col 5. As the first match, it gives 1 + 3 - 1 = 3. A second node at
					// srcStartCol 3 with adjustedStartCol 2 and 2 added columns then has gap 5 - 2
					// - 1 = 2. It yields 2, so the result stays 3.
					maxExpanded = java.lang.Math.max(maxExpanded, columnExpansionNode.adjustedStartCol + numExpanded - gap);
					prevStartCol = columnExpansionNode.srcStartCol;
				}
			}
			return maxExpanded;
		}

		[LineNumberTable(new byte[] { 18, 104, 117, 107, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColumnForeachExpansionHandler()
		{
			// Same initial state that beginTable restores.
			columnExpansionMap = new TreeMap(new ColumnExpansionNodeComparitor());
			offsetCache = new HashMap();
			completedColumnEndForEachTags = new HashMap();
		}

		[LineNumberTable(new byte[] { 29, 117, 107, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void beginTable()
		{
			columnExpansionMap = new TreeMap(new ColumnExpansionNodeComparitor());
			offsetCache = new HashMap();
			completedColumnEndForEachTags = new HashMap();
		}

		[LineNumberTable(new byte[] { 42, 108, 123 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addColumnExpansion(int srcRow, int srcCol, int colOffset, int numExpanded)
		{
			// Example: srcCol 0 with colOffset 0 gives -1, which is clamped to 0. A second call
			// for the same source cell replaces the stored count.
			int adjustedCol = java.lang.Math.max(srcCol + colOffset - 1, 0);
			columnExpansionMap.put(new ColumnExpansionNode(srcRow, srcCol, adjustedCol), Integer.valueOf(numExpanded));
		}

		[LineNumberTable(new byte[] { 55, 104, 162, 110, 153, 169, 147 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNumColumnsExpandedAtLoc(ForEachTag tag, int row, int col)
		{
			// Row-order tags never shift columns, and their result is not cached.
			if (!tag.isColumnOrder())
			{
				return 0;
			}
			// Once cached, a tag's offset ignores later expansions until newRowForeachIteration
			// removes it.
			if (offsetCache.containsKey(tag))
			{
				return ((Integer)offsetCache.get(tag)).intValue();
			}
			int numExpanded = getNumColumnsExpandedAtLoc(row, col);
			offsetCache.put(tag, Integer.valueOf(numExpanded));
			return numExpanded;
		}

		[LineNumberTable(new byte[] { 102, 102, 127, 6, 114, 104, 194, 102, 127, 10, 111, 105, 162, 107, 107, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void newRowForeachIteration(ForEachTag tag, int row, int col)
		{
			// Stale entries are collected first and removed afterwards, because removing during
			// iteration would break the Java iterators.
			java.util.ArrayList nodesToRemove = new java.util.ArrayList();
			Iterator nodeIterator = columnExpansionMap.keySet().iterator();
			while (nodeIterator.hasNext())
			{
				ColumnExpansionNode columnExpansionNode = (ColumnExpansionNode)nodeIterator.next();
				// Drops records at or below this row and at or right of this column; the new
				// iteration will record them again.
				if (columnExpansionNode.srcStartRow >= row && columnExpansionNode.srcStartCol >= col)
				{
					((List)nodesToRemove).add(columnExpansionNode);
				}
			}
			java.util.ArrayList tagsToRemove = new java.util.ArrayList();
			Iterator tagIterator = offsetCache.keySet().iterator();
			while (tagIterator.hasNext())
			{
				ForEachTag forEachTag = (ForEachTag)tagIterator.next();
				// Only cached offsets of tags with a higher level than the iterating tag are
				// discarded. The iterating tag keeps its own offset.
				if (forEachTag.getLevel() > tag.getLevel())
				{
					((List)tagsToRemove).add(forEachTag);
				}
			}
			for (int i = 0; i < nodesToRemove.size(); i++)
				columnExpansionMap.remove(nodesToRemove.get(i));
			for (int i = 0; i < tagsToRemove.size(); i++)
				offsetCache.remove(tagsToRemove.get(i));
			// Every end tag becomes incomplete again for the new iteration.
			completedColumnEndForEachTags.clear();
		}

		[LineNumberTable(178)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNumColumnsExpandedPriorToTag(ForEachTag tag)
		{
			// Reads only the cache and never computes, so it returns 0 for a tag not yet resolved.
			return ((Integer)offsetCache.getOrDefault(tag, Integer.valueOf(0))).intValue();
		}

		[LineNumberTable(new byte[] { 160, 72, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void trackEndForeachTag(EndForEachTag tag)
		{
			// Records the tag as pending. This also resets a tag that was already complete.
			completedColumnEndForEachTags.put(tag, java.lang.Boolean.valueOf(false));
		}

		[LineNumberTable(new byte[] { 160, 80, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void completeEndForeachTag(EndForEachTag tag)
		{
			completedColumnEndForEachTags.put(tag, java.lang.Boolean.valueOf(true));
		}

		[LineNumberTable(203)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEndForeachTagComplete(EndForEachTag tag)
		{
			// Untracked tags and pending tags both report false.
			return ((java.lang.Boolean)completedColumnEndForEachTags.getOrDefault(tag, java.lang.Boolean.valueOf(false))).booleanValue();
		}
	}
}
