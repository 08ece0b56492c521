namespace Ixberia.net.obteren.utils
{
    using System;
    using System.Net;

    /// <summary>
    /// Wrapper for a set of login credentials.
    /// </summary>
    /// <example><code>
    /// string url = someservice.Url;
    /// WrCredentials credentials = new WrCredentials("foouser", "footpass");
    /// CredentialCache credentialCache = new CredentialCache();
    /// credentialCache.Add(new Uri(url), "Basic", credentials.ConvertToNetworkCredentials());
    /// someservice.Credentials = credentialCache; 
    /// </code></example>
    public sealed class WrCredentials : IEquatable<WrCredentials>
    {
        /// <summary>
        /// Oauth tokens.
        /// </summary>
        public enum TOKEN_TYPE
        {
            /// <summary>
            /// One time security token - will be non-null when there is one.
            /// </summary>
            SECURITY_TOKEN,
        };

        /// <summary>
        /// Oauth credentials.
        /// </summary>
        /// <param name="username">Username including domain (if domain on is present, it is separated from username with a backslash).</param>
        /// <param name="password">Password.</param>
        /// <param name="securityToken">one time security token (may be null).</param>
        /// <param name="tokenType">Type of security token.</param>
        public WrCredentials(string username, string password, string securityToken, TOKEN_TYPE tokenType) : this (username, password)
        {
            // The chained two-argument constructor has already split the username and set the
            // mode. Setting the mode again here is harmless.
            this.SecurityToken = securityToken;
            this.TokenType = tokenType;
            this.CredentialsMode = CREDENTIALS_MODE.USERNAME_PASSWORD;
        }

        /// <summary>
        /// Credentials.
        /// </summary>
        /// <param name="username">Username including domain (if domain on is present, it is separated from username with a backslash).</param>
        /// <param name="password">Password.</param>
        public WrCredentials(string username, string password)
        {
            // A null, empty, or backslash-free username is kept exactly as given, and Domain stays
            // null.
            if (string.IsNullOrEmpty(username) || username.IndexOf('\\') == -1)
                this.Username = username;
            else
            {
                // split username into domain\username
                int ind = username.IndexOf('\\');
                // Only one backslash with text on both sides is split, so "corp\bob" gives Domain
                // "corp" and Username "bob". Inputs like "a\b\c", "\bob" or "bob\" stay whole in
                // Username.
                if (ind != username.LastIndexOf('\\') || ind == 0 || ind == username.Length - 1)
                    this.Username = username;
                else
                {
                    this.Domain = username.Substring(0, ind);
                    this.Username = username.Substring(ind + 1);
                }
            }
            this.Password = password;
            this.CredentialsMode = CREDENTIALS_MODE.USERNAME_PASSWORD;
        }

        /// <summary>
        /// Credentials.
        /// </summary>
        /// <param name="domain">Domain to log into (may be null).</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password (may be null).</param>
        public WrCredentials(string domain, string username, string password)
        {
            this.Domain = domain;
            this.Username = username;
            this.Password = password;
            this.CredentialsMode = CREDENTIALS_MODE.USERNAME_PASSWORD;
            // This is an explicit copy of the default, kept so every explicit-domain constructor
            // states it.
            this.TrustServerCertificate = false;
        }

        /// <summary>
        /// Credentials.
        /// </summary>
        /// <param name="domain">Domain to log into (may be null).</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password (may be null).</param>
        /// <param name="mode">Mode (must be present).</param>
        public WrCredentials(string domain, string username, string password, CREDENTIALS_MODE mode)
        {
            this.Domain = domain;
            this.Username = username;
            this.Password = password;
            this.CredentialsMode = mode;
            this.TrustServerCertificate = false;
        }

        /// <summary>
        /// Credentials.
        /// </summary>
        /// <param name="domain">Domain to log into (may be null).</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password (may be null).</param>
        /// <param name="mode">Mode (must be present).</param>
        /// <param name="trustServerCert">If this is true accept a non valid cert from the server.</param>
        public WrCredentials(string domain, string username, string password, CREDENTIALS_MODE mode, bool trustServerCert)
        {
            this.Domain = domain;
            this.Username = username;
            this.Password = password;
            this.CredentialsMode = mode;
            this.TrustServerCertificate = trustServerCert;
        }

        /// <summary>
        /// For claims etc. where the credentials do not mean anything.
        /// </summary>
        public WrCredentials(CREDENTIALS_MODE credentialsMode)
        {
            // Domain, Username and Password stay null in this form.
            this.CredentialsMode = credentialsMode;
        }

        /// <summary>
        /// WindowsIdentity credentials.
        /// </summary>
        public WrCredentials()
        {
            this.CredentialsMode = CREDENTIALS_MODE.WINDOWS_IDENTITY;
        }

        /// <summary>
        /// Clone like copy constructor.
        /// </summary>
        public WrCredentials(WrCredentials src)
        {
            // TokenType is not copied, so the copy keeps the default, SECURITY_TOKEN.
            this.Domain = src.Domain;
            this.Username = src.Username;
            this.Password = src.Password;
            this.SecurityToken = src.SecurityToken;
            this.CredentialsMode = src.CredentialsMode;
            this.TrustServerCertificate = src.TrustServerCertificate;
        }

        public enum CREDENTIALS_MODE
        {
            /// <summary>
            /// No credentials.
            /// </summary>
            NONE = 0x000,

            /// <summary>
            /// Use the Windows Identity.
            /// </summary>
            WINDOWS_IDENTITY = 0x001,

            /// <summary>
            /// Use UserName and Password.
            /// </summary>
            USERNAME_PASSWORD = 0x002,

            /// <summary>
            /// Anonymous (used in Azure AD).
            /// </summary>
            ANONYMOUS = 0x003,
        };

        /// <summary>
        /// Name of domain to connect to  (may be null).
        /// </summary>
        public string Domain { get; private set; }

        /// <summary>
        /// Username.
        /// </summary>
        public string Username { get; private set; }

        /// <summary>
        /// Password.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// One time security token (may be null).
        /// </summary>
        public string SecurityToken { get; set; }

        /// <summary>
        /// Type of security token.
        /// </summary>
        public TOKEN_TYPE TokenType { get; private set; }

        /// <summary>
        /// Mode (always present).
        /// </summary>
        public CREDENTIALS_MODE CredentialsMode { get; private set; }

        /// <summary>
        /// true if we should trust a cert that is not authenticated. Default to false;
        /// </summary>
        public bool TrustServerCertificate { get; set; }

        /// <summary>
        /// Username with domain separated by a backslash if present.
        /// </summary>
        public string FullName => string.IsNullOrEmpty(this.Domain) ? Username :
                                  string.IsNullOrEmpty(this.Username) ? this.Domain + "\\" :
                                      this.Domain + "\\" + this.Username;

        /// <summary>
        /// True if we are using USERNAME_PASSWORD mode - but the username or password are missing/blank.
        /// </summary>
        public bool IncompleteCredentials
        {
            get
            {
                // NONE always counts as incomplete. WINDOWS_IDENTITY and ANONYMOUS never do,
                // whatever the username and password are.
                if (this.CredentialsMode == CREDENTIALS_MODE.NONE)
                    return true;
                if (this.CredentialsMode == CREDENTIALS_MODE.USERNAME_PASSWORD &&
                    (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(this.Password)))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// True if we will ignore the Username and Password and use the WindowsIdentity.
        /// </summary>
        public bool UseWindowsIdentity => this.CredentialsMode == CREDENTIALS_MODE.WINDOWS_IDENTITY;

        /// <summary>
        /// True if the security token is present.
        /// </summary>
        public bool HasSecurityToken => !string.IsNullOrEmpty(this.SecurityToken);

        /// <summary>
        /// Test equality.
        /// </summary>
        /// <param name="wrCredentials">Other object to test.</param>
        /// <returns>True if Username, Password, Domain and Mode are all equal (case matters).</returns>
        public bool Equals(WrCredentials wrCredentials)
        {
            if (null == wrCredentials)
                return false;

            // SecurityToken and TokenType are not compared, so credentials that differ only in
            // token are equal. GetHashCode leaves out the same fields, which keeps the two
            // consistent.
            if (!object.Equals(this.Domain, wrCredentials.Domain))
                return false;
            if (!object.Equals(this.Username, wrCredentials.Username))
                return false;
            if (!object.Equals(this.Password, wrCredentials.Password))
                return false;
            if (!object.Equals(this.CredentialsMode, wrCredentials.CredentialsMode))
                return false;
            if (!object.Equals(this.TrustServerCertificate, wrCredentials.TrustServerCertificate))
                return false;
            return true;
        }

        /// <summary>
        /// Test equality.
        /// </summary>
        /// <param name="obj">Other object to test.</param>
        /// <returns>True if Username, Password, Domain and Mode are all equal (case matters).</returns>
        public override bool Equals(object obj)
        {
            // This compares references, because the == operator is not overloaded here.
            if (this == obj)
                return true;

            return this.Equals(obj as WrCredentials);
        }

        /// <summary>
        /// Hash codes.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // XOR of the field hashes. Swapping Username and Domain gives the same hash, but
            // Equals still tells them apart.
            return (this.Username != null ? this.Username.GetHashCode() : 0)
                   ^ (this.Domain != null ? this.Domain.GetHashCode() : 0)
                   ^ (this.Password != null ? this.Password.GetHashCode() : 0)
                   ^ this.CredentialsMode.GetHashCode()
                   ^ this.TrustServerCertificate.GetHashCode();
        }

        /// <summary>
        /// String.
        /// </summary>
        /// <returns>The username, with domain separated with a backslash if present.</returns>
        public override string ToString()
        {
            // Mode is checked first, so a WINDOWS_IDENTITY object never shows its username.
            // ANONYMOUS falls through to FullName.
            if (this.UseWindowsIdentity)
                return "WindowsIdentity";
            if (this.CredentialsMode == CREDENTIALS_MODE.NONE)
                return "None";

            return this.FullName;
        }

        /// <summary>
        /// Convert to .net credentials object.
        /// </summary>
        public NetworkCredential ConvertToNetworkCredentials()
        {
            // A null or empty Domain uses the two-argument form, so no empty domain is sent.
            return string.IsNullOrEmpty(this.Domain) ? new NetworkCredential(this.Username, this.Password)
                : new NetworkCredential(this.Username, this.Password, this.Domain);
        }
    }
}
