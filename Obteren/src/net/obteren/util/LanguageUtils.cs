/*
 * Guesses the language of a text with the optimaize langdetect library, turns language codes into
 * locale tags, and maps locale tags to a default Office font. The detector and text factory are
 * static and are built together on the first non-blank detection call, then reused. Blank input,
 * no result, or any exception during detection all give "en", which convertLanguageToCode turns
 * into "en-US". detectLanguageWithCode chains these two steps.
 */
using com.google.common.@base;
using com.optimaize.langdetect;
using com.optimaize.langdetect.i18n;
using com.optimaize.langdetect.ngram;
using com.optimaize.langdetect.profiles;
using com.optimaize.langdetect.text;
using ikvm.@internal;
using IKVM.Attributes;
using net.obteren.env;

using System;
using System.Runtime.CompilerServices;

namespace net.obteren.util
{
    public class LanguageUtils : java.lang.Object
    {
        /// <summary>
        /// Used only to warn when detection throws.
        /// </summary>
        private static Logger log;

        private const string DEFAULT_LANGUAGE = "en";

        private const string DEFAULT_LANGUAGE_CODE = "en-US";

        /// <summary>
        /// Null until the first non-blank detectLanguage call, which also creates
        /// textObjectFactory.
        /// </summary>
        private static LanguageDetector languageDetector;

        private static TextObjectFactory textObjectFactory;

        [LineNumberTable(29)]
        static LanguageUtils() => log = Logger.getLogger(ClassLiteral<LanguageUtils>.Value);

        /// <summary>
        /// Gets an available font to preferably render the specified language.
        /// </summary>
        /// <param name="lang">The language tag, such as "ja-jp".</param>
        /// <returns>The name of the font for the language, Calibri if there is no specific one.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        70, 113, 159, 160, 254, 134, 134, 134, 134, 134, 134, 134, 134, 134 })]
        public static string getDefaultOfficeFontForLang(string lang)
        {
            // Null becomes "" and falls to Calibri. Matching ignores case, so "JA-JP" gives "Yu
            // Gothic". Only full tags match, so "ja" alone also gives Calibri.
            string lowerLang = lang == null ? "" : java.lang.String.instancehelper_toLowerCase(lang);
            switch (lowerLang)
            {
                case "ko-kr":
                    return "Malgun Gothic";
                case "ja-jp":
                    return "Yu Gothic";
                case "zh-cn":
                    return "Microsoft YaHei";
                case "zh-tw":
                    return "Microsoft JhengHei";
                // Hong Kong shares the Taiwan font.
                case "zh-hk":
                    return "Microsoft JhengHei";
                case "ar-sa":
                    return "Segoe UI Arabic";
                case "he-il":
                    return "Segoe UI Hebrew";
                case "hi-in":
                    return "Nirmala UI";
                case "th-th":
                    return "Leelawadee UI";
                default:
                    return "Calibri";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        21, 103 })]
        public static string detectLanguageWithCode(string text)
        {
            // For example, French text detects as "fr" and maps to "fr-FR", and blank text gives
            // "en" and then "en-US".
            string language = detectLanguage(text);
            return convertLanguageToCode(language);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        159, 185, 112, 198, 103, 107, 107, 101, 106, 170, 124, 125, 127, 34, 98, 127,
        7 })]
        public static string detectLanguage(string text)
        {
            // Whitespace-only text is treated as empty and skips detection entirely.
            if (text == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(text)))
            {
                return DEFAULT_LANGUAGE;
            }
            try
            {
                // Both static fields are assigned together here, so checking only the detector
                // also covers the factory.
                if (languageDetector == null)
                {
                    java.util.List profiles = new LanguageProfileReader().readAllBuiltIn();
                    languageDetector = LanguageDetectorBuilder.create(NgramExtractors.standard()).withProfiles(profiles).build();
                    // The large-text factory prepares the input text before detection.
                    textObjectFactory = CommonTextObjectFactories.forDetectingOnLargeText();
                }
                TextObject textObject = textObjectFactory.forText(java.lang.CharSequence.Cast(text));
                Optional detected = languageDetector.detect(java.lang.CharSequence.Cast(textObject));
                // An empty Optional means no confident guess and gives "en"; otherwise only the
                // language part of the locale is returned, such as "de".
                return !detected.isPresent() ? DEFAULT_LANGUAGE : ((LdLocale)detected.get()).getLanguage();
            }
            catch (java.lang.Exception ex)
            {
                // The full input text goes into the log message; any Java exception falls back to
                // the default language.
                log.warn("Failed to detect language for text: " + text, ex);
                return DEFAULT_LANGUAGE;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        31, 191, 162, 137, 166, 166, 166, 166, 166, 166, 166, 166, 134 })]
        public static string convertLanguageToCode(string language)
        {
            // Accepts two- and three-letter codes in any case, so "FRA" gives "fr-FR". Unlisted
            // codes such as "ru" give "en-US".
            string lowerLanguage = java.lang.String.instancehelper_toLowerCase(language);
            switch (lowerLanguage)
            {
                case "fr":
                case "fra":
                    return "fr-FR";
                case "de":
                case "deu":
                    return "de-DE";
                case "es":
                case "spa":
                    return "es-ES";
                case "zh":
                case "zho":
                    return "zh-CN";
                case "ko":
                case "kor":
                    return "ko-KR";
                case "ar":
                case "ara":
                    return "ar-SA";
                case "it":
                case "ita":
                    return "it-IT";
                case "ja":
                case "jpn":
                    return "ja-JP";
                // Listed explicitly, but the result is the same as the default branch.
                case DEFAULT_LANGUAGE:
                case "eng":
                    return DEFAULT_LANGUAGE_CODE;
                default:
                    return DEFAULT_LANGUAGE_CODE;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(28)]
        public LanguageUtils() { }

    }
}
