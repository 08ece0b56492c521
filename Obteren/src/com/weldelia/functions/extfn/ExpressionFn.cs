/*
 * Compiles an XPath string without running it and returns the PreparedExpression wrapped in an
 * ObjectValue, which Eval can later unwrap and evaluate again and again. An optional second
 * argument supplies a node whose in-scope namespaces resolve prefixes in the expression. Without
 * that argument, the caller's static namespaces apply.
 */
using com.weldelia.functions.extfn;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;
#pragma warning disable 109

namespace com.weldelia.functions.extfn
{
    
    public class ExpressionFn : Evaluate
    {
        
        public override Sequence call(XPathContext context, Sequence[] arguments)
        {
            XPathContextMajor major = context.newCleanContext();
            string exprText = arguments[0].head().getStringValue();
            NodeInfo origin = null;
            if (arguments.Length > 1)
            {
                // Only the first item is used, and it must be a node.
                origin = (NodeInfo)arguments[1].head();
            }
            Evaluate.PreparedExpression exp = this.prepareExpression(exprText, origin, this.getStaticBaseUriString(), "saxon:expression", major);
            return new ObjectValue(exp);
        }

        public ExpressionFn() : 
                base()
        {
        }
    }
}
