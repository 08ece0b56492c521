/*
 * Creates a processing-instruction node with no parent. The target must be an NCName other than
 * any case variant of xml, and any "?>" in the content is broken up so that the instruction cannot
 * end early.
 */
using System;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.value;
namespace com.weldelia.functions.extfn
{

    /**
     * Implementation of the saxon:new-processing-instruction extension function.
     *
     *
     */
    public class NewProcessingInstruction : SystemFunction
    {

        public virtual net.sf.saxon.om.NodeInfo call(XPathContext context, Sequence[] arguments)
        {

            Orphan pinstruction = new Orphan(context.getConfiguration());
            pinstruction.setNodeKind(net.sf.saxon.type.Type.PROCESSING_INSTRUCTION);

            string name = arguments[0].head().getStringValue();

            if (!net.sf.saxon.om.NameChecker.isValidNCName(name))
            {
                throw new XPathException("Name of processing instruction must be a valid NCName: " + name, "XTDE0890");
            }
            // The comparison ignores case, so "XML", "Xml" and similar names all raise XTDE0890.
            if (string.Equals(name, "xml", StringComparison.OrdinalIgnoreCase))
            {
                throw new XPathException("Name of processing instruction must must not match [Xx][Mm][Ll]: " + name, "XTDE0890");
            }

            StringValue content = (StringValue)arguments[1].head();
            // Empty content becomes an empty string.
            string contentString = content == null ? "" : content.getStringValue();
            // For example, the content "a?>b" becomes "a? >b", because "?>" would close the
            // instruction when it is serialised.
            contentString = contentString.Replace("?>", "? >");

            pinstruction.setNodeName(new FingerprintedQName("", "", name));
            pinstruction.setStringValue(contentString);

            return pinstruction;

        }


    }
    }
