/*
 * Wraps one SimpleDateFormat built from the pattern given at construction, so parse and format
 * always use the same pattern and a formatted date parses back.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.text;

namespace com.itextpdf.licensekey.util
{
	[SourceFile("DateWorker.java")]
	public class DateWorker : global::java.lang.Object
	{
		/// <summary>
		/// SimpleDateFormat holds mutable parsing state, so one DateWorker should not be used from
		/// several threads at once.
		/// </summary>
		private SimpleDateFormat parserSDF;

		[LineNumberTable(new byte[]
		{
			159,
			156,
			104,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateWorker(string pattern)
		{
			parserSDF = new SimpleDateFormat(pattern);
		}

		/// <exception cref="global::java.text.ParseException">Thrown</exception>
		[LineNumberTable(19)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.Date parse(string date)
		{
			// Parses from the start of the string and throws ParseException when no prefix
			// matches; any trailing text after a match is ignored.
			return parserSDF.parse(date);
		}

		[LineNumberTable(23)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string format(java.util.Date date)
		{
			return parserSDF.format(date);
		}
	}
}
