/*
 * Emits bytecode for an accessor function call: the argument is evaluated to an item, cast to
 * AtomicValue and asked for the component named by the function's component id.
 */
using IKVM.Attributes;
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.value;
using java = global::java;
namespace com.weldelia.ee.bytecode
{
  public class AccessorFnCompiler : ToItemCompiler
  {
    public AccessorFnCompiler()
    {
    }

    [Throws(new string[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
    public override void compileToItem(CompilerService compiler, Expression expression)
    {
      Generator currentGenerator = compiler.getCurrentGenerator();
      GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
      SystemFunctionCall systemFunctionCall = (SystemFunctionCall) expression;
      AccessorFn targetFunction = (AccessorFn) systemFunctionCall.getTargetFunction();
      ExpressionCompiler.visitAnnotation(compiler, new java.lang.StringBuilder().append("AccessorFn Expr:").append(targetFunction.getFunctionName().getDisplayName()).ToString());
      LabelInfo label = currentMethod.newLabel("accessorReturn");
      compiler.compileToItem(systemFunctionCall.getArg(0));
      // When the argument may be empty, a copy of the item is tested for null; a null jumps to the
      // label and stays on the stack as the result, so getComponent is skipped.
      if (Cardinality.allowsZero(systemFunctionCall.getArg(0).getCardinality()))
      {
        currentGenerator.dup();
        currentGenerator.ifNull(label.label());
      }
      currentGenerator.checkClass(ClassLiteral<AtomicValue>.Value);
      // Pushes the component id as the argument of getComponent; both paths meet at the label with
      // one value on the stack.
      ExpressionCompiler.allocateStatic(compiler, targetFunction.getComponentId());
      currentGenerator.invokeInstanceMethod(ClassLiteral<AtomicValue>.Value, "getComponent", new java.lang.Class[]
      {
        ClassLiteral<AccessorFn.Component>.Value
      });
      currentMethod.placeLabel(label);
    }
  }
}
