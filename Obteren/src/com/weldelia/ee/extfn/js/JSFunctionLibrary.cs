/*
 * Resolves calls to functions in one fixed namespace by rewriting each one into a call of the
 * three-argument call function from IXSLFunctionSet, aimed at the result of the window function.
 * isAvailable and bind test the same namespace URI, so any local name with any arity in that
 * namespace is accepted. For names outside it, bind returns null.
 */
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.trans;

namespace com.weldelia.ee.extfn.js
{
	public class JSFunctionLibrary : FunctionLibrary
	{
		public virtual bool isAvailable(SymbolicName.F functionName)
		{
			return java.lang.String.instancehelper_equals("http://weldelia.com/ns/globalJS", functionName.getComponentName().getURI());
		}

		public virtual Expression bind(SymbolicName.F functionName, Expression[] staticArgs, StaticContext env, java.util.List reasons)
		{
			var componentName = functionName.getComponentName();
			if (java.lang.String.instancehelper_equals("http://weldelia.com/ns/globalJS", componentName.getURI()))
			{
				try
				{
					// For f(1, 2) in the namespace, the built expression is call(window(), 'f',
					// [1, 2]): the local name becomes a string literal and the static arguments
					// are packed in order into a square array.
					var expression = IXSLFunctionSet.getInstance().makeFunction("window", 0).makeFunctionCall(new Expression[0]);
					var systemFunction = IXSLFunctionSet.getInstance().makeFunction("call", 3);
					var expression2 = new Expression[3];
					expression2[0] = expression;
					var localPart = componentName.getLocalPart();
					expression2[1] = new StringLiteral(java.lang.CharSequence.Cast(localPart));
					expression2[2] = new SquareArrayConstructor(java.util.Arrays.asList(staticArgs));
					var expression3 = systemFunction.makeFunctionCall(expression2);
					expression3.setRetainedStaticContext(env.makeRetainedStaticContext());
					return expression3;
				}
				catch (XPathException ex)
				{
					// A failure to build the functions is recorded in reasons and returned as no
					// binding instead of being thrown.
					reasons.add(ex.getMessage());
					return null;
				}
			}
			return null;
		}

		public virtual FunctionLibrary copy()
		{
			// The class has no fields, so copy returns the same instance.
			return this;
		}

		public virtual net.sf.saxon.om.Function getFunctionItem(SymbolicName.F functionName, StaticContext staticContext)
		{
			// Lookups through getFunctionItem never find a function here, whatever the name.
			return null;
		}

		public virtual void setConfiguration(Configuration config)
		{
			FunctionLibrary.__DefaultMethods.setConfiguration(this, config);
		}

		public JSFunctionLibrary()
			: base()
		{
		}
	}
}
