/*
 * Generates JVM bytecode for an XPath for-expression, choosing one of three shapes from the
 * cardinalities of its input sequence and its action. When the sequence holds at most one item,
 * that item is bound to the variable slot inline and the action's iterator is produced, or an
 * empty iterator if there is no item. Otherwise a helper class is generated and cached per
 * expression. At run time an instance of it is created, given the dynamic context, and wrapped in
 * a MappingIterator when the action may yield many items, or in an ItemMappingIterator when it
 * cannot. compileToPush emits an inline loop instead.
 */
namespace com.weldelia.ee.bytecode
{
	using Generator = com.weldelia.ee.bytecode.util.Generator;
	using ClassWriter = com.weldelia.objectweb.asm.ClassWriter;
	using ClassVisitor = com.weldelia.objectweb.asm.ClassVisitor;
	using Type = com.weldelia.objectweb.asm.Type;
	using Method = com.weldelia.objectweb.asm.commons.Method;

	using ForExpression = net.sf.saxon.expr.ForExpression;
	using ForSequenceMappingAction = com.weldelia.ee.bytecode.map.ForSequenceMappingAction;
	using ItemMappingFunction = net.sf.saxon.expr.ItemMappingFunction;
	using MappingFunction = net.sf.saxon.expr.MappingFunction;
	using MappingIterator = net.sf.saxon.expr.MappingIterator;
	using EmptyIterator = net.sf.saxon.tree.iter.EmptyIterator;
	using Expression = net.sf.saxon.expr.Expression;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using CannotCompileException = com.weldelia.ee.bytecode.util.CannotCompileException;
	using CompilerService = com.weldelia.ee.bytecode.util.CompilerService;
	using GeneratedMethodInfo = com.weldelia.ee.bytecode.util.GeneratedMethodInfo;
	using LabelInfo = com.weldelia.ee.bytecode.util.LabelInfo;
	using ForItemMappingAction = com.weldelia.ee.bytecode.map.ForItemMappingAction;

	/// 
	/// Compiler for ForExpression - iterating over a sequence
	/// 
	public class ForExpressionCompiler : ToIteratorCompiler
	{

		/// 
		/// Compile the action part of a ForExpression into a mapping class. This takes the form:
		/// Iterator map(Item) {
		///   context.setLocalVariable(slot, ...); 
		///   return expression.iterate( );
		/// }
		/// 
		public static java.lang.Class generateSequenceMappingAction(CompilerService compiler, ForExpression expression, Expression action, int slotNumber)
		{
			// The class limit is checked before any class-writing work starts.
			compiler.checkMaxClassesLimit();
			ClassWriter cw = new ClassWriter(compiler.getFlags());
			string className = "gen_ForSequenceMappingAction_line" + expression.getLocation().getLineNumber() + "_" + CompilerService.getUniqueNumber();
			ClassVisitor classVisitor = compiler.makeAnnotatedTraceClassVisitor(cw, className);
			classVisitor.visitSource(expression.getLocation().getSystemId(), null);
			// ASM's visit takes the class-file version and access flags first, and the superclass
			// as an internal name with slashes; no interfaces are declared.
			classVisitor.visit(49, 1, className, null, typeof(ForSequenceMappingAction).FullName.Replace('.', '/'), new string[0]);
			compiler.pushNewClassInfo(className, ikvm.@internal.ClassLiteral<ForSequenceMappingAction>.Value, cw);
			Method constMethod = Method.getMethod("void <init> ()");
			// The public no-argument constructor only calls the superclass one; it is required
			// because compileToIterator creates instances through Class.newInstance.
			Generator gen = new Generator(1, constMethod, false, classVisitor);
			gen.loadThis();
			gen.invokeConstructor(Type.getType(ikvm.@internal.ClassLiteral<ForSequenceMappingAction>.Value), constMethod);
			gen.returnValue();
			gen.endMethod();

			//map(Item) { return expression.iterator(context); }
			Method method2 = Method.getMethod("net.sf.saxon.om.SequenceIterator map(net.sf.saxon.om.Item)");
			gen = new Generator(1, method2, true, classVisitor);
			// This local holds the context for the body of map, and it is registered with
			// pushNewMethodInfo so compiled action code reads the context from it.
			int contextL = gen.newLocal(ikvm.@internal.ClassLiteral<XPathContext>.Value);
			compiler.pushNewMethodInfo(gen, false, contextL, -1);
			ExpressionCompiler.visitLineNumber(compiler, gen, expression);
			gen.loadThis();
			// Reads the inherited context field, which compileToIterator sets through setContext
			// before iteration; the value is handed to initNewMethod, and the body then reads it
			// from contextL.
			gen.getField(Type.getType(ikvm.@internal.ClassLiteral<ForSequenceMappingAction>.Value), "context", Type.getType(ikvm.@internal.ClassLiteral<XPathContext>.Value));
			compiler.initNewMethod(gen, false);
			// Emits context.setLocalVariable(slot, item), binding the mapped item to the
			// for-variable's slot; this must come before the action code so its variable
			// references see the current item.
			gen.loadLocal(contextL);
			gen.push(slotNumber);
			gen.loadArg(0);
			gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<XPathContext>.Value, "setLocalVariable", new java.lang.Class[] { java.lang.Integer.TYPE, ikvm.@internal.ClassLiteral<net.sf.saxon.om.Sequence>.Value });
			// The action's iterator is left on the stack and becomes map's return value.
			compiler.compileToIterator(action);
			gen.returnValue();
			gen.endMethod();

