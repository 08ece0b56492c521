/*
 * Generates bytecode for a Block, whose result is its child expressions' results in order. Push
 * mode compiles each child in turn. Iterator mode returns an empty iterator for no children and
 * delegates for one child. For two or more children it builds a CompiledBlockIterator subclass
 * once per expression and caches it in the compiler. That class's next() keeps a state index and
 * an optional current child iterator in fields, and a nested CaseGenerator emits one switch case
 * per child. Compile failures inside cases are collected and the first is rethrown after the
 * switch is emitted.
 */
namespace com.weldelia.ee.bytecode
{
	
	using Block = net.sf.saxon.expr.instruct.Block;
	using Expression = net.sf.saxon.expr.Expression;
	using Operand = net.sf.saxon.expr.Operand;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Item = net.sf.saxon.om.Item;
    using SequenceIterator = net.sf.saxon.om.SequenceIterator;

    using Cardinality = net.sf.saxon.value.Cardinality;
	using EmptyIterator = net.sf.saxon.tree.iter.EmptyIterator;

	using CompiledBlockIterator = com.weldelia.ee.bytecode.iter.CompiledBlockIterator;
	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;
	using ClassVisitor = com.weldelia.objectweb.asm.ClassVisitor;
	using ClassWriter = com.weldelia.objectweb.asm.ClassWriter;
	using Label = com.weldelia.objectweb.asm.Label;
	using Type = com.weldelia.objectweb.asm.Type;
	using Method = com.weldelia.objectweb.asm.commons.Method;
	using TableSwitchGenerator = com.weldelia.objectweb.asm.commons.TableSwitchGenerator;

	/// <summary>
	/// Compiler for the Block instruction.
	/// </summary>
	public class BlockCompiler:ToIteratorCompiler
	{

		public BlockCompiler()
		{
		}

		/// <summary>
		/// Builds and loads a new iterator class for one block. The class is registered with
		/// pushNewClassInfo before its methods are generated, so child code is emitted into it, and
		/// it is verified before makeClass loads it.
		/// </summary>
		private java.lang.Class generateBlockIterator(CompilerService compiler, Expression expression)
		{
			compiler.checkMaxClassesLimit();

			ClassWriter cw = new ClassWriter(compiler.getFlags());
			
			// The counter keeps class names distinct when several blocks are compiled, for example
			// gen_CompiledBlockIterator_7.
			string className = "gen_CompiledBlockIterator_" + CompilerService.getUniqueNumber();
			
			ClassVisitor cv = compiler.makeAnnotatedTraceClassVisitor(cw, className);
			// The stylesheet's system id is recorded as the class's source file, so stack traces
			// point at the stylesheet.
			cv.visitSource(expression.getLocation().getSystemId(), null);

			cv.visit(AsmOpCodes.V1_5, AsmOpCodes.ACC_PUBLIC, className, null, "com/weldelia/ee/bytecode/iter/CompiledBlockIterator", new string[0]);

			compiler.pushNewClassInfo(className, typeof(CompiledBlockIterator), cw);

			// The constructor only chains to the base no-argument constructor; the context is
			// supplied later through setContext.
			makeInitMethod(cv);

			makeNextMethod(compiler, expression, cv);

			cv.visitEnd();

            ExpressionCompiler.verify(cw, "BlockIterator at line " + expression.getLocation().getLineNumber(), compiler.isDebugByteCode());

            return compiler.makeClass(cw,className);
		}

		private void makeInitMethod(ClassVisitor cv) {
			Method m = Method.getMethod("void <init> ()");
			Generator ig = new Generator(AsmOpCodes.ACC_PUBLIC, m, false, cv);

			ig.loadThis();
			ig.invokeConstructor(Type.getType(typeof(CompiledBlockIterator)), m);
			ig.returnValue();
			ig.endMethod();
		}

