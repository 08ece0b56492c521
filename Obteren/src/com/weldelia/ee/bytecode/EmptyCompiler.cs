/*
 * Generates bytecode that evaluates the single argument of a system function call and leaves true
 * on the stack when the argument yields no item, false otherwise.
 */
using ikvm.@internal;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;
using com.weldelia.ee.bytecode.util;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.weldelia.ee.bytecode
{
  public class EmptyCompiler : ToBooleanCompiler
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public EmptyCompiler()
    {
    }

    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToBoolean(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      SystemFunctionCall systemFunctionCall = (SystemFunctionCall) expression;
      net.sf.saxon.expr.Expression argument = systemFunctionCall.getArg(0);
      Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo generatedMethodInfo = compiler.getCurrentMethod();
      ExpressionCompiler.visitLineNumber(compiler, generator, expression);
      ExpressionCompiler.visitAnnotation(compiler, "EmptyCompiler");
      LabelInfo returnTrueLabel = generatedMethodInfo.newLabel("returnTrueEmpty");
      LabelInfo after = generatedMethodInfo.newLabel("endEmpty");

      // For an argument that may hold several items, only the first item is fetched, and next()
      // returning null means empty. The iterator stays under the boolean on both paths, so after
      // the join the swap brings it to the top and close() consumes it, leaving only the boolean.
      if(Cardinality.allowsMany(argument.getCardinality())) {
        compiler.compileToIterator(argument);
        generator.dup();
        generator.invokeInstanceMethod(ClassLiteral<SequenceIterator>.Value,
                                     "next", new Class[0]);
        generator.ifNull(returnTrueLabel.label());
        generator.push(false);
        generator.goTo(after);
        generatedMethodInfo.placeLabel(returnTrueLabel);
        generator.push(true);
        generatedMethodInfo.placeLabel(after);
        generator.swap();
        generator.invokeInstanceMethod(ClassLiteral<SequenceIterator>.Value,
                                       "close", new Class[0]);
      } else {
        // An argument of at most one item is evaluated directly; a null item means the sequence is
        // empty, so the code branches to push true.
        compiler.compileToItem(argument);
        generator.ifNull(returnTrueLabel.label());
        generator.push(false);
        generator.goTo(after);
        generatedMethodInfo.placeLabel(returnTrueLabel);
        generator.push(true);
        generatedMethodInfo.placeLabel(after);
      }
    }
  }
}
