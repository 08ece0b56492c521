/*
 * Compiles Saxon expression trees and user atomic types into JVM classes built with the ASM
 * ClassWriter, loads them through a generated-class loader, and returns instances that stand in
 * for interpreted evaluation. Two stacks hold the state during a build: currentClasses holds the
 * class being written and its map of static constants, and currentMethods holds the method being
 * emitted with its Generator, context slot and outputter slot. A class entry must be pushed before
 * any method entry that uses it, method entries are popped after endMethod, and makeClass pops the
 * class entry once the class has loaded. The compileTo* entry points find an ExpressionCompiler
 * for each node, and that compiler calls back into this service for child expressions. When
 * generation fails, the failure is logged or rethrown as an AssertionError and null is returned;
 * the log messages name the interpreter as the fallback.
 */
#pragma warning disable 1718
namespace com.weldelia.ee.bytecode.util {
    using javax.xml.transform;
    using net.sf.saxon.expr.parser;
    using net.sf.saxon.lib;
    using net.sf.saxon.om;
    using net.sf.saxon.pattern;
    using net.sf.saxon.s9api;
    using net.sf.saxon.tree.iter;
    using net.sf.saxon.tree.util;
    using net.sf.saxon.type;
    using net.sf.saxon.value;
    
    /// <summary>
    /// Holds state for one configuration and host language. The class and method stacks are
    /// instance fields, but the class counter, the name sequence and the named-compiler cache are
    /// static, so every CompilerService shares them.
    /// </summary>
    public class CompilerService : java.lang.Object, net.sf.saxon.expr.parser.ICompilerService {
        /// <summary>
        /// Source of the feature properties read in the constructor, the timing switch and logger
        /// used for warnings, and the argument passed when the generated-class loader is first
        /// created.
        /// </summary>
        private net.sf.saxon.Configuration config;
        
        /// <summary>
        /// Passed to every ClassWriter this service creates. It starts at 3 and is set to
        /// COMPUTE_MAXS when the amxi property is true.
        /// </summary>
        private int flags;
        
        /// <summary>
        /// Stack of GeneratedMethodInfo; the top entry is the method being emitted.
        /// getCurrentGenerator and generateGetContext peek it directly, so calling them with the
        /// stack empty throws from java.util.Stack, whereas getCurrentMethod returns null in that
        /// case.
        /// </summary>
        private java.util.Stack currentMethods;
        
        /// <summary>
        /// Stack of GeneratedClassInfo; the top entry is the class being written.
        /// allocateStaticVariableInfo adds constants to it and makeClass checks its name and then
        /// pops it.
        /// </summary>
        private java.util.Stack currentClasses;
        
        /// <summary>
        /// Created lazily on the first makeClass call and then reused, so every class this service
        /// generates is registered with and loaded by the same loader.
        /// </summary>
        private java.lang.ClassLoader myClassLoader;
        
        /// <summary>
        /// Limit on generated classes. The constructor replaces the 10000 default with the amyh
        /// property, and checkMaxClassesLimit compares it against the static counter.
        /// </summary>
        private int maxClasses;
        
        /// <summary>
        /// Static, so classes generated by every CompilerService instance count toward each
        /// instance's limit.
        /// </summary>
        private static int classCounter;
        
        private net.sf.saxon.s9api.HostLanguage hostLanguage;
        
        /// <summary>
        /// Keyed by ExpressionCompiler, so a second addNewMethod call with the same compiler
        /// replaces the earlier expression. Its values are emitted as extra methods near the end of
        /// compileToByteCode.
        /// </summary>
        private java.util.HashMap addMethods;
        
        public static int tracePoint;
        
        /// <summary>
        /// Source of the numeric suffixes that keep generated class and field names distinct. It is
        /// static, so numbers stay distinct across every instance.
        /// </summary>
        private static int sequenceNumber;
        
        /// <summary>
        /// Turns on TraceClassVisitor listings through makeAnnotatedTraceClassVisitor. Either amxi
        /// or amxq sets it.
        /// </summary>
        private bool displayByteCode;
        
        /// <summary>
        /// Set only together with amxi. It makes handleCodeGeneratorException rethrow failures as
        /// AssertionError and is passed to verify and to each GeneratedMethodInfo.
        /// </summary>
        private bool debugByteCode;
        
        /// <summary>
        /// Directory for trace listings. It stays null when only amxq is set, and createPrintWriter
        /// then writes to System.out.
        /// </summary>
        private string debugByteCodeDirectory;
        
        /// <summary>
        /// Reset to -1 by pushNewMethodInfo each time a new method is started.
        /// </summary>
        public int mostRecentLineNumber;
        
        /// <summary>
        /// Static cache from simple compiler name to a shared instance. The static constructor
        /// prefills it and getNamedExpressionCompiler adds entries on demand.
        /// </summary>
        private static java.util.HashMap expressionCompilers;
        
        /// <summary>
        /// Maps an expression, compared through ObjectIdentityWrapper, to a StaticSubClasses record
        /// that holds its compiled Class.
        /// </summary>
        public java.util.HashMap cClassMap;
        
