/*
 * Compiles an equivalence comparison of two atomic operands into bytecode that leaves a boolean on
 * the stack. Both operands are evaluated first and held in locals. The generated code then handles
 * empty operands, an optional run-time comparability check and finally the comparer's equality
 * test, and each failing step jumps to the shared false branch. Every path ends with one boolean
 * at the done label, where both locals are released.
 */
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.objectweb.asm.commons;

namespace com.weldelia.ee.bytecode
{
  public class EquivalenceComparisonCompiler : ToBooleanCompiler
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public EquivalenceComparisonCompiler()
    {
    }

    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToBoolean(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      EquivalenceComparison equivalenceComparison = (EquivalenceComparison) expression;
      Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo generatedMethodInfo = compiler.getCurrentMethod();
      ExpressionCompiler.visitAnnotation(compiler, "EquivalenceComparisonCompiler");
      ExpressionCompiler.visitLineNumber(compiler, generator, expression);

      LabelInfo done = generatedMethodInfo.newLabel("EqCdone");
      LabelInfo returnFalse = generatedMethodInfo.newLabel("EqFalse");
      LabelInfo returnTrue = generatedMethodInfo.newLabel("EqTrue");
      // The operands are kept in locals rather than on the stack because the null checks, the type
      // check and the comparison each read them again.
      int op0Location = generatedMethodInfo.allocateLocal(ClassLiteral<AtomicValue>.Value);
      int op1Location = generatedMethodInfo.allocateLocal(ClassLiteral<AtomicValue>.Value);

      //Core of the technique is to evaluate lhs, rhs.

      compiler.compileToItem(equivalenceComparison.getLhsExpression());
      // checkClass lets a null through, so an empty operand reaches the null checks below as null.
      generator.checkClass(ClassLiteral<AtomicValue>.Value);
      generator.storeLocal(op0Location);
      compiler.compileToItem(equivalenceComparison.getRhsExpression());
      generator.checkClass(ClassLiteral<AtomicValue>.Value);
      generator.storeLocal(op1Location);

      // Generated only when static cardinality lets either operand be empty; otherwise both
      // operands are assumed non-null. Control reaches doneNullCheck, and so the comparison, only
      // when both operands are present.
      if (Cardinality.allowsZero(equivalenceComparison.getLhsExpression().getCardinality()) ||
          Cardinality.allowsZero(equivalenceComparison.getRhsExpression().getCardinality())) {
        
        // If both operands are empty, the result is true; if only one is empty, false.

        LabelInfo op0Null = generatedMethodInfo.newLabel("op0Null");
        LabelInfo doneNullCheck = generatedMethodInfo.newLabel("doneNullCheck");

        generator.loadLocal(op0Location);
        generator.ifNull(op0Null.label());

        generator.loadLocal(op1Location);
        generator.ifNull(returnFalse.label());
        generator.goTo(doneNullCheck);

        generatedMethodInfo.placeLabel(op0Null);
        generator.loadLocal(op1Location);
        generator.ifNull(returnTrue.label());
        generator.goTo(returnFalse.label());

        generatedMethodInfo.placeLabel(doneNullCheck);
      }

      // If the two values are not mutually comparable, then the result is false:
      // we check this at compile time most of the time, but because parts of the
      // query are constant-foldable there are a few cases where it can only be 
      // resolved at runtime.

      if(!equivalenceComparison.isKnownToBeComparable()){
        // Compares the primitive types of the two operands at run time. If
        // Type.isGuaranteedComparable returns false, the result is false and the comparer is never
        // called.
        generator.loadLocal(op0Location);
        generator.invokeInstanceMethod(ClassLiteral<AtomicValue>.Value,
                                       "getPrimitiveType", new Class[0]);
        generator.loadLocal(op1Location);
        generator.invokeInstanceMethod(ClassLiteral<AtomicValue>.Value,
                                       "getPrimitiveType", new Class[0]);
        generator.push(false);
        generator.invokeStaticMethod(ClassLiteral<net.sf.saxon.type.Type>.Value,
                                     "isGuaranteedComparable",
                                     new Class[]{
                                         ClassLiteral<net.sf.saxon.type.BuiltInAtomicType>.Value,
                                         ClassLiteral<net.sf.saxon.type.BuiltInAtomicType>.Value,
                                         java.lang.Boolean.TYPE});
        generator.ifFalse(returnFalse);
      }

      // provideContext is called on the static comparer with the current XPathContext, and its
      // return value is the comparer whose comparesEqual receives the two operands.
      ExpressionCompiler.allocateStatic(compiler, equivalenceComparison.getComparer());
      compiler.generateGetContext();
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.sort.AtomicComparer>.Value,
                              "provideContext",
                              new Class[] {ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
      generator.loadLocal(op0Location);
      generator.loadLocal(op1Location);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.sort.AtomicComparer>.Value,
                                     "comparesEqual",
                                     new Class[] {
                                         ClassLiteral<net.sf.saxon.value.AtomicValue>.Value,
                                         ClassLiteral<net.sf.saxon.value.AtomicValue>.Value
                                     });
      generator.ifFalse(returnFalse);

      // Reached in two ways: by falling through after a successful comparison, and by the jump
      // taken when both operands are empty.
      generatedMethodInfo.placeLabel(returnTrue);
      generator.push(true);
      generator.goTo(done);

      generatedMethodInfo.placeLabel(returnFalse);
      generator.push(false);

      generatedMethodInfo.placeLabel(done);
      // The locals are released only at done, after every branch has finished reading them.
      generatedMethodInfo.releaseLocal(op0Location);
      generatedMethodInfo.releaseLocal(op1Location);
    }
  }
}