		/// <summary>
		/// Make the "next" method in the Iterator
		/// </summary>
		/// <param name="compiler"> the compiler </param>
		/// <param name="expression"> the block expression </param>
		/// <param name="cv"> the Class Visitor </param>
		/// <exception cref="com.weldelia.ee.bytecode.util.CannotCompileException"> </exception>
		private void makeNextMethod(CompilerService compiler, Expression expression, ClassVisitor cv)
		{

			// The generated next() returns the next item of the concatenated child sequences, or
			// null once every child is exhausted.
			Operand[] children = ((Block)expression).getOperanda();
			Method method = Method.getMethod("net.sf.saxon.om.Item next()");

			ExpressionCompiler.visitAnnotation(compiler, "BlockCompiler - next");

			Generator gen = new Generator(AsmOpCodes.ACC_PUBLIC, method, true, cv);
			
			// This local is passed to pushNewMethodInfo as the method's context slot, and itemVar
			// carries the result to the single return at endBlock.
			int contextOffsetCurrent = gen.newLocal(Type.getType(typeof(XPathContext)));
            int itemVar = gen.newLocal(typeof(Item));
            compiler.pushNewMethodInfo(gen, false, contextOffsetCurrent, -1);

            ExpressionCompiler.visitLineNumber(compiler, gen, expression);
			
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();

			// Leaves this.context on the stack for initNewMethod.
			gen.loadThis();
			gen.getField(Type.getType(typeof(CompiledBlockIterator)), "context", Type.getType(typeof(net.sf.saxon.expr.XPathContext)));
			compiler.initNewMethod(gen, true);

			// standard next() code
			gen.pushNull();
			gen.storeLocal(itemVar);

			LabelInfo endBlock = currentMethod.newLabel("endBlock");
			LabelInfo next = currentMethod.newLabel("next");
			LabelInfo nonNullItem = currentMethod.newLabel("nonNullItem");
			LabelInfo nonNullItr = currentMethod.newLabel("nonNullItr");
			LabelInfo loopLabel = currentMethod.placeNewLabel("loop");

			// First drain the current child iterator, if there is one; a null field means the
			// switch must pick the next child.
			gen.loadThis();
			gen.getField(Type.getType(typeof(CompiledBlockIterator)), "currentIterator", Type.getType(typeof(SequenceIterator)));
			gen.dup();
			gen.ifNonNull(nonNullItr.label());
			gen.pop();
			gen.goTo(next);

			currentMethod.placeLabel(nonNullItr);

			// A non-null item is returned at once. A null item means that child's sequence has
			// ended, so the field is cleared and control goes to the switch to advance.
			gen.invokeInstanceMethod(typeof(SequenceIterator), "next", new java.lang.Class[0]);
			gen.dup();
			gen.storeLocal(itemVar);
			gen.ifNonNull(nonNullItem.label());
			gen.loadThis();
			gen.pushNull();
			gen.putField(Type.getType(typeof(CompiledBlockIterator)), "currentIterator", Type.getType(typeof(SequenceIterator)));
			gen.goTo(next);
			currentMethod.placeLabel(nonNullItem);
			gen.goTo(endBlock);
			currentMethod.placeLabel(next);

			// Cases record CannotCompileException here instead of throwing, because they run
			// inside tableSwitch; the first one is rethrown once the switch is complete.
			java.util.ArrayList failures = new java.util.ArrayList();

			CaseGenerator p = new CaseGenerator(this, compiler, children, gen, itemVar, failures, loopLabel, next);


			// Keys run from 0 to children.Length, and the last key is the end-of-sequence case.
			// For three children the keys are 0,1,2,3, and state 3 yields null.
			int[] positions = new int[children.Length+1];
			for(int i = 0; i < children.Length+1; i++) {
				positions[i] = i;
			}

			// The state field holds the index of the next child not yet started.
			gen.loadThis();
			gen.getField(Type.getType(typeof(CompiledBlockIterator)), "state", Type.getType(typeof(int)));
			gen.tableSwitch(positions, p);


			if (!failures.isEmpty()) {
				throw (CannotCompileException) failures.get(0);
			}
	
			currentMethod.placeLabel(endBlock);

			gen.loadLocal(itemVar);
			gen.returnValue();

            // Errors from endMethod are written to standard error and not rethrown, so
            // popCurrentMethodInfo still runs.
            try {
                gen.endMethod();
            }
            catch (System.Exception e) {
                System.Console.Error.WriteLine(e.ToString());
                System.Console.Error.WriteLine("*** end method failed");
            }

            compiler.popCurrentMethodInfo();
		}

