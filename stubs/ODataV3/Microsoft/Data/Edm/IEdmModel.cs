// Replacement for Microsoft.Data.Edm (OData v1-3): IEdmModel, the entity data model of a service (its $metadata).

namespace Microsoft.Data.Edm
{
    public interface IEdmModel
    {
    }
}
