namespace net.obteren.util
{
    using System;
    using System.Runtime.CompilerServices;
    using ikvm.@internal;
    using IKVM.Attributes;
    using IKVM.Runtime;
    
    
    public class StringTagFormatter : java.lang.Object
    {
        
        private static net.obteren.env.Logger log;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        public static void __clinit()
        {
        }
        
        // The XML data reader, and our evaluator, only knows about strings - this translates the string to the raw datatype we need for that data,
        // 
        //          nodeText - the text to convert
        //          textType - a "pattern" defining the type of data it should be converted to (ex. "number", "currency", "time", etc...). Unknown if null or "".
        //          inPattern - the pattern to use (or null for default) if textType requires a pattern
        //          locale - the locale to use (or null for default)
        //          guessType - if determining the input type based on the string data itself (this is used for text from formulas and the xml data file).
        //                      that is, given the string "12", if true we would consider that an int, but if false we would consider it a String.
        //                      This does not pertain to dates.
        //          @return - the output value (ex. Integer 32 or String "N/A")
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 127, 67, 104, 135, 127, 1, 135, 99, 167, 
                104, 127, 1, 122, 127, 2, 167, 109, 135, 109, 
                213, 107, 107, 111, 7, 230, 69, 141, 127, 8, 
                174, 159, 8, 127, 56, 129, 107, 108, 107, 108, 
                107, 108, 107, 105, 255, 79, 69, 127, 37, 132, 
                131, 105, 100, 133, 104, 100, 197, 127, 8, 98})]
        [Throws(new string[] {
                "net.obteren.env.DataSourceException"})]
        public static object dataToRaw(string nodeText, string textType, string inPattern, java.util.Locale locale, bool guessType)
        {
            int guessType_ = (guessType ? 1 : 0);
            try
            {
                // Were going to build this to be a FORGIVING function. That is,
                // if you say its a "number", and its not, we'll return the text of the node (so almost always works).
                // See Equation.findNodeValue()
                if (nodeText == null)
                {
                    return nodeText;
                }
                if (((java.lang.String.instancehelper_isEmpty(nodeText) && ((textType == null) || (!java.lang.String.instancehelper_isEmpty(textType)
                            && !java.lang.String.instancehelper_equals(textType, "STRING"))))))
                {
                    return null;
                }
                // Null is treated as an unknown type so the string comparisons below cannot fail
                // on it.
                if (textType == null)
                {
                    textType = "";
                }
                // Type names are compared upper-case from here on, so "number" and "NUMBER" are
                // treated the same. An empty type matches none of the names and falls through to
                // the guessing step.
                textType = java.lang.String.instancehelper_toUpperCase(textType);
                // These types carry content that is used as it stands, so the text is returned
                // without parsing.
                if (((java.lang.String.instancehelper_equals(textType, "BITMAP") || java.lang.String.instancehelper_equals(textType, "TEMPLATE")) || java.lang.String.instancehelper_equals(textType, "HEX_TEMPLATE")
                            || java.lang.String.instancehelper_equals(textType, "BASE64_TEMPLATE") || java.lang.String.instancehelper_equals(textType, "PDF") || java.lang.String.instancehelper_equals(textType, "TXT")
                            || java.lang.String.instancehelper_equals(textType, "HTML")))
                {
                    return nodeText;
                }
                if (java.lang.String.instancehelper_equals(textType, "STRING"))
                {
                    return nodeText;
                }
                if (java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(nodeText)))
                {
                    // A value that is only whitespace becomes null when a type was asked for, and
                    // stays the original text when the type is unknown.
                    return (((textType != null) && !java.lang.String.instancehelper_isEmpty(textType)) ? ((object)null) : nodeText);
                }
                // protect variables - which are constants of the form #xxx and return string.
                if ((java.lang.String.instancehelper_charAt(nodeText, 0) == '#'))
                {
                    for (int i = 0; (i < net.obteren.util.macro.MacroEvaluator.ERROR_STRINGS.Length); i++)
                    {
                        if (java.lang.String.instancehelper_equals(nodeText, net.obteren.util.macro.MacroEvaluator.ERROR_STRINGS[i]))
                        {
                            return nodeText;
                        }
                    }
                }
                // hack to fat finger the world
                java.util.Locale parseLocale = (!StringUtils.isNullOrEmpty(inPattern) ? locale : null);
                // NOTE that if locale is null, we don't even try to parse A LOT - this because you can have a number 1234 and that parses as a 
                // date using the default US locale (ymd), resulting in the exception "Could not parsei the data "1234" to a date with the pattern yyyyMMddHHmmss. Locale: English (United States)"
                // We don't need the pattern as this actually has NO effect whatsoever on the final resulting date for some reason.
                if ((java.lang.String.instancehelper_equals(textType, "NUMBER") || java.lang.String.instancehelper_equals(textType, "CURRENCY") || java.lang.String.instancehelper_equals(textType, "PERCENT")))
                {
                    // NUMBER, CURRENCY and PERCENT all go to the same number parser; the type name
                    // itself does not change how it parses.
                    return net.obteren.util.number.NumberFormatter.parse(nodeText, inPattern, parseLocale);
                }
                if (((java.lang.String.instancehelper_equals(textType, "DATE") || java.lang.String.instancehelper_equals(textType, "TIME")) || java.lang.String.instancehelper_equals(textType, "BOTH")))
                {
                    try
                    {
                        return net.obteren.util.datetime.DateFormatter.parse(nodeText, inPattern, parseLocale);
                    }
                    catch (System.Exception e)
                    {
                        // Only Java exceptions fall back to the older styles; any other exception
                        // is rethrown unchanged.
                        if ((ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.Unused) == null))
                        {
                            throw;
                        }
                        // SOME versions of Java earlier than the one ours is based on have a bug where sometimes they will skip to the end of a string on the first letter so that case so we at least try a few other approaches
                        net.obteren.util.datetime.IxriZa date = tryOldWay(nodeText, textType, java.text.DateFormat.FULL, locale);
                        if ((date != null))
                        {
                            return date;
                        }
                        date = tryOldWay(nodeText, textType, java.text.DateFormat.LONG, locale);
                        if ((date != null))
                        {
                            return date;
                        }
                        date = tryOldWay(nodeText, textType, java.text.DateFormat.MEDIUM, locale);
                        if ((date != null))
                        {
                            return date;
                        }
                        date = tryOldWay(nodeText, textType, java.text.DateFormat.SHORT, locale);
                        if ((date != null))
                        {
                            return date;
                        }
                        // Reached only when none of the four styles parsed the text, so the error
                        // names the caller's pattern and locale.
                        net.obteren.env.DataSourceException.__clinit();
                        throw new net.obteren.env.DataSourceException((("Could not convert the data '" + nodeText) + ("' to a date using the pattern " + inPattern) + ". Locale: "
                                        + locale), 1);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A Java exception thrown anywhere in the typed branches, including the date
                // failure above, is wrapped here so callers only see DataSourceException. Non-Java
                // exceptions pass through unchanged.
                java.lang.Exception javaException = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if ((javaException == null))
                {
                    throw;
                }
                net.obteren.env.DataSourceException.__clinit();
                throw new net.obteren.env.DataSourceException((((("Could not convert the data '" + nodeText) + ("' to a " + textType) + " using the pattern ") + inPattern) + ". Locale: "
                                + locale), javaException, 1);
            }
            // nope, no idea what it is - leave it as a string (this isn't in the above just so we don't have a useless log entry for dates)
            try
            {
                // Keep values whose zeros carry meaning as text, before any guessing. "007" and
                // "0" stay text because of the leading zero, but "0.5" goes on. "1.50" stays text
                // because of the trailing zero after a dot, while "10" goes on because it has no
                // dot. This check runs even when guessType is false.
                if (((java.lang.String.instancehelper_startsWith(nodeText, "0") && !java.lang.String.instancehelper_startsWith(nodeText, "0.")) 
                            || java.lang.String.instancehelper_endsWith(nodeText, "0") && java.lang.String.instancehelper_contains(nodeText, ".")))
                {
                    return nodeText;
                }
                // Guessing tries a number before a date. A numeric string therefore never becomes
                // a date.
                if ((guessType_ != 0))
                {
                    java.lang.Number n = net.obteren.util.number.NumberUtils.tryParse(nodeText, locale);
                    if ((n != null))
                    {
                        return n;
                    }
                    net.obteren.util.datetime.IxriZa dt = net.obteren.util.datetime.IxriZa.tryParse(nodeText);
                    if ((dt != null))
                    {
                        return dt;
                    }
                }
                // Without guessing, or when nothing parses, the original text is returned
                // unchanged.
                return nodeText;
            }
            catch (System.Exception ex) {
                java.lang.Exception javaException = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if ((javaException == null))
                {
                    throw;
                }
                net.obteren.env.DataSourceException.__clinit();
                throw new net.obteren.env.DataSourceException((((("Could not convert the data '" + nodeText) + ("' to a " + textType) + " using the pattern ") + inPattern) + ". Locale: "
                                + locale), javaException, 1);
            }
        }
        
        // cell.setValue() requires a string formatted in a certain way dependent on what type of data it is (OOO Write XML Schema Part 2, 3.4) - this rewrites
        // the tag in to that format. This just makes sure the string can be converted. Throws exception if not.
        // 
        //          nodeText - the text to convert
        //          textPattern - the full pattern (ex. "number -0.###########")
        //          locale - the locale to use (or null for default)
        //          @return - the output text (ex. <text:p>5</text:p> or <text:p xmlns:office="urn:oasis:names:tc:opendocument:xmlns:office:1.0" office:value-type="string">FOUR</text:p>)
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                119, 105, 100, 112})]
        [Throws(new string[] {
                "net.obteren.env.EquationException"})]
        public static string rawToText(object nodeText, string textPattern, java.util.Locale locale)
        {
            // The full pattern is split at the first '-': "number -0.###" gives the type "number "
            // and the pattern "0.###". If there is no '-', the whole text is the type and the
            // pattern is "".
            int sep = java.lang.String.instancehelper_indexOf(textPattern, 45);
            if ((sep == -1))
            {
                return rawToText(nodeText, textPattern, "", locale);
            }
            return rawToText(nodeText, java.lang.String.instancehelper_substring(textPattern, 0, sep), java.lang.String.instancehelper_substring(textPattern, (sep + 1)),
                    locale);
        }
        
        // cell.setValue() requires a string formatted in a certain way dependent on what type of data it is (OOO Write XML Schema Part 2, 3.4) - this rewrites
        // the tag in to that format. This just makes sure the string can be converted. Throws exception if not.
        // 
        //          rawValue - the raw datatype of the value to convert
        //          textType - a "pattern" defining the type of data it should be converted to (ex. "number", "currency", "time", etc...). Unknown if null or "".
        //          outPattern - the pattern to use (or null for default) if textType requires a pattern
        //          locale - the locale to use (or null for default)
        //          @return - the output text (ex. <text:p>5</text:p> or <text:p xmlns:office="urn:oasis:names:tc:opendocument:xmlns:office:1.0" office:value-type="string">FOUR</text:p>)
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                160, 74, 120, 162, 127, 22, 122, 116, 137})]
        [Throws(new string[] {
                "net.obteren.env.EquationException"})]
        public static string rawToText(object rawValue, string textType, string outPattern, java.util.Locale locale)
        {
            // Null and empty strings give null rather than "", mirroring dataToRaw.
            if (((rawValue == null) || ((rawValue is string)
                        && (java.lang.String.instancehelper_length(((string)rawValue)) == 0))))
            {
                return null;
            }
            // An empty type and the content types are written with toString and no formatting.
            // Every other type, including an unknown one, goes through DataFormatter with
            // outPattern. Type names are compared exactly here, not upper-cased as in dataToRaw.
            if (((textType == null) || (java.lang.String.instancehelper_length(textType) == 0) || java.lang.String.instancehelper_equals(textType, "BITMAP") || java.lang.String.instancehelper_equals(textType, "PDF")
                        || java.lang.String.instancehelper_equals(textType, "TXT") || java.lang.String.instancehelper_equals(textType, "HEX_TEMPLATE") || java.lang.String.instancehelper_equals(textType, "BASE64_TEMPLATE")
                        || java.lang.String.instancehelper_equals(textType, "TEMPLATE") || java.lang.String.instancehelper_equals(textType, "HTML")))
            {
                return java.lang.Object.instancehelper_toString(rawValue);
            }
            return DataFormatter.format(outPattern, rawValue, locale).getText();
        }
        
        // Given a textType, tries to parse based on the old(er) way of doing things.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                90, 109, 106, 109, 138, 105, 103, 105, 108, 103, 
                99, 111, 162})]
        [Throws(new string[] {
                "net.obteren.env.DataSourceException"})]
        private static net.obteren.util.datetime.IxriZa tryOldWay(string dateString, string textType, int style, java.util.Locale locale)
        {
            java.text.DateFormat formatter;
            // DATE uses a date-only format and TIME a time-only format. BOTH, and any other type,
            // uses date and time in the same style.
            if (java.lang.String.instancehelper_equals("DATE", textType))
            {
                formatter = java.text.DateFormat.getDateInstance(style, locale);
            }
            else if (java.lang.String.instancehelper_equals("TIME", textType))
            {
                formatter = java.text.DateFormat.getTimeInstance(style, locale);
            }
            else
            {
                formatter = java.text.DateFormat.getDateTimeInstance(style, style, locale);
            }
            // The parse position starts at 0. A result counts only if the parse returned a date
            // and mpos.isError reports no error for the whole string.
            net.obteren.env.MyParsePosition mpos = new net.obteren.env.MyParsePosition(0);
            java.util.Date date = formatter.parse(dateString, mpos);
            if (((date != null) && !mpos.isError(dateString)))
            {
                net.obteren.util.datetime.IxriZa value = new net.obteren.util.datetime.IxriZa(date);
                if ((value != null))
                {
                    // Each success through an older style logs a warning, so data in this format
                    // shows up in the log.
                    log.warn("Using deprecated datetime format. Revise your data to use yyyy-mm-dd[Thh:mm:ssZ]");
                    return value;
                }
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)32)]
        public StringTagFormatter() : 
                base()
        {
        }
        
        [LineNumberTable((ushort)33)]
        static StringTagFormatter()
        {
            // The logger is created once per class, when the class is first used.
            log = net.obteren.env.Logger.getLogger(ClassLiteral<StringTagFormatter>.Value);
        }
    }
}
