using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using log4net;
using net.obteren.util.AccessProviders;



namespace OblaLor.net.obteren.AccessProviders.protocols
{
  class AnonymousAccessProvider : HttpAccessProvider
  {
    public override List<PropertyInfo> Properties
    {
      get
      {
        var list = new List<PropertyInfo>();
        list.Add(new PropertyInfo("CommunicationProtocol", "REST or WEB service.", "CommunicationProtocol", null, typeof(String), false, new string[] { "rest", "web" } ));
        return list;
      }
    }

    /// <summary>
    /// No property is required. CommunicationProtocol is the only one listed, and it is optional.
    /// </summary>
    public override IList<PropInfoStatus> GetPropStatus(List<PropInfoStatus> propStatus)
    {
      foreach (var ps in propStatus)
      {
        ps.IsEnabled = true;
        ps.IsRequired = false;
      }

      return propStatus;
    }


    /// <summary>
    /// Returns true if this access provider can access its data without user credentials
    /// (say all the data sits on this machine and no credentials are required).
    /// </summary>
    /// <param name="connectionString">The connection string (as returned from the GUI).</param>
    /// <returns></returns>
    public override bool NeedCredentials(String connectionString)
    {
      return false;
    }


    /// <summary>
    /// Returns the name of this Access Provider.
    /// </summary>
    /// <returns>Name (for display)</returns>
    override public String Name
    {
      get {
        return "Anonymous";
      }
    }

    /// <summary>
    /// Returns the Description of this Access Provider.
    /// </summary>
    /// <returns>Description (for display).</returns>
    override public String Description
    {
      get {
        return "Accesses resources using anonymous (ie no) credentials.";
      }
    }

    public override Dictionary<String, String> GetConnectionStringProperties(String connectionString)
    {
      Dictionary<String, String> props = GetConnectionStringProperties(connectionString, false, false);
      props.Add("AccessProvider", "Anonymous");
      return props;
    }

    public override String CreateConnectionString(Dictionary<String, String> properties)
    {
      return CreateConnectionString(properties, "Anonymous", false, false);
    }

    public override HttpAccessProvider.ResponseHttp Request(String url, NetworkCredential credentials, IDictionary<String, String> headers, Dictionary<String, String> allProps)
    {
      // Passing a null callback leaves the request without credentials.
      return CallRequest(url, credentials, headers, null);
    }

    private static readonly ILog log = LogManager.GetLogger(typeof(AnonymousAccessProvider));
  }
}
