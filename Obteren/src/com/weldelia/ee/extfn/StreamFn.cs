/*
 * Handles saxon:stream() entirely at compile time. makeFunctionCall wraps each call in a
 * StreamFunctionCall, whose optimize turns on streaming optimization in the visitor and then runs
 * the normal optimization. makeOptimizedFunctionCall asks the configuration's optimizer to rewrite
 * the single argument for streaming. If that rewrite fails, the plain argument is returned when a
 * configuration flag allows it; otherwise error XTSE3430 is raised. No call should reach run time,
 * because call() always throws.
 */
using com.weldelia.functions.extfn;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
#pragma warning disable 1717
namespace com.weldelia.ee.extfn{
public class StreamFn : SystemFunction
{
        /// <summary>
        /// The expression node built for each saxon:stream() call. It differs from an ordinary
        /// SystemFunctionCall only in how it optimizes.
        /// </summary>
        [SpecialName]
        [EnclosingMethod(null, "makeFunctionCall", "([Lnet.sf.saxon.expr.Expression;)Lnet.sf.saxon.expr.Expression;")]
        internal class StreamFunctionCall : SystemFunctionCall
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void initializeClass() 
            {
            }
            
            [LineNumberTable(new byte[]{159, 177, 103})]
            [Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override Expression optimize(ExpressionVisitor expressionVisitor, ContextItemStaticInfo contextItemStaticInfo)
            {
                // The flag is set before delegating, so the base optimization and everything it
                // visits run with streaming enabled.
                expressionVisitor.setOptimizeForStreaming(true);
                return base.optimize(expressionVisitor, contextItemStaticInfo);
            }
            
            [LineNumberTable(33)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal StreamFunctionCall(StreamFn _param1, SystemFunction _param2, Expression[] _param3)
                : base(_param2, _param3)
            {
                // Keeps a link to the StreamFn that created this call.
                outerFunction = _param1;
            }
            
            [HideFromJava]
            static StreamFunctionCall()
            {
                SystemFunctionCall.amac();
            }
            
            [Modifiers(Modifiers = Modifiers.Final | Modifiers.Synthetic)]
            internal StreamFn outerFunction;
        }
        [LineNumberTable(new byte[]{5, 108, 108, 99, 114, 132, 181, 109, 143}), Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Expression makeOptimizedFunctionCall(ExpressionVisitor visitor, ContextItemStaticInfo contextInfo, params Expression[] arguments)
        {
            Optimizer optimizer = visitor.getConfiguration().obtainOptimizer();
            // Only the first argument is offered to the optimizer. A null result means it could
            // not be put in a streamable form.
            Expression expression = optimizer.optimizeSaxonStreamFunction(visitor, contextInfo, arguments[0]);
            if (expression == null)
            {
                // When the configuration's boolean Feature.amzl property is true, the argument is
                // returned unchanged and evaluated without streaming. The call then acts as an
                // identity and no error is raised.
                if (visitor.getConfiguration().getBooleanProperty(Feature.amzl))
                {
                    return arguments[0];
                }

                string message = "The argument to saxon:stream() has the wrong form for streaming to be possible";
                string code = "XTSE3430";
                throw new XPathException(message, code)
                ;
            }

            // If the rewritten expression is still a call on StreamFn, its first argument is
            // returned in its place. Leaving the call in the tree would reach call() at run time,
            // and that always fails.
            if (expression.isCallOn(ikvm.@internal.ClassLiteral<StreamFn>.Value))
            {
                return ((SystemFunctionCall)expression).getArg(0);
            }

            return expression;
        }
        
        [LineNumberTable(90), Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Sequence call(XPathContext context, Sequence[] arguments)
        {
            // Reached only if a call survives optimization, for example through a dynamic function
            // reference.
            string message = "The function saxon:stream() cannot be called dynamically";
            throw new XPathException(message)
            ;
        }
        
        [LineNumberTable(21)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StreamFn() 
        {
        }
        
        [LineNumberTable(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Expression makeFunctionCall(params Expression[] arguments)
        {
            // The same instance is passed twice: once as the owning StreamFn and once as the
            // SystemFunction that the call targets.
            return new StreamFn.StreamFunctionCall(this, this, arguments);
        }
    }
}
