// Replacement for Microsoft.Data.Edm (OData v1-3): IEdmFunctionParameter, a parameter of a service operation.

namespace Microsoft.Data.Edm
{
    public interface IEdmFunctionParameter
    {
        IEdmTypeReference Type { get; }
    }
}
