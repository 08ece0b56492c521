/*
 * Decides whether a call to a named template can be streamed. The call's ordinary parameters and
 * tunnel parameters are collected as operands. When the target template needs a context item, that
 * item is added as one more operand. The general streamability rules are then applied to the whole
 * set, and the caller's reasons list is passed through to them unchanged.
 */
using System;

namespace com.weldelia.ee.stream.adjunct
{
    /// <summary>
    /// An adjunct to handle template calls in streaming.
    /// </summary>
	
    public class CallTemplateAdjunct : StreamingAdjunct
    {
		
        [IKVM.Attributes.LineNumberTable(18)]
        public CallTemplateAdjunct() { }
        
        [IKVM.Attributes.Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;"), IKVM.Attributes.LineNumberTable(new byte[] {
            159, 165, 108, 104, 109, 141, 113, 117, 102, 103, 
            147
        })]
        public override com.weldelia.ee.stream.PostureAndSweep computeStreamability(com.weldelia.ee.trans.ContextItemStaticInfoEE contextInfo, java.util.List reasons)		{
            net.sf.saxon.expr.instruct.CallTemplate exp = (net.sf.saxon.expr.instruct.CallTemplate) getExpression();

            // A capacity of 10 is only a sizing hint; the list grows if the call has more
            // parameters.
            java.util.List operands = new java.util.ArrayList(10);
            // Actual parameters are gathered first and tunnel parameters second, and both are
            // appended to the same list, so the operands appear in that order.
            net.sf.saxon.expr.instruct.WithParam.gatherOperands(exp, exp.getActualParams(), operands);
            net.sf.saxon.expr.instruct.WithParam.gatherOperands(exp, exp.getTunnelParams(), operands);

            net.sf.saxon.expr.instruct.NamedTemplate target = (net.sf.saxon.expr.instruct.NamedTemplate)exp.getTarget().getActor();
            // The context item becomes an operand only when both tests pass: the target does not
            // declare an absent focus, and its required context item type is not a plain type. A
            // template requiring a node type passes; one whose required type is plain does not.
            if (!target.isAbsentFocus() && !target.getRequiredContextItemType().isPlainType())
            {
                // if the called template requires the context item, then it is added
                // as an extra operand of the call

                net.sf.saxon.expr.ContextItemExpression dot = new net.sf.saxon.expr.ContextItemExpression();
                // Copying the location onto the added '.' expression gives it the same source
                // position as the call.
                net.sf.saxon.expr.parser.ExpressionTool.copyLocationInfo(exp, dot);
                // The added operand has the call as its parent and carries the NAVIGATE role into
                // the streamability rules.
                operands.add(new net.sf.saxon.expr.Operand(exp, dot, net.sf.saxon.expr.OperandRole.NAVIGATE));
            }

            return Streamability.generalStreamabilityRules(exp, operands, contextInfo, reasons);
        }
    }

	
}
