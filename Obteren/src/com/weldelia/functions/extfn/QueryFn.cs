/*
 * Runs a precompiled XQuery expression from XPath and returns its result lazily. The first
 * argument wraps the expression. A fresh dynamic context is built from the caller's configuration.
 * Its context item comes from the optional second argument, or from the caller's context item when
 * only one argument is given. An optional third argument supplies nodes that become named query
 * parameters.
 */
using System;


using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using net.sf.saxon.expr.parser;

using net.sf.saxon.query;

namespace com.weldelia.functions.extfn
{
    public class QueryFn : net.sf.saxon.functions.SystemFunction
    {
    	public override Sequence call(XPathContext context, Sequence[] arguments)
        {
            // The first argument must hold an ExternalObject wrapping an XQueryExpression; an
            // empty first argument gives a null head and call returns null.
            ExternalObject o = (ExternalObject)arguments[0].head();
            if (o == null)
            {
                return null;
            }
            
            XQueryExpression exp = (XQueryExpression)o.getObject();

            DynamicQueryContext dynamicQueryContext = new DynamicQueryContext(context.getConfiguration());

            // With two or three arguments the second decides the context item, and an empty second
            // argument leaves none set rather than falling back to the caller's item.
            if (arguments.Length >= 2)
            {
                Item item = arguments[1].head();
                if (item != null)
                {
                    dynamicQueryContext.setContextItem(item);
                }
            }
            else
            {
                Item item = context.getContextItem();
                if (item != null)
                {
                    dynamicQueryContext.setContextItem(context.getContextItem());
                }
            }

            // Parameters are read only when exactly three arguments are passed.
            if (arguments.Length == 3)
            {
                SequenceIterator iterator = arguments[2].iterate();
                Item item;
                while ((item = iterator.next()) != null)
                {
                    // Any non-node item aborts the whole call, even after earlier parameters were
                    // set.
                    if (!(item is NodeInfo))
                    {
                        string error = "Parameters passed to saxon:query() must be nodes";

                        throw new XPathException(error);
                    }

                    // An element or attribute becomes one parameter named after the node, holding
                    // its atomized value; for example an attribute limit="5" sets parameter limit
                    // to the atomized "5".
                    int nodeKind = ((NodeInfo)item).getNodeKind();
                    if (nodeKind == net.sf.saxon.type.Type.ELEMENT || nodeKind == net.sf.saxon.type.Type.ATTRIBUTE)
                    {
                        AtomicSequence value = item.atomize();
                        dynamicQueryContext.setParameter(NameOfNode.makeName((NodeInfo)item).getStructuredQName(), value);
                    }
                    else if (nodeKind == net.sf.saxon.type.Type.DOCUMENT)
                    {
                        // A document node contributes one parameter per child accepted by
                        // NodeKindTest.aomt, each named after that child.
                        java.util.Iterator children = ((NodeInfo)item).children(NodeKindTest.aomt).iterator();
                        while (children.hasNext())
                        {
                            NodeInfo child = (NodeInfo)children.next();
                            AtomicSequence value = child.atomize();
                           dynamicQueryContext.setParameter(NameOfNode.makeName(child).getStructuredQName(), value);
                        }
                    }
                    else
                    {
                        string error = "Parameters passed to saxon:query() must be element, attribute, or document nodes";

                        throw new XPathException(error);
                    }
                }
            }

            // The query is evaluated through a lazy sequence over its iterator, so results are
            // produced as the caller consumes them.
            return SequenceTool.toLazySequence(exp.iterator(dynamicQueryContext));
            
            
        }
    }
}
