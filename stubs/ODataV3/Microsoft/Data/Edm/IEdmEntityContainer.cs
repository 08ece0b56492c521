// Replacement for Microsoft.Data.Edm (OData v1-3): IEdmEntityContainer, a container of entity sets and service operations.

using System.Collections.Generic;

namespace Microsoft.Data.Edm
{
    public interface IEdmEntityContainer
    {
        /// <summary>The service operations (function imports) of that name.</summary>
        IEnumerable<IEdmFunctionImport> FindFunctionImports(string functionName);
    }
}
