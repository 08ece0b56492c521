// Replacement for Microsoft.Data.Edm (OData v1-3): the model read from a CSDL metadata document (entity and complex
// types with their properties, containers with their entity sets and service operations).

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Data.Edm
{
    internal class EdmModel : IEdmModel
    {
        internal readonly List<EdmContainer> Containers = new List<EdmContainer>();

        /// <summary>The structured (entity and complex) types by full name: each property's type by name.</summary>
        private readonly Dictionary<string, Dictionary<string, EdmTypeRef>> structuredTypes = new Dictionary<string, Dictionary<string, EdmTypeRef>>();

        /// <summary>Entity sets by name: their entity type's full name.</summary>
        private readonly Dictionary<string, string> entitySets = new Dictionary<string, string>();

        /// <summary>Reads the Schema elements of an edmx document (whatever version of the CSDL namespace).</summary>
        internal static EdmModel Read(XDocument doc)
        {
            EdmModel model = new EdmModel();
            foreach (XElement schema in doc.Descendants().Where(e => e.Name.LocalName == "Schema"))
            {
                string ns = (string)schema.Attribute("Namespace") ?? "";
                foreach (XElement type in schema.Elements().Where(e => e.Name.LocalName == "EntityType" || e.Name.LocalName == "ComplexType"))
                {
                    var props = new Dictionary<string, EdmTypeRef>();
                    // Only Property elements are read: navigation properties, associations and
                    // BaseType are not, so FindPropertyType finds no inherited property of a
                    // derived type, unlike the model the library builds.
                    foreach (XElement prop in type.Elements().Where(e => e.Name.LocalName == "Property"))
                        props[(string)prop.Attribute("Name")] = new EdmTypeRef((string)prop.Attribute("Type"), (string)prop.Attribute("Nullable") != "false");
                    model.structuredTypes[ns + "." + (string)type.Attribute("Name")] = props;
                }
                foreach (XElement container in schema.Elements().Where(e => e.Name.LocalName == "EntityContainer"))
                {
                    EdmContainer c = new EdmContainer((string)container.Attribute("Name"));
                    foreach (XElement set in container.Elements().Where(e => e.Name.LocalName == "EntitySet"))
                        model.entitySets[(string)set.Attribute("Name")] = (string)set.Attribute("EntityType");
                    foreach (XElement func in container.Elements().Where(e => e.Name.LocalName == "FunctionImport"))
                        c.Functions.Add(new EdmFunction((string)func.Attribute("Name"),
                            func.Elements().Where(e => e.Name.LocalName == "Parameter")
                                .Select(p => (IEdmFunctionParameter)new EdmParameter((string)p.Attribute("Name"), new EdmTypeRef((string)p.Attribute("Type"), true))).ToList()));
                    model.Containers.Add(c);
                }
            }
            return model;
        }

        /// <summary>The type of a property of a structured type; null if the model does not hold it.</summary>
        internal EdmTypeRef FindPropertyType(string typeName, string propertyName)
        {
            Dictionary<string, EdmTypeRef> props;
            EdmTypeRef type;
            if (typeName != null && structuredTypes.TryGetValue(typeName, out props) && props.TryGetValue(propertyName, out type))
                return type;
            return null;
        }

        internal static EdmPrimitiveTypeKind PrimitiveKindOf(string fullName)
        {
            if (fullName == null || !fullName.StartsWith("Edm.", StringComparison.Ordinal))
                return EdmPrimitiveTypeKind.None;
            EdmPrimitiveTypeKind kind;
            return Enum.TryParse(fullName.Substring(4), out kind) ? kind : EdmPrimitiveTypeKind.None;
        }
    }

    internal class EdmTypeRef : IEdmTypeReference
    {
        internal EdmTypeRef(string fullName, bool nullable)
        {
            FullName = fullName;
            IsNullable = nullable;
        }

        public string FullName { get; private set; }

        public bool IsNullable { get; private set; }

        public override string ToString()
        {
            return FullName;
        }
    }

    internal class EdmContainer : IEdmEntityContainer
    {
        internal readonly List<IEdmFunctionImport> Functions = new List<IEdmFunctionImport>();

        internal EdmContainer(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public IEnumerable<IEdmFunctionImport> FindFunctionImports(string functionName)
        {
            return Functions.Where(f => f.Name == functionName).ToList();
        }
    }

    internal class EdmFunction : IEdmFunctionImport
    {
        private readonly List<IEdmFunctionParameter> parameters;

        internal EdmFunction(string name, List<IEdmFunctionParameter> parameters)
        {
            Name = name;
            this.parameters = parameters;
        }

        public string Name { get; private set; }

        public IEnumerable<IEdmFunctionParameter> Parameters { get { return parameters; } }
    }

    internal class EdmParameter : IEdmFunctionParameter
    {
        internal EdmParameter(string name, IEdmTypeReference type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }

        public IEdmTypeReference Type { get; private set; }
    }
}
