using java.util;
using javax.xml.transform;
using net.sf.saxon.@event;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.schema.sdoc;
using com.weldelia.config;

namespace com.weldelia.ee.schema
{
	/// <summary>A SchemaCompiler performs the task of compiling a set of schema documents into a single
	/// PreparedSchema.</summary>
	/// <remarks>
	/// A SchemaCompiler performs the task of compiling a set of schema documents into a single
	/// PreparedSchema.
	/// <para>This class is not thread-safe: each thread must use its own instance.</para>
	/// </remarks>
	public class SchemaCompiler
	{
		private EnterpriseConfiguration config;

		private PreparedSchema preparedSchema;

		private int[] occurrenceLimits;

		private SchemaURIResolver schemaURIResolver;

		private ErrorReporter errorReporter;

		private HashMap identityConstraintsAwaitingTypeChecking = null;

		private int errorCount = 0;

		private int xsdlVersion = 10;

		private bool allowDanglingReferences;

		private HashMap documentsAlreadyRead = new HashMap(10);

		private HashSet documentsBeingRead = new HashSet(10);

		private PipelineConfiguration pipelineConfiguration;

		private SchemaDocumentTransformer chameleonTransformer = null;

		private SchemaDocumentTransformer overrideTransformer = null;

		private Set componentsReportedMissing = new HashSet();

		/// <summary>Create a SchemaCompiler</summary>
		/// <param name="config">the Saxon configuration</param>
		public SchemaCompiler(EnterpriseConfiguration config)
		{
			this.config = config;
			// A reporter is created here, but getErrorReporter creates a new one from the
			// configuration if this is later set to null.
			errorReporter = config.makeErrorReporter();
			schemaURIResolver = config.getSchemaURIResolver();
			occurrenceLimits = config.getOccurrenceLimits();
			// This setting is read once, when the compiler is built. A later change to the
			// configuration does not affect this instance.
			allowDanglingReferences = config.getBooleanProperty(Feature.ALLOW_UNRESOLVED_SCHEMA_COMPONENTS);
		}

		/// <summary>Indicate whether XSD 1.0 or XSD 1.1 processing is required</summary>
		/// <param name="version">the XSD version to use.</param>
		/// <remarks>
		/// Indicate whether XSD 1.0 or XSD 1.1 processing is required
		/// <para>This method may be called repeatedly to compile several schemas, but with the
		/// same XSD language edition. To change the edition, create a new SchemaCompiler.</para>
		/// </remarks>
		public virtual void setLanguageVersion(int version)
		{
			xsdlVersion = version;
		}

		/// <summary>Set the ErrorReporter to be used for reporting errors in the schema document.</summary>
		/// <param name="reporter">the ErrorReporter</param>
		/// <since>9.2</since>
		public virtual void setErrorReporter(ErrorReporter reporter)
		{
			errorReporter = reporter;
		}

		/// <summary>Read a schema document.</summary>
		/// <param name="pipe">the PipelineConfiguration.</param>
		/// <param name="baseURI">location of the containing schema document.
		/// 	</param>
		/// <param name="schemaLocation">location of the schema document to be imported/included
		/// 	</param>
		/// <param name="expected">the expected target namespace of the loaded schema. May be null.</param>
		/// <returns>the target namespace of the loaded schema. If expected is non-null, the result will
		/// always be the same.</returns>
		/// <exception cref="net.sf.saxon.type.SchemaException">if the schema could not be loaded or is invalid
		/// 	</exception>
		public virtual string readSchema(PipelineConfiguration pipe, string baseURI, string
			 schemaLocation, string expected)
		{
			Source source = SchemaReader.getSource(baseURI, schemaLocation, pipe, expected);
			if (source == null)
			{
				throw new SchemaException("No schema could be loaded at location " + schemaLocation
					);
			}
			SchemaDocument thisSchema = SchemaReader.read(source, this, pipe, null);
			if (thisSchema.isCompiledSchemaDocument())
			{
				try
				{
					// A compiled document is imported as it stands. Its namespace is not checked,
					// and the expected value is returned unchanged.
					getConfiguration().importComponents((Source)thisSchema.getDocument().getRootNode());
					return expected;
				}
				catch (XPathException e)
				{
					throw new SchemaException(e);
				}
			}
			return processSchemaDocument(thisSchema, schemaLocation, expected);
		}

