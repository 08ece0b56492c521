/*
 * Compiles a replace instruction: select names the node to replace, defaulting to the context
 * item, and the element's body supplies the replacement. validate type-checks select and enforces
 * the saxon:update containment rule. compile wraps select and the compiled body in a
 * ReplaceNodeExpression.
 */
using System;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.tree.linked;
using net.sf.saxon.value;
using __IKVM = global::IKVM.Runtime;

namespace com.weldelia.ee.xtupdate
{
    public class SaxonReplace : net.sf.saxon.style.StyleElement
    {        
        private net.sf.saxon.expr.Expression select;
        public SaxonReplace() {

        }

        public override bool isInstruction() {
            return true;
        }

        protected internal override bool mayContainSequenceConstructor() {
            return true;
        }

        protected internal override void prepareAttributes() {
            string selectAtt = null;
            global::java.util.Iterator iter = attributes().iterator();
            while (iter.hasNext())
            {
                global::net.sf.saxon.om.AttributeInfo att = (global::net.sf.saxon.om.AttributeInfo) iter.next();
                global::net.sf.saxon.om.NodeName qName = att.getNodeName();
                // Only select is recognised, and every other attribute goes to
                // checkUnknownAttribute.
                string local = qName.getDisplayName();
                if (local.Equals("select"))
                {
                    selectAtt = att.getValue();
                    select = makeExpression(selectAtt, att);
                    continue;
                }
                checkUnknownAttribute(qName);
            }

            // No select means the current context item is the node replaced.
            if (selectAtt == null) {
                select = new global::net.sf.saxon.expr.ContextItemExpression();
                select.setLocation(allocateLocation());
            }
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override void validate(net.sf.saxon.style.ComponentDeclaration decl) {
            // Same license and containment checks as the insert and rename instructions, each
            // tagged with this instruction's name.
            getConfiguration().checkLicensedFeature(2, "saxon:replace", getPackageData().getLocalLicenseId());
            select = typeCheck("select", select);
            SaxonUpdate.checkContainment(this);
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl) {
            // The body, compiled without the flag that SaxonUpdate sets, becomes the replacement
            // content.
            net.sf.saxon.expr.Expression content = compileSequenceConstructor(exec, decl, false);
            com.weldelia.ee.update.ReplaceNodeExpression.akrx();
            return new com.weldelia.ee.update.ReplaceNodeExpression(select, content, 3);
        }

        [global::IKVM.Attributes.HideFromJava]
        static SaxonReplace() {
            net.sf.saxon.style.StyleElement.aphq();
        }
    }

}
