using System;

namespace net.obteren.utils.ado
{
  /// <summary>
  /// The login credentials.
  /// </summary>
  public sealed class WrCredentials : IEquatable<WrCredentials>
  {
    /// <summary>
    /// Create credentials with just a username and password. Note: if the username is the form of "domain\username" the domain
    /// is retained and returned as Domain.
    /// </summary>
    /// <param name="username">The username. This may be in the form of "domain\username".</param>
    /// <param name="password">The password associated with that username.</param>
    public WrCredentials(string username, string password)
    {
      if (username == null)
      {
        this.username = username;
      }
      else
      {
        int pos = username.IndexOf('\\');
        if (pos == -1)
        {
          this.username = username;
        }
        else
        {
          domain = username.Substring(0, pos);
          this.username = username.Substring(pos + 1);
        }
      }
      this.password = password;
      // Domain stays null when the name has no backslash.
      useWindowsIdentity = false;
    }

    /// <summary>
    /// Create credentials with a username, password and a domain.
    /// </summary>
    /// <param name="domain">The domain.</param>
    /// <param name="username">The username.</param>
    /// <param name="password">The password associated with that username.</param>
    public WrCredentials(string domain, string username, string password)
    {
      this.domain = domain;
      this.username = username;
      this.password = password;
    }

    /// <summary>
    /// Create credentials that use the current Windows identity.
    /// </summary>
    public WrCredentials()
    {
      useWindowsIdentity = true;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="src">The source.</param>
    public WrCredentials(WrCredentials src)
    {
      domain = src.domain;
      username = src.username;
      password = src.password;
      useWindowsIdentity = src.useWindowsIdentity;
    }

    /// <summary>
    /// Gets the domain. Note: this will be null if the Username contains the domain.
    /// </summary>
    /// <value>The domain.</value>
    public string Domain { get { return domain; } }

    /// <summary>
    /// Gets the username.
    /// </summary>
    /// <value>The username.</value>
    public string Username { get { return username; } }

    /// <summary>
    /// </summary>
    /// <value>The full name, it is the domain\username (if the domain is null, the username).</value>
    public string FullName
    {
      // With an empty domain returns the username as is, even null; with a domain and no username
      // returns "dom\\".
      get
      {
        if (string.IsNullOrEmpty(domain))
        {
          return username;
        }
        if (string.IsNullOrEmpty(username))
        {
          return domain + '\\';
        }
        return domain + '\\' + username;
      }
    }

    /// <summary>
    /// The password.
    /// </summary>
    /// <value>The password.</value>
    public string Password { get { return password; } }

    /// <summary>
    /// If true, use the current Windows user's credentials. This overrides all others. Client
    /// side use only.
    /// </summary>
    /// <value>True to use windows identity.</value>
    public bool UseWindowsIdentity { get { return useWindowsIdentity; } }

    /// <summary>
    /// Compares this object to another. They are equal if they have the same username, password and use OS. Assumes both occurances are in the same encrypted
    /// or unencrypted state.
    /// </summary>
    /// <param name="wrCredentials">The WrCredentials object to compare to.</param>
    /// <returns></returns>
    public bool Equals(WrCredentials wrCredentials)
    {
      if (wrCredentials == null)
      {
        return false;
      }

      if (!Object.Equals(domain, wrCredentials.domain))
      {
        return false;
      }

      if (!Object.Equals(username, wrCredentials.username))
      {
        return false;
      }

      if (!Object.Equals(password, wrCredentials.password))
      {
        return false;
      }

      if (!Object.Equals(useWindowsIdentity, wrCredentials.useWindowsIdentity))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Compares this object to another. They are equal if they have the same username, password and use OS. Assumes both occurances are in the same encrypted
    /// or unencrypted state.
    /// </summary>
    /// <param name="obj">The object to compare to.</param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      if (object.ReferenceEquals(this, obj))
      {
        return true;
      }

      return Equals(obj as WrCredentials);
    }

    /// <summary>
    /// A hash code used in comparing this instance to another instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
      int ret = username != null ? username.GetHashCode() : 0;
      ret ^= domain != null ? domain.GetHashCode() : 0;
      ret ^= password != null ? password.GetHashCode() : 0;
      ret ^= useWindowsIdentity.GetHashCode();
      return ret;
    }

    private readonly string domain;
    private readonly string username;
    private readonly string password;
    private readonly bool useWindowsIdentity;
  }
}
