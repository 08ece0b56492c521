/*
 * Compiles an EmptyTextNodeRemover into code that builds an ItemMappingIterator over the iterator
 * of its base expression.
 */
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using java.lang;
using net.sf.saxon.expr;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.weldelia.ee.bytecode
{
  public class EmptyTextNodeRemoverCompiler : ToIteratorCompiler
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public EmptyTextNodeRemoverCompiler()
    {
    }

    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToIterator(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      net.sf.saxon.expr.Expression baseExpression = ((net.sf.saxon.expr.EmptyTextNodeRemover)expression).getBaseExpression();
      Generator generator = compiler.getCurrentGenerator();
      ExpressionCompiler.visitAnnotation(compiler, "EmptyTextNodeRemoverCompiler-Itr");
      // new and dup come before the arguments, so the constructor consumes the copy and leaves the
      // new iterator on the stack. The expression itself is stored as a static and passed as the
      // ItemMappingFunction, so at run time that expression object maps each item of the base
      // iterator.
      generator.newInstance(ClassLiteral<ItemMappingIterator>.Value);
      generator.dup();
      compiler.compileToIterator(baseExpression);
      ExpressionCompiler.allocateStatic(compiler, expression);
      generator.invokeConstructor(ClassLiteral<ItemMappingIterator>.Value, new Class[] {
          ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, ClassLiteral<net.sf.saxon.expr.ItemMappingFunction>.Value
      });
    }
  }
}