		/// <summary>Compile a number of schema documents and merge them into this schema</summary>
		/// <param name="pipe">the PipelineConfiguration</param>
		/// <param name="baseURI">the System ID of the containing xsl:import-schema instruction, used as the base URI for resolving
		/// 	</param>
		/// <param name="schemaLocations">the schema locations</param>
		/// <param name="expected">the namespace expected of each schema; null if no namespace is expected.
		/// 	</param>
		/// <exception cref="net.sf.saxon.type.SchemaException">if any of the schema documents contains errors.
		/// 	</exception>
		public virtual void readMultipleSchemas(PipelineConfiguration pipe, string baseURI
			, Collection schemaLocations, string expected)
		{
			// The locations are copied into an array so the error messages below can name a
			// location by its index.
			string[] locations = new string[schemaLocations.size()];
			int l = 0;
			Iterator iter = schemaLocations.iterator();
			while (iter.hasNext())
			{
				string schemaLocation = (string)iter.next();
				locations[l++] = schemaLocation;
			}
			Source[] sources = SchemaReader.getSources(baseURI, locations, pipe, expected);
			// When no location yields a source, nothing is compiled and no error is raised.
			if (sources.Length == 0)
			{
				return;
			}
			int sourceCount = 0;
			SchemaException firstProblem = null;
			PreparedSchema preparedSchema = null;
			for (int i = 0; i < sources.Length; i++)
			{
				try
				{
					Source source = sources[i];
					SchemaDocument thisSchema = SchemaReader.read(source, this, pipe, null);
					if (thisSchema.isCompiledSchemaDocument())
					{
						throw new SchemaException("Only source schema documents (not SCM compiled schemas) are accepted here"
							);
					}
					// This marks that at least one document was read, and it is set before the
					// namespace check, so a document with the wrong namespace still counts here.
					sourceCount = 1;
					// has read at least one schema document
					SingleNamespaceSchema thisSingleNamespaceSchema = thisSchema.getXSDSchema().getSchema
						();
					// The first document's schema is the starting point, and each later one is
					// merged into the result built so far.
					if (preparedSchema == null)
					{
						preparedSchema = thisSingleNamespaceSchema;
					}
					else
					{
						preparedSchema = PreparedSchema.merge(preparedSchema, thisSingleNamespaceSchema);
					}
					string targetNamespace = thisSchema.getTargetNamespace();
					if (expected != null && !expected.Equals(targetNamespace))
					{
						throw new SchemaException("Schema at " + locations[i] + " has target namespace \""
							 + targetNamespace + "\" but requested namespace was \"" + expected + '"');
					}
				}
				catch (SchemaException err)
				{
					// An I/O failure on one location is only reported as a warning, and that
					// document is skipped. Any other error is kept, but only the first one is
					// kept, and the loop goes on to the remaining documents.
					if (err.getException() is java.io.IOException)
					{
						XmlProcessingException xerr = new XmlProcessingException(err);
						xerr.setWarning(true);
						pipe.getErrorReporter().report(xerr);
					}
					else if (firstProblem == null)
					{
						firstProblem = err;
					}
				}
			}
			// The first non-I/O error is thrown only after every source has been tried.
			if (firstProblem != null)
			{
				throw firstProblem;
			}
			// This is reached when every source failed with an I/O error, since each of those was
			// only a warning.
			if (sourceCount == 0)
			{
				throw new SchemaException("No valid schema was found");
			}
			// The field holds the merged schema only while it is validated, and it is cleared
			// afterwards, so getPreparedSchema returns null once this method returns.
			this.preparedSchema = preparedSchema;
			// safety check to ensure the component model is sound.
			bool schemaValid = preparedSchema.validate(this);
			this.preparedSchema = null;
			if (!schemaValid)
			{
				throw new SchemaException("The schema is invalid");
			}
		}

