/*
 * Compiles a Choose expression into generated bytecode as a chain of tests, in five forms:
 * iterator, item, boolean, primitive or push. Each form follows the same pattern. For every branch
 * it compiles the condition to a boolean, jumps past the action when the result is zero, compiles
 * the action in the same form, then jumps to a shared end label. A final branch whose condition is
 * the literal true gets no test. When there is no such branch, a fallback value for the form is
 * emitted after the loop so that every path leaves one result. Labels and code go to the
 * compiler's current method and generator, so these methods must be called while that method is
 * being generated.
 */
using System;

namespace com.weldelia.ee.bytecode
{
	using Choose = net.sf.saxon.expr.instruct.Choose;
	using Expression = net.sf.saxon.expr.Expression;
	using Literal = net.sf.saxon.expr.Literal;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;
	using OnEmpty = com.weldelia.ee.bytecode.util.OnEmpty;

	/// <summary>
	/// Code to compile a Choose expression, returning an iterator or value
	/// </summary>

	public class ChooseCompiler : ToIteratorCompiler
	{
		/// <summary>
		/// Opcode passed to ifZCmp: it pops the int on top of the stack and branches when that int
		/// is zero, which is how a false condition is detected.
		/// </summary>
		private const int IFEQ = 153;

		/// <summary>
		/// Leaves one iterator on the stack on every path: the iterator of the first branch whose
		/// condition holds, or an empty iterator if none holds.
		/// </summary>
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			Choose choose = (Choose) expression;
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			ExpressionCompiler.visitAnnotation(compiler, "ChooseCompiler-Itr");

			LabelInfo endLabel = method.newLabel("endChoose");

			bool needElseEmpty = true;
			for (int i = 0; i < choose.size(); i++)
			{
				Expression condition = choose.getCondition(i);
				LabelInfo nextLabel = null;
				// Only the last branch is checked for a literal true condition. That branch is
				// emitted with no test and no next label, so control can never fall past it to the
				// fallback.
				if (i == choose.size() - 1 && Literal.hasEffectiveBooleanValue(condition, true))
				{
					// no condition
					needElseEmpty = false; // there will be a final else
				}
				else
				{
					nextLabel = method.newLabel("notTrue" + i);
                    compiler.compileToBoolean(condition);
					// The boolean from the condition is consumed here. Zero (false) skips the
					// action and goes to the next branch's test.
					gen.ifZCmp(IFEQ, nextLabel.label());
				}
				ExpressionCompiler.visitAnnotation(compiler, "when " + condition);
				compiler.compileToIterator( choose.getAction(i));
				// Without this jump, control would fall from the action into the following
				// branch's test code.
				gen.goTo(endLabel);
				if (!(nextLabel == null))
				{
					// The next label goes after the goto, so it is reached only by the
					// false-branch jump above, and the next condition's code begins here.
					method.placeLabel(nextLabel);
					gen.visitLineNumber(condition.getLocation().getLineNumber(), nextLabel.label());
					ExpressionCompiler.visitAnnotation(compiler, "when not " + condition);
				}
			}
			// Reached only when every condition was false. The empty iterator keeps the stack the
			// same as on the paths that ran an action.
			if (needElseEmpty)
			{
				gen.invokeStaticMethod(typeof(net.sf.saxon.tree.iter.EmptyIterator), "getInstance");
			}
			method.placeLabel(endLabel);
		}

		/// <summary>
		/// Same chain as the iterator form, but each action leaves a single item, and null stands
		/// for an empty result.
		/// </summary>
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			Choose choose = (Choose) expression;
			Generator gen = compiler.getCurrentGenerator();
            GeneratedMethodInfo method = compiler.getCurrentMethod();
            ExpressionCompiler.visitAnnotation(compiler, "ChooseCompiler-Item");

			LabelInfo endLabel = method.newLabel("endChoose");

