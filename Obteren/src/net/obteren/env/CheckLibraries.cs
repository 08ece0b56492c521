/*
 * Reports on optional libraries at startup. checkOptional and checkChartDirector probe
 * ChartDirector by loading its assembly through reflection and asking it for its version.
 * checkSaxon reports the Saxon product string, and loadImporting warns when no import providers
 * exist. Failures become resource messages from ObriTro.getResource or log warnings rather than
 * exceptions.
 */
using System.Reflection;
using ikvm.@internal;
using ikvm.lang;
using ikvm.runtime;
using java.lang;
using java.util;
using net.obteren.chart;
using net.obteren.chart.chartdirector;
using net.obteren.datasource.xml;
using net.obteren.morph;
using net.obteren.util;
using net.obteren.xmlreport;
namespace net.obteren.env
{
  public class CheckLibraries
  {
    private static Logger log;

    static CheckLibraries()
    {
      CheckLibraries.log = Logger.getLogger(ClassLiteral<CheckLibraries>.Value);
    }

    public CheckLibraries()
      : base()
    {
    }

    public static void checkRequired()
    {
    }

    /// <summary>
    /// Returns one message per failure, or an empty array. A missing class gives the
    /// 'error.chartDirector' message with the class path; any other non-Error exception gives the
    /// headless message with its text.
    /// </summary>
    public static string[] checkOptional()
    {
      ArrayList arrayList = new ArrayList();
      try
      {
        CheckLibraries.getChartDirectorVersion();
      }
      catch (NoClassDefFoundError)
      {
        string s = ObriTro.getResource("error.chartDirector", java.lang.System.getProperty("java.class.path"));
        CheckLibraries.log.warn(s);
        arrayList.add(s);
      }
      catch (System.Exception ex) when (!(ex is Error))
      {
        string s = ObriTro.getResource("error.chartDirector.headless", Throwable.instancehelper_getMessage(ex));
        CheckLibraries.log.warn(s);
        arrayList.add(s);
      }
      if (arrayList.size() == 0)
        return new string[0];
      string[] strArray = new string[arrayList.size()];
      int index = 0;
      while (index < strArray.Length)
      {
        strArray[index] = (string) arrayList.get(index);
        checked { ++index;}
      }
      return strArray;
    }

    /// <summary>
    /// Returns 'ChartDirector ' plus a dotted version. A non-Error failure reads '{not loaded}';
    /// anything else, Errors included, returns the version error message.
    /// </summary>
    public static string checkChartDirector()
    {
      try
      {
        string s;
        try
        {
          s = CheckLibraries.makeVersionString(CheckLibraries.getChartDirectorVersion());
        }
        catch (System.Exception ex) when (!(ex is Error))
        {
          CheckLibraries.log.warn("Could not get ChartDirector version", ex);
          s = "{not loaded}";
        }
        return new StringBuilder().append("ChartDirector ").append(s).toString();
      }
      catch (System.Exception ex)
      {
        return ObriTro.getResource("error.chartDirector.version", Throwable.instancehelper_toString(ex));
      }
    }

    public static string checkSaxon()
    {
      return new StringBuilder().append("Saxon version: ").append(SaxonDataSource.getProductAndVersion()).toString();
    }

    public static void loadImporting(bool b)
    {
      List list = AccessProviderFactory.providers();
      if (list.size() != 0)
        return;
      CheckLibraries.log.warn("There are no import providers");
    }

    /// <summary>
    /// Registers this assembly on the IKVM boot class path, then calls the static
    /// ChartDirector.Chart.getVersion by reflection and unboxes the int.
    /// </summary>
    private static int getChartDirectorVersion()
    {
      Startup.addBootClassPathAssemby(Assembly.GetExecutingAssembly());
      Assembly assembly = net.obteren.morph.Utils.GetChartDirectorAssembly();
      System.Type type = assembly.GetType("ChartDirector.Chart");
      MethodInfo method = type.GetMethod("getVersion");
      return CIL.unbox_int(method.Invoke(null, null));
    }

    private static string makeVersionString(int a)
    {
      return new StringBuilder().append(a >> 24).append('.').append(a >> 16 & 255).append('.').append(a >> 8 & 255).append('.').append(a & 255).toString();
    }
  }
}
