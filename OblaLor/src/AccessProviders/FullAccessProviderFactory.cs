using System;
using javax.swing;
using net.obteren.env;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.xmlreport;
using System.Collections.Generic;
using System.Text;
using log4net;
using net.obteren.morph;
using System.Reflection;
using OblaLor.net.obteren.AccessProviders.protocols;
using System.IO;

namespace OblaLor.net.obteren.AccessProviders
{
  /// <summary>
  /// Builds the provider list on every call. Lookup is by exact, case-sensitive Name.
  /// </summary>
  public class FullAccessProviderFactory
  {
    private static readonly ILog logWriter = LogManager.GetLogger(typeof(FullAccessProviderFactory));

    private static bool loggedProviders = false;

    /// <summary>
    /// Returns access provider from a connection string.
    /// </summary>
    /// <param name="connectionString">A drop driver created connection string (that includes the AccessProvider part).</param>
    /// <returns>The access provider as parsed from the passed connection string.</returns>
    public static BaseFullAccessProvider GetAccessProvider(String connectionString)
    {
      // When AccessProvider is missing or empty, a URL-looking Url defaults to "Anonymous" and
      // anything else to "FileSystem".
      String p = StringUtils.getConnectionStringProperty(connectionString, "AccessProvider");
      if (string.IsNullOrEmpty(p))
      {
        String url = StringUtils.getConnectionStringProperty(connectionString, "Url");
        p = FileUtils.isURL(url) ? "Anonymous" : "FileSystem";
      }

      foreach (BaseFullAccessProvider iap in Providers)
      {
        if (iap.Name == p)
          return iap;
      }

      // This returns null when the name matches no loaded provider, so GetStream would then throw
      // on a null reference.
      return null;
    }


    /// <summary>
    /// Returns access provider from a connection string - or null if not supplied.
    /// </summary>
    /// <param name="connectionString">A drop driver created connection string (that includes the AccessProvider part).</param>
    /// <returns>The access provider as parsed from the passed connection string (or null if not supplied).</returns>
    public static BaseFullAccessProvider GetAccessProviderNoDefault(String connectionString)
    {
      // Unlike GetAccessProvider, this applies no Url-based default.
      String p = StringUtils.getConnectionStringProperty(connectionString, "AccessProvider");
      if (string.IsNullOrEmpty(p))
        return null;

      foreach (BaseFullAccessProvider iap in Providers)
      {
        if (iap.Name == p)
          return iap;
      }

      return null;
    }

