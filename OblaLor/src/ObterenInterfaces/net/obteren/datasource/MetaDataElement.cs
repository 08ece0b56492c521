using System;
using System.Collections.Generic;
using System.Data;

namespace ObterenInterfaces.net.obteren.datasource
{
    /// <summary>
    /// One element of the metadata tree a data source gives a designer: a loop, a group, a value,
    /// an XML node or attribute, with the select that reaches it and its children. The ADO result
    /// sets also keep one per column (name, unique table_column name, type).
    /// </summary>
    public class MetaDataElement
    {
        /// <summary>
        /// What an element stands for. The OData source names the loop FOR_EACH, the others
        /// ForEach: both are the same kind.
        /// </summary>
        public enum NODE_TYPE
        {
            ForEach,
            FOR_EACH = ForEach,
            ForEachStatus,
            Variable,
            Value,
            Reference,
            GROUP,
            ELEMENT,
            SIMPLE,
            XML_NODE,
            XML_ATTRIBUTE,
            XML_VALUE
        }

        /// <summary>A column of a result set.</summary>
        /// <param name="name">the column name.</param>
        /// <param name="uniqueName">the name that tells it from a same-named column of another table.</param>
        /// <param name="useFullName">true when the column is read by its unique name.</param>
        /// <param name="dataType">the .NET type of its values.</param>
        public MetaDataElement(string name, string uniqueName, bool useFullName, Type dataType)
        {
            Name = name;
            UniqueName = uniqueName;
            UseFullName = useFullName;
            DataType = dataType;
            Children = new List<MetaDataElement>();
        }

        /// <summary>An element of the designer's tree without children.</summary>
        public MetaDataElement(string name, string reference, string select, string description, DbType dbType, NODE_TYPE metaType)
            : this(name, reference, select, description, dbType, metaType, null)
        {
        }

        /// <summary>An element of the designer's tree.</summary>
        /// <param name="name">the name shown.</param>
        /// <param name="reference">the name it is reached by in its parent (null if none).</param>
        /// <param name="select">the select (or ${var...} text) that gives its value.</param>
        /// <param name="description">what it is.</param>
        /// <param name="dbType">the type of its value.</param>
        /// <param name="metaType">what it stands for.</param>
        /// <param name="children">its children (null for none).</param>
        public MetaDataElement(string name, string reference, string select, string description, DbType dbType, NODE_TYPE metaType, IEnumerable<MetaDataElement> children)
        {
            Name = name;
            UniqueName = reference;
            Select = select;
            Description = description;
            DbType = dbType;
            MetaType = metaType;
            Children = children == null ? new List<MetaDataElement>() : new List<MetaDataElement>(children);
        }

        public string Name { get; private set; }

        /// <summary>The unique column name, or the reference of a tree element.</summary>
        public string UniqueName { get; private set; }

        public bool UseFullName { get; set; }

        public Type DataType { get; private set; }

        public string Select { get; private set; }

        public string Description { get; private set; }

        public DbType DbType { get; private set; }

        public NODE_TYPE MetaType { get; private set; }

        public List<MetaDataElement> Children { get; set; }

        public override string ToString()
        {
            return Name + " (" + MetaType + "): " + Select;
        }
    }
}
