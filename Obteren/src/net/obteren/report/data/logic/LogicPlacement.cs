/*
 * Plain holder tying an IF tag to its enclosing ForEachGroup, how it is placed relative to that
 * group, and the row and column it sits at. All fields are public and set only by the constructor
 * shown.
 */
using net.obteren.report.data.expansion;
using net.obteren.tags;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.report.data.logic
{
	public partial class LogicPlacement : Object
	{
		public IfTag startIf;

		public ForEachGroup parentGroup;

		public LogicPlacementType logicPlacementType;

		public int rowIndex;

		public int colIndex;

		[LineNumberTable(new byte[]
		{
			159, 169, 104, 103, 103, 103,
			104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LogicPlacement(IfTag startIf, ForEachGroup parentGroup, LogicPlacementType logicPlacementType, int rowIndex, int colIndex)
		{
			this.startIf = startIf;
			this.parentGroup = parentGroup;
			this.logicPlacementType = logicPlacementType;
			this.rowIndex = rowIndex;
			this.colIndex = colIndex;
		}
	}
}
