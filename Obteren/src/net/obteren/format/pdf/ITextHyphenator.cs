/*
 * Finds where a word may be hyphenated in a given locale, using iText's Hyphenator.
 * getBreakOffsets keeps one Hyphenator for the most recently requested locale in static fields and
 * rebuilds it only when the locale changes. After each build it reads the Hyphenator's private
 * tree through getPrivateField to tell whether patterns were found. Locales with no patterns are
 * recorded so the warning is logged once per locale. The method is synchronized because every
 * caller shares this cached state.
 */
using StringBuilder = java.lang.StringBuilder;

using System;
using java.lang;
using Class = java.lang.Class;
using Field = java.lang.reflect.Field;
using AccessibleObject = java.lang.reflect.AccessibleObject;
using Method = java.lang.reflect.Method;
using Map = java.util.Map;
using Locale = java.util.Locale;
using HashMap = java.util.HashMap;
using Hyphenator = com.itextpdf.text.pdf.hyphenation.Hyphenator;
using Hyphenation = com.itextpdf.text.pdf.hyphenation.Hyphenation;
using Logger = net.obteren.env.Logger;

namespace net.obteren.format.pdf
{
	public class ITextHyphenator : java.lang.Object
	{
		private static java.util.Locale cacheLocale;
		private static com.itextpdf.text.pdf.hyphenation.Hyphenator cacheHyphenator;
		private static java.util.Map noLocales;
		private static net.obteren.env.Logger log;
		private static ikvm.@internal.CallerID callerID;

		static ITextHyphenator()
		{
			noLocales = new java.util.HashMap();
			log = net.obteren.env.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(ITextHyphenator).TypeHandle));
		}

		/// <summary>
		/// Searches only fields declared on the object's own runtime class, not inherited ones, and
		/// returns null if the name is absent or access is refused.
		/// </summary>
		public static object getPrivateField(object o, string fieldName)
		{
			java.lang.reflect.Field[] fields = ikvm.runtime.Util.getClassFromObject(o).getDeclaredFields(getCallerID());
			for (int i = 0; i < fields.Length; i++)
			{
				if (fieldName.Equals(fields[i].getName()))
				{
					try
					{
						fields[i].setAccessible(true);
						return fields[i].get(o, getCallerID());
					}
					catch (java.lang.IllegalAccessException)
					{
					}
					return null;
				}
			}
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static int[] getBreakOffsets(java.util.Locale locale, string word)
		{
			// A word such as "e-mail" fails this check and gets no offsets.
			for (int n = 0; n < word.Length; n++)
			{
				// only do hyphenation on letters (nb: -'/. could be valid on hyphenatable words)
				if (!java.lang.Character.isLetter(word[n]))
					return new int[0];
			}

			object tree;
			// Only one locale is cached, so alternating between two locales rebuilds the
			// Hyphenator on every call.
			if (cacheLocale == null || !cacheLocale.equals(locale))
			{
				cacheLocale = locale;
				cacheHyphenator = new com.itextpdf.text.pdf.hyphenation.Hyphenator(cacheLocale.getLanguage(), cacheLocale.getCountry(), 2, 2);// min hardcoded to 2 - same as Hyphenator default
				tree = getPrivateField(cacheHyphenator, ("hyphenTree")); // only way to see if we actually found a hyphenator
				if (tree == null)
				{
					cacheHyphenator = null;
					// The map serves as a set, and its key check keeps the warning below to a
					// single log line per locale.
					if (!noLocales.containsKey(locale))
					{
						noLocales.put(locale, locale);
						log.warn("Could not find hyphenator for locale " + cacheLocale);
					}
				}
			}
			// This is also reached on repeated calls for the same unsupported locale, because
			// cacheLocale stays set while cacheHyphenator remains null.
			if (cacheHyphenator == null)
				return new int[0]; // no hyphenator for this locale

			com.itextpdf.text.pdf.hyphenation.Hyphenation hyph = cacheHyphenator.hyphenate(word);
			if (hyph == null)
				return new int[0];
			return hyph.getHyphenationPoints();
		}

		internal static ikvm.@internal.CallerID getCallerID()
		{
			// Created lazily on first use, then reused by every reflective call in this class.
			if (callerID == null)
			{
				callerID = new CallerIdentity();
			}
			return callerID;
		}

		private sealed class CallerIdentity : ikvm.@internal.CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
