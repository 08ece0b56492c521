/*
 * Static helpers around java.util.Date: the current time, the epoch instant (time 0), a before-now
 * test and the millisecond value. The private constructor prevents instances.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.itextpdf.licensekey.util
{
	[SourceFile("DateUtil.java")]
	public sealed class DateUtil : global::java.lang.Object
	{
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.Date getCurrent()
		{
			return new Date();
		}

		[LineNumberTable(new byte[]
		{
			159,
			152,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DateUtil()
		{
		}

		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.Date getInitial()
		{
			return new Date(0L);
		}

		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isInPast(global::java.util.Date date)
		{
			// Strictly before: a date equal to the current instant is not in the past, and a null
			// date throws.
			return date.before(getCurrent());
		}

		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long getRelativeTime(global::java.util.Date date)
		{
			// Milliseconds since the epoch; getInitial() gives 0.
			return date.getTime();
		}
	}

}
