/*
 * A supplier whose get returns object and may throw any Throwable, with the type parameters T and
 * E kept only in Signature attributes. NulSupplier's get returns null through
 * DotNetThunks.returnNull.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace org.apache.commons.lang3.function
{
	[Signature("<T:Ljava/lang/Object;E:Ljava/lang/Throwable;>Ljava/lang/Object;")]
	[FunctionalInterface(new object[] { (byte)64, "Ljava/lang/FunctionalInterface;" })]
	public partial interface FailableSupplier
	{
		public static readonly FailableSupplier NUL;

		[Throws(new string[] { "java.lang.Throwable" })]
		[Signature("()TT;^TE;")]
		object @get();

		private static class DotNetThunks
		{
			[Throws(new string[] { "java.lang.Throwable" })]
			internal static object returnNull()
			{
				return null;
			}
		}

		[SpecialName]
		private sealed class NulSupplier : FailableSupplier
		{
			internal NulSupplier()
			{
			}
			
			public object get()
			{
				return FailableSupplier.DotNetThunks.returnNull();
			}
		}
		
		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Copies FailableSupplier.NUL when __Fields is first initialized, so both fields hold
			/// the same reference.
			/// </summary>
			public static readonly FailableSupplier NUL;
			
			static __Fields()
			{
				NUL = FailableSupplier.NUL;
			}
		}
		
		[HideFromJava]
		public static class __Methods
		{
			public static FailableSupplier nul()
			{
				return FailableSupplier.nul();
			}
		}
	}
}
