using System;
using System.Net;
using log4net;
using net.obteren.env;
using net.obteren.util.AccessProviders;
using net.obteren.xmlreport;
using System.Collections.Generic;
using ikvm.extensions;

namespace OblaLor.net.obteren.AccessProviders.protocols
{
  class DigestAccessProvider : HttpAccessProvider
  {
    /// <summary>
    /// Returns all the properties needed to connect to a resource using this access provider.
    /// </summary>
    /// <returns>A list of PropertyInfo objects, one for each property.</returns>
    override public List<PropertyInfo> Properties
    {
      get
      {
        var list = new List<PropertyInfo>();
        list.Add(new PropertyInfo("Username", "The user's username.", "Username", null, typeof(String), false));
        list.Add(new PropertyInfo("Password", "The user's password.", "Password", null, typeof(String), true));
        list.Add(new PropertyInfo("CommunicationProtocol", "REST or WEB service.", "CommunicationProtocol", null, typeof(String), false, new string[] { "rest", "web" } ));
        return list;
      }
    }


    /// <summary>
    /// Returns the name of this Access Provider.
    /// </summary>
    /// <returns>Name (for display)</returns>
    override public String Name
    {
      get {
        return "Digest";
      }
    }

    /// <summary>
    /// Returns the Description of this Access Provider.
    /// </summary>
    /// <returns>Description (for display).</returns>
    override public String Description
    {
      get {
        return "Accesses resources using the Digest protocol.";
      }
    }

    override public Dictionary<String, String> GetConnectionStringProperties(String connectionString)
    {
      Dictionary<String, String> props = GetConnectionStringProperties(connectionString, true, false);
      props.Add("AccessProvider", "Digest");
      return props;
    }

    override public String CreateConnectionString(Dictionary<String, String> properties)
    {
      return CreateConnectionString(properties, "Digest", true, false);
    }

    override public HttpAccessProvider.ResponseHttp Request(String url, NetworkCredential credentials, IDictionary<String, String> headers, Dictionary<String, String> allProps)
    {
      return CallRequest(url, credentials, headers, (_url, _credentials, request) =>
      {
        CredentialCache credscache = new CredentialCache();
        Uri uri = new Uri(url);
        Uri domainUri = new Uri(uri.GetLeftPart(UriPartial.Authority));
        // Only Digest is registered, so a server asking for any other scheme gets no credentials.
        credscache.Add(domainUri, "Digest", credentials);
        request.Credentials = credscache;
      });
    }

    private static readonly ILog logWriter = LogManager.GetLogger(typeof(DigestAccessProvider));
  }
}