			// Pops the method info pushed above so the enclosing method becomes current again.
			compiler.popCurrentMethodInfo();

			classVisitor.visitEnd();
			// The bytecode is verified before makeClass loads it; the label names the expression's
			// source line in any report.
			ExpressionCompiler.verify(cw, "For expression at line " + expression.getLocation().getLineNumber(), compiler.isDebugByteCode());
			return compiler.makeClass(cw, className);
		}

		/// 
		/// Compile the action part of a ForExpression into a mapping class. This takes the form:
		/// Item mapItem(Item item) {
		///   context.setLocalVariable(slot, ...); 
		///   return expression.evaluateItem( );
		/// }
		/// We know that the action is single-valued (cardinality ONE or ZERO_OR_ONE)
		/// We know the item argument is not NULL
		/// 
		private java.lang.Class generateItemMappingAction(CompilerService compiler, ForExpression expression, Expression action, int slotNumber)
		{
			compiler.checkMaxClassesLimit();
			ClassWriter cw = new ClassWriter(compiler.getFlags());
			int lineNumber = expression.getLocation().getLineNumber();
			// A line number that is not positive becomes 0 in the name, e.g. -1 gives
			// gen_ForItemMappingAction_line0_<n>.
			string className = "gen_ForItemMappingAction_line" + (lineNumber > 0 ? lineNumber : 0) + "_" + CompilerService.getUniqueNumber();
			ClassVisitor classVisitor = compiler.makeAnnotatedTraceClassVisitor(cw, className);
			classVisitor.visitSource(expression.getLocation().getSystemId(), null);
			classVisitor.visit(49, 1, className, null, typeof(ForItemMappingAction).FullName.Replace('.', '/'), new string[0]);
			compiler.pushNewClassInfo(className, ikvm.@internal.ClassLiteral<ForItemMappingAction>.Value, cw);
			Method constMethod = Method.getMethod("void <init> ()");
			Generator gen = new Generator(1, constMethod, false, classVisitor);
			gen.loadThis();
			gen.invokeConstructor(Type.getType(ikvm.@internal.ClassLiteral<ForItemMappingAction>.Value), constMethod);
			gen.returnValue();
			gen.endMethod();
			Method method = Method.getMethod("net.sf.saxon.om.Item mapItem(net.sf.saxon.om.Item)");
			gen = new Generator(1, method, true, classVisitor);
			int contextL = gen.newLocal(ikvm.@internal.ClassLiteral<XPathContext>.Value);
			compiler.pushNewMethodInfo(gen, false, contextL, -1);
			GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();

			ExpressionCompiler.visitLineNumber(compiler, gen, expression);
			// If the item argument is null, a message is emitted; both paths meet at the label and
			// continue.
			LabelInfo l = methodInfo.newLabel("itemNotNull");
			gen.loadArg(0);
			gen.ifNonNull(l.label());
			gen.showMessage(compiler, "Item is null");
			methodInfo.placeLabel(l);
			gen.showObjectVariable(compiler, "itemArg", 0);

			gen.loadThis();
			gen.getField(Type.getType(ikvm.@internal.ClassLiteral<ForItemMappingAction>.Value), "context", Type.getType(ikvm.@internal.ClassLiteral<XPathContext>.Value));
			// As in generateSequenceMappingAction, the context field value goes to initNewMethod
			// and is then read from contextL.
			compiler.initNewMethod(gen, false);
			gen.loadLocal(contextL);
			gen.push(slotNumber);
			gen.loadArg(0);
			gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<XPathContext>.Value, "setLocalVariable", new java.lang.Class[] { java.lang.Integer.TYPE, ikvm.@internal.ClassLiteral<net.sf.saxon.om.Sequence>.Value });

