/*
 * Sends HTTP requests as the provider named "AllHttp", registering one set of credentials under
 * several authentication schemes so the request can answer whichever challenge the server sends.
 * The callback passed to CallRequest builds a CredentialCache for each request, and when no
 * credentials are passed it leaves the request as it is.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Remoting.Messaging;
using log4net;
using net.obteren.morph;
using net.obteren.util;
using net.obteren.xmlreport;



namespace OblaLor.net.obteren.AccessProviders.protocols
{
  class AllHttpAccessProvider : HttpAccessProvider
  {
    public override List<PropertyInfo> Properties {
      get {
        var list = new List<PropertyInfo>();
        list.Add(new PropertyInfo("Username", "The user's username.", "Username", null, typeof(String), false));
        list.Add(new PropertyInfo("Password", "The user's password.", "Password", null, typeof(String), true));
        // Restricts the value to "rest" or "web" with no default; the base GetPropStatus marks
        // this key as not required.
        list.Add(new PropertyInfo("CommunicationProtocol", "REST or WEB service.", "CommunicationProtocol", null, typeof(String), false, new string[] { "rest", "web" } ));
        return list;
      }
    }


    /// <summary>
    /// Returns the name of this Access Provider.
    /// </summary>
    /// <returns>Name (for display)</returns>
    public override string Name {
      get {
        return "AllHttp";
      }
    }

    /// <summary>
    /// Returns the Description of this Access Provider.
    /// </summary>
    /// <returns>Description (for display).</returns>
    public override String Description {
      get {
        return "Accesses resources trying all the standard http authentication protocols.";
      }
    }

    /// <summary>
    /// Returns true if this access provider can access its data without user credentials.
    /// </summary>
    /// <param name="connectionString">The drop driver created connection string (that includes the AccessProvider part).</param>
    /// <returns>Always false.</returns>
    public override bool NeedCredentials(String connectionString)
    {
      return false;
    }

    public override Dictionary<String, String> GetConnectionStringProperties(String connectionString)
    {
      Dictionary<String, String> props = GetConnectionStringProperties(connectionString, true, false);
      // The name is stored so that a map built from this connection string selects this provider
      // again, since FullAccessProviderFactory matches on Name.
      props.Add("AccessProvider", "AllHttp");
      return props;
    }

    public override String CreateConnectionString(Dictionary<String, String> properties)
    {
      return CreateConnectionString(properties, "AllHttp", true, false);
    }


    public override HttpAccessProvider.ResponseHttp Request(String url, NetworkCredential credentials, IDictionary<String, String> headers, Dictionary<String, String> allProps)
    {
      return CallRequest(url, credentials, headers, (_url, _credentials, request) =>
      {
        // Without credentials, no cache is attached and the request keeps its own credentials
        // setting.
        if (_credentials == null)
          return;

        CredentialCache credscache = new CredentialCache();
        Uri uri = new Uri(_url);
        Uri domainUri = new Uri(uri.GetLeftPart(UriPartial.Authority));
        credscache.Add(domainUri, "Negotiate", _credentials);
        // Negotiate is registered even with an empty user name, but Digest, Basic and NTLM only
        // when one is given; NTLM is keyed on the full URL, so it covers only that URL prefix.
        if (!string.IsNullOrEmpty(_credentials.UserName)) {
          credscache.Add(domainUri, "Digest", _credentials);
          credscache.Add(domainUri, "Basic", _credentials);
          credscache.Add(new Uri(_url), "NTLM", _credentials);
        }

        request.Credentials = credscache;
      });
    }
  }
}
