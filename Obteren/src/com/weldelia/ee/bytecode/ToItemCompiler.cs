/*
 * Provides iterator, push and boolean evaluation for an expression whose compiler can leave a
 * single item, or null, on the operand stack. Each override first emits that item code through
 * compileToItem, which subclasses provide, and then emits bytecode to adapt the item. The iterator
 * mode wraps the item in a singleton iterator. The push mode passes it to the current outputter's
 * append method. The boolean mode computes the effective boolean value inline, emitting only the
 * type tests that the expression's static item type leaves possible.
 */
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using IKVM.Attributes;
using ASMType = com.weldelia.objectweb.asm.Type;

namespace com.weldelia.ee.bytecode {
	
	public abstract class ToItemCompiler : ExpressionCompiler {
		public ToItemCompiler()
		{
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			compileToItem(compiler, expression);
			Generator currentGenerator = compiler.getCurrentGenerator();
			currentGenerator.invokeStaticMethod(typeof (SingletonIterator), "makeIterator", new Class[1] {typeof (Item)});
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToBoolean(CompilerService compiler, Expression expression)
		{
			visitAnnotation(compiler, "ToItemCompiler-Boolean");
			compileToItem(compiler, expression);
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			// The item is kept in a fresh local because each type test below reloads it. The local
			// is released only at the end label, after every branch has joined.
			int num = currentMethod.allocateLocal(typeof (Item));
			TypeHierarchy typeHierarchy = compiler.getConfiguration().getTypeHierarchy();
			currentGenerator.storeLocal(num);
			LabelInfo labelInfo1 = currentMethod.newLabel("lab");
			LabelInfo labelInfo2 = currentMethod.newLabel("endToitem");
			// A null check is emitted only when the static cardinality admits an empty sequence.
			// Null pushes false and jumps to the end, so an empty sequence has effective boolean
			// value false.
			if (Cardinality.allowsZero(expression.getCardinality()))
			{
				currentGenerator.loadLocal(num);
				currentGenerator.ifNonNull(labelInfo1.label());
				currentGenerator.push(0);
				currentGenerator.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo1);
			}

			// Each test is emitted only if the static item type can overlap the tested type, so an
			// expression typed as numeric gets no boolean or string test. A matching test leaves
			// one boolean on the stack and jumps to the end. A failed test falls through to the
			// next one.
			if (typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.BOOLEAN) != Affinity.DISJOINT)
			{
				currentGenerator.loadLocal(num);
				currentGenerator.instanceOf(ASMType.getType(typeof (BooleanValue)));
				LabelInfo labelInfo3 = currentMethod.newLabel("notBoolean");
				currentGenerator.ifZCmp(153, labelInfo3.label());
				currentGenerator.loadLocal(num);
				currentGenerator.checkClass(typeof (BooleanValue));
				currentGenerator.invokeInstanceMethod(typeof (BooleanValue), "getBooleanValue", new Class[0]);
				currentGenerator.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo3);
			}
			if (typeHierarchy.relationship(expression.getItemType(), NumericType.getInstance()) != Affinity.DISJOINT)
			{
				currentGenerator.loadLocal(num);
				currentGenerator.instanceOf(ASMType.getType(typeof (NumericValue)));
				LabelInfo labelInfo3 = currentMethod.newLabel("notNumeric");
				currentGenerator.ifFalse(labelInfo3);
				currentGenerator.loadLocal(num);
				currentGenerator.checkClass(typeof (AtomicValue));
				// Numbers use effectiveBooleanValue, which applies the XPath rule for numeric
				// values.
				currentGenerator.invokeInstanceMethod(typeof (AtomicValue), "effectiveBooleanValue", new Class[0]);
				currentGenerator.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo3);
			}

			if (typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.ANY_URI) != Affinity.DISJOINT 
			    || typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.STRING) != Affinity.DISJOINT 
			    || typeHierarchy.relationship(expression.getItemType(), BuiltInAtomicType.UNTYPED_ATOMIC) != Affinity.DISJOINT)
			{
				currentGenerator.loadLocal(num);
				currentGenerator.instanceOf(ASMType.getType(typeof (StringValue)));
				LabelInfo labelInfo3 = currentMethod.newLabel("notString");
				currentGenerator.ifZCmp(153, labelInfo3.label());
				currentGenerator.loadLocal(num);
				currentGenerator.checkClass(typeof (StringValue));
				currentGenerator.invokeInstanceMethod(typeof (StringValue), "isZeroLength", new Class[0]);
				// isZeroLength is negated, so a non-empty string gives true and a zero-length one
				// gives false.
				currentGenerator.not();
				currentGenerator.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo3);
			}
			if (typeHierarchy.relationship(expression.getItemType(), AnyNodeTest.getInstance()) != Affinity.DISJOINT)
			{
				currentGenerator.loadLocal(num);
				currentGenerator.instanceOf(ASMType.getType(typeof (NodeInfo)));
				LabelInfo labelInfo3 = currentMethod.newLabel("notNode");
				currentGenerator.ifZCmp(153, labelInfo3.label());
				// A node gives true without any further inspection.
				currentGenerator.push(true);
				currentGenerator.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo3);
			}
			// Reached only when no emitted test matched, so the item's type has no effective
			// boolean value.
			compiler.generateDynamicError("Effective boolean value is not defined for an item other than a boolean, number, string, or URI", "FORG0006", expression.getLocation(), false);
			currentMethod.placeLabel(labelInfo2);
			currentMethod.releaseLocal(num);
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			visitAnnotation(compiler, "ToItemCompilerPush");
			// The outputter is loaded before the item, so it sits beneath the item as the target
			// of append.
			compiler.generateGetOutputter();
			this.compileToItem(compiler, expression);
			currentGenerator.invokeInstanceMethod(typeof (net.sf.saxon.@event.Outputter), "append", new Class[1] {typeof (Item)});
		}
		
		/// <summary>
		/// This expects the argument's value on top of the stack. If the value is null, it pops
		/// that value plus extraPops values beneath it, pushes the empty string and jumps to
		/// returnLabel; for example, extraPops 2 gives three pops. The dup is consumed by
		/// ifNonNull, so the non-null path continues with the stack unchanged.
		/// </summary>
		protected internal virtual void returnZeroLengthStringIfNull(Expression arg, Generator ga, GeneratedMethodInfo methodInfo, LabelInfo returnLabel, int extraPops)
		{
			// An argument whose cardinality excludes empty needs no code.
			if (!Cardinality.allowsZero(arg.getCardinality()))
				return;
			LabelInfo labelInfo = methodInfo.newLabel("stringArgNonNull");
			ga.dup();
			ga.ifNonNull(labelInfo.label());
			for (int index = 0; index < extraPops + 1; ++index)
				ga.pop();
			ga.push("");
			ga.goTo(returnLabel);
			methodInfo.placeLabel(labelInfo);
		}
	}
}