			// The action is single-valued, so its one item result is what mapItem returns.
			compiler.compileToItem(action);
			gen.showMessage(compiler, "Returning");
			gen.returnValue();

			gen.endMethod();
			compiler.popCurrentMethodInfo();
			classVisitor.visitEnd();
			ExpressionCompiler.verify(cw, "For expression at line " + expression.getLocation().getLineNumber(), compiler.isDebugByteCode());
			return compiler.makeClass(cw, className);

		}

		/// <summary>
		/// Emits an inline loop over the sequence with no helper class: each item is bound to the
		/// slot, then the action is pushed for it.
		/// </summary>
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Expression sequence = ((ForExpression) expression).getSequence();
			Expression action = ((ForExpression) expression).getAction();
			int slotNumber = ((ForExpression) expression).getLocalSlotNumber();

			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();

			ExpressionCompiler.visitAnnotation(compiler, "ForExpression-push");
			compiler.compileToIterator(sequence); // iterator over the "in" part

			// The iterator needs a local because the stack is used within each pass; the slot is
			// released once the loop is done.
			int iter = methodInfo.allocateLocal(ikvm.@internal.ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value);
			gen.storeLocal(iter); // use temporary slot - There is no danger this might also be rendered obsolete in the loop
			LabelInfo doneLabel = methodInfo.newLabel("doneFor");
			// The loop label sits before next(), so each jump back fetches the next item.
			LabelInfo loopLabel = methodInfo.placeNewLabel("loopFor");
			gen.loadLocal(iter); // ..local(0)
			gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, "next", new java.lang.Class[0]);
			// dup lets ifNull consume one copy; on exit the leftover null is popped after
			// doneLabel.
			gen.dup();
			gen.ifNull(doneLabel.label()); // branch out when run out of items
			// Stack goes item → item,context → context,item → context,item,slot →
			// context,slot,item, matching setLocalVariable(int, Sequence).
			compiler.generateGetContext(); //local(2)
			gen.swap(); // local(2);iterator
			gen.push(slotNumber); // local(2);iterator;index
			gen.swap(); // ..;value;index
			gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<XPathContext>.Value, "setLocalVariable", new java.lang.Class[] { java.lang.Integer.TYPE, ikvm.@internal.ClassLiteral<net.sf.saxon.om.Sequence>.Value }); // ..
			compiler.compileToPush(action); // ...;action
			gen.goTo(loopLabel); // ...;action;  discard action -  back to top of loop
			methodInfo.placeLabel(doneLabel);
			// Discards the null returned by the final next() call.
			gen.pop(); // ..;action
			methodInfo.releaseLocal(iter);
		}

		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			Expression sequence = ((ForExpression) expression).getSequence();
			Expression action = ((ForExpression) expression).getAction();

			ExpressionCompiler.visitAnnotation(compiler, "Forexpression-itr");

			Generator gen = compiler.getCurrentGenerator();
			GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();
			int slotNumber = ((ForExpression) expression).getLocalSlotNumber();

			// The sequence yields at most one item, so no mapping class is needed.
			if (!net.sf.saxon.value.Cardinality.allowsMany(sequence.getCardinality()))
			{
				//let $x := sequence ... -> evaluate action after binding variable $x to result of sequence
				compiler.compileToItem(sequence);
				// The duplicate is consumed by the null test; the original is either bound or
				// popped.
				gen.dup();
				LabelInfo nullLabel = methodInfo.newLabel("nullLabel");
				LabelInfo endLabel = methodInfo.newLabel("endLabel");
				// A null item means the sequence was empty, so the whole expression yields an
				// empty iterator.
				gen.ifNull(nullLabel.label());
				// Same shuffle as in compileToPush: context,slot,item for setLocalVariable.
				compiler.generateGetContext();
				gen.swap();
				int index = ((ForExpression) expression).getLocalSlotNumber();
				gen.push(index);
				gen.swap();
				gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<XPathContext>.Value, "setLocalVariable", new java.lang.Class[] { java.lang.Integer.TYPE, ikvm.@internal.ClassLiteral<net.sf.saxon.om.Sequence>.Value });
				compiler.compileToIterator(action);
				// Skips the empty-iterator path once the action's iterator is on the stack.
				gen.goTo(endLabel);
				methodInfo.placeLabel(nullLabel);
				gen.pop();
				// Pushes the shared empty iterator as a static constant in place of the popped
				// null.
				ExpressionCompiler.allocateStatic(compiler, EmptyIterator.emptyIterator());
				methodInfo.placeLabel(endLabel);
			}
			else if (net.sf.saxon.value.Cardinality.allowsMany(action.getCardinality()))
			{

				//we know that both sequence and action are OPTIONAL_MANY or ONE_OR_MORE  (sequence is at least optional because of the previous case)
				// -> create a MappingClosure (really a Mapping Iterator, sigh...) over the underlying sequence with the MappingAction to bind the variable and process the action
				gen.newInstance(ikvm.@internal.ClassLiteral<MappingIterator>.Value);
				// Stack for the MappingIterator constructor: new instance, its copy, then the
				// sequence iterator and the mapping function.
				gen.dup();
				compiler.compileToIterator(sequence);
				// The generated class is cached per expression, so compiling the same expression
				// again reuses it rather than generating another class.
				java.lang.Class technicalAction = compiler.getCompiledClass(expression);
				if (technicalAction == null)
				{
					technicalAction = generateSequenceMappingAction(compiler, (ForExpression) expression, action, slotNumber);
					compiler.setCompiledClass(expression, technicalAction);
				}
				// The class object is pushed as a static; a new instance is created from it each
				// time this code runs.
				ExpressionCompiler.allocateStatic(compiler, technicalAction);
				gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<java.lang.Class>.Value, "newInstance", new java.lang.Class[0]);
				gen.checkClass(ikvm.@internal.ClassLiteral<ForSequenceMappingAction>.Value);
				// dup lets setContext consume one reference while the other stays as the
				// constructor's MappingFunction argument.
				gen.dup();
				compiler.generateGetContext();
				gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<ForSequenceMappingAction>.Value, "setContext", new java.lang.Class[] { ikvm.@internal.ClassLiteral<XPathContext>.Value }); // ..
				gen.invokeConstructor(ikvm.@internal.ClassLiteral<MappingIterator>.Value, new java.lang.Class[] { ikvm.@internal.ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, ikvm.@internal.ClassLiteral<MappingFunction>.Value });
			}
			else
			{
				//we know that action is at most-ONE and sequence is not at most ONE: variable to bind is definitely MANY

				gen.newInstance(ikvm.@internal.ClassLiteral<net.sf.saxon.expr.ItemMappingIterator>.Value);
				gen.dup();
				compiler.compileToIterator(sequence); // ..;seq
				// Cached per expression just as in the MappingIterator branch.
				java.lang.Class technicalAction = compiler.getCompiledClass(expression);
				if (technicalAction == null)
				{
					technicalAction = generateItemMappingAction(compiler, (ForExpression) expression, action, slotNumber);
					compiler.setCompiledClass(expression, technicalAction);
				}
				ExpressionCompiler.allocateStatic(compiler, technicalAction);
				gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<java.lang.Class>.Value, "newInstance", new java.lang.Class[0]);
				gen.checkClass(ikvm.@internal.ClassLiteral<ForItemMappingAction>.Value);
				// dup lets setContext consume one reference while the other stays as the
				// ItemMappingFunction argument.
				gen.dup();
				compiler.generateGetContext();
				gen.invokeInstanceMethod(ikvm.@internal.ClassLiteral<ForItemMappingAction>.Value, "setContext", new java.lang.Class[] { ikvm.@internal.ClassLiteral<XPathContext>.Value }); // ..
				// True when the action cannot be empty: exactly-one gives allowsZero false,
				// pushing true; zero-or-one pushes false.
				gen.push(!net.sf.saxon.value.Cardinality.allowsZero(action.getCardinality())); //we know action is either at most ONE or exactly ONE (checked above!)
				gen.invokeConstructor(ikvm.@internal.ClassLiteral<net.sf.saxon.expr.ItemMappingIterator>.Value, new java.lang.Class[] { ikvm.@internal.ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, ikvm.@internal.ClassLiteral<ItemMappingFunction>.Value, java.lang.Boolean.TYPE });
			}
		}
	}

}