    /// <summary>
    /// Returns a list of all the Access Providers installed in this enviroment sorted by name.
    /// Includes FileSystemAccessProvider and AnonymousAccessProvider.
    /// </summary>
    /// <returns>A list of Access Providers.</returns>
    public static List<BaseFullAccessProvider> Providers
    {
      get
      {
        // Keyed by provider Name. Built-ins use PutProvider, which throws if two share a name.
        // Custom providers loaded later replace an entry with the same name instead.
        var mapProviders = new Dictionary<string, BaseFullAccessProvider>();

        PutProvider(mapProviders, new AllHttpAccessProvider());
        PutProvider(mapProviders, new AnonymousAccessProvider());
        PutProvider(mapProviders, new BasicAccessProvider());
        PutProvider(mapProviders, new DigestAccessProvider());
        PutProvider(mapProviders, new EmbeddedResourceAccessProvider());
        PutProvider(mapProviders, new FileSystemAccessProvider());
        PutProvider(mapProviders, new NegotiateAccessProvider());
        PutProvider(mapProviders, new RequestHeaderAccessProvider());
        PutProvider(mapProviders, new OneDriveAccessProvider());

        try
        {
          // Providers held in the separate assembly are loaded by name through reflection. If that
          // assembly is absent, only the built-ins and custom providers are used.
          Assembly assm = Utils.GetObterenAccessProviderAssembly();
          if (assm != null)
          {
            // load OAuth2AccessProvider (using reflection as it contains Microsoft.Identity.Client which we need to pull out
            // of the COM version of Reports (as the .Net office adapter supports full .Net - which we need
            // for Microsoft.Identity.Client)
            var type = assm.GetType("ObterenAccessProviders.net.obteren.AccessProviders.protocols.OAuth2AccessProvider");
            if (type != null)
              PutProvider(mapProviders, (BaseFullAccessProvider)Activator.CreateInstance(type));
            else
              logWriter.Warn("Class ObterenAccessProviders.net.obteren.AccessProviders.protocols.OAuth2AccessProvider not found in Assembly " + assm.FullName);

            // load WsTrustAccessProvider (using reflection as it contains System.ServiceModel which we need to pull out
            // of the COM version of Reports - which we do not support - in fact ServiceModel is completely unsupported).
            type = assm.GetType("ObterenAccessProviders.net.obteren.AccessProviders.protocols.WsTrustAccessProvider");
            if (type != null)
              PutProvider(mapProviders, (BaseFullAccessProvider)Activator.CreateInstance(type));
            else
              logWriter.Warn("Class ObterenAccessProviders.net.obteren.AccessProviders.protocols.WsTrustAccessProvider not found in Assembly " + assm.FullName);
          }
        }
        catch (System.Exception e)
        {
          // Any failure here is logged and swallowed, so the built-in providers are still
          // returned.
          Ixberia.net.obteren.utils.Trap.trap();
          logWriter.Warn("Could not load OData access providers. Error: " + e.Message, e);
        }


        // Format: entries separated by ';', each either "ClassName" or "path=ClassName". A bare
        // class name is looked up in the calling assembly.
        String propNameCustom = ObterenWrapper.getProperty("ImportFileClass");
        if (!StringUtils.isNullOrEmpty(propNameCustom))
        {
          try
          {
            logWriter.Info("Loading custom access provider(s): " + propNameCustom);
            var reportFileAccessClasses = propNameCustom.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var oneFileAccessClass in reportFileAccessClasses)
            {
              String nm;
              Assembly assem;
              String[] cField = oneFileAccessClass.Split(new char[] { '=' }, System.StringSplitOptions.RemoveEmptyEntries);
              // Because empty pieces are removed, "a==b" splits into two fields and is accepted.
              // "a=b=c" is skipped.
              if (cField.Length > 2)
              {
                TRAP.trap();
                logWriter.Warn("The requested provider has more than 1 '=' in it. Provider: " + oneFileAccessClass);
                continue;
              }
              if (cField.Length == 2)
              {
                String loc = Path.GetFullPath(cField[0]);
                loc = Path.GetFullPath(loc);
                if (!File.Exists(loc))
                {
                  TRAP.trap();
                  logWriter.Warn("The requested provider file does not exist: " + loc + "; Provider:" + oneFileAccessClass);
                  continue;
                }
                try
                {
                  // create instance of the report driver engine interface
                  assem = Assembly.LoadFrom(loc);
                }
                catch (System.Exception e)
                {
                  logWriter.Warn("Could not load the assembly: " + loc + "; Provider:" + oneFileAccessClass + "; Exception:" + e.Message + ":\n" + e.StackTrace + ";");
                  continue;
                }

                nm = cField[1].Trim();
              }
              else
              {
                // This resolves to whichever assembly called this getter, which is not necessarily
                // this one.
                assem = Assembly.GetCallingAssembly();
                nm = cField[0].Trim();
              }

              Object inst = null;
              try
              {
                // CreateInstance returns null when the type is not found, which is handled by the
                // null check below. It throws if construction fails.
                inst = assem.CreateInstance(nm);
              }
              catch (System.Exception e)
              {
                logWriter.Warn("Could not load Class: " + nm + "; Assembly: " + assem.FullName + "; Provider:" + oneFileAccessClass + "; Exception:" + e.Message + ":\n" + e.StackTrace + ";");
                continue;
              }
              if (inst == null)
              {
                TRAP.trap();
                logWriter.Warn("Could not instantiate the class for provider " + oneFileAccessClass);
                continue;
              }
              var iap = inst as BaseFullAccessProvider;
              if (iap != null)
              {
                // A custom provider overrides any built-in or earlier custom provider with the
                // same Name, so the last entry wins.
                if (mapProviders.ContainsKey(iap.Name))
                  mapProviders.Remove(iap.Name);
                mapProviders.Add(iap.Name, iap);
              }
              else
              {
                TRAP.trap();
                logWriter.Warn("The instantiated class does not implement BaseFullAccessProvider; Provider: " + oneFileAccessClass);
              }
            }
          }
          catch (System.Exception e)
          {
            // An unexpected error stops loading any remaining custom entries, but providers loaded
            // so far are kept.
            logWriter.Error("Error loading custom access provider", e);
          }
        }


        List<BaseFullAccessProvider> list = new List<BaseFullAccessProvider>(mapProviders.Values);
        // Sorting uses BaseFullAccessProvider.CompareTo, which is case-insensitive by Name.
        list.Sort();

        // log loaded providers just so we know
        if (!loggedProviders && logWriter.IsDebugEnabled)
        {
          StringBuilder strb = new StringBuilder();
          foreach (BaseFullAccessProvider iap in list)
          {
            strb.Append(iap.Name + "=" + iap.GetType().FullName + ";");
          }
          logWriter.Debug("Loaded providers " + strb);
          loggedProviders = true;
        }

        return list;
      }
    }

    /// <summary>
    /// Puts the passed access provider into the passed map.
    /// </summary>
    /// <param name="mapProviders">Map to put the provider in.</param>
    /// <param name="provider">Provider to put.</param>
    private static void PutProvider(Dictionary<String, BaseFullAccessProvider> mapProviders, BaseFullAccessProvider provider)
    {
      // Dictionary.Add throws if two built-in providers return the same Name.
      mapProviders.Add(provider.Name, provider);
    }


    /// <summary>
    /// Returns a list of all the Access Providers installed in this enviroment sorted by name (only classes that implement BaseFullAccessProvider).
    /// </summary>
    /// <returns>A list of Access Providers.</returns>
    public static java.util.List getProviders()
    {
      java.util.List list = new java.util.ArrayList();
      var provs = Providers;
      foreach (BaseFullAccessProvider iap in provs)
      {
        // caller expects some Java and does not know how to convert this.
        list.add(iap);
      }

      return list;
    }
  }
}
