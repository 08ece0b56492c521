/*
 * Builds an in-memory PreparedSchema from an XML document that describes schema components which
 * are already compiled. It does this by acting as the end of a push pipeline that receives the
 * document's element events. Each start tag goes to a handler object chosen by the handler on top
 * of a stack, so the nesting of handlers mirrors the nesting of elements, and each handler creates
 * or configures one component and registers it under its id. References between components are not
 * resolved while reading, because a target may appear later in the document; they are queued as
 * Fixup and PendingEdge records. After the whole document has been read and its checksum tested,
 * load applies those records, attaches substitution groups and asks every user component to
 * elaborate itself.
 */
using System;
using com.weldelia.config;
using com.weldelia.ee.schema.fsa;
using com.weldelia.ee.stream;
using ikvm.extensions;
using java.util;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.sxpath;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.schema
{
	
	/// <summary>
	///     Loads a compiled schema component model in XML format. The loader makes no attempt to validate that the
	///     compiled schema corresponds to any external schema document, so the responsibility for this must rest
	///     with the supplier of the compiled schema.
	///     The only public interface is the method
	///     <see cref="load" />
	///     , which returns an instance of the class
	///     <see cref="PreparedSchema" />
	///     .
	/// </summary>
	public class SchemaModelLoader : ProxyReceiver
	{
		/// <summary>The configuration.</summary>
		private readonly EnterpriseConfiguration config;
		
		/// <summary>The object representing the schema for which components are loaded.</summary>
		private PreparedSchema schema;
		
		/// <summary>The schema compiler.</summary>
		private SchemaCompiler compiler;
		
		/// <summary>The components created by the loader.</summary>
		private HashMap components = new HashMap(100);
		
		/// <summary>The anonymous components created by the loader.</summary>
		private HashSet anonComponents = new HashSet(100);
		
		/// <summary>A data structure containing fixup requests: that is, requests to be made once the entire schema component model has been built.</summary>
		private List fixups = new ArrayList();
		
		/// <summary>A stack holding the current state of the loader.</summary>
		private Stack handlerStack = new Stack();
		
		/// <summary>An object for resolving namespace prefixes within element content.</summary>
		private NamespaceResolver namespaceResolver;
		
		/// <summary>The name of the current element being processed.</summary>
		private NodeName elementName;
		
		/// <summary>
		/// Finite-state-machine edges read from the document, kept as numbers and ids until every
		/// component and state exists; load turns each one into an Edge after the fixups have run.
		/// </summary>
		private List pendingEdges = new ArrayList();

		/// <summary>
		/// The dmk attribute of the root element, or null when it is absent. Besides being
		/// registered with the configuration, a non-null value makes load reject a document whose
		/// checksum is missing, not only one whose checksum is wrong.
		/// </summary>
		private String dmk = null;

		/// <summary>
		/// Property codes stored in each Fixup to say which reference it fills in. Fixup.apply
		/// switches on the same numbers written as literals, so a code changed here must be changed
		/// there too.
		/// </summary>
		private const int FIXUP_ELEMENT_TYPE = 1;
		private const int FIXUP_ELEMENT_SUBSTITUTION_GROUP = 2;
		private const int FIXUP_ATTRIBUTE_TYPE = 11;
		private const int FIXUP_ALTERNATIVE_TYPE = 12;
		private const int FIXUP_COMPLEX_TYPE_BASE_TYPE = 21;
		private const int FIXUP_COMPLEX_TYPE_SIMPLE_TYPE = 22;
		private const int FIXUP_COMPLEX_TYPE_OPEN_CONTENT_SUFFIX = 23;
		private const int FIXUP_COMPLEX_TYPE_OPEN_CONTENT_INTERLEAVE = 24;
		private const int FIXUP_SIMPLE_TYPE_ITEM_TYPE = 31;
		private const int FIXUP_SIMPLE_TYPE_MEMBER_TYPE = 32;
		private const int FIXUP_SIMPLE_TYPE_BASE_TYPE = 33;
		private const int FIXUP_ATTRIBUTE_USE_DECLARATION = 41;
		private const int FIXUP_ATTRIBUTE_WILDCARD_REF = 42;
		private const int FIXUP_ELEMENT_PARTICLE_REF = 51;
		private const int FIXUP_ELEMENT_WILDCARD_REF = 52;
		private const int FIXUP_MODEL_GROUP_PARTICLE_REF = 61;
		private const int FIXUP_KEYREF_KEY = 62;
		private const int FIXUP_IDENTITY_CONSTRAINT_REF = 63;

		/// <summary>
		/// Bit values for derivation methods, combined by parseFinalOrBlock into masks; each is a
		/// distinct power of two, so a mask such as RESTRICTION | EXTENSION = 3 holds several at
		/// once.
		/// </summary>
		private const int DERIVATION_RESTRICTION = 1;
		private const int DERIVATION_EXTENSION = 2;
		private const int DERIVATION_UNION = 4;
		private const int DERIVATION_LIST = 8;
		private const int DERIVATION_SUBSTITUTION = 16;

		/// <summary>
		/// Content variety codes passed to UserComplexType.setVariety, chosen from the variety
		/// attribute of a complexType element.
		/// </summary>
		private const int VARIETY_EMPTY = 0;
		private const int VARIETY_SIMPLE = 1;
		private const int VARIETY_ELEMENT_ONLY = 2;
		private const int VARIETY_MIXED = 3;

		/// <summary>
		/// The base receiver is a Sink, and the overridden event methods below never pass events
		/// on, so the document is consumed entirely by the handlers. The configuration must be an
		/// EnterpriseConfiguration or the casts fail. The PreparedSchema created here is the object
		/// that load fills in and returns; the loader's maps and lists are not reset between calls.
		/// </summary>
		public SchemaModelLoader(net.sf.saxon.Configuration config)
			: base(new Sink(config.makePipelineConfiguration()))
		{
			getPipelineConfiguration().getParseOptions().setSchemaValidationMode(4);
			this.config = (EnterpriseConfiguration) config;
			this.schema = new PreparedSchema((EnterpriseConfiguration) config);
		}
		
		/// <summary> Load a schema model into a PreparedSchema object
		/// </summary>
		/// <param name="source">
		/// </param>
		/// <returns> a PreparedSchema representing the compiled schema
		/// </returns>
		/// <exception cref="XPathException">if a failure occurs reading the compiled schema
		/// </exception>
		public virtual PreparedSchema load(javax.xml.transform.Source source)
		{
			PipelineConfiguration pipe = config.makePipelineConfiguration();
			pipe.getParseOptions().setSchemaValidationMode(4);
			pipe.setHostLanguage(HostLanguage.XML_SCHEMA);
			// The namespace reducer sits directly in front of this loader and also serves as
			// namespaceResolver, so handlers that compile XPath or namespace-sensitive values
			// resolve prefixes against the namespaces in scope at the element currently being
			// processed.
			NamespaceReducer nsr = new NamespaceReducer(this);
			namespaceResolver = nsr;
			// A fresh schema compiler is needed before parsing, because the edge and elaboration
			// steps below pass it to DeterminizedState, ElementDecl and UserSchemaComponent
			// methods.
			compiler = config.newSchemaCompiler();
			// The checksum filter sees every event first and then forwards it; with
			// setCheckExistingChecksum(true) it compares the checksum it computes with one held in
			// the document.
			CheckSumFilter filter = new CheckSumFilter(nsr);
			filter.setCheckExistingChecksum(true);
			// Parsing runs to completion inside this call: every startElement, characters and
			// endElement on this loader happens here, so afterwards all components are in
			// components or anonComponents and all deferred references are queued.
			Sender.send(source, filter, null);
			// The document is rejected when its checksum is not correct and either a checksum was
			// present or the root carried a dmk value. So a document with no checksum and no dmk
			// is accepted, while one with no checksum but with dmk is rejected.
			if (!filter.isChecksumCorrect() && (filter.isChecksumFound() || dmk != null)) {
				throw new XPathException("Invalid checksum in compiled schema file");
			}

			// Phase order matters: fixups first, so types, targets and wildcards are linked; then
			// edges, whose terms must be in components; then the compiler gets the schema before
			// substitution groups and elaboration use it.
			try {
				Iterator entries = fixups.iterator();
				while (entries.hasNext()) {
					Fixup fixup = (Fixup) entries.next();
					fixup.apply();
				}
				entries = pendingEdges.iterator();
				while (entries.hasNext()) {
					PendingEdge edge = (PendingEdge) entries.next();
					// States are looked up by number in the machine that owns the edge; both
					// states must exist by now, which is why edges wait until every state element
					// has been read.
					DeterminizedState fromState = (DeterminizedState) edge.machine.getState(edge.fromState);
					DeterminizedState toState = (DeterminizedState) edge.machine.getState(edge.toState);
					// The reserved term id "##afterMax" marks the transition taken once a state's
					// maxOccurs limit is reached; it has no component, so it is stored with
					// setMaxTransition instead of being looked up.
					if (edge.termId.Equals("##afterMax")) {
						Edge.MaxOccursTerm term = Edge.MaxOccursTerm.getInstance();
						Edge transition = new Edge();
						transition.setTerm(term);
						transition.setTargetState(toState);
						fromState.setMaxTransition(transition);
					} else {
						// Any other term id must be the id of a component registered while
						// reading; an unknown id stops loading with a SchemaException, which the
						// catch below rethrows as XPathException.
						Term term = (Term) components.get(edge.termId);
						if (term == null) {
							throw new SchemaException("Unresolved reference to term " + edge.termId);
						}
						Edge transition = new Edge();
						transition.setTargetState(toState);
						transition.setTerm(term);
						// An element declaration term becomes a specific transition; any other
						// term, such as an element wildcard, is added as a wildcard transition.
						if (term is ElementDecl) {
							fromState.addSpecificTransition(transition, compiler);
						} else {
							fromState.addWildcardTransition(compiler, transition);
						}
					}
				}
				
				// The compiler receives the schema only here, after every reference is linked,
				// because the substitution-group and elaboration steps that follow use it.
				compiler.setPreparedSchema(schema);
				
				// fixupSubstitutionGroup runs only for global element declarations, and for all of
				// them before any component is elaborated.
				entries = components.values().iterator();
				while (entries.hasNext()) {
					SchemaComponent comp = (SchemaComponent) entries.next();
					if (comp is ElementDecl && ((ElementDecl) comp).isGlobal()) {
						((ElementDecl) comp).fixupSubstitutionGroup(compiler);
					}
				}
				
				// Components with ids are elaborated first, then anonymous ones; within each pass
				// the order is that of HashMap or HashSet iteration, not document order.
				entries = components.values().iterator();
				while (entries.hasNext()) {
					SchemaComponent comp = (SchemaComponent) entries.next();
					if (comp is UserSchemaComponent) {
						((UserSchemaComponent) comp).elaborate(compiler);
					}
				}
				
				// anonComponents holds the model groups created for sequence, choice and all
				// elements, which have no id and so never appear in components.
				entries = anonComponents.iterator();
				while (entries.hasNext()) {
					SchemaComponent comp = (SchemaComponent) entries.next();
					if (comp is UserSchemaComponent) {
						((UserSchemaComponent) comp).elaborate(compiler);
					}
				}
			} catch (SchemaException sex) {
				// Schema errors from the resolution phase reach callers wrapped in XPathException,
				// the same type used for parse and checksum failures.
				throw new XPathException(sex);
			}
			
			return schema;
		}
		
		/// <summary>Make a TypeReference whose target is a builtin type, or a type defined earlier in the file</summary>
		/// <param name="id">
		/// </param>
		/// <returns> the new TypeReference
		/// </returns>
		private TypeReference makeTypeReference(String id)
		{
			// An id beginning with "#" names a built-in type by local name, so "#string" finds the
			// built-in string type; the reference is made from its fingerprint and its target is
			// set at once.
			if (id.StartsWith("#")) {
				SchemaType type = BuiltInType.getSchemaTypeByLocalName(id.Substring(1));
				int fp = type.getFingerprint();
				TypeReference typeRef = new TypeReference(fp, config, null);
				typeRef.setTarget(type);
				return typeRef;
			}
			
			// Any other id must be a type registered in components; an id with no entry gives a
			// null target and the getFingerprint call then fails. This runs only from Fixup.apply
			// after parsing, so "earlier" covers every type in the document.
			SchemaType target = (SchemaType) components.get(id);
			int fingerprint = target.getFingerprint();
			TypeReference targetRef = new TypeReference(fingerprint, config, null);
			targetRef.setTarget(target);
			return targetRef;
		}
		
		/// <summary>Convert a string to a Boolean, recognizing "1" and "true" as true values
		/// </summary>
		/// <param name="s">
		/// </param>
		/// <returns> the Boolean value
		/// </returns>
		private static bool toBoolean(String s)
		{
			// Only the exact trimmed strings "true" and "1" count as true: " 1 " gives true, while
			// "TRUE", "yes" or a missing attribute (null) give false.
			if (s == null) {
				return false;
			} else {
				s = s.Trim();
				return s.Equals("true") || s.Equals("1");
			}
		}
		
		/// <summary>Handle the start of an element</summary>
		/// <param name="elemName">
		/// </param>
		/// <param name="type">
		/// </param>
		/// <param name="attributes">
		/// </param>
		/// <exception cref="XPathException">
		/// </exception>
		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			elementName = elemName;
			SCMNodeHandler handler;
			// The first start tag, the document root, always gets a SchemaHandler; every later tag
			// goes to its parent's handler, which is on top of the stack. A parent's
			// processElementStart has always run before its children arrive, so fields it set are
			// ready when child handlers are built.
			if (handlerStack.isEmpty()) {
				handler = new SchemaHandler(this);
			} else {
				handler = ((SCMNodeHandler) handlerStack.peek()).handleChildElement(elementName.getLocalPart());
				// A child element that the parent handler does not recognize stops loading.
				if (handler == null) {
					throw new XPathException("No handler defined for element " + elementName.getLocalPart() + " in " + handlerStack.peek().getClass().getName());
				}
			}
			// The handler is pushed before its start is processed, so the matching endElement pops
			// this same handler and the stack depth always equals the element nesting depth.
			handlerStack.push(handler);
			try {
                ((SCMNodeHandler)handler).processElementStart(elementName.getLocalPart(), attributes);
			} catch (SchemaException e) {
				throw new XPathException(e);
			}
		}

		public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
		{
			// Every value in this format is carried in attributes, so only whitespace between
			// elements is allowed; any other text is an error.
			if (!Whitespace.isWhite(chars)) {
				throw new XPathException("Character content not allowed in SCM document");
			}
		}

		public override void endElement()
		{
			// Pops the handler pushed by the matching startElement. Only ValueConstraintHandler
			// does work here, because its value is complete only after all of its item children
			// have been seen.
			SCMNodeHandler endHandler = (SCMNodeHandler) handlerStack.pop();
			endHandler.processElementEnd();
		}
		
		/// <summary> Parse the value of attributes such as block and final, which take a
		/// whitespace-separated list of derivation method names, or '#all'.
		/// </summary>
		/// <param name="attrName">The attribute name, used in error messages.
		/// </param>
		/// <param name="finalValue">The attribute value, or null.
		/// </param>
		/// <param name="allowed">All the allowed values or'd together; returned for '#all'.
		/// </param>
		/// <returns> A bit mask of the derivation methods named in the value.
		/// </returns>
		/// <exception cref="SchemaException">On an invalid or disallowed value.</exception>
		public virtual int parseFinalOrBlock(String attrName, String finalValue, int allowed)
		{
			// A missing attribute means no prohibitions, so the mask is 0.
			if (finalValue == null) {
				return 0;
			}
			
			// "#all" returns the whole allowed mask: 3 for a complex type, 19 for an element
			// declaration.
			if (Whitespace.trim(finalValue).Equals("#all")) {
				return allowed;
			}
			
			int bits = 0;
			// Tokens are split on space, tab, newline and carriage return, and the separators are
			// not returned; an empty or all-white value leaves bits at 0.
			StringTokenizer st = new StringTokenizer(finalValue, " \t\n\r", false);
			while (st.hasMoreTokens()) {
				int bit;
				String s = st.nextToken();
				switch (s) {
					case "union": {
						bit = DERIVATION_UNION;
						break;
					}

					case "list": {
						bit = DERIVATION_LIST;
						break;
					}

					case "restriction": {
						bit = DERIVATION_RESTRICTION;
						break;
					}

					case "extension": {
						bit = DERIVATION_EXTENSION;
						break;
					}

					case "substitution": {
						bit = DERIVATION_SUBSTITUTION;
						break;
					}

					default: {
						throw new SchemaException("Invalid " + Err.wrap(attrName, 2) + " value " + Err.wrap(s, 4));
					}
				}
				// allowed ^ -1 is the bitwise complement of allowed, so the test is non-zero
				// exactly when the token names a method outside allowed. With allowed = 3, "list"
				// gives 8 & ~3 = 8 and is rejected, while "extension" gives 2 & ~3 = 0 and passes.
				if ((bit & (allowed ^ -1)) != 0) {
					throw new SchemaException("The " + Err.wrap(attrName, 2) + " value " + Err.wrap(s, 4) + " is not allowed here");
				}
				
				// Repeated tokens are harmless: OR-ing the same bit twice leaves the mask
				// unchanged, so "restriction restriction" yields 1.
				bits |= bit;
			}

			return bits;
		}

		#region Nested type: AlternativeTypeHandler

		/// <summary>Handler for the alternativeType element (XSD 1.1) </summary>
		public class AlternativeTypeHandler : object, SCMNodeHandler
		{
			/// <summary>
			/// The element declaration that receives the alternative, supplied by the
			/// ElementHandler that created this handler.
			/// </summary>
			private ElementDecl elementDecl;
			internal SchemaModelLoader loader;

			public AlternativeTypeHandler(SchemaModelLoader loader, ElementDecl decl) : base()
			{
				this.loader = loader;
				elementDecl = decl;
			}

			public virtual SchemaModelLoader.SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}

			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// The test is compiled with a new XPath evaluator whose static context takes the
				// in-scope namespace bindings, the default element namespace and xml:base from
				// this element; a compile error becomes a SchemaException.
				String test = attributes.getValue("", "test");
				String xmlBase = attributes.getValue("http://www.w3.org/XML/1998/namespace", "base");
				String defaultNS = attributes.getValue("", "defaultNamespace");
				String typeAtt = attributes.getValue("", "type");
				XPathEvaluator xpe = new XPathEvaluator(loader.config);
				IndependentContext staticContext = (IndependentContext) xpe.getStaticContext();
				staticContext.setNamespaceResolver(loader.namespaceResolver);
				staticContext.setDefaultElementNamespace(defaultNS);
				staticContext.setBaseURI(xmlBase);
				XPathExpression expr;
				try {
					expr = xpe.createExpression(test);

				} catch (XPathException e) {
					throw new SchemaException(e);
				}
				// The TypeAlternative keeps the compiled expression together with its source text,
				// base URI, default namespace and a snapshot of the in-scope namespaces.
				TypeAlternative alternative = new TypeAlternative(loader.config, expr, test);
				alternative.setBaseURI(xmlBase);
				alternative.setDefaultElementNamespace(defaultNS);
				alternative.setNamespaceContext(NamespaceMap.fromNamespaceResolver(loader.namespaceResolver));
				alternative.setParameters(new HashMap());
				// The type attribute is used without a null check, so it must be present. A
				// "#"-prefixed built-in name resolves now by fingerprint in the XML Schema
				// namespace; any other value is an id resolved by a FIXUP_ALTERNATIVE_TYPE fixup
				// after parsing, since the type may come later.
				if (typeAtt.StartsWith("#")) {
					int typeEnum = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", typeAtt.Substring(1));
					alternative.setTypeReference(new TypeReference(typeEnum, loader.config, null));
				} else {
					loader.fixups.add(new Fixup(loader, alternative, typeAtt, SchemaModelLoader.FIXUP_ALTERNATIVE_TYPE));
				}
				// Each alternativeType element adds one alternative to the declaration, in the
				// order the elements are read.
				elementDecl.addTypeAlternative(alternative);
			}

			public virtual void processElementEnd()
			{
			}
		}

		#endregion

		#region Nested type: AssertionHandler

		/// <summary>Handler for an Assertion element </summary>
		internal class AssertionHandler : object, SCMNodeHandler
		{
			/// <summary>
			///     This is the object containing the assertion, either a complex type, a
			///     simple type or a preprocess facet.
			/// </summary>
			private Object container;
			internal SchemaModelLoader loader;

			public AssertionHandler(SchemaModelLoader loader, Object container)
				: base()
			{
				this.loader = loader;
				this.container = container;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String test = attributes.getValue("", "test");
				String xmlBase = attributes.getValue("http://www.w3.org/XML/1998/namespace", "base");
				String defaultNS = attributes.getValue("", "defaultNamespace");
				String sweep = attributes.getValue("", "sweep");
				XPathEvaluator pathParser;
				// Assertions on complex types are compiled with the CustomizedXPath evaluator;
				// those on simple types and preprocess facets use a plain XPath evaluator.
				if (container is UserComplexType) {
					pathParser = new com.weldelia.ee.schema.sdoc.XSDAssert.CustomizedXPath(loader.config);
				} else {
					pathParser = new XPathEvaluator(loader.config);
				}
				IndependentContext staticContext = (IndependentContext) pathParser.getStaticContext();
				staticContext.setNamespaceResolver(NamespaceMap.fromNamespaceResolver(loader.namespaceResolver));
				staticContext.setBaseURI(xmlBase);
				staticContext.setDefaultElementNamespace(defaultNS);
				
				// The local license id registered from the root's dmk attribute, if there was one,
				// is copied into the package data of the static context; the root is always
				// processed before any assertion.
				staticContext.getPackageData().setLocalLicenseId(loader.schema.getLocalLicenseId());
				
				staticContext.setSchemaAware(true);
				// typeKnown is true for simple types and for complex types with simple content.
				bool typeKnown = container is UserSimpleType || container is UserComplexType && ((UserComplexType) container).isSimpleContent();
				XPathVariable contextVariable = null;
				// $value is declared before compiling so that expressions using it compile. It is
				// declared for those containers, for preprocess facets, and whenever the test text
				// contains "$value"; this is a plain substring check, so a test mentioning
				// "$values" also gets it.
				if (typeKnown || container is PreprocessFacet || test.Contains("$value")) {
					contextVariable = staticContext.declareVariable("", "value");
				}
				XPathExpression expr;
				try {
					expr = pathParser.createExpression(test);
				} catch (XPathException e) {
					throw new SchemaException(e);
				}
				Assertion assertion = new Assertion(loader.config, expr, contextVariable, new HashMap(), test);
				assertion.setStaticContext(staticContext);

                // sweep is optional; when present its text must match a name accepted by
                // Sweep.valueOf.
                if (sweep != null) {
                    assertion.setSweep(Sweep.valueOf(sweep));
                }
				
				// Failing nodes are returned only for assertions on complex types that have no
				// sweep attribute.
				assertion.setReturnsFailingNodes(container is UserComplexType && sweep == null);
				
				// The assertion is attached by container kind: added directly to a complex type,
				// wrapped in an AssertionFacet on a simple type, or given to a preprocess facet;
				// any other container leaves it unattached.
				if (container is UserComplexType) {
					((UserComplexType) container).addAssertion(assertion);
				} else if (container is UserSimpleType) {
					UserSimpleType current = (UserSimpleType) container;
					AssertionFacet facet = new AssertionFacet(assertion);
					current.addFacet(facet);
				} else if (container is PreprocessFacet) {
					// Inside a preprocess element the first assertion becomes the action and any
					// later one goes to setReverseAction, so the order of assertion children
					// matters.
					PreprocessFacet current = (PreprocessFacet) container;
					if (current.getAction() == null)
						current.setAction(assertion);
					else
						current.setReverseAction(assertion);
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: AttributeGroupHandler

		/// <summary>Handler for the attributeGroup element </summary>
		internal class AttributeGroupHandler : object, SCMNodeHandler
		{
			/// <summary>
			/// Created in the constructor, before processElementStart runs, so every child handler
			/// built by handleChildElement receives this same group object.
			/// </summary>
			internal AttributeGroupDecl group;
			internal SchemaModelLoader loader;

			public AttributeGroupHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
				group = new AttributeGroupDecl(loader.config);
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				switch (localName) {
					case "attributeUse": {
						return new SchemaModelLoader.AttributeUseHandler(loader, group);
					}

					case "attributeWildcard": {
						return new SchemaModelLoader.AttributeWildcardHandler(loader, group);
					}
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// The group is registered under its id so that references to it can be resolved; a
				// missing name leaves its attribute group name null.
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				StructuredQName qName = null;
				if (name != null) {
					qName = new StructuredQName("", uri, name);
				}

				loader.components.put(id, group);
				group.setAttributeGroupName(qName);
				loader.schema.addAttributeGroup(group);
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: AttributeHandler

		/// <summary>Handler for the attribute element </summary>
		internal class AttributeHandler : object, SCMNodeHandler
		{
			/// <summary>
			/// Set in processElementStart, which always runs before handleChildElement for this
			/// element, so fixed or default children receive this declaration.
			/// </summary>
			private AttributeDecl attributeDecl;
			internal SchemaModelLoader loader;

			internal AttributeHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				if (localName.Equals("fixed") || localName.Equals("default")) {
					return new SchemaModelLoader.ValueConstraintHandler(loader, attributeDecl, localName);
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				StructuredQName qName = null;
				if (name != null) {
					qName = new StructuredQName("", uri, name);
				}
				
				bool global = toBoolean(attributes.getValue("", "global"));
				bool inheritable = toBoolean(attributes.getValue("", "inheritable"));
				String type = attributes.getValue("", "type");
				String defaultValue = attributes.getValue("", "default");
				// The declaration is registered under its id before its type is linked, so
				// attribute uses can refer to it whatever the document order.
				attributeDecl = new AttributeDecl(loader.config, global);

				loader.components.put(id, attributeDecl);
				attributeDecl.setAttributeName(qName, loader.config.getNamePool().allocateFingerprint(uri, name));
				attributeDecl.setInheritable(inheritable);
				// A default attribute gives a DEFAULT constraint holding only the lexical form. A
				// fixed or default child element, processed after this start tag, calls
				// setValueConstraint again with a constraint that also carries the typed value.
				if (defaultValue != null) {
					ValueConstraint vc = new ValueConstraint(ValueConstraint.Variety.DEFAULT, defaultValue);
					attributeDecl.setValueConstraint(vc);
				}

				// A "#"-prefixed type names a built-in type in the XML Schema namespace and is
				// resolved at once, with no target set; any other value is a component id resolved
				// later by FIXUP_ATTRIBUTE_TYPE. With no type attribute the type reference is left
				// unset.
				if (type != null) {
					if (type.StartsWith("#")) {
						int typeEnum = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", type.Substring(1));
						attributeDecl.setTypeReference(new TypeReference(typeEnum, loader.config, null));
					} else {
						loader.fixups.add(new Fixup(loader, attributeDecl, type, SchemaModelLoader.FIXUP_ATTRIBUTE_TYPE));
					}
				}
				// Only global declarations go into the schema's top-level list; local ones are
				// reached only through components and the attribute uses that refer to them.
				if (global) {
					loader.schema.addAttributeDecl(attributeDecl);
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: AttributeUseHandler

		/// <summary>Handler for the attributeUse element </summary>
		internal class AttributeUseHandler : object, SCMNodeHandler
		{
			private SchemaComponent container;
			private AttributeUse attributeUse;
			internal SchemaModelLoader loader;

			public AttributeUseHandler(SchemaModelLoader loader, SchemaComponent container)
				: base()
			{
				this.loader = loader;
				this.container = container;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				if (localName.Equals("fixed") || localName.Equals("default")) {
					return new SchemaModelLoader.ValueConstraintHandler(loader, attributeUse, localName);
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// A missing required attribute means optional use.
				bool required = toBoolean(attributes.getValue("", "required"));
				bool inheritable = toBoolean(attributes.getValue("", "inheritable"));
				String refAtt = attributes.getValue("", "ref");
				String defaultValue = attributes.getValue("", "default");
				attributeUse = new AttributeUse(loader.config);
				attributeUse.setInheritable(inheritable);
				// Any container other than a complex type is cast to AttributeGroupDecl, so this
				// handler is only valid under those two.
				if (container is UserComplexType)
					((UserComplexType) container).addNonInheritedAttributeUse(attributeUse);
				else
					((AttributeGroupDecl) container).addAttributeUse(attributeUse);
				// attribute is added before we know what it references
				attributeUse.setUse(required ? Optionality.required : Optionality.optional);
				if (defaultValue != null) {
					ValueConstraint vc = new ValueConstraint(ValueConstraint.Variety.DEFAULT, defaultValue);
					attributeUse.setValueConstraint(vc);
				}

				// ref is queued with no null check; FIXUP_ATTRIBUTE_USE_DECLARATION later sets
				// both the target declaration and its component name.
				loader.fixups.add(new Fixup(loader, attributeUse, refAtt, SchemaModelLoader.FIXUP_ATTRIBUTE_USE_DECLARATION));
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: AttributeWildcardHandler

        /// <summary>Handler for the attributeWildcard element</summary>
		internal class AttributeWildcardHandler : object, SCMNodeHandler
		{
			private SchemaComponent container;
			internal SchemaModelLoader loader;

			public AttributeWildcardHandler(SchemaModelLoader loader, SchemaComponent container)
				: base()
			{
				this.loader = loader;
				this.container = container;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// The AttributeWildcard is attached to its container at once; its inner Wildcard,
				// declared by a top-level wildcard element, is linked through the ref id after
				// parsing.
				AttributeWildcard awc = new AttributeWildcard((EnterpriseConfiguration) loader.getConfiguration());
				if (container is AttributeGroupDecl)
					((AttributeGroupDecl)container).setAnyAttribute(awc);
				else if (container is UserComplexType)
					((UserComplexType) container).setNonInheritedAnyAttribute(awc);
                else
                    throw new java.lang.IllegalArgumentException(container.getClass().getName());

				String refAtt = attributes.getValue("", "ref");
				loader.fixups.add(new SchemaModelLoader.Fixup(loader, awc, refAtt, SchemaModelLoader.FIXUP_ATTRIBUTE_WILDCARD_REF));
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: ComplexTypeHandler

		/// <summary>Handler for a complexType element. Can also handle an element containing the definition
		/// of an anonymous complex type.
		/// </summary>
		internal class ComplexTypeHandler : object, SCMNodeHandler
		{
			/// <summary>
			/// Created in processElementStart; every child handler built by handleChildElement
			/// captures this object, which is why the parent's start must be processed first.
			/// </summary>
			internal UserComplexType complexType;
			internal SchemaModelLoader loader;

			internal ComplexTypeHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			/// <summary> Handle a child element (Note: this handler is not called for the complexType element
			/// itself, it is called for its children.)
			/// </summary>
			/// <param name="localName">Name of the child element.
			/// </param>
			/// <returns> A new Handler for this element, or null if the element is not recognized.
			/// </returns>
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				switch (localName) {
					case "openContent": {
						return new SchemaModelLoader.OpenContentHandler(loader, complexType);
					}

					case "attributeUse": {
						return new SchemaModelLoader.AttributeUseHandler(loader, complexType);
					}

					case "attributeWildcard": {
						return new SchemaModelLoader.AttributeWildcardHandler(loader, complexType);
					}

					case "modelGroup":
					case "elementParticle":
					case "elementWildcard":
					case "modelGroupParticle": {
						return new SchemaModelLoader.ParticleHandler(loader, complexType);
					}

					// The state machine built under this element is attached to the type as soon
					// as its handler is constructed.
					case "finiteStateMachine": {
						return new SchemaModelLoader.FiniteStateMachineHandler(loader, complexType);
					}

					case "assertion": {
						return new SchemaModelLoader.AssertionHandler(loader, complexType);
					}
				}
				return null;
			}

			/// <summary>
			///     Handle the start tag of the complexType element, setting all the properties
			///     from its attributes.
			/// </summary>
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				int nameEnum;
				// A type without a name uses its id as local name in a fixed anonymous-type
				// namespace; for example id "t12" is allocated as local name "t12" there, so each
				// anonymous type gets a distinct name only if ids are distinct.
				if (name == null) {
					nameEnum = loader.config.getNamePool().allocateFingerprint("http://ns.weldelia.com/anonymous-type", id);
					name = id;
					uri = "http://ns.weldelia.com/anonymous-type";
				} else {
					nameEnum = loader.config.getNamePool().allocateFingerprint(uri, name);
				}
				String baseTypeName = attributes.getValue("", "base");
				String variety = attributes.getValue("", "variety");
				bool isAbstract = toBoolean(attributes.getValue("", "abstract"));
				String derivation = attributes.getValue("", "derivationMethod");
				String contentTypeName = attributes.getValue("", "simpleType");
				// The type is given an empty combined attribute group before any attribute
				// children are read.
				complexType = new UserComplexType(loader.config, null);
				complexType.setEmptyCombinedAttributeGroup();

				loader.components.put(id, complexType);
				complexType.setTypeName(new StructuredQName("", uri, name), nameEnum);
				if (baseTypeName != null) {
					if (baseTypeName.StartsWith("#")) {
						int baseEnum = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", baseTypeName.Substring(1));
						complexType.setBaseTypeReference(new TypeReference(baseEnum, loader.config, null));
					} else {
						loader.fixups.add(new Fixup(loader, complexType, baseTypeName, SchemaModelLoader.FIXUP_COMPLEX_TYPE_BASE_TYPE));
					}
				}
				
				int varietyCode;
				// In C# a switch on a null string goes to default, so a missing variety attribute,
				// like any unrecognized value, gives VARIETY_ELEMENT_ONLY.
				switch (variety) {
					case "mixed":
						varietyCode = VARIETY_MIXED;
						break;

					case "empty":
						varietyCode = VARIETY_EMPTY;
						break;

					case "element-only":
						varietyCode = VARIETY_ELEMENT_ONLY;
						break;

					case "simple":
						varietyCode = VARIETY_SIMPLE;
						break;

					default:
						varietyCode = VARIETY_ELEMENT_ONLY;
						break;
				}

				complexType.setVariety(varietyCode);

				complexType.setAbstract(isAbstract);
				// The derivation method is stored as text, null when the attribute is absent.
				complexType.setDerivationMethodName(derivation);
				
				// The simpleType attribute gives the content type for simple content; "#"-prefixed
				// names resolve now, other ids through FIXUP_COMPLEX_TYPE_SIMPLE_TYPE.
				if (contentTypeName != null) {
					if (contentTypeName.StartsWith("#")) {
						int contentEnum = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", contentTypeName.Substring(1));
						complexType.setSimpleContentTypeReference(new TypeReference(contentEnum, loader.config, null));
					} else {
						loader.fixups.add(new Fixup(loader, complexType, contentTypeName, SchemaModelLoader.FIXUP_COMPLEX_TYPE_SIMPLE_TYPE));
					}
				}
				
				if (name == null) {
					loader.schema.addAnonymousType(complexType);
				} else {
					loader.schema.addType(complexType);
				}
				
				String blockValue = attributes.getValue("", "block");
				// For complex types block and final may name only restriction and extension, so
				// "#all" yields 1 | 2 = 3 and a value such as "substitution" raises a
				// SchemaException.
				int blockBits = loader.parseFinalOrBlock("block", blockValue, DERIVATION_RESTRICTION | DERIVATION_EXTENSION);
				complexType.setBlock(blockBits);
				
				String finalValue = attributes.getValue("", "final");
				int finalBits = loader.parseFinalOrBlock("final", finalValue, DERIVATION_RESTRICTION | DERIVATION_EXTENSION);
				complexType.setFinalProhibitions(finalBits);
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: ElementHandler

		/// <summary>Handler for the element element</summary>
		internal class ElementHandler : object, SCMNodeHandler
		{
			private ElementDecl elementDecl;
			internal SchemaModelLoader loader;

			internal ElementHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				// identityConstraint children are references to constraints declared at top level,
				// not the constraints themselves.
				switch (localName) {
					case "identityConstraint": {
						return new SchemaModelLoader.IdentityConstraintReferenceHandler(loader, elementDecl);
					}

					case "substitutionGroupAffiliation": {
						return new SchemaModelLoader.SubstitutionGroupAffiliationHandler(loader, elementDecl);
					}

					case "alternativeType": {
						return new SchemaModelLoader.AlternativeTypeHandler(loader, elementDecl);
					}

					case "fixed":
					case "default": {
						return new SchemaModelLoader.ValueConstraintHandler(loader, elementDecl, localName);
					}
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				bool global = toBoolean(attributes.getValue("", "global"));
				bool nillable = toBoolean(attributes.getValue("", "nillable"));
				bool isAbstract = toBoolean(attributes.getValue("", "abstract"));
				String type = attributes.getValue("", "type");
				String finalValue = attributes.getValue("", "final");
				String defaultValue = attributes.getValue("", "default");
				// For element declarations final and block may also include substitution, so
				// "#all" gives 1 | 2 | 16 = 19. Both masks are parsed before the declaration is
				// created, so an invalid value fails before anything is registered.
				int bits = loader.parseFinalOrBlock("final", finalValue, DERIVATION_RESTRICTION | DERIVATION_EXTENSION | DERIVATION_SUBSTITUTION);
				String blockValue = attributes.getValue("", "block");
				int blockBits = loader.parseFinalOrBlock("block", blockValue, DERIVATION_RESTRICTION | DERIVATION_EXTENSION | DERIVATION_SUBSTITUTION);
				elementDecl = new ElementDecl(loader.config, global, null);
				// The id is kept on the declaration and used as its key in components, where
				// particles, substitution-group affiliations and edge terms find it.
				elementDecl.setGeneratedId(id);
				loader.components.put(id, elementDecl);
				elementDecl.setElementName(new StructuredQName("", uri, name));
				elementDecl.setAbstract(isAbstract);
				elementDecl.setNillable(nillable);
				elementDecl.setBlock(blockBits);
				elementDecl.setFinalProhibitions(bits);
				if (defaultValue != null) {
					ValueConstraint vc = new ValueConstraint(ValueConstraint.Variety.DEFAULT, defaultValue);
					elementDecl.setValueConstraint(vc);
				}
				
				// A "#"-prefixed type resolves now in the XML Schema namespace; any other value is
				// an id resolved by FIXUP_ELEMENT_TYPE after parsing.
				if (type != null) {
					if (type.StartsWith("#")) {
						int typeEnum = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", type.Substring(1));
						elementDecl.setTypeReference(new TypeReference(typeEnum, loader.config, null));
					} else {
						loader.fixups.add(new Fixup(loader, elementDecl, type, SchemaModelLoader.FIXUP_ELEMENT_TYPE));
					}
				}
				// Only global declarations are added to the schema's top-level element list.
				if (global) {
					loader.schema.addElementDecl(elementDecl);
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: FacetHandler

		/// <summary>Handler for a set of facet elements </summary>
		internal class FacetHandler : object, SCMNodeHandler
		{
			private UserSimpleType simpleType;
			internal SchemaModelLoader loader;

			public FacetHandler(SchemaModelLoader loader, UserSimpleType simpleType)
				: base()
			{
				this.loader = loader;
				this.simpleType = simpleType;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				// Assertions nested in a facet element are attached to the same simple type.
				if (localName.Equals("assertion")) {
					return new SchemaModelLoader.AssertionHandler(loader, simpleType);
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// An assert element only groups assertion children, handled by AssertionHandler;
				// no Facet is made for it.
				if (!localName.Equals("assert")) {
					String value = attributes.getValue("", "value");
					// Only namespace-sensitive facet values get a snapshot of the in-scope
					// namespaces, so their prefixes can be resolved later.
					bool isNamespaceSensitive = toBoolean(attributes.getValue("", "namespaceSensitive"));
					NamespaceMap nsContext = null;
					if (isNamespaceSensitive) {
						nsContext = NamespaceMap.fromNamespaceResolver(loader.namespaceResolver);
					}

					Facet facet = Facet.makeFacet(localName, value, loader.config, nsContext);
					String fixedValue = attributes.getValue("", "fixed");
					// The facet is changed only when the fixed attribute is present; "false" or
					// "0" then sets it to false.
					if (fixedValue != null) {
						facet.setFixed(toBoolean(fixedValue));
					}
					
					// Pattern facets are marked not to be merged, given any flags attribute, and
					// compiled as soon as they are read.
					if (facet is PatternFacet) {
						((PatternFacet) facet).setDoNotMerge(true);
						String flags = attributes.getValue("", "flags");
						if (flags != null) {
							((PatternFacet) facet).setFlags(flags);
						}
                        ((PatternFacet)facet).compile(null);
					}
					simpleType.addFacet(facet);
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: FiniteStateMachineEdgeHandler

		/// <summary>Handler for an edge element of a finite state machine </summary>
		internal class FiniteStateMachineEdgeHandler : object, SCMNodeHandler
		{
			private SchemaModelLoader.FiniteStateMachineHandler fsm;
			private DeterminizedState state;
			internal SchemaModelLoader loader;

			public FiniteStateMachineEdgeHandler(SchemaModelLoader loader, SchemaModelLoader.FiniteStateMachineHandler fsm, DeterminizedState state)
				: base()
			{
				this.loader = loader;
				this.fsm = fsm;
				this.state = state;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}

			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// The term id stays as text and is resolved in load. The to value goes through
				// Integer.parseInt, which throws on non-numeric text. The from-state is the number
				// of the state object made by the enclosing state element, not an attribute of the
				// edge.
				String termId = attributes.getValue("", "term");
				int toState = java.lang.Integer.parseInt(attributes.getValue("", "to"));
				SchemaModelLoader.PendingEdge pe = new SchemaModelLoader.PendingEdge();
				pe.machine = fsm.getFiniteStateMachine();
				pe.fromState = state.getStateNumber();
				pe.toState = toState;
				pe.termId = termId;
				loader.pendingEdges.add(pe);
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: FiniteStateMachineHandler

		/// <summary>Handler for a Finite State Machine element </summary>
		internal class FiniteStateMachineHandler : object, SCMNodeHandler
		{
			private FiniteStateMachine fsm;
			internal SchemaModelLoader loader;

			public FiniteStateMachineHandler(SchemaModelLoader loader, UserComplexType type)
				: base()
			{
				this.loader = loader;
				// The machine is created and attached to the complex type when the parent sees the
				// finiteStateMachine child, so open-content fixups run after parsing find it
				// through getFiniteStateMachine.
				fsm = new FiniteStateMachine(type, true);
				type.setFiniteStateMachine(fsm);
			}
			
			public virtual FiniteStateMachine getFiniteStateMachine()
			{
				return fsm;
			}

			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				if (localName.Equals("state")) {
					return new SchemaModelLoader.FiniteStateMachineStateHandler(loader, this);
				}
				return null;
			}

			/// <summary>
			/// Nothing is read from this element's attributes; all content comes from its state
			/// children.
			/// </summary>
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: FiniteStateMachineStateHandler

		/// <summary>Handler for a state element of a finite state machine </summary>
		internal class FiniteStateMachineStateHandler : object, SCMNodeHandler
		{
			private SchemaModelLoader.FiniteStateMachineHandler fsmHandler;
			/// <summary>
			/// Set in processElementStart before any edge child is handled, so every
			/// FiniteStateMachineEdgeHandler receives this state.
			/// </summary>
			private DeterminizedState state;
			internal SchemaModelLoader loader;

			public FiniteStateMachineStateHandler(SchemaModelLoader loader, SchemaModelLoader.FiniteStateMachineHandler fsmHandler)
				: base()
			{
				this.loader = loader;
				this.fsmHandler = fsmHandler;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				if (localName.Equals("edge")) {
					return new SchemaModelLoader.FiniteStateMachineEdgeHandler(loader, fsmHandler, state);
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String nr = attributes.getValue("", "nr");
				FiniteStateMachine fsm = fsmHandler.getFiniteStateMachine();
				// State "0" is the machine's existing initial state; any other number creates a
				// new DeterminizedState in this machine. nr is used without a null check, so it
				// must be present.
				if (nr.Equals("0")) {
					state = (DeterminizedState) fsm.getInitialState();
				} else {
					state = new DeterminizedState(fsm);
				}

				String finalValue = attributes.getValue("", "final");
				// A missing final attribute makes the state non-final.
				state.setFinalState(toBoolean(finalValue));
				String minOccurs = attributes.getValue("", "minOccurs");
				String maxOccurs = attributes.getValue("", "maxOccurs");
				// Limits are set only when both minOccurs and maxOccurs are given; "unbounded"
				// becomes -1, so minOccurs="2" maxOccurs="unbounded" calls setLimits(2, -1).
				if (minOccurs != null && maxOccurs != null) {
					state.setLimits(java.lang.Integer.parseInt(minOccurs), !maxOccurs.Equals("unbounded") ? java.lang.Integer.parseInt(maxOccurs) : -1);
				}
				
				// afterMax names the state entered once the maximum is reached; it is queued as an
				// edge with the reserved term "##afterMax". Unlike ordinary edges, its from-state
				// number is parsed from nr rather than taken from the state object.
				String afterMax = attributes.getValue("", "afterMax");
				if (afterMax != null) {
					SchemaModelLoader.PendingEdge pe = new SchemaModelLoader.PendingEdge();
					pe.machine = fsm;
					pe.termId = "##afterMax";
					pe.fromState = java.lang.Integer.parseInt(nr);
					pe.toState = java.lang.Integer.parseInt(afterMax);
					loader.pendingEdges.add(pe);
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: Fixup

		/// <summary> Information about references to be resolved at the end of the compilation
		/// because of forwards references
		/// </summary>
		internal class Fixup : object
		{
			private Object source;
			private string targetId;
			private int property;
			internal SchemaModelLoader loader;
			
			/// <summary>
			/// Called by load once per fixup after parsing, in the order the fixups were queued.
			/// Each case casts source to the kind of component that queued it, so a code paired
			/// with the wrong source fails with a cast error; a code with no case does nothing.
			/// </summary>
			public virtual void apply()
			{
				switch (property) {
					// 1 is FIXUP_ELEMENT_TYPE: the element declaration gets a type reference with
					// its target already set.
					case 1: {
						((ElementDecl) source).setTypeReference(loader.makeTypeReference(targetId));
						break;
					}

					// 2 is FIXUP_ELEMENT_SUBSTITUTION_GROUP: the head is looked up by id and only
					// its component name is recorded on the member; several affiliation elements
					// give several heads.
					case 2: {
						ElementDecl head = (ElementDecl) loader.components.get(targetId);
						((ElementDecl) source).addSubstitutionGroupHead(head.getComponentName());
						break;
					}

					// 12 is FIXUP_ALTERNATIVE_TYPE and 11 FIXUP_ATTRIBUTE_TYPE; both go through
					// makeTypeReference like the other type cases.
					case 12: {
						((TypeAlternative) source).setTypeReference(loader.makeTypeReference(targetId));
						break;
					}

					case 11: {
						((AttributeDecl) source).setTypeReference(loader.makeTypeReference(targetId));
						break;
					}

					// 21 and 22 set the base type and the simple content type of a complex type.
					case 21: {
						((UserComplexType) source).setBaseTypeReference(loader.makeTypeReference(targetId));
						break;
					}

					case 22: {
						((UserComplexType) source).setSimpleContentTypeReference(loader.makeTypeReference(targetId));
						break;
					}
					// 23 is suffix open content: the wildcard registered under targetId is set on
					// the type, and on its state machine when one exists, passing false there;
					// case 24 does the same with "interleave" and true.
					case 23: {
						Wildcard wildcard = (Wildcard) loader.components.get(targetId);
						((UserComplexType)source).setOpenContentWildcard(wildcard, "suffix", true);
						FiniteStateMachine fsm = ((UserComplexType) source).getFiniteStateMachine();
						if (fsm != null) {
							fsm.setOpenContentWildcard(wildcard, false);
						}
						break;
					}

					case 24: {
						Wildcard wildcard = (Wildcard) loader.components.get(targetId);
						((UserComplexType) source).setOpenContentWildcard(wildcard, "interleave", true);
						FiniteStateMachine fsm = ((UserComplexType) source).getFiniteStateMachine();
						if (fsm != null) {
							fsm.setOpenContentWildcard(wildcard, true);
						}
						break;
					}

					// 31 sets a list item type. For 32 each union member id has its own fixup, so
					// members named by id are added one per token, in token order.
					case 31: {
						((UserListType) source).setItemTypeReference(loader.makeTypeReference(targetId));
						break;
					}

					case 32: {
						((UserUnionType) source).addMemberTypeReference(loader.makeTypeReference(targetId));
						break;
					}
					case 33: {
						((UserSimpleType) source).setBaseTypeReference(loader.makeTypeReference(targetId));
						break;
					}

					// 41 links an attribute use: the target must be an AttributeDecl, whose
					// component name is also recorded.
					case 41: {
						SchemaComponent attrDecl = (SchemaComponent) loader.components.get(targetId);
						((AttributeUse) source).setTarget(attrDecl);
						((AttributeUse) source).setTargetComponentName(((AttributeDecl) attrDecl).getComponentName());
						break;
					}

					case 42: {
						SchemaComponent wildcard = (SchemaComponent) loader.components.get(targetId);
						((AttributeWildcard) source).setWildcard((Wildcard) wildcard);
						break;
					}

					// 51 links an element particle to its declaration and records the
					// declaration's component name; 52 gives an element wildcard particle its
					// Wildcard.
					case 51: {
						SchemaComponent elementDecl = (SchemaComponent) loader.components.get(targetId);
						((ElementParticle) source).setTarget(elementDecl);
						((ElementParticle) source).setTargetComponentName(((ElementDecl) elementDecl).getComponentName());
						break;
					}

					case 52: {
						SchemaComponent wildcard = (SchemaComponent) loader.components.get(targetId);
						((ElementWildcard) source).setWildcard((Wildcard) wildcard);
						break;
					}

					// 61 needs a ModelGroupDefinition target; its model group name becomes the
					// particle's target component name.
					case 61: {
						SchemaComponent group = (SchemaComponent) loader.components.get(targetId);
						((ModelGroupParticle) source).setTarget(group);
						((ModelGroupParticle) source).setTargetComponentName(((ModelGroupDefinition) group).getModelGroupName());
						break;
					}

					// 62 links a keyref to the key or unique constraint with the given id and
					// records that constraint's name.
					case 62: {
						IdentityConstraint ic = (IdentityConstraint) (loader.components.get(targetId));
						((KeyRef)source).setTargetKey(ic);
						((KeyRef) source).setTargetComponentName(ic.getConstraintName());
						break;
					}

					// 63 gives an element's identity constraint reference its actual constraint.
					case 63: {
						IdentityConstraint ic = (IdentityConstraint) (loader.components.get(targetId));
						((IdentityConstraintReference) source).setTarget(ic);
						break;
					}
				}
			}

			/// <summary>
			/// targetId is the raw attribute text and is not checked here, so a null or unknown id
			/// shows up only when apply runs.
			/// </summary>
			public Fixup(SchemaModelLoader loader, Object source, String targetId, int property)
				: base()
			{
				this.loader = loader;
				this.source = source;
				this.targetId = targetId;
				this.property = property;
			}
		}
		#endregion

		#region Nested type: IdentityConstraintHandler

		/// <summary>Handler for the identityConstraint element </summary>
		public class IdentityConstraintHandler : object, SCMNodeHandler
		{
			private IdentityConstraint identityConstraint;
			internal SchemaModelLoader loader;

			public IdentityConstraintHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				// selector and field both go to SelectorHandler, which tells them apart by the
				// element's local name.
				switch (localName) {
					case "selector": {
						return new SchemaModelLoader.SelectorHandler(loader, identityConstraint);
					}

					case "field": {
						return new SchemaModelLoader.SelectorHandler(loader, identityConstraint);
					}
				}
				return null;
			}

			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				String keyAtt = attributes.getValue("", "key");
				StructuredQName qName = new StructuredQName("", uri, name);
				// Only unique, key and keyref reach here, because SchemaHandler routes just those
				// names; the AssertionError covers any other.
				switch (localName) {
					case "unique": {
						Unique unique = new Unique();
						loader.components.put(id, unique);
						identityConstraint = unique;
						break;
					}

					case "key": {
						Key key = new Key();
						loader.components.put(id, key);
						identityConstraint = key;
						break;
					}

					case "keyref": {
						KeyRef keyref = new KeyRef();
						loader.components.put(id, keyref);
						// A keyref is registered first and then queued to link to the constraint
						// named by its key attribute, which may appear later in the document.
						loader.fixups.add(new SchemaModelLoader.Fixup(loader, keyref, keyAtt, SchemaModelLoader.FIXUP_KEYREF_KEY));
						identityConstraint = keyref;
						break;
					}

					default: {
						throw new java.lang.AssertionError("unknown IdentityConstraint " + localName);
					}
				}

				identityConstraint.setConfiguration(loader.config);
				identityConstraint.setConstraintName(qName);
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: IdentityConstraintReferenceHandler

		/// <summary>Handler for a reference to an identity constraint within an element declaration </summary>
		internal class IdentityConstraintReferenceHandler : object, SCMNodeHandler
		{
			private ElementDecl container;
			private IdentityConstraintReference constraintRef;
			internal SchemaModelLoader loader;

			public IdentityConstraintReferenceHandler(SchemaModelLoader loader, ElementDecl container)
				: base()
			{
				this.loader = loader;
				this.container = container;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String refAtt = attributes.getValue("", "ref");
				constraintRef = new IdentityConstraintReference();
				// The reference is added to the element at once and gets its constraint only when
				// the FIXUP_IDENTITY_CONSTRAINT_REF fixup runs after parsing.
				container.addIdentityConstraint(constraintRef);
				loader.fixups.add(new SchemaModelLoader.Fixup(loader, constraintRef, refAtt, SchemaModelLoader.FIXUP_IDENTITY_CONSTRAINT_REF));
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: ItemHandler

		/// <summary>Handler for an item element within a fixed or default value constraint.
		/// </summary>
		internal class ItemHandler : object, SCMNodeHandler
		{
			private SchemaModelLoader.ValueConstraintHandler container;
			internal SchemaModelLoader loader;

			public ItemHandler(SchemaModelLoader loader, SchemaModelLoader.ValueConstraintHandler container)
				: base()
			{
				this.loader = loader;
				this.container = container;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// type holds a built-in atomic type name with a one-character prefix that
				// Substring(1) drops before the lookup in the XML Schema namespace, so "#decimal"
				// finds decimal; the result must be a BuiltInAtomicType.
				String type = attributes.getValue("", "type");
				BuiltInAtomicType typeCode = (BuiltInAtomicType) loader.config.getSchemaType(new StructuredQName("", "http://www.w3.org/2001/XMLSchema", type.Substring(1)));
				String lvalue = attributes.getValue("", "value");
				String ns = attributes.getValue("", "namespace");
				AtomicValue actual;
				try {
					// Without a namespace attribute the lexical value is converted by the type
					// using the configuration's conversion rules, and the first item of the result
					// is kept.
					if (ns == null) {
						actual = typeCode.getTypedValue(lvalue, null, loader.config.getConversionRules()).head();
					} else {
						// With a namespace attribute the value is a lexical QName split into
						// prefix and local part, so "p:code" gives "p" and "code", rebuilt with
						// the namespace from the attribute; only QName and NOTATION types may have
						// one.
						java.lang.CharSequence lvalue1 = lvalue;
						String[] parts = NameChecker.getQNameParts(lvalue1);
						if (typeCode.equals(BuiltInAtomicType.QNAME)) {
							actual = new QNameValue(parts[0], ns, parts[1]);
						} else if (typeCode.equals(BuiltInAtomicType.NOTATION)) {
							actual = new NotationValue(parts[0], ns, parts[1]);
						} else {
							throw new java.lang.AssertionError("Unknown namespace-sensitive type " + type);
						}
					}
				} catch (QNameException qnee) {
					throw new SchemaException(qnee);
				} catch (XPathException e) {
					throw new SchemaException(e);
				}

				// Each item appends one value to the enclosing constraint, in document order.
				container.appendAtomicValue(actual);
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: ModelGroupDefinitionHandler

		/// <summary>Handler for the modelGroupDefinition element </summary>
		internal class ModelGroupDefinitionHandler : SchemaModelLoader.ModelGroupHandler
		{
			/// <summary>
			/// Instead of choosing sequence, choice or all from the element name, this creates a
			/// named ModelGroupDefinition, registers it by id and as a top-level group, and stores
			/// it in group so that particle children handled by the inherited handleChildElement
			/// are added to it. Being in components rather than anonComponents, it is elaborated in
			/// the first pass.
			/// </summary>
			public override void processElementStart(String localName, AttributeMap attributes)
			{
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				StructuredQName qName = new StructuredQName("", uri, name);
				ModelGroupDefinition grpdef = new ModelGroupDefinition(loader.config, null);
				grpdef.setModelGroupName(qName);
				loader.components.put(id, grpdef);
				loader.schema.addGroup(grpdef);
				group = grpdef;
			}
			
			public override void processElementEnd()
			{
			}
			
			internal ModelGroupDefinitionHandler(SchemaModelLoader loader)
				: base(loader)
			{
			}
		}
		#endregion

		#region Nested type: ModelGroupHandler

		/// <summary>Handler for a model group element that is a child of others</summary>
		internal class ModelGroupHandler : object, SCMNodeHandler
		{
			/// <summary>
			/// The particle whose target this group becomes; null when the handler is built for a
			/// named definition.
			/// </summary>
			private ModelGroupParticle referrer;
			protected internal ModelGroup group;
			internal SchemaModelLoader loader;

			public ModelGroupHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
				referrer = null;
			}
			
			public ModelGroupHandler(SchemaModelLoader loader, ModelGroupParticle referrer)
				: base()
			{
				this.loader = loader;
				this.referrer = referrer;
			}
			
			/// <summary>
			/// Only particles may appear directly inside a group; each is added to group by its
			/// ParticleHandler.
			/// </summary>
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				switch (localName) {
					case "elementParticle": {
						return new SchemaModelLoader.ParticleHandler(loader, group);
					}

					case "elementWildcard": {
						return new SchemaModelLoader.ParticleHandler(loader, group);
					}

					case "modelGroupParticle": {
						return new SchemaModelLoader.ParticleHandler(loader, group);
					}
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				switch (localName) {
					case "sequence": {
						group = new SequenceModelGroup();
						break;
					}

					case "choice": {
						group = new ChoiceModelGroup();
						break;
					}

					case "all": {
						group = new AllModelGroup();
						break;
					}

					default: {
						throw new SchemaException("Unknown kind of model group " + localName);
					}
				}
				// For a group nested inside a modelGroupParticle the particle's target is set
				// directly here, which is why ParticleHandler queues no fixup for a particle
				// without ref.
				if (referrer != null) {
					referrer.setTarget(group);
				}

				// These groups have no id, so anonComponents is the only place load finds them for
				// elaboration.
				loader.anonComponents.add(group);
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: NotationHandler

		/// <summary>Handler for a Notation element </summary>
		internal class NotationHandler : object, SCMNodeHandler
		{
			internal SchemaModelLoader loader;

			internal NotationHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				Notation note = new Notation(loader.config, null);
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				StructuredQName qName;
				// Without a name, the id becomes the local name in the anonymous-type namespace,
				// with prefix "anon".
				if (name == null) {
					qName = new StructuredQName("anon", "http://ns.weldelia.com/anonymous-type", id);
				} else {
					qName = new StructuredQName("", uri, name);
				}

				note.setNotationName(qName);
				String sysid = attributes.getValue("", "systemId");
				note.setNotationSystemId(sysid);
				String pubid = attributes.getValue("", "publicId");
				note.setNotationPublicId(pubid);

				loader.components.put(id, note);
				loader.schema.addNotation(note);
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: OpenContentHandler

		/// <summary>Handler for an openContent element </summary>
		internal class OpenContentHandler : object, SCMNodeHandler
		{
			private UserComplexType container;
			internal SchemaModelLoader loader;

			public OpenContentHandler(SchemaModelLoader loader, UserComplexType container)
				: base()
			{
				this.loader = loader;
				this.container = container;
			}

			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}

			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String mode = attributes.getValue("", "mode");
				String wildcard = attributes.getValue("", "wildcard");
				// mode is used without a null check, so it must be present; "suffix" selects
				// suffix mode and every other value interleave. The wildcard attribute is an id
				// resolved after parsing.
				if (mode.Equals("suffix")) {
					loader.fixups.add(new SchemaModelLoader.Fixup(loader, container, wildcard, SchemaModelLoader.FIXUP_COMPLEX_TYPE_OPEN_CONTENT_SUFFIX));
				} else {
					loader.fixups.add(new SchemaModelLoader.Fixup(loader, container, wildcard, SchemaModelLoader.FIXUP_COMPLEX_TYPE_OPEN_CONTENT_INTERLEAVE));
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: ParticleHandler

		/// <summary>Handler for a particle element, which may be an element particle, a model group particle or a wildcard </summary>
		internal class ParticleHandler : object, SCMNodeHandler
		{
			private SchemaComponent container;
			private Particle particle;
			internal SchemaModelLoader loader;

			public ParticleHandler(SchemaModelLoader loader, SchemaComponent container)
				: base()
			{
				this.loader = loader;
				this.container = container;
			}
			
			/// <summary>
			/// Nested groups are only valid under a model group particle; the cast fails if the
			/// current particle is an element particle or wildcard.
			/// </summary>
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				switch (localName) {
					case "sequence": {
						return new SchemaModelLoader.ModelGroupHandler(loader, (ModelGroupParticle) particle);
					}

					case "choice": {
						return new SchemaModelLoader.ModelGroupHandler(loader, (ModelGroupParticle) particle);
					}

					case "all": {
						return new SchemaModelLoader.ModelGroupHandler(loader, (ModelGroupParticle) particle);
					}
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				switch (localName) {
					case "elementParticle": {
						particle = new ElementParticle(loader.config, null);
						break;
					}

					case "elementWildcard": {
						particle = new ElementWildcard(loader.config);
						break;
					}

					case "modelGroupParticle": {
						particle = new ModelGroupParticle(loader.config, null);
						break;
					}

					default: {
						throw new SchemaException("Unknown kind of particle " + localName);
					}
				}

				String minValue = attributes.getValue("", "minOccurs");
				// When missing, minOccurs and maxOccurs both default to 1. A maxOccurs of -1
				// means unbounded.
				int minOccurs = 1;
				// Values are trimmed before parsing, so minOccurs=" 0 " gives 0; any non-numeric
				// value other than "unbounded" makes parseInt throw.
				if (minValue != null) {
					minOccurs = java.lang.Integer.parseInt(minValue.Trim());
				}

				particle.setMinOccurs(minOccurs);
				String maxValue = attributes.getValue("", "maxOccurs");
				int maxOccurs = 1;
				if (maxValue != null) {
					maxValue = maxValue.Trim();
					if (maxValue.Equals("unbounded")) {
						maxOccurs = -1;
					} else {
						maxOccurs = java.lang.Integer.parseInt(maxValue);
					}
				}
				
				particle.setMaxOccurs(maxOccurs);
				// Element particles and element wildcards always queue a reference fixup; a model
				// group particle queues one only when it has ref, since otherwise a nested group
				// element sets its target directly.
				if (particle is ElementParticle) {
					String refAtt = attributes.getValue("", "ref");
					loader.fixups.add(new SchemaModelLoader.Fixup(loader, particle, refAtt, SchemaModelLoader.FIXUP_ELEMENT_PARTICLE_REF));
				} else if (particle is ModelGroupParticle) {
					String refAtt = attributes.getValue("", "ref");
					if (refAtt != null) {
						loader.fixups.add(new SchemaModelLoader.Fixup(loader, particle, refAtt, SchemaModelLoader.FIXUP_MODEL_GROUP_PARTICLE_REF));
					}
				} else if (particle is ElementWildcard) {
					String refAtt = attributes.getValue("", "ref");
					loader.fixups.add(new SchemaModelLoader.Fixup(loader, particle, refAtt, SchemaModelLoader.FIXUP_ELEMENT_WILDCARD_REF));
				} else {
					throw new java.lang.IllegalStateException("Unknown particle " + particle.getClass().getName());
				}
				// Inside a model group the particle is appended; directly under a complex type it
				// is passed to setParticle as the type's content particle. Any other container is
				// rejected.
				if (container is ModelGroup) {
					((ModelGroup) container).addParticle(particle);
				} else if (container is UserComplexType) {
					((UserComplexType) container).setParticle(particle);
				} else {
					throw new java.lang.IllegalArgumentException(container.getClass().getName());
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: PendingEdge

		/// <summary>
		/// An edge as read from the document: the machine, the from and to state numbers, and a
		/// term id or "##afterMax". It stays as numbers and text until load resolves them.
		/// </summary>
		internal class PendingEdge : object
		{
			public FiniteStateMachine machine;
			public int fromState;
			public int toState;
			public String termId;
		}
		#endregion

		#region Nested type: PreprocessHandler

		/// <summary>Handler for a Preprocess element </summary>
		internal class PreprocessHandler : object, SCMNodeHandler
		{
			private UserSimpleType simpleType;
			private PreprocessFacet facet;
			internal SchemaModelLoader loader;

			public PreprocessHandler(SchemaModelLoader loader, UserSimpleType simpleType)
				: base()
			{
				this.loader = loader;
				this.simpleType = simpleType;
				// The facet is created and added to the simple type when the handler is
				// constructed, before processElementStart, so the fixed attribute and the
				// assertion children all act on a facet already in the type.
				facet = new PreprocessFacet();
				simpleType.addFacet(facet);
			}

			public virtual SchemaModelLoader.SCMNodeHandler handleChildElement(String localName)
			{
				if (localName.Equals("assertion")) {
					return new SchemaModelLoader.AssertionHandler(loader, facet);
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String fixedValue = attributes.getValue("", "fixed");
				if (fixedValue != null) {
					facet.setFixed(toBoolean(fixedValue));
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: SchemaHandler

		/// <summary>Handler for the schema element </summary>
		internal class SchemaHandler : object, SCMNodeHandler
		{
			internal SchemaModelLoader loader;

			internal SchemaHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// The required XSD version is compared as text with String.CompareOrdinal, so
				// "1.1" against a configured "1.0" is greater and fails, while an equal or lower
				// version passes.
				String xsdVersion = attributes.getValue("", "xsdVersion");
				if (xsdVersion != null && String.CompareOrdinal(xsdVersion, (String) loader.config.getConfigurationProperty(net.sf.saxon.lib.Feature.XSD_VERSION)) > 0) {
					throw new SchemaException("Imported schema component model requires XSD version " + xsdVersion);
				}

				// The stored value also drives the checksum rule in load. When present it is
				// registered with the configuration, which must then be a
				// ProfessionalConfiguration, and the returned id is set on the schema before any
				// child element, and so before any assertion, is processed.
				loader.dmk = attributes.getValue("", "dmk");
				if (loader.dmk != null) {
					loader.schema.setLocalLicenseId(((ProfessionalConfiguration) loader.config).registerLocalLicense(loader.dmk));
				}
			}

			/// <summary>
			/// Top-level children of the root; identity constraints are declared here too, and
			/// elements refer to them by id.
			/// </summary>
			public virtual SchemaModelLoader.SCMNodeHandler handleChildElement(String localName)
			{
				switch (localName) {
					case "element": {
						return new SchemaModelLoader.ElementHandler(loader);
					}

					case "attribute": {
						return new SchemaModelLoader.AttributeHandler(loader);
					}

					case "complexType": {
						return new SchemaModelLoader.ComplexTypeHandler(loader);
					}

					case "simpleType": {
						return new SchemaModelLoader.SimpleTypeHandler(loader);
					}

					case "attributeGroup": {
						return new SchemaModelLoader.AttributeGroupHandler(loader);
					}

					case "modelGroupDefinition": {
						return new SchemaModelLoader.ModelGroupDefinitionHandler(loader);
					}

					case "notation": {
						return new SchemaModelLoader.NotationHandler(loader);
					}

					case "wildcard": {
						return new SchemaModelLoader.WildcardHandler(loader);
					}

					case "unique":
					case "key":
					case "keyref": {
						return new SchemaModelLoader.IdentityConstraintHandler(loader);
					}
				}
				return null;
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: SelectorHandler

		/// <summary>Handler for the selector and field elements of an identity constraint </summary>
		public class SelectorHandler : object, SCMNodeHandler
		{
			private IdentityConstraint identityConstraint;
			internal SchemaModelLoader loader;

			public SelectorHandler(SchemaModelLoader loader, IdentityConstraint identityConstraint)
				: base()
			{
				this.loader = loader;
				this.identityConstraint = identityConstraint;
			}
			
			public virtual SchemaModelLoader.SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String xpath = attributes.getValue("", "xpath");
				// One handler serves both selector and field elements; the local name decides
				// which is built.
				bool isField = localName.Equals("field");
				String defaultNS = attributes.getValue("", "defaultNamespace");
				// The path is parsed into a pattern using a fresh static context with the in-scope
				// namespaces and this element's default namespace; parse errors become
				// SchemaException.
				IndependentContext env = new IndependentContext(loader.config);
				env.setNamespaceResolver(NamespaceMap.fromNamespaceResolver(loader.namespaceResolver));
				env.setDefaultElementNamespace(defaultNS);
				Pattern selectionPattern;
				try {
					selectionPattern = new com.weldelia.ee.schema.sdoc.SelectionParser().parseSelector(xpath, env, isField);
				} catch (XPathException e) {
					throw new SchemaException(e);
				}

				// Each field element adds another field to the constraint, while a selector
				// element is passed to setSelector.
				if (isField) {
					IdentityField field = new IdentityField(xpath);
					field.setSelection(selectionPattern);
					field.setNamespaceContext(NamespaceMap.fromNamespaceResolver(loader.namespaceResolver));
					field.setXPathDefaultNamespace(defaultNS);
					identityConstraint.addField(field);
				} else {
					IdentitySelector selector = new IdentitySelector(xpath);
					selector.setSelection(selectionPattern);
					selector.setNamespaceContext(NamespaceMap.fromNamespaceResolver(loader.namespaceResolver));
					selector.setXPathDefaultNamespace(defaultNS);
					identityConstraint.setSelector(selector);
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: SimpleTypeHandler

		/// <summary>Handler for a simpleType element.
		/// </summary>
		internal class SimpleTypeHandler : object, SCMNodeHandler
		{
			private UserSimpleType simpleType;
			internal SchemaModelLoader loader;

			internal SimpleTypeHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			public virtual SCMNodeHandler handleChildElement(String localName)
			{
				// Facet names valid for the configured XSD version, and the assert element, go to
				// FacetHandler; preprocess goes to PreprocessHandler.
				if (Facet.isFacetName(localName, loader.getConfiguration().getXsdVersion()) || localName.Equals("assert")) {
					return new SchemaModelLoader.FacetHandler(loader, simpleType);
				}

				if (localName.Equals("preprocess")) {
					return new SchemaModelLoader.PreprocessHandler(loader, simpleType);
				}
				return null;
			}

			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String id = attributes.getValue("", "id");
				String name = attributes.getValue("", "name");
				String uri = attributes.getValue("", "targetNamespace");
				int nameCode;
				// A type without a name uses its id as local name in the anonymous-type namespace,
				// as complex types do.
				if (name == null) {
					nameCode = loader.config.getNamePool().allocateFingerprint("http://ns.weldelia.com/anonymous-type", id);
					name = id;
					uri = "http://ns.weldelia.com/anonymous-type";
				} else {
					nameCode = loader.config.getNamePool().allocateFingerprint(uri, name);
				}
				String baseTypeName = attributes.getValue("", "base");
				String variety = attributes.getValue("", "variety");
				String itemTypeName = attributes.getValue("", "itemType");
				String memberTypeNames = attributes.getValue("", "memberTypes");
				// variety is required and picks the concrete class; any other value, or none,
				// fails. itemType below is cast to UserListType and memberTypes to UserUnionType,
				// so they fit only the matching variety.
				if ("atomic".Equals(variety)) {
					simpleType = new UserAtomicType(loader.config);
				} else if ("list".Equals(variety)) {
					simpleType = new UserListType(loader.config);
				} else if ("union".Equals(variety)) {
					simpleType = new UserUnionType(loader.config);
				} else {
					throw new SchemaException("Unknown simple type variety: " + variety);
				}

				loader.components.put(id, simpleType);
				simpleType.setTypeName(new StructuredQName("", uri, name), nameCode);
				// A "#"-prefixed base resolves now; any other value is an id resolved by
				// FIXUP_SIMPLE_TYPE_BASE_TYPE after parsing.
				if (baseTypeName != null) {
					if (baseTypeName.StartsWith("#")) {
						int baseEnum = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", baseTypeName.Substring(1));
						simpleType.setBaseTypeReference(new TypeReference(baseEnum, loader.config, null));
					} else {
						loader.fixups.add(new Fixup(loader, simpleType, baseTypeName, SchemaModelLoader.FIXUP_SIMPLE_TYPE_BASE_TYPE));
					}
				}
				
				if (itemTypeName != null) {
					if (itemTypeName.StartsWith("#")) {
						int typeEnum = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", itemTypeName.Substring(1));
						((UserListType) simpleType).setItemTypeReference(new TypeReference(typeEnum, loader.config, null));
					} else {
						loader.fixups.add(new Fixup(loader, simpleType, itemTypeName, SchemaModelLoader.FIXUP_SIMPLE_TYPE_ITEM_TYPE));
					}
				}
				
				// Each whitespace-separated member is handled alone: built-ins are added now and
				// ids are queued, so "t1 #integer" adds integer at once and t1 only after parsing.
				if (memberTypeNames != null) {
					StringTokenizer st = new StringTokenizer(memberTypeNames, " \t\n\r");
					while (st.hasMoreTokens()) {
						String member = st.nextToken();
						if (member.StartsWith("#")) {
							int memberCode = loader.config.getNamePool().getFingerprint("http://www.w3.org/2001/XMLSchema", member.Substring(1));
							((UserUnionType) simpleType).addMemberTypeReference(new TypeReference(memberCode, loader.config, null));
						} else {
							loader.fixups.add(new Fixup(loader, simpleType, member, SchemaModelLoader.FIXUP_SIMPLE_TYPE_MEMBER_TYPE));
						}
					}
				}
				if (name == null) {
					loader.schema.addAnonymousType(simpleType);
				} else {
					loader.schema.addType(simpleType);
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: SubstitutionGroupAffiliationHandler

		/// <summary>Handler for a substitutionGroupAffiliation element. In XSD 1.1, this may be a list </summary>
		public class SubstitutionGroupAffiliationHandler : object, SCMNodeHandler
		{
			private ElementDecl elementDecl;
			internal SchemaModelLoader loader;

			public SubstitutionGroupAffiliationHandler(SchemaModelLoader loader, ElementDecl decl)
				: base()
			{
				this.loader = loader;
				elementDecl = decl;
			}
			
			public virtual SchemaModelLoader.SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				String refAtt = attributes.getValue("", "ref");
				// An affiliation without ref adds nothing; several affiliation elements give
				// several queued heads.
				if (refAtt != null) {
					loader.fixups.add(new SchemaModelLoader.Fixup(loader, elementDecl, refAtt, SchemaModelLoader.FIXUP_ELEMENT_SUBSTITUTION_GROUP));
				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: ValueConstraintHandler

		/// <summary>Handler for a default or fixed element </summary>
		internal class ValueConstraintHandler : object, SCMNodeHandler
		{
			private SchemaComponent container;
			private ArrayList atomicValues;
			internal SchemaModelLoader loader;
			private String lexicalForm;
			private String variety;

			public ValueConstraintHandler(SchemaModelLoader loader, SchemaComponent container, String variety)
				: base()
			{
				this.loader = loader;
				atomicValues = new ArrayList(4);
				this.container = container;
				this.variety = variety;
			}
			
			public virtual void appendAtomicValue(net.sf.saxon.value.AtomicValue av)
			{
				atomicValues.add(av);
			}
			
			public virtual SchemaModelLoader.SCMNodeHandler handleChildElement(String localName)
			{
				if (localName.Equals("item")) {
					return new SchemaModelLoader.ItemHandler(loader, this);
				}
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				// The lexical form is kept for the constraint built at the end tag, when all item
				// values are known.
				lexicalForm = attributes.getValue("", "lexicalForm");
			}

			public virtual void processElementEnd()
			{
				Object value;
				// A single item is used as the value itself; zero or several become an
				// AtomicArray, so a default with three items gives an array of three.
				if (atomicValues.size() == 1) {
					value = (AtomicSequence) atomicValues.get(0);
				} else {
					value = new AtomicArray(atomicValues);
				}

				// Only containers implementing ComponentWithValueConstraint get the constraint;
				// "fixed" gives FIXED and any other variety DEFAULT. This runs at the end tag,
				// after the parent's start, so it sets the constraint again over any lexical-only
				// one made from a default attribute.
				if (container is ComponentWithValueConstraint) {
					ValueConstraint.Variety vartype = variety.Equals("fixed") ? ValueConstraint.Variety.FIXED : ValueConstraint.Variety.DEFAULT;
					ValueConstraint constraint = new ValueConstraint(vartype, lexicalForm);
					constraint.setValue((AtomicSequence) value);
					((ComponentWithValueConstraint) container).setValueConstraint(constraint);
				}

			}
		}
		#endregion

		#region Nested type: WildcardHandler

		/// <summary>Handler for a Wildcard element </summary>
		internal class WildcardHandler : object, SCMNodeHandler
		{
			internal SchemaModelLoader loader;
			
			public WildcardHandler(SchemaModelLoader loader)
				: base()
			{
				this.loader = loader;
			}
			
			public virtual SchemaModelLoader.SCMNodeHandler handleChildElement(String localName)
			{
				return null;
			}
			
			public virtual void processElementStart(String localName, AttributeMap attributes)
			{
				Wildcard wild = new Wildcard();
				wild.setConfiguration((EnterpriseConfiguration) loader.getConfiguration());
				String id = attributes.getValue("", "id");
				// A wildcard without an id is not registered, so no reference can reach it.
				if (id != null) {
					loader.components.put(id, wild);
				}

				// processContents is stored as text, null when absent.
				String contents = attributes.getValue("", "processContents");
				wild.setProcessContents(contents);
				String constraint = attributes.getValue("", "constraint");
				// A missing constraint attribute falls to the default case and fails like an
				// unknown value.
				switch (constraint) {
					case "any": {
						break;
					}

					case "not": {
						String xans = attributes.getValue("", "namespaces");
						StringTokenizer st = new StringTokenizer(xans, " \t\n\r");
						while (st.hasMoreTokens()) {
							String ns = st.nextToken();
							// "##local" stands for no namespace and is stored as the empty string;
							// every other token is taken as a namespace URI.
							wild.addDisallowedNamespace(!ns.Equals("##local") ? ns : "");
						}
						break;
					}

					case "enumeration": {
						// For an enumeration the wildcard first allows no namespace at all, then
						// each listed one, so an empty namespaces value allows none.
						wild.setNoNamespacesAllowed();
						String xans1 = attributes.getValue("", "namespaces");
						StringTokenizer st = new StringTokenizer(xans1, " \t\n\r");
						while (st.hasMoreTokens()) {
							String ns = st.nextToken();
							wild.addAllowedNamespace(!ns.Equals("##local") ? ns : "");
						}
						break;
					}

					default: {
						throw new SchemaException("Unknown wildcard constraint " + constraint);
					}
				}

				constraint = attributes.getValue("", "notQName");
				if (constraint != null) {
					// In notQName, "##defined" and "##definedSibling" only set flags; every other
					// token is a Clark name such as "{uri}local", allocated in the name pool and
					// masked before being stored as a disallowed name.
					NamePool pool = ((ProxyReceiver) loader).getNamePool();
					StringTokenizer st = new StringTokenizer(constraint, " \r\t\n");
					while (st.hasMoreTokens()) {
						String token1 = st.nextToken();
						if ("##defined".Equals(token1)) {
							wild.setDisallowDefinedNames(true);
						} else if ("##definedSibling".Equals(token1)) {
							wild.setDisallowDefinedSiblings(true);
						} else {
							int fp = pool.allocateClarkName(token1);
							wild.addDisallowedQName(fp & 1048575);
						}
					}

				}
			}

			public virtual void processElementEnd()
			{
			}
		}
		#endregion

		#region Nested type: SCMNodeHandler

		//////////// Subsidiary interface implemented by all the SCM node handlers ////////////
		public interface SCMNodeHandler
		{
			/// <summary>
			/// Called on the parent's handler for each child start tag; returning null makes
			/// startElement reject the child.
			/// </summary>
			SchemaModelLoader.SCMNodeHandler handleChildElement(String localName);
			
			/// <summary>
			/// Called once per element, after the handler is pushed, with the element's local name
			/// and attributes.
			/// </summary>
			void processElementStart(String localName, AttributeMap attributes);

			/// <summary>
			/// Called when the element's end tag pops the handler.
			/// </summary>
			void processElementEnd();
		}
		#endregion
	}
}
