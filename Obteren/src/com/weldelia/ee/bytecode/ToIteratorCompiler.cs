/*
 * Provides item, push and boolean evaluation for an expression whose compiler natively leaves a
 * SequenceIterator on the stack, by emitting bytecode that drives that iterator. Item mode reads
 * only the first item. Push mode loops over next() and appends each item to the current outputter.
 * Boolean mode tests the type of the first item as far as the static item type allows. When more
 * items are possible, it reads a second item to choose between the computed result and a FORG0006
 * error.
 */
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.bytecode.util;

namespace com.weldelia.ee.bytecode {
	
	public abstract class ToIteratorCompiler : ExpressionCompiler {
		
		public ToIteratorCompiler()
		{
		}
		
		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			compiler.compileToIterator(expression);
			// The single next() call gives the first item, or null for an empty sequence; any
			// later items are never read.
			currentGenerator.invokeInstanceMethod(typeof (SequenceIterator), "next", new Class[0]);
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			visitAnnotation(compiler, "ToIteratorCompilerPush");
			compileToIterator(compiler, expression);
			// The iterator is kept in a local so the loop can call next() on it once per item.
			int num = currentMethod.allocateLocal(typeof (SequenceIterator));
			currentGenerator.storeLocal(num);
			LabelInfo labelInfo1 = currentMethod.newLabel("doneToItr");
			LabelInfo labelInfo2 = currentMethod.placeNewLabel("loop");
			currentGenerator.loadLocal(num);
			currentGenerator.invokeInstanceMethod(typeof (SequenceIterator), "next", new Class[0]);
			// The duplicate is consumed by the null test. On exit, the remaining null is popped at
			// the done label. Otherwise the item is swapped under the outputter, so append
			// receives the outputter, item, location and an int flag in that order.
			currentGenerator.dup();
			currentGenerator.ifNull(labelInfo1.label());
			compiler.generateGetOutputter();
			currentGenerator.swap();
			allocateStatic(compiler, expression.getLocation());
			currentGenerator.push(524288);
			currentGenerator.invokeInstanceMethod(typeof (net.sf.saxon.@event.Outputter), "append", new Class[3]
			{
				typeof (Item),
				typeof (net.sf.saxon.s9api.Location),
				Integer.TYPE
			});
			// The loop returns to the next() call, and ends only when next() yields null.
			currentGenerator.goTo(labelInfo2);
			currentMethod.placeLabel(labelInfo1);
			currentGenerator.pop();
			currentMethod.releaseLocal(num);
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToBoolean(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			TypeHierarchy typeHierarchy = compiler.getConfiguration().getTypeHierarchy();
			// endToIterB is the single exit, where exactly one boolean remains on the stack.
			// checkNoMoreItems keeps an already computed result only if the iterator has no second
			// item. The error label raises FORG0006.
			LabelInfo labelInfo1 = currentMethod.newLabel("endToIterB");
			LabelInfo labelInfo2 = currentMethod.newLabel("checkNoMoreItems");
			LabelInfo labelInfo3 = currentMethod.newLabel("error");
			LabelInfo labelInfo4 = currentMethod.newLabel("false");
			// num1 records whether any branch jumped to checkNoMoreItems, so that block is emitted
			// only when something targets it.
			int num1 = 0;
			visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(" + expression + ")");
			compileToIterator(compiler, expression);
			int num2 = currentMethod.allocateLocal(typeof (SequenceIterator));
			// One copy of the iterator is stored so a second next() can be issued later. The other
			// copy yields the first item, which is stored in num3.
			currentGenerator.dup();
			currentGenerator.storeLocal(num2);
			currentGenerator.invokeInstanceMethod(typeof (SequenceIterator), "next", new Class[0]);
			int num3 = currentMethod.allocateLocal(typeof (SequenceIterator));
			currentGenerator.storeLocal(num3);
			LabelInfo labelInfo5;
			if (Cardinality.allowsZero(expression.getCardinality()))
			{
				visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): test if empty");
				currentGenerator.loadLocal(num3);
				// An empty sequence pushes false and goes straight to the end.
				currentGenerator.ifNonNull((labelInfo5 = currentMethod.newLabel("notEmptySequence")).label());
				currentGenerator.push(false);
				currentGenerator.goTo(labelInfo1);
				currentMethod.placeLabel(labelInfo5);
			}
			if (typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.BOOLEAN) != Affinity.DISJOINT)
			{
				visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): test boolean value");
				currentGenerator.loadLocal(num3);
				currentGenerator.ifNotInstance(typeof (BooleanValue), (labelInfo5 = currentMethod.newLabel("notBoolean")));
				currentGenerator.loadLocal(num3);
				currentGenerator.checkClass(typeof (BooleanValue));
				currentGenerator.invokeInstanceMethod(typeof (BooleanValue), "getBooleanValue", new Class[0]);
				// When more than one item is possible, a boolean is accepted only if it is the
				// sole item, so the branch goes through checkNoMoreItems instead of directly to
				// the end.
				if (Cardinality.allowsMany(expression.getCardinality()))
				{
					num1 = 1;
					currentGenerator.goTo(labelInfo2);
				}
				else
					currentGenerator.goTo(labelInfo1);
				currentMethod.placeLabel(labelInfo5);
			}
			if (typeHierarchy.relationship(expression.getItemType(), NumericType.getInstance()) != Affinity.DISJOINT)
			{
				visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): test numeric value");
				currentGenerator.loadLocal(num3);
				currentGenerator.ifNotInstance(typeof (NumericValue), (labelInfo5 = currentMethod.newLabel("notNumeric")));
				// The NaN test is emitted only when float or double can occur, and NaN gives
				// false.
				if (typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.FLOAT) != Affinity.DISJOINT || typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.DOUBLE) != Affinity.DISJOINT)
				{
					visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): test for NaN");
					currentGenerator.loadLocal(num3);
					currentGenerator.checkClass(typeof (AtomicValue));
					currentGenerator.invokeInstanceMethod(typeof (AtomicValue), "isNaN", new Class[0]);
					LabelInfo labelInfo6;
					currentGenerator.ifFalse(labelInfo6 = currentMethod.newLabel("notNaN"));
					currentGenerator.push(false);
					if (Cardinality.allowsMany(expression.getCardinality()))
					{
						num1 = 1;
						currentGenerator.goTo(labelInfo2);
					}
					else
						currentGenerator.goTo(labelInfo1);
					currentMethod.placeLabel(labelInfo6);
				}
				currentGenerator.loadLocal(num3);
				currentGenerator.checkClass(typeof (NumericValue));
				// compareTo with 0 returns zero for a value equal to zero. The branch to
				// numericZero pushes false, and the fall-through pushes true.
				currentGenerator.push(0L);
				currentGenerator.invokeInstanceMethod(typeof (NumericValue), "compareTo", new Class[1]
				{
					Long.TYPE
				});
				LabelInfo labelInfo7 = currentMethod.newLabel("numericZero");
				currentGenerator.ifZCmp(153, labelInfo7.label());
				currentGenerator.push(true);
				if (Cardinality.allowsMany(expression.getCardinality()))
				{
					num1 = 1;
					currentGenerator.goTo(labelInfo2);
				}
				else
					currentGenerator.goTo(labelInfo1);
				currentMethod.placeLabel(labelInfo7);
				currentGenerator.push(false);
				if (Cardinality.allowsMany(expression.getCardinality()))
				{
					num1 = 1;
					currentGenerator.goTo(labelInfo2);
				}
				else
					currentGenerator.goTo(labelInfo1);
				currentMethod.placeLabel(labelInfo5);
			}
			// Strings, URIs and untyped atomic values share one test, since each of them is
			// handled as a StringValue.
			if (typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.ANY_URI) != Affinity.DISJOINT 
			    || typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.UNTYPED_ATOMIC) != Affinity.DISJOINT 
			    || typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.STRING) != Affinity.DISJOINT)
			{
				visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): test string value");
				currentGenerator.loadLocal(num3);
				currentGenerator.ifNotInstance(typeof (StringValue), (labelInfo5 = currentMethod.newLabel("notString")));
				currentGenerator.loadLocal(num3);
				currentGenerator.checkClass(typeof (StringValue));
				currentGenerator.invokeInstanceMethod(typeof (StringValue), "isZeroLength", new Class[0]);
				currentGenerator.not();
				if (Cardinality.allowsMany(expression.getCardinality()))
				{
					num1 = 1;
					currentGenerator.goTo(labelInfo2);
				}
				else
					currentGenerator.goTo(labelInfo1);
				currentMethod.placeLabel(labelInfo5);
			}
			// If every item must be a node, true is pushed with no test and no check for more
			// items. If nodes are only possible, a node gives true and anything else goes to the
			// error. If nodes are impossible, every remaining case goes to the error.
			Affinity affinity = typeHierarchy.relationship(expression.getItemType(), AnyNodeTest.getInstance());
			if (affinity == Affinity.SUBSUMED_BY || affinity == Affinity.SAME_TYPE)
			{
				visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): node exists");
				currentGenerator.push(true);
				currentGenerator.goTo(labelInfo1);
			}
			else if (affinity != Affinity.DISJOINT)
			{
				visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): test node existence");
				currentGenerator.loadLocal(num3);
				currentGenerator.ifNotInstance(typeof (NodeInfo), labelInfo3);
				currentGenerator.push(true);
				currentGenerator.goTo(labelInfo1);
			}
			else
				currentGenerator.goTo(labelInfo3);
			// With the result on the stack, a null from the second next() confirms a single item
			// and jumps to the end with that result. Otherwise the result is popped and control
			// falls into the FORG0006 error.
			if (num1 != 0)
			{
				visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): check no more items");
				currentMethod.placeLabel(labelInfo2);
				currentGenerator.loadLocal(num2);
				currentGenerator.invokeInstanceMethod(typeof (SequenceIterator), "next", new Class[0]);
				currentGenerator.ifNull(labelInfo1.label());
				currentGenerator.pop();
			}
			currentMethod.placeLabel(labelInfo3);
			compiler.generateDynamicError("Effective boolean value is not defined", "FORG0006", expression.getLocation(), false);
			currentMethod.placeLabel(labelInfo4);
			currentGenerator.push(false);
			visitAnnotation(compiler, "ToIteratorCompiler.compileToBoolean(): return");
			currentMethod.placeLabel(labelInfo1);
			// Both locals are released only at the common exit, after every path that reads them.
			currentMethod.releaseLocal(num2);
			currentMethod.releaseLocal(num3);
		}
	}
}
