// Replacement for Microsoft.Data.Edm (OData v1-3): EdmTypeSemantics, what kind of type a type reference names.

namespace Microsoft.Data.Edm
{
    public static class EdmTypeSemantics
    {
        /// <summary>The primitive kind of the type (None for complex, entity and collection types).</summary>
        public static EdmPrimitiveTypeKind PrimitiveKind(this IEdmTypeReference type)
        {
            return type == null ? EdmPrimitiveTypeKind.None : EdmModel.PrimitiveKindOf(type.FullName);
        }

        public static bool IsString(this IEdmTypeReference type) { return PrimitiveKind(type) == EdmPrimitiveTypeKind.String; }

        public static bool IsGuid(this IEdmTypeReference type) { return PrimitiveKind(type) == EdmPrimitiveTypeKind.Guid; }

        public static bool IsDateTime(this IEdmTypeReference type) { return PrimitiveKind(type) == EdmPrimitiveTypeKind.DateTime; }

        public static bool IsBinary(this IEdmTypeReference type) { return PrimitiveKind(type) == EdmPrimitiveTypeKind.Binary; }

        public static bool IsInt16(this IEdmTypeReference type) { return PrimitiveKind(type) == EdmPrimitiveTypeKind.Int16; }

        public static bool IsInt32(this IEdmTypeReference type) { return PrimitiveKind(type) == EdmPrimitiveTypeKind.Int32; }

        public static bool IsInt64(this IEdmTypeReference type) { return PrimitiveKind(type) == EdmPrimitiveTypeKind.Int64; }
    }
}
