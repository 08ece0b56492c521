/*
 * Generates bytecode that, at run time, sends a start-element event, the element's content and an
 * end-element event to an outputter held in a local variable. compileToPush drives the whole
 * sequence and calls the subclass hooks identifyExpression, pushNodeName and outputNamespaceNodes
 * at fixed points. When the creator does not preserve types, the generated code first installs a
 * validating receiver obtained from the configuration. The node name computed for that step is
 * kept in a local and reused for startElement. addTypeStripper is a separate static helper that
 * leaves a possibly wrapped outputter on the stack.
 */
using System;
using com.weldelia.ee.bytecode.util;
using ikvm.@internal;
using java.lang;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.weldelia.ee.bytecode
{
  /// <summary>An ElementCreatorCompiler supports the bytecode generation of an 
  /// ElementCreator.
  /// </summary>
  public abstract class ElementCreatorCompiler : ToPushCompiler
  {
    /// <summary>
    /// compileToPush calls this first, passing the mode string "push".
    /// </summary>
    public abstract void identifyExpression(CompilerService cs, net.sf.saxon.expr.Expression e, string str);

    /// <summary>
    /// Must generate code that leaves exactly one NodeName on the operand stack, because
    /// compileToPush either duplicates it at once or hands it straight to startElement.
    /// </summary>
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    protected internal abstract void pushNodeName(CompilerService cs, net.sf.saxon.expr.Expression e);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ElementCreatorCompiler()
    {
    }

    /// <summary>
    /// Hook run after startElement and before the content, while this element's outputter local is
    /// registered; the default generates nothing.
    /// </summary>
    protected internal virtual void outputNamespaceNodes(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
    }

    /// <summary>
    /// Emits code in a fixed order: validation setup, base URI, startElement, namespace nodes and
    /// content, then endElement.
    /// </summary>
    [Throws(new string[] { "com.weldelia.ee.bytecode.util.CannotCompileException" })]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void compileToPush(CompilerService compiler, net.sf.saxon.expr.Expression expression)
    {
      Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo generatedMethodInfo = compiler.getCurrentMethod();
      identifyExpression(compiler, expression, "push");
      ExpressionCompiler.visitAnnotation(compiler, "ElementCreator-push");
      ExpressionCompiler.visitLineNumber(compiler, generator, expression);

      ElementCreator elementCreator = (ElementCreator) expression;
      // Chosen at compile time and passed to startElement as a static: a PRESERVE validation
      // action gives AnyType, and any other action gives Untyped.
      net.sf.saxon.type.SchemaType elementType;
      if (elementCreator.getValidationAction() == net.sf.saxon.lib.Validation.PRESERVE) {
        elementType = net.sf.saxon.type.AnyType.getInstance();
      } else {
        elementType = net.sf.saxon.type.Untyped.getInstance();
      }

      // Stays -1 when types are preserved; otherwise it holds the local with the element's
      // NodeName, and the startElement code below tests it to decide whether to push the name
      // again or reload it.
      int localValidationLocation = -1;

      // The current outputter is stored twice so that the two locals can later diverge:
      // outputterLocation receives the events, and receiverLocalNumber is the receiver that is
      // compared with the validator and given the system ID.
      int outputterLocation = generatedMethodInfo.allocateLocal(ClassLiteral<net.sf.saxon.@event.Outputter>.Value);
      compiler.generateGetOutputter();
      generator.storeLocal(outputterLocation);
      int receiverLocalNumber = generatedMethodInfo.allocateLocal(ClassLiteral<net.sf.saxon.@event.Receiver>.Value);
      compiler.generateGetOutputter();
      generator.storeLocal(receiverLocalNumber);

      // Builds the arguments for Configuration.getElementValidator on the stack: the
      // configuration, the current outputter as the target receiver, and a new ParseOptions copied
      // from the creator's validation options.
      if (!elementCreator.isPreservingTypes()) {
        compiler.generateGetContext();
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.expr.XPathContext>.Value, "getConfiguration", new Class[0]);
        compiler.generateGetOutputter();
        generator.newInstance(ClassLiteral<net.sf.saxon.lib.ParseOptions>.Value);
        generator.dup();
        ExpressionCompiler.allocateStatic(compiler, elementCreator.getValidationOptions());
        generator.invokeConstructor(ClassLiteral<net.sf.saxon.lib.ParseOptions>.Value, new Class[] { ClassLiteral<net.sf.saxon.lib.ParseOptions>.Value });
        // setTopLevelElement consumes this second ParseOptions reference, which leaves the first
        // one as the validator argument.
        generator.dup();

        pushNodeName(compiler, elementCreator);
        // The name is duplicated so that one copy goes into a local for startElement and the other
        // becomes the StructuredQName passed to setTopLevelElement.
        localValidationLocation = generatedMethodInfo.allocateLocal(ClassLiteral<net.sf.saxon.om.NodeName>.Value);
        generator.dup();
        generator.storeLocal(localValidationLocation);
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.om.NodeName>.Value, "getStructuredQName", new Class[0]);
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.lib.ParseOptions>.Value,
                               "setTopLevelElement", new Class[] {ClassLiteral<net.sf.saxon.om.StructuredQName>.Value});
        ExpressionCompiler.allocateStatic(compiler, expression.getLocation());
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.Configuration>.Value,
                                       "getElementValidator",
                                       new Class[]{ClassLiteral<net.sf.saxon.@event.Receiver>.Value,
                                                  ClassLiteral<net.sf.saxon.lib.ParseOptions>.Value,
                                                  ClassLiteral<net.sf.saxon.s9api.Location>.Value});
        // If the configuration returns the same receiver, the outputter local is left unchanged;
        // otherwise the validator is wrapped in a new ComplexContentOutputter that becomes the
        // event target.
        int validatorLocation = generatedMethodInfo.allocateLocal(ClassLiteral<net.sf.saxon.@event.Receiver>.Value);
        generator.storeLocal(validatorLocation);
        generator.loadLocal(validatorLocation);
        generator.loadLocal(receiverLocalNumber);
        LabelInfo sameReceiver = generatedMethodInfo.newLabel("sameReceiver");
        generator.ifSameObject(sameReceiver);
        generator.newInstance(ClassLiteral<net.sf.saxon.@event.ComplexContentOutputter>.Value);
        generator.dup();
        generator.loadLocal(validatorLocation);
        generator.invokeConstructor(ClassLiteral<net.sf.saxon.@event.ComplexContentOutputter>.Value, new Class[]{
            ClassLiteral<net.sf.saxon.@event.Receiver>.Value});
        generator.storeLocal(outputterLocation);
        generatedMethodInfo.placeLabel(sameReceiver);
        // On both paths the receiver local ends up holding the validator, so the system-ID code
        // below acts on it.
        generator.loadLocal(validatorLocation);
        generator.storeLocal(receiverLocalNumber);
        generatedMethodInfo.releaseLocal(validatorLocation);
      }


      // Code is generated only when a static base URI is known; at run time it sets that URI as
      // the receiver's system ID unless the receiver already has one.
      LabelInfo nonNullSystemId = generatedMethodInfo.newLabel("nonNullSystemId");
      if (elementCreator.getStaticBaseURIString() != null) {
        generator.loadLocal(receiverLocalNumber);
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.@event.Receiver>.Value, "getSystemId", new Class[0]);
        generator.ifNonNull(nonNullSystemId.label());
        ExpressionCompiler.visitAnnotation(compiler, "ElementCreator-setting system ID to " + elementCreator.getStaticBaseURIString());
        generator.loadLocal(receiverLocalNumber);
        generator.push(elementCreator.getStaticBaseURIString());
        generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.@event.Receiver>.Value, "setSystemId", new Class[] {ClassLiteral<java.lang.String>.Value});
        generatedMethodInfo.placeLabel(nonNullSystemId);
      }

      net.sf.saxon.expr.Expression contentExpression = elementCreator.getContentExpression();
      net.sf.saxon.s9api.Location location = expression.getLocation();
      // Builds the properties value for startElement. Not bequeathing namespaces sets 128, and not
      // inheriting from the parent adds 65536. For example, both off gives 128 | 65536 = 65664,
      // and both on gives 0.
      int namespaceBinding = elementCreator.isBequeathNamespacesToChildren() ? 0 : 1;
      int serialVal = namespaceBinding == 0 ? 0 : 128;
      if (!elementCreator.isInheritNamespacesFromParent()) {
        serialVal |= 65536;
      }
      // Stack order for startElement: outputter, node name, schema type, location, properties.
      generator.loadLocal(outputterLocation);


      // Reusing the stored name means the pushNodeName code is not run a second time when
      // validation already evaluated it.
      if (localValidationLocation == -1) {
        pushNodeName(compiler, expression);
      } else {
        generator.loadLocal(localValidationLocation);
      }
      ExpressionCompiler.allocateStatic(compiler, elementType);
      ExpressionCompiler.allocateStatic(compiler, location);
      generator.push(serialVal);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.@event.Outputter>.Value, "startElement",
                              new Class[]{ClassLiteral<net.sf.saxon.om.NodeName>.Value,
                                         ClassLiteral<net.sf.saxon.type.SchemaType>.Value,
                                         ClassLiteral<net.sf.saxon.s9api.Location>.Value,
                                         java.lang.Integer.TYPE});

      // Generate the content constructor code
      generatedMethodInfo.pushOutputterInfo(outputterLocation);
      // Namespace nodes and content are compiled while this element's outputter local is pushed as
      // outputter info. The pop that follows must stay paired with the push.
      outputNamespaceNodes(compiler, expression);
      // If the content expression is the empty-sequence literal, no content code is generated.
      if (!net.sf.saxon.expr.Literal.isEmptySequence(contentExpression)) {
        compiler.compileToPush(contentExpression);
      }
      generatedMethodInfo.popOutputterInfo();

      // Make the end-element event

      generator.loadLocal(outputterLocation);
      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.@event.Outputter>.Value,
                              "endElement",
                              new Class[]{});

      generatedMethodInfo.releaseLocal(localValidationLocation);
    }

    /// <summary>
    /// Generates code that leaves one outputter on the stack and then calls pushNewOutputterInfo.
    /// If the current outputter reports that it uses type annotations, that outputter is a new
    /// ComplexContentOutputter over a TreeReceiver over a SkipValidator over the current outputter;
    /// otherwise it is the current outputter itself.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected internal static void addTypeStripper(CompilerService compiler)
    {
      Generator generator = compiler.getCurrentGenerator();
      GeneratedMethodInfo generatedMethodInfo = compiler.getCurrentMethod();
      LabelInfo noStripNeeded = generatedMethodInfo.newLabel("noStripNeeded");
      LabelInfo returnReceiver = generatedMethodInfo.newLabel("returnReceiver");

      compiler.generateGetOutputter();

      generator.invokeInstanceMethod(ClassLiteral<net.sf.saxon.@event.Outputter>.Value, "usesTypeAnnotations", new Class[0]);

      generator.ifFalse(noStripNeeded);
      // The three new/dup pairs are pushed outermost first and the constructors run innermost
      // first, so each constructed object becomes the argument of the next constructor out.
      generator.newInstance(ClassLiteral<net.sf.saxon.@event.ComplexContentOutputter>.Value);
      generator.dup();
      generator.newInstance(ClassLiteral<net.sf.saxon.@event.TreeReceiver>.Value);
      generator.dup();
      generator.newInstance(ClassLiteral<com.weldelia.ee.validate.SkipValidator>.Value);
      generator.dup();

      compiler.generateGetOutputter();
      generator.invokeConstructor(ClassLiteral<com.weldelia.ee.validate.SkipValidator>.Value, new Class[] {ClassLiteral<net.sf.saxon.@event.Receiver>.Value});
      generator.invokeConstructor(ClassLiteral<net.sf.saxon.@event.TreeReceiver>.Value, new Class[] {ClassLiteral<net.sf.saxon.@event.Receiver>.Value});
      generator.invokeConstructor(ClassLiteral<net.sf.saxon.@event.ComplexContentOutputter>.Value, new Class[] {ClassLiteral<net.sf.saxon.@event.Receiver>.Value});

      // Both branches reach returnReceiver with exactly one outputter on the stack, so the stack
      // height matches at the join.
      generator.goTo(returnReceiver);
      generatedMethodInfo.placeLabel(noStripNeeded);
      compiler.generateGetOutputter();
      generatedMethodInfo.placeLabel(returnReceiver);

      compiler.pushNewOutputterInfo(generator);
    }
  }
}
