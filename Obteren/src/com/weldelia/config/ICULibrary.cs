/*
 * Checks at class load whether the ICU collator and number-format classes can be found, and
 * records the answers in two static flags. The collator flag decides whether a UCA collator backed
 * by ICU can be built. The class also turns a Locale into a hyphenated language tag, preferring
 * Locale.toLanguageTag called through reflection and otherwise rewriting the locale's string form.
 * All reflective calls share one lazily created caller identity.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using java.util;
using net.sf.saxon;
using net.sf.saxon.lib;
using Object = System.Object;
using String = System.String;


namespace com.weldelia.config
{
	public class ICULibrary : java.lang.Object
	{
		private static bool ICUCollatorAvailable;

		private static bool ICUNumbererAvailable;

		private static CallerID callerIDField;

		public static bool isICUCollatorAvailable()
		{
			return ICULibrary.ICUCollatorAvailable;
		}

		[LineNumberTable((ushort)16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ICULibrary()
		{
		}

		public static bool hasNumberer()
		{
			return ICULibrary.ICUNumbererAvailable;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			12, 105, 103, 137
		})]
		public static global::net.sf.saxon.lib.StringCollator makeICUCollator(String uri, net.sf.saxon.Configuration config)
		{
			// Returns null unless licensed feature 8 is enabled in the given configuration and the
			// ICU collator class was found, so callers must handle a null collator.
			if (config.isLicensedFeature(8) && ICULibrary.isICUCollatorAvailable())
			{
				return (net.sf.saxon.lib.StringCollator)new com.weldelia.expr.sort.UcaCollatorUsingIcu(uri);
			}
			return (net.sf.saxon.lib.StringCollator)null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			22, 123, 127, 17, 225, 70, 226, 60,
			193, 2, 193, 103, 105, 100, 130, 109,
			101, 139
		})]
		public static String getLanguageTag(Locale locale)
		{
			try
			{
				// Each of the three caught reflection failures falls through to the string
				// fallback below. Any other exception propagates.
				Method method = ClassLiteral<Locale>.Value.getMethod("toLanguageTag", new Class[0], ICULibrary.getCallerID());
				return (String)method.invoke((Object)locale, new Object[0], ICULibrary.getCallerID());
			}
			catch (NoSuchMethodException)
			{
			}
			catch (IllegalAccessException)
			{
			}
			catch (InvocationTargetException)
			{
			}
			// The fallback keeps at most the first two parts. For "en_US_POSIX" the underscores
			// are at 2 and 5, so the substring is "en_US" and the result is "en-US". "en" is
			// returned as is.
			String locale2 = locale.toString();
			int num = locale2.IndexOf('_');
			if (num < 0)
			{
				return locale2;
			}
			int num2 = locale2.IndexOf('_', num + 1);
			if (num2 < 0)
			{
				return locale2.Replace('_', '-');
			}
			return locale2.Substring(0, num2).Replace('_', '-');
		}

		[LineNumberTable(new byte[]
		{
			159, 160, 102, 198, 112, 177, 2, 97,
			166, 112, 177, 2, 97, 166
		})]
		static ICULibrary()
		{
			// Each probe only checks that the class can be loaded; a ClassNotFoundException leaves
			// its flag false. Nothing after this changes either flag.
			ICULibrary.ICUCollatorAvailable = false;
			ICULibrary.ICUNumbererAvailable = false;
			try
			{
				Class.forName("com.ibm.icu.text.RuleBasedCollator", ICULibrary.getCallerID());
				ICULibrary.ICUCollatorAvailable = true;
			}
			catch (ClassNotFoundException)
			{
				ICULibrary.ICUCollatorAvailable = false;
			}
			try
			{
				Class.forName("com.ibm.icu.text.RuleBasedNumberFormat", ICULibrary.getCallerID());
				ICULibrary.ICUNumbererAvailable = true;
			}
			catch (ClassNotFoundException)
			{
				ICULibrary.ICUNumbererAvailable = false;
			}
		}

		internal static CallerID getCallerID()
		{
			if (ICULibrary.callerIDField == null)
			{
				ICULibrary.callerIDField = new ICULibrary.CallerIdentity();
			}
			return ICULibrary.callerIDField;
		}

		private sealed class CallerIdentity : CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
