/*
 * Generates bytecode that evaluates the single argument of a system function call and leaves true
 * on the stack when the argument yields at least one item, false when it yields none.
 */
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.weldelia.ee.bytecode
{
  public class ExistsCompiler : ToBooleanCompiler
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ExistsCompiler()
    {
    }

    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToBoolean(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo generatedMethodInfo = compiler.getCurrentMethod();
      SystemFunctionCall systemFunctionCall = (SystemFunctionCall) expression;
      net.sf.saxon.expr.Expression operand = systemFunctionCall.getArg(0);
      ExpressionCompiler.visitAnnotation(compiler, "ExistsCompiler");
      ExpressionCompiler.visitLineNumber(compiler, generator, expression);
      LabelInfo returnFalse = generatedMethodInfo.newLabel("returnFalse");
      LabelInfo after = generatedMethodInfo.newLabel("endExists");

      // For an argument that may hold several items, only the first item is fetched. When next()
      // returns an item, the iterator copy below it is closed before true is pushed. When next()
      // returns null, the code branches to returnFalse with the iterator still on the stack. Both
      // paths reach endExists with one boolean.
      if(Cardinality.allowsMany(operand.getCardinality())) {
        compiler.compileToIterator(operand);
        generator.dup();
        generator.invokeInstanceMethod(ClassLiteral<SequenceIterator>.Value,
                                     "next", new Class[0]);
        generator.ifNull(returnFalse.label());
        generator.invokeInstanceMethod(ClassLiteral<SequenceIterator>.Value,
                                       "close", new Class[0]);
        generator.push(true);
        generator.goTo(after);
        generatedMethodInfo.placeLabel(returnFalse);
        generator.pop();            // Discard unused iterator
        generator.push(false);
        generatedMethodInfo.placeLabel(after);
      } else {
        // An argument of at most one item is evaluated directly, and a null item means empty,
        // which gives false.
        compiler.compileToItem(operand);
        generator.ifNull(returnFalse.label());
        generator.push(true);
        generator.goTo(after);
        generatedMethodInfo.placeLabel(returnFalse);
        generator.push(false);
        generatedMethodInfo.placeLabel(after);
      }
    }
  }
}
