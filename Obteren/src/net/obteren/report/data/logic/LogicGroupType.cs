/*
 * Defines the three kinds of logic group, CONTENT, ROW and BLOCK, as a java.lang.Enum subclass
 * whose ordinals 0 to 2 match the nested __Enum values.
 */
using System;

using Enum = java.lang.Enum;

namespace net.obteren.report.data.logic
{
	[System.Serializable]
	public sealed class LogicGroupType : Enum
	{
		[System.Serializable]
		public enum __Enum : int
		{
			CONTENT = 0,
			ROW = 1,
			BLOCK = 2
		}

		public static LogicGroupType CONTENT
		{
			get{return content;}
		}

		internal static LogicGroupType content;

		public static LogicGroupType ROW
		{
			get{return row;}
		}

		internal static LogicGroupType row;

		public static LogicGroupType BLOCK
		{
			get{return block;}
		}

		internal static LogicGroupType block;

		/// <summary>
		/// Returns a copy so callers cannot change the shared array.
		/// </summary>
		public static LogicGroupType[] values()
		{
			return (LogicGroupType[])allValues.Clone();
		}

		private LogicGroupType(string name, int ordinal)
			: base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		private static LogicGroupType[] allValues;

		/// <summary>
		/// Resolves a constant by its exact name through Enum.valueOf.
		/// </summary>
		public static LogicGroupType valueOf(string name)
		{
			return (LogicGroupType)Enum.valueOf(ikvm.@internal.ClassLiteral<LogicGroupType>.Value, name);
		}

		/// <summary>
		/// Instances are created in ordinal order, and allValues lists them in that same order.
		/// </summary>
		static LogicGroupType()
		{
			content = new LogicGroupType("CONTENT", 0);
			row = new LogicGroupType("ROW", 1);
			block = new LogicGroupType("BLOCK", 2);
			allValues = new LogicGroupType[]
			{
				content,
				row,
				block
			};
		}
	}
}
