/*
 * Compiles a function-sequence coercion into JVM bytecode, with two separate paths. The
 * single-item path emits inline code that wraps a function item in a coerced function and raises
 * XPTY0004 for any other non-null item. The sequence path generates a helper class once for each
 * expression, caches it through the compiler service, and emits code that maps the base iterator
 * through a new instance of that class. Both paths emit into the compiler's current generator, so
 * they rely on the operand stack the enclosing method has already built.
 */
using System;
using System.Runtime.CompilerServices;
using com.weldelia.ee.bytecode.map;
using com.weldelia.ee.bytecode.util;
using com.weldelia.objectweb.asm;
using com.weldelia.objectweb.asm.commons;
using IKVM.Attributes;
using ikvm.@internal;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions.hof;
using net.sf.saxon.om;
using net.sf.saxon.type;
using Type = com.weldelia.objectweb.asm.Type;
namespace com.weldelia.ee.bytecode {


    public class FunctionSequenceCoercerCompiler : ToIteratorCompiler {

        /// <summary>
        /// Builds a CompiledItemMappingFunction subclass whose mapItem casts its argument to
        /// Function and returns CoercedFunction.coerce with the expression's item type and role,
        /// then verifies the class and loads it.
        /// </summary>
        [LineNumberTable(new byte[] {
            79, 102, 113, 98, 127, 0, 137, 114, 150, 141, 
        108, 108, 103, 115, 103, 135, 108, 108, 110, 108, 
        104, 106, 104, 113, 109, 109, 159, 16, 103, 103, 
        134, 102, 127, 18
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new String[] {
            "com.weldelia.ee.bytecode.util.CannotCompileException"
        })]
        [Signature("(Lcom/weldelia/ee/bytecode/util/CompilerService;Lnet/sf/saxon/expr/Expression;)Ljava/lang/Class<+Lcom/weldelia/ee/bytecode/map/CompiledItemMappingFunction;>;")]
        private java.lang.Class generateMappingFunction(CompilerService compiler, Expression expr) {
            // The limit check comes before any writer is made, so no generated classes are started
            // once the limit is reached.
            compiler.checkMaxClassesLimit();
            ClassWriter writer = new ClassWriter(compiler.getFlags());
            ClassWriter cw = writer;
            // The unique number keeps class names distinct when several coercers are compiled.
            String generatedClassName = "gen_CompiledItemMappingFunction_" + CompilerService.getUniqueNumber();
            ClassVisitor cv = compiler.makeAnnotatedTraceClassVisitor(cw, generatedClassName);
            cv.visitSource(expr.getLocation().getSystemId(), null);
            cv.visit(49, 1, generatedClassName, null, "com/weldelia/ee/bytecode/map/CompiledItemMappingFunction", new String[0]);
            // Registers the new class with the compiler service before its methods are generated.
            compiler.pushNewClassInfo(generatedClassName, ClassLiteral<CompiledItemMappingFunction>.Value, writer);
            Method constructor = Method.getMethod("void <init> ()");
            Generator gen = new Generator(1, constructor, false, cv);
            gen.loadThis();
            gen.invokeConstructor(Type.getType(ClassLiteral<CompiledItemMappingFunction>.Value), constructor);
            gen.returnValue();
            gen.endMethod();
            // Only mapItem carries coercion logic; the constructor above just calls the superclass
            // constructor.
            Method action = Method.getMethod("net.sf.saxon.om.Item mapItem(net.sf.saxon.om.Item)");
            gen = new Generator(1, action, true, cv);
            // The XPathContext local is reserved and passed to pushNewMethodInfo, which records it
            // for the method being generated.
            int contextLocal = gen.newLocal(ClassLiteral<XPathContext>.Value);
            compiler.pushNewMethodInfo(gen, false, contextLocal, - 1);
            FunctionSequenceCoercer fsc = (FunctionSequenceCoercer)expr;
            ExpressionCompiler.visitLineNumber(compiler, gen, fsc);
            // Argument 0 is the item being mapped; it is cast to Function before coercion.
            gen.loadArg(0);
            gen.checkCast(Type.getType(ClassLiteral<net.sf.saxon.om.Function>.Value));
            // The item type and role are pushed as static values, in the order that coerce expects
            // them after the function.
            ExpressionCompiler.allocateStatic(compiler, fsc.getItemType());
            ExpressionCompiler.allocateStatic(compiler, fsc.getRole());
            gen.invokeStaticMethod(ClassLiteral<net.sf.saxon.functions.hof.CoercedFunction>.Value, "coerce", new java.lang.Class[] {
                ClassLiteral<net.sf.saxon.om.Function>.Value,
                ClassLiteral<SpecificFunctionType>.Value,
                ClassLiteral<RoleDiagnostic>.Value
            });
            gen.returnValue();
            gen.endMethod();
            // Pops the method info pushed for mapItem, so that pushes and pops stay balanced.
            compiler.popCurrentMethodInfo();
            cv.visitEnd();
            // The label passed to verify includes the source line number, which ties a failure
            // back to the expression.
            ExpressionCompiler.verify(writer, "FunctionSequenceCoercer " + fsc.getLocation().getLineNumber(), compiler.isDebugByteCode());
            return compiler.makeClass(writer, generatedClassName);
        }

        [LineNumberTable(25)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FunctionSequenceCoercerCompiler() {
        }

        /// <summary>
        /// Leaves a new ItemMappingIterator on the stack, built from the base expression's iterator
        /// and an instance of the generated mapping class.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 172, 135, 103, 103, 104, 99, 105, 168, 107, 
        102, 103, 103, 118, 112, 103, 127, 12
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new String[] {
            "com.weldelia.ee.bytecode.util.CannotCompileException"
        })]
        public override void compileToIterator(CompilerService compiler, Expression expression) {
            Generator @this = compiler.getCurrentGenerator();
            FunctionSequenceCoercer fsc = (FunctionSequenceCoercer)expression;
            Expression @base = fsc.getBaseExpression();
            // The generated class is cached on the expression, so repeated compilation of the same
            // expression reuses one class.
            java.lang.Class generatedClass = compiler.getCompiledClass(expression);
            if (generatedClass == null) {
                generatedClass = generateMappingFunction(compiler, fsc);
                compiler.setCompiledClass(expression, generatedClass);
            }
            // Creating and duplicating the iterator before its arguments are pushed leaves one
            // reference for the constructor call and one as the result.
            @this.newInstance(ClassLiteral<ItemMappingIterator>.Value);
            @this.dup();
            compiler.compileToIterator(@base);
            ExpressionCompiler.allocateStatic(compiler, generatedClass);
            // The Class object is instantiated through reflection each time this code runs, so
            // each iterator gets its own mapping-function instance.
            @this.invokeInstanceMethod(ClassLiteral<java.lang.Class>.Value, "newInstance", new java.lang.Class[] {
            });
            @this.checkCast(Type.getType(ClassLiteral<CompiledItemMappingFunction>.Value));
            // The boolean is the third constructor argument, after the base iterator and the
            // mapping function.
            @this.push(true);
            @this.invokeConstructor(ClassLiteral<ItemMappingIterator>.Value, new java.lang.Class[] {
                    ClassLiteral<SequenceIterator>.Value,
                    ClassLiteral<ItemMappingFunction>.Value,
                    java.lang.Boolean.TYPE
                });
        }

