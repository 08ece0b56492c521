/*
 * Compiles an insert instruction for a stylesheet. prepareAttributes reads the optional select and
 * position attributes into fields, and validate type-checks select and requires an enclosing
 * SaxonUpdate through SaxonUpdate.checkContainment. compile then turns the element's body into the
 * content to insert and builds an InsertExpression from that content, the target and a numeric
 * position code. The two static helpers translate between the position keywords and those codes.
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
    public class SaxonInsert : net.sf.saxon.style.StyleElement {
        /// <summary>
        /// Target of the insert. When select is absent it becomes the context item, so the target
        /// is whatever item is current when the instruction runs.
        /// </summary>
        private net.sf.saxon.expr.Expression select;
        /// <summary>
        /// Trimmed position keyword, never null once prepareAttributes has run, because a missing
        /// attribute defaults to "last".
        /// </summary>
        private string positionAtt;
        /// <summary>
        /// Maps a keyword to the integer code handed to InsertExpression. Matching is exact and
        /// case-sensitive, so "First" or an untrimmed " first" yields -1.
        /// </summary>
        public static int interpretPosition(string p){
            switch (p)
            {
                case "first":
                    return 116;
                case "last":
                    return 117;
                case "before":
                    return 119;
                case "after":
                    return 118;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Inverse of interpretPosition: encodePosition(interpretPosition("before")) gives back
        /// "before", and any code outside the four yields "??".
        /// </summary>
        public static string encodePosition(int p){
            if(p == 118){
                return "after";
            }else {
                if(p == 119){
                    return "before";
                }else {
                    if(p == 116){
                        return "first";
                    }else {
                        if(p == 117){
                            return "last";
                        }else {
                            return "??";
                        }
                    }
                }
            }
        }

        public SaxonInsert() {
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
                string value_ = att.getValue();
                string local = qName.getDisplayName();
                switch (local)
                {
                    case "select":
                        selectAtt = value_;
                        select = makeExpression(selectAtt, att);
                        break;
                    case "position":
                        // Whitespace is trimmed before the check, so position=" after " is
                        // accepted and stored as "after".
                        string pos = global::net.sf.saxon.value.Whitespace.trim(global::java.lang.CharSequence.Cast(value_));
                        if (!pos.Equals("after") && !pos.Equals("before") && !pos.Equals("first") && !pos.Equals("last")) {
                            invalidAttribute("position", "after|before|first|last");
                        }
                        positionAtt = pos;
                        break;
                    default:
                        checkUnknownAttribute(qName);
                        break;
                }
            }

            // Without select, the target defaults to the context item, with a freshly allocated
            // location because no attribute supplied one.
            if (selectAtt == null) {
                select = new global::net.sf.saxon.expr.ContextItemExpression();
                select.setLocation(allocateLocation());
            }
            if (positionAtt == null) {
                positionAtt = "last";
            }
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override void validate(net.sf.saxon.style.ComponentDeclaration decl) {
            // The feature check runs before select is type-checked.
            getConfiguration().checkLicensedFeature(2, "saxon:insert", getPackageData().getLocalLicenseId());
            select = typeCheck("select", select);
            // Compilation fails unless a saxon:update ancestor encloses this element, with only
            // conditional or for-each elements in between.
            SaxonUpdate.checkContainment(this);
        }

        [global::IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl) {
            // The compiled body is the sequence of nodes to insert.
            net.sf.saxon.expr.Expression content = compileSequenceConstructor(exec, decl, false);
            // positionAtt was already checked and defaulted, so the default "last" becomes 117
            // here.
            int pos = interpretPosition(positionAtt);
            com.weldelia.ee.update.InsertExpression.akru();
            return new com.weldelia.ee.update.InsertExpression(content, select, pos, 3, true, true);
        }

        [global::IKVM.Attributes.HideFromJava]
        static SaxonInsert() {
            net.sf.saxon.style.StyleElement.aphq();
        }
    }

}
