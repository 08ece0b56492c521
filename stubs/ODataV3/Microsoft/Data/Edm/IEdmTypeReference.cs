// Replacement for Microsoft.Data.Edm (OData v1-3): IEdmTypeReference, a use of a type (Edm.Int32, NS.Address,
// Collection(Edm.String)).

namespace Microsoft.Data.Edm
{
    public interface IEdmTypeReference
    {
        /// <summary>The type's full name as the metadata writes it.</summary>
        string FullName { get; }
    }
}