		/// <summary>Compile a schema contained in a node.</summary>
		/// <remarks>
		/// Compile a schema contained in a node. Any errors are notified to the registered error handler,
		/// and also thrown as an exception
		/// </remarks>
		/// <param name="root">a node containing a schema document (for example, an xs:schema element)
		/// 	</param>
		/// <param name="expected">the expected target namespace; null means no constraint on the target namespace
		/// 	</param>
		/// <param name="errorReporter">ErrorReporter to be used for the errors found in the schema document</param>
		/// <exception cref="net.sf.saxon.type.SchemaException">if errors occur in analyzing or compiling the schema document
		/// 	</exception>
		/// <returns>the target namespace of the schema that was read</returns>
		public virtual string readInlineSchema(NodeInfo root, string expected, ErrorReporter
			 errorReporter)
		{
			// The reporter passed in, or else the compiler's own, is installed both on this
			// compiler and on the new pipeline, so errors from reading and from compiling go to
			// the same place.
			ErrorReporter r2 = errorReporter != null ? errorReporter : getErrorReporter();
			setErrorReporter(r2);
			PipelineConfiguration pipe = this.config.makePipelineConfiguration();
			pipe.setErrorReporter(r2);
			// An inline schema is read with XSLT as the host language.
			pipe.setHostLanguage(HostLanguage.XSLT);
			SchemaDocument xsdoc = SchemaReader.read(root, this, pipe, null);
			return processSchemaDocument(xsdoc, null, expected);
		}

		/// <summary>Given a node representing the head of a schema document, validate the schema document and add it to the schema.
		/// 	</summary>
		/// <param name="doc">the parsed schema document model</param>
		/// <returns>the prepared schema</returns>
		/// <exception cref="net.sf.saxon.type.SchemaException">if schema processing operation fails
		/// 	</exception>
		public virtual PreparedSchema validate(SchemaDocument doc)
		{
			if (doc.isCompiledSchemaDocument())
			{
				throw new SchemaException("Only source schema documents (not SCM compiled schemas) are accepted here"
					);
			}
			XSDSchema thisXSDSchema = doc.getXSDSchema();
			preparedSchema = thisXSDSchema.getSchema();
			// Errors counted while the document was read stop processing here, before any global
			// parameters are added or any compiling is done.
			int thisErrorCount = thisXSDSchema.getErrorCount();
			if (thisErrorCount > 0)
			{
				// For example, a count of 3 gives "3 errors were found while processing the
				// schema".
				string which = thisErrorCount == 1 ? "One error was" : (thisErrorCount + " errors were"
					);
				throw new SchemaException(which + " found while processing the schema");
			}
			Iterator iter = thisXSDSchema.getGlobalParams().iterator();
			while (iter.hasNext())
			{
				GlobalParam param = (GlobalParam)iter.next();
				preparedSchema.addGlobalParam(param);
			}
			// compile validates the field set just above, so the field must be assigned first.
			compile();
			PreparedSchema pSchema = preparedSchema;
			// The field is cleared before returning, so the compiler keeps no schema between
			// calls.
			preparedSchema = null;
			return pSchema;
		}

		/// <summary>Report an error in the schema document.</summary>
		/// <param name="message">the error message</param>
		/// <param name="locator">the location of the error</param>
		public virtual void error(string message, Location locator)
		{
			errorCount++;
			getErrorReporter().report(new XmlProcessingIncident(message, "SXXP0006", locator)
				);
		}

		/// <summary>Get the configuration being used.</summary>
		/// <returns>the configuration</returns>
		public virtual EnterpriseConfiguration getConfiguration()
		{
			return config;
		}

		/// <summary>Get the compiled schema.</summary>
		/// <returns>the compile schema, if one has been built, otherwise null.</returns>
		public virtual PreparedSchema getPreparedSchema()
		{
			return preparedSchema;
		}

		/// <summary>Get the name pool in use.</summary>
		/// <returns>the name pool.</returns>
		public virtual NamePool getNamePool()
		{
			return config.getNamePool();
		}

		/// <summary>Get the version of XSD for which the schema is being compiled.</summary>
		/// <returns>10 for XSD 1.0, 11 for XSD 1.1</returns>
		public virtual int getLanguageVersion()
		{
			return xsdlVersion;
		}

