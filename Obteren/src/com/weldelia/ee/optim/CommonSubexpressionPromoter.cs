/*
 * Finds a repeated subexpression in an expression tree and binds it once in a lazily evaluated let
 * variable. gatherEligibles walks the tree and, for each candidate child expression, collects the
 * operands that hold it. Children under a different focus, and the children of expressions that
 * bar extraction, are passed back to promoteCommonSubexpressions recursively, so each such region
 * is handled on its own. promoteCommonSubexpressions then picks the candidate with the highest
 * score (occurrences times cost), replaces each occurrence with a variable reference and wraps its
 * input in the new let. At most one candidate is promoted per region.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.ee.stream;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.optim
{
    public class CommonSubexpressionPromoter : java.lang.Object
    {
        /// <summary>
        /// Used here only to trace the promoted subexpression.
        /// </summary>
        private OptimizerEE optimizer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommonSubexpressionPromoter(OptimizerEE opt)
        {
            optimizer = opt;
        }

        [Signature("(Lnet/sf/saxon/expr/Expression;Ljava/util/Map<Lnet/sf/saxon/expr/Expression;Ljava/util/List<Lnet/sf/saxon/expr/Operand;>;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gatherEligibles(Expression exp, Map eligibles)
        {
            // Cheap expressions (cost below 2), streaming instructions and non-liftable
            // expressions stop the walk: neither they nor their descendants are gathered or
            // processed.
            if (exp.getCost() < 2.0)
            {
                return;
            }
            if (exp is StreamInstr)
            {
                return;
            }
            if (!exp.isLiftable(false))
            {
                return;
            }
            // Such expressions are not searched as a whole; each child becomes a separate region,
            // so nothing inside is lifted out across this boundary.
            if (!exp.allowExtractingCommonSubexpressions() || exp is LocalBinding || isBlockWithLocalParams(exp))
            {
                processChildren(exp);
                return;
            }
            Iterator iterator = exp.operands().iterator();
            while (iterator.hasNext())
            {
                Operand operand = (Operand)iterator.next();
                Expression expression = operand.getChildExpression();
                // Only same-focus operands outside constrained-class roles become candidates, and
                // their children are searched further so nested repeats are recorded too; any
                // other child starts a fresh region whose result replaces it.
                if (operand.hasSameFocus() && !operand.getOperandRole().isConstrainedClass())
                {
                    // Lookup uses the expression's equals and hashCode, so equal subtrees at
                    // different operands collect in one list.
                    if (eligibles.containsKey(expression))
                    {
                        ((List)eligibles.get(expression)).add(operand);
                    }
                    else
                    {
                        ArrayList list = new ArrayList(2);
                        list.add(operand);
                        eligibles.put(expression, list);
                    }
                    gatherEligibles(expression, eligibles);
                }
                else
                {
                    operand.setChildExpression(promoteCommonSubexpressions(expression));
                }
            }
        }

        /// <summary>
        /// Compares by identity, not equals, so an equal but distinct expression does not count as
        /// contained.
        /// </summary>
        [Signature("(Ljava/util/List<Lnet/sf/saxon/expr/Expression;>;Lnet/sf/saxon/expr/Expression;)Z")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool containsExact(List exprList, Expression exp)
        {
            Iterator iterator = exprList.iterator();
            while (iterator.hasNext())
            {
                Expression value = (Expression)iterator.next();
                if (value == exp)
                {
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool isBlockWithLocalParams(Expression exp)
        {
            if (exp is Block)
            {
                Operand[] operanda = ((Block)exp).getOperanda();
                // Only a block whose first operand is a LocalParam qualifies; an empty block
                // yields false.
                return operanda.Length > 0 && operanda[0].getChildExpression() is LocalParam;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void processChildren(Expression exp)
        {
            Iterator iterator = exp.operands().iterator();
            while (iterator.hasNext())
            {
                Operand operand = (Operand)iterator.next();
                Expression childExpression = operand.getChildExpression();
                operand.setChildExpression(promoteCommonSubexpressions(childExpression));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Expression promoteCommonSubexpressions(Expression @in)
        {
            HashMap hashMap = new HashMap();
            gatherEligibles(@in, hashMap);
            double num = 0.0;
            Expression expression = null;
            Iterator entries = hashMap.entrySet().iterator();
            while (entries.hasNext())
            {
                Map.Entry item = (Map.Entry)entries.next();
                int num2 = ((List)item.getValue()).size();
                // Single occurrences are skipped. For example, a key found at 3 operands with cost
                // 4 scores 12. Because the comparison is strict, a tie keeps the entry met first
                // in map iteration.
                if (num2 > 1)
                {
                    double num3 = num2 * ((Expression)item.getKey()).getCost();
                    if (num3 > num)
                    {
                        num = num3;
                        expression = (Expression)item.getKey();
                    }
                }
            }
            // The threshold is strict: two occurrences of cost 5 score exactly 10 and are left
            // alone. When no key repeats, num stays 0 and the input is returned unchanged.
            if (num > 10.0)
            {
                List list = (List)hashMap.get(expression);
                optimizer.trace("Identified commmon subexpression", expression);
                int num4 = 0;
                UType uType = UType.VOID;
                Iterator iterator = list.iterator();
                while (iterator.hasNext())
                {
                    Operand operand = (Operand)iterator.next();
                    Expression expression2 = operand.getChildExpression();
                    // Starting from 0 and VOID, these unions give a required type that admits
                    // every occurrence's cardinality and item type.
                    num4 = Cardinality.union(num4, expression2.getCardinality());
                    uType = uType.union(expression2.getItemType().getUType());
                }
                SequenceType requiredType = SequenceType.makeSequenceType(uType.toItemType(), num4);
                LetExpression letExpression = new LetExpression();
                letExpression.setSequence(expression);
                // The local part is "cc" followed by the expression's hash code.
                StructuredQName variableQName = new StructuredQName("vv", "http://saxon.sf.net/generated-variable", new java.lang.StringBuilder().append("cc").append(expression.hashCode()).toString());
                letExpression.setVariableQName(variableQName);
                letExpression.setRequiredType(requiredType);
                letExpression.setNeedsLazyEvaluation(true);
                // A memo closure is used when the expression may yield several items, and a
                // singleton closure otherwise.
                EvaluationMode evaluationMode = (Cardinality.allowsMany(expression.getCardinality()) ? EvaluationMode.MAKE_MEMO_CLOSURE : EvaluationMode.MAKE_SINGLETON_CLOSURE);
                letExpression.setEvaluationMode(evaluationMode);
                Iterator iterator2 = list.iterator();
                while (iterator2.hasNext())
                {
                    Operand operand = (Operand)iterator2.next();
                    // All occurrences point to the one let; this replacement happens before the
                    // input becomes the let's action and before the reference list is rebuilt.
                    operand.setChildExpression(new LocalVariableReference(letExpression));
                }
                letExpression.setAction(@in);
                // Clears cached properties in the changed subtree; the reference list is then
                // rebuilt so the let knows the references just inserted.
                ExpressionTool.resetPropertiesWithinSubtree(@in);
                letExpression.rebuildReferenceList(true);
                return letExpression;
            }
            return @in;
        }
    }
}
