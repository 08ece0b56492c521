/*
 * Implements the WORDTONUMBER function, which turns text such as a spelled-out number into a Long
 * or Double. evalIn reads the text and an optional locale argument, then picks a locale: an
 * explicit tag first, then the evaluation locale, then report properties, then the JVM default. It
 * tries an ICU RuleBasedNumberFormat built from that locale's spell-out rules, then the locale's
 * ordinary NumberFormat. buildParseRules derives the rules once per locale, and they are kept in
 * the shared parseRulesCache. Each parse must consume the whole input, and a failed parse ends in
 * the "#VALUE!" string.
 */
namespace net.obteren.util.macro.tokens
{
	using System;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java = global::java;
	using ikvm = global::ikvm;

	public class WordToNumberToken : FuncToken
	{
		/// <summary>
		/// Matches substitutions such as =#,##0= or &lt;#,##0&lt;: an opening =, &lt; or &gt;, then
		/// # or 0, then any run of #0,. and a closing =, &lt; or &gt;. buildParseRules drops every
		/// rule line containing a match.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.regex.Pattern DECIMAL_FORMAT_RULE;

		/// <summary>
		/// Maps each Locale to its filtered rule text from buildParseRules. Because it is a
		/// ConcurrentHashMap filled through computeIfAbsent, each locale's rules are built once and
		/// shared by all instances and threads.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/util/Locale;Ljava/lang/String;>;")]
		private static global::java.util.Map parseRulesCache;

