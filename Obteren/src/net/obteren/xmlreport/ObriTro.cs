/*
 * Supplies static helpers for report generation: localized resource strings, default number and
 * date format patterns, default Word font sizes, barcode images, and three default locales
 * (general, Asian and bidi). Locales and format patterns come from ReportProperties and are loaded
 * lazily. Each locale or format getter first calls ctor, which fills the static fields once, on
 * the first call that finds localeDefault still null. Later calls reuse the cached values, so
 * changes to the properties after that first load are not picked up.
 */
using com.google.zxing;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.text;
using java.util;
using net.obteren.env;
using net.obteren.util;
using System;
using Object = System.Object;

namespace net.obteren.xmlreport
{
    /// <summary>
    /// An abstract holder whose members are all static, so callers use the class name rather than
    /// an instance.
    /// </summary>
    public abstract class ObriTro : System.Object
    {
        /// <summary>
        /// Only the logger is set here; the locale and format fields stay null until ctor runs from
        /// one of the getters.
        /// </summary>
        static ObriTro()
        {
            log = Logger.getLogger(ClassLiteral<ObriTro>.Value);
        }

        [LineNumberTable(31)]
        public ObriTro() : base()
        {
        }

        /// <summary>
        /// Looks the key up through SystemWrapper's resource bundle; the overloads below use the
        /// result as a MessageFormat pattern.
        /// </summary>
        public static string getResource(string key)
        {
            return SystemWrapper.getResourceFromBundle(key);
        }

        /// <summary>
        /// The single value fills placeholder {0}, so a pattern "File {0} missing" with "a.xml"
        /// gives "File a.xml missing".
        /// </summary>
        public static string getResource(string key, string @var)
        {
            return MessageFormat.format(ObriTro.getResource(key), new object[] { @var });
        }

        public static string getResource(string key, object[] vars)
        {
            return MessageFormat.format(ObriTro.getResource(key), vars);
        }

        [LineNumberTable(new byte[] {
            159, 134, 101, 103, 134, 107, 103, 103, 
            126, 13
        })]
        public static string getFormatNumber(Locale locale)
        {
            // Loads the configured format.number before the cached value is checked, so a
            // configured pattern is seen even on the first call.
            ObriTro.ctor();
            if (formatNumber != null)
            {
                return formatNumber;
            }
            // With no configured pattern, one is built from the JVM default locale's number
            // format; the locale argument is not read on this path.
            DecimalFormat decimalFormat = (DecimalFormat)NumberFormat.getNumberInstance();
            DecimalFormatSymbols decimalFormatSymbols = decimalFormat.getDecimalFormatSymbols();
            string str = decimalFormat.toPattern();
            // Adds an explicit negative subpattern after ';': a pattern of #,##0.### becomes
            // #,##0.###;-#,##0.###, using the locale's minus sign.
            str = new StringBuilder().append(str).append(";".ToString()).append(decimalFormatSymbols.getMinusSign()).append(str).toString();
            return str;
        }

        [LineNumberTable(new byte[] {
            159, 118, 101, 103, 134
        })]
        public static string getFormatDate(Locale locale)
        {
            ObriTro.ctor();
            if (formatDate != null)
            {
                return formatDate;
            }
            // Unlike the number format, there is no computed fallback, so callers get null when
            // format.date is not set.
            return null;
        }

        [Obsolete]
        [LineNumberTable(new byte[] { 159, 203 })]
        public static string getProperty(string name)
        {
            // Delegates with a null default, so an unset property yields null.
            return ObriTro.getProperty(name, null);
        }

        [LineNumberTable(new byte[]
        {
            161, 130, 100, 150, 221, 27, 131, 131
        })]
        public static int getDefFontSize(int version)
        {
            // Passing -1 reads word.version from ReportProperties instead of using a
            // caller-supplied version.
            if (version == -1)
            {
                version = new ReportProperties().get("word.version").intValue();
            }
            int result;
            // Maps versions to sizes: 2000, 2002 and 2003 give 24, 2007 and 2010 give 20, and any
            // other value, such as 2013, gives 22.
            switch (version)
            {
                case 2000:
                case 2002:
                case 2003:
                    {
                        result = 24;
                        break;
                    }
                case 2007:
                case 2010:
                    {
                        result = 20;
                        break;
                    }
                default:
                    {
                        result = 22;
                        break;
                    }
            }
            return result;
        }

