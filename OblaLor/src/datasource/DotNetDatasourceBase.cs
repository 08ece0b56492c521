using java.io;
using net.obteren.datasource;
using net.obteren.morph;
using System;

namespace OblaLor.net.obteren.datasource
{
    public abstract class DotNetDatasourceBase
    {
        /// <summary>
        /// Kept only so older callers still compile; new code should pass a connection string.
        /// </summary>
        [Obsolete("Please use connection string constructors.")]
        public enum CONNECT_MODE {
            /// <summary>
            /// Use the Microsoft Active Directory when connecting.
            /// </summary>
            IDENTITY,

            /// <summary>
            /// Use User Name and Password when connecting.
            /// </summary>
            CREDENTIALS,

            /// <summary>
            /// Uses User Name and Password for HTTP Basic Authentication
            /// when connecting to commerce servers.
            /// </summary>
            REST,

            SHAREPOINT,

            HTTP_AUTH,

            /// <summary>
            /// Synonym for HTTP_AUTH
            /// </summary>
            BASIC = HTTP_AUTH,

            /// <summary>
            /// Use User Name and Password with NT Windows Authentication.
            /// </summary>
            WINDOWS_AUTH,
            /// <summary>
            /// Use Security Token to connect
            /// </summary>
            SECURITY_TOKEN,
        };

        /// <summary>
        /// Streams are wrapped so the engine can read them as Java input streams; other types go to
        /// the base converter, and null gives null.
        /// </summary>
        public static InputStream convertToInputStream(Object data)
        {
            if (data == null)
                return null;
            if (data is System.IO.Stream)
                return new JavaInputStream((System.IO.Stream)data);
            return DataSourceBase.convertToInputStream(data);
        }
    }
}
