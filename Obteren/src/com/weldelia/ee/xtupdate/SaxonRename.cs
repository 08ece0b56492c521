/*
 * Compiles a rename instruction. prepareAttributes reads select and the required to attribute as
 * XPath expressions, validate type-checks both and requires an enclosing SaxonUpdate, and compile
 * builds a RenameExpression. Unlike insert and replace, the element takes no body. compile also
 * passes the element's in-scope namespaces and default XPath namespace to RenameExpression along
 * with the two expressions.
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
    public class SaxonRename : net.sf.saxon.style.StyleElement {
        private net.sf.saxon.expr.Expression select;
        /// <summary>
        /// Expression from the to attribute giving the new name. It stays null if to is missing,
        /// which prepareAttributes reports.
        /// </summary>
        private net.sf.saxon.expr.Expression newName;
        public SaxonRename() {
        }

        public override bool isInstruction() {
            return true;
        }

        /// <summary>
        /// No body is allowed, so the new name comes only from the to attribute.
        /// </summary>
        protected internal override bool mayContainSequenceConstructor() {
            return false;
        }

        protected internal override void prepareAttributes() {
            string selectAtt = null;
            string newNameAtt = null;
            global::java.util.Iterator iter = attributes().iterator();
            while (iter.hasNext())
            {
                global::net.sf.saxon.om.AttributeInfo att = (global::net.sf.saxon.om.AttributeInfo) iter.next();
                global::net.sf.saxon.om.NodeName qName = att.getNodeName();
                string value_ = att.getValue();
                // Attributes are matched on their display name, so a prefixed attribute never
                // equals "select" or "to" and falls through to checkUnknownAttribute.
                string local = qName.getDisplayName();
                if (local.Equals("select"))
                {
                    selectAtt = value_;
                    select = makeExpression(selectAtt, att);
                    continue;
                }
                if (local.Equals("to"))
                {
                    newNameAtt = value_;
                    newName = makeExpression(newNameAtt, att);
                    continue;
                }
                checkUnknownAttribute(qName);
            }

            // Without select, the node to rename defaults to the context item.
            if (selectAtt == null) {
                select = new global::net.sf.saxon.expr.ContextItemExpression();
                select.setLocation(allocateLocation());
            }
            // to has no default, so its absence is reported rather than filled in.
            if (newNameAtt == null) {
                reportAbsence("to");
            }
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override void validate(net.sf.saxon.style.ComponentDeclaration decl) {
            getConfiguration().checkLicensedFeature(2, "saxon:rename", getPackageData().getLocalLicenseId());
            select = typeCheck("select", select);
            // newName is type-checked just as select is, after the license check and before the
            // containment check.
            newName = typeCheck("to", newName);
            SaxonUpdate.checkContainment(this);
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl) {
            com.weldelia.ee.update.RenameExpression.akrw();
            // The element's in-scope namespaces and default XPath namespace go to RenameExpression
            // together with the target and name expressions.
            return new com.weldelia.ee.update.RenameExpression(select, newName, getAllNamespaces(), getDefaultXPathNamespace());
        }

        [global::IKVM.Attributes.HideFromJava]
        static SaxonRename() {
            net.sf.saxon.style.StyleElement.aphq();
        }
    }

}
