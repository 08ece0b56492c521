/*
 * Gives report code one entry point for font and text measurement. Each instance builds a
 * FormatEngineIText from report properties and passes font lookups, width and layout queries,
 * embedded-font registration, paragraph-formatter creation and closing straight to it. A shared
 * DEFAULT_FORMATTER is built once when the class initialises. The static isInternal picks internal
 * or external line breaking from a setting string and the platform.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	public class TextFormatter : java.lang.Object
	{
		public const int MODE_DEFAULT = 0;

		public const int MODE_INTERNAL = 1;

		public const int MODE_OS = 2;

		private FormatEngineIText engine;

		private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<TextFormatter>.Value);

		internal static TextFormatter defaultFormatter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getFontWithGlyphs(string fontname, string text)
		{
			return this.engine.getFontWithGlyphs(fontname, text);
		}

		[LineNumberTable(new byte[]
		{
			84,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Lcom/itextpdf/text/pdf/BaseFont;>;)V")]
		public virtual void addEmbedFonts(java.util.Map embedFontMap)
		{
			this.engine.addEmbedFonts(embedFontMap);
		}

		[LineNumberTable(new byte[]
		{
			12,
			104,
			109,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextFormatter(int mode, ReportProperties properties)
		{
			// A null properties argument is replaced with a newly built ReportProperties, so the
			// engine always receives an object.
			properties = ((properties == null) ? new ReportProperties() : properties);
			this.engine = new FormatEngineIText(properties);
		}

		[LineNumberTable(130)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.Boolean doesFontExist(string fontname)
		{
			// Wraps the engine's bool result in java.lang.Boolean for Java-style callers.
			return java.lang.Boolean.valueOf(this.engine.doesFontExist(fontname));
		}

		[LineNumberTable(123)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"net.obteren.env.OutputLimitationException"
		})]
		public virtual float getWidth(string fontname, float fontsize, int fonttype, int style, string str, bool trim)
		{
			return this.engine.getWidth(fontname, fontsize, fonttype, style, str, trim);
		}

		[LineNumberTable(106)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"net.obteren.env.OutputLimitationException"
		})]
		public virtual TextBlockLayout getLayout(string text, string fontname, float fontsize, int fonttype)
		{
			return this.engine.getLayout(text, fontname, fontsize, fonttype);
		}

		[LineNumberTable(new byte[]
		{
			21,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			this.engine.close();
		}

		[LineNumberTable(92)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ParaFormatter createFormatter()
		{
			return this.engine.createFormatter();
		}

		/// <summary>
		/// The default is internal breaking when running on Android or when isJSharp is false. A
		/// non-empty lineBrk of exactly "internal" or "external" overrides that default, compared
		/// case-sensitively. Any other string, an empty string or null keeps the default. For
		/// example, "Internal" with a capital letter falls back to the platform choice.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			189,
			115,
			108,
			109,
			132,
			109,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isInternal(string lineBrk)
		{
			bool internalBreaks = net.obteren.env.SystemWrapper.isAndroid() || !net.obteren.env.SystemWrapper.isJSharp();
			if (lineBrk != null && java.lang.String.instancehelper_length(lineBrk) > 0)
			{
				if (java.lang.String.instancehelper_equals(lineBrk, "internal"))
				{
					internalBreaks = true;
				}
				else if (java.lang.String.instancehelper_equals(lineBrk, "external"))
				{
					internalBreaks = false;
				}
			}
			return internalBreaks;
		}

		[LineNumberTable(new byte[]
		{
			159,
			174,
			239,
			69
		})]
		static TextFormatter()
		{
			// Runs once when the class initialises. The null properties argument means the shared
			// formatter uses a default ReportProperties.
			TextFormatter.defaultFormatter = new TextFormatter(0, null);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TextFormatter DEFAULT_FORMATTER
		{
			[HideFromJava]
			get
			{
				return TextFormatter.defaultFormatter;
			}
		}
	}
}
