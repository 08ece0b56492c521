/*
 * Defines two Java-style enum constants, FIRST_COLUMN and ANY_COLUMN, that set how a row-oriented
 * group treats columns. In GroupBounds.checkRowBounds, ANY_COLUMN anchors the group's first cell
 * at startCol and rejects cells to its left. FIRST_COLUMN anchors at column 0 and accepts every
 * column of the rows in range. The static constructor makes each instance once, so callers compare
 * by reference.
 */
using System;
namespace net.obteren.report.data.expansion
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/report/data/expansion/RowExpansionMode;>;")]
	public sealed class RowExpansionMode : global::java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.RowExpansionMode firstColumn;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.RowExpansionMode anyColumn;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.obteren.report.data.expansion.RowExpansionMode[] allValues;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void triggerStaticInit()
		{
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()V")]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)14)]
		private RowExpansionMode(string name, int ordinal) : base(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)14)]
		public static global::net.obteren.report.data.expansion.RowExpansionMode[] values()
		{
			// Returns a copy on each call, so the private array cannot be altered from outside.
			return (global::net.obteren.report.data.expansion.RowExpansionMode[])allValues.Clone();
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)14)]
		public static global::net.obteren.report.data.expansion.RowExpansionMode valueOf(string name)
		{
			// Expects "FIRST_COLUMN" or "ANY_COLUMN" exactly; any other name throws from
			// java.lang.Enum.valueOf.
			return (global::net.obteren.report.data.expansion.RowExpansionMode)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.report.data.expansion.RowExpansionMode>.Value, name);
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 112, 16 })]
		static RowExpansionMode()
		{
			// Ordinals 0 and 1 here match the default numbering of __Enum below.
			firstColumn = new global::net.obteren.report.data.expansion.RowExpansionMode("FIRST_COLUMN", 0);
			anyColumn = new global::net.obteren.report.data.expansion.RowExpansionMode("ANY_COLUMN", 1);
			allValues = new global::net.obteren.report.data.expansion.RowExpansionMode[] { firstColumn, anyColumn };
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.RowExpansionMode FIRST_COLUMN
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return firstColumn;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.RowExpansionMode ANY_COLUMN
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return anyColumn;
			}
		}
    	[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum {
			FIRST_COLUMN,
			ANY_COLUMN,
		}
	}
}
