/*
 * Extends WrConnection for a provider configured for OAuth. TestConnectionAsync forces a real
 * connect by temporarily adding "ConnectOnOpen=True" to the connection string, and puts the
 * original string back afterwards. AuthorizeAsync calls the provider's GetOAuthAccessToken
 * procedure on a separate connection. It then either returns at once, when the settings file was
 * written after the call started, or opens one more connection built from the tokens it received.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Threading.Tasks;
using log4net;
using net.obteren.utils.ado;

namespace Ixberia.net.obteren.utils.ado.CData
{
    public class WrCDataOAuthConnection : WrConnection
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WrCDataOAuthConnection));

        public WrCDataOAuthConnection(string connStrName) : base(connStrName)
        {
            Trap.trap();
        }

        public WrCDataOAuthConnection(DbProviderFactory provider) : base(provider)
        {
        }

        public override async Task<bool> TestConnectionAsync()
        {
            string saveConnStr = ConnectionString;
            DbConnectionStringBuilder builder = provider.CreateConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            // Assigning "Other" replaces any existing Other entry instead of merging with it. The
            // change lasts only until the finally block.
            builder["Other"] = "ConnectOnOpen=True;";
            ConnectionString = builder.ConnectionString;
            try
            {
                await ((DbConnection) Connection.Connection).OpenAsync();
                return Connection.State == ConnectionState.Open;
            }
            catch (Exception e)
            {
                log.Warn("TestConnection failed: " + e.Message, e);
                throw;
            }
            finally
            {
                // The finally block closes the connection if it opened and always restores the
                // saved string, even when OpenAsync throws and the exception is rethrown.
                if (Connection != null && Connection.State == ConnectionState.Open)
                    Close();
                ConnectionString = saveConnStr;
            }
        }

        public override async Task<bool> AuthorizeAsync()
        {
            try
            {
                // This time is taken before the token call, so a settings file written during that
                // call counts as newer than it.
                DateTime lastRefresh = DateTime.Now;

                // get access token
                string accessToken;
                string refreshToken;
                string clientSecret;
                string clientId;
                string location;
                using (var conn = new WrConnection(provider))
                {
                    DbConnectionStringBuilder builder = provider.CreateConnectionStringBuilder();
                    builder.ConnectionString = ConnectionString;
                    // The token connection works from a copy of the connection string with Offline
                    // set to false and "Initiate OAuth" set to GETANDREFRESH. This instance's own
                    // string is not changed.
                    builder["Offline"] = false;
                    builder["Initiate OAuth"] = "GETANDREFRESH";
                    conn.ConnectionString = builder.ConnectionString;
                    using (var cmd = conn.CreateWrCommand())
                    {
                        cmd.CommandText = "GetOAuthAccessToken";
                        IDbDataParameter parm = cmd.CreateParameter();
                        parm.ParameterName = "@Authmode";
                        parm.Value = "APP";
                        cmd.Parameters.Add(parm);

                        parm = cmd.CreateParameter();
                        parm.ParameterName = "@CallbackUrl";
                        string callbackUrl = builder.ContainsKey("Callback URL")
                                                 ? builder["Callback URL"] as string
                                                 : string.Empty;
                        // If the "Callback URL" key is missing or empty, a local default on port
                        // 3333 is used.
                        if (string.IsNullOrEmpty(callbackUrl))
                            callbackUrl = "http://localhost:3333";
                        parm.Value = callbackUrl;
                        cmd.Parameters.Add(parm);

                        cmd.CommandType = CommandType.StoredProcedure;

                        using (IDataReader reader = await ((DbCommand) cmd.Command).ExecuteReaderAsync())
                        {
                            // No row or an empty access token returns false. The refresh token,
                            // client secret and client id are optional and stay null when the
                            // result has no such column.
                            if (!reader.Read())
                            {
                                Trap.trap();
                                return false;
                            }

                            accessToken = (string) reader["OAuthAccessToken"];
                            if (string.IsNullOrEmpty(accessToken))
                                return false;
                            refreshToken = reader.HasColumn("OAuthRefreshToken")
                                               ? (string) reader["OAuthRefreshToken"]
                                               : null;
                            clientSecret = reader.HasColumn("OAuthClientSecret")
                                               ? (string) reader["OAuthClientSecret"]
                                               : null;
                            clientId = reader.HasColumn("OAuthClientId")
                                           ? (string) reader["OAuthClientId"]
                                           : null;

                        }

                        // Environment variables in the settings location are expanded, so a path
                        // such as "%APPDATA%\x" becomes a full path before the file check.
                        location = Environment.ExpandEnvironmentVariables((string) builder["OAuthSettingsLocation"]);

                        // no action on newly minted access tokens
                        if (File.Exists(location))
                        {
                            FileInfo fi = new FileInfo(location);
                            // A file written after lastRefresh means the token call has just saved
                            // new tokens, so the method returns true without opening the second
                            // connection.
                            if (fi.LastWriteTime > lastRefresh)
                                return true;
                        }
                    }
                }

                using (DbConnection conn = provider.CreateConnection())
                {
                    // The second connection string starts empty. It holds only the settings
                    // location, ConnectOnOpen, GETANDREFRESH and the token values, and the
                    // connection is opened once and then disposed.
                    DbConnectionStringBuilder builder = provider.CreateConnectionStringBuilder();
                    builder["OAuthSettingsLocation"] = location;
                    builder["Other"] = "ConnectOnOpen=True;";
                    builder["Initiate OAuth"] = "GETANDREFRESH";
                    builder["OAuthAccessToken"] = accessToken;
                    // Optional tokens are set only if the value is not empty.
                    if (!string.IsNullOrEmpty(refreshToken))
                        builder["OAuthRefreshToken"] = refreshToken;
                    if (!string.IsNullOrEmpty(clientSecret))
                        builder["OAuthClientSecret"] = clientSecret;
                    if (!string.IsNullOrEmpty(clientId))
                        builder["OAuthClientId"] = clientId;
                    conn.ConnectionString = builder.ConnectionString;
                    conn.Open();
                }
                return true;
            }
            catch (Exception e)
            {
                log.Warn("GetAccessToken failed: " + e.Message, e);
                throw;
            }
        }
    }
}
