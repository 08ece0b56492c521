using System.Data;

namespace Ixberia.net.obteren.utils.ado;

public static class IDbConnectionExtensions
{
    /// <summary>
    /// Get the type name of the connection (for logging details).
    /// </summary>
    public static string GetConnectionTypeName(this IDbConnection connection)
    {
        // This unwraps one level, so the logged name is the real provider's type and not the
        // wrapper's.
        if (connection is DbConnectionWrapper conn)
            connection = conn.Connection;
        return connection.GetType().Name;
    }

    /// <summary>
    /// Get the type namespacet of the connection (for logging details).
    /// </summary>
    public static string GetConnectionTypeNamespace(this IDbConnection connection)
    {
        if (connection is DbConnectionWrapper conn)
            connection = conn.Connection;
        return connection.GetType().Namespace;
    }
}
