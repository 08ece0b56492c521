/*
 * Compiles an error expression so that every requested form of evaluation (item, iterator,
 * boolean, push or primitive) emits the same dynamic-error code built in compileToItem.
 */
using com.weldelia.ee.bytecode.util;
using net.sf.saxon.expr;
using java.lang;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.weldelia.ee.bytecode
{
  public class ErrorExpressionCompiler : ExpressionCompiler
  {
    /// <summary>
    /// Passes the expression's message, error-code local part, location and type-error flag to
    /// generateDynamicError; no code that evaluates a value is generated.
    /// </summary>
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToItem(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      ErrorExpression errorExpression = (ErrorExpression) expression;
      compiler.generateDynamicError(errorExpression.getMessage(), errorExpression.getErrorCodeLocalPart(),
                                  expression.getLocation(), errorExpression.isTypeError());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ErrorExpressionCompiler()
    {
    }

    /// <summary>
    /// Delegates to compileToItem, as the boolean, push and primitive modes also do, so any change
    /// to the error code is made in compileToItem alone.
    /// </summary>
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToIterator(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      compileToItem(compiler, expression);
    }

    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToBoolean(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      compileToItem(compiler, expression);
    }

    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToPush(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      compileToItem(compiler, expression);
    }

    /// <summary>
    /// requiredClass and onEmpty are not used; the same error code is generated for any requested
    /// class.
    /// </summary>
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToPrimitive
        (CompilerService compiler, net.sf.saxon.expr.Expression expression, Class requiredClass, OnEmpty onEmpty)
    {
      compileToItem(compiler, expression);
    }
  }
}
