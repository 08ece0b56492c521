/*
 * Emits bytecode that wraps the iterator of a document sorter's base expression in a
 * DocumentOrderIterator built with the sorter's item comparer. The new instance is created and
 * duplicated first, then the base iterator and the comparer are pushed in constructor-parameter
 * order, so the constructed iterator is left as the result.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.expr.sort;
using net.sf.saxon.om;
using com.weldelia.ee.bytecode.util;
using Class = java.lang.Class;
using Generator = com.weldelia.ee.bytecode.util.Generator;
using Type = com.weldelia.objectweb.asm.Type;

namespace com.weldelia.ee.bytecode
{

	public class DocumentSorterCompiler : ToIteratorCompiler
	{
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(16)]
		public DocumentSorterCompiler()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			163,
			103,
			107,
			103,
			103,
			103,
			112,
			102,
			103,
			103,
			127,
			4
		})]
		[Throws(new string[]
		{
			"com.weldelia.ee.bytecode.util.CannotCompileException"
		})]
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			Generator methodVisitor = compiler.getCurrentGenerator();
			visitAnnotation(compiler, "DocumentSorterCompiler");
			net.sf.saxon.expr.sort.DocumentSorter documentSorter = (net.sf.saxon.expr.sort.DocumentSorter)expression;
			net.sf.saxon.expr.sort.ItemOrderComparer comparer = documentSorter.getComparer();
			Expression baseExpression = documentSorter.getBaseExpression();
			// After newInstance, dup leaves two references. One is consumed by the constructor
			// call, and the other remains as the compiled iterator.
			methodVisitor.newInstance(Type.getType(typeof(net.sf.saxon.expr.sort.DocumentOrderIterator)));
			methodVisitor.dup();
			compiler.compileToIterator(baseExpression);
			// The comparer is a compile-time object, so allocateStatic supplies it to the
			// generated code as the constructor's second argument.
			allocateStatic(compiler, comparer);
			methodVisitor.invokeConstructor(typeof(net.sf.saxon.expr.sort.DocumentOrderIterator), new Class[]
			{
				typeof(SequenceIterator),
				typeof(net.sf.saxon.expr.sort.ItemOrderComparer)
			});
		}
	}
}
