// Replacement for Microsoft.Data.Edm (OData v1-3): EdmPrimitiveTypeKind, the primitive types of the entity data model.

namespace Microsoft.Data.Edm
{
    public enum EdmPrimitiveTypeKind
    {
        None,
        Binary,
        Boolean,
        Byte,
        DateTime,
        DateTimeOffset,
        Decimal,
        Double,
        Guid,
        Int16,
        Int32,
        Int64,
        SByte,
        Single,
        String,
        Stream,
        Time
    }
}
