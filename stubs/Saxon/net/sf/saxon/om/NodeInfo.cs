// Replacement for Saxon's API over XPath2: net.sf.saxon.om.NodeInfo, the node under an XdmNode (getUnderlyingNode).

namespace net.sf.saxon.om
{
	public interface NodeInfo
	{
		// The schema type of an element or attribute (xs:untyped and xs:untypedAtomic where no schema validated
		// it); null for the other kinds of node.
		net.sf.saxon.type.SchemaType getSchemaType();
	}
}
