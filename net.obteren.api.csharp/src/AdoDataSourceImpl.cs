/*
 * Supplies the base class with an ADO data source. The source is chosen by provider name or by
 * provider Type, together with a connection string.
 */
using System;
using OblaLor.net.obteren.datasource.ado;

namespace net.obteren.api.csharp
{
    public class AdoDataSourceImpl : DataSourceImplBase
    {
        public AdoDataSourceImpl(string providerName, string connectionString)
        {
            datasource = new AdoDataSource(providerName, connectionString);
        }

        public AdoDataSourceImpl(Type type, string connectionString)
        {
            datasource = new AdoDataSource(type, connectionString);
        }
    }
}
