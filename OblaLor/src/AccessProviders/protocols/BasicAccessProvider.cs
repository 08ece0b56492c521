using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using log4net;
using net.obteren.util.AccessProviders;


namespace OblaLor.net.obteren.AccessProviders.protocols
{
  /** Provider to support resources accesses via the "Basic" access protocol over the web. */
  public class BasicAccessProvider : HttpAccessProvider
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
        return "Basic";
      }
    }

    /// <summary>
    /// Returns the Description of this Access Provider.
    /// </summary>
    /// <returns>Description (for display).</returns>
    override public String Description
    {
      get {
        return "Accesses resources using the Basic protocol.";
      }
    }

    override public Dictionary<String, String> GetConnectionStringProperties(String connectionString)
    {
      Dictionary<String, String> props = GetConnectionStringProperties(connectionString, true, false);
      props.Add("AccessProvider", "Basic");
      return props;
    }

    override public String CreateConnectionString(Dictionary<String, String> properties)
    {
      return CreateConnectionString(properties, "Basic", true, false);
    }

    override public HttpAccessProvider.ResponseHttp Request(String url, NetworkCredential credentials, IDictionary<String, String> headers, Dictionary<String, String> allProps)
    {
      return CallRequest(url, credentials, headers, (_url, _credentials, request) =>
      {
        // The cast assumes CallRequest passes an HttpWebRequest, so an http or https URL is
        // expected.
        var hreq = (HttpWebRequest)request;
        hreq.KeepAlive = true;

        CredentialCache credsCache = new CredentialCache();
        // The cache is keyed to the exact URL requested.
        credsCache.Add(new Uri(url), "Basic", credentials);
        request.Credentials = credsCache;

        // The Authorization header is also sent up front rather than waiting for a challenge.
        // ASCII encoding turns non-ASCII characters in the username or password into '?'. For
        // example, "u:p" is sent as "Basic dTpw".
        string authInfo = credentials.UserName + ":" + credentials.Password;
        authInfo = Convert.ToBase64String(Encoding.ASCII.GetBytes(authInfo));
        request.Headers.Add("Authorization", "Basic " + authInfo);
      });
    }

    private static readonly ILog log = LogManager.GetLogger(typeof(BasicAccessProvider));
  }
}
