/*
 * Evaluates an expression already compiled by ExpressionFn. The first argument is an external
 * object wrapping an Evaluate.PreparedExpression, and the remaining arguments bind $p1, $p2 and so
 * on in order. Evaluation runs in a clean major context with a new stack frame, keeps the caller's
 * current iterator as its focus, and returns a lazy result.
 */
using com.weldelia.functions.extfn;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;
#pragma warning disable 109

namespace com.weldelia.functions.extfn
{
    
    public class Eval : Evaluate
    {
        
        public Eval() : 
                base()
        {
        }
        
        public override Sequence call(XPathContext context, Sequence[] arguments)
        {
            XPathContextMajor major = context.newCleanContext();
            Item targ0 = arguments[0].head();
            ExternalObject exp0 = (ExternalObject)targ0;
            Evaluate.PreparedExpression expression = (Evaluate.PreparedExpression)exp0.getObject();
            major.setOrigin(expression);
            major.openStackFrame(expression.stackFrameMap);
            for (int p = 1; p < arguments.Length; p++)
            {
                // Argument p fills the slot of $p followed by p, so arguments[1] binds $p1 through
                // variables[0].
                int slot = expression.variables[p - 1].getLocalSlotNumber();
                major.setLocalVariable(slot, arguments[p].iterate().materialize());
            }
            major.setCurrentIterator(context.getCurrentIterator());
            return SequenceTool.toLazySequence(expression.expression.iterate(major));
        }
    }
}
