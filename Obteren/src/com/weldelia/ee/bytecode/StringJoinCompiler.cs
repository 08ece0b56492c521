/*
 * Emits JVM bytecode for the string-join function, in two forms. compileToPush streams the joined
 * text straight to the current outputter when that outputter is a ComplexContentOutputter, and
 * otherwise builds the joined item and appends it in one call. compileToPrimitive leaves the
 * joined text on the operand stack, gathering it in a FastStringBuffer when there is more than one
 * item. Both forms take one iterator over the first argument and read a first and a second item
 * before choosing a path. They evaluate the separator argument only once a second item exists,
 * then reuse it from a local for every later item.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.extensions;
using IKVM.Attributes;
using j = com.weldelia.ee.bytecode.util;
using j2 = java.lang;
using n = net.sf.saxon.expr;
using n2 = net.sf.saxon.om;
using n3 = net.sf.saxon.type;
using c = com.weldelia.objectweb.asm;

namespace com.weldelia.ee.bytecode {
public class StringJoinCompiler : ToStringCompiler {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(16)]
    public StringJoinCompiler()
        : base() {
    }
    
    /// <summary>
    /// Generates code that writes the result of string-join as outputter events instead of building
    /// a string. With a ComplexContentOutputter, an empty string item is appended first. Each
    /// item's string value is then written as characters, with the separator between neighbours.
    /// For a non-empty sequence, another empty string item closes the output. For items "a","b"
    /// with separator "-", the characters written are "a", "-", "b". An empty first argument yields
    /// only the leading empty string item.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [LineNumberTable(new byte[] { 159, 163, 103, 104, 103, 103, 107, 109, 109,
            141, 102, 109, 102, 117, 108, 103, 127, 15, 107, 103, 107, 109, 104,
            104, 104, 108, 118, 109, 104, 104, 109, 136, 107, 118, 109, 104, 102,
            104, 108, 103, 159, 15, 104, 108, 118, 104, 104, 109, 107, 102, 117,
            108, 103, 127, 15, 136, 104, 107, 108, 104, 118, 102, 102, 108, 103,
            159, 15, 109, 104, 118, 104, 104, 109, 107, 104, 118, 102, 102, 108,
            103, 127, 15, 104, 101, 119, 107, 109, 104, 102, 104, 108, 103, 127,
            15, 102, 104, 118, 108, 103, 191, 15, 109, 104, 118, 104, 104, 109,
            102, 104, 108, 103, 127, 15, 102, 104, 118, 108, 103, 127, 15, 136,
            168, 104, 102, 104, 108, 103, 159, 15, 136, 104, 104, 138 })]
    public override void compileToPush(j.CompilerService compiler, n.Expression expression)
    {
        n.SystemFunctionCall functionCall = (n.SystemFunctionCall)expression;
        n.Expression arg0 = functionCall.getArg(0);
        j.Generator generator = compiler.getCurrentGenerator();
        j.GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();

        visitAnnotation(compiler, "StringJoin-push");
        // Only the instanceof test below jumps to notInstanceOf. Both streaming loops leave
        // through trailEmpty to endSJ, so the fallback code never runs after streaming.
        j.LabelInfo notInstanceOf = methodInfo.newLabel("notInstanceOf");
        j.LabelInfo endSJ = methodInfo.newLabel("endSJ");
        j.LabelInfo trailEmpty = methodInfo.newLabel("trailEmpty");
        j.LabelInfo strJnotNull = methodInfo.newLabel("strJnotNull");
        // The outputter's type is tested at run time, so both the streaming code and the fallback
        // code are emitted, and each execution picks one.
        compiler.generateGetOutputter();
        generator.ifNotInstance(typeof(net.sf.saxon.@event.ComplexContentOutputter), notInstanceOf);
        // This is the leading empty string item, appended before any characters are written.
        compiler.generateGetOutputter();
        generator.getStaticField(typeof(net.sf.saxon.value.StringValue), "EMPTY_STRING", typeof(net.sf.saxon.value.StringValue));
        allocateStatic(compiler, expression.getLocation());
        generator.push(0);
        generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "append", new j2.Class[] { typeof(n2.Item), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });
        
        visitAnnotation(compiler, "StringJoin-iterate-first-arg-enter");
        // The iterator over the first argument is kept in a local because every later step pulls
        // items from it with next().
        compiler.compileToIterator(arg0);
        visitAnnotation(compiler, "StringJoin-iterate-first-arg-exit");
        int sqi0 = methodInfo.allocateLocal(typeof(n2.SequenceIterator));
        generator.storeLocal(sqi0);
        visitLineNumber(compiler, generator, expression);
        generator.loadLocal(sqi0);
        generator.showObject(compiler, "SequenceIterator (SJ arg 0) A: ");
        generator.invokeInstanceMethod(typeof(n2.SequenceIterator), "next", new j2.Class[0]);

        int item0 = methodInfo.allocateLocal(typeof(n2.Item));
        generator.storeLocal(item0);
        generator.loadLocal(item0);
        // A null from next() means the sequence was empty, so control goes straight to endSJ and
        // skips the trailing empty string item.
        generator.ifNull(endSJ.label());

        generator.loadLocal(item0);
        visitAnnotation(compiler, "StringJoin-process-first");
        // The first item's text is written without a separator. cs0 holds it just long enough to
        // be loaded after the outputter, matching the receiver-then-argument order of characters.
        generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

        int cs0 = methodInfo.allocateLocal(typeof(j2.CharSequence));
        generator.storeLocal(cs0);
        compiler.generateGetOutputter();
        generator.loadLocal(cs0);
        allocateStatic(compiler, expression.getLocation());
        generator.push(0);
        generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "characters", new j2.Class[] { typeof(j2.CharSequence), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });
        
        generator.loadLocal(sqi0);
        generator.showObject(compiler, "SequenceIterator (SJ arg 0) B: ");
        generator.invokeInstanceMethod(typeof(n2.SequenceIterator), "next", new j2.Class[0]);
        generator.storeLocal(item0);
        generator.loadLocal(item0);
        // The second item decides the path: if present, control jumps to strJnotNull; if absent,
        // it falls through to the trailing empty item.
        generator.ifNonNull(strJnotNull.label());
        
        // With exactly one item, and after the last item of the loops below, the characters are
        // followed by one more empty string item before the method ends.
        visitAnnotation(compiler, "StringJoin-second-item-is-null");
        methodInfo.placeLabel(trailEmpty);
        compiler.generateGetOutputter();
        generator.getStaticField(typeof(net.sf.saxon.value.StringValue), "EMPTY_STRING", typeof(net.sf.saxon.value.StringValue));
        allocateStatic(compiler, expression.getLocation());
        generator.push(0);
        generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "append", new j2.Class[] { typeof(n2.Item), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });
        generator.goTo(endSJ);
        methodInfo.placeLabel(strJnotNull);
        visitAnnotation(compiler, "StringJoin-process-second");
        // The arity is known while compiling, so only one of the two loops below is emitted into
        // the method.
        if (functionCall.getArity() == 1) {
            // Optimisation for the common case of no separator argument.
            generator.loadLocal(item0);
            // The item's text is pushed before the outputter, so swap moves the outputter beneath
            // it, giving characters its receiver first.
            generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

            compiler.generateGetOutputter();
            generator.swap();
            allocateStatic(compiler, expression.getLocation());
            generator.push(0);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "characters", new j2.Class[] { typeof(j2.CharSequence), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });

            // Loop head: each pass reads one more item and leaves through trailEmpty when next()
            // returns null.
            j.LabelInfo topOne = methodInfo.placeNewLabel("loop");
            generator.loadLocal(sqi0);
            generator.invokeInstanceMethod(typeof(n2.SequenceIterator), "next", new j2.Class[0]);
            generator.storeLocal(item0);
            generator.loadLocal(item0);
            generator.ifNull(trailEmpty.label());
            visitAnnotation(compiler, "StringJoin-process-next");

            generator.loadLocal(item0);
            generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

            compiler.generateGetOutputter();
            generator.swap();
            allocateStatic(compiler, expression.getLocation());
            generator.push(0);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "characters", new j2.Class[] { typeof(j2.CharSequence), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });
            generator.goTo(topOne);
        } else {
            // The separator is evaluated here, after the second item has been found, so a sequence
            // of zero or one items never evaluates it. The result is kept in csSep and written
            // before every item from the second onwards.
            compiler.compileToPrimitive(functionCall.getArg(1), typeof(j2.CharSequence), j.OnEmpty.ajru);
            visitAnnotation(compiler, "StringJoin-push-else");
            int csSep = methodInfo.allocateLocal(typeof(j2.CharSequence));
            generator.storeLocal(csSep);
            compiler.generateGetOutputter();
            generator.loadLocal(csSep);
            allocateStatic(compiler, expression.getLocation());
            generator.push(0);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "characters", new j2.Class[] { typeof(j2.CharSequence), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });

            compiler.generateGetOutputter();
            generator.loadLocal(item0);
            generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

            allocateStatic(compiler, expression.getLocation());
            generator.push(0);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "characters", new j2.Class[] { typeof(j2.CharSequence), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });

            j.LabelInfo topElse = methodInfo.placeNewLabel("loop");
            generator.loadLocal(sqi0);
            generator.invokeInstanceMethod(typeof(n2.SequenceIterator), "next", new j2.Class[0]);
            generator.storeLocal(item0);
            generator.loadLocal(item0);
            generator.ifNull(trailEmpty.label());
            // Each further item is preceded by the stored separator, giving item, sep, item, sep,
            // item for three items.
            compiler.generateGetOutputter();
            generator.loadLocal(csSep);
            allocateStatic(compiler, expression.getLocation());
            generator.push(0);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "characters", new j2.Class[] { typeof(j2.CharSequence), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });

            compiler.generateGetOutputter();
            generator.loadLocal(item0);
            generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

            allocateStatic(compiler, expression.getLocation());
            generator.push(0);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "characters", new j2.Class[] { typeof(j2.CharSequence), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });
            generator.goTo(topElse);
            // This line is not reachable because the loop only exits through trailEmpty, but it keeps
            // the local allocation balanced in this branch.
            methodInfo.releaseLocal(csSep);
        }
        // Reached only when the outputter is not a ComplexContentOutputter. The whole result is
        // computed as one item by the inherited compileToItem and appended in a single call.
        methodInfo.placeLabel(notInstanceOf);
        compiler.generateGetOutputter();
        compileToItem(compiler, expression);
        allocateStatic(compiler, expression.getLocation());
        generator.push(0);
        generator.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "append", new j2.Class[] { typeof(n2.Item), typeof(net.sf.saxon.s9api.Location), j2.Integer.TYPE });

        // All paths that finish the join meet here. The locals used above are then released so
        // later code generation can reuse them.
        methodInfo.placeLabel(endSJ);
        methodInfo.releaseLocal(sqi0);
        methodInfo.releaseLocal(item0);
        methodInfo.releaseLocal(cs0);
    }
    
    /// <summary>
    /// Generates code that leaves the joined text on the operand stack as a CharSequence, turned
    /// into a String by toString only when requiredClass is String. Zero items gives either the
    /// onEmpty value or "", depending on isReturnEmptyIfEmpty. One item gives that item's own
    /// string value with no buffer. Two or more are gathered in a FastStringBuffer and condensed.
    /// For example, items "x","y","z" with separator ", " build "x", then ", y", then ", z",
    /// yielding "x, y, z".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [LineNumberTable(new byte[] { 110, 103, 104, 103, 103, 107, 109, 109, 141,
            103, 104, 107, 109, 104, 104, 118, 102, 109, 107, 102, 114, 138, 139,
            136, 104, 118, 109, 136, 104, 118, 102, 109, 102, 136, 136, 104, 107,
            102, 104, 121, 109, 104, 104, 104, 158, 109, 99, 105, 104, 102, 118,
            159, 4, 124, 109, 104, 104, 104, 126, 104, 102, 118, 190, 109, 104,
            214, 102, 141, 136, 101, 136, 126, 168, 134, 150, 158, 136, 104, 102,
            104, 182, 136, 136, 104, 136, 104, 152 })]
    public override void compileToPrimitive(j.CompilerService compiler, n.Expression expression, j2.Class requiredClass, j.OnEmpty onEmpty)
    {
        n.SystemFunctionCall functionCall = (n.SystemFunctionCall)expression;
        n.Expression arg0 = functionCall.getArg(0);
        j.Generator generator = compiler.getCurrentGenerator();
        j.GeneratedMethodInfo methodInfo = compiler.getCurrentMethod();

        visitAnnotation(compiler, "StringJoin-Item");
        j.LabelInfo endSJ = methodInfo.newLabel("endSJ");
        j.LabelInfo strJnotNull = methodInfo.newLabel("strJnotNull");
        j.LabelInfo strJnotNull2 = methodInfo.newLabel("strJnotNull2");
        
        compiler.compileToIterator(arg0);
        visitLineNumber(compiler, generator, expression);
        visitAnnotation(compiler, "StringJoin-Item-1");

        int sqi0 = methodInfo.allocateLocal(typeof(n2.SequenceIterator));
        generator.storeLocal(sqi0);
        generator.loadLocal(sqi0);
        generator.invokeInstanceMethod(typeof(n2.SequenceIterator), "next", new j2.Class[0]);
        // dup keeps a copy of the item for the non-null path, where getStringValueCS consumes it.
        // On the null path the copy is popped.
        generator.dup();
        generator.ifNonNull(strJnotNull.label());
        visitAnnotation(compiler, "StringJoin-Item-1-null");
        generator.pop();
        // isReturnEmptyIfEmpty is read from the function object at compile time, so only one of
        // the two empty results is emitted.
        if (((net.sf.saxon.functions.StringJoin)functionCall.getTargetFunction()).isReturnEmptyIfEmpty()) {
            onEmpty.generate(generator);
        } else {
            generator.push("");
        }
        generator.goTo(endSJ);
        methodInfo.placeLabel(strJnotNull);

        generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

        int cs0 = methodInfo.allocateLocal(typeof(j2.CharSequence));
        generator.storeLocal(cs0);
        generator.loadLocal(sqi0);
        generator.invokeInstanceMethod(typeof(n2.SequenceIterator), "next", new j2.Class[0]);
        // The same dup pattern applies here: with no second item, the null copy is popped and cs0
        // itself becomes the result.
        generator.dup();
        generator.ifNonNull(strJnotNull2.label());
        generator.pop();
        generator.loadLocal(cs0);
        generator.goTo(endSJ);
        methodInfo.placeLabel(strJnotNull2);

        // The second item stays on the stack beneath the new buffer. The buffer starts with
        // capacity 64, is stored in fsb, and then receives the first item's text.
        generator.newInstance(typeof(net.sf.saxon.tree.util.FastStringBuffer));
        generator.dup();
        generator.push(64);
        generator.invokeConstructor(typeof(net.sf.saxon.tree.util.FastStringBuffer), new j2.Class[] { j2.Integer.TYPE });
        int fsb = methodInfo.allocateLocal(typeof(net.sf.saxon.tree.util.FastStringBuffer));
        generator.storeLocal(fsb);
        generator.loadLocal(fsb);
        generator.loadLocal(cs0);
        generator.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "append", new j2.Class[] { typeof(j2.CharSequence) });

        j.LabelInfo doneSJ = methodInfo.newLabel("doneSJ");
        // csSep stays -1 when there is no separator argument. The loop below tests it to decide
        // whether to emit the separator append at all.
        int csSep = -1;
        if (functionCall.getArity() == 1) {
            // Optimisation for the common case of no separator argument.
            generator.loadLocal(fsb);
            // swap brings the second item, still on the stack since strJnotNull2, above the buffer
            // reference, so its string value becomes the append argument.
            generator.swap();
            generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

            generator.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "append", new j2.Class[] { typeof(j2.CharSequence) });
        } else {
            // The separator is evaluated once, only after a second item exists, and appended ahead
            // of the second item's text.
            compiler.compileToPrimitive(((n.SystemFunctionCall)expression).getArg(1), typeof(j2.CharSequence), j.OnEmpty.ajru);
            csSep = methodInfo.allocateLocal(typeof(j2.CharSequence));
            generator.storeLocal(csSep);
            generator.loadLocal(fsb);
            generator.loadLocal(csSep);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "append", new j2.Class[] { typeof(j2.CharSequence) });

            generator.loadLocal(fsb);
            generator.swap();
            generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

            generator.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "append", new j2.Class[] { typeof(j2.CharSequence) });
        }
        j.LabelInfo top = methodInfo.placeNewLabel("loop");
        generator.loadLocal(sqi0);
        generator.invokeInstanceMethod(typeof(n2.SequenceIterator), "next", new j2.Class[0]);
        generator.dup();
        // The next() result is duplicated again. At doneSJ the leftover null copy is popped before
        // the buffer is loaded.
        generator.ifNull(doneSJ.label());
        generator.loadLocal(fsb);
        // Because csSep is fixed at compile time, this check decides whether the loop body
        // contains the separator append. After that append, fsb is loaded again to serve as
        // receiver for the item's append.
        if (csSep >= 0) {
            // Not entering for simple case with no separators.
            generator.loadLocal(csSep);
            generator.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "append", new j2.Class[] { typeof(j2.CharSequence) });
            generator.loadLocal(fsb);
        }
        // swap places the item above the buffer, as in the second-item step.
        generator.swap();
        generator.invokeInstanceMethod(typeof(n2.Item), "getStringValueCS", new j2.Class[0]);

        generator.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "append", new j2.Class[] { typeof(j2.CharSequence) });
        generator.goTo(top);

        methodInfo.placeLabel(doneSJ);
        generator.pop();
        generator.loadLocal(fsb);
        // condense yields the final CharSequence, which meets the empty and single-item results at
        // endSJ.
        generator.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "condense", new j2.Class[0]);
        methodInfo.placeLabel(endSJ);
        methodInfo.releaseLocal(sqi0);
        methodInfo.releaseLocal(fsb);
        methodInfo.releaseLocal(csSep);
        // This is applied after endSJ, so the empty, single-item and buffered results all get the
        // same conversion when a String is required.
        if (requiredClass == ikvm.runtime.Util.getClassFromTypeHandle(typeof(string).TypeHandle)) {
            generator.invokeInstanceMethod(typeof(j2.Object), "toString", new j2.Class[0]);
        }
    }
}
}
