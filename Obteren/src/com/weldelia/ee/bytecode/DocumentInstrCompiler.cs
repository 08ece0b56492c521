/*
 * Emits bytecode for a document-node constructor in three forms. compileToItem handles text-only
 * content by producing a text fragment from constant or concatenated text. Otherwise it builds a
 * tree: a Builder from the controller is wrapped in a complex-content receiver, and the content is
 * pushed through it between startDocument and endDocument. compileToPush streams document events
 * into the current outputter when types are preserved, and otherwise builds the item and appends
 * it. compileToIterator chooses between wrapping the item, raising an error, or collecting pushed
 * output, according to the instruction's implementation-method bits. Each pushNewOutputterInfo is
 * matched by a popOutputterInfo, so the enclosing method's outputter is restored afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.bytecode.util;
using Class = java.lang.Class;
using Generator = com.weldelia.ee.bytecode.util.Generator;
using Type = com.weldelia.objectweb.asm.Type;

namespace com.weldelia.ee.bytecode
{

	public class DocumentInstrCompiler : ToPushCompiler
	{
		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]
		{
			"com.weldelia.ee.bytecode.util.CannotCompileException"
		}), LineNumberTable(new byte[]
		{
			18,
			103,
			103,
			103,
			107,
			104,
			199,
			203,
			108,
			144,
			223,
			13,
			109,
			141,
			107,
			102,
			104,
			121,
			136,
			108,
			136,
			109,
			237,
			70,
			104,
			118,
			102,
			109,
			118,
			104,
			102,
			126,
			136,
			104,
			134,
			104,
			150,
			104,
			200,
			108,
			255,
			20,
			75,
			102,
			118,
			214,
			102,
			103,
			190,
			102,
			108,
			222,
			102,
			103,
			254,
			70,
			102,
			102,
			118,
			150,
			102,
			113,
			158,
			254,
			73,
			198,
			236,
			70,
			255,
			7,
			81,
			231,
			71,
			102,
			118,
			102,
			103,
			190,
			204,
			102,
			118,
			102,
			150,
			230,
			69,
			216
		})]
		public override void compileToItem(CompilerService compiler, Expression expression)
		{
			Configuration config = compiler.getConfiguration();
			Generator methodVisitor = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			visitAnnotation(compiler, "DocumentInstrCompiler-Item");
			visitLineNumber(compiler, methodVisitor, expression);
			net.sf.saxon.expr.instruct.DocumentInstr documentInstr = (net.sf.saxon.expr.instruct.DocumentInstr)expression;
			// Text-only content becomes a text fragment, not a built tree.
			if (documentInstr.isTextOnly())
			{
				// The configuration is put first because it is the first parameter of
				// makeTextFragment, which is called only after the text and the base URI are
				// pushed.
				allocateStatic(compiler, compiler.getConfiguration());
				java.lang.CharSequence constantText = documentInstr.getConstantText();
				// Known constant text is pushed as one string; otherwise the text is assembled at
				// run time from the content's items.
				if (constantText.ToObject() != null)
				{
					methodVisitor.push(documentInstr.getConstantText().toString());
				}
				else
				{
					// Two locals are used: one holds the buffer and one holds the content
					// iterator. Both stay live across the loop and are released after condense.
					int local = currentMethod.allocateLocal(typeof(net.sf.saxon.tree.util.FastStringBuffer));
					int local2 = currentMethod.allocateLocal(typeof(net.sf.saxon.om.SequenceIterator));
					methodVisitor.newInstance(typeof(net.sf.saxon.tree.util.FastStringBuffer));
					methodVisitor.dup();
					methodVisitor.push(64);
					methodVisitor.invokeConstructor(typeof(net.sf.saxon.tree.util.FastStringBuffer), new Class[]
					{
						java.lang.Integer.TYPE
					});
					methodVisitor.storeLocal(local);
					compiler.compileToIterator(documentInstr.getContentExpression());
					methodVisitor.storeLocal(local2);
					// The loop head is placed here, while the exit label is only created and is
					// placed after the back jump. Each pass calls next and duplicates the result,
					// because ifNull consumes one copy. The loop stops at the first null.
					LabelInfo labelInfo = currentMethod.newLabel("docLoopDone");
					LabelInfo labelInfo2 = currentMethod.placeNewLabel("docLoop");
					methodVisitor.loadLocal(local2);
					methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.om.SequenceIterator), "next", new Class[0]);
					methodVisitor.dup();
					methodVisitor.ifNull(labelInfo.label());
					methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.om.Item), "getStringValueCS", new Class[0]);
					methodVisitor.loadLocal(local);
					// The swap makes the buffer the receiver and the item's string value the
					// argument of append.
					methodVisitor.swap();
					methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "append", new Class[]
					{
						typeof(java.lang.CharSequence)
					});
					methodVisitor.goTo(labelInfo2);
					currentMethod.placeLabel(labelInfo);
					// On exit, the duplicated null from the final next call is still on the stack
					// and must be popped. Without this pop, the buffer would not be on top for
					// condense.
					methodVisitor.pop();
					methodVisitor.loadLocal(local);
					// The condensed buffer stays on the stack as the CharSequence argument for
					// makeTextFragment.
					methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.tree.util.FastStringBuffer), "condense", new Class[0]);
					currentMethod.releaseLocal(local);
					currentMethod.releaseLocal(local2);
				}

				methodVisitor.push(documentInstr.getStaticBaseURIString());
				methodVisitor.invokeStaticMethod(typeof(net.sf.saxon.value.TextFragmentValue), "makeTextFragment", new Class[]
				{
					typeof(net.sf.saxon.Configuration),
					typeof(java.lang.CharSequence),
					typeof(string)
				});
			}
			else
			{
				// The builder reference stays at the bottom of the stack through this branch. Each
				// setter call is preceded by dup so that one copy survives the void call.
				compiler.generateGetContext();
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.expr.XPathContext), "getController", new Class[0]);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.Controller), "makeBuilder", new Class[0]);
				methodVisitor.dup();
				methodVisitor.push(false);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Builder), "setUseEventLocation", new Class[]
				{
					java.lang.Boolean.TYPE
				});
				methodVisitor.dup();
				methodVisitor.push(documentInstr.getStaticBaseURIString());
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Builder), "setBaseURI", new Class[]
				{
					typeof(string)
				});
				methodVisitor.dup();
				methodVisitor.push(false);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Builder), "setTiming", new Class[]
				{
					java.lang.Boolean.TYPE
				});
				// The stack here is builder, builder, pipeline configuration, pipeline
				// configuration. setHostLanguage consumes the top configuration and the language
				// value. setPipelineConfiguration then consumes the second builder and the
				// remaining configuration, so one builder is left.
				methodVisitor.dup();
				compiler.generateGetContext();
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.expr.XPathContext), "getController", new Class[0]);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.Controller), "makePipelineConfiguration", new Class[0]);
				methodVisitor.dup();
				allocateStatic(compiler, documentInstr.getPackageData().getHostLanguage());
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.PipelineConfiguration), "setHostLanguage", new Class[]
				{
					typeof(HostLanguage)
				});
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Receiver), "setPipelineConfiguration", new Class[]
				{
					typeof(net.sf.saxon.@event.PipelineConfiguration)
				});
				// makeComplexContentReceiver consumes a copy of the builder and the validation
				// options, and leaves the wrapping receiver above the original builder.
				// pushNewOutputterInfo receives that receiver, so generateGetOutputter loads it
				// until popOutputterInfo.
				methodVisitor.dup();
				allocateStatic(compiler, documentInstr.getValidationOptions());
				methodVisitor.invokeStaticMethod(typeof(net.sf.saxon.@event.ComplexContentOutputter), "makeComplexContentReceiver", new Class[]
				{
					typeof(net.sf.saxon.@event.Receiver),
					typeof(net.sf.saxon.lib.ParseOptions)
				});
				compiler.pushNewOutputterInfo(methodVisitor);
				compiler.generateGetOutputter();
				// The order open, startDocument, content, endDocument, close is emitted in full.
				// Content pushed by compileToPush goes into the receiver registered just above.
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "open", new Class[0]);
				compiler.generateGetOutputter();
				methodVisitor.push(0);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "startDocument", new Class[]
				{
					java.lang.Integer.TYPE
				});
				compiler.compileToPush(documentInstr.getContentExpression());
				compiler.generateGetOutputter();
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "endDocument", new Class[0]);
				compiler.generateGetOutputter();
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "close", new Class[0]);
				// Popping here restores the enclosing outputter. Without it, later push code in
				// the surrounding method would write into this document's builder.
				compiler.popOutputterInfo();
				// This call uses the builder that was left at the bottom of the stack, and its
				// current root becomes the item result.
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Builder), "getCurrentRoot", new Class[0]);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			174,
			103,
			103,
			103,
			103,
			107,
			104,
			135,
			112,
			102,
			103,
			126,
			108,
			102,
			155,
			109,
			109,
			104,
			102,
			109,
			102,
			104,
			136,
			102,
			102,
			108,
			107,
			127,
			15,
			138
		})]
		[Throws(new string[]
		{
			"com.weldelia.ee.bytecode.util.CannotCompileException"
		})]
		public override void compileToPush(CompilerService compiler, Expression expression)
		{
			Configuration config = compiler.getConfiguration();
			TypeHierarchy typeHierarchy = config.getTypeHierarchy();
			Generator methodVisitor = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			visitAnnotation(compiler, "DocumentInstrCompiler-Push");
			visitLineNumber(compiler, methodVisitor, expression);
			net.sf.saxon.expr.instruct.DocumentInstr documentInstr = (net.sf.saxon.expr.instruct.DocumentInstr)expression;
			// Streaming straight into the current outputter is used only when types are preserved
			// and the content is not text-only. Every other case builds the document as an item
			// and appends it.
			if (documentInstr.isPreservingTypes() && !documentInstr.isTextOnly())
			{
				compiler.generateGetOutputter();
				methodVisitor.push(0);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "startDocument", new Class[]
				{
					java.lang.Integer.TYPE
				});
				compiler.compileToPush(documentInstr.getContentExpression());
				compiler.generateGetOutputter();
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "endDocument", new Class[0]);
			}
			else
			{
				LabelInfo labelInfo = currentMethod.newLabel("docNonNull");
				LabelInfo labelInfo2 = currentMethod.newLabel("docDone");
				// A null result from the item form is popped and nothing is written. A non-null
				// item jumps to docNonNull and is appended.
				this.compileToItem(compiler, documentInstr);
				methodVisitor.dup();
				methodVisitor.ifNonNull(labelInfo.label());
				methodVisitor.pop();
				methodVisitor.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo);
				compiler.generateGetOutputter();
				// The swap puts the outputter below the item, so the outputter is the receiver of
				// append and the item is its first argument.
				methodVisitor.swap();
				allocateStatic(compiler, documentInstr.getLocation());
				methodVisitor.push(524288);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.Outputter), "append", new Class[]
				{
					typeof(net.sf.saxon.om.Item),
					typeof(net.sf.saxon.s9api.Location),
					java.lang.Integer.TYPE
				});
				currentMethod.placeLabel(labelInfo2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(26)]
		public DocumentInstrCompiler()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			160,
			132,
			103,
			103,
			103,
			107,
			103,
			109,
			109,
			104,
			104,
			102,
			109,
			102,
			118,
			136,
			104,
			126,
			109,
			101,
			250,
			77,
			102,
			118,
			118,
			109,
			104,
			104,
			118,
			113,
			126,
			104,
			103,
			109,
			102,
			104,
			118,
			104,
			184
		})]
		[Throws(new string[]
		{
			"com.weldelia.ee.bytecode.util.CannotCompileException"
		})]
		public override void compileToIterator(CompilerService compiler, Expression expression)
		{
			Generator methodVisitor = compiler.getCurrentGenerator();
			GeneratedMethodInfo currentMethod = compiler.getCurrentMethod();
			net.sf.saxon.expr.instruct.DocumentInstr documentInstr = (net.sf.saxon.expr.instruct.DocumentInstr)expression;
			visitAnnotation(compiler, "DocumentInstrCompiler-Iter");
			int implementationMethod = documentInstr.getImplementationMethod();
			LabelInfo labelInfo = currentMethod.newLabel("notNullDocInstr");
			LabelInfo labelInfo2 = currentMethod.newLabel("endDocInstr");
			// Bit value 1 is tested first, so when both bits are set the item path wins. In that
			// path a null item becomes an empty iterator and any other item becomes a singleton
			// iterator.
			if ((implementationMethod & 1) != 0)
			{
				this.compileToItem(compiler, expression);
				methodVisitor.dup();
				methodVisitor.ifNonNull(labelInfo.label());
				methodVisitor.pop();
				methodVisitor.invokeStaticMethod(typeof(net.sf.saxon.tree.iter.EmptyIterator), "emptyIterator", new Class[0]);
				methodVisitor.goTo(labelInfo2);
				currentMethod.placeLabel(labelInfo);
				methodVisitor.invokeStaticMethod(typeof(net.sf.saxon.tree.iter.SingletonIterator), "makeIterator", new Class[]
				{
					typeof(net.sf.saxon.om.Item)
				});
				currentMethod.placeLabel(labelInfo2);
			}
			else if ((implementationMethod & 2) != 0)
			{
				// Only the value-2 bit is set here. The generated code raises an AssertionError
				// with this message when it runs.
				methodVisitor.throwException(Type.getType(typeof(java.lang.AssertionError)), "iterate() is not implemented in the subclass ");
			}
			else
			{
				compiler.generateGetContext();
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.expr.XPathContext), "getController", new Class[0]);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.Controller), "allocateSequenceOutputter", new Class[0]);
				// The sequence collector is kept in a local because it is loaded four times: to
				// set the host language, as the pushed outputter, to close it, and to iterate it.
				int local = currentMethod.allocateLocal(typeof(net.sf.saxon.@event.SequenceCollector));
				methodVisitor.storeLocal(local);
				methodVisitor.loadLocal(local);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.SequenceCollector), "getPipelineConfiguration", new Class[0]);
				allocateStatic(compiler, documentInstr.getPackageData().getHostLanguage());
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.PipelineConfiguration), "setHostLanguage", new Class[]
				{
					typeof(HostLanguage)
				});
				// The collector is handed to pushNewOutputterInfo, so compileToPush on this same
				// instruction writes the document into the collector instead of the enclosing
				// outputter.
				methodVisitor.loadLocal(local);
				compiler.pushNewOutputterInfo(methodVisitor);
				this.compileToPush(compiler, documentInstr);
				compiler.popOutputterInfo();
				// The collector is closed before iterate is called, after all pushed output has
				// been written.
				methodVisitor.loadLocal(local);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.SequenceCollector), "close", new Class[0]);
				methodVisitor.loadLocal(local);
				methodVisitor.invokeInstanceMethod(typeof(net.sf.saxon.@event.SequenceCollector), "iterate", new Class[0]);
			}
		}
	}
}
