/*
 * A Java-style enum with four constants, BEFORE, BEFORE_COLUMNS, AFTER and NESTED, with ordinals 0
 * to 3 in that order. The static constructor creates each instance once and stores it in a field.
 * A public property of the same name returns that instance, so constants can be compared by
 * reference. values and valueOf provide the usual enum lookups over a private array holding all
 * four in ordinal order.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.report.data.logic
{
	[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Enum | Modifiers.Final)]
	[Signature("Ljava/lang/Enum<Lnet/obteren/report/data/logic/LogicPlacementType;>;")]
	[Serializable]
	public sealed class LogicPlacementType : java.lang.Enum
	{
		[LineNumberTable(new byte[]
		{
			159,
			160,
			112,
			112,
			112,
			240,
			60
		})]
		static LogicPlacementType()
		{
			// The order of creation fixes each ordinal; allValues must keep the same order for
			// values() to match it.
			beforeValue = new LogicPlacementType("BEFORE", 0);
			beforeColumnsValue = new LogicPlacementType("BEFORE_COLUMNS", 1);
			afterValue = new LogicPlacementType("AFTER", 2);
			nestedValue = new LogicPlacementType("NESTED", 3);
			allValues = new LogicPlacementType[]
			{
				beforeValue,
				beforeColumnsValue,
				afterValue,
				nestedValue
			};
		}

		[LineNumberTable((ushort)17)]
		[Signature("()V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LogicPlacementType(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a copy, so callers that change the array cannot alter the shared allValues.
		/// </summary>
		[LineNumberTable((ushort)17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LogicPlacementType[] values()
		{
			return (LogicPlacementType[])allValues.Clone();
		}

		/// <summary>
		/// Looks up by exact constant name through java.lang.Enum.valueOf, such as
		/// "BEFORE_COLUMNS". Java's Enum.valueOf throws IllegalArgumentException for a name that
		/// matches no constant.
		/// </summary>
		[LineNumberTable((ushort)17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LogicPlacementType valueOf(string name)
		{
			return (LogicPlacementType)java.lang.Enum.valueOf(ClassLiteral<LogicPlacementType>.Value, name);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LogicPlacementType BEFORE
		{
			[HideFromJava]
			get
			{
				return beforeValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LogicPlacementType BEFORE_COLUMNS
		{
			[HideFromJava]
			get
			{
				return beforeColumnsValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LogicPlacementType AFTER
		{
			[HideFromJava]
			get
			{
				return afterValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LogicPlacementType NESTED
		{
			[HideFromJava]
			get
			{
				return nestedValue;
			}
		}

		/// <summary>
		/// Mirrors the four constants in the same order, so each member's underlying value equals
		/// the ordinal.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			BEFORE,
			BEFORE_COLUMNS,
			AFTER,
			NESTED
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LogicPlacementType beforeValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LogicPlacementType beforeColumnsValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LogicPlacementType afterValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LogicPlacementType nestedValue;

		/// <summary>
		/// Backing array for values(); never handed out directly.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static LogicPlacementType[] allValues;
	}
}
