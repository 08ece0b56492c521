/*
 * Creates a text node with no parent whose value is the string of the argument.
 */
using System;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.value;
using java.lang;
using java.text;

namespace com.weldelia.functions.extfn
{

    /**
     * Implementation of the saxon:new-text extension
     */

    public class NewText : SystemFunction
    {

        public virtual NodeInfo call(XPathContext context, Sequence[] arguments)
        {

            Orphan text = new Orphan(context.getConfiguration());
            text.setNodeKind(net.sf.saxon.type.Type.TEXT);
            Item textOrNull = arguments[0].head();
            // An empty argument gives an empty string value; the cast gives both branches the same
            // CharSequence type.
            text.setStringValue(textOrNull is null ? (CharSequence)"" : textOrNull.getStringValueCS());
            return text;
        }
    }
}