        [LineNumberTable(new byte[]
        {
            159, 166, 228, 231, 230, 122, 136
        })]
        public static int getDefFontSize()
        {
            // Uses -1 so the version comes from the word.version report property.
            return ObriTro.getDefFontSize(-1);
        }

        [LineNumberTable(94)]
        public static Locale getDefaultLocale()
        {
            ObriTro.ctor();
            // ctor guarantees this is non-null after it returns, falling back to the JVM default
            // locale.
            return ObriTro.localeDefault;
        }

        [LineNumberTable(97)]
        public static Locale getDefaultBidiLocale()
        {
            ObriTro.ctor();
            // Defaults to Arabic/Saudi Arabia when report.locale_bidi is unset, shorter than two
            // characters or unparseable.
            return ObriTro.localeBidiDefault;
        }

        [LineNumberTable(100)]
        public static Locale getDefaultAsianLocale()
        {
            ObriTro.ctor();
            return ObriTro.localeAsianDefault;
        }

        [LineNumberTable(new byte[]
        {
            159, 132, 180, 99, 169, 136, 169
        })]
        public static Locale loadLocale(string str)
        {
            // Null or empty input returns null rather than throwing, and ctor treats that null as
            // a reason to use a fallback locale.
            if (StringUtils.isNullOrEmpty(str))
            {
                return null;
            }
            Locale locale;
            try
            {
                // Tries the string as a BCP 47 language tag first, so "en-US" is accepted here.
                // "en_US" is ill-formed because of the underscore and reaches the fallback below.
                locale = new Locale.Builder().setLanguageTag(str).build();
            }
            catch (IllformedLocaleException)
            {
                locale = null;
            }
            if (locale != null)
            {
                TRAP.trap();
                return locale;
            }
            // The fallback accepts only two or five characters; any other length throws
            // IllegalArgumentException rather than returning null.
            if (str.Length != 2 && str.Length != 5)
            {
                string text = "Locale string must be of the form en or en_US. Was set to " + str;
                throw new IllegalArgumentException(text);
            }
            if (str.Length == 2)
            {
                return new Locale(str);
            }
            // For five characters, the first two are the language and the text from index 3 is the
            // country, skipping the separator: "en_US" gives language en, country US.
            return new Locale(str.Substring(0, 2), str.Substring(3));
        }

