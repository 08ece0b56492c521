/*
 * Chooses a BaseAccessProvider for a connection string. The provider list comes from a public
 * static getProviders method, found by reflection on a factory type in the drivers assembly and
 * cached in methodFactory on first use. Both getAccessProvider overloads apply the same rules. A
 * connection string containing the cache folder path gets a new ObterenCacheAccessProvider.
 * Otherwise the AccessProvider property names the provider, falling back to "Anonymous" for URL
 * sources or "FileSystem". The first listed provider with that exact name is returned, or null.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.util.AccessProviders.protocols;
using System;
using System.Reflection;

namespace net.obteren.env
{

    /// <summary>
    /// Selects the access provider to use for a connection string.
    /// </summary>
    public class AccessProviderFactory
    {
        /// <summary>
        /// Stays null until the first providers call; if loadFactory returns null it stays null, so
        /// the lookup runs again on the next call.
        /// </summary>
        private static MethodInfo methodFactory = null;
        private static Logger log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(AccessProviderFactory).TypeHandle));

        /// <summary>
        /// Returns the access provider for the connection string, or null if none matches.
        /// </summary>
        /// <param name="connStr">The connection string.</param>
        public static BaseAccessProvider getAccessProvider(System.String connStr)
        {
            // The list is fetched before the cache check, so the factory is loaded and invoked
            // even when the cache provider is returned.
            List providerList = providers();
            // Case-sensitive substring test anywhere in the string; the cache provider is created
            // fresh rather than taken from the list.
            if (connStr.Contains("App_Data\\cache"))
            {
                return new ObterenCacheAccessProvider();
            }

            System.String name = StringUtils.getConnectionStringProperty(connStr, "AccessProvider");
            if (name == null || name.Length == 0)
            {
                System.String url = StringUtils.getConnectionStringProperty(connStr, "Url");
                if (url != null && FileUtils.isURL(url))
                {
                    name = "Anonymous";
                }
                else
                {
                    name = "FileSystem";
                }
            }

            Iterator it = providerList.iterator();
            while (it.hasNext())
            {
                BaseAccessProvider provider = (BaseAccessProvider) it.next();
                // Exact, case-sensitive comparison; the first match wins when names repeat.
                if (provider.getName().Equals(name))
                {
                    return provider;
                }
            }
            return null;
        }

        private static MethodInfo loadFactory()
        {
            System.String typeName = "OblaLor.net.obteren.AccessProviders.FullAccessProviderFactory";
            Assembly assembly = ObterenWrapper.getDriversAssembly();
            if (assembly == null)
            {
                TRAP.trap();
                log.warn("Cannot load drivers assembly, loading this assembly.");
                // loadFactory is only called from providers, so this normally resolves to this
                // class's own assembly.
                assembly = Assembly.GetCallingAssembly();
            }

            Type type = assembly.GetType(typeName);
            if (type == null)
            {
                TRAP.trap();
                log.error("Cannot find type: " + typeName);
                return null;
            }

            // Only a public static method matches; a missing method is logged and null is
            // returned.
            MethodInfo method = type.GetMethod("getProviders", BindingFlags.Static | BindingFlags.Public);
            if (method == null)
            {
                TRAP.trap();
                log.error("Cannot find method getProviders");
            }
            return method;
        }

        /// <summary>
        /// Returns all available access providers.
        /// </summary>
        public static List providers()
        {
            if (methodFactory == null)
            {
                methodFactory = loadFactory();
            }
            // Invoked with no target and no arguments, so each call asks the factory for its list
            // again.
            return (List) methodFactory.Invoke(null, null);
        }

        /// <summary>
        /// Returns the access provider from the list for the connection string, or null if none matches.
        /// </summary>
        /// <param name="providerList">The access providers to choose from.</param>
        /// <param name="connStr">The connection string.</param>
        /// <param name="url">The url of the document, may be null.</param>
        public static BaseAccessProvider getAccessProvider(List providerList, System.String connStr, System.String url)
        {
            if (connStr.Contains("App_Data\\cache"))
            {
                return new ObterenCacheAccessProvider();
            }

            System.String name = StringUtils.getConnectionStringProperty(connStr, "AccessProvider");
            if (name == null || name.Length == 0)
            {
                System.String connUrl = StringUtils.getConnectionStringProperty(connStr, "Url");
                // Unlike the single-argument overload, the document url also selects "Anonymous"
                // when the connection string has no URL.
                if ((connUrl != null && FileUtils.isURL(connUrl)) || (url != null && FileUtils.isURL(url)))
                {
                    name = "Anonymous";
                }
                else
                {
                    name = "FileSystem";
                }
            }

            Iterator it = providerList.iterator();
            while (it.hasNext())
            {
                BaseAccessProvider provider = (BaseAccessProvider) it.next();
                if (provider.getName().Equals(name))
                {
                    return provider;
                }
            }
            return null;
        }
    }
}