		/// <summary>Determine whether dangling references are allowed (not an error unless actually reachable at run-time)
		/// 	</summary>
		/// <returns>true if dangling references are allowed</returns>
		public virtual bool isAllowDanglingReferences()
		{
			return allowDanglingReferences;
		}

		/// <summary>Report a static warning during XSD schema compilation</summary>
		/// <param name="message">the warning message</param>
		/// <param name="locator">location of the warning in the source</param>
		public virtual void warning(string message, Location locator)
		{
			// Documents produced by the override.xsl transformation have no useful source
			// location, so the warning is given a fixed descriptive name, with -1 for the line and
			// column.
			if (locator.getSystemId() != null && locator.getSystemId().EndsWith("override.xsl")
				)
			{
				locator = new Loc("schema_document_resulting_from_override_processing", -1, -1);
			}
			XmlProcessingIncident err = new XmlProcessingIncident(message, "SXWN9000", locator
				).asWarning();
			getErrorReporter().report(err);
		}

		/// <summary>Add a constraint for which the type check needs to be deferred until after the schema has been fully loaded
		/// 	</summary>
		/// <param name="constraint">the reference to the identity constraint to be checked</param>
		/// <param name="contextItemType">the item type of the context item as declared in the invoking context for this constraint
		/// 	</param>
		public virtual void addPendingTypeCheck(IdentityConstraintReference constraint, SchemaType
			 contextItemType)
		{
			// The map is created only on first use. It stays null when no check is pending, which
			// typeCheckIdentityConstraints treats as nothing to do.
			if (identityConstraintsAwaitingTypeChecking == null)
			{
				identityConstraintsAwaitingTypeChecking = new HashMap(20);
			}
			// The reference is the key, so adding the same reference again replaces its earlier
			// context type.
			identityConstraintsAwaitingTypeChecking.put(constraint, contextItemType);
		}

		/// <summary>Return an error reporter to be used while compiling the schema.</summary>
		/// <remarks>
		/// Return an error reporter to be used while compiling the schema. If none has been set,
		/// one is created from the configuration.
		/// </remarks>
		/// <returns>the error reporter to be used</returns>
		public virtual ErrorReporter getErrorReporter()
		{
			if (errorReporter == null)
			{
				errorReporter = config.makeErrorReporter();
			}
			return errorReporter;
		}

		/// <summary>Perform the deferred type checks on identity constraints now that the schema has been fully loaded
		/// 	</summary>
		/// <exception cref="net.sf.saxon.type.SchemaException">if the constraint is not satisfied
		/// 	</exception>
		public virtual void typeCheckIdentityConstraints()
		{
			try
			{
				// Each pending constraint is checked against the context type recorded for it. The
				// first failure is converted to a SchemaException, and the rest are not checked.
				if (identityConstraintsAwaitingTypeChecking != null)
				{
					Iterator iter = identityConstraintsAwaitingTypeChecking.entrySet().iterator();
					while (iter.hasNext())
					{
						Map.Entry entry = (Map.Entry)iter.next();
						IdentityConstraintReference iCons = (IdentityConstraintReference)entry.getKey();
						IdentityConstraint constraint = iCons.getTarget();
						SchemaType contextItemType = (SchemaType)entry.getValue();
						constraint.typeCheck(this, contextItemType);
					}
					// must be set null when we've finished to avoid a re-read trying to type check this again
					identityConstraintsAwaitingTypeChecking = null;
				}
			}
			catch (XPathException err)
			{
				throw new SchemaException(err);
			}
		}

		/// <summary>Report the same missing component only once</summary>
		/// <param name="componentType">type/function of the component to be reported</param>
		/// <param name="componentName">name of the component</param>
		/// <returns>true if the component has not previously been reported</returns>
		public virtual bool reportMissingComponent(string componentType, StructuredQName
			 componentName)
		{
			// The key joins the component kind and its EQName, for example "element Q{urn:x}item",
			// so the same name under a different kind is reported separately.
			string complete = componentType + " " + componentName.getEQName();
			// Set.add returns false when the key is already present, which is how a repeat report
			// is suppressed.
			return componentsReportedMissing.add(complete);
		}

