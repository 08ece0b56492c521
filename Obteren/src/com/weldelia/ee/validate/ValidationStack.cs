/*
 * Validates a stream of element events against schema types by keeping one content validator per
 * open element on a stack, paired with a stack of saved start locations. The first startElement
 * chooses the outermost validator, validates its attributes and writes the start tag to the output
 * receiver. Each later startElement asks the top validator for a child validator, which then
 * receives the following events. endElement pops both stacks and points events back at the new top
 * validator, or at the output receiver with a final validity report when the stack empties.
 * Complex types with assertions are checked at the start tag, through watches, or at the end tag
 * against a tiny tree built while builderDepth is positive.
 */
using com.weldelia.ee.schema;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.adjunct;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using ikvm.@internal;
using java.lang;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.sxpath;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.linked;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.tree.wrapper;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.validate
{
	/// <summary>
	/// This class implements a stack of ContentValidators which acts as a Receiver.
	/// </summary>
	public class ValidationStack : ValidatingFilter
	{
		/// <summary>
		/// One ContentValidator per open element; the top belongs to the innermost element and
		/// receives character events.
		/// </summary>
		private java.util.Stack stack;
		/// <summary>
		/// Pushed at every startElement before any validation can throw, and popped at the matching
		/// endElement, so end-of-element assertion failures are reported at the start tag's
		/// location. Recovery compares its size with the validator stack to detect a missing push.
		/// </summary>
		private java.util.Stack locationStack;
		/// <summary>
		/// Receives the outermost start tag directly and is given to each child validator as its
		/// underlying receiver; it becomes the current receiver again when the stack empties.
		/// </summary>
		private net.sf.saxon.@event.Receiver outputReceiver;
		/// <summary>
		/// Used for the outermost element only when no xsi:type is present, and then without
		/// setting its validation context here.
		/// </summary>
		private ContentValidator initialValidator;
		/// <summary>
		/// Reported at each startElement whose validator is not a SkipValidator; the outermost
		/// non-nillable xsi:nil check also adds to it.
		/// </summary>
		private java.util.List xsiValidationErrors;
		private int initialValidationMode;
		private SchemaType initialType;
		private bool isNilled;
		/// <summary>
		/// When set, a different outermost element name is reported as a non-fatal error and
		/// validation continues.
		/// </summary>
		private NodeName topLevelElement;
		/// <summary>
		/// Activated with the tiny builder when an end-of-element assertion tree starts, and
		/// deactivated when that tree is closed.
		/// </summary>
		private AssertionTreeBuilder assertionBuilder;
		/// <summary>
		/// Supplies the current node for leading-sweep assertions and receives their watches.
		/// </summary>
		private WatchManager watchManager;
		/// <summary>
		/// Non-null only while a tree for end-of-element assertions is being built; an element
		/// opened inside an already running tree does not start another.
		/// </summary>
		private TinyBuilder builder;
		/// <summary>
		/// Counts elements open in the current assertion tree. The element that starts the tree
		/// brings it to 1, so for a root with one child the child's end tag leaves 1 and the root's
		/// end tag leaves 0, which closes the builder.
		/// </summary>
		private int builderDepth;
		/// <summary>
		/// Maps each schema component to an Integer use count; null when statistics are not kept.
		/// </summary>
		private java.util.Map statistics;
		/// <summary>
		/// When false, a null validator for the outermost element raises AssertionError.
		/// </summary>
		internal static bool assertionsDisabled;

		/// <summary>
		/// The pipeline configuration is taken from next before the two pipeline components are
		/// looked up by class name, so setPipelineConfiguration has already ensured a controller
		/// exists.
		/// </summary>
		public ValidationStack(net.sf.saxon.@event.Receiver next, int initialValidationMode, SchemaType initialType) : base(next)
		{
			this.stack = new java.util.Stack();
			this.locationStack = new java.util.Stack();
			this.isNilled = false;
			this.topLevelElement = null;
			outputReceiver = next;
			this.initialValidationMode = initialValidationMode;
			this.initialType = initialType;
			net.sf.saxon.@event.PipelineConfiguration pipelineConfiguration = next.getPipelineConfiguration();
			this.setPipelineConfiguration(pipelineConfiguration);
			this.assertionBuilder = (AssertionTreeBuilder)pipelineConfiguration.getComponent(ClassLiteral<AssertionTreeBuilder>.Value.getName());
			this.watchManager = (WatchManager)pipelineConfiguration.getComponent(ClassLiteral<WatchManager>.Value.getName());
		}

		/// <summary>
		/// A schema-aware controller is created only when the pipe has none. Statistics are
		/// switched on when a recipient is set but are never switched off here.
		/// </summary>
		public override void setPipelineConfiguration(net.sf.saxon.@event.PipelineConfiguration pipe)
		{
			base.setPipelineConfiguration(pipe);
			if (pipe.getController() == null)
			{
				Controller controller = new Controller(pipe.getConfiguration());
				controller.getExecutable().setSchemaAware(true);
				pipe.setController(controller);
			}
			if (pipe.getParseOptions().getValidationStatisticsRecipient() != null)
			{
				setKeepStatistics(true);
			}
		}

		public virtual void setTopLevelElement(NodeName name)
		{
			this.topLevelElement = name;
		}

		public virtual void setInitialValidator(ContentValidator validator)
		{
			initialValidator = validator;
		}

		/// <summary>
		/// Passing true always starts a new empty map, discarding any counts gathered so far.
		/// </summary>
		public virtual void setKeepStatistics(bool keep)
		{
			bool flag = keep;
			if (flag)
			{
				statistics = new java.util.HashMap();
			}
			else
			{
				statistics = null;
			}
		}

		/// <summary>
		/// Called after the start tag has been accepted, with the validated attribute map.
		/// ALL-sweep assertions are evaluated at once. LEADING-sweep ones become watches when no
		/// tree is being built. Any other assertion sets flag so that a tiny tree of the whole
		/// element is built for checking at its end tag.
		/// </summary>
		private void prepareForAssertions(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap nsp, Location locationId, int properties, net.sf.saxon.@event.PipelineConfiguration pipe)
		{
			java.util.Set assertions = ((UserComplexType)type).getAssertions();
			bool flag = false;
			ElementImpl element = null;
			java.util.Iterator iterator = assertions.iterator();
			while (iterator.hasNext())
			{
				Assertion assertion = (Assertion)iterator.next();
				if (assertion.getSweep() == Sweep.ALL)
				{
					// The linked tree holds only the element and its attributes, with no children;
					// it is built once and shared by all ALL-sweep assertions of this element.
					if (element == null)
					{
						LinkedTreeBuilder linkedTreeBuilder2 = new LinkedTreeBuilder(pipe);
						linkedTreeBuilder2.open();
						linkedTreeBuilder2.startElement(elemName, Untyped.INSTANCE, attributes, nsp, locationId, properties);
						linkedTreeBuilder2.endElement();
						linkedTreeBuilder2.close();
						element = (ElementImpl)linkedTreeBuilder2.getCurrentRoot();
					}
					Controller controller = this.getValidationContext().getController();
					XPathDynamicContext dynamicContext = assertion.getCondition().createDynamicContext(controller, (Item)element);
					bool flag2;
					try
					{
						flag2 = assertion.getCondition().effectiveBooleanValue(dynamicContext);
					}
					catch (XPathException)
					{
						// An evaluation error counts as a failed assertion rather than ending
						// validation.
						flag2 = false;
					}
					bool flag4 = !flag2;
					if (flag4)
					{
						// With message "must be positive", an element price yields "Element price
						// does not satisfy assertion. must be positive"; without a message the
						// condition text follows after a space, with its whitespace collapsed.
						string text = new java.lang.StringBuilder().append("Element ").append(elemName.ToString()).append(" does not satisfy assertion").toString();
						if (assertion.getMessage() != null)
						{
							text = new java.lang.StringBuilder().append(text).append(". ").append(assertion.getMessage()).toString();
						}
						else
						{
							java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder().append(text).append(" ");
							CharSequence chars = CharSequence.Cast(assertion.getConditionText());
							CharSequence chars2 = Whitespace.collapseWhitespace(chars);
							text = stringBuilder.append(chars2).toString();
						}
						ValidationFailure validationFailure = new ValidationFailure(text);
						validationFailure.setLocator(locationId);
						validationFailure.setConstraintReference(1, "sec-cvc-assertion", "0");
						this.reportValidationError(validationFailure, true, locationId);
					}
				}
				else if (assertion.getSweep() == Sweep.LEADING && builder == null)
				{
					Controller controller2 = this.getValidationContext().getController();
					XPathContextMajor xpathContextMajor = controller2.newXPathContext();
					xpathContextMajor.setCurrentIterator(new ManualIterator((Item)this.watchManager.getCurrentNode()));
					// The condition is inverted into a watch on the watch manager's current node;
					// its boolean result flows through the Positive feed into AssertionFeed, which
					// reports a false result.
					Inversion inversion = Inversion.invertExpression(assertion.getCondition().getInternalExpression(), false);
					AssertionFeed assertionFeed = new AssertionFeed(this, xpathContextMajor, elemName, assertion, locationId);
					assertionFeed.setPipelineConfiguration(pipe);
					BooleanFnFeed.Positive positive = new BooleanFnFeed.Positive(null, assertionFeed, xpathContextMajor);
					Trigger trigger = inversion.getWatch(this.watchManager, positive, xpathContextMajor);
					this.watchManager.addWatch(trigger, true);
					this.watchManager.restartElement(trigger);
				}
				else
				{
					flag = true;
				}
			}
			// When a builder is already running for an ancestor, its tree will contain this
			// element, so no second builder is started. builderDepth starts at 0 here and is
			// raised to 1 by startElement after this returns.
			bool flag5 = flag && builder == null;
			if (flag5)
			{
				builder = new TinyBuilder(pipe);
				builder.setStatistics(pipe.getConfiguration().getTreeStatistics().TINY_BUILDER_STATISTICS);
				builder.setSystemId(locationId.getSystemId());
				builder.setBaseURI(locationId.getSystemId());
				builder.open();
				builder.startElement(elemName, Untyped.INSTANCE, attributes, nsp, locationId, properties);
				builderDepth = 0;
				assertionBuilder.activate(builder);
			}
		}

		/// <summary>
		/// Map.merge stores 1 for a component seen first, and otherwise adds 1 through addCounts,
		/// so a second visit gives 1 + 1 = 2.
		/// </summary>
		private void incrementStatistics(SchemaComponent component)
		{
			statistics.merge(component, Integer.valueOf(1), new StatisticsMergeFunction());
		}

		/// <summary>
		/// Runs at the end tag on the completed element. Every assertion whose sweep is not ALL is
		/// tested, since ALL-sweep ones were evaluated at the start tag.
		/// </summary>
		private void testAssertions(NodeInfo node, UserComplexType type, Location locationId)
		{
			java.util.Set assertions = type.getAssertions();
			AtomicSequence atomicSequence = null;
			bool flag = type.isSimpleContent();
			if (flag)
			{
				CharSequence chars = node.getStringValueCS();
				SimpleType simpleContentType = type.getSimpleContentType();
				// A namespace map is passed only for namespace-sensitive content types, such as
				// QName content, where prefixes in the text must be resolved.
				NamespaceMap namespaceResolver = ((!simpleContentType.isNamespaceSensitive()) ? null : node.getAllNamespaces());
				net.sf.saxon.lib.ConversionRules conversionRules = this.getConfiguration().getConversionRules();
				atomicSequence = simpleContentType.getTypedValue(chars, namespaceResolver, conversionRules);
			}
			java.util.Iterator iterator = assertions.iterator();
			while (iterator.hasNext())
			{
				Assertion assertion = (Assertion)iterator.next();
				bool flag2 = assertion.getSweep() != Sweep.ALL;
				if (flag2)
				{
					this.testAssertion(assertion, node, atomicSequence, locationId);
				}
			}
		}

		/// <summary>
		/// testComplex returns the nodes involved in a failure, and an empty list means the
		/// assertion holds. Each returned node other than the element itself is attached to the
		/// failure as an offending node.
		/// </summary>
		private void testAssertion(Assertion assertion, NodeInfo node, AtomicSequence typedValue, Location locationId)
		{
			java.util.List list = assertion.testComplex(node, typedValue, this.getValidationContext());
			bool flag = !list.isEmpty();
			if (flag)
			{
				string text = new java.lang.StringBuilder().append("Element ").append(node.getDisplayName()).append(" does not satisfy assertion").toString();
				if (assertion.getMessage() != null)
				{
					text = new java.lang.StringBuilder().append(text).append(". ").append(assertion.getMessage()).toString();
				}
				else
				{
					java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder().append(text).append(" ");
					CharSequence chars = CharSequence.Cast(assertion.getConditionText());
					CharSequence chars2 = Whitespace.collapseWhitespace(chars);
					text = stringBuilder.append(chars2).toString();
				}
				ValidationFailure validationFailure = new ValidationFailure(text);
				validationFailure.setLocator(locationId);
				validationFailure.setConstraintReference(1, "sec-cvc-assertion", "0");
				java.util.Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					NodeInfo nodeInfo = (NodeInfo)iterator.next();
					bool flag2 = nodeInfo != node;
					if (flag2)
					{
						validationFailure.addOffendingNode(nodeInfo);
					}
				}
				this.reportValidationError(validationFailure, true, locationId);
			}
		}

		private static Integer addCounts(Integer first, Integer second)
		{
			return Integer.valueOf(first.intValue() + second.intValue());
		}

		public virtual NodeName getTopLevelElement()
		{
			return this.topLevelElement;
		}

		/// <summary>
		/// The unparsed entity is also passed to the constraint checker, when one is present.
		/// </summary>
		public override void setUnparsedEntity(string name, string uri, string publicId)
		{
			base.setUnparsedEntity(name, uri, publicId);
			ConstraintChecker constraintChecker = this.getConstraintChecker();
			bool flag = constraintChecker != null;
			if (flag)
			{
				constraintChecker.setUnparsedEntity(name, uri, publicId);
			}
		}

		public virtual void setIsNilled(bool nilled)
		{
			bool flag = nilled;
			this.isNilled = flag;
		}

		public virtual void setXsiValidationErrors(java.util.List errors)
		{
			this.xsiValidationErrors = errors;
		}

		/// <summary>
		/// The location is saved first so the location stack stays level with the element nesting
		/// even when validation below throws.
		/// </summary>
		public override void startElement(NodeName elemName, SchemaType typeCode, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			this.locationStack.push(location.saveLocation());
			SchemaType xsitype = this.getValidationContext().getXSIType();
			// When nilled, a property bit is added; those properties go to the output receiver for
			// the outermost element and to the parent validator for inner ones.
			bool flag = this.isNilled;
			if (flag)
			{
				properties |= 16;
			}
			net.sf.saxon.@event.PipelineConfiguration pipelineConfiguration = this.getPipelineConfiguration();
			try
			{
				int obtainFingerprint = elemName.obtainFingerprint(this.getNamePool());
				// An empty stack means this is the outermost element.
				bool flag2 = this.stack.isEmpty();
				if (flag2)
				{
					ContentValidator contentValidator;
					bool flag3 = this.initialValidator != null && xsitype == null;
					if (flag3)
					{
						contentValidator = this.initialValidator;
					}
					else
					{
						bool flag4 = this.topLevelElement != null && !this.topLevelElement.Equals(elemName);
						if (flag4)
						{
							string text = Err.wrap(this.topLevelElement.getDisplayName(), 1);
							string text2 = Err.wrap(elemName.getDisplayName(), 1);
							// When the display names coincide, for example the same prefix bound
							// to different URIs, EQNames of the form Q{uri}local make the message
							// distinguish them.
							bool flag5 = text.Equals(text2);
							if (flag5)
							{
								text = this.topLevelElement.getStructuredQName().getEQName();
								text2 = elemName.getStructuredQName().getEQName();
							}
							ValidationFailure validationFailure = new ValidationFailure(new java.lang.StringBuilder().append("Top-level element name is ").append(text2).append(", required name is ").append(text).toString());
							this.reportValidationError(validationFailure, false, location);
						}
						net.sf.saxon.@event.Receiver nextReceiver = this.getNextReceiver();
						java.util.ArrayList arrayList = new java.util.ArrayList(1);
						bool flag6 = xsitype != null;
						if (flag6)
						{
							// With an xsi:type, a generic next receiver is replaced by a new
							// validator for that type. A simple or complex content validator is
							// reused once the xsi:type is checked to derive from its type, and a
							// SchemaException there becomes an XPathException. Otherwise the
							// element declaration is used.
							bool flag7 = nextReceiver is EmptyContentValidator || nextReceiver is AnyTypeValidator || nextReceiver is LaxValidator;
							if (flag7)
							{
								contentValidator = ContentValidator.makeValidatorForType(null, xsitype, pipelineConfiguration, this.outputReceiver, arrayList);
							}
							else if (nextReceiver is SimpleContentValidator)
							{
								SchemaType schemaType = ((SimpleContentValidator)nextReceiver).getSchemaType();
								try
								{
									this.getConfiguration().checkTypeDerivationIsOK(xsitype, schemaType, 0);
								}
								catch (SchemaException ex)
								{
									throw new XPathException(ex);
								}
								((SimpleContentValidator)nextReceiver).setSchemaType(xsitype);
								contentValidator = (ContentValidator)this.getNextReceiver();
							}
							else if (nextReceiver is ComplexContentValidator)
							{
								SchemaType schemaType = ((ComplexContentValidator)nextReceiver).getSchemaType();
								try
								{
									this.getConfiguration().checkTypeDerivationIsOK(xsitype, schemaType, 0);
								}
								catch (SchemaException ex)
								{
									throw new XPathException(ex);
								}
								((ComplexContentValidator)nextReceiver).setSchemaType((UserComplexType)xsitype);
								contentValidator = (ContentValidator)this.getNextReceiver();
							}
							else
							{
								ElementDecl elementDecl = (ElementDecl)this.getConfiguration().getElementDeclaration(obtainFingerprint);
								contentValidator = ContentValidator.makeValidator(elementDecl, elemName.getStructuredQName(), location, this.getValidationContext(), xsitype, this.initialValidationMode, pipelineConfiguration, this.outputReceiver, arrayList);
							}
						}
						else
						{
							// Without an xsi:type, a ContentValidator already downstream is
							// reused; otherwise the initial type is used, and failing that the
							// element declaration.
							bool flag11 = nextReceiver is ContentValidator;
							if (flag11)
							{
								contentValidator = (ContentValidator)this.getNextReceiver();
							}
							else
							{
								bool flag12 = this.initialType != null;
								if (flag12)
								{
									contentValidator = ContentValidator.makeValidatorForType(null, this.initialType, pipelineConfiguration, this.outputReceiver, arrayList);
								}
								else
								{
									ElementDecl elementDecl = (ElementDecl)this.getConfiguration().getElementDeclaration(obtainFingerprint);
									contentValidator = ContentValidator.makeValidator(elementDecl, elemName.getStructuredQName(), location, this.getValidationContext(), null, this.initialValidationMode, pipelineConfiguration, this.outputReceiver, arrayList);
									bool flag13 = elementDecl != null && !elementDecl.isNillable() && attributes.get("http://www.w3.org/2001/XMLSchema-instance", "nil") != null;
									if (flag13)
									{
										string text3 = "The element is not nillable, so xsi:nil must not be present";
										ValidationFailure validationFailure2 = new ValidationFailure(text3);
										validationFailure2.setConstraintReference(1, "cvc-elt", "3.1");
										this.xsiValidationErrors.add(validationFailure2);
									}
								}
							}
						}
						// Only the first construction error is reported, and a LaxValidator then
						// replaces the validator so that processing can continue.
						bool flag16 = !arrayList.isEmpty();
						if (flag16)
						{
							this.reportValidationError((ValidationFailure)arrayList.get(0), false, location);
							contentValidator = new LaxValidator(this.getNextReceiver());
						}
						bool flag18 = !assertionsDisabled && contentValidator == null;
						if (flag18)
						{
							throw new AssertionError();
						}
						contentValidator.setValidationContext(this.getValidationContext());
					}
					SchemaType annotation = contentValidator.getAnnotation();
					contentValidator.setConstraintChecker(this.getConstraintChecker());
					contentValidator.setNamespaceResolver(namespaces);
					contentValidator.setNilled(this.isNilled);
					bool flag21 = !(contentValidator is SkipValidator) && !this.xsiValidationErrors.isEmpty();
					if (flag21)
					{
						java.util.Iterator iterator = this.xsiValidationErrors.iterator();
						while (iterator.hasNext())
						{
							ValidationFailure validationFailure3 = (ValidationFailure)iterator.next();
							this.reportValidationError(validationFailure3, false, location);
						}
					}
					SchemaType schemaType2 = contentValidator.getSchemaType();
					java.util.ArrayList arrayList2 = new java.util.ArrayList();
					// Attribute validation can require extra namespace bindings; they are added to
					// the namespace map that goes out with the start tag.
					AttributeMap attributeMap = contentValidator.validateAttributes(attributes, arrayList2);
					java.util.Iterator iterator2 = arrayList2.iterator();
					while (iterator2.hasNext())
					{
						NamespaceBinding namespaceBinding = (NamespaceBinding)iterator2.next();
						namespaces = namespaces.put(namespaceBinding.getPrefix(), namespaceBinding.getURI());
					}
					bool flag22 = contentValidator is SimpleContentValidator && schemaType2.isIdType();
					if (flag22)
					{
						pipelineConfiguration.getErrorReporter().report(new XmlProcessingIncident("During validation, using an ID element at the outermost level has no effect").asWarning());
					}
					ConstraintChecker constraintChecker = this.getConstraintChecker();
					bool flag23 = constraintChecker != null;
					if (flag23)
					{
						ElementDecl elementDeclaration = contentValidator.getElementDeclaration();
						bool flag24 = elementDeclaration != null;
						if (flag24)
						{
							constraintChecker.setElementDeclaration(elementDeclaration);
						}
					}
					// Only the outermost start tag is written here; inner start tags reach the
					// output through the parent validator's startElement.
					this.outputReceiver.startElement(elemName, annotation, attributeMap, namespaces, location, properties);
					bool flag25 = schemaType2 is UserComplexType && ((UserComplexType)schemaType2).hasAssertions();
					if (flag25)
					{
						this.prepareForAssertions(elemName, schemaType2, attributeMap, namespaces, location, properties, pipelineConfiguration);
					}
					this.stack.push(contentValidator);
				}
				else
				{
					// The parent validator validates the child's start tag and supplies the child
					// validator. That child validator is wired to the output receiver and then
					// becomes the receiver for the events that follow.
					ContentValidator contentValidator = (ContentValidator)this.stack.peek();
					contentValidator.startElement(elemName, typeCode, attributes, namespaces, location, properties);
					ContentValidator childValidator = contentValidator.getChildValidator();
					childValidator.setValidationContext(this.getValidationContext());
					childValidator.setUnderlyingReceiver(this.outputReceiver);
					childValidator.setNamespaceResolver(namespaces);
					bool flag20 = this.statistics != null;
					if (flag20)
					{
						this.incrementStatistics(childValidator.getElementDeclaration());
						this.incrementStatistics(childValidator.getSchemaType());
					}
					this.setUnderlyingReceiver(childValidator);
					this.stack.push(childValidator);
					if (!(childValidator is SkipValidator) && !this.xsiValidationErrors.isEmpty())
					{
						java.util.Iterator iterator = this.xsiValidationErrors.iterator();
						while (iterator.hasNext())
						{
							ValidationFailure validationFailure3 = (ValidationFailure)iterator.next();
							this.reportValidationError(validationFailure3, false, location);
						}
					}
					SchemaType childType = childValidator.getSchemaType();
					// Attributes are validated here only to obtain the attribute map and namespace
					// bindings that the assertion tree needs.
					if (childType is UserComplexType && ((UserComplexType)childType).hasAssertions())
					{
						java.util.ArrayList extraNamespaces = new java.util.ArrayList();
						AttributeMap attributeMap = childValidator.validateAttributes(attributes, extraNamespaces);
						java.util.Iterator iterator2 = extraNamespaces.iterator();
						while (iterator2.hasNext())
						{
							NamespaceBinding namespaceBinding = (NamespaceBinding)iterator2.next();
							namespaces = namespaces.put(namespaceBinding.getPrefix(), namespaceBinding.getURI());
						}
						this.prepareForAssertions(elemName, childType, attributeMap, namespaces, location, properties, pipelineConfiguration);
					}
				}
				// Counts every element started while a tree is being built, including the element
				// that started it.
				bool flag29 = this.builder != null;
				if (flag29)
				{
					this.builderDepth++;
				}
			}
			catch (ValidationException ex)
			{
				// The failure is reported only once, and is rethrown unless the pipeline recovers
				// from validation errors.
				bool flag31 = !ex.hasBeenReported();
				if (flag31)
				{
					this.reportValidationError(ex.getValidationFailure(), true, location);
					ex.setHasBeenReported(true);
				}
				bool flag32 = !pipelineConfiguration.isRecoverFromValidationErrors();
				if (flag32)
				{
					throw;
				}
				// When recovering, the element still receives an endElement, so a validator is
				// pushed to keep the validator stack level with the location stack.
				if (this.stack.size() < this.locationStack.size())
				{
					ContentValidator laxValidator = new LaxValidator(this.outputReceiver);
					laxValidator.setValidationContext(this.getValidationContext());
					this.stack.push(laxValidator);
					this.setUnderlyingReceiver(laxValidator);
				}
			}
		}

		/// <summary>
		/// Requires an open element, since the top validator receives the text.
		/// </summary>
		public override void characters(CharSequence chars, Location locationId, int properties)
		{
			ContentValidator contentValidator = (ContentValidator)this.stack.peek();
			contentValidator.characters(chars, locationId, properties);
		}

		/// <summary>
		/// The location and validator stacks are popped together, and the validator ends its
		/// element before any assertion is tested against the completed tree.
		/// </summary>
		public override void endElement()
		{
			Location location = (Location)this.locationStack.pop();
			ContentValidator contentValidator = (ContentValidator)this.stack.pop();
			contentValidator.endElement();
			bool flag = this.builder != null;
			if (flag)
			{
				this.builderDepth--;
				SchemaType schemaType = contentValidator.getSchemaType();
				bool flag2 = schemaType is UserComplexType && ((UserComplexType)schemaType).hasAssertions();
				if (flag2)
				{
					object completedElement = this.builder.getLastCompletedElement();
					// Below the tree's root, the completed element is wrapped as a virtual copy,
					// so the assertion sees it as the root of its own tree rather than inside its
					// ancestors.
					bool flag3 = this.builderDepth != 0;
					if (flag3)
					{
						completedElement = VirtualCopy.makeVirtualCopy((TinyNodeImpl)completedElement);
					}
					this.testAssertions((NodeInfo)completedElement, (UserComplexType)schemaType, location);
				}
				// A depth of 0 means the element that started the tree has ended, so the builder
				// is closed and detached.
				bool flag4 = this.builderDepth == 0;
				if (flag4)
				{
					this.builder.close();
					this.assertionBuilder.deactivate();
					this.builder = null;
				}
			}
			// Subsequent events go to the parent's validator; after the outermost element they go
			// to the output receiver, and any invalidity is reported then.
			bool flag5 = !this.stack.isEmpty();
			if (flag5)
			{
				this.setUnderlyingReceiver((net.sf.saxon.@event.Receiver)this.stack.peek());
			}
			else
			{
				this.setUnderlyingReceiver(this.outputReceiver);
				this.reportIfInvalid();
			}
		}

		/// <summary>
		/// The document end is forwarded before the validity report, and statistics are delivered
		/// last. The recipient is known to exist here because keeping statistics was switched on
		/// only when one was set.
		/// </summary>
		public override void endDocument()
		{
			try
			{
				this.nextReceiver.endDocument();
				this.reportIfInvalid();
				bool flag = this.statistics != null;
				if (flag)
				{
					this.getPipelineConfiguration().getParseOptions().getValidationStatisticsRecipient().notifyValidationStatistics(this.statistics);
				}
			}
			catch (SaxonApiException ex)
			{
				throw XPathException.makeXPathException(ex);
			}
		}

		/// <summary>
		/// Returns null when statistics are not kept.
		/// </summary>
		public virtual java.util.Map getCoverageStatistics()
		{
			return this.statistics;
		}

		static ValidationStack()
		{
			ValidationStack.assertionsDisabled = !ClassLiteral<ValidationStack>.Value.desiredAssertionStatus();
		}

		/// <summary>
		/// Receives the boolean result of a streamed leading-sweep assertion. Only a false
		/// BooleanValue produces a report, made through the owning stack; any other item is
		/// ignored.
		/// </summary>
		internal class AssertionFeed : SinkFeed
		{
			internal NodeName elementName;
			internal Assertion assertion;
			internal Location location;
			internal ValidationStack owner;

			internal AssertionFeed(ValidationStack owner, XPathContext context, NodeName elementName, Assertion assertion, Location location) : base(context)
			{
				this.owner = owner;
				this.elementName = elementName;
				this.assertion = assertion;
				this.location = location;
			}

			public override void append(Item result)
			{
				bool flag = result is BooleanValue && !((BooleanValue)result).getBooleanValue();
				if (flag)
				{
					string text = new java.lang.StringBuilder().append("Element ").append(this.elementName.ToString()).append(" does not satisfy assertion").toString();
					if (this.assertion.getMessage() != null)
					{
						text = new java.lang.StringBuilder().append(text).append(". ").append(this.assertion.getMessage()).toString();
					}
					else
					{
						java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder().append(text).append(" ");
						CharSequence chars = CharSequence.Cast(this.assertion.getConditionText());
						CharSequence chars2 = Whitespace.collapseWhitespace(chars);
						text = stringBuilder.append(chars2).toString();
					}
					ValidationFailure validationFailure = new ValidationFailure(text);
					validationFailure.setLocator(this.location);
					validationFailure.setConstraintReference(1, "sec-cvc-assertion", "0");
					this.owner.reportValidationError(validationFailure, true, this.location);
				}
			}

			public override bool handlesAppend()
			{
				return true;
			}
		}

		/// <summary>
		/// The remapping function for Map.merge in incrementStatistics, adding the existing count
		/// to the new one.
		/// </summary>
		private sealed class StatisticsMergeFunction : java.util.function.BiFunction
		{
			internal StatisticsMergeFunction()
			{
			}

			public object apply(object arg0, object arg1)
			{
				return ValidationStack.addCounts((Integer)arg0, (Integer)arg1);
			}

			public java.util.function.BiFunction andThen(java.util.function.Function after)
			{
				return java.util.function.BiFunction.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
