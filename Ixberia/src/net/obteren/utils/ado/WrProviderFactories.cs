/*
 * Builds and caches the list of ADO.NET providers on this machine, and maps invariant names and
 * display names to vendor objects. GetAllProviders asks WindwardProviderFactories for every
 * registered factory class and probes each one with GetFactory. It turns each class that loads
 * into a vendor through CreateProvider, then appends a few specialized vendors through
 * TryAddSpecializedProvider. Failures are recorded as BadProvider entries rather than thrown. Each
 * CreateProvider overload asks the matching DetermineProvider overload for a short type key, and a
 * switch turns that key into the concrete vendor class; the result is kept in static fields that
 * AdjustProvider reads and FlushCache empties.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using log4net;
using net.obteren.utils.ado.Access;
using net.obteren.utils.ado.Azure;
using net.obteren.utils.ado.DB2;
using net.obteren.utils.ado.Excel;
using net.obteren.utils.ado.MySql;
using net.obteren.utils.ado.ODBC;
using net.obteren.utils.ado.OleDb;
using net.obteren.utils.ado.Oracle;
using net.obteren.utils.ado.PostgreSql;
using net.obteren.utils.ado.Redshift;
using net.obteren.utils.ado.Sqlite;
using net.obteren.utils.ado.SqlServer;
using net.obteren.utils.ado.Teradata;
using net.obteren.utils.ado.Unknown;
using Ixberia.net.obteren.utils;
using Ixberia.net.obteren.utils.ado.DevArt;
using Ixberia.net.obteren.utils.ado.CData;
using Ixberia.net.obteren.utils.ado.SPList.custom;
using WindwardPlatform.net.windward.data;

namespace net.obteren.utils.ado
{
    /// <summary>This class grabs all the providers from WindwardProviderFactories (and DbProviderFactories) and stores a list of
    /// them. It attempts to determine what the underlying database type is. Normally, the factory name is called to confirm
    /// that the provider loaded; however, at least for Sqlite this caused a hang the first time it was called. The SqlClient
    /// case is handled in almost the same manner. If filtering out potentially missing vendors in this class does not work,
    /// it might be necessary to not call the GetFactory() function.
    /// </summary>
    public static class WrProviderFactories
    {
        /// <summary>
        /// Last result built by GetAllProviders; null means the next call rebuilds it. FlushCache
        /// sets it back to null.
        /// </summary>
        private static WrProviderFactories.ProviderInfo cacheProviderInfo;

        /// <summary>
        /// Time of the last build or cache hit, compared against the 30 second window in
        /// GetAllProviders.
        /// </summary>
        private static DateTime cacheReadTime;

        /// <summary>
        /// The forceSqls value the cached result was built with, so a call with the other value
        /// rebuilds instead of returning a list with or without the forced Sql* vendors by mistake.
        /// </summary>
        private static bool cacheForceSqls;

        /// <summary>
        /// Set by GetFactory once a SQLite or Microsoft SqlClient lookup has failed and a vendor
        /// Instance was available. While true, later requests for either of those two names skip
        /// the registry lookup and go straight to the vendor Instance.
        /// </summary>
        private static bool skipFactoryCall;

        /// <summary>A cover round DbProviderFactories AdjustProvider().</summary>
        /// <param name="providerClass">Java style provider class string (ex: "ibm.data.db2.iSeries"). Could
        ///            be changed to the right version of the driver
        ///            for the user's system.</param>
        /// <param name="providerName">Vendor class name (ex: "IBM DB2 iSeries Data Provider"). Changed
        ///            to match the java style provider class string.</param>
        /// <returns>True if the adjustment succeeded, false if the provider is already correct.</returns>
        /// <exception cref="T:System.ArgumentException">If the property could not be adjusted. It could not make the
        ///             adjustment, but everything else looks ok. Either an invalid provider class
        ///             for the system or not enough information to guess the version or property.</exception>
        public static bool AdjustProvider(ref string providerClass, ref string providerName)
        {
            try
            {
                // Lowercased once so that the prefix test and the exact-match test below ignore
                // case; a null providerClass throws here and is logged and rethrown by the outer
                // catch.
                string requestedClass = providerClass.ToLower();
                if (!requestedClass.StartsWith("ibm.data.db2"))
                    return false;
                // Passing false shares the cache only with callers that also pass false; a cache
                // built with true is replaced by this call.
                WrProviderFactories.ProviderInfo allProviders = WrProviderFactories.GetAllProviders(false);
                WrVendor newestVendor = null;
                foreach (WrVendor vendor in allProviders.Vendors)
                {
                    // Only installed vendors whose class starts with the DB2 prefix take part;
                    // every other vendor is ignored.
                    if (vendor.ProviderClass.ToLower().StartsWith("ibm.data.db2."))
                    {
                        // An installed DB2 vendor already carries exactly the requested class, so
                        // nothing needs to change and the ref arguments are left as they were.
                        if (vendor.ProviderClass.ToLower() == requestedClass)
                            return false;
                        try
                        {
                            // Substring(13) strips the 13 characters of "ibm.data.db2." and
                            // compares what is left as a dotted version. Installed
                            // "ibm.data.db2.9.7" and "ibm.data.db2.10.5" give "9.7" and "10.5",
                            // and CompareVersions returns 10 - 9 = 1, so 10.5 is kept. If a suffix
                            // is not numeric, Convert.ToInt32 throws; the catch skips that
                            // comparison and newestVendor stays as it was.
                            if (newestVendor == null)
                                newestVendor = vendor;
                            else if (WrProviderFactories.CompareVersions(vendor.ProviderClass.Substring(13), newestVendor.ProviderClass.Substring(13)) > 0)
                                newestVendor = vendor;
                        }
                        catch (Exception)
                        {
                            Trap.trap();
                        }
                    }
                }
                // No DB2 vendor is installed at all, so there is nothing to switch to and false is
                // returned with the arguments untouched.
                if (newestVendor == null)
                    return false;
                // Both ref arguments are overwritten together, so the caller's class and display
                // name stay consistent with one installed vendor.
                providerClass = newestVendor.ProviderClass;
                providerName = newestVendor.Name;
                return true;
            }
            catch (Exception ex)
            {
                // Logs both inputs, which may already hold the adjusted values if the failure came
                // late, then rethrows so the caller still sees the exception.
                WrProviderFactories.log.Error("AdjustProvider($" + providerClass + ", $" + providerName + ") could not adjust provider name", ex);
                throw;
            }
        }

        /// <summary>
        /// Compares dotted numeric versions part by part and returns the raw difference of the
        /// first parts that differ, not just its sign; callers only test for greater than zero.
        /// </summary>
        private static int CompareVersions(string ver1, string ver2)
        {
            // RemoveEmptyEntries drops the empty parts left by doubled or trailing dots, so
            // "10..5" compares like "10.5".
            string[] parts1 = ver1.Split(new char[1] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string[] parts2 = ver2.Split(new char[1] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            int length = Math.Min(parts1.Length, parts2.Length);
            for (int index = 0; index < length; ++index)
            {
                // Parts are parsed as Int32, so "9" sorts below "10" where a text compare would
                // not; a non-numeric or too-large part throws FormatException or OverflowException
                // to the caller.
                int difference = Convert.ToInt32(parts1[index]) - Convert.ToInt32(parts2[index]);
                if (difference != 0)
                    return difference;
            }
            // When all shared parts are equal, the longer version wins: "10.5.1" against "10.5"
            // returns 1, the reverse returns -1, and equal lengths return 0.
            if (parts1.Length > length)
                return 1;
            return parts2.Length > length ? -1 : 0;
        }

        /// <summary>
        /// Return an array of all ADO.NET providers (Name defines type of database they connect to) on this system.
        /// </summary>
        /// <param name="forceSqls">If true, always add certain Sql* vendors even if they might not work.</param>
        /// <returns>List of provider vendors found.</returns>
        public static WrProviderFactories.ProviderInfo GetAllProviders(bool forceSqls)
        {
            // A cache hit restamps the read time, so a cache that is read at least every 30
            // seconds is never rebuilt; only FlushCache, a gap of 30 seconds or a different
            // forceSqls value forces a reload.
            if (cacheProviderInfo != null && cacheForceSqls == forceSqls && (DateTime.Now - cacheReadTime).TotalSeconds < 30.0)
            {
                cacheReadTime = DateTime.Now;
                return cacheProviderInfo;
            }
            // Stored before the scan, so the cache is tagged with the forceSqls value it is built
            // for even when the outer catch produces the result.
            cacheForceSqls = forceSqls;
            List<WrVendor> vendors = new List<WrVendor>();
            List<WrProviderFactories.BadProvider> badProviders = new List<WrProviderFactories.BadProvider>();
            // These three flags record which of SQLite, Microsoft.Data.SqlClient and
            // System.Data.SqlClient loaded from the registry, so the forceSqls block below only
            // adds the ones still missing and does not list any of them twice.
            bool sqliteLoaded = false;
            bool sqlClientLoaded = false;
            bool legacySqlClientLoaded = false;
            try
            {
                // The out list is discarded; only the returned factory classes are probed.
                foreach (DbProvider factoryClass in WindwardProviderFactories.GetFactoryClasses(out List<DbProvider> _))
                {
                    try
                    {
                        // The returned factory is not kept; the call only proves the provider
                        // loads. If it throws, the vendor is not added and the class goes to the
                        // BadProvider list instead.
                        WindwardProviderFactories.GetFactory(factoryClass.InvariantName);
                        if (factoryClass.InvariantName == "System.Data.SQLite")
                        {
                            Trap.trap();
                            sqliteLoaded = true;
                        }
                        else if (factoryClass.InvariantName == "Microsoft.Data.SqlClient")
                        {
                            Trap.trap();
                            sqlClientLoaded = true;
                        }
                        else if (factoryClass.InvariantName == "System.Data.SqlClient")
                        {
                            Trap.trap();
                            legacySqlClientLoaded = true;
                        }
                        // Reached only after GetFactory succeeded; CreateProvider maps the
                        // registry display name, description and invariant name to a typed vendor.
                        vendors.Add(WrProviderFactories.CreateProvider(factoryClass.Name, factoryClass.Description, factoryClass.InvariantName));
                    }
                    catch (Exception ex)
                    {
                        // One bad provider does not stop the scan; it is recorded with its
                        // invariant name and the loop moves on to the next class.
                        badProviders.Add(new WrProviderFactories.BadProvider(factoryClass.InvariantName, ex));
                        WrProviderFactories.log.Warn(string.Format("Could not get ADO.NET connector for {0}", factoryClass.InvariantName), ex);
                    }
                }
                // The specialized vendors below are added on top of the registry entries, each
                // only when its IsInstalled is true. A vendor that is not installed is silently
                // left out. A vendor whose construction throws is recorded under the named
                // underlying class.
                WrProviderFactories.TryAddSpecializedProvider(badProviders, () =>
                {
                    WrVendor wrVendor = new WrAccessVendor("Access (ODBC)", "Microsoft Access (via ODBC)", "System.Data.Odbc");
                    if (!wrVendor.IsInstalled)
                        return;
                    vendors.Add(wrVendor);
                }, "System.Data.Odbc");
                WrProviderFactories.TryAddSpecializedProvider(badProviders, () =>
                {
                    WrVendor wrVendor = new WrExcelVendor("Excel (OleDb)", "Microsoft Excel (via OleDb)", "System.Data.OleDb");
                    if (!wrVendor.IsInstalled)
                        return;
                    vendors.Add(wrVendor);
                }, "System.Data.OleDb");
                WrProviderFactories.TryAddSpecializedProvider(badProviders, () =>
                {
                    WrVendor wrVendor = new WrAzureVendor("Azure (SqlServer)", "Microsoft Azure (via SqlServer)", "Microsoft.Data.SqlClient");
                    if (!wrVendor.IsInstalled)
                        return;
                    vendors.Add(wrVendor);
                }, "Microsoft.Data.SqlClient");
                WrProviderFactories.TryAddSpecializedProvider(badProviders, () =>
                {
                    // The name "Redshift" makes the three-argument DetermineProvider return
                    // "Redshift", because it tests the name for redshift before it tests the class
                    // for npgsql. That test order is what makes the cast to WrRedshiftVendor
                    // succeed here.
                    WrVendor wrVendor = (WrRedshiftVendor)WrProviderFactories.CreateProvider("Redshift", "AWS Redshift (via Npgsql)", "Npgsql");
                    if (!wrVendor.IsInstalled)
                        return;
                    vendors.Add(wrVendor);
                }, "Npgsql");
                // With forceSqls set, the SQLite and both SqlClient vendors are built directly
                // even if the registry did not list them, provided their IsInstalled is true.
                if (forceSqls)
                {
                    if (!sqliteLoaded)
                        WrProviderFactories.TryAddSpecializedProvider(badProviders, () =>
                        {
                            WrVendor wrVendor = new WrSqliteVendor("Sqlite", "SQLite", "System.Data.SQLite");
                            if (!wrVendor.IsInstalled)
                                return;
                            vendors.Add(wrVendor);
                        }, "System.Data.SQLite");
                    if (!sqlClientLoaded)
                        WrProviderFactories.TryAddSpecializedProvider(badProviders, () =>
                        {
                            WrVendor wrVendor = new WrSqlServerVendor("Sql Server Database", "SqlClient", "Microsoft.Data.SqlClient");
                            if (!wrVendor.IsInstalled)
                                return;
                            vendors.Add(wrVendor);
                        }, "Microsoft.Data.SqlClient");
                    if (!legacySqlClientLoaded)
                        WrProviderFactories.TryAddSpecializedProvider(badProviders, () =>
                        {
                            WrVendor wrVendor = new WrSqlServerLegacyVendor("Sql Server (Legacy)", "SqlClientLegacy", "System.Data.SqlClient");
                            if (!wrVendor.IsInstalled)
                                return;
                            vendors.Add(wrVendor);
                        }, "System.Data.SqlClient");
                }
                // Sorted with WrVendor's own comparison, so callers see a stable order regardless
                // of the order the registry returned.
                vendors.Sort();
                // The same ProviderInfo object is returned to every caller until the cache expires
                // or is flushed.
                cacheProviderInfo = new WrProviderFactories.ProviderInfo(vendors.ToArray(), badProviders.ToArray());
                cacheReadTime = DateTime.Now;
                return cacheProviderInfo;
            }
            catch (Exception ex)
            {
                // A failure outside the per-provider catches, such as in GetFactoryClasses, still
                // produces a cached result. That result holds whatever vendors were collected so
                // far, plus a BadProvider with an empty class name carrying the exception.
                WrProviderFactories.log.Warn(string.Format("GetAllProviders({0}) threw ${1}", forceSqls, ex.Message), ex);
                badProviders.Add(new WrProviderFactories.BadProvider("", ex));
                vendors.Sort();
                cacheProviderInfo = new WrProviderFactories.ProviderInfo(vendors.ToArray(), badProviders.ToArray());
                cacheReadTime = DateTime.Now;
                return cacheProviderInfo;
            }
        }

        /// <summary>
        /// Flush the cache so the next call to the methods here all reload the info from the registry.
        /// </summary>
        public static void FlushCache()
        {
            // Only the provider list is dropped here; clearing the underlying factory cache as
            // well means the next GetAllProviders rereads the registry rather than a stale copy.
            WrProviderFactories.cacheProviderInfo = null;
            WindwardProviderFactories.FlushDbProviderFactoriesCache();
        }

        /// <summary>
        /// Runs one add action and turns any exception into a BadProvider entry plus a warning, so
        /// a failing specialized vendor does not abort GetAllProviders.
        /// </summary>
        public static void TryAddSpecializedProvider(
          List<WrProviderFactories.BadProvider> problems,
          Action addAction,
          string providerClass)
        {
            try
            {
                addAction();
            }
            catch (Exception ex)
            {
                // The providerClass passed in names the underlying ADO.NET class, not the
                // specialized vendor, so the Azure and SqlServer entries can both be recorded as
                // "Microsoft.Data.SqlClient".
                problems.Add(new WrProviderFactories.BadProvider(providerClass, ex));
                WrProviderFactories.log.Warn("Could not load specialized provider " + providerClass, ex);
            }
        }

        /// <summary>
        /// Return the ADO.NET DbProviderFactory with a specified invariant name.
        /// </summary>
        /// <param name="type">Invariant name of the ADO.NET class for this DbProviderFactory </param>
        /// <returns>The ADO.NET DbProviderFactory with a specified invariant name.</returns>
        public static DbProviderFactory GetFactory(string type)
        {
            // Only these two exact invariant names get the vendor-instance fallback below; the
            // comparison is case sensitive.
            bool isSqlite = type == "System.Data.SQLite";
            bool isSqlClient = type == "Microsoft.Data.SqlClient";
            try
            {
                // A single flag covers both names, so a failure on SQLite also sends later
                // SqlClient requests to WrSqlServerVendor.Instance, and the reverse.
                if (WrProviderFactories.skipFactoryCall && (isSqlite || isSqlClient))
                    return !isSqlite ? WrSqlServerVendor.Instance : WrSqliteVendor.Instance;
                return WindwardProviderFactories.GetFactory(type);
            }
            catch (Exception ex)
            {
                // When the registry lookup throws for SQLite or SqlClient, the vendor's own
                // Instance is returned instead. The flag is only set when that Instance is not
                // null; when Instance is null, null is returned without an exception.
                if (isSqlite)
                {
                    DbProviderFactory instance = WrSqliteVendor.Instance;
                    WrProviderFactories.skipFactoryCall = instance != null;
                    return instance;
                }
                if (isSqlClient)
                {
                    DbProviderFactory instance = WrSqlServerVendor.Instance;
                    WrProviderFactories.skipFactoryCall = instance != null;
                    return instance;
                }
                // A failed request for a specific DB2 class, for example "ibm.data.db2.iseries"
                // when only another DB2 build is registered, is answered with the first registered
                // DB2 factory. If that lookup also throws, the exception leaves without the log
                // entry below.
                if (type.ToLower().StartsWith("ibm.data.db2."))
                {
                    foreach (DbProvider factoryClass in WindwardProviderFactories.GetFactoryClasses(out List<DbProvider> _))
                    {
                        if (factoryClass.InvariantName.ToLower().StartsWith("ibm.data.db2."))
                            return WindwardProviderFactories.GetFactory(factoryClass.InvariantName);
                    }
                }
                // Every other type is logged and the original exception rethrown, so callers see
                // the registry's own error.
                WrProviderFactories.log.Error("GetFactory(" + type + ") failed to return WindwardProviderFactories.GetFactory()", ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a vendor from registry data. The display name is tidied first, then the type key
        /// from DetermineProvider picks the vendor class. For Redshift, Sqlite and SqlServer the
        /// provider class is replaced with a fixed one.
        /// </summary>
        public static WrVendor CreateProvider(string name, string description, string providerClass)
        {
            try
            {
                // The name is trimmed before the suffix tests, so trailing blanks cannot hide a
                // "Data Provider" ending.
                name = name.Trim();
                // A leading "SqlClient" (9 characters) becomes "SqlServer": "SqlClient Data
                // Provider" turns into "SqlServer Data Provider" before the suffix step below.
                if (name.ToLower().StartsWith("sqlclient"))
                    name = "SqlServer" + name.Substring(9);
                // Case sensitive: "Npgsql Data Provider" becomes "PostgreSQL Data Provider", and
                // the next step makes it "PostgreSQL Database".
                name = name.Replace("Npgsql", "PostgreSQL");
                // Strips the 18 characters of ".net data provider" or the 13 of "data provider"
                // and appends " Database". "MySQL .NET Data Provider" becomes "MySQL Database".
                // For class System.Data.SqlClient, "SqlServer Data Provider" becomes "SqlServer
                // (Legacy) Database"; for any other class it becomes "SqlServer Database".
                if (name.ToLower().EndsWith(".net data provider"))
                    name = name.Substring(0, name.Length - 18).Trim() + " Database";
                else if (name.ToLower().EndsWith("data provider"))
                    name = !providerClass.ToLower().Equals("system.data.sqlclient") ? name.Substring(0, name.Length - 13).Trim() + " Database" : name.Substring(0, name.Length - 13).Trim() + " (Legacy) Database";
                // The tidied name is what DetermineProvider sees, so its name-based tests (azure,
                // redshift, sqlite) apply after the renaming above.
                switch (WrProviderFactories.DetermineProvider(name, description, providerClass))
                {
                    case "Access":
                        return new WrAccessVendor(name, description, providerClass);
                    case "Azure":
                        Trap.trap();
                        return new WrAzureVendor(name, description, providerClass);
                    case "DB2":
                        return new WrDB2Vendor(name, description, providerClass);
                    case "Excel":
                        return new WrExcelVendor(name, description, providerClass);
                    case "MySql":
                        return new WrMySqlVendor(name, description, providerClass);
                    case "ODBC":
                        return new WrOdbcVendor(name, description, providerClass);
                    case "OleDb":
                        return new WrOleDbVendor(name, description, providerClass);
                    case "Oracle":
                        // Names without "oracle" get their first word replaced: "ODP.NET, Managed
                        // Driver" becomes "Oracle Managed Driver". A name without a space has
                        // IndexOf return -1, so the whole name is kept behind the "Oracle "
                        // prefix.
                        if (!name.ToLower().Contains("oracle"))
                            name = "Oracle " + name.Substring(name.IndexOf(' ') + 1);
                        return new WrOracleVendor(name, description, providerClass);
                    case "PostgreSql":
                        return new WrPostgreSqlVendor(name, description, providerClass);
                    case "Redshift":
                        // The provider class is forced to Npgsql whatever the caller passed, since
                        // Redshift is reached through the PostgreSQL client.
                        return new WrRedshiftVendor(name, description, "Npgsql");
                    case "Sqlite":
                        Trap.trap();
                        return new WrSqliteVendor(name, description, "System.Data.SQLite");
                    case "SqlServerLegacy":
                        return new WrSqlServerLegacyVendor(name, description, providerClass);
                    case "SqlServer":
                        return new WrSqlServerVendor(name, description, "Microsoft.Data.SqlClient");
                    case "DevArt":
                        return new WrDevArtVendor(name, description, providerClass);
                    case "Teradata":
                        return new WrTeradataVendor(name, description, providerClass);
                    case "SPList":
                        return new WrSPListVendor2(name, description, providerClass);
                    case "CData":
                        return new WrCDataVendor(name, description, providerClass);
                    // An empty type key from DetermineProvider lands here, so an unrecognized
                    // provider still gets a vendor object instead of an exception.
                    default:
                        return new WrUnknownVendor(name, description, providerClass);
                }
            }
            catch (Exception ex)
            {
                WrProviderFactories.log.Error("CreateProvider(" + name + ", " + description + ", " + providerClass + ") Could not create Fabrikam Vendor object", ex);
                throw;
            }
        }

        /// <summary>
        /// Maps a bare provider class to a type key. The tests run in order and the first match
        /// wins, and "" is returned when nothing matches. The two callers' CreateProvider switches
        /// rely on the exact key strings.
        /// </summary>
        public static string DetermineProvider(string providerClass)
        {
            // Lowercased and trimmed once here, which is also what Contains expects, since
            // Contains lowercases only its first argument.
            providerClass = providerClass.ToLower().Trim();
            if (providerClass == "access (odbc)")
                return "Access";
            if (providerClass == "excel (oledb)")
                return "Excel";
            if (providerClass == "azure")
            {
                Trap.trap();
                return "Azure";
            }
            // Tested before the vendor names, so "system.data.cdata.mysql" gives CData even though
            // it also ends in ".mysql" and would otherwise match MySql.
            if (providerClass.ToLower().Contains(".cdata."))
                return "CData";
            // Contains matches whole dot-separated segments, so "ibm.data.db2.iseries" matches
            // through ".db2." and a class merely containing the letters db2 inside a word does
            // not.
            if (WrProviderFactories.Contains(providerClass, "db2") || WrProviderFactories.Contains(providerClass, "ibm"))
                return "DB2";
            if (WrProviderFactories.Contains(providerClass, "mysql"))
                return "MySql";
            if (WrProviderFactories.Contains(providerClass, "odbc"))
                return "ODBC";
            if (WrProviderFactories.Contains(providerClass, "oledb"))
                return "OleDb";
            if (WrProviderFactories.Contains(providerClass, "oracle"))
                return "Oracle";
            // In this overload PostgreSql is tested before Redshift, so the class "npgsql" gives
            // PostgreSql; only a class containing "redshift" reaches the Redshift key.
            if (WrProviderFactories.Contains(providerClass, "npgsql") || WrProviderFactories.Contains(providerClass, "postgre"))
                return "PostgreSql";
            if (providerClass.ToLower().Contains("redshift"))
                return "Redshift";
            if (providerClass.ToLower().Contains("sqlite"))
                return "Sqlite";
            // "microsoft.data.sqlclient" gives SqlServer; "system.data.sqlclient" and any
            // sqlserverce class without "microsoft.data" give SqlServerLegacy.
            if (WrProviderFactories.Contains(providerClass, "sqlclient") || WrProviderFactories.Contains(providerClass, "sqlserverce"))
                return providerClass.ToLower().Contains("microsoft.data") ? "SqlServer" : "SqlServerLegacy";
            if (WrProviderFactories.Contains(providerClass, "devart.data.salesforce"))
                return "DevArt";
            if (WrProviderFactories.Contains(providerClass, "teradata"))
                return "Teradata";
            // SPList is recognized only by an exact, case-insensitive match with
            // WrSPListVendor2.FactoryClass, not by segment.
            if (providerClass.ToLower() == WrSPListVendor2.FactoryClass.ToLower())
                return "SPList";
            Trap.trap();
            return "";
        }

        /// <summary>
        /// Same key table as the one-argument overload, but some keys come from the display name.
        /// Access and Excel need the exact, case-sensitive names used by GetAllProviders, and
        /// Azure, Redshift and Sqlite are found by a substring of the name.
        /// </summary>
        public static string DetermineProvider(string name, string description, string providerClass)
        {
            if (name == "Access (ODBC)")
                return "Access";
            if (name == "Excel (OleDb)")
                return "Excel";
            // Any display name containing "azure" wins before the class is looked at, so an Azure
            // name over a SqlClient class gives Azure, not SqlServer.
            if (name.ToLower().Contains("azure"))
            {
                Trap.trap();
                return "Azure";
            }
            if (providerClass.ToLower().Contains(".cdata."))
                return "CData";
            if (WrProviderFactories.Contains(providerClass, "db2") || WrProviderFactories.Contains(providerClass, "ibm"))
                return "DB2";
            if (WrProviderFactories.Contains(providerClass, "mysql"))
                return "MySql";
            if (WrProviderFactories.Contains(providerClass, "odbc"))
                return "ODBC";
            if (WrProviderFactories.Contains(providerClass, "oledb"))
                return "OleDb";
            if (WrProviderFactories.Contains(providerClass, "oracle"))
                return "Oracle";
            // Checked before the npgsql test, so the vendor named "Redshift" over class "Npgsql"
            // gets the Redshift key while other Npgsql entries fall through to PostgreSql.
            if (name.ToLower().Contains("redshift"))
                return "Redshift";
            if (WrProviderFactories.Contains(providerClass, "npgsql") || WrProviderFactories.Contains(providerClass, "postgre"))
                return "PostgreSql";
            // Sqlite is found by name only here; a class such as "System.Data.SQLite" under a name
            // without "sqlite" falls through and, matching no later test, ends as "".
            if (name.ToLower().Contains("sqlite"))
            {
                Trap.trap();
                return "Sqlite";
            }
            if (WrProviderFactories.Contains(providerClass, "sqlclient") || WrProviderFactories.Contains(providerClass, "sqlserverce"))
                return providerClass.ToLower().Contains("microsoft.data") ? "SqlServer" : "SqlServerLegacy";
            if (WrProviderFactories.Contains(providerClass, "devart.data.salesforce"))
                return "DevArt";
            if (WrProviderFactories.Contains(providerClass, "teradata"))
                return "Teradata";
            if (providerClass.ToLower() == WrSPListVendor2.FactoryClass.ToLower())
                return "SPList";
            Trap.trap();
            return "";
        }

        /// <summary>
        /// Tests whether name is a whole dot-separated segment of provider: equal, a first segment,
        /// a last segment or an inner segment. Name must already be lowercase because only provider
        /// is lowered.
        /// </summary>
        private static bool Contains(string provider, string name)
        {
            provider = provider.ToLower();
            // For "oracle.manageddataaccess.client", the name "oracle" matches as the first
            // segment. For "system.data.sqlclient", the name "sqlclient" matches as the last
            // segment.
            if (provider == name || provider.StartsWith(name + ".") || provider.EndsWith("." + name) || provider.Contains("." + name + "."))
                return true;
            // A second pass accepts the name with "client" appended, so "mysql" also matches
            // "mysql.data.mysqlclient" through the segment "mysqlclient". This pass has no plain
            // equality test.
            name += "client";
            return provider.StartsWith(name + ".") || provider.EndsWith("." + name) || provider.Contains("." + name + ".");
        }

        /// <summary>
        /// Builds a vendor from just a provider class, as when only the class is known. Display
        /// names are fixed per type and descriptions are null, except CData, which gets an empty
        /// string.
        /// </summary>
        public static WrVendor CreateProvider(string providerClass)
        {
            try
            {
                // Uses the one-argument DetermineProvider, so a bare "Npgsql" yields a PostgreSQL
                // vendor here, not Redshift.
                switch (WrProviderFactories.DetermineProvider(providerClass))
                {
                    case "Access":
                        // For Access, Azure, Excel, Redshift, Sqlite and both SqlServer keys, the
                        // passed class is replaced by the fixed underlying class. The other keys
                        // keep the caller's class.
                        return new WrAccessVendor("Access (ODBC)", null, "System.Data.Odbc");
                    case "Azure":
                        Trap.trap();
                        return new WrAzureVendor("Azure (SqlServer)", null, "Microsoft.Data.SqlClient");
                    case "DB2":
                        return new WrDB2Vendor(WrDB2Vendor.FactoryName, null, providerClass);
                    case "Excel":
                        return new WrExcelVendor("Excel (OleDb)", null, "System.Data.OleDb");
                    case "MySql":
                        return new WrMySqlVendor("MySql", null, providerClass);
                    case "ODBC":
                        return new WrOdbcVendor("ODBC", null, providerClass);
                    case "OleDb":
                        return new WrOleDbVendor("OleDb", null, providerClass);
                    case "Oracle":
                        return new WrOracleVendor(WrOracleVendor.GetFactoryName(providerClass), null, providerClass);
                    case "PostgreSql":
                        return new WrPostgreSqlVendor("PostgreSQL", null, providerClass);
                    case "Redshift":
                        return new WrRedshiftVendor("Redshift", null, "Npgsql");
                    case "Sqlite":
                        return new WrSqliteVendor("Sqlite", null, "System.Data.SQLite");
                    case "SqlServer":
                        return new WrSqlServerVendor("Sql Server Database", null, "Microsoft.Data.SqlClient");
                    case "SqlServerLegacy":
                        return new WrSqlServerLegacyVendor("Sql Server (Legacy)", null, "System.Data.SqlClient");
                    case "DevArt":
                        return new WrDevArtVendor("SalesForce (devart)", null, providerClass);
                    case "Teradata":
                        return new WrTeradataVendor(WrTeradataVendor.FactoryName, null, providerClass);
                    case "SPList":
                        return new WrSPListVendor2();
                    case "CData":
                        // The text after the last dot becomes the display label:
                        // "System.Data.CData.Salesforce" gives "CData (Salesforce)".
                        string lastSegment = providerClass.Substring(providerClass.LastIndexOf('.') + 1);
                        return new WrCDataVendor("CData (" + lastSegment + ")", string.Empty, providerClass);
                    default:
                        Trap.trap(!providerClass.ToLower().Contains("cdata") && !string.IsNullOrEmpty(providerClass));
                        // An unrecognized class is named by its last segment, so "Foo.Data.Widget"
                        // gives a vendor named "Widget". A class without a dot keeps its whole
                        // trimmed text, because LastIndexOf returns -1 and Substring(0) is used.
                        return new WrUnknownVendor(providerClass.Substring(providerClass.LastIndexOf('.') + 1).Trim(), null, providerClass);
                }
            }
            catch (Exception ex)
            {
                WrProviderFactories.log.Error("CreateProvider(" + providerClass + ") could not create Fabrikam Vendor object", ex);
                throw;
            }
        }

        /// <summary>
        /// Shared logger for every method in this class; failures are logged here before being
        /// rethrown or recorded.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(WrProviderFactories));

        /// <summary>
        /// Immutable pair returned by GetAllProviders: the vendors that loaded, and the BadProvider
        /// entries for classes that failed.
        /// </summary>
        public class ProviderInfo
        {
            private readonly WrVendor[] vendors;
            private readonly WrProviderFactories.BadProvider[] badProviders;

            /// <summary>
            /// The arrays are stored as given, not copied, and the constructor is internal, so only
            /// code in this assembly builds these.
            /// </summary>
            internal ProviderInfo(WrVendor[] vendors, WrProviderFactories.BadProvider[] badProviders)
            {
                this.vendors = vendors;
                this.badProviders = badProviders;
            }

            /// <summary>
            /// Returns the stored array itself; within the cache window every caller gets the same
            /// ProviderInfo, so changing an element is seen by later callers.
            /// </summary>
            public WrVendor[] Vendors => this.vendors;

            public WrProviderFactories.BadProvider[] BadProviders => this.badProviders;
        }

        /// <summary>
        /// One failed provider: the class that was being loaded and the exception it raised.
        /// ProviderClass is empty when the whole scan in GetAllProviders failed.
        /// </summary>
        public class BadProvider
        {
            private readonly string providerClass;
            private readonly Exception exception;

            /// <summary>
            /// Internal, so entries come from GetAllProviders and TryAddSpecializedProvider in this
            /// assembly rather than from callers.
            /// </summary>
            internal BadProvider(string providerClass, Exception exception)
            {
                this.providerClass = providerClass;
                this.exception = exception;
            }

            public string ProviderClass => this.providerClass;

            public Exception Exception => this.exception;
        }
    }
}
