/*
 * Picks the locale used to parse retrieved data: the template's locale when the report asks for
 * it, otherwise a shared default of US English.
 */
using IKVM.Attributes;
using java.util;
using net.obteren.xmlreport;
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.util
{
	public class LocaleUtils : java.lang.Object
	{
		/// <summary>
		/// Public and non-final, and read on each call, so assigning it changes every later default
		/// result.
		/// </summary>
		public static Locale DEFAULT_LOCALE = Locale.US;

		[LineNumberTable(21)]
		static LocaleUtils()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 172, 104, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Locale getSpecifiedLocaleForDataRetrieval(ProcessReport proc, Locale locale)
		{
			// The given locale is returned only when the report asks to use it; otherwise the
			// shared default is used.
			if (proc.isUseTemplateLocaleToParseData())
			{
				return locale;
			}
			return LocaleUtils.DEFAULT_LOCALE;
		}

		[LineNumberTable(19)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocaleUtils()
		{
		}
	}
}
