/*
 * Gets its data source from ODataFactory, which builds it from the connection string.
 */
using System;
using LorriNex.net.obteren.odata;

namespace net.obteren.api.csharp
{
    public class ODataDataSourceImpl : DataSourceImplBase
    {
        public ODataDataSourceImpl(String connectionString)
        {
            datasource = ODataFactory.CreateDatasource(connectionString);
        }
    }
}
