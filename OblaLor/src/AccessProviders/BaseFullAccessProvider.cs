using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using net.obteren.env;
using Ixberia.net.obteren.utils;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.xmlreport;
using ikvm.extensions;
using net.obteren.morph;
using java.io;
using java.util;
using System.IO;

namespace OblaLor.net.obteren.AccessProviders
{
  /// <summary>
  /// Base class for all Access Providers and adds on the additional methods required
  /// to work in GUI applications (like WizMerge and Plan4Loc) as well as web ones.
  /// </summary>
  public abstract class BaseFullAccessProvider : BaseAccessProvider, IComparable<BaseFullAccessProvider>
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(BaseFullAccessProvider));

    /// <summary>The connection string properties the providers read (the keys of BaseAccessProvider).</summary>
    public const string propUrl = CONNECTION_URL;
    public const string propDomain = CONNECTION_DOMAIN;
    public const string propUsername = CONNECTION_USERNAME;
    public const string propPassword = CONNECTION_PASSWORD;
    public const string propHKey = CONNECTION_HEADER_KEY;
    public const string propWindowsIdentity = CONNECTION_WINDOWS_IDENTITY;
    public const string propCommunicationProtocol = CONNECTION_PROTOCOL;
    public const string propTrustAllCert = CONNECTION_TRUST_ALL;
    public const string propResource = CONNECTION_RESOURCE;
    public const string propAssemblyFilename = CONNECTION_RESOURCE_ASSEMBLY;
    /// <summary>Properties that start with this are sent as HTTP headers (http.header.Name=value).</summary>
    public const string propHttpHeaderPrefix = HTTP_HEADER_MARKER;
    /// <summary>The Resource value of an embedded resource in an assembly.</summary>
    public const string subAssembly = RESOURCE_ASSEMBLY;

    /// <summary>
    /// A user friendly none (one or two words) name describing this provider. For display in dropbdowns.
    /// </summary>
    public abstract string Name { get; }

    /// <summary>
    /// A user friendly description of this provider.
    /// </summary>
    public abstract string Description { get; }

    /// <summary>
    /// Describes one connection property for a GUI or web tool to prompt for. AllowedValues stays
    /// null when the six-argument constructor is used, so callers should check for null as well as
    /// empty.
    /// </summary>
    public class PropertyInfo
    {
      /// <summary>
      /// The prompt to be shown to allow the user to type the value for this property.
      /// </summary>
      public string Prompt { get; }
      /// <summary>
      /// An (optional - may be empty) long, user friendly description for this value.
      /// </summary>
      public string Description { get; }
      /// <summary>
      /// The unique (no other property can have the same key) key for this property.
      /// </summary>
      public string Key { get; }
      /// <summary>
      /// The value to use for this property if the user does not choose a value (may be empty or null).
      /// </summary>
      public string DefaultValue { get; }
      /// <summary>
      /// The type of this property.
      /// </summary>
      public Type PropType { get; }
      /// <summary>
      /// True if this is a password and should not be shown when typing.
      /// </summary>
      public bool IsPassword { get; }
      /// <summary>
      /// True if the AllowedValues list should be completed with user chooseable values - only valid
      /// for string properties.
      /// </summary>
      public bool IsValueListPlus { get; set; }
      /// <summary>
      /// True if the AllowedValues list is a set of flags and multiple values can be choosen,
      /// separated by commas - only valid for string properties.
      /// </summary>
      public bool IsValueListFlags { get; set; }
      /// <summary>
      /// All the allowed values for this property. Only non-empty if this property type
      /// is a list of allowed values.
      /// </summary>
      public string[] AllowedValues { get; }

      public PropertyInfo(string prompt, string description, string key, string defaultValue, Type propType, bool isPassword)
      {
        this.Prompt = prompt;
        this.Description = description;
        this.Key = key;
        this.DefaultValue = defaultValue;
        this.PropType = propType;
        this.IsPassword = isPassword;
      }
      public PropertyInfo(string prompt, string description, string key, string defaultValue, Type propType, bool isPassword, string[] allowedValues)
        : this(prompt, description, key, defaultValue, propType, isPassword)
      {
        AllowedValues = allowedValues;
      }
    }


    /// <summary>
    /// The status of one property for a given connection string, which GetPropStatus fills in. Key
    /// and Value are fixed at construction, while IsRequired and IsEnabled are set later by the
    /// provider.
    /// </summary>
    public class PropInfoStatus
    {
      public PropInfoStatus(String key, String value)
      {
        Key = key;
        Value = value;
      }

      public string Key { get; }

      public string Value { get; }

      /**
       * <summary>
       * True if this field must be filled in by the user (and ignore any default).
       * </summary>
       */
      public bool IsRequired { get; set; }
      /**
       * <summary>
       * True if this field can be modified by the user - only supported by GUI tools.
       * </summary>
       */
      public bool IsEnabled { get; set; }
    }


    /// <summary>
    /// Wraps a .NET stream so Java-side callers can read it as an InputStream. The base class is
    /// given a null stream, so getStream is overridden to supply one.
    /// </summary>
    public class ResponseFull : Response, IDisposable
    {
      readonly System.IO.Stream dotnetStream;
      public ResponseFull(Response src) : base(src.getStream(), src.getFilename())
      {
        Trap.trap();
        this.dotnetStream = src is ResponseFull full ? full.GetResponseStream() : new DotNetInputStream(src.getStream());
      }

      public ResponseFull(System.IO.Stream stream, String filename) : base(null, filename)
      {
        this.dotnetStream = stream;
      }

      public String Filename => getFilename();

      /// <summary>
      /// Each call returns a new wrapper over the same underlying .NET stream, so two callers
      /// reading it share one position.
      /// </summary>
      override public InputStream getStream()
      {
        return new JavaInputStream(this.dotnetStream);
      }


      public System.IO.Stream GetResponseStream()
      {
        return this.dotnetStream;
      }

      /// <summary>
      /// Closes the base response first and then the .NET stream it wraps.
      /// </summary>
      override public void close()
      {
        base.close();
        this.dotnetStream.Close();
      }

      /// <summary>
      /// Calls close first, then disposes the stream, so the stream is closed before it is
      /// disposed.
      /// </summary>
      public virtual void Dispose()
      {
        this.close();
        this.dotnetStream.Dispose();
      }
    }

    /// <summary>
    /// Resolves the provider from the connection string and reads through it with no base
    /// directory. The cast assumes readImport returns a ResponseFull, which holds when a subclass's
    /// ConnectionFull.Request produces the result.
    /// </summary>
    public static ResponseFull GetStream(String connectionString)
    {
      BaseFullAccessProvider provider = FullAccessProviderFactory.GetAccessProvider(connectionString);
      return (ResponseFull)provider.readImport(connectionString, null);
    }




    /// <summary>
    /// Connections used by full providers must implement Request, which returns a ResponseFull. The
    /// Java-style request method always throws, so any caller going through the base Connection API
    /// fails.
    /// </summary>
    public abstract class ConnectionFull : Connection, IDisposable
    {
    
      public abstract ResponseFull Request(string url, string requestParams);

      public override Response request(string url, string requestParams)
      {
        throw new NotSupportedException("Use Request() instead");
      }

      public void Dispose()
      {
        Trap.trap();
        this.close();
      }
    }

    /// <summary>
    /// Returns the (probably user entered) properties from the passed connection string.
    /// </summary>
    /// <param name="connectionString">A drop driver created connection string (that includes the AccessProvider part).</param>
    /// <returns>A map of String (keys) to String (values).</returns>
    public abstract Dictionary<String, String> GetConnectionStringProperties(String connectionString);

    /// <summary>
    /// Returns the connection string build from the passed properties.
    /// </summary>
    /// <param name="properties">A map of String (keys) to String (values).</param>
    /// <returns>A drop driver created connection string (that includes the AccessProvider part).</returns>
    public abstract String CreateConnectionString(Dictionary<String, String> properties);



    /// <summary>
    /// Returns all the properties needed to connect to a resource using this access provider.
    /// </summary>
    /// <returns>A list of PropertyInfo objects, one for each property.</returns>
    public abstract List<PropertyInfo> Properties { get; }


    /// <summary>
    /// All providers will be shown by default when showing the list of providers to the user.
    /// However they may choose to override this, if they are displayed in a different manner
    /// or otherwise unused and just "internal".
    /// </summary>
    /// <returns>False if the provider should not be displayed to the user.</returns>
    public virtual bool Display => true;

    /// <summary>
    /// Returns true if this access provider can access its data without user credentials
    /// (say all the data sits on this machine and no credentials are required).
    /// </summary>
    /// <param name="connectionString">A drop driver created connection string (that includes the AccessProvider part).</param>
    /// <returns></returns>
    public virtual bool NeedCredentials(String connectionString)
    {
      return false;
    }



    /// <summary>
    /// Called when trying to obtain information via this access provider.
    /// The connection will not be authenticated and will not contain credentials.
    /// </summary>
    /// <param name="propStatus">The status of each of the properties.</param>
    public virtual IList<PropInfoStatus> GetPropStatus(List<PropInfoStatus> propStatus)
    {
      // Everything starts out enabled and required. The specific keys below then relax this.
      foreach(var ps in propStatus)
      {
        ps.IsEnabled = ps.IsRequired = true;
      }

      // The property lookups match keys exactly and are case-sensitive.
      var basic = propStatus.FirstOrDefault(ps => ps.Key == "CommunicationProtocol");
      // there is a default in this case
      if (basic != null)
        basic.IsRequired = false;

      basic = propStatus.FirstOrDefault(ps => ps.Key == "Domain");
      // there is a default in this case
      if (basic != null)
        basic.IsRequired = false;

      // if WindowsIdentity is true, disable and ignore the other fields
      var wid = propStatus.FirstOrDefault(ps => ps.Key == "WindowsIdentity");
      if (wid != null)
      {
        // The value is lowercased before comparing, so "True" and "TRUE" also count. A null Value
        // here would throw.
        if (wid.Value.toLowerCase() == "true")
        {
          // When WindowsIdentity is on, the running user's login is used, so Domain, Username and
          // Password are neither editable nor required.
          basic = propStatus.FirstOrDefault(ps => ps.Key == "Domain");
          if (basic != null)
            basic.IsEnabled = basic.IsRequired = false;

          basic = propStatus.FirstOrDefault(ps => ps.Key == "Username");
          if (basic != null)
            basic.IsEnabled = basic.IsRequired = false;

          basic = propStatus.FirstOrDefault(ps => ps.Key == "Password");
          if (basic != null)
            basic.IsEnabled = basic.IsRequired = false;
        }
      }

      return propStatus;
    }

    /// <summary>
    /// If true, setting the WindowsIdentity property to True in connectionstring, will attempt to use the 
    /// running users name and password (useful if accessing a network share when in the same
    /// domain as that network share) when the access provider demands a user name and password for a
    /// resource. If false, will return a "You do not have access to this resource") if an access provider
    /// demands a user name and password.
    /// </summary>
    /// <returns></returns>
    public bool CanUseWindowsIdentity {
      get {
        // This is true only when the provider's Properties list contains a "WindowsIdentity" key.
        // Properties is rebuilt on each call in the providers shown.
        foreach (PropertyInfo o in Properties) {
          if (o.Key == "WindowsIdentity")
            return true;
        }

        return false;
      }
    }

    /// <summary>
    /// If true, everything is ready to go, if false, the user must log on to authenticate.
    /// Only used by AccessProviders that require the user to authenticate.
    /// </summary>
    public virtual bool ConnectionAuthenticated => true;

    /// <summary>
    /// Called when we are trying to connect to a resource via this access provider but the connection is not authenticated,
    /// this will pop up a dialog for the user to authenticate.
    /// </summary>
    /// <param name="props">A map of key to text for all the properties.</param>
    public virtual void AuthenticateConnection(IDictionary<String, String> props)
    {
    }

    /// <summary>
    /// Returns the name of this Access Provider.
    /// </summary>
    /// <returns>Name (for display)</returns>
    override public string getName()
    {
      return Name;
    }

    /// <summary>
    /// Returns the Description of this Access Provider.
    /// </summary>
    /// <returns>Description (for display).</returns>
    override public String getDescription()
    {
      return Description;
    }




    
    /// <summary>
    /// Splits "k1=v1;k2=v2" on ';' and then on the first '='. For example, "Url=a=b;X" yields {Url:
    /// "a=b"}, and "X" is dropped because it has no '='. When a key repeats, the first value wins.
    /// Keys and values are not trimmed.
    /// </summary>
    protected static Dictionary<String, String> GetAllProperties(string connectionString) {
      Dictionary<String, String> props = new Dictionary<String, String>();
      foreach (string text in connectionString.Split(new char[] { ';' })) {
        int idx = text.IndexOf('=');
        if (idx != -1) {
          var key = text.Substring(0, idx);
          if (!props.ContainsKey(key))
            props.Add(key, text.Substring(idx + 1));
        }
      }

      return props;
    }




    /// <summary>
    /// Connects to the physical resource, reads the resource and returns the response.
    /// This can be overridden to return plain text in a connection specific way (example would be
    /// adding variables to the response received); however it will more likely not be overridden
    /// as the request() method handles this via polymorphism and is the part that will be overridden.
    /// </summary>
    /// <param name="connectionString">A drop driver created connection string (that includes the AccessProvider part).</param>
    /// <param name="baseDirectory">The drop directory (in case the provider requires it, will be null if not supplied).</param>
    /// <returns>The stream to the resource.</returns>
    override public Response readImport(String connectionString, String baseDirectory)
    {
      try
      {
        if (log.IsDebugEnabled)
          log.Debug("readImport(" + Ixberia.net.obteren.utils.StringUtils.ScrubPassword(connectionString) + ", " + baseDirectory + ")");

        // Authentication has to happen before establishConnection so the connection is made with
        // credentials.
        if (!this.ConnectionAuthenticated)
        {
          AuthenticateConnection(GetAllProperties(connectionString));
        }

        // The cast requires every subclass's establishConnection to return a ConnectionFull.
        // Otherwise the resulting InvalidCastException is caught below and rethrown as an
        // IOException.
        var conn = (ConnectionFull)establishConnection(connectionString, baseDirectory);

        // The file or url that we are connecting to (or querying status on) - excludes all user details such as username, password etc.
        String url = global::net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, "Url");
        // When no Url property is present, the whole connection string is used as the target.
        if (string.IsNullOrEmpty(url))
          url = connectionString;

        // The parameters to send (as opposed to the request url which you can feel send parameters) - may include user details
        // such as username, password etc.
        String requestParams = connectionString;

        return conn.Request(url, requestParams);
      }
      catch (System.Exception e)
      {
        // The password is scrubbed before logging. Every failure, including failed authentication,
        // surfaces to Java callers as java.io.IOException.
        log.Warn("readImport(" + global::net.obteren.util.StringUtils.scrubPassword(connectionString) + ", " + baseDirectory + ") failure - " + e.Message, e);
        throw new java.io.IOException(e.getMessage(), e);
      }
    }

    /// <summary>
    /// Is passed the connection string and returns all the parameters as a Properties object.
    /// </summary>
    /// <param name="connectionString">A drop driver created connection string (that includes the AccessProvider part).</param>
    /// <returns>All the parameters to the connections string.</returns>
    override public Map getConnectionStringProperties(String connectionString)
    {
      var dict = GetConnectionStringProperties(connectionString);
      var map = new java.util.HashMap();

      // Copies the entries into a Java HashMap for the Java-facing API.
      foreach (var v in dict)
        map.put(v.Key, v.Value);

      return map;
    }

    /// <summary>
    /// Builds the connection string from the passed properties.
    /// </summary>
    /// <param name="properties">All the properties that make up the connection string.</param>
    /// <returns>The connection string built.</returns>
    override public String createConnectionString(Map properties)
    {
      Dictionary<String, String> newProps = new Dictionary<string, string>();
      var iter = properties.entrySet().iterator();
      while (iter.hasNext())
      {
        // Each key and value must be a String, or the cast throws. Dictionary.Add throws on a
        // duplicate key, but keys coming from a Java Map are already unique.
        Map.Entry o = (Map.Entry)iter.next();
        newProps.Add((String)o.getKey(), (String)o.getValue());
      }

      return CreateConnectionString(newProps);
    }

    public int CompareTo(BaseFullAccessProvider other)
    {
      // Sorts by display name while ignoring case, which gives the ordering used by
      // FullAccessProviderFactory.Providers.
      return Name.compareToIgnoreCase(other.Name);
    }

  }
}
