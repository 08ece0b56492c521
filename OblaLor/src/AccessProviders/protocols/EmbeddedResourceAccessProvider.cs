/*
 * Serves resources embedded in a .NET assembly, treating each request url as a manifest resource
 * name. establishConnection validates the connection string's resource type, then builds a private
 * connection holding the assembly filename it names. That connection's Request loads the assembly,
 * or falls back to the calling assembly, and returns the resource stream.
 * GetConnectionStringProperties and CreateConnectionString convert between a connection string and
 * a dictionary, keeping only the provider, the resource type and an optional url.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using log4net;
using Ixberia.net.obteren.utils;
using net.obteren.util.AccessProviders;
using net.obteren.util;
using StringUtils = net.obteren.util.StringUtils;

/*
 * EmbeddedResourceAccessProvider
 * 
 * A library for accessing embedded resources.
 */

namespace OblaLor.net.obteren.AccessProviders.protocols
{
    public class EmbeddedResourceAccessProvider : BaseFullAccessProvider
    {
        private static readonly ILog logWriter = LogManager.GetLogger(typeof(EmbeddedResourceAccessProvider));

        /// <summary>
        /// For each property used in the connection string, this is the metadata.
        /// </summary>
        public override List<PropertyInfo> Properties { get { return new List<PropertyInfo>(); } }

        public override string Name { get { return "EmbeddedResource"; } }
        public override string Description { get { return "Accesses resources as embedded resources in the application."; } }
        public override bool Display { get { return false; } }

        public override Connection establishConnection(string connectionString, String baseDirectory)
        {
            if (logWriter.IsDebugEnabled)
                logWriter.Debug("establishConnection(" + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(connectionString) + ", " + baseDirectory + ")");

            //verify resource Type is Assembly
            string resourceType = StringUtils.getConnectionStringProperty(connectionString, propResource);
            // A missing or empty resource type is accepted, as are "AssemblyFilename" and
            // subAssembly; any other value, e.g. "File", throws before any connection is built.
            if (!string.IsNullOrEmpty(resourceType) && resourceType != "AssemblyFilename" && resourceType != subAssembly)
                throw new ArgumentException(String.Format("Does not support the assembly resource type {0}. Only supports assembly", resourceType));

            // The assembly filename may be absent here; Request then falls back to another
            // assembly, so a connection is still returned.
            return new EmbeddedResourceConnection(StringUtils.getConnectionStringProperty(connectionString, propAssemblyFilename));
        }

        public override Dictionary<string, string> GetConnectionStringProperties(string connectionString)
        {
            Trap.trap();
            // The provider and resource entries are always present, whatever the input; the
            // assembly filename is not carried over.
            var connProperties = new Dictionary<string, string>()
                                      {
                                           {"AccessProvider", "EmbeddedResource"},
                                           {propResource, subAssembly}
                                      };

            //url is not used for embedded resource (it has the assembly), but may be used for validation (for direct references).
            var url = StringUtils.getConnectionStringProperty(connectionString, propUrl);
            if (!string.IsNullOrEmpty(url))
                connProperties.Add(propUrl, url);

            return connProperties;
        }

        public override string CreateConnectionString(Dictionary<string, string> properties)
        {
            Trap.trap();
            // The url value is appended as given, without escaping, and only when its key exists.
            var resultb = new StringBuilder("AccessProvider=EmbeddedResource;Resource=assembly;");

            //url is not used for embedded resource (it contains the assembly), but may be used for validation (for direct references).
            if(properties.ContainsKey(propUrl))
                resultb.Append(propUrl + "=" + properties[propUrl] + ";");
            return resultb.ToString();
        }

        //--------------------------------------------------------------------------------------

        private class EmbeddedResourceConnection : ConnectionFull
        {
            private readonly string dllFile;

            public EmbeddedResourceConnection(string dllFile)
            {
                this.dllFile = dllFile;
            }

            public override ResponseFull Request(string url, string requestParams)
            {
                try
                {
                    Trap.trap();
                    // An assembly filename in the request parameters overrides the one from the
                    // connection string, so one connection can read from several assemblies.
                    string assemblyFileName = requestParams == null ? null : StringUtils.getConnectionStringProperty(requestParams, propAssemblyFilename);
                    var FileName = string.IsNullOrEmpty(assemblyFileName) ? dllFile : assemblyFileName;
                    Assembly assembly = null;
                    if (!String.IsNullOrEmpty(FileName))
                    {
                        // A path that exists on disk is loaded directly; otherwise the name is
                        // handed to SystemUtils.GetAssembly.
                        if (System.IO.File.Exists(FileName))
                            assembly = Assembly.LoadFile(FileName);
                        else
                            assembly = SystemUtils.GetAssembly(FileName);
                    }
                    // When no filename was given or none resolved, the assembly of the method that
                    // called Request is used.
                    if (assembly == null)
                        assembly = Assembly.GetCallingAssembly();

                    if (logWriter.IsDebugEnabled)
                        logWriter.Debug(string.Format("Assembly: CodeBase = {0}, FullName = {1}; url = {2}",
                            assembly.CodeBase, assembly.FullName, url));
                    // If no resource has that name, GetManifestResourceStream returns null, and
                    // that null is what the response carries.
                    return new ResponseFull(assembly.GetManifestResourceStream(url), url);
                }
                catch (Exception e)
                {
                    logWriter.Warn("Request(" + url + ", ...)", e);
                    // The exception is logged and rethrown with its original stack trace.
                    throw;
                }
            }


            public override string getRoot()
            {
                // Returns the constructor's filename, not any per-request override.
                return dllFile;
            }
        }
    }
}
