/*
 * Builds an attribute node with no parent. Its name comes from a QName value or from a lexical
 * name resolved in the retained static context. The prefix is then adjusted to match the
 * namespace, and the value is the string of the second argument, or empty when that argument is
 * absent.
 */
using System;
using net.sf.saxon;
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
     * Implementation of the saxon:new-attribute extension
     *
     *
     */

    public class NewAttribute : SystemFunction
    {

        public virtual net.sf.saxon.om.NodeInfo call(XPathContext context, Sequence[] arguments)
        {

            Orphan attr = new Orphan(context.getConfiguration());
            attr.setNodeKind(net.sf.saxon.type.Type.ATTRIBUTE);

            AtomicValue qna = (AtomicValue)arguments[0].head();

            StructuredQName qName;
            // A QNameValue supplies its name directly; any other atomic value is parsed as a
            // lexical QName.
            if (qna is QNameValue)
            {
                qName = ((QNameValue)arguments[0].head()).getStructuredQName();
            }
            else
            {
                string attName = qna.getStringValue();
                qName = StructuredQName.fromLexicalQName(attName,
                        false,
                        true,
                        getRetainedStaticContext());
            }

            string prefix = qName.getPrefix();
            string localName = qName.getLocalPart();
            string uri = qName.getURI();

            // An attribute named xmlns in no namespace is rejected with XQDY0044.
            if (localName == "xmlns" && uri.Length==0)
            {
                throw new XPathException("Invalid attribute name: xmlns", "XQDY0044");
            }
            // An attribute in no namespace gets an empty prefix, and an xmlns prefix is cleared so
            // that a proper one is chosen below.
            if (string.IsNullOrEmpty(uri))
            {
                prefix = "";
            }
            if (prefix == "xmlns")
            {
                prefix = "";
            }
            // An attribute in a namespace needs a prefix, because unprefixed attributes are in no
            // namespace. The name pool's suggestion is used, falling back to ns0.
            if (java.lang.String.instancehelper_isEmpty(prefix) && !java.lang.String.instancehelper_isEmpty(uri))
            {
                prefix = context.getNamePool().suggestPrefixForURI(uri);
                if (prefix == null)
                {
                    prefix = "ns0";
                }
            }

            // The XML namespace and the xml prefix must occur together; for example, the prefix
            // xml with another URI, or the XML URI with ns0, raises XTDE0835.
            if (!((uri == net.sf.saxon.lib.NamespaceConstant.XML) == ("xml" == prefix)))
            {
                throw new XPathException("The xml prefix and namespace can only be used together", "XTDE0835");
            }

            qName = new StructuredQName(prefix, uri, localName);
            attr.setNodeName(new FingerprintedQName(qName, context.getNamePool()));

            Item avalue = arguments[1].head();
            // An empty second argument yields an attribute whose value is the empty string.
            string astring = avalue is null ? "" : avalue.getStringValue();

            attr.setStringValue(astring);
            return attr;



        }


    }
}
