/*
 * Platform setup that adds ICU collation and numbering, Java extension functions and optional
 * object models to JavaPlatform. For a ProfessionalConfiguration, initialize builds a
 * JavaExtensionLibrary that binds namespace URIs to classes and stores it as the "java" extension
 * binder. It also installs a JavaLocalizerFactory preloaded with numberer classes.
 * addFunctionLibraries reads that same binder back, so it relies on initialize having run for the
 * configuration. Each optional object model is registered only if its classes can be loaded.
 */
using com.weldelia.functions.extfn;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.sf.saxon;
using net.sf.saxon.functions;
using net.sf.saxon.java;
using net.sf.saxon.lib;
using System.Runtime.CompilerServices;

#nullable disable
namespace com.weldelia.config
{
  public class JavaPlatformPE : JavaPlatform
  {
    [LineNumberTable(33)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool hasICUCollator()
    {
      // Reports whether ICULibrary can provide a collator.
      return ICULibrary.isICUCollatorAvailable();
    }

    [LineNumberTable(40)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool hasICUNumberer()
    {
      // JavaLocalizerFactory.getNumberer checks this before attempting an ICU numberer.
      return ICULibrary.hasNumberer();
    }

    [LineNumberTable(new byte[] {159, 189, 104})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public JavaPlatformPE()
    {
    }

    [LineNumberTable(new byte[] {5, 103, 107, 113, 112, 112, 112, 112, 112, 112, 112, 240, 70, 113, 103, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 233, 70})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void initialize(Configuration config)
    {
      base.initialize(config);
      // Other configuration types get only the base setup, with no extension binder and no
      // localizer factory.
      if (!(config is ProfessionalConfiguration))
        return;
      // Static setup of the extension library runs before the first instance is created.
      JavaExtensionLibrary.staticInit();
      JavaExtensionLibrary cl = new JavaExtensionLibrary((ProfessionalConfiguration) config);
      // Each call binds a namespace URI to a class, making that class's methods callable as
      // functions in that namespace.
      cl.declareJavaClass("http://saxon.sf.net/", ClassLiteral<Extensions>.Value);
      cl.declareJavaClass("http://exslt.org/sets", ClassLiteral<net.sf.saxon.option.exslt.Sets>.Value);
      cl.declareJavaClass("http://exslt.org/math", ClassLiteral<net.sf.saxon.option.exslt.Math>.Value);
      cl.declareJavaClass("http://exslt.org/dates-and-times", ClassLiteral<net.sf.saxon.option.exslt.Date>.Value);
      cl.declareJavaClass("http://exslt.org/random", ClassLiteral<net.sf.saxon.option.exslt.Random>.Value);
      cl.declareJavaClass("http://expath.org/ns/file", ClassLiteral<EXPathFile>.Value);
      cl.declareJavaClass("http://expath.org/ns/binary", ClassLiteral<EXPathBinary>.Value);
      cl.declareJavaClass("http://expath.org/ns/archive", ClassLiteral<EXPathArchive.Archive>.Value);
      ((ProfessionalConfiguration) config).setExtensionBinder("java", (FunctionLibrary) cl);
      JavaLocalizerFactory javaLocalizerFactory = new JavaLocalizerFactory(config);
      // Keys are lower-cased on registration, so "fr-BE" and "nl-BE" match lookups for "fr-be" and
      // "nl-be". Repeating a language replaces its earlier entry.
      javaLocalizerFactory.setLocalizationClass("da", "net.sf.saxon.option.local.Numberer_da");
      javaLocalizerFactory.setLocalizationClass("de", "net.sf.saxon.option.local.Numberer_de");
      javaLocalizerFactory.setLocalizationClass("de", "net.sf.saxon.option.local.Numberer_de");
      javaLocalizerFactory.setLocalizationClass("en", "net.sf.saxon.expr.number.Numberer_en");
      javaLocalizerFactory.setLocalizationClass("fr", "net.sf.saxon.option.local.Numberer_fr");
      javaLocalizerFactory.setLocalizationClass("fr-BE", "net.sf.saxon.option.local.Numberer_frBE");
      javaLocalizerFactory.setLocalizationClass("it", "net.sf.saxon.option.local.Numberer_it");
      javaLocalizerFactory.setLocalizationClass("nl", "net.sf.saxon.option.local.Numberer_nl");
      javaLocalizerFactory.setLocalizationClass("nl-BE", "net.sf.saxon.option.local.Numberer_nlBE");
      javaLocalizerFactory.setLocalizationClass("sv", "net.sf.saxon.option.local.Numberer_sv");
      // Replaces the configuration's localizer factory with one holding these mappings.
      config.setLocalizerFactory((LocalizerFactory) javaLocalizerFactory);
    }

    [LineNumberTable(new byte[] {51, 105, 104, 113, 136})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void addFunctionLibraries(
      FunctionLibraryList list,
      Configuration config,
      int hostLanguage)
    {
      base.addFunctionLibraries(list, config, hostLanguage);
      if (!(config is ProfessionalConfiguration))
        return;
      // Fetches the binder that initialize stored under "java" and adds it to the list after the
      // base libraries.
      FunctionLibrary extensionBinder = ((ProfessionalConfiguration) config).getExtensionBinder("java");
      list.addFunctionLibrary(extensionBinder);
    }

    [LineNumberTable(new byte[] {68, 191, 1, 2, 225, 69, 191, 1, 2, 225, 69, 191, 1, 2, 225, 69, 191, 1, 2, 161})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void registerAllBuiltInObjectModels(net.sf.saxon.Configuration config)
    {
      // Each model has its own try block, so one missing library does not stop the rest from
      // registering.
      try
      {
        config.registerExternalObjectModel(net.sf.saxon.option.axiom.AxiomObjectModel.getInstance());
      }
      catch (System.Exception ex)
      {
        // Only a NoClassDefFoundError is swallowed, meaning the model's library is absent; any
        // other exception is rethrown.
        if (ByteCodeHelper.MapException<NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
          throw;
      }
      try
      {
        config.registerExternalObjectModel(net.sf.saxon.option.jdom2.JDOM2ObjectModel.getInstance());
      }
      catch (System.Exception ex)
      {
        if (ByteCodeHelper.MapException<NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
          throw;
      }
      try
      {
        config.registerExternalObjectModel(net.sf.saxon.option.dom4j.DOM4JObjectModel.getInstance());
      }
      catch (System.Exception ex)
      {
        if (ByteCodeHelper.MapException<NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
          throw;
      }
      try
      {
        config.registerExternalObjectModel(net.sf.saxon.option.xom.XOMObjectModel.getInstance());
      }
      catch (System.Exception ex)
      {
        if (ByteCodeHelper.MapException<NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
          throw;
      }
    }

    [LineNumberTable(new byte[] {102, 104, 131, 139})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override StringCollator makeUcaCollator(string uri, Configuration config)
    {
      // When ICULibrary returns null for the URI, the base platform's UCA collator is used
      // instead.
      StringCollator icuCollator = ICULibrary.makeICUCollator(uri, config);
      return icuCollator != null ? icuCollator : base.makeUcaCollator(uri, config);
    }
  }
}
