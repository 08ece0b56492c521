/*
 * Models a closed set of two pen alignments as Java enum singletons, built once in the static
 * constructor in ordinal order and kept in a private array. values() returns a fresh clone of that
 * array, valueOf resolves a name through java.lang.Enum, and static properties expose each
 * constant, with batl as a second route to ctr. The nested __Enum gives .NET code the same names.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using ikvm.@internal;

#pragma warning disable 109

namespace net.obteren.document.element.drawing
{
	/// <summary>
	/// Java-style enum with two pen alignments, "ctr" (ordinal 0) and "in" (ordinal 1). Because the
	/// constants are singletons, they can be compared by reference.
	/// </summary>
	[Signature("Ljava/lang/Enum<Lnet/obteren/document/element/drawing/PenAlignment;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class PenAlignment : global::java.lang.Enum
	{
		/// <summary>
		/// Has no body of its own, but because the class has an explicit static constructor, any
		/// call here runs that constructor first, so the constants exist once it returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		// ctr under the hashed name callers use.
		internal static global::net.obteren.document.element.drawing.PenAlignment batl
		{
			get { return ctrValue; }
		}

		[LineNumberTable((ushort)17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		private PenAlignment(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable((ushort)17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::net.obteren.document.element.drawing.PenAlignment[] values()
		{
			// Each call returns a new array, so a caller that writes into it leaves allValues
			// unchanged; the elements are still the shared singletons.
			return (global::net.obteren.document.element.drawing.PenAlignment[])global::net.obteren.document.element.drawing.PenAlignment.allValues.Clone();
		}

		[LineNumberTable((ushort)17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::net.obteren.document.element.drawing.PenAlignment valueOf(string name)
		{
			// Matching uses the exact constant names "ctr" and "in"; any other name, including a
			// different case, makes Enum.valueOf throw IllegalArgumentException, and a null name
			// throws NullPointerException.
			return (global::net.obteren.document.element.drawing.PenAlignment)global::java.lang.Enum.valueOf(ClassLiteral<global::net.obteren.document.element.drawing.PenAlignment>.Value, name);
		}

		[LineNumberTable(new byte[]
		{
			159,
			160,
			112,
			16
		})]
		static PenAlignment()
		{
			// These ordinals must equal each constant's index in allValues, so ctr is 0 and in is
			// 1.
			global::net.obteren.document.element.drawing.PenAlignment.ctrValue = new global::net.obteren.document.element.drawing.PenAlignment("ctr", 0);
			global::net.obteren.document.element.drawing.PenAlignment.inValue = new global::net.obteren.document.element.drawing.PenAlignment("in", 1);
			// Built only after both constants exist, so it never holds a null entry.
			global::net.obteren.document.element.drawing.PenAlignment.allValues = new global::net.obteren.document.element.drawing.PenAlignment[]
			{
				global::net.obteren.document.element.drawing.PenAlignment.ctrValue,
				global::net.obteren.document.element.drawing.PenAlignment.inValue
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::net.obteren.document.element.drawing.PenAlignment ctr
		{
			[HideFromJava]
			get
			{
				return global::net.obteren.document.element.drawing.PenAlignment.ctrValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::net.obteren.document.element.drawing.PenAlignment @in
		{
			[HideFromJava]
			get
			{
				return global::net.obteren.document.element.drawing.PenAlignment.inValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::net.obteren.document.element.drawing.PenAlignment ctrValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::net.obteren.document.element.drawing.PenAlignment inValue;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static global::net.obteren.document.element.drawing.PenAlignment[] allValues;

		/// <summary>
		/// .NET mirror of the constants. Its order must stay the same as the ordinals above.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			/// <summary>
			/// Implicit values follow declaration order, so (int)__Enum.@in is 1, the same as the
			/// ordinal of inValue.
			/// </summary>
			ctr,
			@in
		}
	}
}
