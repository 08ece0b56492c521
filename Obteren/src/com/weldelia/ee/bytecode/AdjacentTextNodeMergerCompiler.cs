/*
 * Emits bytecode that wraps the iterator of an AdjacentTextNodeMerger's base expression in a new
 * AdjacentTextNodeMergingIterator.
 */
using System;
using IKVM.Attributes;
using com.weldelia.ee.bytecode.util;
using com.weldelia.objectweb.asm.commons;
using ikvm.@internal;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.tree.iter;
using java = global::java;
namespace com.weldelia.ee.bytecode
{
  public class AdjacentTextNodeMergerCompiler : ToIteratorCompiler
  {
    public AdjacentTextNodeMergerCompiler()
    {
    }

    [Throws(new string[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
    public override void compileToIterator(CompilerService compiler, Expression expression)
    {
      Generator currentGenerator = compiler.getCurrentGenerator();
      Expression baseExpression = ((AdjacentTextNodeMerger) expression).getBaseExpression();
      ((GeneratorAdapter) currentGenerator).newInstance(com.weldelia.objectweb.asm.Type.getType(ClassLiteral<AdjacentTextNodeMergingIterator>.Value));
      // The new object is duplicated before the base iterator is pushed, so once the constructor
      // consumes one reference and the SequenceIterator argument, the other reference remains on
      // the stack as the result.
      currentGenerator.dup();
      compiler.compileToIterator(baseExpression);
      currentGenerator.invokeConstructor(ClassLiteral<AdjacentTextNodeMergingIterator>.Value, new java.lang.Class[]
      {
        ClassLiteral<SequenceIterator>.Value
      });
    }
  }
}
