/*
 * Compiles an XPath expression string at run time and evaluates it, with parameters $p1 to $p9
 * that extra function arguments fill in order. prepareExpression builds a static context with
 * makeStaticContext, declares the parameters, then parses and type-checks the text. It allocates
 * stack slots last, against the frame map filled during parsing, and returns a PreparedExpression
 * holding everything needed to run the expression. call compiles and evaluates in one step, while
 * subclasses reuse prepareExpression to compile once and evaluate later.
 */
using com.weldelia.functions.extfn;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.functions.registry;
using net.sf.saxon.om;
using net.sf.saxon.sxpath;
using net.sf.saxon.trans;
using net.sf.saxon.type;
#pragma warning disable 109

namespace com.weldelia.functions.extfn
{
    
    public class Evaluate : SystemFunction
    {
        
        protected internal virtual IndependentContext makeStaticContext(XPathContext context, NodeInfo namespaceOrigin, string baseUri)
        {
            RetainedStaticContext retained = this.getRetainedStaticContext();
            Configuration config = context.getConfiguration();
            IndependentContext env = new IndependentContext(config);
            env.setBaseURI(baseUri);
            env.setExecutable(context.getController().getExecutable());
            env.setXPathLanguageLevel(31);
            // When a node is given, its in-scope namespaces are used. Otherwise prefixes and the
            // default element namespace come from the static context of the calling function.
            if (namespaceOrigin != null)
            {
                env.setNamespaces(namespaceOrigin);
            }
            else
            {
                env.setNamespaceResolver(retained);
                env.setDefaultElementNamespace(retained.getDefaultElementNamespace());
            }
            FunctionLibraryList baseLibrary = context.getController().getExecutable().getFunctionLibrary();
            FunctionLibraryList xpath31Library = new FunctionLibraryList();
            Iterator iter = baseLibrary.getLibraryList().iterator();
            while (iter.hasNext())
            {
                FunctionLibrary lib = (FunctionLibrary)iter.next();
                // The library for the standard function namespace is swapped for
                // XPath31FunctionSet, and every other library is kept in the same order.
                if (lib is BuiltInFunctionSet && java.lang.String.instancehelper_equals(((BuiltInFunctionSet)lib).getNamespace(), "http://www.w3.org/2005/xpath-functions"))
                {
                    xpath31Library.addFunctionLibrary(XPath31FunctionSet.getInstance());
                }
                else
                {
                    xpath31Library.addFunctionLibrary(lib);
                }
            }
            env.setFunctionLibrary(xpath31Library);
            env.setDecimalFormatManager(this.getRetainedStaticContext().getDecimalFormatManager());
            return env;
        }

        protected internal virtual Evaluate.PreparedExpression prepareExpression(string exprText, NodeInfo namespaceOrigin, string baseUri, string functionName, XPathContext context)
        {
            Configuration config = context.getConfiguration();
            IndependentContext env = this.makeStaticContext(context, namespaceOrigin, baseUri);
            Executable exec = context.getController().getExecutable();
            // The executable, language level and function library set by makeStaticContext are
            // replaced here, so the compiled expression sees the executable's own function library
            // at level 30.
            env.setExecutable(exec);
            env.setXPathLanguageLevel(30);
            env.setFunctionLibrary(exec.getFunctionLibrary());
            env.setAllowUndeclaredVariables(true);
            Evaluate.PreparedExpression pexp = new Evaluate.PreparedExpression();
            pexp.expStaticContext = env;
            pexp.variables = new XPathVariable[10];
            // Declares $p1 to $p9 in no namespace, stored in variables[0] to variables[8]. Their
            // slot numbers are what the callers use for binding.
            for (int i = 1; i < 10; i++)
            {
                pexp.variables[i - 1] = env.declareVariable("", new StringBuilder().append("p").append(i).toString());
            }
            Expression exp;
            try
            {
                exp = ExpressionTool.make(exprText, env, 0, 0, null);
            }
            catch (XPathException err)
            {
                // Compile errors are rethrown with the calling function's name in the message,
                // keeping the original error code and attaching the dynamic context.
                XPathException xpe = new XPathException(new StringBuilder().append("Static error in XPath expression supplied to ").append(functionName).append(": ").append(java.lang.String.instancehelper_trim(Throwable.instancehelper_getMessage(err))).toString());
                xpe.setErrorCodeQName(err.getErrorCodeQName());
                xpe.setXPathContext(context);
                throw xpe;
            }
            ItemType root = AnyItemType.getInstance();
            ExpressionVisitor visitor = ExpressionVisitor.make(env);
            // Calls to current() are resolved before type checking, and the context item is typed
            // as any item.
            exp = ExpressionTool.resolveCallsToCurrentFunction(exp);
            exp = exp.typeCheck(visitor, config.makeContextItemStaticInfo(root, true));
            pexp.stackFrameMap = env.getStackFrameMap();
            ExpressionTool.allocateSlots(exp, pexp.stackFrameMap.getNumberOfVariables(), pexp.stackFrameMap);
            pexp.expression = exp;
            return pexp;
        }
        
        public override Sequence call(XPathContext context, Sequence[] arguments)
        {
            XPathContextMajor major = context.newCleanContext();
            // Example: saxon:evaluate('$p1 + $p2', 3, 4) binds 3 to $p1 and 4 to $p2 and returns
            // 7. The text is compiled again on every call.
            string exprText = arguments[0].head().getStringValue();
            PreparedExpression exp = this.prepareExpression(exprText, null, this.getStaticBaseUriString(), "saxon:evaluate", major);
            major.setOrigin(exp);
            major.openStackFrame(exp.stackFrameMap);
            for (int p = 1; p < arguments.Length; p++)
            {
                int slot = exp.variables[p - 1].getLocalSlotNumber();
                // Each argument is materialized into a grounded value before it is stored in its
                // slot.
                major.setLocalVariable(slot, arguments[p].materialize());
            }
            // Passing the caller's current iterator makes the context item inside the evaluated
            // expression the caller's context item.
            major.setCurrentIterator(context.getCurrentIterator());
            return SequenceTool.toLazySequence(exp.expression.iterate(major));
        }
        
        /// <summary>
        /// Carries a compiled expression from prepareExpression to evaluation. It holds the static
        /// context, the expression tree, the parameter declarations whose slot numbers callers use,
        /// and the frame map used to open a stack frame of the right size. It also serves as the
        /// origin of the evaluation context.
        /// </summary>
        public class PreparedExpression : Object, ContextOriginator
        {
            
            public IndependentContext expStaticContext;
            
            public Expression expression;
            
            public XPathVariable[] variables;
            
            public SlotManager stackFrameMap;
            
            public PreparedExpression() : 
                    base()
            {
            }
        }

        public Evaluate() : 
                base()
        {
        }
    }
}