		/// <summary>Helper for readSchema and readInlineSchema</summary>
		private string processSchemaDocument(SchemaDocument thisSchema, string schemaLocation
			, string expected)
		{
			if (thisSchema.isCompiledSchemaDocument())
			{
				return expected;
			}
			string targetNamespace = thisSchema.getTargetNamespace();
			// A null expected namespace accepts any target namespace. Otherwise the two strings
			// must match exactly.
			if (expected != null && !expected.Equals(targetNamespace))
			{
				SchemaException err = new SchemaException("Schema " + (schemaLocation != null ? ("at location " + schemaLocation
					 + " ") : string.Empty) + "has target namespace \"" + targetNamespace + "\" but requested namespace was \""
					 + expected + '"');
				// The XTSE0215 error code is set only for an inline schema, which has no location.
				if (schemaLocation == null)
				{
					err.setErrorCode("XTSE0215");
				}
				throw err;
			}
			SingleNamespaceSchema s = thisSchema.getXSDSchema().getSchema();
			// The field is set only for the length of validate, which also clears it on success.
			this.preparedSchema = s;
			this.validate(thisSchema);
			this.preparedSchema = null;
			Iterator iter = thisSchema.getXSDSchema().getGlobalParams().iterator();
			while (iter.hasNext())
			{
				GlobalParam param = (GlobalParam)iter.next();
				s.addGlobalParam(param);
			}
			return targetNamespace;
		}

		/// <summary>Validate the prepared schema</summary>
		/// <exception cref="net.sf.saxon.type.SchemaException">if the schema is invalid.
		/// 	</exception>
		public virtual void compile()
		{
			// validate reports its own errors through this compiler. This step only turns a false
			// result into an exception.
			bool schemaValid = preparedSchema.validate(this);
			if (!schemaValid)
			{
				throw new SchemaException("The schema is invalid");
			}
		}

		public virtual void setPreparedSchema(PreparedSchema schema)
		{
			this.preparedSchema = schema;
		}

		/// <summary>Get the number of errors encountered during processing</summary>
		/// <returns>the error count</returns>
		public virtual int getErrorCount()
		{
			return errorCount;
		}

		/// <summary>Set the minimum and maximum occurrence limits.</summary>
		/// <param name="minimum">the minimum occurrence limit
		/// 	</param>
		/// <param name="maximum">the maximum occurrence limit
		/// 	</param>
		public virtual void setOccurrenceLimits(int minimum, int maximum)
		{
			// The minimum must be at least 1 and strictly below the maximum. For example, (1, 1)
			// and (0, 5) are both rejected, while (1, 2) is accepted.
			if (minimum < 1 || minimum >= maximum)
			{
				throw new java.lang.IllegalArgumentException("Invalid occurrence limits: min<1 or max<min");
			}
			// A new array replaces the old one, so an array returned earlier by
			// getOccurrenceLimits is not changed by this call.
			occurrenceLimits = new int[] { minimum, maximum };
		}

		/// <summary>Get the minimum and maximum occurrence limits</summary>
		/// <returns>the minimum and maximum occurrence limits</returns>
		public virtual int[] getOccurrenceLimits()
		{
			return occurrenceLimits;
		}

		/// <summary>Set a flag to indicate that a schema file is being read</summary>
		/// <param name="systemId">the system identifier of the file that is being read</param>
		public virtual void setBeingRead(string systemId)
		{
			// Callers mark a document here before reading it, so a circular include or import can
			// be detected with isBeingRead.
			documentsBeingRead.add(systemId);
		}

		/// <summary>Test whether a schema file is currently being read (that is, set but not yet marked as read)
		/// 	</summary>
		/// <param name="systemId">the system identifier of the file being imported (for detection of circularities)
		/// 	</param>
		public virtual bool isBeingRead(string systemId)
		{
			return documentsBeingRead.contains(systemId);
		}

