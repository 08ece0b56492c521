/*
 * Defines the NUMBERTOWORD macro function, which spells out a whole number in words for a chosen
 * locale. evalIn first picks the locale: the optional second argument if it parses, otherwise the
 * evaluation locale, then the report.locale property, then the JVM default. It parses the first
 * argument as a number in that locale and checks it against the size and fraction limits. Values
 * within the limits go to ICU's spell-out rules; values outside them, and any ICU failure, are
 * shown as grouped digits, and a warning is logged.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.util.number;
using net.obteren.util.parameters;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// Spells out a number as a word in the specified locale (e.g. NumberToWord(123) -> "one hundred twenty-three").
    /// </summary>
    public class NumberToWordToken : FuncToken
    {
        /// <summary>
        /// Records a warning each time raw digits are shown in place of words.
        /// </summary>
        private static readonly Logger log = Logger.getLogger(typeof(NumberToWordToken));

        /// <summary>
        /// Equal to 10^15; values whose absolute value reaches this are shown as digits instead of
        /// words.
        /// </summary>
        private static readonly java.math.BigDecimal WORD_LIMIT = java.math.BigDecimal.valueOf(1000000000000000L);

        public NumberToWordToken() : base(1)
        {
            functionName = "NUMBERTOWORD";
            functionFullName = functionName + "(value, locale)";
            functionDescription = "Converts a numeric value into its spelled-out word form (e.g. 123 -> \"one hundred twenty-three\") in the specified locale.";
            argumentName = new string[] { "value", "locale" };
            argumentDescription = new string[] {
                "The numeric value to convert to words.",
                "Optional. The locale to spell the number out in, e.g. \"en\" or \"zh\". Defaults to the report locale."
            };
            argumentType = new string[] { "number", "text" };
            // Derived from the argument names, so it is 2 even though the locale argument is
            // optional.
            numberOfArguments = java.lang.Integer.valueOf(argumentName.Length);
            category = "Text";
        }

        /// <summary>Parses a locale string (e.g. "en", "zh-CN"), or returns null if it can't be parsed.</summary>
        private static java.util.Locale parseLocale(string locale)
        {
            try
            {
                java.util.Locale parsed = ObriTro.loadLocale(locale);
                // A locale with an empty language, or any exception while loading one, counts as
                // unparsable, so the caller falls back to defaultLocale.
                return string.IsNullOrEmpty(parsed.getLanguage()) ? null : parsed;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>Locale passed to us, else the report's report.locale property, else the default locale.</summary>
        private static java.util.Locale defaultLocale(java.util.Locale passed, ReportProperties props)
        {
            if (passed != null)
                return passed;
            if (props != null)
            {
                // report.locale is used only when props is present and the loaded locale is not
                // null.
                java.util.Locale fromReport = ObriTro.loadLocale(props.get("report.locale").stringValue());
                if (fromReport != null)
                    return fromReport;
            }
            return java.util.Locale.getDefault();
        }

        /// <summary>Converts a value to a number, parsing strings using the locale's number format.</summary>
        private static java.lang.Number parseNumber(object obj, java.util.Locale locale)
        {
            if (obj is java.lang.Number)
                return (java.lang.Number)obj;

            // Anything other than a Number or a string, including null, yields null, which evalIn
            // reports as a parse failure.
            if (!(obj is string))
                return null;

            string s = ((string)obj).Trim();
            if (s.Length == 0)
                return null;
            java.text.NumberFormat format = java.text.NumberFormat.getInstance(locale == null ? java.util.Locale.getDefault() : locale);
            java.text.ParsePosition position = new java.text.ParsePosition(0);
            java.lang.Number number = format.parse(s, position);
            // The whole trimmed string must be consumed; for example, "12abc" parses 12 but stops
            // at index 2, so null is returned.
            return number == null || position.getIndex() != s.Length ? null : number;
        }

        /// <summary>Formats a value as digits in the given locale, with grouping separators.</summary>
        private static string formatAsDigits(java.math.BigDecimal value, java.util.Locale locale)
        {
            java.text.NumberFormat format = java.text.NumberFormat.getInstance(locale == null ? java.util.Locale.getDefault() : locale);
            format.setGroupingUsed(true);
            // The fraction digits follow the value's scale, so 1.50 (scale 2) keeps two decimals,
            // and a negative scale gives zero.
            format.setMaximumFractionDigits(Math.Max(0, value.scale()));
            return format.format(value);
        }

        /// <summary>
        /// Spells out a whole number in the given locale using its ICU spell-out rules.
        /// Falls back to raw digits if the rules fail.
        /// </summary>
        private static string spellOut(java.math.BigDecimal value, java.util.Locale locale)
        {
            try
            {
                com.ibm.icu.text.RuleBasedNumberFormat rules = new com.ibm.icu.text.RuleBasedNumberFormat(locale, com.ibm.icu.text.RuleBasedNumberFormat.SPELLOUT);
                // longValueExact throws for a fractional part or a value outside the long range,
                // and the catch below then shows digits.
                return rules.format(value.longValueExact());
            }
            catch (System.Exception e)
            {
                log.warn(java.lang.String.format("NumberToWordToken value [%f] encountered ICU failure [%s]. Displaying raw value", new object[] { value, e.Message }));
                return formatAsDigits(value, locale);
            }
        }

        public override bool isUnary()
        {
            return false;
        }

        internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2)
        {
            int size = getTokenCount();
            // One argument is enough because the locale argument may be left out.
            if (size < numberOfArguments.intValue() - 1) // locale argument is optional
                throw new EquationException("Missing parameter for " + functionName + "()", EquationException.WRONG_NUMBER_OF_PARAMETERS);

            // optional locale argument (defaults to the report locale)
            java.util.Locale wordLocale = null;
            // The locale argument is read only when exactly two arguments are present; a null
            // value or an unparsable string leaves wordLocale null.
            if (size == 2)
            {
                object localeObj = getToken(1).evalScalar(dataNode, context, locale, context2);
                if (localeObj != null)
                {
                    CalvaLio parm = CalvaLio.from(localeObj);
                    string localeString = parm.getString();
                    if (localeString != null)
                        wordLocale = parseLocale(localeString);
                }
            }
            if (wordLocale == null)
                wordLocale = defaultLocale(locale, context2);

            object first = getToken(0).evalScalar(dataNode, context, locale, context2);
            // The number is parsed with the word locale rather than the evaluation locale, so the
            // grouping and decimal separators follow the chosen language.
            java.lang.Number number = parseNumber(first, wordLocale);
            if (number == null)
                throw new EquationException("Failed to parse parameter " + (first ?? "null") + " as a number.", EquationException.INVALID_PARAMETER_TYPE);

            java.math.BigDecimal value = NumberUtils.ensureBigDecimal(number);
            // For example, 123 is spelled out; 12.50 strips to 12.5 with scale 1 and is shown as
            // digits; 2E+3 strips to scale -3, which is not above 0, so it is spelled out.
            if (value.abs().compareTo(WORD_LIMIT) >= 0 || value.stripTrailingZeros().scale() > 0)
            {
                log.warn(java.lang.String.format("NumberToWordToken value [%f] is outside the limit. Displaying raw value", new object[] { value }));
                return formatAsDigits(value, wordLocale);
            }

            return spellOut(value, wordLocale);
        }
    }
}
