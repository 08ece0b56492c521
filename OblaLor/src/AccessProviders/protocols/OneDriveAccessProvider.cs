/*
 * Exposes an engine-side OneDrive provider to .NET callers by forwarding the description,
 * connection string parsing and building, and connection setup to one engine instance, copying
 * between .NET dictionaries and java.util maps each way. establishConnection returns a nested
 * wrapper whose requests, root and close go to the engine connection, and each response's stream
 * is wrapped in a DotNetInputStream along with its filename.
 */
using System;
using System.Collections.Generic;
using net.obteren.morph;
using net.obteren.util.AccessProviders;

namespace OblaLor.net.obteren.AccessProviders.protocols
{
  /// <summary>
  /// Provider to read files from OneDrive: the .NET face of the engine's OneDrive provider
  /// (net.obteren.util.AccessProviders.protocols.OneDriveAccessProvider), which reads the file the
  /// Url names through Microsoft Graph with the app credentials of the report properties.
  /// </summary>
  public class OneDriveAccessProvider : BaseFullAccessProvider
  {
    /// <summary>
    /// One engine instance per provider object, shared by every member below.
    /// </summary>
    private readonly global::net.obteren.util.AccessProviders.protocols.OneDriveAccessProvider engineProvider =
      new global::net.obteren.util.AccessProviders.protocols.OneDriveAccessProvider();

    public override List<PropertyInfo> Properties
    {
      get
      {
        var list = new List<PropertyInfo>();
        list.Add(new PropertyInfo("Url", "The path of the file under the drive's root.", "Url", null, typeof(String), false));
        return list;
      }
    }

    public override string Name => ACCESS_PROVIDER_ONEDRIVE;

    public override string Description => engineProvider.getDescription();

    public override Dictionary<String, String> GetConnectionStringProperties(String connectionString)
    {
      var props = new Dictionary<String, String>();
      var it = engineProvider.getConnectionStringProperties(connectionString).entrySet().iterator();
      while (it.hasNext())
      {
        var entry = (java.util.Map.Entry)it.next();
        // Keys and values are cast to String, and the indexer overwrites rather than adds, so a
        // repeated key cannot throw here.
        props[(String)entry.getKey()] = (String)entry.getValue();
      }
      return props;
    }

    public override String CreateConnectionString(Dictionary<String, String> properties)
    {
      var map = new java.util.HashMap();
      // A null properties dictionary throws NullReferenceException here, and an empty one gives
      // the engine an empty map.
      foreach (var kv in properties)
        map.put(kv.Key, kv.Value);
      return engineProvider.createConnectionString(map);
    }

    public override Connection establishConnection(string connectionString, string baseDirectory)
    {
      // Closing the returned wrapper closes the engine connection it holds.
      return new OneDriveConnection(engineProvider.establishConnection(connectionString, baseDirectory));
    }

    private class OneDriveConnection : ConnectionFull
    {
      private readonly BaseAccessProvider.Connection connection;

      public OneDriveConnection(BaseAccessProvider.Connection connection)
      {
        this.connection = connection;
      }

      public override ResponseFull Request(string url, string requestParams)
      {
        BaseAccessProvider.Response response = connection.request(url, requestParams);
        // Only the stream is rewrapped for .NET readers, and the filename passes through
        // unchanged.
        return new ResponseFull(new DotNetInputStream(response.getStream()), response.getFilename());
      }

      public override string getRoot()
      {
        return connection.getRoot();
      }

      public override void close()
      {
        connection.close();
      }
    }
  }
}