		/// <summary>
		/// Push mode needs no state: each child's code is emitted in order, so its output appears
		/// in block order.
		/// </summary>
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Operand[] children = ((Block)expression).getOperanda();
			ExpressionCompiler.visitAnnotation(compiler, "BlockCompiler-Push");
			foreach (Operand child in children)
			{
				compiler.compileToPush(child.getChildExpression());
			}
		}

		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			Operand[] children = ((Block)expression).getOperanda();
			ExpressionCompiler.visitAnnotation(compiler, "BlockCompiler-Itr");
			// With no children the result is the shared empty iterator; a single child needs no
			// wrapper, because its own iterator already gives the block's result.
			if (children.Length == 0)
			{
				gen.invokeStaticMethod(typeof(EmptyIterator), "getInstance", new java.lang.Class[0]);
			}
			else if (children.Length == 1)
			{
				compiler.compileToIterator(children[0].getChildExpression());
			}
			else
			{
				ExpressionCompiler.visitLineNumber(compiler, gen, expression);
				// The generated class is cached per expression, so compiling the same block again
				// reuses it.
				java.lang.Class compiledClass = compiler.getCompiledClass(expression);
				if (compiledClass == null)
				{
					compiledClass = generateBlockIterator(compiler, expression);
					compiler.setCompiledClass(expression, compiledClass);
				}
				// The Class loaded by allocateStatic is instantiated reflectively at run time, so
				// each evaluation gets its own state and currentIterator.
				ExpressionCompiler.allocateStatic(compiler, compiledClass);
				gen.invokeInstanceMethod(typeof(java.lang.Class), "newInstance", new java.lang.Class[0]);
				// The instance is kept in a local so it can receive the current context and then
				// be left on the stack, cast to CompiledBlockIterator, as the result.
				int iteratorVar = currentMethod.allocateLocal(typeof(CompiledBlockIterator));
				gen.storeLocal(iteratorVar);
				gen.loadLocal(iteratorVar);
				gen.checkClass(typeof(CompiledBlockIterator));
				compiler.generateGetContext();
				gen.invokeInstanceMethod(typeof(CompiledBlockIterator), "setContext", new java.lang.Class[] { typeof(XPathContext) });
				gen.loadLocal(iteratorVar);
				gen.checkClass(typeof(CompiledBlockIterator));
			}
		}

        /// <summary>
        /// This object is used for generating a switch statement. The code for the ith sub-expression is generated in
        /// generateCase; the case one past the last sub-expression yields a null item.
        /// </summary>
        internal sealed class CaseGenerator : java.lang.Object, TableSwitchGenerator
        {
            /// <summary>
            /// Holds what each case needs: the generator of next(), the item local, the failure
            /// list, and the loop and next labels.
            /// </summary>
            internal CaseGenerator(BlockCompiler _outerInstance, CompilerService compiler, Operand[] children, Generator gen, int itemVar, java.util.List failures, LabelInfo loopLabel, LabelInfo next)
            {
				this._outerInstance = _outerInstance;
				this.compiler = compiler;
				this.children = children;
				this.gen = gen;
				this.itemVar = itemVar;
				this.failures = failures;
				this.loopLabel = loopLabel;
				this.next = next;
			}


			/// <summary>
			/// Called by tableSwitch once per key; caseStatement is the label after the switch,
			/// which leads straight to endBlock and the return of itemVar.
			/// </summary>
			public void generateCase(int a, Label caseStatement)
			{
                ExpressionCompiler.visitAnnotation(this.compiler, "BlockCompiler - caseStatement");
				if (a == this.children.Length)
				{
					ExpressionCompiler.visitAnnotation(this.compiler, "BlockCompiler - default");
					this.gen.pushNull();
					this.gen.storeLocal(this.itemVar);
					this.gen.goTo(caseStatement);
				}
				else
				{
					this.gen.loadThis();
					// State advances before the child is evaluated, so the next pass through the
					// switch starts at the following child; case 0, for example, sets state to 1.
					this.gen.push(a + 1);
					this.gen.putField(Type.getType(typeof(CompiledBlockIterator)), "state", Type.getType(typeof(int)));
					// A child that may yield several items becomes currentIterator, and control
					// returns to the loop, which draws that child's first item.
					if (Cardinality.allowsMany(this.children[a].getChildExpression().getCardinality()))
					{
						try
						{
                            ExpressionCompiler.visitAnnotation(this.compiler, "BlockCompiler - caseStatement" + a);
                            this.compiler.compileToIterator(this.children[a].getChildExpression());
						}
						catch (CannotCompileException ignore)
						{
                            // The failure is recorded and the case is left; makeNextMethod
                            // rethrows it after the switch.
                            this.failures.add(ignore);
							return;
						}
						this.gen.loadThis();
						// The swap puts this below the iterator, giving putField the receiver and
						// value in the order it takes them.
						this.gen.swap();
						this.gen.putField(Type.getType(typeof(CompiledBlockIterator)), "currentIterator", Type.getType(typeof(SequenceIterator)));
						this.gen.goTo(this.loopLabel);
					}
					else
					{
						try
						{
                            ExpressionCompiler.visitAnnotation(this.compiler, "BlockCompiler - caseStatement-asItem" + a);
                            this.compiler.compileToItem(this.children[a].getChildExpression());
						}
						catch (CannotCompileException ignore)
						{
                            this.failures.add(ignore);
							return;
						}
						// An optional single item may be null; control then returns to next, where
						// the switch sees the incremented state and moves on to the following
						// child.
						if (Cardinality.allowsZero(this.children[a].getChildExpression().getCardinality()))
						{
							this.gen.dup();
							this.gen.storeLocal(this.itemVar);
							this.gen.ifNull(this.next.label());
						}
						else
						{
							// The child's cardinality excludes empty, so the item is stored
							// without a null test.
							this.gen.storeLocal(this.itemVar);
						}
						this.gen.goTo(caseStatement);
					}
				}
			}
			/// <summary>
			/// Left empty, so a state outside the keys falls through to endBlock and returns
			/// itemVar, which is null on every path into the switch.
			/// </summary>
			public void generateDefault()
			{
			}

			internal CompilerService compiler;
			internal Operand[] children;
			internal Generator gen;
			internal int itemVar;
			internal java.util.List failures;
			internal LabelInfo loopLabel;
			internal LabelInfo next;
			internal BlockCompiler _outerInstance;
		}

	}

}
