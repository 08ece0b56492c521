/*
 * Compiles the enclosing update instruction and provides the containment check that the insert,
 * rename and replace elements call from their validate methods. compile copies each item chosen by
 * select, which defaults to the context item, and marks those copies for update. It then runs the
 * body over each copy through a CopyModifyExpression whose target is the context item. The result
 * is a ForEach over the copies, so the body sees each copy in turn as its context item.
 */
using System;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.tree.linked;
using net.sf.saxon.value;
using __IKVM = global::IKVM.Runtime;

namespace com.weldelia.ee.xtupdate
{
    public class SaxonUpdate : net.sf.saxon.style.StyleElement
    {        
        private net.sf.saxon.expr.Expression select;
        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public static void checkContainment(net.sf.saxon.style.StyleElement child){
            global::net.sf.saxon.om.NodeInfo par = child;
            do
            {
                par = par.getParent();
                if(par is SaxonUpdate){
                    return;
                }
            } while ((par is XSLIf) || (par is XSLChoose) || (par is XSLWhen) || (par is XSLOtherwise) || (par is XSLForEach));
            // The message names the offending instruction by its display name.
            child.compileError("The " + child.getDisplayName() + " instruction must be contained within saxon:update; only xsl:if, xsl:choose, and xsl:for-each may intervene");
        }

        public SaxonUpdate() {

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
                string local = qName.getDisplayName();
                string value_ = att.getValue();
                if (local.Equals("select"))
                {
                    selectAtt = value_;
                    select = makeExpression(selectAtt, att);
                    continue;
                }
                checkUnknownAttribute(qName);
            }

            if (selectAtt == null) {
                select = new global::net.sf.saxon.expr.ContextItemExpression();
                select.setLocation(allocateLocation());
            }
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override void validate(net.sf.saxon.style.ComponentDeclaration decl) {
            getConfiguration().checkLicensedFeature(2, "saxon:modify", getPackageData().getLocalLicenseId());
            select = typeCheck("select", select);
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl) {
            // An empty body can compile to null, so it is replaced by an empty sequence to give
            // CopyModifyExpression some content.
            net.sf.saxon.expr.Expression content = compileSequenceConstructor(exec, decl, true);
            if (content == null) {
                content = global::net.sf.saxon.expr.Literal.makeEmptySequence();
            }
            com.weldelia.ee.update.CopyModifyExpression.akrr();
            // Its target is the context item, which the ForEach below sets to each copy in turn.
            com.weldelia.ee.update.CopyModifyExpression copyExpr = new com.weldelia.ee.update.CopyModifyExpression(content, new global::net.sf.saxon.expr.ContextItemExpression(), 4);
            net.sf.saxon.expr.instruct.CopyOf.amdl();
            // Copies the items chosen by select, and setCopyForUpdate marks the copies for update.
            net.sf.saxon.expr.instruct.CopyOf co = new net.sf.saxon.expr.instruct.CopyOf(select, true, 4, null, false);
            co.setCopyForUpdate(true);
            // copyExpr is evaluated once per copy. For example, a select matching three elements
            // yields three copies, each with the body applied.
            net.sf.saxon.expr.instruct.ForEach forEach = new net.sf.saxon.expr.instruct.ForEach(co, copyExpr);
            return forEach;
        }

        [global::IKVM.Attributes.HideFromJava]
        static SaxonUpdate() {
            net.sf.saxon.style.StyleElement.aphq();
        }
    }

}
