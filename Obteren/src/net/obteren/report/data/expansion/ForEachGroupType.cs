/*
 * Defines four group expansion kinds, LEGACY, ROW, ROW_BLOCK and COLUMN, as a Java-style enum on
 * java.lang.Enum, so each kind is one shared object with a name and an ordinal. The static
 * constructor creates each constant once, in ordinal order, and then fills the array that values()
 * copies. valueOf finds a constant by its uppercase name through java.lang.Enum. Code in the same
 * assembly compares against the lowercase internal fields with ==, which works because no further
 * instances can be made. GroupBounds branches on these constants to pick its bound and nesting
 * checks.
 */
using System;
namespace net.obteren.report.data.expansion
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/report/data/expansion/ForEachGroupType;>;")]
	public sealed class ForEachGroupType : global::java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.ForEachGroupType legacy;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.ForEachGroupType row;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.ForEachGroupType rowBlock;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.ForEachGroupType column;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.obteren.report.data.expansion.ForEachGroupType[] allValues;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void triggerStaticInit()
		{
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()V")]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)14)]
		private ForEachGroupType(string name, int ordinal) : base(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)14)]
		public static global::net.obteren.report.data.expansion.ForEachGroupType[] values()
		{
			// Returns a fresh copy on each call, so a caller that reorders or overwrites the
			// result leaves the shared array intact.
			return (global::net.obteren.report.data.expansion.ForEachGroupType[])allValues.Clone();
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)14)]
		public static global::net.obteren.report.data.expansion.ForEachGroupType valueOf(string name)
		{
			// Matches the name given at construction, such as "ROW_BLOCK", not the field name
			// rowBlock; java.lang.Enum.valueOf throws for a name with no match.
			return (global::net.obteren.report.data.expansion.ForEachGroupType)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.report.data.expansion.ForEachGroupType>.Value, name);
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 112, 112, 112, 240, 60 })]
		static ForEachGroupType()
		{
			// Ordinals must follow declaration order, 0 to 3, so they line up with the nested
			// __Enum values.
			legacy = new global::net.obteren.report.data.expansion.ForEachGroupType("LEGACY", 0);
			row = new global::net.obteren.report.data.expansion.ForEachGroupType("ROW", 1);
			rowBlock = new global::net.obteren.report.data.expansion.ForEachGroupType("ROW_BLOCK", 2);
			column = new global::net.obteren.report.data.expansion.ForEachGroupType("COLUMN", 3);
			// Built last, after every constant exists, so no slot is null.
			allValues = new global::net.obteren.report.data.expansion.ForEachGroupType[] { legacy, row, rowBlock, column };
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.ForEachGroupType LEGACY
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return legacy;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.ForEachGroupType ROW
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return row;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.ForEachGroupType ROW_BLOCK
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return rowBlock;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.ForEachGroupType COLUMN
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return column;
			}
		}
    	[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum {
			LEGACY,
			ROW,
			ROW_BLOCK,
			COLUMN,
		}
	}
}