			bool needElseEmpty = true;
			for (int i = 0; i < choose.size(); i++)
			{
				Expression condition = choose.getCondition(i);
                LabelInfo nextLabel = null;
                if (i == choose.size() - 1 && Literal.hasEffectiveBooleanValue(condition, true))
				{
					// we're now compiling the last choice
					// no condition
					needElseEmpty = false; // there will be a final else
                }
                else
                {
                    nextLabel = method.newLabel("notTrue" + i);
                    compiler.compileToBoolean(condition);
                    gen.ifFalse(nextLabel);
                }
                compiler.compileToItem(choose.getAction(i));
				// The goto is left out only for a last branch with no test. For example, with two
				// branches where the second is literal true, at i = 1 the action ends right where
				// endLabel is placed, so the jump is not needed.
				if (!(i == choose.size() - 1 && !needElseEmpty))
				{
					// only need a goto if there's more code coming afterwards
					gen.goTo(endLabel);
				}
				if (!(nextLabel == null))
				{
					method.placeLabel(nextLabel);
				}
			}
			if (needElseEmpty)
			{
				// Null is the item form's empty result when no condition held.
				gen.pushNull();
			}
			method.placeLabel(endLabel);
		}

		/// <summary>
		/// Each action is compiled to a boolean, and if no condition holds the result is false.
		/// </summary>
		public override void compileToBoolean(CompilerService compiler, Expression expression)
		{
			Choose choose = (Choose) expression;
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			ExpressionCompiler.visitAnnotation(compiler, "ChooseCompiler-Boolean");

			LabelInfo endLabel = method.newLabel("endChoose");

			bool needElseEmpty = true;
			for (int i = 0; i < choose.size(); i++)
			{
				Expression condition = choose.getCondition(i);
				LabelInfo nextLabel = null;
                if (i == choose.size() - 1 && Literal.hasEffectiveBooleanValue(condition, true))
                {
                    // no condition
                    needElseEmpty = false; // there will be a final else
                }
                else
                {
                    nextLabel = method.newLabel("notTrue" + i);
                    compiler.compileToBoolean(condition);
                    gen.ifZCmp(IFEQ, nextLabel.label());
                }
                compiler.compileToBoolean(choose.getAction(i));
				gen.goTo(endLabel);
				if (!(nextLabel == null))
				{
					method.placeLabel(nextLabel);
				}
			}
			if (needElseEmpty)
			{
				gen.push(false);
			}
			method.placeLabel(endLabel);
		}

		/// <summary>
		/// Each action is compiled to the required primitive class with the same onEmpty handler.
		/// That handler also supplies the value when no branch is chosen.
		/// </summary>
		public override void compileToPrimitive(CompilerService compiler, Expression expression, java.lang.Class requiredClass, OnEmpty onEmpty)
		{
			Choose choose = (Choose) expression;
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			ExpressionCompiler.visitAnnotation(compiler, "ChooseCompiler-Boolean");

			LabelInfo endLabel = method.newLabel("endChoose");

			bool needElseEmpty = true;
			for (int i = 0; i < choose.size(); i++)
			{
				Expression condition = choose.getCondition(i);
				LabelInfo nextLabel = null;
                if (i == choose.size() - 1 && Literal.hasEffectiveBooleanValue(condition, true))
                {
					// no condition
					needElseEmpty = false; // there will be a final else
                }
                else
                {
                    nextLabel = method.newLabel("notTrue" + i);
                    compiler.compileToBoolean(condition);
                    gen.ifZCmp(IFEQ, nextLabel.label());
                }
                compiler.compileToPrimitive(choose.getAction(i), requiredClass, onEmpty);
                gen.goTo(endLabel);
				if (!(nextLabel == null))
				{
					method.placeLabel(nextLabel);
				}
			}
			if (needElseEmpty)
			{
				// The caller's onEmpty decides what code runs when no condition held, just as it
				// does for an empty action.
				onEmpty.generate(gen);
			}
			method.placeLabel(endLabel);
		}

		/// <summary>
		/// Push actions leave nothing on the stack, so no fallback is needed when every condition
		/// is false. That is why no needElseEmpty flag is kept here.
		/// </summary>
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Choose choose = (Choose) expression;
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo method = compiler.getCurrentMethod();
			ExpressionCompiler.visitAnnotation(compiler, "ChooseCompiler-Push");

			LabelInfo endLabel = method.newLabel("endChoose");

			for (int i = 0; i < choose.size(); i++)
			{
				Expression condition = choose.getCondition(i);
				LabelInfo nextLabel = null;
				if (i == choose.size() - 1 && Literal.hasEffectiveBooleanValue(condition, true))
				{
					// no condition
				}
                else
                {
                    nextLabel = method.newLabel("notTrue" + i);
                    compiler.compileToBoolean(condition);
                    gen.ifZCmp(IFEQ, nextLabel.label());
                }
                compiler.compileToPush(choose.getAction(i));
				gen.goTo(endLabel);
				if (!(nextLabel == null))
				{
					method.placeLabel(nextLabel);
				}
			}
			method.placeLabel(endLabel);
		}
	}

}
