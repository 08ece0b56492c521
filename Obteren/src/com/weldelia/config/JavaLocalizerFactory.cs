/*
 * Chooses and caches a number formatter (Numberer) for each language and country pair.
 * Language-to-class mappings come from setLocalizationClass or setLanguageProperties and are
 * stored under lower-case keys. getNumberer first checks a cache keyed by "language|country". On a
 * miss it tries an ICU numberer when the platform and licence allow it. Otherwise it looks up a
 * registered class by language tag, falling back to the English numberer. copy keeps the mappings
 * but starts with an empty cache.
 */
using com.weldelia.config.pe;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr.number;
using net.sf.saxon.lib;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using System.Runtime.CompilerServices;

#nullable disable
namespace com.weldelia.config
{
  public class JavaLocalizerFactory : LocalizerFactory
  {
    /// <summary>
    /// Supplies the default language and country, the licence check and class instantiation.
    /// </summary>
    private Configuration config;
    /// <summary>
    /// Maps a lower-case language tag to the fully qualified name of a Numberer class.
    /// </summary>
    [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
    private HashMap numbererClassNames;
    /// <summary>
    /// Cache of created numberers, keyed by the lower-cased "language|country" string built in
    /// getNumberer.
    /// </summary>
    [Signature("Ljava/util/HashMap<Ljava/lang/String;Lnet/sf/saxon/lib/Numberer;>;")]
    private HashMap numberers;

    /// <summary>
    /// Registering the same language again replaces the earlier class name. The name is not checked
    /// until getNumberer instantiates it.
    /// </summary>
    [LineNumberTable(new byte[] {13, (byte) 115})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setLocalizationClass(string language, string className) => this.numbererClassNames.put((object) language.ToLower(), (object) className);

    [LineNumberTable(new byte[] {159, 172, 232, 60, 109, 205, 103})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public JavaLocalizerFactory(Configuration config)
    {
      this.numbererClassNames = new HashMap(10);
      this.numberers = new HashMap(10);
      this.config = config;
    }

    [LineNumberTable(new byte[] {118, 108, 113, 109})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual JavaLocalizerFactory copy()
    {
      JavaLocalizerFactory javaLocalizerFactory = new JavaLocalizerFactory(this.config);
      // The mapping table is copied, so later registrations on either factory do not affect the
      // other.
      javaLocalizerFactory.numbererClassNames = new HashMap((Map) this.numbererClassNames);
      // The copy gets a fresh cache, so no Numberer instance is shared between the two factories.
      javaLocalizerFactory.numberers = new HashMap(10);
      return javaLocalizerFactory;
    }

    [LineNumberTable(new byte[] {159, 186, 108, 99, 138})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void setLanguageProperties(string lang, Properties properties)
    {
      // Only the "class" property is used; without it, the existing mapping stays unchanged.
      string property = properties.getProperty("class");
      if (property == null)
        return;
      this.setLocalizationClass(lang, property);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {30, 99, 124, 136, 163, 99, 141, 99, 141, 127, 7, 179, 113, 113, 202, 109, 112, 99, 102, 134, 139, 102, 153, 169, 145, 212, 167, 114, 122, 131, 107, 140, 116, 100, 130, 110, 103, 130, 110, 101, 130, 108, 226, 48, 235, 82, 100, 167, 191, 1, 2, 97, 135, 127, 0, 175})]
    public override Numberer getNumberer(string language, string country)
    {
      // A language string that fails language-tag validation is treated as absent, so the default
      // language is used.
      if (language != null && StringConverter.StringToLanguage.INSTANCE.convertString((CharSequence) language) is ValidationFailure)
        language = (string) null;
      if (language == null)
        language = this.config.getDefaultLanguage();
      if (country == null)
        country = this.config.getDefaultCountry();
      // For example, "de" and "CH" give the key "de|ch".
      string lower = new StringBuilder().append(language).append("|").append(country).toString().ToLower();
      Numberer numberer = (Numberer) this.numberers.get((object) lower);
      if (numberer == null && net.sf.saxon.Version.platform.hasICUNumberer() && this.config.isLicensedFeature(8))
      {
        // For example, "de-AT-x-foo" splits into ["de-AT", "foo"], then ["de", "AT"]. That gives
        // p1 "foo" and Locale("de", "AT"). A tag with more than two subtags before "-x-" gets a
        // language-only Locale.
        string[] strArray1 = java.lang.String.instancehelper_split(language, "-x-");
        string[] strArray2 = java.lang.String.instancehelper_split(strArray1[0], "-");
        string p1 = (string) null;
        if (strArray1.Length == 2)
          p1 = strArray1[1];
        string str = (strArray2[0]).ToLower();
        numberer = ICUNumbererPE.getNumberer(strArray2.Length != 2 ? new Locale(str) : new Locale(str, strArray2[1].ToUpper()), p1, this.config);
        this.numberers.put((object) lower, (object) numberer);
      }
      if (numberer == null)
      {
        // Drops any private-use "-x-..." suffix before the class-name lookup.
        language = java.lang.String.instancehelper_replaceAll(language, "-x-.+$", "");
        string[] strArray = new string[2]
        {
          language,
          this.config.getDefaultLanguage()
        };
        string str1 = (string) null;
        // Tries the requested language first, then the configured default, and stops at the first
        // one that resolves.
        for (int index1 = 0; index1 < 2 && str1 == null; ++index1)
        {
          string lang = (strArray[index1]).ToLower();
          // On a miss the tag is cut at its first hyphen, so "nl-be-foo" is tried as is and then
          // straight as "nl".
          while (true)
          {
            str1 = (string) this.numbererClassNames.get((object) lang);
            if (str1 != null)
              break;
            // "en" always resolves, even when no mapping was registered for it.
            if (java.lang.String.instancehelper_equals("en", (object) lang))
            {
              str1 = "net.sf.saxon.expr.number.Numberer_en";
              break;
            }
            int num = java.lang.String.instancehelper_indexOf(lang, "-");
            if (num < 0)
              break;
            lang = java.lang.String.instancehelper_substring(lang, 0, num);
          }
        }
        // If neither language resolves, the English numberer class is used.
        if (str1 == null)
          str1 = "net.sf.saxon.expr.number.Numberer_en";
        try
        {
          numberer = (Numberer) this.config.getInstance(str1, null);
        }
        catch (XPathException)
        {
          // If the configuration cannot create the named class, the English numberer is used
          // instead.
          numberer = new Numberer_en();
        }
        // The country is set before caching, so later hits on the same key return an instance that
        // already has it.
        numberer.setCountry(country);
        this.numberers.put((object) lower, (object) numberer);
      }
      return numberer;
    }
  }
}
