/*
 * Lets tests drive any DataSourceProvider the way the engine does, iterating a forEach tag from
 * the root node with the root alone as the node stack. Rows closes the iterator even when reading
 * throws, so a test only has to close the source. Other helpers find the data files beside the
 * test assembly, switch off HTTP retries for a single read, and pick a loopback URL for a service.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using global::net.obteren.datasource;
using global::net.obteren.datasource.abstract_datasource;
using global::net.obteren.tags;

namespace Tests.DataSources
{
    // Runs a data source as a report does: a forEach tag's select iterated from the root node, each row's fields read.
    internal static class Sources
    {
        internal static ForEachTag ForEach(string select, string var)
        {
            var props = new java.util.HashMap();
            props.put("select", select);
            props.put("var", var);
            // Only select and var are set; tests add begin, step or end to the attribute map
            // afterwards.
            return new ForEachTag(props, false, 1, false);
        }

        internal static List<IDataSourceResultRow> Rows(DataSourceProvider source, string select)
        {
            DataSourceNode root = source.getRootNode();
            // With the root as the whole stack the select runs at the top level; the cast requires
            // every tested source's root to be an AbstractDataSourceNode.
            DataSourceIterator it = ((AbstractDataSourceNode)root).iterator(ForEach(select, "row"), new[] { root });
            var rows = new List<IDataSourceResultRow>();
            try
            {
                while (it.hasNext())
                    rows.Add((IDataSourceResultRow)((DataSourceNode)it.next()).getCursor());
            }
            finally
            {
                // Closing in finally releases the iterator even when a select fails part way
                // through, as the error tests make it do.
                it.close();
            }
            return rows;
        }

        internal static object Field(IDataSourceResultRow row, string name)
        {
            return row.getFieldEx(name, 1, "").getValue();
        }

        internal static List<DataSourceNode> Stack(DataSourceProvider source)
        {
            return new List<DataSourceNode> { source.getRootNode() };
        }

        internal static string Data(string name)
        {
            // Data files are looked up under DataSources/data next to the test assembly, so they
            // must be copied to the build output.
            return Path.Combine(Path.GetDirectoryName(typeof(Sources).Assembly.Location), "DataSources", "data", name);
        }

        // A refused request is not tried again (the HTTP access provider retries for 100 s by default).
        internal static void NoRetries(System.Action read)
        {
            // The limit is a process-wide static, so it is saved here and restored in finally, and
            // later reads keep their retries even if read throws.
            int retries = global::OblaLor.net.obteren.AccessProviders.protocols.HttpAccessProvider.maxNumRetries;
            global::OblaLor.net.obteren.AccessProviders.protocols.HttpAccessProvider.maxNumRetries = 0;
            try
            {
                read();
            }
            finally
            {
                global::OblaLor.net.obteren.AccessProviders.protocols.HttpAccessProvider.maxNumRetries = retries;
            }
        }

        internal static string FreePrefix(string path)
        {
            // Port 0 makes the OS choose a free loopback port; the listener is stopped at once and
            // only its number is kept.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/" + path;
        }
    }
}
