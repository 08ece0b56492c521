/*
 * Generates Java bytecode for a let expression by evaluating the bound sequence, storing it in the
 * context's local variable at the let's slot, and then compiling the action in item, push or
 * iterator form. compileCommonExpr is the central dispatch: it picks code by evaluation mode, and
 * its branches leave the bound value on the operand stack for the caller to store. The three entry
 * points share one prologue. It reads the context's temporary output state and leaves it on the
 * stack, sets the state to 206 while the bound value is evaluated, and restores it afterwards.
 * makeClosure builds deferred-evaluation closures for the closure modes, and getEvaluationMode
 * supplies the mode, with a fallback when the let has no evaluator.
 */
using ikvm.@internal;
using com.weldelia.ee.bytecode.util;
using com.weldelia.objectweb.asm.commons;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
namespace com.weldelia.ee.bytecode{

  public class LetExpressionCompiler : com.weldelia.ee.bytecode.ToIteratorCompiler {
    
    // Compile the expression bound to a let variable according to its evaluation mode.
    // Common code used by compileToItem, compileToPush, compileToIterator.
    /// <exception cref="com.weldelia.ee.bytecode.util.CannotCompileException" />
    public static void  compileCommonExpr(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression exp, net.sf.saxon.expr.EvaluationMode evaluationMode, int refCount)
    {
      com.weldelia.ee.bytecode.util.Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();
      // A line number for the bound expression is recorded before any mode-specific code is
      // emitted.
      ExpressionCompiler.visitLineNumber(compiler, generator, exp);
      // Literal and variable modes are compiled straight to a sequence value, with no closure
      // wrapping.
      if (evaluationMode == EvaluationMode.EVALUATE_LITERAL || evaluationMode == EvaluationMode.EVALUATE_VARIABLE)
      {
        compiler.compileToSequence(exp);
      }
      else if (evaluationMode == EvaluationMode.MAKE_CLOSURE)
      {
        // refCount passes through unchanged. In makeClosure a count of 1 gives a plain Closure,
        // 10000 goes to Closure.make, and any other count gives a MemoClosure.
        makeClosure(compiler, exp, refCount, generator, methodInfo);
      }
      else if (evaluationMode == EvaluationMode.MAKE_MEMO_CLOSURE)
      {
        // A count of 1 is replaced by 10, so makeClosure builds a MemoClosure rather than a plain
        // Closure. For example, refCount 1 becomes 10 and gives a MemoClosure; refCount 3 stays 3;
        // refCount 10000 still goes to Closure.make.
        makeClosure(compiler, exp, (refCount != 1?refCount:10), generator, methodInfo);
      }
      else if (evaluationMode == EvaluationMode.LAZY_TAIL_EXPRESSION)
      {
        // The casts require a TailExpression whose base is a VariableReference; any other shape
        // throws InvalidCastException while compiling.
        net.sf.saxon.expr.TailExpression tail = (net.sf.saxon.expr.TailExpression) exp;
        net.sf.saxon.expr.VariableReference baseReference = (net.sf.saxon.expr.VariableReference) tail.getBaseExpression();
        // We assume the base is a ref to a variable holding a lazy list.
        // Start by evaluating the base variable
        compileCommonExpr(compiler, baseReference, net.sf.saxon.expr.EvaluationMode.EVALUATE_VARIABLE, refCount);
        // The value is duplicated and one copy is stored in localSlot. The remaining copy is
        // consumed by the first type test, and every later test reloads from the slot.
        generator.dup();
        int localSlot = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.om.Sequence>.Value);
        generator.storeLocal(localSlot);
        LabelInfo notMemoLabel = methodInfo.newLabel("notMemoLabel");
        LabelInfo notIntRangeLabel = methodInfo.newLabel("notIntRangeLabel");
        LabelInfo notGroundedLabel = methodInfo.newLabel("notGroundedLabel");
        LabelInfo endLabel = methodInfo.newLabel("end_LAZY_TAIL_Label");
        // If it's a memo closure, materialize it
        generator.ifNotInstance(ClassLiteral<net.sf.saxon.value.MemoClosure>.Value, notMemoLabel);
        generator.loadLocal(localSlot);
        // A memo closure is replaced in the slot by its materialized value, so the range and
        // grounded tests that follow see the underlying value rather than the closure.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.Sequence>.Value, "materialize", new java.lang.Class[0]);
        generator.storeLocal(localSlot);
        methodInfo.placeLabel(notMemoLabel);
        // Is the base an integer range?
        generator.loadLocal(localSlot);
        generator.ifNotInstance(ClassLiteral<net.sf.saxon.value.IntegerRange>.Value, notIntRangeLabel);
        generator.loadLocal(localSlot);
        generator.checkClass(ClassLiteral<net.sf.saxon.value.IntegerRange>.Value);
        generator.dup();
        // newStart is the range start plus the tail start minus 1. For the range 1 to 5 with tail
        // start 3, this gives 1 + 3 - 1 = 3.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.IntegerRange>.Value, "getStart", new java.lang.Class[0]);
        generator.push(tail.getStart() - 1L);
        generator.math(GeneratorAdapter.ADD, com.weldelia.objectweb.asm.Type.LONG_TYPE);
        int newStartSlot = methodInfo.allocateLocal(java.lang.Long.TYPE);
        generator.storeLocal(newStartSlot);
        // The duplicated range reference is consumed by getEnd, so the stack is empty once newEnd
        // is stored.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.IntegerRange>.Value, "getEnd", new java.lang.Class[0]);
        int newEndSlot = methodInfo.allocateLocal(java.lang.Long.TYPE);
        generator.storeLocal(newEndSlot);
        LabelInfo notNELabel = methodInfo.newLabel("notNELabel");
        generator.loadLocal(newStartSlot);
        generator.loadLocal(newEndSlot);
        // Equal bounds mean exactly one integer remains. For the range 1 to 5 with tail start 5,
        // newStart is 5, so the result is the single integer 5.
        generator.ifCmp(com.weldelia.objectweb.asm.Type.LONG_TYPE, com.weldelia.objectweb.asm.commons.GeneratorAdapter.NE, notNELabel.label());
        generator.loadLocal(newEndSlot);
        generator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.Int64Value>.Value, "makeIntegerValue", new java.lang.Class[]{java.lang.Long.TYPE});
        generator.goTo(endLabel);
        methodInfo.placeLabel(notNELabel);
        generator.loadLocal(newStartSlot);
        generator.loadLocal(newEndSlot);
        LabelInfo notGTLabel = methodInfo.newLabel("notGTLabel");
        // Jumps to build a new range when newStart < newEnd. Falling through means newStart >
        // newEnd: tail start 7 on the range 1 to 5 gives newStart 7, so the result is the empty
        // sequence.
        generator.ifCmp(com.weldelia.objectweb.asm.Type.LONG_TYPE, com.weldelia.objectweb.asm.commons.GeneratorAdapter.LT, notGTLabel.label());
        generator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.EmptySequence>.Value, "getInstance", new java.lang.Class[0]);
        generator.goTo(endLabel);
        methodInfo.placeLabel(notGTLabel);
        // A fresh IntegerRange(newStart, newEnd) is built. For the range 1 to 5 with tail start 3,
        // this is 3 to 5.
        generator.newInstance(ClassLiteral<net.sf.saxon.value.IntegerRange>.Value);
        generator.dup();
        generator.loadLocal(newStartSlot);
        generator.loadLocal(newEndSlot);
        generator.invokeConstructor(ClassLiteral<net.sf.saxon.value.IntegerRange>.Value, new java.lang.Class[]{java.lang.Long.TYPE, java.lang.Long.TYPE});
        generator.goTo(endLabel);
        // The two long slots are returned to the method's local allocator once the range code has
        // been emitted.
        methodInfo.releaseLocal(newStartSlot);
        methodInfo.releaseLocal(newEndSlot);
        generator.goTo(endLabel);
        methodInfo.placeLabel(notIntRangeLabel);
        generator.loadLocal(localSlot);
        generator.ifNotInstance(ClassLiteral<net.sf.saxon.om.GroundedValue>.Value, notGroundedLabel);
        generator.loadLocal(localSlot);
        generator.checkClass(ClassLiteral<net.sf.saxon.om.GroundedValue>.Value);
        generator.dup();
        // Computes a count of length - start + 1 items, beginning at zero-based offset start - 1.
        // For a grounded value of length 10 and tail start 3, this is subsequence(2, 8), the third
        // through tenth items.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.GroundedValue>.Value, "getLength", new java.lang.Class[0]);
        generator.push(tail.getStart());
        generator.math(GeneratorAdapter.SUB, com.weldelia.objectweb.asm.Type.INT_TYPE);
        generator.push(1);
        generator.math(GeneratorAdapter.ADD, com.weldelia.objectweb.asm.Type.INT_TYPE);
        generator.push(tail.getStart() - 1);
        // The swap puts the offset below the count, so the arguments reach subsequence in (offset,
        // count) order.
        generator.swap();
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.GroundedValue>.Value, "subsequence", new java.lang.Class[]{java.lang.Integer.TYPE, java.lang.Integer.TYPE});
        // reduce is applied to the subsequence before it becomes the branch's result.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.GroundedValue>.Value, "reduce", new java.lang.Class[0]);
        generator.goTo(endLabel);
        methodInfo.placeLabel(notGroundedLabel);
        // Reached when the value is neither a range nor a grounded value, so a closure over the
        // whole tail expression is made at run time. The annotation records refCount before the
        // 1-to-10 replacement below.
        ExpressionCompiler.visitAnnotation(compiler, "Closure, refCount:" + refCount);
        compiler.generateGetContext();
        // The configuration obtained from the context is held in localConfig and later serves as
        // the receiver of makeClosure.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getConfiguration", new java.lang.Class[0]);
        int localConfig = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.Configuration>.Value);
        generator.storeLocal(localConfig);
        // If compileToByteCode returns null, the tail expression has no compiled form, and the let
        // cannot be compiled.
        CompiledExpression compiledExpression = compiler.compileToByteCode(exp, "", 2);
        if (compiledExpression == null)
        {
          throw new com.weldelia.ee.bytecode.util.CannotCompileException(exp);
        }
        generator.loadLocal(localConfig);
        ExpressionCompiler.allocateStatic(compiler, compiledExpression);
        // As in MAKE_MEMO_CLOSURE, a count of 1 becomes 10, and other counts pass through
        // unchanged.
        refCount = refCount != 1?refCount:10;
        generator.push(refCount);
        compiler.generateGetContext();
        // makeClosure(expression, refCount, context) on the configuration leaves one value. It is
        // duplicated so the Closure test can consume a copy.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.Configuration>.Value, "makeClosure", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.Expression>.Value, java.lang.Integer.TYPE, ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
        generator.dup();
        generator.instanceOf(com.weldelia.objectweb.asm.Type.getType(ClassLiteral<net.sf.saxon.value.Closure>.Value));
        LabelInfo notclosure = methodInfo.newLabel("notclosure");
        // A result that is not a Closure stays on the stack unchanged and becomes the branch's
        // value.
        generator.ifFalse(notclosure);
        generator.showMessage(compiler, "created closure");
        // For a Closure, three things are installed before it is reloaded as the result: the
        // compiled expression, a new context made from the current one, and the saved context.
        generator.checkClass(ClassLiteral<net.sf.saxon.value.Closure>.Value);
        int localClosure = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.value.Closure>.Value);
        generator.storeLocal(localClosure);
        generator.loadLocal(localClosure);
        ExpressionCompiler.allocateStatic(compiler, compiledExpression);
        ExpressionCompiler.visitLineNumber(compiler, generator, exp);
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "setExpression", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.Expression>.Value});
        generator.loadLocal(localClosure);
        compiler.generateGetContext();
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "newContext", new java.lang.Class[0]);
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "setSavedXPathContext", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.XPathContextMajor>.Value});
        generator.loadLocal(localClosure);
        ExpressionCompiler.allocateStatic(compiler, compiledExpression);
        compiler.generateGetContext();
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "saveContext", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.Expression>.Value, ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
        generator.loadLocal(localClosure);
        // The range, grounded, closure and non-closure paths all arrive at endLabel with one value
        // on the stack.
        methodInfo.placeLabel(notclosure);
        methodInfo.placeLabel(endLabel);
        // Repair the stack
        generator.checkClass(ClassLiteral<net.sf.saxon.om.Sequence>.Value);
        // Finally, release the local variables we have used
        methodInfo.releaseLocal(localConfig);
        methodInfo.releaseLocal(localClosure);
        methodInfo.releaseLocal(localSlot);
      }
      else if (evaluationMode == EvaluationMode.MAKE_SINGLETON_CLOSURE)
      {
        // The singleton closure is constructed from the compiled expression and the current
        // context; refCount plays no part in this mode.
        CompiledExpression compiledExpression = compiler.compileToByteCode(exp, "", 2);
        if (compiledExpression == null)
        {
          throw new com.weldelia.ee.bytecode.util.CannotCompileException(exp);
        }
        generator.newInstance(com.weldelia.objectweb.asm.Type.getType(ClassLiteral<net.sf.saxon.value.SingletonClosure>.Value));
        generator.dup();
        ExpressionCompiler.allocateStatic(compiler, compiledExpression);
        compiler.generateGetContext();
        generator.invokeConstructor(ClassLiteral<net.sf.saxon.value.SingletonClosure>.Value, new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.Expression>.Value, ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
      }
      else if (evaluationMode == EvaluationMode.RETURN_EMPTY_SEQUENCE)
      {
        // In this mode the bound expression is never evaluated, and the empty sequence is bound
        // instead.
        generator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.EmptySequence>.Value, "getInstance", new java.lang.Class[0]);
        generator.checkClass(ClassLiteral<net.sf.saxon.om.Sequence>.Value);
      }
      else if (evaluationMode == EvaluationMode.EVALUATE_AND_MATERIALIZE_VARIABLE)
      {
        // If the value of the variable is a Closure, iterate over it and materialize the result.
        LabelInfo doneEval = methodInfo.newLabel("doneEvalMaterialize");
        // The variable's value is duplicated so the Closure test can consume one copy. A
        // non-closure value stays as the result, while a closure is replaced by the materialized
        // result of iterating it.
        VariableReferenceCompiler.genEvaluateVariable(compiler, generator, (net.sf.saxon.expr.VariableReference) exp);
        generator.dup();
        generator.ifNotInstance(ClassLiteral<net.sf.saxon.value.Closure>.Value, doneEval);
        generator.checkCast(com.weldelia.objectweb.asm.Type.getType(ClassLiteral<net.sf.saxon.value.Closure>.Value));
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "iterate", new java.lang.Class[0]);
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, "materialize", new java.lang.Class[0]);
        methodInfo.placeLabel(doneEval);
      }
      else if (evaluationMode == EvaluationMode.CALL_EVALUATE_OPTIONAL_ITEM)
      {
        ExpressionCompiler.visitLineNumber(compiler, generator, exp);
        // compileToItem can leave null for an empty result. Null is popped and replaced by the
        // empty sequence, so the bound value is never null here.
        compiler.compileToItem(exp);
        LabelInfo notNullLabel = methodInfo.newLabel("notNullLab");
        generator.dup();
        generator.ifNonNull(notNullLabel.label());
        generator.pop();
        generator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.EmptySequence>.Value, "getInstance", new java.lang.Class[0]);
        generator.checkClass(ClassLiteral<net.sf.saxon.om.Sequence>.Value);
        methodInfo.placeLabel(notNullLabel);
      }
      else if (evaluationMode == EvaluationMode.CALL_EVALUATE_SINGLE_ITEM)
      {
        ExpressionCompiler.visitLineNumber(compiler, generator, exp);
        // Unlike the optional-item mode, the item is left as produced, with no null check.
        compiler.compileToItem(exp);
      }
      else if (evaluationMode == EvaluationMode.UNDECIDED || evaluationMode == EvaluationMode.ITERATE_AND_MATERIALIZE)
      {
        // A refCount of exactly 10000 wraps the iterator through makeSearchableValue; any other
        // count materializes the iterator.
        if (refCount == 10000)
        {
          ExpressionCompiler.visitLineNumber(compiler, generator, exp);
          compiler.compileToIterator(exp);
          generator.invokeStaticMethod(ClassLiteral<com.weldelia.ee.optim.SearchableValue>.Value, "makeSearchableValue", new java.lang.Class[]{ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value});
        }
        else
        {
          ExpressionCompiler.visitLineNumber(compiler, generator, exp);
          compiler.compileToIterator(exp);
          generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, "materialize", new java.lang.Class[0]);
        }
      }
      else if (evaluationMode == EvaluationMode.PROCESS)
      {
        // The expression's output is pushed into a SequenceCollector, and the collected sequence
        // becomes the bound value.
        ToPushCompiler.compilePushToSequenceCollector(compiler, exp);
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.@event.SequenceCollector>.Value, "getSequence", new java.lang.Class[0]);
      }
      else if (evaluationMode == EvaluationMode.SHARED_APPEND_EXPRESSION)
      {
        // For a Block, each child is evaluated separately into a list, and the parts become one
        // Chain.
        if (exp is net.sf.saxon.expr.instruct.Block)
        {
          net.sf.saxon.expr.instruct.Block block = (net.sf.saxon.expr.instruct.Block) exp;
          Operand[] children = block.getOperanda();
          // After these steps the stack holds Chain, Chain, ArrayList. The list is presized to the
          // child count, for example 3 for a block of three children, and it stays on the stack
          // through the loop.
          generator.newInstance(ClassLiteral<net.sf.saxon.om.Chain>.Value);
          generator.dup();
          generator.newInstance(ClassLiteral<java.util.ArrayList>.Value);
          generator.dup();
          generator.push(children.Length);
          generator.invokeConstructor(ClassLiteral<java.util.ArrayList>.Value, new java.lang.Class[]{java.lang.Integer.TYPE});
          foreach (Operand operand in children)
          {
            net.sf.saxon.expr.Expression child = operand.getChildExpression();
            // A child that may yield several items is materialized from an iterator. The list is
            // duplicated so add consumes one copy, and add's boolean result is popped, leaving the
            // list for the next child.
            if (net.sf.saxon.value.Cardinality.allowsMany(child.getCardinality()))
            {
              generator.dup();
              compiler.compileToIterator(child);
              generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, "materialize", new java.lang.Class[0]);
              generator.invokeInstanceMethod(ClassLiteral<java.util.List>.Value, "add", new java.lang.Class[]{ClassLiteral<java.lang.Object>.Value});
              generator.pop();
            }
            else
            {
              generator.dup();
              compiler.compileToItem(child);
              // A child that allows zero items may give null from compileToItem. In that case both
              // the null and the duplicated list are popped, so nothing is added.
              if (net.sf.saxon.value.Cardinality.allowsZero(child.getCardinality()))
              {
                LabelInfo itemNull = methodInfo.newLabel("itemNull");
                LabelInfo itemDone = methodInfo.newLabel("itemDone");
                LabelInfo groundedLabel = methodInfo.newLabel("groundedLab");
                generator.dup();
                generator.ifNull(itemNull.label());
                generator.dup();
                // A GroundedValue item is added as it is; otherwise it is first wrapped in a
                // ZeroOrOne.
                generator.ifInstance(ClassLiteral<net.sf.saxon.om.GroundedValue>.Value, groundedLabel);
                generator.newInstance(ClassLiteral<net.sf.saxon.om.ZeroOrOne>.Value);
                // Starting from list, list, item, ZeroOrOne, dup2 and swap arrange the
                // ZeroOrOne(item) constructor call. The final swap and pop drop the raw item,
                // leaving list, list, ZeroOrOne for add.
                generator.dup2();
                generator.swap();
                generator.invokeConstructor(ClassLiteral<net.sf.saxon.om.ZeroOrOne>.Value, new java.lang.Class[]{ClassLiteral<net.sf.saxon.om.Item>.Value});
                generator.swap();
                generator.pop();
                methodInfo.placeLabel(groundedLabel);
                generator.invokeInstanceMethod(ClassLiteral<java.util.List>.Value, "add", new java.lang.Class[]{ClassLiteral<java.lang.Object>.Value});
                generator.pop();
                generator.goTo(itemDone.label());
                methodInfo.placeLabel(itemNull);
                generator.pop();
                generator.pop();
                methodInfo.placeLabel(itemDone);
              }
              else
              {
                // Same grounded-or-wrap logic as above, without the null test, because this
                // child's cardinality does not allow zero.
                generator.dup();
                LabelInfo groundedLabel = methodInfo.newLabel("groundedLab");
                generator.ifInstance(ClassLiteral<net.sf.saxon.om.GroundedValue>.Value, groundedLabel);
                generator.newInstance(ClassLiteral<net.sf.saxon.om.ZeroOrOne>.Value);
                generator.dup2();
                generator.swap();
                generator.invokeConstructor(ClassLiteral<net.sf.saxon.om.ZeroOrOne>.Value, new java.lang.Class[]{ClassLiteral<net.sf.saxon.om.Item>.Value});
                generator.swap();
                generator.pop();
                methodInfo.placeLabel(groundedLabel);
                generator.invokeInstanceMethod(ClassLiteral<java.util.List>.Value, "add", new java.lang.Class[]{ClassLiteral<java.lang.Object>.Value});
                generator.pop();
              }
            }
          }
          // The list left on the stack feeds the Chain constructor, which leaves a single Chain as
          // the bound value.
          generator.invokeConstructor(ClassLiteral<net.sf.saxon.om.Chain>.Value, new java.lang.Class[]{ClassLiteral<java.util.List>.Value});
        }
      }
      else if (evaluationMode == EvaluationMode.MAKE_INDEXED_VARIABLE)
      {
        // This mode builds a searchable value from the iterator whatever the refCount.
        compiler.compileToIterator(exp);
        generator.invokeStaticMethod(ClassLiteral<com.weldelia.ee.optim.SearchableValue>.Value, "makeSearchableValue", new java.lang.Class[]
          {
            ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value
          }
        );
      }
      else if (evaluationMode == EvaluationMode.STREAMING_ARGUMENT)
      {
        // When the posture is unknown or grounded, the value is evaluated eagerly into a
        // SequenceExtent. A known non-grounded posture binds the empty sequence instead, and the
        // expression is not evaluated here.
        com.weldelia.ee.stream.PostureAndSweep postureAndSweep = com.weldelia.ee.stream.Streamability.getPostureAndSweepIfKnown(exp);
        if (postureAndSweep == null || postureAndSweep.getPosture() == com.weldelia.ee.stream.Posture.GROUNDED)
        {
          ExpressionCompiler.visitLineNumber(compiler, generator, exp);
          compiler.compileToIterator(exp);
          generator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.SequenceExtent>.Value, "makeSequenceExtent", new java.lang.Class[]{ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value});
        }
        else
        {
          // allocateStatic is used here, as elsewhere in this method, to leave the given object on
          // the stack; here that object is the empty sequence.
          ExpressionCompiler.allocateStatic(compiler, net.sf.saxon.value.EmptySequence.getInstance());
        }
      }
      else
      {
        // Any mode not matched above stops compilation of this let with CannotCompileException.
        throw new CannotCompileException(exp);
      }
    }

    /// <summary>
    /// A let with no evaluator falls back to ITERATE_AND_MATERIALIZE. compileCommonExpr handles
    /// that mode by materializing an iterator, or by making a searchable value when refCount is
    /// 10000.
    /// </summary>
    private net.sf.saxon.expr.EvaluationMode getEvaluationMode(net.sf.saxon.expr.LetExpression let)
    {
      Evaluator evaluator = let.getEvaluator();
      if (evaluator == null)
      {
        return net.sf.saxon.expr.EvaluationMode.ITERATE_AND_MATERIALIZE;
      }
      return evaluator.getEvaluationMode();
    }
    
    /// <exception cref="com.weldelia.ee.bytecode.util.CannotCompileException" />
    private static void  makeClosure(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression exp, int saveRefCount, com.weldelia.ee.bytecode.util.Generator generator, com.weldelia.ee.bytecode.util.GeneratedMethodInfo methodInfo)
    {
      // Leaves one closure value on the stack. A count of 10000 uses Closure.make(expression,
      // context, count) with the uncompiled expression; any other count builds the closure step by
      // step below.
      if (saveRefCount == 10000)
      {
        ExpressionCompiler.allocateStatic(compiler, exp);
        compiler.generateGetContext();
        generator.push(saveRefCount);
        generator.invokeStaticMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "make", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.Expression>.Value, ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, java.lang.Integer.TYPE});
      }
      else
      {
        int newClosure;
        // A count of 1 gives a plain Closure and any other count a MemoClosure. For example,
        // MAKE_CLOSURE with count 2 gives a MemoClosure.
        if (saveRefCount == 1)
        {
          generator.invokeDefaultConstructor(ClassLiteral<net.sf.saxon.value.Closure>.Value);
          newClosure = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.value.Closure>.Value);
        }
        else
        {
          generator.invokeDefaultConstructor(ClassLiteral<net.sf.saxon.value.MemoClosure>.Value);
          newClosure = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.value.MemoClosure>.Value);
        }
        // The new closure is kept in a local so it can be reloaded, both as the receiver of the
        // later calls and as the final result.
        generator.storeLocal(newClosure);
        generator.loadLocal(newClosure);
        generator.dup();
        // A null compiled form makes the whole let uncompilable, just as in the tail and singleton
        // paths.
        CompiledExpression compiledExpression = compiler.compileToByteCode(exp, "", 2);
        if (compiledExpression == null)
        {
          throw new com.weldelia.ee.bytecode.util.CannotCompileException(exp);
        }
        ExpressionCompiler.allocateStatic(compiler, compiledExpression);
        // The stack here is closure, closure, expression. dupX1 copies the expression underneath,
        // so setExpression consumes the top pair and leaves closure, expression for the later
        // saveContext call.
        generator.dupX1();
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "setExpression", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.Expression>.Value});
        generator.loadLocal(newClosure);
        compiler.generateGetContext();

        // Note, we create a savedXPathContext in any case - even in the absence of local variables.
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "newContext", new java.lang.Class[0]);
        // With closure, expression, closure, newContext on the stack, dupX1 gives closure,
        // expression, newContext, closure, newContext. setSavedXPathContext takes the top pair,
        // and saveContext(expression, newContext) takes the rest, so both calls receive the new
        // context rather than the caller's.
        generator.dupX1();
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "setSavedXPathContext", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.XPathContextMajor>.Value});
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.value.Closure>.Value, "saveContext", new java.lang.Class[]{ClassLiteral<net.sf.saxon.expr.Expression>.Value, ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
        // The closure is reloaded as the result before its slot is released.
        generator.loadLocal(newClosure);
        methodInfo.releaseLocal(newClosure);
      }
    }
    
    /// <exception cref="com.weldelia.ee.bytecode.util.CannotCompileException" />
    public override void  compileToItem(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      com.weldelia.ee.bytecode.util.Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();
      ExpressionCompiler.visitAnnotation(compiler, "LetExpressionCompiler - compileToItem");
      net.sf.saxon.expr.LetExpression let = (net.sf.saxon.expr.LetExpression) expression;
      net.sf.saxon.expr.Expression action = let.getAction();
      // Now evaluate the sequence to be bound to the variable.
      // The following code preserves the temporary output state across the execution of
      // the compiled code. Laboriously.
      compiler.generateGetContext();
      generator.dup();
      generator.dup();
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getTemporaryOutputState", new java.lang.Class[0]);
      generator.swap();
      generator.push(206);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setTemporaryOutputState", new java.lang.Class[]{java.lang.Integer.TYPE});
      // The bound expression's value ends up on top of context, oldState.
      compileCommonExpr(compiler, let.getSequence(), getEvaluationMode(let), let.getNominalReferenceCount());
      int nlocal = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.om.Sequence>.Value);
      // Storing the value uncovers context, oldState, so the next call restores the previous
      // temporary output state before the action runs.
      generator.storeLocal(nlocal);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setTemporaryOutputState", new java.lang.Class[]{java.lang.Integer.TYPE});

      compiler.generateGetContext();
      // The bound value is written to the context's local variable at this let's slot number
      // before the action is compiled.
      generator.push(let.getLocalSlotNumber());
      generator.loadLocal(nlocal);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setLocalVariable", new java.lang.Class[]{java.lang.Integer.TYPE, ClassLiteral<net.sf.saxon.om.Sequence>.Value});
      // The action is compiled in item form, and its item is the let's result.
      compiler.compileToItem(action);
      methodInfo.releaseLocal(nlocal);
    }

    /// <exception cref="com.weldelia.ee.bytecode.util.CannotCompileException" />
    public override void  compileToPush(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      com.weldelia.ee.bytecode.util.Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();
      ExpressionCompiler.visitAnnotation(compiler, "LetExpressionCompiler - compileToPush");
      net.sf.saxon.expr.LetExpression let = (net.sf.saxon.expr.LetExpression) expression;
      net.sf.saxon.expr.Expression action = let.getAction();
      // Same prologue as compileToItem: the old temporary output state waits on the stack under
      // the context while the bound expression is evaluated with state 206, and is then restored.
      compiler.generateGetContext();
      generator.dup();
      generator.dup();
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getTemporaryOutputState", new java.lang.Class[0]);
      generator.swap();
      generator.push(206);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setTemporaryOutputState", new java.lang.Class[]{java.lang.Integer.TYPE});
      compileCommonExpr(compiler, let.getSequence(), getEvaluationMode(let), let.getNominalReferenceCount());

      int nlocal = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.om.Sequence>.Value);
      generator.storeLocal(nlocal);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setTemporaryOutputState", new java.lang.Class[]{java.lang.Integer.TYPE});
      compiler.generateGetContext();
      generator.push(let.getLocalSlotNumber());
      generator.loadLocal(nlocal);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setLocalVariable", new java.lang.Class[]{java.lang.Integer.TYPE, ClassLiteral<net.sf.saxon.om.Sequence>.Value});
      // The action is compiled in push form after the variable is bound.
      compiler.compileToPush(action);
    }

    /// <exception cref="com.weldelia.ee.bytecode.util.CannotCompileException" />
    public override void  compileToIterator(com.weldelia.ee.bytecode.util.CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      com.weldelia.ee.bytecode.util.Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();
      ExpressionCompiler.visitAnnotation(compiler, "LetExpressionCompiler - compileToItr");
      net.sf.saxon.expr.LetExpression let = (net.sf.saxon.expr.LetExpression) expression;
      net.sf.saxon.expr.Expression action = let.getAction();
      // Same save, set and restore sequence around the bound expression as in the other two entry
      // points.
      compiler.generateGetContext();
      generator.dup();
      generator.dup();
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getTemporaryOutputState", new java.lang.Class[0]);
      generator.swap();
      generator.push(206);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setTemporaryOutputState", new java.lang.Class[]{java.lang.Integer.TYPE});
      compileCommonExpr(compiler, let.getSequence(), getEvaluationMode(let), let.getNominalReferenceCount());

      int nlocal = methodInfo.allocateLocal(ClassLiteral<net.sf.saxon.om.Sequence>.Value);
      generator.storeLocal(nlocal);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setTemporaryOutputState", new java.lang.Class[]{java.lang.Integer.TYPE});
      compiler.generateGetContext();
      generator.push(let.getLocalSlotNumber());
      generator.loadLocal(nlocal);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "setLocalVariable", new java.lang.Class[]{java.lang.Integer.TYPE, ClassLiteral<net.sf.saxon.om.Sequence>.Value});
      // The action is compiled to an iterator, which becomes the let's result.
      compiler.compileToIterator(action);
    }
  }
}