        [LineNumberTable(new byte[]
        {
            159, 2, 103, 129, 134, 113, 108, 140, 
            107, 103, 106, 223, 52, 108, 235, 52, 
            108, 153, 107, 103, 116, 255, 52, 69, 
            109, 181, 109, 117
        })]
        private static void ctor()
        {
            // Uses localeDefault as the loaded flag because it is assigned first and is never left
            // null once loading runs.
            if (ObriTro.localeDefault != null)
            {
                return;
            }
            ReportProperties reportProperties = new ReportProperties();
            string text = reportProperties.get("report.locale").stringValue();
            // A value shorter than two characters is treated as unset, so loadLocale is not called
            // and the JVM default locale is used.
            if (text == null || text.Length < 2)
            {
                ObriTro.localeDefault = Locale.getDefault();
            }
            else
            {
                // An IllegalArgumentException thrown by loadLocale is not caught here; only a null
                // result leads to the fallback and the warning.
                ObriTro.localeDefault = ObriTro.loadLocale(text);
                if (ObriTro.localeDefault == null)
                {
                    ObriTro.localeDefault = Locale.getDefault();
                    ObriTro.log.warn(new StringBuilder().append("Cannot create locale for ").append(text).append(", setting to ").append(ObriTro.localeDefault.getLanguage()).append('_').append(ObriTro.localeDefault.getCountry()).toString());
                }
            }
            // The Asian locale follows the same rules as the main locale, with the JVM default as
            // its fallback.
            text = reportProperties.getString("report.locale_asian");
            if (text == null || text.Length < 2)
            {
                ObriTro.localeAsianDefault = Locale.getDefault();
            }
            else
            {
                ObriTro.localeAsianDefault = ObriTro.loadLocale(text);
                if (ObriTro.localeAsianDefault == null)
                {
                    ObriTro.localeAsianDefault = Locale.getDefault();
                    ObriTro.log.warn(new StringBuilder().append("Cannot create locale for ").append(text).append(", setting to ").append(ObriTro.localeAsianDefault.getLanguage()).append('_').append(ObriTro.localeAsianDefault.getCountry()).toString());
                }
            }
            text = reportProperties.getString("report.locale_bidi");
            if (text == null || text.Length < 2)
            {
                ObriTro.localeBidiDefault = new Locale("AR", "sa");
            }
            else
            {
                ObriTro.localeBidiDefault = ObriTro.loadLocale(text);
                if (ObriTro.localeBidiDefault == null)
                {
                    ObriTro.localeBidiDefault = new Locale("AR", "sa");
                    ObriTro.log.warn(new StringBuilder().append("Cannot create locale for ").append(text).append(", setting to ").append(ObriTro.localeBidiDefault.getLanguage()).append('_').append(ObriTro.localeBidiDefault.getCountry()).toString());
                }
            }
            // The format fields are assigned only when the property is set, so otherwise they stay
            // null and the getters fall back.
            if (reportProperties.isSet("format.number"))
            {
                ObriTro.formatNumber = reportProperties.get("format.number").stringValue();
            }
            if (reportProperties.isSet("format.date"))
            {
                ObriTro.formatDate = reportProperties.get("format.date").stringValue();
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 105, 103, 103, 99, 102
        })]
        [Obsolete]
        public static string getProperty(string name, string def)
        {
            // A value from ObterenWrapper wins and is trimmed; otherwise the JVM system property
            // is used with def as its default, untrimmed.
            string property = ObterenWrapper.getProperty(name);
            // A value from ObterenWrapper takes precedence and is trimmed. Otherwise the JVM
            // system property is returned untrimmed, with def as the default.
            if (property != null)
            {
                return property.Trim();
            }
            return java.lang.System.getProperty(name, def);
        }

        [LineNumberTable(new byte[]
        {
            161, 35, 127, 14, 97, 127, 12, 98
        })]
        [Throws(new string[] { "java.io.IOException" })]
        public static byte[] createBarcode(int dpi, string barcodeFormat, string value, int widthTwips, int heightTwips)
        {
            byte[] array;
            try
            {
                // dpi, format, value and the twip sizes are passed through unchanged to
                // XmlSubNodeVisitor.
                array = XmlSubNodeVisitor.createBarcode(dpi, barcodeFormat, value, widthTwips, heightTwips);
            }
            catch (WriterException ex)
            {
                // Both WriterException and DataSourceException are rethrown as IOException with
                // the original as cause, so callers handle one checked exception type.
                throw new IOException("createBarcode() error " + ex.getMessage(), ex);
            }
            catch (DataSourceException ex)
            {
                throw new IOException("createBarcode() error " + ex.getMessage(), ex);
            }
            return array;
        }

        /// <summary>
        /// Default DPI used if unspecified
        /// </summary>
        public const int DEFAULT_DPI = 96;

        /// <summary>
        /// Default DPI used if unspecified in chart instructions
        /// </summary>
        public const int DEFAULT_CHART_DPI = 300;

        /// <summary>
        /// The default locale for the reports. As set in the reports.properties.
        /// </summary>
        private static Locale localeDefault;

        /// <summary>
        /// The default Asian locale for the reports. As set in the reports.properties.
        /// </summary>
        private static Locale localeAsianDefault;

        /// <summary>
        /// The default bidi locale for the reports. As set in the reports.properties.
        /// </summary>
        private static Locale localeBidiDefault;

        /// <summary>
        /// The default Date format for the reports. As set in the reports.properties.
        /// </summary>
        private static string formatDate;

        /// <summary>
        /// The default Number format for the reports. As set in the reports.properties.
        /// </summary>
        private static string formatNumber;

        /// <summary>
        /// Logger for this class
        /// </summary>
        private static Logger log;
    }
}
