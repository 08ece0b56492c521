using System;
using System.Collections.Generic;
using System.Net;

namespace OblaLor.net.obteren.AccessProviders.protocols
{
  /// <summary>
  /// Provider to support resources accessed over the web with a key sent as a request header: the
  /// header named by HKey carries the Password value (an API key, a token).
  /// </summary>
  public class RequestHeaderAccessProvider : HttpAccessProvider
  {
    public override List<PropertyInfo> Properties
    {
      get
      {
        var list = new List<PropertyInfo>();
        list.Add(new PropertyInfo("Header name", "The name of the request header.", "HKey", null, typeof(String), false));
        list.Add(new PropertyInfo("Header value", "The value of the request header.", "Password", null, typeof(String), true));
        list.Add(new PropertyInfo("CommunicationProtocol", "REST or WEB service.", "CommunicationProtocol", null, typeof(String), false, new string[] { "rest", "web" }));
        return list;
      }
    }

    public override string Name => ACCESS_PROVIDER_REQUEST_HEADER;

    public override string Description => "Accesses resources sending a key in a request header.";

    public override bool NeedCredentials(string connectionString)
    {
      return string.IsNullOrEmpty(global::net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, propHKey))
        || string.IsNullOrEmpty(global::net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, propPassword));
    }

    public override Dictionary<String, String> GetConnectionStringProperties(String connectionString)
    {
      Dictionary<String, String> props = GetConnectionStringProperties(connectionString, true, false);
      props.Add("AccessProvider", ACCESS_PROVIDER_REQUEST_HEADER);
      return props;
    }

    public override String CreateConnectionString(Dictionary<String, String> properties)
    {
      return CreateConnectionString(properties, ACCESS_PROVIDER_REQUEST_HEADER, true, false);
    }

    /// <summary>
    /// The connection gives the header name as the credentials' user (HKey, when no Username is
    /// set) and its value as their password.
    /// </summary>
    public override ResponseHttp Request(String url, NetworkCredential credentials, IDictionary<String, String> headers, Dictionary<String, String> allProps)
    {
      return CallRequest(url, credentials, headers, (_url, _credentials, request) =>
      {
        if (_credentials != null && !string.IsNullOrEmpty(_credentials.UserName))
          request.Headers[_credentials.UserName] = _credentials.Password;
      });
    }
  }
}
