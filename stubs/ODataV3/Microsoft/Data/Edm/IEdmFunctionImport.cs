// Replacement for Microsoft.Data.Edm (OData v1-3): IEdmFunctionImport, a service operation of a container.

using System.Collections.Generic;

namespace Microsoft.Data.Edm
{
    public interface IEdmFunctionImport
    {
        string Name { get; }

        IEnumerable<IEdmFunctionParameter> Parameters { get; }
    }
}
