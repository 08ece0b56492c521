using System.Collections.Generic;

namespace ObterenInterfaces.net.obteren.datasource
{
    /// <summary>
    /// A data source as a designer reads it: its root node and its settings.
    /// </summary>
    public interface IDataSourceProviderMetaData
    {
        /// <summary>The node the template's first selects run against.</summary>
        IDataSourceMetaData RootNode { get; }

        /// <summary>The source's settings by name.</summary>
        Dictionary<string, string> Properties { get; }
    }
}