        /// <summary>
        /// Created lazily by getCallerId and shared by every reflective newInstance, getField and
        /// set call in this class.
        /// </summary>
        private static ikvm.@internal.CallerID callerId;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CompilerService(net.sf.saxon.Configuration config, net.sf.saxon.s9api.HostLanguage hostLanguage) : 
                base() {
            // Defaults are set first because the configuration checks below only overwrite some of
            // them.
            this.flags = 3;
            this.currentMethods = new java.util.Stack();
            this.currentClasses = new java.util.Stack();
            this.myClassLoader = null;
            this.maxClasses = 10000;
            this.addMethods = new java.util.HashMap();
            this.mostRecentLineNumber = -1;
            this.cClassMap = new java.util.HashMap();
            this.config = config;
            this.hostLanguage = hostLanguage;
            // With the amxi property on, one switch enables tracing and debug mode together, and
            // the trace directory falls back to "saxonByteCode" when amxj gives no value.
            if (config.getBooleanProperty(net.sf.saxon.lib.Feature.amxi)) {
                this.flags = com.weldelia.objectweb.asm.ClassWriter.COMPUTE_MAXS;
                this.displayByteCode = true;
                this.debugByteCode = true;
                this.debugByteCodeDirectory = ((string)(config.getConfigurationProperty(net.sf.saxon.lib.Feature.amxj)));
                if ((this.debugByteCodeDirectory == null)) {
                    this.debugByteCodeDirectory = "saxonByteCode";
                }
            }
            // amxq enables tracing alone; debugByteCodeDirectory stays null, so listings go to
            // System.out.
            if (config.getBooleanProperty(net.sf.saxon.lib.Feature.amxq)) {
                this.displayByteCode = true;
            }
            // Read in every case, so the amyh property must give an Integer. Its value replaces
            // the 10000 default set above.
            this.maxClasses = ((java.lang.Integer)(config.getConfigurationProperty(net.sf.saxon.lib.Feature.amyh))).intValue();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Generator getCurrentGenerator() {
            // Reads the generator field of the top method entry. Unlike getCurrentMethod, this
            // does not check for an empty stack first.
            return ((Generator)(((GeneratedMethodInfo)(this.currentMethods.peek())).currentGenerator));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GeneratedMethodInfo getCurrentMethod() {
            // An empty method stack gives null here. Callers such as pushNewOutputterInfo and
            // compileToSequence then use the result without a null check.
            if (this.currentMethods.isEmpty()) {
                return null;
            }
            GeneratedMethodInfo current = ((GeneratedMethodInfo)(this.currentMethods.peek()));
            // Compares the entry's accessor result with the field that getCurrentGenerator reads
            // from the same top entry. The two agree as long as GeneratedMethodInfo returns that
            // field unchanged.
            if (((object)(current.getCurrentGenerator()) != (object)(this.getCurrentGenerator()))) {
                string s = "Generator mismatch";
                throw new java.lang.AssertionError(((object)(s)));
            }
            return current;
        }
        
        public virtual bool isDebugByteCode() {
            return this.debugByteCode;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual StaticVariableInfo allocateStaticVariableInfo(object value) {
            // Constants are deduplicated per generated class by identity wrapper. Passing the same
            // value twice while one class is open returns the first StaticVariableInfo, so both
            // uses share one static field.
            ObjectIdentityWrapper wrap = new ObjectIdentityWrapper(value);
            if ((this.getCurrentClass().staticVarsMap.get(((object)(wrap))) != null)) {
                return ((StaticVariableInfo)(this.getCurrentClass().staticVarsMap.get(((object)(wrap)))));
            }
            // Field names are "n", then the simple class name with any trailing "[]" removed, then
            // a unique number. For example, a value whose class is IntegerValue, taken when the
            // sequence is at 42, gives "nIntegerValue42", and a String[] taken at 43 gives
            // "nString43".
            string name = java.lang.Object.instancehelper_getClass(value).getSimpleName();
            if (java.lang.String.instancehelper_endsWith(java.lang.Object.instancehelper_getClass(value).getSimpleName(), "[]")) {
                name = "n" + java.lang.String.instancehelper_substring(name, 0, (java.lang.String.instancehelper_length(name) - 2)) + getUniqueNumber();
            }
            else {
                name = "n" + name + getUniqueNumber();
            }
            StaticVariableInfo info = new StaticVariableInfo();
            info.name = name;
            java.lang.Class baseClazz = java.lang.Object.instancehelper_getClass(value);
            // Walks up past any superclasses whose names begin with "gen_". The static field's
            // declared type is the first ancestor without that prefix, so the emitted field
            // descriptor names a class outside that prefix.
            while (java.lang.String.instancehelper_startsWith(baseClazz.getName(), "gen_")) {
                baseClazz = baseClazz.getSuperclass();
            }
            info.classVar = baseClazz;
            info.@object = value;
            // Recorded on the current class only. makeClass later declares one static field per
            // entry and assigns the stored object to it after loading.
            this.getCurrentClass().staticVarsMap.put(((object)(wrap)), ((object)(info)));
            return info;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GeneratedClassInfo getCurrentClass() {
            return ((GeneratedClassInfo)(this.currentClasses.peek()));
        }
        
        public virtual net.sf.saxon.Configuration getConfiguration() {
            return this.config;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void generateDynamicError(string message, string errorCode, javax.xml.transform.SourceLocator locator, bool isTypeError) {
            // Converted to an int and back to a bool; the value pushed below is the same as
            // isTypeError.
            int typeCode = isTypeError ? 1 : 0;
            Generator generator = this.getCurrentGenerator();
            // The five pushes must match the parameter order of Callback.makeXPathException:
            // message, error code, system id, line number, type-error flag. pushLocation always
            // contributes two values so the count holds.
            generator.push(message);
            generator.push(errorCode);
            this.pushLocation(locator, generator);
            generator.push(((bool)(((int)(typeCode)) != 0)));
            generator.invokeStaticMethod(ikvm.@internal.ClassLiteral<Callback>.Value, "makeXPathException", new java.lang.Class[] {
                        ikvm.@internal.ClassLiteral<java.lang.String>.Value, 
                        ikvm.@internal.ClassLiteral<java.lang.String>.Value, 
                        ikvm.@internal.ClassLiteral<java.lang.String>.Value, 
                        java.lang.Integer.TYPE, 
                        java.lang.Boolean.TYPE});
            // Throws the exception object left on the operand stack by makeXPathException, so the
            // generated code never falls through past this point.
            generator.throwException();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void generateGetOutputter() {
            // Requires an outputter slot. pushNewMethodInfo records -1 for iterate, evaluateItem
            // and effectiveBooleanValue, so this works only inside process, where the slot is
            // argument 0, or after pushNewOutputterInfo has saved one in a local.
            GeneratedMethodInfo info = ((GeneratedMethodInfo)(this.currentMethods.peek()));
            if ((info.getOutputterPosition() == -1)) {
                throw new java.lang.AssertionError();
            }
            // loadArgOrLocal receives only the recorded position, so it must be given a slot whose
            // kind matches what was recorded.
            this.getCurrentGenerator().loadArgOrLocal(info.getOutputterPosition());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void compileToItem(net.sf.saxon.expr.Expression expr) {
            // The compiler is looked up on the original node, which may be a ByteCodeCandidate
            // wrapper, before the node is unwrapped. The compiler then receives the base
            // expression. compileToIterator, compileToPrimitive, compileToPush and
            // compileToBoolean keep the same order.
            ExpressionCompiler excomp = this.getExpressionCompiler(expr);
            if ((expr is ByteCodeCandidate)) {
                expr = ((ByteCodeCandidate)(expr)).getBaseExpression();
            }
            excomp.compileToItem(this, expr);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void compileToIterator(net.sf.saxon.expr.Expression expr) {
            ExpressionCompiler excomp = this.getExpressionCompiler(expr);
            if ((expr is ByteCodeCandidate)) {
                expr = ((ByteCodeCandidate)(expr)).getBaseExpression();
            }
            excomp.compileToIterator(this, expr);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void compileToPrimitive(net.sf.saxon.expr.Expression expr, java.lang.Class requiredClass, OnEmpty onEmpty) {
            ExpressionCompiler excomp = this.getExpressionCompiler(expr);
            if ((expr is ByteCodeCandidate)) {
                expr = ((ByteCodeCandidate)(expr)).getBaseExpression();
            }
            excomp.compileToPrimitive(this, expr, requiredClass, onEmpty);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void generateGetContext() {
            // Contexts that arrive as method parameters are loaded with loadArg and those saved by
            // initNewMethod with loadLocal; the recorded flag decides which.
            GeneratedMethodInfo info = ((GeneratedMethodInfo)(this.currentMethods.peek()));
            if (info.isContextVariableAnArgument()) {
                this.getCurrentGenerator().loadArg(info.getContextVariablePosition());
            }
            else {
                this.getCurrentGenerator().loadLocal(info.getContextVariablePosition());
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual CompiledExpression compileToByteCode(net.sf.saxon.expr.Expression expr, string objectName, int evaluationModes) {
            try {
                // Counts toward the class limit before anything else, so a build that fails still
                // uses up one slot.
                this.checkMaxClassesLimit();
                com.weldelia.objectweb.asm.ClassWriter cw = new com.weldelia.objectweb.asm.ClassWriter(((int)(this.flags)));
                // The name is "EE_", the cleaned object name, "_", a unique number, and then the
                // expression hash with its sign bit cleared so no minus sign appears. For example,
                // "my fn" with sequence 7 and hash 12345 gives "EE_myfn_712345".
                string className = "EE_" + this.makeValidJavaName(objectName) + "_" + getUniqueNumber() + (expr.hashCode() & int.MaxValue);
                // When display is on, cv is a tracing wrapper around cw. The class bytes still
                // come from cw, so tracing does not change the output.
                com.weldelia.objectweb.asm.ClassVisitor cv = this.makeAnnotatedTraceClassVisitor(cw, className);
                cw.visitSource(expr.getLocation().getSystemId(), null);
                // The generated class is public, extends GeneratedCode and implements no
                // interfaces.
                cv.visit(49, 1, className, null, "com/weldelia/ee/bytecode/GeneratedCode", new string[0]);
                // Pushed before any method is emitted because compilers that allocate static
                // constants write into the top class entry.
                this.pushNewClassInfo(className, ikvm.@internal.ClassLiteral<GeneratedCode>.Value, cw);
                com.weldelia.objectweb.asm.commons.Method method = com.weldelia.objectweb.asm.commons.Method.getMethod("void <init> ()");
                // Emits a no-argument constructor that only calls the GeneratedCode constructor;
                // makeClass and the newInstance call below rely on it.
                Generator generator = new Generator(1, method, false, cv);
                ExpressionCompiler.visitLineNumber(this, generator, expr);
                generator.loadThis();
                ((com.weldelia.objectweb.asm.commons.GeneratorAdapter)(generator)).invokeConstructor(com.weldelia.objectweb.asm.Type.getType(ikvm.@internal.ClassLiteral<GeneratedCode>.Value), method);
                generator.returnValue();
                generator.endMethod();
                // Mode bit 2 gives a directly compiled iterate method. The context is argument 0
                // and there is no outputter (-1).
                if ((evaluationModes & 2) != 0) {
                    method = com.weldelia.objectweb.asm.commons.Method.getMethod("net.sf.saxon.om.SequenceIterator iterate(net.sf.saxon.expr.XPathContext)");
                    generator = new Generator(1, method, true, cv);
                    this.pushNewMethodInfo(generator, true, 0, -1);
                    try {
                        this.compileToIterator(expr);
                    }
                    catch (CannotCompileException e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    generator.returnValue();
                    try {
                        generator.endMethod();
                    }
                    catch (java.lang.Exception e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    this.popCurrentMethodInfo();
                }
                // Mode bit 1 gives a directly compiled evaluateItem method.
                if ((evaluationModes & 1) != 0) {
                    method = com.weldelia.objectweb.asm.commons.Method.getMethod("net.sf.saxon.om.Item evaluateItem(net.sf.saxon.expr.XPathContext)");
                    generator = new Generator(1, method, true, cv);
                    this.pushNewMethodInfo(generator, true, 0, -1);
                    try {
                        this.compileToItem(expr);
                    }
                    catch (CannotCompileException e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    generator.returnValue();
                    try {
                        generator.endMethod();
                    }
                    catch (java.lang.Exception e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    this.popCurrentMethodInfo();
                    // When bit 1 is set but bit 2 is not, iterate is synthesized as
                    // SingletonIterator.makeIterator(evaluateItem(context)). With modes = 1 the
                    // class gets both methods, and with modes = 3 both are compiled directly
                    // instead.
                    if ((evaluationModes & 2) == 0) {
                        method = com.weldelia.objectweb.asm.commons.Method.getMethod("net.sf.saxon.om.SequenceIterator iterate(net.sf.saxon.expr.XPathContext)");
                        generator = new Generator(1, method, true, cv);
                        this.pushNewMethodInfo(generator, true, 0, -1);
                        generator.loadThis();
                        generator.loadArg(0);
                        generator.invokeInstanceMethod(ikvm.@internal.ClassLiteral<GeneratedCode>.Value, "evaluateItem", new java.lang.Class[] {
                                    ikvm.@internal.ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
                        generator.invokeStaticMethod(ikvm.@internal.ClassLiteral<net.sf.saxon.tree.iter.SingletonIterator>.Value, "makeIterator", new java.lang.Class[] {
                                    ikvm.@internal.ClassLiteral<net.sf.saxon.om.Item>.Value});
                        generator.returnValue();
                        try {
                            generator.endMethod();
                        }
                        catch (java.lang.Exception e) {
                            this.handleCodeGeneratorException(objectName, e);
                            return null;
                        }
                        this.popCurrentMethodInfo();
                    }
                }
                // Tested for equality, not as a bit. Only modes exactly 32 compile
                // effectiveBooleanValue and then build evaluateItem as BooleanValue.get of that
                // result and iterate as a singleton of evaluateItem. With modes = 33 this block is
                // skipped and bit 1 applies instead.
                if ((evaluationModes == 32)) {
                    method = com.weldelia.objectweb.asm.commons.Method.getMethod("boolean effectiveBooleanValue(net.sf.saxon.expr.XPathContext)");
                    generator = new Generator(1, method, true, cv);
                    this.pushNewMethodInfo(generator, true, 0, -1);
                    try {
                        this.compileToBoolean(expr);
                    }
                    catch (CannotCompileException e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    generator.returnValue();
                    try {
                        generator.endMethod();
                    }
                    catch (java.lang.Exception e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    this.popCurrentMethodInfo();
                    method = com.weldelia.objectweb.asm.commons.Method.getMethod("net.sf.saxon.om.Item evaluateItem(net.sf.saxon.expr.XPathContext)");
                    generator = new Generator(1, method, true, cv);
                    this.pushNewMethodInfo(generator, true, 0, -1);
                    generator.loadThis();
                    generator.loadArg(0);
                    generator.invokeInstanceMethod(ikvm.@internal.ClassLiteral<GeneratedCode>.Value, "effectiveBooleanValue", new java.lang.Class[] {
                                ikvm.@internal.ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
                    generator.invokeStaticMethod(ikvm.@internal.ClassLiteral<net.sf.saxon.value.BooleanValue>.Value, "get", new java.lang.Class[] {
                                java.lang.Boolean.TYPE});
                    generator.returnValue();
                    try {
                        generator.endMethod();
                    }
                    catch (java.lang.Exception e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    this.popCurrentMethodInfo();
                    method = com.weldelia.objectweb.asm.commons.Method.getMethod("net.sf.saxon.om.SequenceIterator iterate(net.sf.saxon.expr.XPathContext)");
                    generator = new Generator(1, method, true, cv);
                    this.pushNewMethodInfo(generator, true, 0, -1);
                    generator.loadThis();
                    generator.loadArg(0);
                    generator.invokeInstanceMethod(ikvm.@internal.ClassLiteral<GeneratedCode>.Value, "evaluateItem", new java.lang.Class[] {
                                ikvm.@internal.ClassLiteral<net.sf.saxon.expr.XPathContext>.Value});
                    generator.invokeStaticMethod(ikvm.@internal.ClassLiteral<net.sf.saxon.tree.iter.SingletonIterator>.Value, "makeIterator", new java.lang.Class[] {
                                ikvm.@internal.ClassLiteral<net.sf.saxon.om.Item>.Value});
                    generator.returnValue();
                    try {
                        generator.endMethod();
                    }
                    catch (java.lang.Exception e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    this.popCurrentMethodInfo();
                }
                // Mode bit 4 gives process(Outputter, XPathContext). The context is argument 1 and
                // the outputter is argument 0, matching the parameter order in the descriptor.
                if ((evaluationModes & 4) != 0) {
                    method = com.weldelia.objectweb.asm.commons.Method.getMethod("void process(net.sf.saxon.event.Outputter, net.sf.saxon.expr.XPathContext)");
                    generator = new Generator(1, method, true, cv);
                    this.pushNewMethodInfo(generator, true, 1, 0);
                    ExpressionCompiler.visitLineNumber(this, generator, expr);
                    try {
                        this.compileToPush(expr);
                    }
                    catch (CannotCompileException e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    generator.returnValue();
                    try {
                        generator.endMethod();
                    }
                    catch (java.lang.Exception e) {
                        this.handleCodeGeneratorException(objectName, e);
                        return null;
                    }
                    this.popCurrentMethodInfo();
                }
                // Emits the helper methods registered through addNewMethod while the bodies above
                // were compiled. This must happen before visitEnd closes the class.
                java.util.Iterator iter1 = this.addMethods.values().iterator();
                while (iter1.hasNext()) {
                    GeneratedExpression generated = ((GeneratedExpression)(iter1.next()));
                    generated.getExpressionCompiler().generateMethod(this, generated.getExpression(), cv);
                }
                cv.visitEnd();
                // Text that names the object, its line and its system id, used by verify when it
                // reports a failure.
                string err = objectName + " at line " + expr.getLocation().getLineNumber() + " in " + expr.getLocation().getSystemId();
                try {
                    // If verification throws IllegalStateException, each operand's child
                    // expression is compiled as its own class with the same modes, and each
                    // attempt is reported on stderr. Afterwards control continues to makeClass
                    // with this class's bytes.
                    ExpressionCompiler.verify(cw, err, this.isDebugByteCode());
                }
                catch (java.lang.IllegalStateException) {
                    java.util.Iterator operandIter = expr.operands().iterator();
                    while (operandIter.hasNext()) {
                        net.sf.saxon.expr.Operand arg = ((net.sf.saxon.expr.Operand)(operandIter.next()));
                        net.sf.saxon.expr.Expression child = arg.getChildExpression();
                        java.lang.System.err.println("Trying to compile " + child.toString());
                        this.compileToByteCode(child, child.toString(), evaluationModes);
                    }
                }
                // On success makeClass pops this class's entry from currentClasses, which balances
                // the push at the top of this method.
                java.lang.Class newClass = this.makeClass(cw, className);
                GeneratedCode generatedInstance;
                try {
                    // Instantiated through the no-argument constructor emitted above.
                    // Instantiation and access errors are printed, and null is returned.
                    generatedInstance = ((GeneratedCode)(newClass.newInstance(getCallerId())));
                }
                catch (java.lang.InstantiationException e) {
                    e.printStackTrace();
                    return null;
                }
                catch (java.lang.IllegalAccessException e) {
                    e.printStackTrace();
                    return null;
                }
                // The configuration is set on the instance before it is wrapped in a
                // CompiledExpression and handed back.
                generatedInstance.setConfiguration(this.config);
                CompiledExpression compiled = new CompiledExpression(expr, generatedInstance);
                compiled.setClassName(className);
                return compiled;
            }
            catch (java.lang.Throwable e) {
                // Only VerifyError, ClassFormatError and RuntimeException are handled here; any
                // other Throwable is rethrown. Handled failures are reported, the class entry is
                // popped, and null is returned, unless handleCodeGeneratorException throws first
                // in debug or assertion mode.
                if (!(e is java.lang.VerifyError || e is java.lang.ClassFormatError || e is java.lang.RuntimeException)) {
                    throw;
                }
                this.handleCodeGeneratorException(objectName, e);
                this.currentClasses.pop();
                return null;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void compileToPush(net.sf.saxon.expr.Expression expr) {
            ExpressionCompiler excomp = this.getExpressionCompiler(expr);
            if ((expr is ByteCodeCandidate)) {
                expr = ((ByteCodeCandidate)(expr)).getBaseExpression();
            }
            excomp.compileToPush(this, expr);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void compileToBoolean(net.sf.saxon.expr.Expression expr) {
            ExpressionCompiler excomp = this.getExpressionCompiler(expr);
            if ((expr is ByteCodeCandidate)) {
                expr = ((ByteCodeCandidate)(expr)).getBaseExpression();
            }
            excomp.compileToBoolean(this, expr);
        }
        
        public virtual net.sf.saxon.s9api.HostLanguage getHostLanguage() {
            return this.hostLanguage;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void pushNewOutputterInfo(Generator ga) {
            // Expects an Outputter on top of the operand stack. It stores that value in a fresh
            // local and records the slot so generateGetOutputter loads it. Each call should be
            // paired with popOutputterInfo.
            GeneratedMethodInfo current = this.getCurrentMethod();
            int local = ((int)(current.allocateLocal(ikvm.@internal.ClassLiteral<net.sf.saxon.@event.Outputter>.Value)));
            ga.storeLocal(((int)(local)));
            current.pushOutputterInfo(((int)(local)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void popOutputterInfo() {
            GeneratedMethodInfo current = this.getCurrentMethod();
            current.popOutputterInfo();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool isInRangeForInt(net.sf.saxon.expr.Expression exp) {
            // Returns false whenever the expression reports no static bounds. For example, bounds
            // [0, 10] give true, and bounds [0, 2147483648] give false because the upper bound
            // exceeds int.MaxValue.
            net.sf.saxon.value.IntegerValue[] bounds = exp.getIntegerBounds();
            return bounds != null 
                        && bounds[0].compareTo((long)int.MinValue) >= 0 
                        && bounds[1].compareTo((long)int.MaxValue) <= 0;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool isInRangeForLong(net.sf.saxon.expr.Expression exp) {
            // Same test as isInRangeForInt, but against the long limits. Bounds held as
            // IntegerValue can lie outside them.
            net.sf.saxon.value.IntegerValue[] bounds = exp.getIntegerBounds();
            return bounds != null 
                        && bounds[0].compareTo(long.MinValue) >= 0 
                        && bounds[1].compareTo(long.MaxValue) <= 0;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual java.lang.Class getCompiledClass(net.sf.saxon.expr.Expression expr) {
            // Looks the expression up by identity wrapper and returns the Class stored by
            // setCompiledClass, or null when none was stored.
            ObjectIdentityWrapper wrap = new ObjectIdentityWrapper(expr);
            if ((this.cClassMap.get(((object)(wrap))) != null)) {
                return ((java.lang.Class)(((StaticSubClasses)(this.cClassMap.get(((object)(wrap))))).@object));
            }
            return null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setCompiledClass(net.sf.saxon.expr.Expression expr, java.lang.Class clss) {
            // The record keeps the expression name next to the class. A later call for an equal
            // wrapper replaces the earlier entry.
            StaticSubClasses subClass = new StaticSubClasses();
            subClass.name = expr.getExpressionName();
            subClass.@object = clss;
            ObjectIdentityWrapper wrap = new ObjectIdentityWrapper(expr);
            this.cClassMap.put(((object)(wrap)), ((object)(subClass)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isLanguagePrimitiveType(net.sf.saxon.type.AtomicType targetType) {
            // True only for the six fingerprints listed; any other fingerprint gives false.
            int typeAsInt = ((int)(targetType.getFingerprint()));
            return typeAsInt == 513 
                        || typeAsInt == 514 
                        || typeAsInt == 517 
                        || typeAsInt == 516 
                        || typeAsInt == 631 
                        || typeAsInt == 533;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ExpressionCompiler getNamedExpressionCompiler(string name) {
            // On a cache miss the compiler is created by class name under the bytecode package.
            // For example, "FooCompiler" becomes "com.weldelia.ee.bytecode.FooCompiler". The
            // instance is cached in the static map and shared by every service. A lookup failure
            // becomes an AssertionError.
            ExpressionCompiler obj = ((ExpressionCompiler)(CompilerService.expressionCompilers.get(name)));
            if ((obj == null)) {
                try {
                    obj = ((ExpressionCompiler)(this.config.getInstance("com.weldelia.ee.bytecode." + name, null)));
                    CompilerService.expressionCompilers.put(name, ((object)(obj)));
                }
                catch (net.sf.saxon.trans.XPathException e) {
                    throw new java.lang.AssertionError(((object)(e)));
                }
            }
            return obj;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void addNewMethod(ExpressionCompiler ec, net.sf.saxon.expr.Expression e) {
            // Deferred until compileToByteCode emits the extra methods. Because the map key is the
            // compiler, only the last expression registered for each compiler is kept.
            GeneratedExpression ge = new GeneratedExpression(this, ec, e);
            this.addMethods.put(((object)(ec)), ((object)(ge)));
        }
        
        public virtual java.util.Stack getCurrentMethods() {
            return this.currentMethods;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void compileToPrimitive(net.sf.saxon.expr.Expression expr, java.lang.Class c) {
            ExpressionCompiler excomp = this.getExpressionCompiler(expr);
            if ((expr is ByteCodeCandidate)) {
                expr = ((ByteCodeCandidate)(expr)).getBaseExpression();
            }
            // Same as the four-argument overload, but passes null as the OnEmpty argument.
            excomp.compileToPrimitive(this, expr, c, null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual com.weldelia.ee.bytecode.simtype.AtomicTypeValidator compileAtomicValidator(com.weldelia.ee.schema.UserAtomicType type, net.sf.saxon.lib.ConversionRules rules) {
            // Called outside the try block, so a limit failure here goes back to the caller
            // instead of reaching the catch blocks below.
            this.checkMaxClassesLimit();
            string typeName;
            // Anonymous types have no usable name, so their description is used as the base of the
            // class name.
            if (type.isAnonymousType()) {
                typeName = type.getDescription();
            }
            else {
                typeName = type.getTypeName().getDisplayName();
            }
            try {
                com.weldelia.objectweb.asm.ClassWriter cw = new com.weldelia.objectweb.asm.ClassWriter(((int)(this.flags)));
                // Named "TYPE_", then the cleaned type name, "_" and a unique number. The class
                // extends AtomicTypeValidator, as declared on the next line.
                string className = "TYPE_" + this.makeValidJavaName(typeName) + "_" + getUniqueNumber();
                com.weldelia.objectweb.asm.ClassVisitor cv = this.makeAnnotatedTraceClassVisitor(cw, className);
                cv.visit(49, 1, className, null, "com/weldelia/ee/bytecode/simtype/AtomicTypeValidator", new string[0]);
                this.pushNewClassInfo(className, ikvm.@internal.ClassLiteral<GeneratedCode>.Value, cw);
                com.weldelia.objectweb.asm.commons.Method method = com.weldelia.objectweb.asm.commons.Method.getMethod("void <init> ()");
                Generator generator = new Generator(1, method, false, cv);
                generator.loadThis();
                ((com.weldelia.objectweb.asm.commons.GeneratorAdapter)(generator)).invokeConstructor(com.weldelia.objectweb.asm.Type.getType(ikvm.@internal.ClassLiteral<com.weldelia.ee.bytecode.simtype.AtomicTypeValidator>.Value), method);
                generator.returnValue();
                generator.endMethod();
                method = com.weldelia.objectweb.asm.commons.Method.getMethod("net.sf.saxon.type.ValidationFailure validate(java.lang.CharSequence)");
                generator = new Generator(1, method, true, cv);
                // validate(CharSequence) has no XPathContext, so the context position 0 is
                // recorded as a local rather than an argument, and no outputter is recorded.
                this.pushNewMethodInfo(generator, false, 0, -1);
                try {
                    com.weldelia.ee.bytecode.simtype.AtomicTypeValidatorCompiler avc = new com.weldelia.ee.bytecode.simtype.AtomicTypeValidatorCompiler(type);
                    // AtomicTypeValidatorCompiler emits the body of validate through this
                    // service's current generator, using the given conversion rules.
                    avc.compileAtomicValidator(this, rules);
                }
                catch (CannotCompileException e) {
                    this.handleCodeGeneratorException(typeName, e);
                    return null;
                }
                generator.returnValue();
                try {
                    generator.endMethod();
                }
                catch (java.lang.Exception e) {
                    this.handleCodeGeneratorException(typeName, e);
                    return null;
                }
                this.popCurrentMethodInfo();
                cv.visitEnd();
                // Unlike compileToByteCode, a verification failure here is not retried; it goes to
                // the catch blocks below.
                ExpressionCompiler.verify(cw, typeName, this.isDebugByteCode());
                java.lang.Class newClass = this.makeClass(cw, className);
                try {
                    com.weldelia.ee.bytecode.simtype.AtomicTypeValidator emptyValidator = ((com.weldelia.ee.bytecode.simtype.AtomicTypeValidator)(newClass.newInstance(getCallerId())));
                    return emptyValidator;
                }
                catch (java.lang.InstantiationException e) {
                    e.printStackTrace();
                    return null;
                }
                catch (java.lang.IllegalAccessException e) {
                    e.printStackTrace();
                    return null;
                }
            }
            catch (java.lang.UnsupportedOperationException e) {
                if (this.isDebugByteCode()) {
                    java.lang.System.err.println("Cannot compile " + typeName + ": " + e.getMessage());
                    e.printStackTrace(java.lang.System.err);
                }
                else if (this.config.isTiming()) {
                    this.config.getLogger().warning("Cannot compile " + typeName + "(" + e.getMessage() + ") - using interpreter");
                }
                this.currentClasses.pop();
                return null;
            }
            catch (java.lang.Throwable e) {
                // Only VerifyError, ClassFormatError and RuntimeException are handled. In debug
                // mode they are printed and rethrown with the class entry still pushed; otherwise
                // the class entry is popped and null is returned.
                if (!(e is java.lang.VerifyError || e is java.lang.ClassFormatError || e is java.lang.RuntimeException)) {
                    throw;
                }
                if (this.isDebugByteCode()) {
                    java.lang.System.err.println("Cannot compile " + typeName + ": " + e.getMessage());
                    e.printStackTrace(java.lang.System.err);
                    throw;
                }
                if (this.config.isTiming()) {
                    this.config.getLogger().warning("Cannot compile " + typeName + "(" + e.getMessage() + ") - using interpreter");
                }
                this.currentClasses.pop();
                return null;
            }
        }
        
        public static int getUniqueNumber() {
            // Returns the current value and then increments it, so the first number given out is
            // 0.
            return sequenceNumber++;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual com.weldelia.objectweb.asm.ClassVisitor makeAnnotatedTraceClassVisitor(com.weldelia.objectweb.asm.ClassVisitor cv, string className) {
            // When display is on, the class writer is wrapped so every visit is also written as
            // text to "<className>.txt". createPrintWriter opens that file in append mode, or uses
            // System.out.
            if (this.isDisplayByteCode()) {
                java.io.PrintWriter logPrintWriter = this.createPrintWriter(className+".txt");
                return new com.weldelia.objectweb.asm.util.TraceClassVisitor(cv, logPrintWriter);
            }
            return cv;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void pushNewClassInfo(string className, java.lang.Class superclass, com.weldelia.objectweb.asm.ClassWriter cw) {
            // The entry starts with an empty staticVarsMap. allocateStaticVariableInfo fills it
            // while methods are emitted, and makeClass reads it.
            GeneratedClassInfo info = new GeneratedClassInfo();
            info.setClassWriter(cw);
            info.setSuperClass(superclass);
            info.setClassName(className);
            this.currentClasses.push(((object)(info)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual java.lang.Class makeClass(com.weldelia.objectweb.asm.ClassWriter writer, string className) {
            com.weldelia.objectweb.asm.ClassWriter cw = writer;
            com.weldelia.objectweb.asm.ClassVisitor cv = this.makeAnnotatedTraceClassVisitor(cw, className);
            // The top class entry must belong to the class being finished, which catches a push or
            // pop imbalance left by nested compilation.
            if (!java.lang.String.instancehelper_equals(this.getCurrentClass().className, ((object)(className)))) {
                string s = this.getCurrentClass().className+" != "+className;
                throw new java.lang.AssertionError(((object)(s)));
            }
            StaticVariableInfo staticVariableInfo;
            {
                java.util.Iterator iter0 = this.getCurrentClass().staticVarsMap.values().iterator();
                while (iter0.hasNext()) {
                    staticVariableInfo = ((StaticVariableInfo)(iter0.next()));
                    // Each stored constant becomes a field whose type is the classVar worked out
                    // in allocateStaticVariableInfo. The set(null, ...) call below requires these
                    // fields to be static.
                    cv.visitField(9, staticVariableInfo.name, com.weldelia.objectweb.asm.Type.getType(staticVariableInfo.classVar).getDescriptor(), null, null).visitEnd();
                }
            }
            cv.visitEnd();
            byte[] buf = writer.toByteArray();
            // The loader is made once per service from the platform and then reused for every
            // later class.
            if ((this.myClassLoader == null)) {
                this.myClassLoader = net.sf.saxon.Version.platform.makeGeneratedClassLoader(this.config, java.lang.Object.instancehelper_getClass(((object)(this))));
            }
            try {
                ((GeneratedClassLoader)(this.myClassLoader)).registerClass(className, buf);
                java.lang.Class newClass = this.myClassLoader.loadClass(className);
                // An instance is created and discarded before the static fields are assigned.
                newClass.newInstance(getCallerId());
                java.util.Iterator iter1 = this.getCurrentClass().staticVarsMap.values().iterator();
                while (iter1.hasNext()) {
                    staticVariableInfo = ((StaticVariableInfo)(iter1.next()));
                    try {
                        // Puts each constant's object into its field. The generated code reads
                        // these fields, so every field must be set before the instance is used.
                        newClass.getField(staticVariableInfo.name, getCallerId()).set(null, staticVariableInfo.@object, getCallerId());
                    }
                    catch (java.lang.NoSuchFieldException e) {
                        // A missing field is reported by printing the field name and the class
                        // bytes decoded as UTF-8, and then an AssertionError is thrown.
                        java.lang.System.@out.println(staticVariableInfo.name+" NoSuchException error");
                        string err = java.lang.String.newhelper(buf, "UTF-8");
                        java.lang.System.@out.println(err);
                        throw new java.lang.AssertionError(((object)(e)));
                    }
                }
                // Popped only after loading succeeds. On failure the AssertionError leaves the
                // entry on the stack.
                this.currentClasses.pop();
                return newClass;
            }
            catch (java.lang.Exception e) {
                throw new java.lang.AssertionError(((object)(e)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void pushNewMethodInfo(Generator ga, bool contextIsArgument, int contextVariablePosition, int outputterVariablePosition) {
            // The flag is converted to an int and back; the value passed to
            // pushContextVariableInfo equals contextIsArgument.
            int bool2;
            if (contextIsArgument) {
                bool2 = 1;
            }
            else {
                bool2 = 0;
            }
            this.mostRecentLineNumber = -1;
            GeneratedMethodInfo methodInfo = new GeneratedMethodInfo();
            methodInfo.currentGenerator = ga;
            methodInfo.debug = ((bool)(this.isDebugByteCode()));
            methodInfo.pushContextVariableInfo(((int)(contextVariablePosition)), ((bool)(((int)(bool2)) != 0)));
            // A position of -1 records that the method has no outputter, and generateGetOutputter
            // rejects that value.
            methodInfo.pushOutputterInfo(((int)(outputterVariablePosition)));
            this.currentMethods.push(((object)(methodInfo)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void initNewMethod(Generator ga, bool holdReceiverAsLocal) {
            // Stores the value on top of the operand stack into the local at the recorded context
            // position, then pushes an outputter entry of -1 so the new method starts with no
            // outputter.
            GeneratedMethodInfo methodInfo = ((GeneratedMethodInfo)(this.currentMethods.peek()));
            ga.storeLocal(((int)(methodInfo.getContextVariablePosition())));
            methodInfo.pushOutputterInfo(-1);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void popCurrentMethodInfo() {
            ((GeneratedMethodInfo)(this.currentMethods.peek())).checkLabels();
            this.currentMethods.pop();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void generateParameterizedDynamicError(MessageBuilder builder, string errorCode, javax.xml.transform.SourceLocator locator, bool isTypeError) {
            int typeCode = isTypeError ? 1 : 0;
            Generator generator = this.getCurrentGenerator();
            // The builder emits code that leaves the message string on the operand stack, in place
            // of the constant that generateDynamicError pushes. The remaining four values and the
            // call are the same.
            builder.generateErrorMessage();
            generator.push(errorCode);
            this.pushLocation(locator, generator);
            generator.push(((bool)(((int)(typeCode)) != 0)));
            generator.invokeStaticMethod(ikvm.@internal.ClassLiteral<Callback>.Value, "makeXPathException", new java.lang.Class[] {
                        ikvm.@internal.ClassLiteral<java.lang.String>.Value, 
                        ikvm.@internal.ClassLiteral<java.lang.String>.Value, 
                        ikvm.@internal.ClassLiteral<java.lang.String>.Value, 
                        java.lang.Integer.TYPE, 
                        java.lang.Boolean.TYPE});
            generator.throwException();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void compileToSequence(net.sf.saxon.expr.Expression expression) {
            Generator generator = this.getCurrentGenerator();
            GeneratedMethodInfo info = this.getCurrentMethod();
            // Whichever branch runs, one Sequence value is left on the operand stack. Variable
            // references are handed to VariableReferenceCompiler.
            if ((expression is net.sf.saxon.expr.VariableReference)) {
                VariableReferenceCompiler.compileToSequence(this, ((net.sf.saxon.expr.VariableReference)(expression)));
            }
            else if ((expression is net.sf.saxon.expr.Literal)) {
                // An empty literal becomes EmptySequence.getInstance(); any other literal value is
                // held in a static field through allocateStatic.
                if (net.sf.saxon.expr.Literal.isEmptySequence(expression)) {
                    generator.invokeStaticMethod(ikvm.@internal.ClassLiteral<net.sf.saxon.value.EmptySequence>.Value, "getInstance", new java.lang.Class[] {
                            });
                }
                else {
                    ExpressionCompiler.allocateStatic(this, ((net.sf.saxon.expr.Literal)(expression)).getValue());
                }
            }
            else if (net.sf.saxon.value.Cardinality.allowsMany(expression.getCardinality())) {
                this.compileToIterator(expression);
                generator.invokeInstanceMethod(ikvm.@internal.ClassLiteral<net.sf.saxon.om.SequenceIterator>.Value, "materialize", new java.lang.Class[] {
                            });
            }
            else {
                this.compileToItem(expression);
                // compileToItem can leave null for an empty result, and null is replaced by the
                // empty sequence. For null, dup gives [null, null], ifNonNull pops one and falls
                // through, pop clears the stack, and getInstance pushes the empty sequence. For an
                // item the branch jumps and [item] is kept.
                if (net.sf.saxon.value.Cardinality.allowsZero(expression.getCardinality())) {
                    LabelInfo notEmpty = info.newLabel("nonNull");
                    generator.dup();
                    generator.ifNonNull(notEmpty.label());
                    generator.pop();
                    generator.invokeStaticMethod(ikvm.@internal.ClassLiteral<net.sf.saxon.value.EmptySequence>.Value, "getInstance", new java.lang.Class[] {
                                });
                    info.placeLabel(notEmpty);
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string makeValidJavaName(string name) {
            // Spaces are removed and the result is cut to 256 characters before characters are
            // mapped. For example, "my fn/x-y" becomes "myfn/x-y" and then "myfn_Slash_x_y".
            // Expanding slashes can make the result longer than 256.
            name = java.lang.String.instancehelper_replaceAll(name, " ", "");
            if ((java.lang.String.instancehelper_length(name) > 256)) {
                name = java.lang.String.instancehelper_substring(name, 0, 256);
            }
            net.sf.saxon.tree.util.FastStringBuffer buff = new net.sf.saxon.tree.util.FastStringBuffer(((int)(java.lang.String.instancehelper_length(name))));
            this.appendJavaName(name, buff);
            return buff.toString();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void handleCodeGeneratorException(string objectName, System.Exception exception) {
            // For a CannotCompileException tied to an expression, the message is extended with
            // that expression's line and system id.
            string message = java.lang.Throwable.instancehelper_getMessage(exception);
            if ((exception is CannotCompileException)) {
                net.sf.saxon.expr.Expression failed = ((CannotCompileException)(exception)).getExpression();
                if ((failed != null)) {
                    net.sf.saxon.s9api.Location location = failed.getLocation();
                    message = message + " at " + location.getLineNumber() + " of " + location.getSystemId();
                }
            }
            // A recoverable CannotCompileException, such as the "Too many compiled classes" one,
            // causes nothing here. Any other failure throws an AssertionError when assertions or
            // debug mode are on; otherwise it is logged as a warning only when timing is on.
            if (!((exception is CannotCompileException) && ((CannotCompileException)(exception)).isRecoverable())) {
                if (net.sf.saxon.Configuration.isAssertionsEnabled() || this.isDebugByteCode()) {
                    java.lang.System.err.println("Cannot compile " + objectName + ": " + message);
                    java.lang.Throwable.instancehelper_printStackTrace(exception, java.lang.System.err);
                    throw new java.lang.AssertionError(((object)(exception)));
                }
                if (this.config.isTiming()) {
                    this.config.getLogger().warning("Cannot compile " + objectName + "(" + message + ") - using interpreter");
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ExpressionCompiler getExpressionCompiler(net.sf.saxon.expr.Expression expr) {
            // Selection is left to ExpressionCompilerMap, which also receives this service.
            return ExpressionCompilerMap.getExpressionCompiler(expr, this);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pushLocation(javax.xml.transform.SourceLocator locator, Generator generator) {
            // Both branches push exactly two values, a string or null and then an int, matching
            // the String and int parameters of makeXPathException. A missing locator gives line
            // -1.
            if ((locator != null)) {
                generator.push(locator.getSystemId());
                generator.push(locator.getLineNumber());
            }
            else {
                generator.pushNull();
                generator.push(-1);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void appendJavaName(string name, net.sf.saxon.tree.util.FastStringBuffer buff) {
            // Characters valid in a Java identifier are kept, '/' becomes "_Slash_", and any other
            // character becomes a single underscore.
            for (int i = 0; (i < java.lang.String.instancehelper_length(name)); i++) {
                int c = ((int)(java.lang.String.instancehelper_charAt(name, i)));
                if (java.lang.Character.isJavaIdentifierPart(((char)(c)))) {
                    buff.cat(((char)(c)));
                }
                else if ((c == 47)) {
                    buff.append("_Slash_");
                }
                else {
                    buff.cat('_');
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool isDisplayByteCode() {
            return this.displayByteCode;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual java.io.PrintWriter createPrintWriter(string filename) {
            // Creates the directory if needed and appends to the file rather than replacing it. If
            // the file cannot be opened, output falls back to System.out.
            if ((this.debugByteCodeDirectory != null)) {
                java.io.File directory = new java.io.File(this.debugByteCodeDirectory);
                directory.mkdirs();
                java.io.File file = new java.io.File(directory, filename);
                try {
                    java.io.PrintWriter fileOut = new java.io.PrintWriter(((java.io.Writer)(new java.io.FileWriter(file, true))));
                    return fileOut;
                }
                catch (java.io.IOException) {
                    return new java.io.PrintWriter(((java.io.OutputStream)(java.lang.System.@out)));
                }
            }
            return new java.io.PrintWriter(((java.io.OutputStream)(java.lang.System.@out)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void checkMaxClassesLimit() {
            // Compares the count before the increment. With maxClasses at 10000, calls 1 to 10001
            // pass and call 10002 throws. The counter grows even on calls that throw, and the
            // exception is marked recoverable.
            if ((CompilerService.classCounter++ > this.maxClasses)) {
                string s = "Too many compiled classes";
                bool isRecoverable = true;
                throw new CannotCompileException(s, isRecoverable);
            }
        }
        
        public virtual int getFlags() {
            return this.flags;
        }
        
        internal static ikvm.@internal.CallerID getCallerId() {
            // Created on first use and then reused by all reflective calls.
            if ((CompilerService.callerId == null)) {
                CompilerService.callerId = new CompilerService.CompilerServiceCallerId();
            }
            return CompilerService.callerId;
        }
        
        static CompilerService() {
            CompilerService.classCounter = 0;
            CompilerService.tracePoint = 0;
            CompilerService.sequenceNumber = 0;
            // The cache is filled with one shared instance per listed compiler name, and
            // getNamedExpressionCompiler returns these without going through the configuration.
            CompilerService.expressionCompilers = new java.util.HashMap();
            CompilerService.expressionCompilers.put("ExistsCompiler", ((object)(new ExistsCompiler())));
            CompilerService.expressionCompilers.put("StringJoinCompiler", ((object)(new StringJoinCompiler())));
            CompilerService.expressionCompilers.put("RoundingCompiler", ((object)(new RoundingCompiler())));
            CompilerService.expressionCompilers.put("StringFnCompiler", ((object)(new StringFnCompiler())));
            CompilerService.expressionCompilers.put("ConcatCompiler", ((object)(new ConcatCompiler())));
            CompilerService.expressionCompilers.put("PositionCompiler", ((object)(new PositionCompiler())));
            CompilerService.expressionCompilers.put("LastCompiler", ((object)(new LastCompiler())));
            CompilerService.expressionCompilers.put("StartsWithCompiler", ((object)(new StartsWithCompiler())));
            CompilerService.expressionCompilers.put("AccessorFnCompiler", ((object)(new AccessorFnCompiler())));
            CompilerService.expressionCompilers.put("NameCompiler", ((object)(new NameCompiler())));
            CompilerService.expressionCompilers.put("LocalNameCompiler", ((object)(new LocalNameCompiler())));
            CompilerService.expressionCompilers.put("ContainsCompiler", ((object)(new ContainsCompiler())));
            CompilerService.expressionCompilers.put("ForceCaseCompiler", ((object)(new ForceCaseCompiler())));
            CompilerService.expressionCompilers.put("SubstringCompiler", ((object)(new SubstringCompiler())));
            CompilerService.expressionCompilers.put("StringLengthCompiler", ((object)(new StringLengthCompiler())));
            CompilerService.expressionCompilers.put("EmptyCompiler", ((object)(new EmptyCompiler())));
            CompilerService.expressionCompilers.put("CountCompiler", ((object)(new CountCompiler())));
            CompilerService.expressionCompilers.put("BooleanFnCompiler", ((object)(new BooleanFnCompiler())));
            CompilerService.expressionCompilers.put("NumberFnCompiler", ((object)(new NumberFnCompiler())));
            CompilerService.expressionCompilers.put("NormalizeSpaceCompiler", ((object)(new NormalizeSpaceCompiler())));
            CompilerService.expressionCompilers.put("NamespaceUriFnCompiler", ((object)(new NamespaceUriFnCompiler())));
            CompilerService.expressionCompilers.put("SubstringBeforeCompiler", ((object)(new SubstringBeforeCompiler())));
            CompilerService.expressionCompilers.put("NotFnCompiler", ((object)(new NotFnCompiler())));
            CompilerService.expressionCompilers.put("TranslateCompiler", ((object)(new TranslateCompiler())));
            CompilerService.expressionCompilers.put("GenerateIdCompiler", ((object)(new GenerateIdCompiler())));
            CompilerService.expressionCompilers.put("NodeNameFnCompiler", ((object)(new NodeNameFnCompiler())));
            CompilerService.expressionCompilers.put("RootFunctionCompiler", ((object)(new RootFunctionCompiler())));
            CompilerService.expressionCompilers.put("MatchesCompiler", ((object)(new MatchesCompiler())));
            CompilerService.expressionCompilers.put("SumCompiler", ((object)(new SumCompiler())));
            CompilerService.expressionCompilers.put("BaseURICompiler", ((object)(new BaseURICompiler())));
            CompilerService.expressionCompilers.put("DateTimeConstructorCompiler", ((object)(new DateTimeConstructorCompiler())));
            CompilerService.expressionCompilers.put("QNameFnCompiler", ((object)(new QNameFnCompiler())));
            CompilerService.expressionCompilers.put("SubstringAfterCompiler", ((object)(new SubstringAfterCompiler())));
        }
        
        /// <summary>
        /// Per-class build state kept on the currentClasses stack: the class name, the recorded
        /// superclass, the writer, and the constants that will become static fields.
        /// </summary>
        public class GeneratedClassInfo : java.lang.Object {
            internal string className;
            
            internal java.lang.Class superclass;
            
            internal com.weldelia.objectweb.asm.ClassWriter cw;
            
            /// <summary>
            /// Maps ObjectIdentityWrapper keys to StaticVariableInfo, so the same constant is
            /// stored once per class.
            /// </summary>
            internal java.util.HashMap staticVarsMap;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public virtual string getTypeDescriptor() {
                // Builds a JVM type descriptor by replacing '.' with '/' and wrapping the name in
                // "L" and ";". For example, "a.b.C" becomes "La/b/C;".
                java.lang.StringBuilder sb = new java.lang.StringBuilder("L");
                for (int i = 0; (i < java.lang.String.instancehelper_length(this.className)); i++) {
                    int c = ((int)(java.lang.String.instancehelper_charAt(this.className, i)));
                    sb.append(((char)(((c == 46)?47:c))));
                }
                sb.append(';');
                return sb.toString();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public GeneratedClassInfo() : 
                    base() {
                this.staticVarsMap = new java.util.HashMap();
            }
            
            public virtual string getClassName() {
                return this.className;
            }
            
            public virtual com.weldelia.objectweb.asm.ClassWriter getClassWriter() {
                return this.cw;
            }
            
            public virtual java.lang.Class getSuperclass() {
                return this.superclass;
            }
            
            public virtual void setClassName(string className) {
                this.className = className;
            }
            
            public virtual void setSuperClass(java.lang.Class superclass) {
                this.superclass = superclass;
            }
            
            public virtual void setClassWriter(com.weldelia.objectweb.asm.ClassWriter cw) {
                this.cw = cw;
            }
        }
        
        /// <summary>
        /// Pairs an expression with the compiler that will emit an extra method for it once the
        /// main method bodies are finished.
        /// </summary>
        public class GeneratedExpression : java.lang.Object {
            internal ExpressionCompiler exprCompiler;
            
            internal net.sf.saxon.expr.Expression expr;
            
            internal CompilerService outerService;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public GeneratedExpression(CompilerService service, ExpressionCompiler ec, net.sf.saxon.expr.Expression e) :
                    base() {
                this.outerService = service;
                this.exprCompiler = ec;
                this.expr = e;
            }
            
            public virtual ExpressionCompiler getExpressionCompiler() {
                return this.exprCompiler;
            }
            
            public virtual net.sf.saxon.expr.Expression getExpression() {
                return this.expr;
            }
        }
        
        /// <summary>
        /// Map key that compares wrapped values by identity where the value supports
        /// IdentityComparable, so distinct but equal-valued constants or expressions get separate
        /// entries.
        /// </summary>
        internal class ObjectIdentityWrapper : java.lang.Object {
            private object theObject;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ObjectIdentityWrapper(object wrapped) : 
                    base() {
                this.theObject = wrapped;
            }
            
            public virtual object getObject() {
                return this.theObject;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override int hashCode() {
                // Uses identityHashCode for IdentityComparable values so the hash agrees with the
                // isIdentical test in equals; other values use their own hashCode.
                if ((this.theObject is net.sf.saxon.om.IdentityComparable)) {
                    return ((int)(((net.sf.saxon.om.IdentityComparable)(this.theObject)).identityHashCode()));
                }
                return java.lang.Object.instancehelper_hashCode(this.theObject);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool equals(object obj) {
                if ((obj is CompilerService.ObjectIdentityWrapper)) {
                    CompilerService.ObjectIdentityWrapper wo = ((CompilerService.ObjectIdentityWrapper)(obj));
                    // Values of different runtime classes never match, even when their own equals
                    // would accept them.
                    if (((object)(java.lang.Object.instancehelper_getClass(wo.theObject)) == (object)(java.lang.Object.instancehelper_getClass(this.theObject)))) {
                        if ((this.theObject is net.sf.saxon.om.IdentityComparable)) {
                            if (!((net.sf.saxon.om.IdentityComparable)(wo.theObject)).isIdentical(((net.sf.saxon.om.IdentityComparable)(this.theObject)))) {
                                return false;
                            }
                            // Atomic values must also have equal item types. Two identical values
                            // with different item types stay separate keys and therefore get
                            // separate static fields.
                            if ((this.theObject is net.sf.saxon.value.AtomicValue)) {
                                return java.lang.Object.instancehelper_equals(((object)(((net.sf.saxon.value.AtomicValue)(this.theObject)).getItemType())), ((object)(((net.sf.saxon.value.AtomicValue)(wo.theObject)).getItemType())));
                            }
                            return true;
                        }
                        else {
                            // Values that are not IdentityComparable fall back to ordinary equals.
                            return java.lang.Object.instancehelper_equals(((object)(wo.theObject)), ((object)(this.theObject)));
                        }
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Record stored in cClassMap: name holds the expression's name and object holds the Class
        /// set by setCompiledClass.
        /// </summary>
        public class StaticSubClasses : java.lang.Object {
            public string name;
            
            public object @object;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public StaticSubClasses() : 
                    base() {
            }
        }
        
        /// <summary>
        /// One static constant of a generated class: the field name, the declared field type, and
        /// the value assigned after the class loads.
        /// </summary>
        public class StaticVariableInfo : java.lang.Object {
            public string name;
            
            public java.lang.Class classVar;
            
            public object @object;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public StaticVariableInfo() : 
                    base() {
            }
        }
        
        /// <summary>
        /// Caller identity passed to reflective newInstance, getField and set calls, and handed out
        /// by getCallerId.
        /// </summary>
        private sealed class CompilerServiceCallerId : ikvm.@internal.CallerID {
            internal CompilerServiceCallerId() : 
                    base() {
            }
        }
    }
}
#pragma warning restore 1718
