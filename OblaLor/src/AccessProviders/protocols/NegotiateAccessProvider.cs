/*
 * Describes the settings of a Windows Negotiate connection, converts between connection strings
 * and property maps through the HttpAccessProvider helpers, and sends each web request through
 * CallRequest with a callback that attaches the credentials. The callback puts them in a
 * CredentialCache under the Negotiate scheme for the request URL's scheme, host and port, so they
 * are offered only for that authentication scheme at that authority.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace OblaLor.net.obteren.AccessProviders.protocols
{
  /// <summary>
  /// Provider to support resources accessed over the web with the Windows "Negotiate" protocol
  /// (Kerberos or NTLM): the user's domain, username and password, or the running user's login
  /// (WindowsIdentity=true).
  /// </summary>
  public class NegotiateAccessProvider : HttpAccessProvider
  {
    public override List<PropertyInfo> Properties
    {
      get
      {
        var list = new List<PropertyInfo>();
        list.Add(new PropertyInfo("Use Windows Identity", "Use the credentials of the running user.", "WindowsIdentity", "false", typeof(bool), false));
        list.Add(new PropertyInfo("Domain", "The user's domain.", "Domain", null, typeof(String), false));
        list.Add(new PropertyInfo("Username", "The user's username.", "Username", null, typeof(String), false));
        list.Add(new PropertyInfo("Password", "The user's password.", "Password", null, typeof(String), true));
        // The last argument offers rest and web as the only choices for this setting.
        list.Add(new PropertyInfo("CommunicationProtocol", "REST or WEB service.", "CommunicationProtocol", null, typeof(String), false, new string[] { "rest", "web" }));
        return list;
      }
    }

    public override string Name => ACCESS_PROVIDER_NEGOTIATE;

    public override string Description => "Accesses resources using the Windows Negotiate (Kerberos or NTLM) protocol.";

    public override Dictionary<String, String> GetConnectionStringProperties(String connectionString)
    {
      Dictionary<String, String> props = GetConnectionStringProperties(connectionString, true, true);
      // Added after parsing, so Dictionary.Add throws ArgumentException if the parsed map already
      // holds an AccessProvider key.
      props.Add("AccessProvider", ACCESS_PROVIDER_NEGOTIATE);
      return props;
    }

    public override String CreateConnectionString(Dictionary<String, String> properties)
    {
      return CreateConnectionString(properties, ACCESS_PROVIDER_NEGOTIATE, true, true);
    }

    public override ResponseHttp Request(String url, NetworkCredential credentials, IDictionary<String, String> headers, Dictionary<String, String> allProps)
    {
      return CallRequest(url, credentials, headers, (_url, _credentials, request) =>
      {
        var credsCache = new CredentialCache();
        credsCache.Add(new Uri(new Uri(_url).GetLeftPart(UriPartial.Authority)), "Negotiate", _credentials);
        request.Credentials = credsCache;
      });
    }
  }
}
