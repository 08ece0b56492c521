/*
 * Emits bytecode that calls a user-defined function from compiled code. compileFunctionCall first
 * builds a Sequence array holding the evaluated arguments. It then takes one of three call paths:
 * a tail-call jump that reuses the current context, a run-time lookup of the target component
 * through a binding slot, or a direct call on the function object known at compile time. The pull
 * flag chooses between call, which leaves a Sequence on the stack, and process, which writes to
 * the current outputter. compileToIterator and compileToItem compile in pull mode and then apply
 * iterate or head, while compileToPush uses push mode.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using com.weldelia.ee.bytecode.util;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.value;
using Label = com.weldelia.objectweb.asm.Label;
using Type = com.weldelia.objectweb.asm.Type;

namespace com.weldelia.ee.bytecode {
/// This class compiles a UserFunctionCall into byte code that invokes
/// the target user function.
public class UserFunctionCallCompiler : ToIteratorCompiler {

    /// Compile the function call. The "pull" argument indicates whether the result
    /// will be pulled (returned as a sequence) or pushed.
    /// @param compiler service for compiling java byte codes
    /// @param expression
    /// @param pull is a boolean indicating whether the result will be
    /// pulled (returned as a Sequence) or pushed (written to the current Outputter).
    /// True for pull, false if result is being pushed.
    [MethodImpl(MethodImplOptions.NoInlining)][LineNumberTable(new byte[] {159, 131, 130, 103, 135, 103, 104, 142, 104, 104, 198, 104, 104, 112, 110, 104, 108, 127, 5, 164, 104, 136, 122, 102, 109, 102, 118, 105, 240, 50, 235, 81, 168, 102, 107, 136, 126, 107, 146, 108, 102, 140, 158, 110, 102, 136, 118, 110, 136, 113, 127, 21, 6, 165, 134, 169, 136, 118, 139, 134, 134, 102, 159, 7, 134, 136, 158, 136, 99, 191, 9, 102, 223, 15, 133, 103, 102, 102, 102, 159, 7, 99, 136, 159, 9, 136, 134, 223, 15, 137, 139})]
    public virtual void compileFunctionCall(CompilerService compiler, Expression expression, bool pull){
        // onePair carries the pull flag: true emits call so a Sequence result stays on the stack,
        // false emits process with the outputter.
        bool onePair = pull;
        UserFunctionCall functionCall = (UserFunctionCall) expression;
        UserFunction fn = functionCall.getFunction();
        Generator generator = compiler.getCurrentGenerator();
        GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();
        LabelInfo endUFC = methodInfo.newLabel("endUFC");

        int numArgs = functionCall.getArity();
        // Evaluators are allocated lazily, because evals[i].getEvaluationMode() below needs a
        // non-null array.
        if( functionCall.getArgumentEvaluators() == null) {
            functionCall.allocateArgumentEvaluators();
        }
        
        Evaluator[] evals = functionCall.getArgumentEvaluators();
        // Push array size
        generator.push(numArgs);
        generator.newArray(Type.getType(ClassLiteral<Sequence>.Value));
        // Bottom becomes our operands parameter
        int allSeqs = methodInfo.allocateLocal(ClassLiteral<Sequence[]>.Value);
        generator.storeLocal(allSeqs);
        for (int i = 0; i < numArgs; i++) {
            LabelInfo notNullUFC = methodInfo.newLabel("notNullUFC" + i);
            int mode = 10;
            // Prepare argument in array
            generator.loadLocal(allSeqs);
            generator.push(i);
            LetExpressionCompiler.compileCommonExpr(compiler, functionCall.getArg(i), evals[i].getEvaluationMode(), mode);
            // The duplicate is tested for null. On null it is popped and replaced by the
            // EmptySequence instance, so the callee never receives a null argument. Both paths
            // reach notNullUFC with the same stack shape.
            generator.dup();
            generator.ifNonNull(notNullUFC.label());
            generator.pop();
            generator.invokeStaticMethod(ClassLiteral<EmptySequence>.Value, "getInstance");
            methodInfo.placeLabel(notNullUFC);
            generator.arrayStore(Type.getType(ClassLiteral<Sequence>.Value));
        }
        // A recursive tail call creates no new frame or context: it overwrites the parameters of
        // the current context and jumps back to the method's tail-call label, so this path leaves
        // no result.
        if (functionCall.isRecursiveTailCall()) {
            compiler.generateGetContext();
                // Internal consistency check on the context class
                generator.checkClass(ClassLiteral<XPathContextMajor>.Value);
            generator.loadLocal(allSeqs);
            generator.invokeInstanceMethod(ClassLiteral<XPathContextMajor>.Value, "resetParameterValues", ClassLiteral<Sequence[]>.Value);
            visitAnnotation(compiler, "RecursiveTailCall");
            generator.goTo(methodInfo.getTailCallLabel());
        } else if (functionCall.getBindingSlot() >= 0) {
            compiler.generateGetContext();
            generator.push(functionCall.getBindingSlot());
            generator.invokeInstanceMethod(ClassLiteral<XPathContext>.Value, "getTargetComponent", java.lang.Integer.TYPE);
            int currentComponent = methodInfo.allocateLocal(ClassLiteral<Component>.Value);
            // One copy of the component is stored for later use, and the other is consumed by the
            // abstract check.
            generator.dup();
            generator.storeLocal(currentComponent);
                // Check whether the target component is abstract
                generator.invokeInstanceMethod(ClassLiteral<Component>.Value, "isHiddenAbstractComponent");
                LabelInfo notAbstract = methodInfo.newLabel("notAbstract");
                // If the component is a hidden abstract one, the generated code raises XTDE3052
                // and throws. Otherwise execution jumps to notAbstract.
                generator.ifFalse(notAbstract);
                compiler.generateDynamicError("Cannot call an abstract function (" + functionCall.getDisplayName() + "#" + functionCall.getArity() + ") with no implementation",
                    "XTDE3052",expression.getLocation(), false);
                generator.throwException();
                methodInfo.placeLabel(notAbstract);
            // Get the function result

            generator.loadLocal(currentComponent);
            // The component's actor is cast to UserFunction and duplicated: one copy stays as the
            // receiver of call or process, and the other receives makeNewContext.
            generator.invokeInstanceMethod(ClassLiteral<Component>.Value, "getActor");
            generator.checkClass(ClassLiteral<UserFunction>.Value);
            generator.dup();
            // all UserFunctions have new contexts
            compiler.generateGetContext();
            generator.pushNull();
            // The new context is duplicated so that setCurrentComponent consumes one copy, leaving
            // the function and the context as the first two call operands.
            generator.invokeInstanceMethod(ClassLiteral<UserFunction>.Value, "makeNewContext", ClassLiteral<XPathContext>.Value, ClassLiteral<ContextOriginator>.Value);
            generator.dup();
            generator.loadLocal(currentComponent);
            generator.invokeInstanceMethod(ClassLiteral<XPathContextMajor>.Value, "setCurrentComponent", ClassLiteral<Component>.Value);

            // The argument array completes the operands, giving the stack order function, context,
            // arguments.
            generator.loadLocal(allSeqs);
            if (onePair) {
                generator.invokeInstanceMethod(ClassLiteral<UserFunction>.Value, "call", ClassLiteral<XPathContext>.Value, ClassLiteral<Sequence[]>.Value);
            } else {
                // In push mode the outputter is pushed as the extra third argument of process.
                compiler.generateGetOutputter();
                generator.invokeInstanceMethod(ClassLiteral<UserFunction>.Value, "process", ClassLiteral<XPathContextMajor>.Value, 
	                ClassLiteral<Sequence[]>.Value, ClassLiteral<Outputter>.Value);
            }
     
        } else {
            // The target is fixed at compile time, so fn is pushed as a stored constant; dup keeps
            // it as the receiver.
            ExpressionCompiler.allocateStatic(compiler, fn);
            generator.dup();

            compiler.generateGetContext();
            generator.pushNull();
            generator.invokeInstanceMethod(ClassLiteral<UserFunction>.Value, "makeNewContext", ClassLiteral<XPathContext>.Value, ClassLiteral<ContextOriginator>.Value);
            // This repeats the dynamic path without setting a current component.
            if (onePair) {
                generator.loadLocal(allSeqs);
                generator.invokeInstanceMethod(ClassLiteral<UserFunction>.Value, "call", ClassLiteral<XPathContext>.Value, ClassLiteral<Sequence[]>.Value);
            } else {
                generator.loadLocal(allSeqs);
                compiler.generateGetOutputter();
                generator.invokeInstanceMethod(ClassLiteral<UserFunction>.Value, "process", ClassLiteral<XPathContextMajor>.Value, 
	                ClassLiteral<Sequence[]>.Value, ClassLiteral<Outputter>.Value);

            }
     
        }
        methodInfo.placeLabel(endUFC);
        // The local slot is released so later code can reuse it.
        methodInfo.releaseLocal(allSeqs);
    }

    //Compiles the function call and iterates over its result.
    [MethodImpl(MethodImplOptions.NoInlining)][LineNumberTable(new byte[] {159, 163, 107, 105, 103, 120})]
    public override  void compileToIterator(CompilerService compiler, Expression expression){
        // The annotation marks the generated code with the compilation mode.
        visitAnnotation(compiler, "UserFunctionCallCompiler-Itr");
        compileFunctionCall(compiler, expression, true);
        Generator generator = compiler.getCurrentGenerator();
        // iterate turns the returned Sequence into an iterator over its items.
        generator.invokeInstanceMethod(ClassLiteral<Sequence>.Value, "iterate");
    }

    //One-item version:
    [MethodImpl(MethodImplOptions.NoInlining)][LineNumberTable(new byte[] {159, 172, 107, 105, 103, 120})]
    public override  void compileToItem(CompilerService compiler, Expression expression){
        visitAnnotation(compiler, "UserFunctionCallCompiler-Item");
        compileFunctionCall(compiler, expression, true);
        Generator generator = compiler.getCurrentGenerator();
        // head reduces the returned Sequence to its first item.
        generator.invokeInstanceMethod(ClassLiteral<Sequence>.Value, "head");
    }

    // Push version: the result is written to the current outputter
    [MethodImpl(MethodImplOptions.NoInlining)][LineNumberTable(new byte[] {159, 181, 107, 107})]
    public override  void compileToPush(CompilerService compiler, Expression expression){
        visitAnnotation(compiler, "UserFunctionCallCompiler-Push");
        // Push mode sends the result to the outputter instead of returning it.
        compileFunctionCall(compiler, expression, false);
    }

}
}