		[LineNumberTable(new byte[]
		{
			159,
			172,
			105,
			107,
			127,
			6,
			107,
			124,
			156,
			124,
			114,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WordToNumberToken()
			: base(1)
		{
			this.functionName = "WORDTONUMBER";
			this.functionFullName = new global::java.lang.StringBuilder().append(this.functionName).append("(text, locale)").toString();
			this.functionDescription = "Parses a spelled-out number (e.g. \"one hundred twenty-three\") into its numeric value, using the specified locale's word rules.";
			this.argumentName = new global::System.String[2]
			{
				"text",
				"locale"
			};
			this.argumentDescription = new global::System.String[2]
			{
				"The number word text to parse, e.g. \"one hundred twenty-three\".",
				"Optional. The locale the words are spelled out in, e.g. \"en\" or \"zh\". Defaults to the report locale."
			};
			this.argumentType = new global::System.String[2]
			{
				"text",
				"text"
			};
			// Derived from argumentName, so it is 2. evalIn demands at least this minus one, which
			// lets the locale argument be omitted.
			this.numberOfArguments = global::java.lang.Integer.valueOf(this.argumentName.Length);
			this.category = "Text";
		}

		[LineNumberTable(new byte[]
		{
			120,
			103,
			117,
			100,
			124,
			97
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.util.Locale parseLocale(global::System.String tag)
		{
			// Turns a language tag such as "en" or "zh" into a Locale, or returns null when none
			// can be used, so evalIn falls back to defaultLocale.
			try
			{
				global::java.util.Locale result = global::java.util.Locale.forLanguageTag(tag);
				// A tag whose language part comes out empty counts as no locale; e.g. "" yields
				// the root locale, whose language is empty.
				if (result.getLanguage() == null || global::java.lang.String.instancehelper_isEmpty(result.getLanguage()))
				{
					result = null;
				}
				return result;
			}
			catch (global::System.Exception ex)
			{
				// Runtime exceptions raised while reading the tag fall through to return null; any
				// other exception is rethrown.
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.RuntimeException>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			108,
			99,
			98,
			99,
			118,
			99,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.util.Locale defaultLocale(global::java.util.Locale fromProperties, global::net.obteren.xmlreport.ReportProperties properties)
		{
			// Lookup order is the evaluation locale passed in, then the report.locale property
			// loaded through ObriTro.loadLocale, then the JVM default, so a result is always
			// returned.
			if (fromProperties != null)
			{
				return fromProperties;
			}
			if (properties != null)
			{
				global::java.util.Locale locale = global::net.obteren.xmlreport.ObriTro.loadLocale(properties.get("report.locale").stringValue());
				if (locale != null)
				{
					return locale;
				}
			}
			return global::java.util.Locale.getDefault();
		}

		[LineNumberTable(new byte[]
		{
			37,
			114,
			104,
			99,
			132,
			104,
			127,
			9,
			97
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.lang.Number parseSpelledOutNumberToNumber(global::System.String input, global::java.util.Locale locale)
		{
			// Builds a rule-based formatter from the cached, filtered spell-out rules and accepts
			// only a parse of the full input. Runtime exceptions give null, and evalIn then tries
			// parseDigits.
			try
			{
				global::com.ibm.icu.text.RuleBasedNumberFormat ruleBasedNumberFormat = new global::com.ibm.icu.text.RuleBasedNumberFormat(WordToNumberToken.getParseRules(locale), locale);
				global::java.lang.Number number = WordToNumberToken.tryFullParse(ruleBasedNumberFormat, input);
				if (number != null)
				{
					return number;
				}
				// Reached only when the plain text did not parse fully. For example, "Negative
				// five" becomes "minus five" and is parsed again with the same formatter.
				global::System.String alias = WordToNumberToken.negativeAlias(input, locale);
				return (alias != null) ? WordToNumberToken.tryFullParse(ruleBasedNumberFormat, alias) : null;
			}
			catch (global::System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.RuntimeException>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			67,
			113,
			127,
			1,
			97
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.lang.Number parseDigits(global::System.String input, global::java.util.Locale locale)
		{
			try
			{
				// Uses the ordinary number format of the locale; evalIn calls this only after the
				// spell-out parse fails. For example, in an English locale "1,234" parses fully to
				// 1234. A null locale falls back to the JVM default.
				global::java.text.NumberFormat numberFormat = global::java.text.NumberFormat.getInstance((locale == null) ? global::java.util.Locale.getDefault() : locale);
				return WordToNumberToken.tryFullParse(numberFormat, input);
			}
			catch (global::System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.RuntimeException>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			98,
			112,
			110,
			104,
			159,
			18,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static object toLongOrDouble(global::java.lang.Number number)
		{
			// Long and Integer become Long directly. Any other Number type goes through double and
			// becomes a Long only when the value is finite, whole and inside the long range;
			// otherwise it stays a Double.
			if (number is global::java.lang.Long || number is global::java.lang.Integer)
			{
				return global::java.lang.Long.valueOf(number.longValue());
			}
			double asDouble = number.doubleValue();
			// The bounds are -2^63 inclusive and 2^63 exclusive, so the long conversion cannot
			// saturate. For example, 123.0 becomes Long 123, while 1.5 and 1e19 stay Double.
			bool fitsLong = !global::java.lang.Double.isInfinite(asDouble) && !global::java.lang.Double.isNaN(asDouble) && asDouble == global::java.lang.Math.rint(asDouble) && asDouble >= -9.223372036854776E+18 && asDouble < 9.223372036854776E+18;
			return (!fitsLong) ? global::java.lang.Double.valueOf(asDouble) : global::java.lang.Long.valueOf(ByteCodeHelper.d2l(asDouble));
		}

		[Signature("(Ljava/util/Locale;)Ljava/lang/String;")]
		[LineNumberTable(105)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::System.String getParseRules(global::java.util.Locale locale)
		{
			// Builds the rules for a locale on its first request and returns the cached string
			// after that. A new ParseRulesFunction is created on each call but is only applied on
			// a cache miss.
			return (global::System.String)WordToNumberToken.parseRulesCache.computeIfAbsent(locale, new WordToNumberToken.ParseRulesFunction());
		}

		[LineNumberTable(new byte[]
		{
			75,
			103,
			105,
			113,
			98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.lang.Number tryFullParse(global::com.ibm.icu.text.RuleBasedNumberFormat format, global::System.String input)
		{
			// Accepts a result only when parsing consumed the whole input. For example, "twelve"
			// must end at index 6, and "twelve apples" gives null.
			global::java.text.ParsePosition value = new global::java.text.ParsePosition(0);
			global::java.lang.Number number = format.parse(input, value);
			return (number != null && value.getIndex() >= global::java.lang.String.instancehelper_length(input)) ? number : null;
		}

		[LineNumberTable(new byte[]
		{
			91,
			117,
			98,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::System.String negativeAlias(global::System.String input, global::java.util.Locale locale)
		{
			// The alias applies only to English; any other language, or a null locale, returns
			// null, so no second parse is tried.
			if (locale == null || !global::java.lang.String.instancehelper_equalsIgnoreCase("en", locale.getLanguage()))
			{
				return null;
			}
			// The match is case-insensitive, only at the very start, and only as a whole word, so
			// "negatively" is left untouched.
			global::System.String text = global::java.lang.String.instancehelper_replaceFirst(input, "(?i)^negative\\b", "minus");
			// Returning null when nothing was replaced stops parseSpelledOutNumberToNumber from
			// repeating an identical parse.
			return (!global::java.lang.String.instancehelper_equals(text, input)) ? text : null;
		}

		[LineNumberTable(new byte[]
		{
			83,
			103,
			105,
			113,
			98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.lang.Number tryFullParse(global::java.text.NumberFormat format, global::System.String input)
		{
			// Applies the same whole-input rule to a java.text.NumberFormat. For example, "12abc"
			// stops at index 2 and is rejected.
			global::java.text.ParsePosition value = new global::java.text.ParsePosition(0);
			global::java.lang.Number number = format.parse(input, value);
			return (number != null && value.getIndex() >= global::java.lang.String.instancehelper_length(input)) ? number : null;
		}

		[LineNumberTable(new byte[]
		{
			56,
			109,
			108,
			125,
			127,
			6,
			16,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static global::System.String buildParseRules(global::java.util.Locale x)
		{
			// Takes the locale's spell-out rule set (format kind 1) and reads back its rule text
			// through toString, splitting it on newlines.
			global::System.String concreteRulesSource = new global::com.ibm.icu.text.RuleBasedNumberFormat(x, 1).toString();
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length(concreteRulesSource));
			global::System.String[] array = global::java.lang.String.instancehelper_split(concreteRulesSource, "\n");
			foreach (global::System.String text in array)
			{
				// Lines that embed a decimal pattern substitution are dropped. All other lines are
				// kept in order, each with its newline.
				if (!WordToNumberToken.DECIMAL_FORMAT_RULE.matcher(global::java.lang.CharSequence.Cast(text)).find())
				{
					stringBuilder.append(text).append('\n');
				}
			}
			return stringBuilder.toString();
		}

		public override bool isUnary()
		{
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			190,
			103,
			112,
			159,
			22,
			114,
			103,
			103,
			99,
			105,
			103,
			104,
			134,
			99,
			100,
			115,
			100,
			105,
			137,
			100,
			169,
			100,
			138,
			138,
			100,
			106,
			100,
			134
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.windward.env.EquationException" })]
		internal override object evalIn(global::net.obteren.datasource.DataSourceNode node, global::net.obteren.datasource.DataSourceNode[] nodes, global::java.util.Locale locale, global::net.obteren.xmlreport.ReportProperties properties)
		{
			// At least one argument is required; when there are two, the second names the locale
			// of the words.
			int tokenCount = this.getTokenCount();
			if (tokenCount < this.numberOfArguments.intValue() - 1)
			{
				throw new net.obteren.env.EquationException(new global::java.lang.StringBuilder().append("Missing parameter for ").append(this.functionName).append("()").toString(), net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object textArg = this.getToken(0).evalScalar(node, nodes, locale, properties);
			global::net.obteren.util.parameters.CalvaLio calvaLio = net.obteren.util.parameters.CalvaLio.from(textArg);
			global::System.String @string = calvaLio.getString();
			// A text argument that cannot be read as a string returns CalvaLio's error value as
			// the function result.
			if (@string == null)
			{
				return calvaLio.getError();
			}
			@string = global::java.lang.String.instancehelper_trim(@string);
			if (global::java.lang.String.instancehelper_isEmpty(@string))
			{
				// Blank or whitespace-only text gives #VALUE! without any parse.
				return "#VALUE!";
			}
			global::java.util.Locale wordLocale = null;
			// The locale argument is read only when exactly two tokens are present. A null value,
			// a non-string value or an unusable tag leaves wordLocale null.
			if (tokenCount == 2)
			{
				object localeArg = this.getToken(1).evalScalar(node, nodes, locale, properties);
				if (localeArg != null)
				{
					global::net.obteren.util.parameters.CalvaLio localeParam = net.obteren.util.parameters.CalvaLio.from(localeArg);
					global::System.String localeName = localeParam.getString();
					if (localeName != null)
					{
						wordLocale = WordToNumberToken.parseLocale(localeName);
					}
				}
			}
			if (wordLocale == null)
			{
				wordLocale = WordToNumberToken.defaultLocale(locale, properties);
			}
			// Words are tried first, then numerals in the same locale. For example, "one hundred
			// twenty-three" parses to 123 and is returned as Long 123.
			global::java.lang.Number number = WordToNumberToken.parseSpelledOutNumberToNumber(@string, wordLocale);
			if (number == null)
			{
				number = WordToNumberToken.parseDigits(@string, wordLocale);
			}
			if (number == null)
			{
				return "#VALUE!";
			}
			return WordToNumberToken.toLongOrDouble(number);
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			101,
			143
		})]
		static WordToNumberToken()
		{
			// Both statics are set once here, before any parse, and are shared by every instance.
			WordToNumberToken.DECIMAL_FORMAT_RULE = global::java.util.regex.Pattern.compile("[=<>][#0][#0,.]*[=<>]");
			WordToNumberToken.parseRulesCache = new global::java.util.concurrent.ConcurrentHashMap();
		}

		/// <summary>
		/// Lets parseRulesCache.computeIfAbsent call buildParseRules for a missing Locale key.
		/// compose and andThen delegate to the interface's default behaviour.
		/// </summary>
		private sealed class ParseRulesFunction : global::java.util.function.Function
		{
			internal ParseRulesFunction()
			{
			}

			public object apply(object value)
			{
				return WordToNumberToken.buildParseRules((global::java.util.Locale)value);
			}

			public global::java.util.function.Function compose(global::java.util.function.Function before)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public global::java.util.function.Function andThen(global::java.util.function.Function after)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
