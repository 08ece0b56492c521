/*
 * Compiles an expression by running its push code into a sequence collector obtained from the
 * controller. The collected result is then read back either as an iterator, through iterate, or as
 * its first item, through getFirstItem. The item and iterator modes both share the emitted
 * sequence built by compilePushToSequenceCollector.
 */
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.s9api;
using com.weldelia.ee.bytecode.util;

namespace com.weldelia.ee.bytecode {
	
	public class ToPushCompiler : ToIteratorCompiler {
		
		public ToPushCompiler()
		{
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public static Generator compilePushToSequenceCollector(CompilerService compiler, Expression expression)
		{
			Generator currentGenerator = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			compiler.generateGetContext();
			currentGenerator.invokeInstanceMethod(typeof (XPathContext), "getController", new Class[0]);
			currentGenerator.invokeInstanceMethod(typeof (net.sf.saxon.Controller), "allocateSequenceOutputter", new Class[0]);
			// The collector is held in a local because it is needed again after the push code,
			// first to close it and then as the result.
			int num = currentMethod.allocateLocal(typeof (SequenceCollector));
			currentGenerator.storeLocal(num);
			currentGenerator.loadLocal(num);
			currentGenerator.invokeInstanceMethod(typeof (SequenceCollector), "getPipelineConfiguration", new Class[0]);
			allocateStatic(compiler, compiler.getHostLanguage());
			currentGenerator.invokeInstanceMethod(typeof (net.sf.saxon.@event.PipelineConfiguration), "setHostLanguage", new Class[1]
			{
				typeof (HostLanguage)
			});
			currentGenerator.newInstance(typeof (ComplexContentOutputter));
			currentGenerator.dup();
			currentGenerator.loadLocal(num);
			currentGenerator.invokeConstructor(typeof (ComplexContentOutputter), new Class[1]
			{
				typeof (Receiver)
			});
			compiler.pushNewOutputterInfo(currentGenerator);
			compiler.compileToPush(expression);
			compiler.popOutputterInfo();
			currentGenerator.loadLocal(num);
			currentGenerator.invokeInstanceMethod(typeof (SequenceCollector), "close", new Class[0]);
			currentGenerator.loadLocal(num);
			return currentGenerator;
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			Generator collectorResult = ToPushCompiler.compilePushToSequenceCollector(compiler, expression);
			collectorResult.invokeInstanceMethod(typeof (SequenceCollector), "iterate", new Class[0]);
		}

		[Throws(new[] {"com.weldelia.ee.bytecode.util.CannotCompileException"})]
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			Generator collectorResult = ToPushCompiler.compilePushToSequenceCollector(compiler, expression);
			collectorResult.invokeInstanceMethod(typeof (SequenceCollector), "getFirstItem", new Class[0]);
		}
	}
}
