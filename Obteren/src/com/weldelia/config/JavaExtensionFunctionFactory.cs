/*
 * Creates Java extension function call expressions. It instantiates a configurable call class and
 * initialises each instance with the target function, class, member and arguments. The class
 * defaults to JavaExtensionFunctionCall and can be swapped through setExtensionFunctionClass
 * before any calls are made.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions.registry;
using net.sf.saxon.om;


namespace com.weldelia.config
{
	public class JavaExtensionFunctionFactory : java.lang.Object, ExtensionFunctionFactory
	{
		private Class extensionFunctionCallClass;

		private static CallerID callerIDField;

		[LineNumberTable(new byte[]
		{
			159, 166, 8, 203
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JavaExtensionFunctionFactory(Configuration config) : base()
		{
			this.extensionFunctionCallClass = ClassLiteral<com.weldelia.expr.JavaExtensionFunctionCall>.Value;
		}

		/// <summary>
		/// The replacement needs a no-argument constructor that can be reached and must be
		/// assignable to JavaExtensionFunctionCall. Otherwise makeExtensionFunctionCall fails when
		/// it instantiates or casts it.
		/// </summary>
		public virtual void setExtensionFunctionClass(Class subclass)
		{
			this.extensionFunctionCallClass = subclass;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			7, 255, 21, 69, 226, 60, 97, 113,
			98, 146, 107, 104
		})]
		public virtual Expression makeExtensionFunctionCall(StructuredQName functionName, Class theClass, AccessibleObject method, Expression[] arguments, Configuration config)
		{
			com.weldelia.expr.JavaExtensionFunctionCall javaExtensionFunctionCall;
			try
			{
				// A new instance is made for every call. Instantiation and access failures become
				// an IllegalArgumentException that carries only the original message.
				javaExtensionFunctionCall = (com.weldelia.expr.JavaExtensionFunctionCall)this.extensionFunctionCallClass.newInstance(JavaExtensionFunctionFactory.getCallerID());
			}
			catch (InstantiationException e)
			{
				throw new global::java.lang.IllegalArgumentException(global::java.lang.Throwable.instancehelper_getMessage(e));
			}
			catch (IllegalAccessException e2)
			{
				throw new global::java.lang.IllegalArgumentException(global::java.lang.Throwable.instancehelper_getMessage(e2));
			}
			// Initialisation runs first. The argument expressions are then attached to the same
			// instance, which is returned as the expression.
			javaExtensionFunctionCall.init(functionName, theClass, method, config);
			javaExtensionFunctionCall.setArguments(arguments);
			return (Expression)javaExtensionFunctionCall;
		}

		internal static CallerID getCallerID()
		{
			if (JavaExtensionFunctionFactory.callerIDField == null)
			{
				JavaExtensionFunctionFactory.callerIDField = new JavaExtensionFunctionFactory.CallerIdentity();
			}
			return JavaExtensionFunctionFactory.callerIDField;
		}

		private sealed class CallerIdentity : CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
