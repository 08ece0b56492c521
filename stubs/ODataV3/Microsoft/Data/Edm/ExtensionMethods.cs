// Replacement for Microsoft.Data.Edm (OData v1-3): ExtensionMethods, the model's containers.

using System.Collections.Generic;

namespace Microsoft.Data.Edm
{
    public static class ExtensionMethods
    {
        /// <summary>The entity containers of the model, in the order of the metadata.</summary>
        public static IEnumerable<IEdmEntityContainer> EntityContainers(this IEdmModel model)
        {
            return ((EdmModel)model).Containers;
        }
    }
}
