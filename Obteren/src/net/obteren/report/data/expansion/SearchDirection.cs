/*
 * Defines a two-value Java-style enum, LEFT and RIGHT, that names a horizontal search direction.
 * The static constructor creates each value once, with ordinal 0 or 1. Each value is exposed
 * through an internal lowercase field for reference comparison inside the assembly and through a
 * public uppercase property for other callers. Both values are listed in a private array that
 * values() copies, and valueOf looks one up by its exact uppercase name.
 */
using System;
namespace net.obteren.report.data.expansion
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/report/data/expansion/SearchDirection;>;")]
	public sealed class SearchDirection : global::java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.SearchDirection left;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::net.obteren.report.data.expansion.SearchDirection right;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.obteren.report.data.expansion.SearchDirection[] allValues;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void triggerStaticInit()
		{
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)17)]
		[global::IKVM.Attributes.Signature("()V")]
		private SearchDirection(string name, int ordinal) : base(name, ordinal)
		{
			global::System.GC.KeepAlive(this);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)17)]
		public static global::net.obteren.report.data.expansion.SearchDirection[] values()
		{
			// The clone leaves the private array unchanged when a caller edits the returned one.
			return (global::net.obteren.report.data.expansion.SearchDirection[])allValues.Clone();
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)17)]
		public static global::net.obteren.report.data.expansion.SearchDirection valueOf(string name)
		{
			// The name match is exact and case-sensitive: "left" throws, while "LEFT" returns the
			// constant.
			return (global::net.obteren.report.data.expansion.SearchDirection)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::net.obteren.report.data.expansion.SearchDirection>.Value, name);
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 160, 112, 16 })]
		static SearchDirection()
		{
			left = new global::net.obteren.report.data.expansion.SearchDirection("LEFT", 0);
			right = new global::net.obteren.report.data.expansion.SearchDirection("RIGHT", 1);
			// Assigned after both constants, so neither slot is null.
			allValues = new global::net.obteren.report.data.expansion.SearchDirection[] { left, right };
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.SearchDirection LEFT
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return left;
			}
		}
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::net.obteren.report.data.expansion.SearchDirection RIGHT
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return right;
			}
		}
    	[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum {
			LEFT,
			RIGHT,
		}
	}
}
