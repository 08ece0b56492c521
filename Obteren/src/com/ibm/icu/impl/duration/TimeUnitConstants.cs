/*
 * Publishes eight TimeUnit values, from YEAR down to MILLISECOND, as static readonly fields of an
 * interface. The hidden __Fields class repeats each of them. Its static constructor copies all
 * eight from the interface, so both access paths yield the same references, read at the moment
 * __Fields is first used.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;
using ikvm.extensions;

namespace com.ibm.icu.impl.duration
{
	public interface TimeUnitConstants
	{
		
		/// <summary>
		/// HideFromJava keeps this mirror class out of the Java view of the type, so only .NET
		/// callers reach these copies.
		/// </summary>
		[HideFromJava]
		public static class __Fields
		{
			
			public static readonly TimeUnit YEAR;

			
			public static readonly TimeUnit MONTH;

			
			public static readonly TimeUnit WEEK;

			
			public static readonly TimeUnit DAY;

			
			public static readonly TimeUnit HOUR;

			
			public static readonly TimeUnit MINUTE;

			
			public static readonly TimeUnit SECOND;

			
			public static readonly TimeUnit MILLISECOND;

			/// <summary>
			/// Each assignment copies a reference once. The fields are readonly, so the copies
			/// cannot be reassigned after this constructor has run.
			/// </summary>
			static __Fields()
			{
				YEAR = TimeUnitConstants.YEAR;
				MONTH = TimeUnitConstants.MONTH;
				WEEK = TimeUnitConstants.WEEK;
				DAY = TimeUnitConstants.DAY;
				HOUR = TimeUnitConstants.HOUR;
				MINUTE = TimeUnitConstants.MINUTE;
				SECOND = TimeUnitConstants.SECOND;
				MILLISECOND = TimeUnitConstants.MILLISECOND;
			}
		}

		
		public static readonly TimeUnit YEAR;

		
		public static readonly TimeUnit MONTH;

		
		public static readonly TimeUnit WEEK;

		
		public static readonly TimeUnit DAY;

		
		public static readonly TimeUnit HOUR;

		
		public static readonly TimeUnit MINUTE;

		
		public static readonly TimeUnit SECOND;

		
		public static readonly TimeUnit MILLISECOND;
	}
}
