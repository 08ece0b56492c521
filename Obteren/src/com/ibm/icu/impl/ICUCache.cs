/*
 * Declares a generic key-value cache contract with put, get and clear, the integer constants SOFT
 * and WEAK, and a shared NULL object. The nested __Fields class repeats these members, and its
 * static constructor copies NULL from the interface.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;
using ikvm.extensions;

using java.lang;

namespace com.ibm.icu.impl
{
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;")]
	public interface ICUCache
	{
		
		[HideFromJava]
		public static class __Fields
		{
			
			public const int SOFT = 0;

			
			public const int WEAK = 1;

			
			public static readonly object NULL;

			/// <summary>
			/// Runs once, before __Fields is first used, and copies the interface's NULL reference
			/// into the mirror field.
			/// </summary>
			static __Fields()
			{
				NULL = ICUCache.NULL;
			}
		}

		
		public const int SOFT = 0;

		
		public const int WEAK = 1;

		
		public static readonly object NULL;

		
		void clear();

		
		[Signature("(TK;TV;)V")]
		void put(object obj1, object obj2);

		
		[Signature("(Ljava/lang/Object;)TV;")]
		object get(object obj);
	}
}