        /// <summary>
        /// Leaves the coerced item on the stack. A null base item passes through unchanged, and any
        /// item that is not a function raises XPTY0004.
        /// </summary>
        [LineNumberTable(new byte[] {
            4, 103, 103, 140, 103, 232, 76, 104, 102, 108, 
        102, 109, 141, 140, 134, 140, 134, 158, 127, 7, 
        119, 103, 136, 107, 139, 134, 134, 140, 255, 2, 
        77, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new String[] {
            "com.weldelia.ee.bytecode.util.CannotCompileException"
        })]
        public override void compileToItem(CompilerService compiler, Expression expression) {
            Generator @this = compiler.getCurrentGenerator();
            GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();
            LabelInfo endLabel = methodInfo.newLabel("endCoercer");
            FunctionSequenceCoercer fsc = (FunctionSequenceCoercer)expression;
            Expression @base = fsc.getBaseExpression();
            // Stack: [item]; the first dup and null test below send an empty result straight to
            // the end label.
            compiler.compileToItem(@base);
            @this.dup();
            @this.ifNull(endLabel.label());
            // After this dup and the instance test, one copy of the item stays on the stack on
            // both branches.
            @this.dup();
            LabelInfo isFunctionLab = methodInfo.newLabel("isFunctionLab");
            @this.ifInstance(ClassLiteral<net.sf.saxon.om.Function>.Value, isFunctionLab);
            // These swaps build [role, itemType, item]; getUType then turns the item into [role,
            // itemType, utype] for composeErrorMessage.
            ExpressionCompiler.allocateStatic(compiler, fsc.getRole());
            @this.swap();
            ExpressionCompiler.allocateStatic(compiler, fsc.getItemType());
            @this.swap();
            @this.invokeStaticMethod(ClassLiteral<UType>.Value, "getUType", new java.lang.Class[] {
                ClassLiteral<Item>.Value
            });
            @this.invokeInstanceMethod(ClassLiteral<RoleDiagnostic>.Value, "composeErrorMessage", new java.lang.Class[] {
                ClassLiteral<ItemType>.Value,
                ClassLiteral<UType>.Value
            });
            // The message composed on the stack is used as the dynamic error text.
            compiler.generateParameterizedDynamicError(MessageFromStack.getInstance(), "XPTY0004", expression.getLocation(), true);
            @this.goTo(endLabel);
            methodInfo.placeLabel(isFunctionLab);
            @this.checkClass(ClassLiteral<net.sf.saxon.om.Function>.Value);
            // dupX1 and swap turn [function, coerced] into [coerced, coerced, function], so the
            // constructor consumes one copy and the other is left as the result.
            @this.newInstance(ClassLiteral<net.sf.saxon.functions.hof.CoercedFunction>.Value);
            @this.dupX1();
            @this.swap();
            // Stack before the constructor call: [coerced, coerced, function, itemType].
            ExpressionCompiler.allocateStatic(compiler, fsc.getItemType());
            @this.invokeConstructor(ClassLiteral<net.sf.saxon.functions.hof.CoercedFunction>.Value, new java.lang.Class[] {
            ClassLiteral<net.sf.saxon.om.Function>.Value,
                ClassLiteral<SpecificFunctionType>.Value
                });
            // Every path joins here: the null item, the coerced function, or the branch that
            // raised the error.
            methodInfo.placeLabel(endLabel);
        }
    }
}
