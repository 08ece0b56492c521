/*
 * Emits bytecode for string-length, leaving the count from StringValue.getStringLength on the
 * operand stack; compileToItem reuses that primitive result through the inherited
 * compileItemFromInt.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.extensions;
using IKVM.Attributes;
using j = com.weldelia.ee.bytecode.util;
using j2 = java.lang;
using n = net.sf.saxon.expr;
using n2 = net.sf.saxon.om;
using n3 = net.sf.saxon.functions;
using n4 = net.sf.saxon.type;
using n5 = net.sf.saxon.value;
using c = com.weldelia.objectweb.asm;

namespace com.weldelia.ee.bytecode {
public class StringLengthCompiler : ToItemCompiler {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(15)]
    public StringLengthCompiler()
        : base() {
    }
    
    /// <summary>
    /// With arity 0 the string comes from the context item, and an absent (null) context item
    /// raises dynamic error XPDY0002. Otherwise the first argument is compiled to a CharSequence.
    /// The int count then goes through a cast only when requiredClass is the primitive long type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [LineNumberTable(new byte[] { 159, 163, 103, 108, 103, 103, 107, 107, 102,
            150, 102, 109, 109, 119, 136, 152, 183, 158, 104, 178 })]
    public override void compileToPrimitive(j.CompilerService compiler, n.Expression expression, j2.Class requiredClass, j.OnEmpty onEmpty)
    {
        n.SystemFunctionCall functionCall = (n.SystemFunctionCall)expression;
        n3.StringLength_1 function = (n3.StringLength_1)functionCall.getTargetFunction();
        j.Generator generator = compiler.getCurrentGenerator();
        j.GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();

        visitAnnotation(compiler, "StringLengthCompiler");
        if (function.getArity() == 0) {
            compiler.generateGetContext();
            generator.invokeInstanceMethod(typeof(n.XPathContext), "getContextItem", new j2.Class[0]);
            // dup keeps the context item for getStringValueCS after ifNonNull consumes one copy.
            generator.dup();
            j.LabelInfo notNull = methodInfo.newLabel("notNullLen");
            generator.ifNonNull(notNull.label());
            compiler.generateDynamicError("The context item for string-length() is absent", "XPDY0002", expression.getLocation(), false);

            methodInfo.placeLabel(notNull);
            generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

        } else {
            compiler.compileToPrimitive(functionCall.getArg(0), typeof(j2.CharSequence), j.OnEmpty.ajru);
        }
        generator.invokeStaticMethod(typeof(n5.StringValue), "getStringLength", new j2.Class[] { typeof(j2.CharSequence) });
        if (requiredClass == j2.Long.TYPE) {
            generator.cast(c.Type.akzs, c.Type.akzu);
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [LineNumberTable(new byte[] { 10, 106 })]
    public override void compileToItem(j.CompilerService compiler, n.Expression expression)
    {
        compileItemFromInt(compiler, expression);
    }
}
}
