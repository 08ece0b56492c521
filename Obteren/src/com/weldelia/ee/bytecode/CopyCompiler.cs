/*
 * Compiles a Copy expression into generated code that takes the context item and writes a copy of
 * it to the current Outputter. compileToPush stores the context item in a local and then picks an
 * emitter for the item's kind. It picks at compile time when the static item type settles the
 * kind, and otherwise at run time through a table switch on getNodeKind that the nested
 * CompilerSwitch fills in. Document and element copies open a container, copy only the node's own
 * base URI, name and namespaces, push the instruction's content expression into it and close it.
 * When types are not preserved, those two also route events through a validator, and each
 * pushNewOutputterInfo is paired with a popOutputterInfo under the same condition. Text, comment,
 * processing-instruction, namespace and attribute copies emit a single event built from the node's
 * name and string value, while atomic values and functions are appended unchanged.
 */
using System;
using ikvm.extensions;
using com.weldelia.ee.bytecode.util;
using com.weldelia.objectweb.asm.commons;
using Saxon.Api.IkvmExtensions;
using Saxon.Api;
using StructuredQName = net.sf.saxon.om.StructuredQName;
using Type = java.lang.Class;
namespace com.weldelia.ee.bytecode
{
	/*
	* This class implements a compiler for the xsl:copy element
	*/
	public class CopyCompiler : ToPushCompiler
	{
		/// <summary>
		/// Emits code that copies a document node held in selectedItemVar. Without type
		/// preservation, it first builds a fresh ParseOptions and sends every later event through a
		/// document validator wrapped in a ComplexContentOutputter. It then fills in a missing
		/// system id, emits startDocument, copies unparsed entities, pushes the content and emits
		/// endDocument.
		/// </summary>
		private void  compileCopyDocument(CompilerService compiler, net.sf.saxon.expr.instruct.Copy expression, int selectedItemVar)
		{
			Generator ic = compiler.getCurrentGenerator();
			GeneratedMethodInfo iri = compiler.getCurrentMethod();
			
			ExpressionCompiler.visitAnnotation(compiler, "Copy - Document");
			
			// Holds the slot index of the ParseOptions local. The slot is assigned and read only
			// inside the block below, so 0 is never used as a real slot.
			int parseOptions = 0;
			
			if (!expression.isPreservingTypes())
			{
				// We can't use the same ParseOptions object in two threads at the same time, so create a new one
				ic.newInstance(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)));
				ic.dup();
				// The dup keeps one reference to the new object after the constructor consumes the
				// other. The constructor copies the compile-time validation options, which are
				// embedded as a static, so every execution gets its own ParseOptions object.
				ExpressionCompiler.allocateStatic(compiler, expression.getValidationOptions());
				ic.invokeConstructor(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)), new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions))});
				
				parseOptions = ic.newLocal(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)));
				ic.storeLocal(parseOptions);
				
				// disable space stripping for a document node.
				ic.loadLocal(parseOptions);
				// Installs a NoElementsSpaceStrippingRule on the copied options.
				ExpressionCompiler.allocateStatic(compiler, net.sf.saxon.om.NoElementsSpaceStrippingRule.getInstance());
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)), "setSpaceStrippingRule", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.SpaceStrippingRule))});
				
				
				// Stack trace: context, then dup and getConfiguration give [context,
				// configuration], and swap gives [configuration, context]. Loading the options
				// then lets prepareValidationReporting be called on the configuration with
				// (context, options).
				compiler.generateGetContext();
				ic.dup();
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.expr.XPathContext)), "getConfiguration", new Type[0]);
				ic.swap();
				ic.loadLocal(parseOptions);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.Configuration)), "prepareValidationReporting", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.expr.XPathContext)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions))});
				
				// Builds the getDocumentValidator call on the configuration. Its arguments are the
				// current outputter as the downstream Receiver, the copied node's base URI, the
				// prepared ParseOptions and the instruction location.
				compiler.generateGetContext();
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.expr.XPathContext)), "getConfiguration", new Type[0]);
				
				compiler.generateGetOutputter();
				ic.loadLocal(selectedItemVar);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getBaseURI", new Type[0]);
				ic.loadLocal(parseOptions);
				ExpressionCompiler.allocateStatic(compiler, expression.getLocation());
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.Configuration)), "getDocumentValidator", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Receiver)), HelperClasses.ToClassSymHack(typeof(System.String)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location))});

				// Wraps the validator. With [validator] on the stack, new gives [validator, cco],
				// dupX1 gives [cco, validator, cco] and swap gives [cco, cco, validator]. The
				// constructor then consumes the top two and leaves one initialized
				// ComplexContentOutputter.
				ic.newInstance(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.ComplexContentOutputter)));
				ic.dupX1();
				ic.swap();
				ic.invokeConstructor(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.ComplexContentOutputter)), new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Receiver))});
				
				// The wrapper left on the stack is handed to pushNewOutputterInfo. The
				// popOutputterInfo at the end of this method runs under the same isPreservingTypes
				// test, so the two calls stay paired.
				compiler.pushNewOutputterInfo(ic);
			}

			// Sets the outputter's system id from the node's base URI only when getSystemId
			// returns null. A system id that is already set is left alone, and ifNonNull consumes
			// the value it tested.
			LabelInfo baseUriOk = iri.newLabel("baseUriOk");
			compiler.generateGetOutputter();
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "getSystemId", new Type[0]);
			ic.ifNonNull(baseUriOk.label());
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getBaseURI", new Type[0]);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "setSystemId", new Type[]{HelperClasses.ToClassSymHack(typeof(System.String))});
			iri.placeLabel(baseUriOk);

			compiler.generateGetOutputter();
			ic.push(0);
			// startDocument receives 0 as its int properties argument.
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "startDocument", new Type[]{java.lang.Integer.TYPE});
			
			// Unparsed entities are copied after startDocument and before any content events, so
			// they belong to the new document.
			compileCopyUnparsedEntities(compiler, selectedItemVar);
			
			// The content expression's code is generated inline here, so its events fall between
			// startDocument and endDocument.
			compiler.compileToPush(expression.getContentExpression());
			
			compiler.generateGetOutputter();
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "endDocument", new Type[0]);
			
			if (!expression.isPreservingTypes())
			{
				compiler.popOutputterInfo();
			}
		}
		// end compileCopyDocument
		
		
		private void  compileCopyElement(CompilerService compiler, net.sf.saxon.expr.instruct.Copy expression, int selectedItemVar)
		{
			// Emits code that copies an element node as a shallow copy. Only the element's name,
			// its base URI and either all its namespaces or its own binding are written before the
			// content expression is pushed inside. Without type preservation the events go through
			// an element validator whenever that validator differs from the current outputter.
			Generator ic = compiler.getCurrentGenerator();
			GeneratedMethodInfo iri = compiler.getCurrentMethod();

			ExpressionCompiler.visitAnnotation(compiler, "Copy - Element");
			
			net.sf.saxon.expr.Expression content = expression.getContentExpression();
			
			net.sf.saxon.s9api.Location l = expression.getLocation();
			
			// Builds the startElement property bits at compile time. If neither bequeathing nor
			// inheriting namespaces is set, option is 128 | 65536 | 524288 = 589952. If both are
			// set, only 524288 remains.
			int option = 0;
			
			if (!(expression.isBequeathNamespacesToChildren()))
				option |= 128;
			if (!(expression.isInheritNamespacesFromParent()))
				option |= 65536;
			option |= 524288;
			
			// nameVariable holds the NodeName produced by NameOfNode.makeName for the node. It is
			// computed once and reused for the validator's top-level element, for startElement and
			// for the namespace binding, and it is released at the end of the method.
			int nameVariable = ic.newLocal(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeName)));
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.invokeStaticMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NameOfNode)), "makeName", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo))});
			ic.storeLocal(nameVariable);
			
			// receiverVariable starts as the current outputter. It is replaced only when
			// validation produces a different receiver.
			int receiverVariable = ic.newLocal(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Receiver)));
			compiler.generateGetOutputter();
			ic.storeLocal(receiverVariable);
			
			if (!expression.isPreservingTypes())
			{
				// Pushes [configuration, outputter, new ParseOptions copied from the validation
				// options]. These become the receiver and the first two arguments of
				// getElementValidator, with the location pushed below as the third.
				compiler.generateGetContext();
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.expr.XPathContext)), "getConfiguration", new Type[0]);
				
				compiler.generateGetOutputter();
				
				ic.newInstance(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)));
				ic.dup();
				ExpressionCompiler.allocateStatic(compiler, expression.getValidationOptions());
				ic.invokeConstructor(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)), new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions))});
				
				// The dup keeps the options on the stack while setTopLevelElement records the
				// element's structured QName in them. The validator is therefore built with the
				// element's own name as its top-level element.
				ic.dup();
				ic.loadLocal(nameVariable);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeName)), "getStructuredQName", new Type[0]);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)), "setTopLevelElement", new Type[]{HelperClasses.ToClassSymHack(typeof(StructuredQName))});
				
				ExpressionCompiler.allocateStatic(compiler, l);

				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.Configuration)), "getElementValidator", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Receiver)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ParseOptions)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location))});
				
				int validatingReceiverVariable = iri.allocateLocal(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Receiver)));
				
				// Stores the validator and reloads it next to the original receiver, so the two
				// can be compared by identity.
				ic.storeLocal(validatingReceiverVariable);
				
				ic.loadLocal(validatingReceiverVariable);
				ic.loadLocal(receiverVariable);

				LabelInfo skip = iri.newLabel("sameReceiver");
				// If getElementValidator returned the original outputter itself, no wrapping is
				// needed and the jump skips the code below. Otherwise the validator is wrapped in
				// a ComplexContentOutputter, which replaces receiverVariable.
				ic.ifSameObject(skip);
				ic.newInstance(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.ComplexContentOutputter)));
				ic.dup();
				ic.loadLocal(validatingReceiverVariable);
				ic.invokeConstructor(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.ComplexContentOutputter)), new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Receiver))});
				ic.storeLocal(receiverVariable);
				iri.placeLabel(skip);

				// Loads whichever receiver won, either the original or the wrapper, so that
				// pushNewOutputterInfo takes it. popOutputterInfo further down is paired with this
				// push.
				ic.loadLocal(receiverVariable);

				compiler.pushNewOutputterInfo(ic);
			}

			// Uses the same rule as the document copy: the system id is set from the node's base
			// URI only when none is set yet. Here the item is cast to NodeInfo first.
			LabelInfo baseUriOk = iri.newLabel("nonNullSystemId");
			ExpressionCompiler.visitAnnotation(compiler, "Copy - Element - Base URI");
			compiler.generateGetOutputter();
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "getSystemId", new Type[0]);
			ic.ifNonNull(baseUriOk.label());
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getBaseURI", new Type[0]);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "setSystemId", new Type[]{HelperClasses.ToClassSymHack(typeof(System.String))});
			iri.placeLabel(baseUriOk);

			// Note, except in the case that the content has been validated within the element, we don't currently
			// validate the element against the inherited type; we really should do this, but it means the element
			// construction must be handled by a sequence of instructions, not by a single event, and the code
			// generation becomes more complicated.

			compiler.generateGetOutputter();
			// The startElement arguments are pushed in order: outputter, name, schema type,
			// location and option bits.
			ExpressionCompiler.visitAnnotation(compiler, "Copy - Element - NameOfNode");
			ic.loadLocal(nameVariable);
			net.sf.saxon.type.SchemaType typeToCopy;
			// The type annotation is fixed at compile time and embedded as a static. It is AnyType
			// when the validation action is 3 and Untyped for any other action.
			if (expression.getValidationAction() == 3)
			{
				typeToCopy = net.sf.saxon.type.AnyType.getInstance();
			}
			else
			{
				typeToCopy = net.sf.saxon.type.Untyped.getInstance();
			}
			object obj = typeToCopy;
			
			ExpressionCompiler.allocateStatic(compiler, obj);
			ExpressionCompiler.allocateStatic(compiler, l);
			ic.push(option);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "startElement", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeName)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.SchemaType)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location)), java.lang.Integer.TYPE});

			// With copy-namespaces on, every namespace binding returned by getAllNamespaces on the
			// source node is emitted, with 0 properties.
			if (expression.isCopyNamespaces())
			{
				compiler.generateGetOutputter();
				ic.loadLocal(selectedItemVar);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getAllNamespaces", new Type[0]);
				ic.push(0);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "namespaces", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NamespaceBindingSet)), java.lang.Integer.TYPE});
			}
			else
			{
				// Otherwise only the element name's own binding is emitted. getNamespaceBinding
				// and dup give [outputter, binding, binding], and isDefaultUndeclaration replaces
				// the top with a boolean. When that boolean is true, pop2 discards [outputter,
				// binding] and nothing is emitted. When it is false, namespaces(binding, 0) is
				// called.
				compiler.generateGetOutputter();
				LabelInfo defaultUndeclare = iri.newLabel("defaultUndecl");
				LabelInfo fi = iri.newLabel("fi");
				ic.loadLocal(nameVariable);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeName)), "getNamespaceBinding", new Type[0]);
				ic.dup();
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NamespaceBinding)), "isDefaultUndeclaration", new Type[0]);
				ic.ifTrue(defaultUndeclare);
				ic.push(0);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "namespaces", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NamespaceBindingSet)), java.lang.Integer.TYPE});
				ic.goTo(fi);
				iri.placeLabel(defaultUndeclare);
				ic.pop2();
				iri.placeLabel(fi);
			}
			
			// Content events go between startElement and endElement on the current outputter.
			compiler.compileToPush(content);
			
			compiler.generateGetOutputter();
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "endElement", new Type[0]);

			// Matches the pushNewOutputterInfo above, under the same condition.
			if (!expression.isPreservingTypes())
			{
				compiler.popOutputterInfo();
			}

			iri.releaseLocal(nameVariable);
		}
		
		// end of get compile copy element
		
		
		protected internal static void  compileCopyText(CompilerService compiler, net.sf.saxon.expr.Expression expression, int selectedItemVar)
		{
			// Emits one characters event carrying the text node's string value, the instruction
			// location and 0 properties. The method is static so CompilerSwitch can call it for
			// the run-time text case.
			Generator ic = compiler.getCurrentGenerator();
			GeneratedMethodInfo iri = compiler.getCurrentMethod();

			ExpressionCompiler.visitAnnotation(compiler, "Copy - Text");
			
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getStringValueCS", new Type[0]);
			iri.newLabel("nonEmptyFi");
			ExpressionCompiler.allocateStatic(compiler, expression.getLocation());
			ic.push(0);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "characters", new Type[]{HelperClasses.ToClassSymHack(typeof(IkvmCharSequence)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location)), java.lang.Integer.TYPE});
		}
		// end of compileCopyText
		
		private static void  compileCopyProcessingInstruction(CompilerService compiler, net.sf.saxon.expr.Expression expression, int selectedItemVar)
		{
			// Emits one processingInstruction event. getDisplayName supplies the target,
			// getStringValueCS supplies the data, and the location and 0 properties follow. The
			// node is cast to NodeInfo separately for each of the two reads.
			Generator ic = compiler.getCurrentGenerator();
			GeneratedMethodInfo iri = compiler.getCurrentMethod();

			ExpressionCompiler.visitAnnotation(compiler, "Copy - PI");
			
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getDisplayName", new Type[0]);
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getStringValueCS", new Type[0]);
			ExpressionCompiler.allocateStatic(compiler, expression.getLocation());
			ic.push(0);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "processingInstruction", new Type[]{HelperClasses.ToClassSymHack(typeof(System.String)), HelperClasses.ToClassSymHack(typeof(IkvmCharSequence)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location)), java.lang.Integer.TYPE});
		}
		// end of compileCopyProcessingInstruction
		
		private static void compileCopyComment(CompilerService compiler, net.sf.saxon.expr.Expression expression, int selectedItemVar)
		{
			// Emits one comment event from the node's string value, with the instruction location
			// and 0 properties.
			Generator ic = compiler.getCurrentGenerator();

			ExpressionCompiler.visitAnnotation(compiler, "Copy - Comment");
			
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getStringValueCS", new Type[0]);
			ExpressionCompiler.allocateStatic(compiler, expression.getLocation());
			ic.push(0);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "comment", new Type[]{HelperClasses.ToClassSymHack(typeof(IkvmCharSequence)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location)), java.lang.Integer.TYPE});
		}
		
		// end of compileCopyComment
		private static void  compileCopyAttribute(CompilerService compiler, net.sf.saxon.expr.instruct.ValidatingInstruction expression, int selectedItemVar, bool preservesTypes)
		{
			// Emits code that copies an attribute node through Outputter.attribute(name, type,
			// value, location, 0). The type comes from an explicit schema type when one is set,
			// from the node's own annotation when types are preserved, and is UNTYPED_ATOMIC
			// otherwise. nameVar holds the NodeName built by makeName.
			Generator ic = compiler.getCurrentGenerator();
			GeneratedMethodInfo iri = compiler.getCurrentMethod();
			int nameVar = iri.allocateLocal(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeName)));
			
			ExpressionCompiler.visitAnnotation(compiler, "Copy_Attribute");
			
			// The stack starts as [outputter, name]. Each branch that reaches an attribute call
			// then adds the type, value, location and flags.
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.invokeStaticMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NameOfNode)), "makeName", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo))});
			ic.storeLocal(nameVar);
			
			ic.loadLocal(nameVar);
			
			// The choice among the three cases below is made at compile time from the
			// instruction's getSchemaType.
			net.sf.saxon.type.SchemaType typeToCopy = expression.getSchemaType();
			if (typeToCopy != null)
			{
				if (typeToCopy.isSimpleType())
				{
					ExpressionCompiler.visitAnnotation(compiler, "Copy_Attribute_withType");
					if (((net.sf.saxon.type.SimpleType)typeToCopy).isNamespaceSensitive())
					{
						// A namespace-sensitive simple type is rejected with XTTE1545 instead of
						// emitting validation code.
						compiler.generateDynamicError("Cannot create a parentless attribute whose type is namespace-sensitive (such as xs:QName)", "XTTE1545", ((net.sf.saxon.expr.Expression)expression).getLocation(), true);
					}
					else
					{
						ExpressionCompiler.allocateStatic(compiler, typeToCopy);
						ic.loadLocal(selectedItemVar);
						ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.Item)), "getStringValueCS", new Type[0]);
						ExpressionCompiler.allocateStatic(compiler, net.sf.saxon.expr.instruct.DummyNamespaceResolver.getInstance());
						ExpressionCompiler.allocateStatic(compiler, compiler.getConfiguration().getConversionRules());
						// Validates the attribute's string value against the type with a dummy
						// namespace resolver and the configuration's conversion rules. The code
						// below treats a null result as success and any other result as a
						// ValidationFailure.
						ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.SimpleType)), "validateContent", new Type[]{HelperClasses.ToClassSymHack(typeof(IkvmCharSequence)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NamespaceResolver)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.lib.ConversionRules))});
						LabelInfo validationOk = iri.newLabel("validationOk");
						// Stack trace for failure, starting from [outputter, name, failure]: two
						// dups give [f, f, f], getMessage gives [f, f, msg], and the push and swap
						// give [f, f, prefix, msg]. Concatenation prepends the fixed text,
						// setMessage stores it back on one f, and makeException turns the last f
						// into the exception that is thrown.
						ic.dup();
						ic.ifNull(validationOk.label());
						ic.dup();
						ic.dup();
						ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.ValidationFailure)), "getMessage", new Type[0]);
						ic.push("Attribute being copied does not match the required type. ");
						ic.swap();
						ic.concatenateStrings(2);
						ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.ValidationFailure)), "setMessage", new Type[]{HelperClasses.ToClassSymHack(typeof(System.String))});
						ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.ValidationFailure)), "makeException", new Type[0]);
						ic.throwException();
						iri.placeLabel(validationOk);
						// On success the null result is dropped, leaving [outputter, name]. The
						// type is then pushed again for the attribute call.
						ic.pop();
						
						ExpressionCompiler.allocateStatic(compiler, typeToCopy);
						ic.loadLocal(selectedItemVar);
						ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.Item)), "getStringValueCS", new Type[0]);
						ExpressionCompiler.allocateStatic(compiler, ((net.sf.saxon.expr.Expression)expression).getLocation());
						ic.push(0);
						ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "attribute", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeName)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.SimpleType)), HelperClasses.ToClassSymHack(typeof(IkvmCharSequence)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location)), java.lang.Integer.TYPE});
					}
				}
				else
				{
					// Complex types are rejected at compile time with XTTE1535.
					compiler.generateDynamicError("Cannot validate an attribute against a complex type", "XTTE1535", ((net.sf.saxon.expr.Expression)expression).getLocation(), true);
				}
			}
			else
			{
				if (preservesTypes)
				{
					// With types preserved, the node's own annotation is used. It is tested for
					// equality with UNTYPED_ATOMIC, and a match skips the sensitivity check.
					// Otherwise the annotation is cast to SimpleType and, if it is
					// namespace-sensitive, falls into the dynamic error below.
					ic.loadLocal(selectedItemVar);
					ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
					ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getSchemaType", new Type[0]);
					ic.dup();
					LabelInfo notSensitive = iri.newLabel("notSensitive");
					ic.getStaticField(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.BuiltInAtomicType)), "UNTYPED_ATOMIC", HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.BuiltInAtomicType)));
					ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(System.Object)), "equals", new Type[]{HelperClasses.ToClassSymHack(typeof(System.Object))});
					ic.ifTrue(notSensitive);
					ic.dup();
					ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.SimpleType)));
					ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.SimpleType)), "isNamespaceSensitive", new Type[0]);
					ic.ifFalse(notSensitive);
					// The error code depends on the package: XTTE0950 for XSLT and XQTY0086 for
					// anything else.
					compiler.generateDynamicError("Cannot preserve type annotation when copying an attribute with namespace-sensitive content", ((net.sf.saxon.expr.instruct.Instruction)expression).getPackageData().isXSLT() ? "XTTE0950" : "XQTY0086", ((net.sf.saxon.expr.Expression)expression).getLocation(), true);
					iri.placeLabel(notSensitive);
					// Both paths reach this point with the annotation on the stack. The cast makes
					// it fit the SimpleType parameter of attribute.
					ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.SimpleType)));
				}
				else
				{
					// Without type preservation, the copy is annotated as UNTYPED_ATOMIC.
					ic.getStaticField(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.BuiltInAtomicType)), "UNTYPED_ATOMIC", HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.BuiltInAtomicType)));
				}
				
				ic.loadLocal(selectedItemVar);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.Item)), "getStringValueCS", new Type[0]);
				
				// The attribute call that follows expects name, type, value, location and flags on
				// the stack. Any code emitted here has to leave that shape intact.
				FixedAttributeCompiler.generateAttributeValidationPushCode(compiler, expression, null, nameVar);
				ExpressionCompiler.allocateStatic(compiler, ((net.sf.saxon.expr.Expression)expression).getLocation());
				ic.push(0);
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "attribute", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeName)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.type.SimpleType)), HelperClasses.ToClassSymHack(typeof(IkvmCharSequence)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location)), java.lang.Integer.TYPE});
			}
		}
		
		// end of compileCopyAttribute
		
		protected internal static void  compileCopyNamespace(CompilerService compiler, net.sf.saxon.expr.Expression expression, int selectedItemVar)
		{
			// Emits a namespace event. The dup gives [outputter, node, node], getLocalPart gives
			// the prefix, and swap brings the node back to the top so getStringValue supplies the
			// URI. The result is namespace(prefix, uri, 0).
			Generator ic = compiler.getCurrentGenerator();

			ExpressionCompiler.visitAnnotation(compiler, "Copy - Namespace");
			
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
			ic.dup();
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getLocalPart", new Type[0]);
			ic.swap();
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getStringValue", new Type[0]);
			ic.push(0);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "namespace", new Type[]{HelperClasses.ToClassSymHack(typeof(System.String)), HelperClasses.ToClassSymHack(typeof(System.String)), java.lang.Integer.TYPE});
		}
		
		// end of compileCopyNamespace
		
		private static void  compileCopyNonNode(CompilerService compiler, net.sf.saxon.expr.Expression expression, int selectedItemVar)
		{
			// Emits append(item, location, 524288) for an atomic value or function item. 524288 is
			// the same constant that compileCopyElement always ORs into its option bits.
			Generator ic = compiler.getCurrentGenerator();

			ExpressionCompiler.visitAnnotation(compiler, "Copy_NonNode");
			
			compiler.generateGetOutputter();
			ic.loadLocal(selectedItemVar);
			ExpressionCompiler.allocateStatic(compiler, expression.getLocation());
			ic.push(524288);
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter)), "append", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.Item)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.s9api.Location)), java.lang.Integer.TYPE});
		}
		
		// end of compileCopyNonNode
		
		private void compileCopyUnparsedEntities(CompilerService compiler, int selectedItemVar)
		{
			// Calls the static Copy.copyUnparsedEntities with the node and the outputter, in that
			// order, matching the order of the pushes.
			Generator ic = compiler.getCurrentGenerator();

			ic.loadLocal(selectedItemVar);
			compiler.generateGetOutputter();
			
			ic.invokeStaticMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.expr.instruct.Copy)), "copyUnparsedEntities", new Type[]{HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), HelperClasses.ToClassSymHack(typeof(net.sf.saxon.@event.Outputter))});
		}
		
		// end of compileCopyUnparsedEntity
		
		public override void  compileToPush(CompilerService compiler, net.sf.saxon.expr.Expression expression)
		{
			// Entry point for a Copy expression. The item type known at compile time decides how
			// much is resolved statically. An exact node kind, atomic or function type calls one
			// emitter; anything else gets run-time dispatch. All paths meet at the finished label.
			net.sf.saxon.Configuration config = compiler.getConfiguration();
			net.sf.saxon.type.TypeHierarchy th = config.getTypeHierarchy();

			Generator ic = compiler.getCurrentGenerator();
			GeneratedMethodInfo iri = compiler.getCurrentMethod();
			
			ExpressionCompiler.visitLineNumber(compiler, ic, expression);
			
			// A cast to Copy, so any other Expression subclass fails here with an
			// InvalidCastException.
			net.sf.saxon.expr.instruct.Copy expr = (net.sf.saxon.expr.instruct.Copy) expression;
			net.sf.saxon.type.ItemType itemType = expr.getItemType();
			
			// The context item is read once and stored, so every emitter and run-time test reads
			// the same item.
			compiler.generateGetContext();
			ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.expr.XPathContext)), "getContextItem", new Type[0]);
			
			int selectedItemVar = iri.allocateLocal(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.Item)));
			ic.storeLocal(selectedItemVar);
			
			LabelInfo finished = iri.newLabel("copyEnd");
			
			// The tests run in this order and the first match wins. For example, an item type of
			// element() calls only compileCopyElement, with no run-time checks.
			if (th.isSubType(itemType, net.sf.saxon.pattern.NodeKindTest.DOCUMENT))
			{
				compileCopyDocument(compiler, expr, selectedItemVar);
			}
			else if (th.isSubType(itemType, net.sf.saxon.pattern.NodeKindTest.ELEMENT))
			{
				compileCopyElement(compiler, expr, selectedItemVar);
			}
			else if (th.isSubType(itemType, net.sf.saxon.pattern.NodeKindTest.ATTRIBUTE))
			{
				compileCopyAttribute(compiler, expr, selectedItemVar, expr.isPreservingTypes());
			}
			else if (th.isSubType(itemType, net.sf.saxon.pattern.NodeKindTest.TEXT))
			{
				compileCopyText(compiler, expr, selectedItemVar);
			}
			else if (th.isSubType(itemType, net.sf.saxon.pattern.NodeKindTest.COMMENT))
			{
				compileCopyComment(compiler, expr, selectedItemVar);
			}
			else if (th.isSubType(itemType, net.sf.saxon.pattern.NodeKindTest.PROCESSING_INSTRUCTION))
			{
				compileCopyProcessingInstruction(compiler, expr, selectedItemVar);
			}
			else if (th.isSubType(itemType, net.sf.saxon.pattern.NodeKindTest.NAMESPACE))
			{
				compileCopyNamespace(compiler, expr, selectedItemVar);
			}
			else if (th.isSubType(itemType, net.sf.saxon.type.BuiltInAtomicType.ANY_ATOMIC))
			{
				// Atomic values and function items share one emitter, because both are appended as
				// they are.
				compileCopyNonNode(compiler, expr, selectedItemVar);
			}
			else if (th.isSubType(itemType, net.sf.saxon.type.AnyFunctionType.getInstance()))
			{
				compileCopyNonNode(compiler, expr, selectedItemVar);
			}
			else
			{
				// Fallback for types that span kinds. For item(), which is not disjoint from
				// atomic types, an instanceof NodeInfo test sends non-nodes to compileCopyNonNode
				// and then to finished. For node(), which is disjoint from both, only the
				// node-kind switch below is generated.
				if (th.relationship(itemType, net.sf.saxon.type.BuiltInAtomicType.ANY_ATOMIC) != net.sf.saxon.type.Affinity.DISJOINT || th.relationship(itemType, net.sf.saxon.type.AnyFunctionType.getInstance()) != net.sf.saxon.type.Affinity.DISJOINT)
				{
					LabelInfo copyNode = iri.newLabel("copyNode");
					ic.loadLocal(selectedItemVar);
					ic.ifInstance(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), copyNode);
					compileCopyNonNode(compiler, expr, selectedItemVar);

					ic.goTo(finished);
					iri.placeLabel(copyNode);
				}
				
				// The node kind feeds a table switch over seven kinds, and CompilerSwitch
				// generates the code for each case.
				ic.loadLocal(selectedItemVar);
				ic.checkClass(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)));
				ic.invokeInstanceMethod(HelperClasses.ToClassSymHack(typeof(net.sf.saxon.om.NodeInfo)), "getNodeKind", new Type[0]);

				// generateCase runs as a callback during tableSwitch, so it records
				// CannotCompileException in this list instead of throwing it. Only exceptions of
				// that type are added, which makes the cast below hold.
				System.Collections.Generic.List<Exception> problems = new System.Collections.Generic.List<Exception>();
				ic.tableSwitch(
					new int[]{net.sf.saxon.type.Type.ELEMENT, net.sf.saxon.type.Type.ATTRIBUTE, net.sf.saxon.type.Type.TEXT, net.sf.saxon.type.Type.PROCESSING_INSTRUCTION, net.sf.saxon.type.Type.COMMENT, net.sf.saxon.type.Type.DOCUMENT, net.sf.saxon.type.Type.NAMESPACE},
					new CompilerSwitch(compiler, this, expr, selectedItemVar, ic, problems, finished), true);
				// If any case failed, the first recorded exception is rethrown once the switch has
				// been generated.
				if (problems.Count != 0) throw (CannotCompileException) problems[0];
			}
			
			// Every path jumps or falls through to this label, after which the context-item local
			// is released.
			iri.placeLabel(finished);
			
			iri.releaseLocal(selectedItemVar);
		}

		/// <summary>
		/// Callback that fills in the table switch cases. It captures the compiler, the enclosing
		/// CopyCompiler (needed for its instance methods), the Copy expression, the context-item
		/// slot, the generator, the problems list and the finished label.
		/// </summary>
		internal class CompilerSwitch : java.lang.Object, TableSwitchGenerator
		{
			private readonly CompilerService compiler;
			private readonly CopyCompiler copyCompiler;
			private readonly net.sf.saxon.expr.instruct.Copy expr;
			private readonly int selectedItemVar;
			private readonly Generator ic;
			private readonly System.Collections.Generic.List<Exception> problems;
			private readonly LabelInfo finished;

			internal CompilerSwitch(CompilerService compiler, CopyCompiler copyCompiler, net.sf.saxon.expr.instruct.Copy expr, int selectedItemVar, Generator ic, System.Collections.Generic.List<Exception> problems, LabelInfo finished)
			{
				this.compiler = compiler;
				this.copyCompiler = copyCompiler;
				this.expr = expr;
				this.selectedItemVar = selectedItemVar;
				this.ic = ic;
				this.problems = problems;
				this.finished = finished;
			}

			/// <summary>
			/// Generates the code for one node-kind key by calling the matching emitter. Each of
			/// the seven kind cases ends with a jump to end. A CannotCompileException is added to
			/// problems so that compileToPush can rethrow it after the switch is built.
			/// </summary>
			public virtual void generateCase(int key, com.weldelia.objectweb.asm.Label end)
			{
				try
				{
					if (key == net.sf.saxon.type.Type.ELEMENT)
					{
						copyCompiler.compileCopyElement(compiler, expr, selectedItemVar);
						ic.goTo(end);
					}
					else if (key == net.sf.saxon.type.Type.ATTRIBUTE)
					{
						compileCopyAttribute(compiler, expr, selectedItemVar, expr.isPreservingTypes());
						ic.goTo(end);
					}
					else if (key == net.sf.saxon.type.Type.TEXT)
					{
						compileCopyText(compiler, expr, selectedItemVar);
						ic.goTo(end);
					}
					else if (key == net.sf.saxon.type.Type.PROCESSING_INSTRUCTION)
					{
						compileCopyProcessingInstruction(compiler, expr, selectedItemVar);
						ic.goTo(end);
					}
					else if (key == net.sf.saxon.type.Type.COMMENT)
					{
						compileCopyComment(compiler, expr, selectedItemVar);
						ic.goTo(end);
					}
					else if (key == net.sf.saxon.type.Type.DOCUMENT)
					{
						copyCompiler.compileCopyDocument(compiler, expr, selectedItemVar);
						ic.goTo(end);
					}
					else if (key == net.sf.saxon.type.Type.NAMESPACE)
					{
						compileCopyNamespace(compiler, expr, selectedItemVar);
						ic.goTo(end);
					}
					else if (key == 123)
					{
						throw new CannotCompileException();
					}
				}
				catch (CannotCompileException e)
				{
					problems.Add(e);
				}
			}

			/// <summary>
			/// A node kind outside the seven listed keys jumps to finished, so it produces no
			/// output.
			/// </summary>
			public virtual void generateDefault()
			{
				ic.goTo(finished);
			}
		}
	}
}
