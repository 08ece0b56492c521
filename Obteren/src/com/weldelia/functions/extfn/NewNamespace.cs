/*
 * Creates a namespace node with no parent. Its name is the prefix given as the first argument, and
 * its string value is the URI given as the second.
 */
using System;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.value;
using java.lang;
using com.weldelia.functions.extfn;
using net.sf.saxon.functions;
using java.text;
namespace com.weldelia.functions.extfn{
    /**
     * Implementation of the saxon:new-namespace extension
     *
     *
     */

    public class NewNamespace : SystemFunction
    {

        public virtual net.sf.saxon.om.NodeInfo call(XPathContext context, Sequence[] arguments)
        {

            Orphan namespaceNode = new Orphan(context.getConfiguration());
            namespaceNode.setNodeKind(net.sf.saxon.type.Type.NAMESPACE);

            string name = arguments[0].head().getStringValue();

            // The prefix must be an NCName, or FORG0001 is raised; for example, "a:b" and the
            // empty string are both rejected.
            if (!NameChecker.isValidNCName(name))
            {
                throw new XPathException("Name of namespace node must be a valid NCName: " + name,
                                 "FORG0001");
            }

            namespaceNode.setNodeName(new FingerprintedQName("", "", name));
            // The namespace URI is stored as the node's string value.
            namespaceNode.setStringValue(arguments[1].head().getStringValueCS());

            return namespaceNode;

        }
    }
}
