using System;
using System.Data;
using System.Data.Common;

namespace WindwardPlatform.net.windward.data
{
    /// <summary>
    /// Conversions between provider types and DbType.
    /// </summary>
    public static class DataUtils
    {
        /// <summary>
        /// Returns the DbType a provider maps one of its own types to.
        /// </summary>
        /// <param name="provider">An ODBC or OLE DB provider.</param>
        /// <param name="name">The provider's type, by name (ex: "VarChar") or by number (ex: "3").</param>
        /// <exception cref="ArgumentException">If the provider has no such type.</exception>
        public static DbType ConvertFromOdbcType(DbProviderFactory provider, string name)
        {
            DbParameter param = provider.CreateParameter();
            var prop = param.GetType().GetProperty("OdbcType") ?? param.GetType().GetProperty("OleDbType");
            if (prop == null)
                throw new ArgumentException("Not an ODBC or OLE DB provider: " + provider.GetType().FullName);
            prop.SetValue(param, Enum.Parse(prop.PropertyType, name.Trim(), true), null);
            return param.DbType;
        }

        /// <summary>
        /// The size to declare for a parameter: the length of a string or byte[] value, else 0.
        /// </summary>
        public static int GetParamaterSize(IDbDataParameter param)
        {
            if (param.Value is string str)
                return Math.Max(1, str.Length);
            if (param.Value is byte[] bytes)
                return Math.Max(1, bytes.Length);
            return 0;
        }
    }
}