		/// <summary>Hand back the schema document once read</summary>
		/// <remarks>
		/// Hand back the schema document once read.
		/// The combination of namespace+systemId is used to allow the same schema with two namespaces.
		/// </remarks>
		/// <param name="systemId">the location of the schema file that has been read</param>
		/// <param name="schema">the XSDSchema object for the file now read</param>
		public virtual void markAsRead(string systemId, XSDSchema schema)
		{
			// The document leaves the being-read set before it is cached, so isBeingRead no longer
			// reports it as a circular reference once it has been read.
			documentsBeingRead.remove(systemId);
			// The key joins the system ID and the target namespace with "##", so one file read
			// under two namespaces (for example an included document taking on its includer's
			// namespace) is cached twice. For example, "a.xsd" read as "urn:x" gives the key
			// "a.xsd##urn:x".
			documentsAlreadyRead.put(systemId + "##" + schema.getTargetNamespace(), schema);
		}

		/// <summary>Get a schema file that has already been read</summary>
		/// <param name="systemId">the location of the schema file that is being read</param>
		/// <param name="targetNamespace">the targetNamespace needed</param>
		/// <returns>the schema document if it has already been read, otherwise null</returns>
		public virtual XSDSchema getExistingSchemaDocument(string systemId, string targetNamespace
			)
		{
			// The lookup must build its key exactly as markAsRead does, or a document already read
			// will not be found and will be read again.
			return (XSDSchema)documentsAlreadyRead.get(systemId + "##" + targetNamespace);
		}

		public virtual PipelineConfiguration getPipelineConfiguration()
		{
			return pipelineConfiguration;
		}

		public virtual void setPipelineConfiguration(PipelineConfiguration pipelineConfiguration
			)
		{
			this.pipelineConfiguration = pipelineConfiguration;
		}

		/// <summary>Get the SchemaURIResolver that was specified for the configuration.</summary>
		/// <returns>the associated SchemaURIResolver, or null if there is none</returns>
		public virtual SchemaURIResolver getSchemaURIResolver()
		{
			return schemaURIResolver;
		}

		/// <summary>Transform a schema document using the chameleon.xsl stylesheet</summary>
		/// <param name="input">a document containing the schema, in which any namespaces have been removed
		/// 	</param>
		/// <param name="referrer">the element in the referring schema document containing the xs:include or xs:redefine element
		/// 	</param>
		/// <exception cref="net.sf.saxon.type.SchemaException">if the transformation fails</exception>
		public virtual SchemaDocument doChameleonTransformation(NodeInfo input, SchemaElement
			 referrer)
		{
			// The transformer is built on first use and then reused by later calls on this
			// compiler.
			if (chameleonTransformer == null)
			{
				chameleonTransformer = new SchemaDocumentTransformer(config, "chameleon.xsl");
			}
			GlobalParameterSet globals = new GlobalParameterSet();
			// The stylesheet parameter has an empty namespace and is given the target namespace of
			// the referring document, which the included document takes on.
			globals.put(new StructuredQName(string.Empty, string.Empty, "newTargetNamespace"
				), new AnyURIValue(referrer.getXSDSchema().getTargetNamespace()));
			// The transformation uses the pipeline set through setPipelineConfiguration, so that
			// must be set before this method is called.
			TreeInfo doc = chameleonTransformer.transform(this, pipelineConfiguration, referrer
				, input, globals);
			return new SchemaDocument(doc);
		}

		/// <summary>Transform a schema document using the override.xsl stylesheet</summary>
		/// <param name="input">a document containing the schema, in which any namespaces have been removed
		/// 	</param>
		/// <param name="referrer">the element in the referring schema document containing the xs:override element
		/// 	</param>
		/// <exception cref="net.sf.saxon.type.SchemaException">if the transformation fails</exception>
		public virtual SchemaDocument doOverrideTransformation(NodeInfo input, SchemaElement
			 referrer)
		{
			// The transformer is built on first use and then reused by later calls on this
			// compiler.
			if (overrideTransformer == null)
			{
				overrideTransformer = new SchemaDocumentTransformer(config, "override.xsl");
			}
			GlobalParameterSet globals = new GlobalParameterSet();
			// The referring xs:override element itself is passed to the stylesheet as a parameter,
			// not a copy of its namespace.
			globals.put(new StructuredQName(string.Empty, string.Empty, "overrideElement"), referrer);
			// The transformation uses the pipeline set through setPipelineConfiguration, so that
			// must be set before this method is called.
			TreeInfo doc = overrideTransformer.transform(this, pipelineConfiguration, referrer
				, input, globals);
			return new SchemaDocument(doc);
		}
	}
}
