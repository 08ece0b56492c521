namespace OblaLor.net.obteren.datasource.json
{
    /// <summary>
    /// What a node of the designer's JSON tree (JsonTreeBuilder) stands for; kept in the node's
    /// NodeInfo["NodeType"].
    /// </summary>
    public enum ENodeType
    {
        /// <summary>A JSON object.</summary>
        JsonObjectNode,
        /// <summary>A JSON array.</summary>
        JsonArrayNode,
        /// <summary>A plain value in an array.</summary>
        JsonArrayValueNode,
        /// <summary>A property with a plain value ("key : value").</summary>
        JsonValueNode
    }
}
