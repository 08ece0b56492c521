/*
 * Builds the enterprise-level processor configuration on top of ProfessionalConfiguration, adding
 * schema handling, validation pipelines, streaming, byte-code and optimizer switches, regex
 * caching and multithreading hooks. Loaded schemas are merged into one shared superSchema, and a
 * per-namespace status map records which target namespaces are loaded, stubbed or sealed; schema
 * lookups, readSchema and isSchemaAvailable all read that map. Many factory methods pick an
 * enterprise class or fall back to the base one depending on license bits tested through
 * isLicensedFeature or checkLicensedFeature. Typed settings pass through getConfigurationProperty
 * and setConfigurationProperty, which switch on numeric feature ids and defer unknown ids to the
 * base class.
 */
namespace com.weldelia.config
{
	#pragma warning disable 109


	/// <summary>
	/// Sealed, so none of these overrides can be replaced by a further subclass; the nested classes
	/// at the end adapt its private helpers to library callback interfaces.
	/// </summary>
	public sealed class EnterpriseConfiguration : ProfessionalConfiguration
	{
		/// <summary>
		/// Bit set filled by setLicensedFeatures and tested by testFeature; it stays 0 until
		/// setLicensedFeatures runs.
		/// </summary>
		private int licensedFeatures;
		/// <summary>
		/// Maps a namespace URI to a boxed status code; setNamespaceStatus never stores code 1, so
		/// a missing key and code 1 mean the same thing to getNamespaceStatus.
		/// </summary>
		private java.util.HashMap namespaceStatus;
		/// <summary>
		/// Two-element array {minimum, maximum}, validated by setOccurrenceLimits so that minimum
		/// is at least 1 and maximum is strictly greater.
		/// </summary>
		private int[] occurrenceLimits;
		/// <summary>
		/// User-supplied resolver; while it is null, getSchemaURIResolver falls back to
		/// standardSchemaResolver.
		/// </summary>
		private net.sf.saxon.lib.SchemaURIResolver schemaURIResolver;
		private net.sf.saxon.lib.SchemaURIResolver standardSchemaResolver;
		/// <summary>
		/// Merged container for every schema component added through addSchema; it is excluded from
		/// serialization and clearSchemaCache replaces it.
		/// </summary>
		[System.NonSerialized]
		private com.weldelia.ee.schema.PreparedSchema superSchema;
		/// <summary>
		/// Returned and set under feature id 16; it starts as a relative directory name.
		/// </summary>
		private string debugByteCodeDirectory;
		/// <summary>
		/// Starts at the JVM-reported processor count and can be overridden through feature id 56.
		/// </summary>
		private int resultDocumentThreadsLimit;
		private int thresholdForCompilingTypes;
		private int thresholdForInliningFunctions;
		/// <summary>
		/// Read and written under feature id 40; nothing in this class enforces it.
		/// </summary>
		private int maxCompiledClasses;
		/// <summary>
		/// Null means no explicit choice has been made yet; isStreamabilityEnabled fills it in from
		/// the license bits on first use.
		/// </summary>
		private java.lang.Boolean streamabilityEnabled;
		/// <summary>
		/// Compiled regular expressions keyed by host language, flags and pattern; used only while
		/// optimizer option bit 4096 is set.
		/// </summary>
		private java.util.concurrent.ConcurrentHashMap regexCache;
		/// <summary>
		/// Counts every cached-path call to compileRegularExpression, hits and misses alike, so the
		/// cache-abandon rule can compare misses with attempts.
		/// </summary>
		private long regexAttempts;
		/// <summary>
		/// Shared by makeThreadManager and getMultithreadedItemMappingIterator;
		/// setMultithreadingFactory can swap it after construction.
		/// </summary>
		private com.weldelia.ee.config.MultithreadingFactory multithreadingFactory;
		/// <summary>
		/// Created lazily by obtainByteCodeMonitor; createByteCodeReport writes a placeholder while
		/// it is still null.
		/// </summary>
		private com.weldelia.ee.bytecode.ByteCodeMonitor byteCodeMonitor;
		/// <summary>
		/// Set once by the static constructor from the class's desired assertion status; when true,
		/// the assertion check in getElementValidator is skipped.
		/// </summary>
		internal static bool assertionsDisabled;

		/// <summary>
		/// The base constructor has already run, so the base setters called here act on a fully
		/// built base object. Several helpers are handed `this` before the constructor finishes, so
		/// they must not depend on fields assigned after them.
		/// </summary>
		public EnterpriseConfiguration()
		{
			licensedFeatures = 0;
			namespaceStatus = new java.util.HashMap();
			// Default limits are minimum 100 and maximum 250, so getConfigurationProperty reports
			// them as "100,250" for id 47 until they are changed.
			occurrenceLimits = new int[2]
			{
				100,
				250
			};
			schemaURIResolver = null;
			standardSchemaResolver = new com.weldelia.ee.config.StandardSchemaResolver(this);
			superSchema = new com.weldelia.ee.schema.PreparedSchema(this);
			debugByteCodeDirectory = "Saxon-bytecode";
			resultDocumentThreadsLimit = java.lang.Runtime.getRuntime().availableProcessors();
			thresholdForCompilingTypes = 100;
			thresholdForInliningFunctions = 100;
			maxCompiledClasses = 10000;
			streamabilityEnabled = null;
			regexCache = new java.util.concurrent.ConcurrentHashMap();
			regexAttempts = 0L;
			multithreadingFactory = new com.weldelia.ee.config.MultithreadingFactory(this);
			// Replaces the base dynamic loader with the enterprise one, and turns the
			// multithreading and byte-code flags on by default through internal setters.
			base.setDynamicLoader(new com.weldelia.ee.config.DynamicLoaderEE());
			base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.ALLOW_MULTITHREADING, java.lang.Boolean.valueOf(true));
			base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, java.lang.Boolean.valueOf(true));
			base.setStaticQueryContextFactory(new EnterpriseConfiguration.EnterpriseStaticQueryContextFactory(this));
			// The optimizer options are applied to defaultXsltCompilerInfo as well, so XSLT
			// compilations begin with the same full option set.
			optimizerOptions = net.sf.saxon.expr.parser.OptimizerOptions.FULL_EE_OPTIMIZATION;
			defaultXsltCompilerInfo.setOptimizerOptions(optimizerOptions);
		}

		/// <summary>
		/// Rejects minimum below 1 and minimum not strictly below maximum. For example (1, 2) is
		/// accepted, while (5, 5) and (0, 10) throw. A fresh array replaces the old one, so an
		/// array returned earlier by getOccurrenceLimits is not updated.
		/// </summary>
		public void setOccurrenceLimits(int minimum, int maximum)
		{
			if (minimum < 1 || minimum >= maximum)
			{
				throw new java.lang.IllegalArgumentException("Invalid occurrence limits: min<1 or max<min");
			}
			this.occurrenceLimits = new int[2]
			{
				minimum,
				maximum
			};
		}

		/// <summary>
		/// The resolver must be non-null because setConfiguration is called on it; it is then bound
		/// to this configuration so that later resolution can reach schema settings.
		/// </summary>
		public void setSchemaURIResolver(net.sf.saxon.lib.SchemaURIResolver resolver)
		{
			this.schemaURIResolver = resolver;
			resolver.setConfiguration(this);
		}

		public void setStreamabilityEnabled(bool enabled)
		{
			this.streamabilityEnabled = java.lang.Boolean.valueOf(enabled);
		}

		/// <summary>
		/// Returns the user resolver when one is set, otherwise the standard resolver created in
		/// the constructor, so the result is never null.
		/// </summary>
		public net.sf.saxon.lib.SchemaURIResolver getSchemaURIResolver()
		{
			net.sf.saxon.lib.SchemaURIResolver resolver = this.schemaURIResolver;
			if (resolver == null)
			{
				resolver = this.standardSchemaResolver;
			}
			return resolver;
		}

		/// <summary>
		/// Lazily computes the default: streamability is on when license bit 2 or bit 4 is
		/// available. The answer is cached in the field, so license bits that change after the
		/// first call are not seen unless setStreamabilityEnabled is called.
		/// </summary>
		public override bool isStreamabilityEnabled()
		{
			if ((object)this.streamabilityEnabled == null)
			{
				this.streamabilityEnabled = java.lang.Boolean.valueOf(isLicensedFeature(2) || isLicensedFeature(4));
			}
			return this.streamabilityEnabled.booleanValue();
		}

		/// <summary>
		/// Synchronized on the instance together with setNamespaceStatus, so reads and writes of
		/// the HashMap do not interleave. An unknown namespace reports 1, the same code used for
		/// removal.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public int getNamespaceStatus(string @namespace)
		{
			java.lang.Integer status = (java.lang.Integer)this.namespaceStatus.get(@namespace);
			if ((object)status == null)
			{
				return 1;
			}
			return status.intValue();
		}

		/// <summary>
		/// Boolean features are answered from the base property store before any id switch. Each id
		/// listed here maps to a field of this class; any other id goes to the base class.
		/// </summary>
		public override object getConfigurationProperty(net.sf.saxon.lib.Feature feature)
		{
			if (net.sf.saxon.Configuration.booleanFeatures.contains(feature))
			{
				return java.lang.Boolean.valueOf(base.getBooleanProperty(feature));
			}
			switch (feature.id)
			{
			case 16:
				return this.debugByteCodeDirectory;
			case 40:
				return java.lang.Integer.valueOf(this.maxCompiledClasses);
			case 47:
				// Formats the limits as "min,max", the same shape that setConfigurationProperty
				// parses for id 47.
				return new java.lang.StringBuilder().append(this.occurrenceLimits[0]).append(",").append(this.occurrenceLimits[1]).toString();
			case 56:
				return java.lang.Integer.valueOf(this.resultDocumentThreadsLimit);
			case 58:
				return this.getSchemaURIResolver();
			case 59:
				return java.lang.Object.instancehelper_getClass(this.getSchemaURIResolver()).getName();
			case 68:
				// Calling isStreamabilityEnabled here can trigger the lazy license-based default.
				return this.isStreamabilityEnabled() ? "standard" : "off";
			case 76:
				return java.lang.Integer.valueOf(this.thresholdForCompilingTypes);
			case 122:
				return java.lang.Integer.valueOf(this.thresholdForInliningFunctions);
			default:
				return base.getConfigurationProperty(feature);
			}
		}

		/// <summary>
		/// Each call returns a new compiler set to the configured XSD version, so compiler settings
		/// are not shared between callers.
		/// </summary>
		public com.weldelia.ee.schema.SchemaCompiler newSchemaCompiler()
		{
			com.weldelia.ee.schema.SchemaCompiler compiler = new com.weldelia.ee.schema.SchemaCompiler(this);
			compiler.setLanguageVersion(this.xsdVersion);
			return compiler;
		}

		/// <summary>
		/// Every pipeline made by this configuration carries the current schema resolver, so code
		/// running later in the pipeline can resolve schema locations.
		/// </summary>
		public override net.sf.saxon.@event.PipelineConfiguration makePipelineConfiguration()
		{
			net.sf.saxon.@event.PipelineConfiguration pipe = base.makePipelineConfiguration();
			pipe.setSchemaURIResolver(this.getSchemaURIResolver());
			return pipe;
		}

		/// <summary>
		/// Loads a serialized schema model, registers it with addSchema and merges it into
		/// superSchema, then marks each of its target namespaces with status 3. Schema errors are
		/// rethrown as XPathException so the signature matches the base method.
		/// </summary>
		public override void importComponents(javax.xml.transform.Source source)
		{
			try
			{
				com.weldelia.ee.schema.SchemaModelLoader loader = new com.weldelia.ee.schema.SchemaModelLoader(this);
				com.weldelia.ee.schema.PreparedSchema schema = loader.load(source);
				this.addSchema(schema);
				schema.copyTo(this.superSchema, this.newSchemaCompiler());
				java.util.Iterator iterator = schema.getTargetNamespaces().iterator();
				while (iterator.hasNext())
				{
					string targetNamespace = (string)iterator.next();
					this.setNamespaceStatus(targetNamespace, 3);
				}
			}
			catch (net.sf.saxon.type.SchemaException ex)
			{
				throw new net.sf.saxon.trans.XPathException(ex);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void setNamespaceStatus(string @namespace, int status)
		{
			if (status == 1)
			{
				this.namespaceStatus.remove(@namespace);
			}
			else
			{
				this.namespaceStatus.put(@namespace, java.lang.Integer.valueOf(status));
			}
		}

		/// <summary>
		/// License checks run in order. A schema or package with a non-negative local license id
		/// passes at once if the secondary license allows the feature. Otherwise, when no license
		/// has been found a forced load is attempted, then a normal load if still not found, and
		/// finally a missing feature is reported by the base class.
		/// </summary>
		public override void checkLicensedFeature(int feature, string name, int localLicenseId)
		{
			if (localLicenseId >= 0 && base.isFeatureAllowedBySecondaryLicense(localLicenseId, feature))
			{
				return;
			}
			if (base.isLicenseNotFound())
			{
				try
				{
					this.forceLoadLicense();
				}
				catch (System.Exception ex)
				{
					// Converts the caught runtime exception to its Java counterpart; when no
					// mapping exists the original exception is rethrown unchanged.
					java.lang.Exception cause = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if ((object)cause == null)
					{
						throw;
					}
					// Keeps the reason code of a LicenseException; any other failure is reported
					// with reason 5, and the message gains ". A license is needed to use "
					// followed by the feature name.
					int reason = !(cause is net.sf.saxon.trans.LicenseException) ? 5 : ((net.sf.saxon.trans.LicenseException)cause).getReason();
					string message = new java.lang.StringBuilder().append(java.lang.Throwable.instancehelper_getMessage(cause)).append(". A license is needed to use ").append(name).toString();
					throw new net.sf.saxon.trans.LicenseException(message, reason);
				}
			}
			if (!base.isLicenseFound())
			{
				this.loadLicense();
			}
			base.reportIfMissingLicenseFeature(feature, name);
		}

		/// <summary>
		/// Synchronized and rechecking status 1 inside the lock, so two threads cannot both build
		/// and add the XML-namespace schema.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void addSchemaForXmlNamespace()
		{
			if (this.getNamespaceStatus("http://www.w3.org/XML/1998/namespace") == 1)
			{
				try
				{
					this.addSchema(com.weldelia.ee.schema.sdoc.XMLNamespaceSchema.buildSchema(this));
				}
				catch (net.sf.saxon.type.SchemaException ex)
				{
					// A schema error from the built-in schema is turned into an AssertionError, an
					// unchecked error that callers do not catch as a SchemaException.
					throw new java.lang.AssertionError((object)ex);
				}
				// Marks the namespace as loaded explicitly, so the status is 3 whatever target
				// namespaces the built schema reports through addSchema.
				this.setNamespaceStatus("http://www.w3.org/XML/1998/namespace", 3);
			}
		}

		/// <summary>
		/// Same locked check-then-build steps as addSchemaForXmlNamespace, applied to the
		/// schema-instance namespace.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void addSchemaForXsiNamespace()
		{
			if (this.getNamespaceStatus("http://www.w3.org/2001/XMLSchema-instance") == 1)
			{
				try
				{
					this.addSchema(com.weldelia.ee.schema.sdoc.XSINamespaceSchema.buildSchema(this));
				}
				catch (net.sf.saxon.type.SchemaException ex)
				{
					throw new java.lang.AssertionError((object)ex);
				}
				this.setNamespaceStatus("http://www.w3.org/2001/XMLSchema-instance", 3);
			}
		}

		/// <summary>
		/// Compiles one schema document into the configuration. Compiled schema model documents go
		/// through importComponents, and source documents are validated by the compiler, after
		/// which their target namespace is given status 3.
		/// </summary>
		public override void addSchemaSource(javax.xml.transform.Source schemaSource, net.sf.saxon.lib.ErrorReporter errorReporter)
		{
			try
			{
				// When the configuration is told to ignore SAX source parsers, the reader inside
				// the SAXSource is cleared before reading, so that reader is not used.
				if (schemaSource is javax.xml.transform.sax.SAXSource && base.getBooleanProperty(net.sf.saxon.lib.Feature.IGNORE_SAX_SOURCE_PARSER))
				{
					((javax.xml.transform.sax.SAXSource)(object)schemaSource).setXMLReader((org.xml.sax.XMLReader)null);
				}
				com.weldelia.ee.schema.SchemaCompiler compiler = this.newSchemaCompiler();
				if (errorReporter != null)
				{
					compiler.setErrorReporter(errorReporter);
				}
				net.sf.saxon.@event.PipelineConfiguration pipe = this.makePipelineConfiguration();
				// Errors go to the caller's reporter if one is given, otherwise to a fresh
				// reporter from the base configuration; the host language is fixed to XSD 1.1 for
				// this pipeline.
				pipe.setErrorReporter(errorReporter != null ? errorReporter : base.makeErrorReporter());
				pipe.setHostLanguage(net.sf.saxon.s9api.HostLanguage.XSD11);
				com.weldelia.ee.schema.sdoc.SchemaDocument document = com.weldelia.ee.schema.sdoc.SchemaReader.read(schemaSource, compiler, pipe, null);
				if (document.isCompiledSchemaDocument())
				{
					try
					{
						this.importComponents((javax.xml.transform.Source)document.getDocument());
					}
					catch (net.sf.saxon.trans.XPathException ex)
					{
						throw new net.sf.saxon.type.SchemaException(ex);
					}
				}
				else
				{
					compiler.validate(document);
					this.setNamespaceStatus(document.getTargetNamespace(), 3);
				}
			}
			catch (net.sf.saxon.trans.UncheckedXPathException ex)
			{
				net.sf.saxon.trans.XPathException cause = ex.getXPathException();
				if (cause is net.sf.saxon.type.SchemaException)
				{
					throw (net.sf.saxon.type.SchemaException)(object)cause;
				}
				throw new net.sf.saxon.type.SchemaException(cause);
			}
		}

		/// <summary>
		/// Synchronized merge of a prepared schema into superSchema. The license check runs first
		/// and uses the schema's own local license id, so an unlicensed add throws before any state
		/// changes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void addSchema(com.weldelia.ee.schema.PreparedSchema pschema)
		{
			this.checkLicensedFeature(1, "schema processing", pschema.getLocalLicenseId());
			// Adding superSchema to itself returns early, after the license check, so copyTo is
			// never asked to copy a schema into itself.
			if ((object)pschema == (object)this.superSchema)
			{
				return;
			}
			if (pschema is com.weldelia.ee.schema.SingleNamespaceSchema)
			{
				string targetNamespace = ((com.weldelia.ee.schema.SingleNamespaceSchema)(object)pschema).getTargetNamespace();
				this.setNamespaceStatus(targetNamespace, 3);
			}
			else
			{
				java.util.Iterator iterator = pschema.getTargetNamespaces().iterator();
				while (iterator.hasNext())
				{
					string targetNamespace = (string)iterator.next();
					this.setNamespaceStatus(targetNamespace, 3);
				}
			}
			// Each merge uses a new compiler. superSchema then takes the local license id of the
			// most recently added schema, replacing any earlier one.
			pschema.copyTo(this.superSchema, this.newSchemaCompiler());
			this.superSchema.setLocalLicenseId(pschema.getLocalLicenseId());
		}

		public com.weldelia.ee.schema.PreparedSchema getSuperSchema()
		{
			return this.superSchema;
		}

		/// <summary>
		/// Names in the XML Schema namespace are first looked up among built-in types by local
		/// name; a name that is not built in still falls through to superSchema, which returns
		/// whatever it holds for that name.
		/// </summary>
		public override net.sf.saxon.type.SchemaType getSchemaType(net.sf.saxon.om.StructuredQName name)
		{
			if (name.hasURI("http://www.w3.org/2001/XMLSchema"))
			{
				net.sf.saxon.type.SchemaType builtIn = net.sf.saxon.type.BuiltInType.getSchemaTypeByLocalName(name.getLocalPart());
				if (builtIn != null)
				{
					return builtIn;
				}
			}
			return this.superSchema.getType(name);
		}

		public override net.sf.saxon.type.SchemaDeclaration getAttributeDeclaration(net.sf.saxon.om.StructuredQName attributeName)
		{
			return this.superSchema.getAttributeDecl(attributeName);
		}

		public override net.sf.saxon.type.SchemaDeclaration getElementDeclaration(net.sf.saxon.om.StructuredQName qName)
		{
			return this.superSchema.getElementDecl(qName);
		}

		/// <summary>
		/// Picks the invalidity handler by precedence: the handler in the options; else a wrapper
		/// around the options' error reporter; else the controller's reporter; else a new reporter
		/// from the configuration.
		/// </summary>
		private void allocateInvalidityHandler(net.sf.saxon.lib.ParseOptions options, com.weldelia.ee.validate.ValidationContext context)
		{
			if (options.getInvalidityHandler() == null)
			{
				net.sf.saxon.lib.ErrorReporter reporter = options.getErrorReporter();
				if (reporter == null)
				{
					net.sf.saxon.Controller controller = context.getController();
					if ((object)controller != null)
					{
						reporter = controller.getErrorReporter();
					}
					else
					{
						reporter = base.makeErrorReporter();
					}
				}
				context.setInvalidityHandler(new net.sf.saxon.lib.InvalidityHandlerWrappingErrorReporter(reporter));
			}
			else
			{
				context.setInvalidityHandler(options.getInvalidityHandler());
			}
		}

		/// <summary>
		/// Only when xsdVersion is 11 is an assertion tree builder put in front of out_. It is
		/// registered on the context and on the pipeline under its class name, and becomes the new
		/// head of the chain. Other versions return out_ unchanged.
		/// </summary>
		private net.sf.saxon.@event.Receiver allocateAssertionTreeBuilder(net.sf.saxon.@event.Receiver out_, net.sf.saxon.@event.PipelineConfiguration pipe, com.weldelia.ee.validate.ValidationContext context)
		{
			net.sf.saxon.@event.Receiver result = out_;
			if (this.xsdVersion == 11)
			{
				bool allowAssertions = base.getBooleanProperty(net.sf.saxon.lib.Feature.ALLOW_ASSERTIONS_ON_SIMPLE_TYPES);
				com.weldelia.ee.validate.AssertionTreeBuilder builder = new com.weldelia.ee.validate.AssertionTreeBuilder(result, allowAssertions);
				builder.setPipelineConfiguration(pipe);
				context.setAssertionTreeBuilder(builder);
				pipe.setComponent(ikvm.@internal.ClassLiteral<com.weldelia.ee.validate.AssertionTreeBuilder>.Value.getName(), builder);
				result = builder;
			}
			return result;
		}

		/// <summary>
		/// Requires license bit 4 and throws through checkLicensedFeature without it; the returned
		/// factory creates a new Projector around each output stream it is given.
		/// </summary>
		public override net.sf.saxon.@event.FilterFactory makeDocumentProjector(net.sf.saxon.expr.parser.PathMap.PathMapRoot map)
		{
			this.checkLicensedFeature(4, "document projection", -1);
			return new EnterpriseConfiguration.ProjectorFilterFactory(map);
		}

		/// <summary>
		/// The enterprise static info, carrying the strict-streamability flag, is returned only
		/// when license bit 2 or 4 is available. checkStrictStreamability casts the result to that
		/// type.
		/// </summary>
		public override net.sf.saxon.expr.parser.ContextItemStaticInfo makeContextItemStaticInfo(net.sf.saxon.type.ItemType itemType, bool maybeUndefined)
		{
			if (((ProfessionalConfiguration)this).isLicensedFeature(2) || ((ProfessionalConfiguration)this).isLicensedFeature(4))
			{
				com.weldelia.ee.trans.ContextItemStaticInfoEE info = new com.weldelia.ee.trans.ContextItemStaticInfoEE(itemType, maybeUndefined);
				info.setStrictStreamabilityRules(base.getBooleanProperty(net.sf.saxon.lib.Feature.STRICT_STREAMABILITY));
				return info;
			}
			return base.makeContextItemStaticInfo(itemType, maybeUndefined);
		}

		public com.weldelia.ee.trans.PackageLoaderEE makePackageLoader()
		{
			return new com.weldelia.ee.trans.PackageLoaderEE(this);
		}

		public com.weldelia.ee.bytecode.util.CompilerService makeCompilerService(net.sf.saxon.s9api.HostLanguage hostLanguage)
		{
			return new com.weldelia.ee.bytecode.util.CompilerService(this, hostLanguage);
		}

		public com.weldelia.ee.trans.TemplateRuleEE makeTemplateRule()
		{
			return new com.weldelia.ee.trans.TemplateRuleEE();
		}

		public com.weldelia.ee.validate.InvalidityReportGeneratorEE createValidityReporter()
		{
			return new com.weldelia.ee.validate.InvalidityReportGeneratorEE((net.sf.saxon.Configuration)this);
		}

		/// <summary>
		/// Builds an anonymous union over atomic member types. One type reference per member
		/// fingerprint is created in list order, and the type name joins member names with "-", so
		/// members named a and b give local name "a-b" in the anonymous-type namespace. An empty
		/// list yields an empty local name.
		/// </summary>
		public com.weldelia.ee.schema.UserUnionType makeUserUnionType(java.util.List memberTypes)
		{
			java.util.ArrayList references = new java.util.ArrayList(memberTypes.size());
			java.util.Iterator iterator = memberTypes.iterator();
			while (iterator.hasNext())
			{
				net.sf.saxon.type.AtomicType memberType = (net.sf.saxon.type.AtomicType)iterator.next();
				com.weldelia.ee.schema.TypeReference reference = new com.weldelia.ee.schema.TypeReference(memberType.getFingerprint(), this, net.sf.saxon.expr.parser.Loc.NONE);
				((java.util.List)references).add(reference);
			}
			com.weldelia.ee.schema.UserUnionType unionType = new com.weldelia.ee.schema.UserUnionType(this);
			net.sf.saxon.tree.util.FastStringBuffer nameBuffer = new net.sf.saxon.tree.util.FastStringBuffer(256);
			string separator = "";
			java.util.Iterator nameIterator = memberTypes.iterator();
			while (nameIterator.hasNext())
			{
				net.sf.saxon.type.AtomicType memberType = (net.sf.saxon.type.AtomicType)nameIterator.next();
				nameBuffer.append(separator);
				separator = "-";
				nameBuffer.append(memberType.getName());
			}
			net.sf.saxon.om.StructuredQName typeName = new net.sf.saxon.om.StructuredQName("anon", "http://ns.weldelia.com/anonymous-type", nameBuffer.toString());
			// The fingerprint is allocated from the name pool for the generated name, so two
			// unions built over the same member names resolve to the same fingerprint.
			unionType.setTypeName(typeName, base.getNamePool().allocateFingerprint(typeName.getURI(), typeName.getLocalPart()));
			unionType.setMemberTypeReferences(references);
			return unionType;
		}

		/// <summary>
		/// Backs the schema function item created by getSchemaAsFunctionItem. The first argument's
		/// string value picks a component kind; "class" returns the string "Schema", each plural
		/// kind returns all matching superSchema components as function items, and any other string
		/// returns an empty sequence.
		/// </summary>
		private net.sf.saxon.om.Sequence getSchemaComponents(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] args)
		{
			string kind = args[0].head().getStringValue();
			java.util.ArrayList list;
			java.util.Iterator iterator;
			switch (kind)
			{
			case "class":
				return new net.sf.saxon.value.StringValue(java.lang.CharSequence.Cast("Schema"));
			case "type definitions":
				list = new java.util.ArrayList();
				iterator = this.getSuperSchema().iterateTypes();
				while (iterator.hasNext())
				{
					((java.util.List)list).add(((net.sf.saxon.type.SchemaType)iterator.next()).getComponentAsFunction());
				}
				return net.sf.saxon.value.SequenceExtent.makeSequenceExtent((java.util.List)list);
			case "attribute declarations":
				list = new java.util.ArrayList();
				iterator = this.getSuperSchema().iterateAttributeDeclarations();
				while (iterator.hasNext())
				{
					((java.util.List)list).add(((com.weldelia.ee.schema.AttributeDecl)iterator.next()).getComponentAsFunction());
				}
				return net.sf.saxon.value.SequenceExtent.makeSequenceExtent((java.util.List)list);
			case "element declarations":
				list = new java.util.ArrayList();
				iterator = this.getSuperSchema().iterateElementDeclarations();
				while (iterator.hasNext())
				{
					((java.util.List)list).add(((com.weldelia.ee.schema.ElementDecl)iterator.next()).getComponentAsFunction());
				}
				return net.sf.saxon.value.SequenceExtent.makeSequenceExtent((java.util.List)list);
			case "attribute group definitions":
				list = new java.util.ArrayList();
				iterator = this.getSuperSchema().iterateAttributeGroups();
				while (iterator.hasNext())
				{
					((java.util.List)list).add(((com.weldelia.ee.schema.AttributeGroupDecl)iterator.next()).getComponentAsFunction());
				}
				return net.sf.saxon.value.SequenceExtent.makeSequenceExtent((java.util.List)list);
			case "model group definitions":
				list = new java.util.ArrayList();
				iterator = this.getSuperSchema().iterateModelGroups();
				while (iterator.hasNext())
				{
					((java.util.List)list).add(((com.weldelia.ee.schema.ModelGroupDefinition)iterator.next()).getComponentAsFunction());
				}
				return net.sf.saxon.value.SequenceExtent.makeSequenceExtent((java.util.List)list);
			case "notation declarations":
				list = new java.util.ArrayList();
				iterator = this.getSuperSchema().iterateNotations();
				while (iterator.hasNext())
				{
					((java.util.List)list).add(((com.weldelia.ee.schema.Notation)iterator.next()).getComponentAsFunction());
				}
				return net.sf.saxon.value.SequenceExtent.makeSequenceExtent((java.util.List)list);
			case "identity-constraint definitions":
				list = new java.util.ArrayList();
				iterator = this.getSuperSchema().iterateIdentityConstraints();
				while (iterator.hasNext())
				{
					((java.util.List)list).add(((com.weldelia.ee.schema.IdentityConstraint)iterator.next()).getComponentAsFunction());
				}
				return net.sf.saxon.value.SequenceExtent.makeSequenceExtent((java.util.List)list);
			default:
				return net.sf.saxon.value.EmptySequence.getInstance();
			}
		}

		private static net.sf.saxon.@event.Receiver makeProjector(net.sf.saxon.expr.parser.PathMap.PathMapRoot root, net.sf.saxon.@event.Receiver outstream)
		{
			return new com.weldelia.ee.stream.Projector(root, outstream);
		}

		/// <summary>
		/// Runs a result-document instruction and reports the result as an Outcome value instead of
		/// throwing: TRUE on success, or the mapped Java exception on failure. A failure with no
		/// Java mapping is rethrown. ResultDocumentCallable calls this.
		/// </summary>
		private static com.weldelia.ee.trans.Outcome processResultDocument(net.sf.saxon.expr.instruct.ResultDocument instruction, net.sf.saxon.expr.Expression expr, net.sf.saxon.expr.XPathContextMajor localContext)
		{
			try
			{
				instruction.processInstruction(expr, localContext);
				return new com.weldelia.ee.trans.Outcome((object)java.lang.Boolean.valueOf(true));
			}
			catch (System.Exception ex)
			{
				java.lang.Exception cause = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if ((object)cause == null)
				{
					throw;
				}
				return new com.weldelia.ee.trans.Outcome(cause);
			}
		}

		/// <summary>
		/// Copies only the schema-aware flag from the default static query context, and only when
		/// that default exists.
		/// </summary>
		protected internal override net.sf.saxon.query.StaticQueryContext makeStaticQueryContext(bool copyFromDefault)
		{
			net.sf.saxon.query.StaticQueryContext context = base.makeStaticQueryContext(copyFromDefault);
			if ((object)this.defaultStaticQueryContext != null)
			{
				context.setSchemaAware(this.defaultStaticQueryContext.isSchemaAware());
			}
			return context;
		}

		public override string getEditionCode()
		{
			return "EE";
		}

		/// <summary>
		/// Mirrors getConfigurationProperty for the ids this class owns and passes any other id to
		/// the base setter.
		/// </summary>
		public override void setConfigurationProperty(net.sf.saxon.lib.Feature feature, object value)
		{
			switch (feature.id)
			{
			case 16:
				this.debugByteCodeDirectory = java.lang.Object.instancehelper_toString(value);
				break;
			// Id 33 accepts several forms. A Boolean sets the byte-code flag without touching
			// byteCodeThreshold. "true", "on", "yes" or "1" enable it with threshold 0. "false",
			// "off", "no" or "0" disable it. An Integer enables it with that threshold. Any other
			// value is parsed as an integer, so "50" enables it with threshold 50.
			case 33:
				if (value is java.lang.Boolean)
				{
					base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, value);
					break;
				}
				if (java.lang.String.instancehelper_equals("true", value) || java.lang.String.instancehelper_equals("on", value) || java.lang.String.instancehelper_equals("yes", value) || java.lang.String.instancehelper_equals("1", value))
				{
					base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, java.lang.Boolean.TRUE);
					this.byteCodeThreshold = 0;
					break;
				}
				if (java.lang.String.instancehelper_equals("false", value) || java.lang.String.instancehelper_equals("off", value) || java.lang.String.instancehelper_equals("no", value) || java.lang.String.instancehelper_equals("0", value))
				{
					base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, java.lang.Boolean.FALSE);
					break;
				}
				if (value is java.lang.Integer)
				{
					base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, java.lang.Boolean.TRUE);
					this.byteCodeThreshold = ((java.lang.Integer)value).intValue();
					break;
				}
				base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, java.lang.Boolean.TRUE);
				try
				{
					this.byteCodeThreshold = java.lang.Integer.parseInt(java.lang.Object.instancehelper_toString(value));
				}
				catch (java.lang.NumberFormatException)
				{
					string message = new java.lang.StringBuilder().append("Value of ").append(feature.name).append(" must be a boolean or an integer").toString();
					throw new java.lang.IllegalArgumentException(message);
				}
				break;
			case 40:
				this.maxCompiledClasses = base.requireInteger(feature.name, value);
				break;
			case 47:
			{
				// Splits at the first comma. For "10,50" the comma is at index 2, giving minimum
				// 10 and maximum 50. A missing or leading comma (index below 1) throws, and
				// Integer.parseInt does not trim, so "10, 50" fails with NumberFormatException.
				string limits = java.lang.Object.instancehelper_toString(value);
				int comma = java.lang.String.instancehelper_indexOf(limits, 44);
				if (comma < 1)
				{
					throw new java.lang.IllegalArgumentException("Value of http://saxon.sf.net/feature/occurrenceLimitsmust be two integers, comma-separated");
				}
				int minimum = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(limits, 0, comma));
				int maximum = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(limits, comma + 1));
				this.setOccurrenceLimits(minimum, maximum);
				break;
			}
			case 56:
				this.resultDocumentThreadsLimit = base.requireInteger(feature.name, value);
				break;
			case 58:
				if (!(value is net.sf.saxon.lib.SchemaURIResolver))
				{
					throw new java.lang.IllegalArgumentException("SCHEMA_URI_RESOLVER value must be an instance of net.sf.saxon.lib.SchemaURIResolver");
				}
				this.setSchemaURIResolver((net.sf.saxon.lib.SchemaURIResolver)value);
				break;
			// Instantiates the named class through the base helper, checked against
			// SchemaURIResolver, then installs it like a directly supplied resolver.
			case 59:
				this.setSchemaURIResolver((net.sf.saxon.lib.SchemaURIResolver)base.instantiateClassName(feature.name, value, ikvm.@internal.ClassLiteral<net.sf.saxon.lib.SchemaURIResolver>.Value));
				break;
			// Only "off" and "standard" are accepted. "extended" has its own error message, and
			// any other string is rejected, showing the value given.
			case 68:
			{
				string streamability = base.requireString(feature.name, value);
				switch (streamability)
				{
				case "off":
					this.setStreamabilityEnabled(false);
					break;
				case "standard":
					this.setStreamabilityEnabled(true);
					break;
				case "extended":
					throw new java.lang.IllegalArgumentException("The value STREAMABILITY = 'extended' is no longer recognized");
				default:
					throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Unrecognized value STREAMABILITY = '").append(value).append("': must be 'off' or 'standard'").toString());
				}
				break;
			}
			case 76:
				this.thresholdForCompilingTypes = base.requireInteger(feature.name, value);
				break;
			case 122:
				this.thresholdForInliningFunctions = base.requireInteger(feature.name, value);
				break;
			// A threshold of zero or less turns byte-code generation off and leaves
			// byteCodeThreshold unchanged; a positive value turns it on and stores the threshold
			// that isDeferredByteCode tests.
			case 123:
			{
				int threshold = base.requireInteger(feature.name, value);
				if (threshold <= 0)
				{
					base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, java.lang.Boolean.FALSE);
					break;
				}
				base.internalSetBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE, java.lang.Boolean.TRUE);
				this.byteCodeThreshold = threshold;
				break;
			}
			default:
				base.setConfigurationProperty(feature, value);
				break;
			}
		}

		protected internal override net.sf.saxon.Configuration readConfigurationFile(javax.xml.transform.Source source)
		{
			return new com.weldelia.config.pe.ConfigurationReaderPE().makeConfiguration(source);
		}

		/// <summary>
		/// Bit 8 is always set, and each license feature marked "yes" adds a bit: SAV adds 1, SAQ
		/// adds 4, SAT adds 2. With SAV and SAT present the result is 8|1|2 = 11.
		/// </summary>
		protected internal override void setLicensedFeatures()
		{
			this.licensedFeatures = 8;
			if (java.lang.String.instancehelper_equals("yes", (object)base.getFeature("SAV")))
			{
				this.licensedFeatures |= 1;
			}
			if (java.lang.String.instancehelper_equals("yes", (object)base.getFeature("SAQ")))
			{
				this.licensedFeatures |= 4;
			}
			if (java.lang.String.instancehelper_equals("yes", (object)base.getFeature("SAT")))
			{
				this.licensedFeatures |= 2;
			}
		}

		/// <summary>
		/// True when any requested bit is present; with licensedFeatures 11, a request for 6 gives
		/// 11 &amp; 6 = 2, so it returns true.
		/// </summary>
		protected internal override bool testFeature(int feature)
		{
			return (this.licensedFeatures & feature) != 0;
		}

		/// <summary>
		/// Always throws; nothing in this method checks the license.
		/// </summary>
		protected internal override void needEnterpriseEdition()
		{
			throw new java.lang.UnsupportedOperationException("This operation requires a valid Saxon-EE license file");
		}

		/// <summary>
		/// With package data whose local license is not allowed by the secondary license and
		/// without license bit 1, the base factory is used. When package data is null, the
		/// enterprise factory is returned without a license test.
		/// </summary>
		public override net.sf.saxon.style.StyleNodeFactory makeStyleNodeFactory(net.sf.saxon.style.Compilation compilation)
		{
			net.sf.saxon.expr.PackageData packageData = compilation.getPackageData();
			if ((object)packageData != null)
			{
				int localLicenseId = packageData.getLocalLicenseId();
				if (!base.isFeatureAllowedBySecondaryLicense(localLicenseId, 1) && !isLicensedFeature(1))
				{
					return base.makeStyleNodeFactory(compilation);
				}
			}
			return new com.weldelia.ee.config.StyleNodeFactoryEE(this, compilation);
		}

		public override net.sf.saxon.style.StylesheetPackage makeStylesheetPackage()
		{
			return !isLicensedFeature(2) ? new net.sf.saxon.style.StylesheetPackage(this) : new com.weldelia.ee.trans.StylesheetPackageEE(this);
		}

		public override net.sf.saxon.expr.accum.AccumulatorRegistry makeAccumulatorRegistry()
		{
			return new com.weldelia.ee.stream.AccumulatorRegistryEE();
		}

		/// <summary>
		/// Without license bit 1, the base list is returned. Otherwise the list is built once and
		/// cached, with libraries added in the order shown. The file and on-demand SQL libraries
		/// are included only if external functions are allowed when the list is first built; later
		/// changes to that property do not reach the cached list.
		/// </summary>
		public override net.sf.saxon.functions.FunctionLibraryList getBuiltInExtensionLibraryList()
		{
			if (!isLicensedFeature(1))
			{
				return base.getBuiltInExtensionLibraryList();
			}
			if ((object)this.builtInExtensionLibraryList == null)
			{
				this.vendorFunctionSet = new com.weldelia.ee.extfn.VendorFunctionSetEE(this);
				this.builtInExtensionLibraryList = new net.sf.saxon.functions.FunctionLibraryList();
				this.builtInExtensionLibraryList.addFunctionLibrary(this.vendorFunctionSet);
				this.builtInExtensionLibraryList.addFunctionLibrary(net.sf.saxon.functions.MathFunctionSet.getInstance());
				this.builtInExtensionLibraryList.addFunctionLibrary(net.sf.saxon.ma.map.MapFunctionSet.getInstance());
				this.builtInExtensionLibraryList.addFunctionLibrary(net.sf.saxon.ma.arrays.ArrayFunctionSet.getInstance());
				this.builtInExtensionLibraryList.addFunctionLibrary(net.sf.saxon.functions.registry.ExsltCommonFunctionSet.getInstance());
				if (base.getBooleanProperty(net.sf.saxon.lib.Feature.ALLOW_EXTERNAL_FUNCTIONS))
				{
					this.builtInExtensionLibraryList.addFunctionLibrary(com.weldelia.functions.extfn.EXPathFileFunctionSet.getInstance());
					net.sf.saxon.functions.registry.OnDemandFunctionSet sqlFunctions = new net.sf.saxon.functions.registry.OnDemandFunctionSet(this, "http://saxon.sf.net/sql", "com.weldelia.functions.sql.SQLFunctionSet");
					this.builtInExtensionLibraryList.addFunctionLibrary(sqlFunctions);
				}
			}
			return this.builtInExtensionLibraryList;
		}

		/// <summary>
		/// Memo functions take priority over streamability; any streamability value other than
		/// UNCLASSIFIED yields a streamable function.
		/// </summary>
		public override net.sf.saxon.expr.instruct.UserFunction newUserFunction(bool memoFunction, net.sf.saxon.trans.FunctionStreamability streamability)
		{
			if (memoFunction)
			{
				return new net.sf.saxon.expr.instruct.MemoFunction();
			}
			if ((object)streamability != (object)net.sf.saxon.trans.FunctionStreamability.UNCLASSIFIED)
			{
				return new com.weldelia.ee.stream.StreamableUserFunction();
			}
			return new net.sf.saxon.expr.instruct.UserFunction();
		}

		/// <summary>
		/// Creates the enterprise type hierarchy on first call and returns the same instance
		/// afterwards.
		/// </summary>
		public override net.sf.saxon.type.TypeHierarchy getTypeHierarchy()
		{
			if ((object)this.typeHierarchy == null)
			{
				this.typeHierarchy = new com.weldelia.ee.config.TypeHierarchyEE(this);
			}
			return this.typeHierarchy;
		}

		/// <summary>
		/// Returns the stored array itself, so writes through it change the limits this
		/// configuration reports.
		/// </summary>
		public int[] getOccurrenceLimits()
		{
			return this.occurrenceLimits;
		}

		/// <summary>
		/// Synchronizes on the current superSchema object. The schema is read when the expected
		/// namespace has status 1, or has status 3 and multiple schema imports are enabled. In
		/// every other case, including stub status 2 and sealed status 4, the expected namespace is
		/// returned without reading anything.
		/// </summary>
		public override string readSchema(net.sf.saxon.@event.PipelineConfiguration pipe, string baseURI, string schemaLocation, string expected)
		{
			lock (this.superSchema)
			{
				int status = this.getNamespaceStatus(expected);
				if (status == 1 || status == 3 && ((java.lang.Boolean)this.getConfigurationProperty(net.sf.saxon.lib.Feature.MULTIPLE_SCHEMA_IMPORTS)).booleanValue())
				{
					com.weldelia.ee.schema.SchemaCompiler compiler = this.newSchemaCompiler();
					if (pipe.getErrorReporter() != null)
					{
						compiler.setErrorReporter(pipe.getErrorReporter());
					}
					return compiler.readSchema(pipe, baseURI, schemaLocation, expected);
				}
				return expected;
			}
		}

		public override void readMultipleSchemas(net.sf.saxon.@event.PipelineConfiguration pipe, string baseURI, java.util.Collection schemaLocations, string expected)
		{
			this.newSchemaCompiler().readMultipleSchemas(pipe, baseURI, schemaLocations, expected);
		}

		public override string readInlineSchema(net.sf.saxon.om.NodeInfo root, string expected, net.sf.saxon.lib.ErrorReporter errorReporter)
		{
			return this.newSchemaCompiler().readInlineSchema(root, expected, errorReporter);
		}

		/// <summary>
		/// Marks a namespace with status 2 after the schema license check. isSchemaAvailable then
		/// reports true although no components are added.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void addSurrogateSchema(string @namespace)
		{
			this.checkLicensedFeature(1, "schema processing", -1);
			this.setNamespaceStatus(@namespace, 2);
		}

		/// <summary>
		/// Returns at once when the namespace already has any status other than 1. The xml and xsi
		/// helpers recheck under a lock; the functions namespace loads an internal schema resource
		/// through addSchemaSource; any other namespace throws with the namespace as the message.
		/// </summary>
		public override void addSchemaForBuiltInNamespace(string @namespace)
		{
			if (this.getNamespaceStatus(@namespace) != 1)
			{
				return;
			}
			switch (@namespace)
			{
			case "http://www.w3.org/XML/1998/namespace":
				this.addSchemaForXmlNamespace();
				break;
			case "http://www.w3.org/2001/XMLSchema-instance":
				this.addSchemaForXsiNamespace();
				break;
			case "http://www.w3.org/2005/xpath-functions":
			{
				org.xml.sax.InputSource input = net.sf.saxon.lib.StandardEntityResolver.fetch("xpath-functions.scm", this);
				if ((object)input == null)
				{
					throw new java.lang.IllegalStateException("Failed to read internal copy of xpath-functions.scm");
				}
				try
				{
					this.addSchemaSource(new javax.xml.transform.stream.StreamSource(input.getByteStream()), base.makeErrorReporter());
				}
				catch (net.sf.saxon.type.SchemaException)
				{
					throw new java.lang.IllegalStateException("Failed to load internal copy of xpath-functions.scm");
				}
				break;
			}
			default:
				throw new java.lang.IllegalArgumentException(@namespace);
			}
		}

		/// <summary>
		/// Any status other than 1 counts as available, so stubbed and sealed namespaces report
		/// true.
		/// </summary>
		public override bool isSchemaAvailable(string targetNamespace)
		{
			return this.getNamespaceStatus(targetNamespace) != 1;
		}

		/// <summary>
		/// Only forgets the namespace status; components already merged into superSchema stay
		/// there, and the namespace can be read again later.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void removeSchema(string @namespace)
		{
			this.namespaceStatus.remove(@namespace);
		}

		/// <summary>
		/// HashMap.keySet returns a live view, so later status changes show through it; after
		/// clearSchemaCache replaces the map, a view obtained earlier still reflects the old map.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override java.util.Set getImportedNamespaces()
		{
			return this.namespaceStatus.keySet();
		}

		/// <summary>
		/// The anonymous-type namespace is never sealed, so anonymous union types from
		/// makeUserUnionType can still be added after sealing.
		/// </summary>
		public override void sealNamespace(string @namespace)
		{
			if (!java.lang.String.instancehelper_equals(@namespace, (object)"http://ns.weldelia.com/anonymous-type"))
			{
				this.setNamespaceStatus(@namespace, 4);
			}
		}

		public bool isSealedNamespace(string @namespace)
		{
			return this.getNamespaceStatus(@namespace) == 4;
		}

		public override java.util.Collection getDeclaredSchemaParameters()
		{
			return this.getSuperSchema().getGlobalParams();
		}

		/// <summary>
		/// User-defined types keep their own extension list; for any other type, superSchema is
		/// asked for extensions of the built-in type by fingerprint.
		/// </summary>
		public override java.util.Iterator getExtensionsOfType(net.sf.saxon.type.SchemaType type)
		{
			if (type is com.weldelia.ee.schema.UserDefinedType)
			{
				return ((com.weldelia.ee.schema.UserDefinedType)(object)type).getExtensionTypes().iterator();
			}
			return this.getSuperSchema().getExtensionsOfBuiltInType(type.getFingerprint()).iterator();
		}

		public override void exportComponents(net.sf.saxon.@event.Receiver @out)
		{
			com.weldelia.ee.schema.SchemaModelSerializer serializer = new com.weldelia.ee.schema.SchemaModelSerializer(this, @out);
			serializer.serialize();
		}

		/// <summary>
		/// Drops all merged components and all namespace statuses by replacing both objects rather
		/// than clearing them, so every namespace returns to status 1.
		/// </summary>
		public override void clearSchemaCache()
		{
			this.superSchema = new com.weldelia.ee.schema.PreparedSchema(this);
			this.namespaceStatus = new java.util.HashMap();
		}

		/// <summary>
		/// Returns an arity-1 function item whose calls are routed to getSchemaComponents through
		/// SchemaFunctionCallable.
		/// </summary>
		public override net.sf.saxon.om.Function getSchemaAsFunctionItem()
		{
			net.sf.saxon.expr.Callable callable = new EnterpriseConfiguration.SchemaFunctionCallable(this);
			return new net.sf.saxon.functions.CallableFunction(1, callable, net.sf.saxon.type.SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}

		/// <summary>
		/// "type definition" is resolved through getSchemaType, so built-in XSD types are found as
		/// well. The other kinds are matched against the exact strings in the case labels. A
		/// missing component gives null, and an unmatched kind throws an XPathException.
		/// </summary>
		public override net.sf.saxon.om.Function getSchemaComponentAsFunctionItem(string kind, net.sf.saxon.value.QNameValue name)
		{
			if (java.lang.String.instancehelper_equals(kind, (object)"type definition"))
			{
				net.sf.saxon.type.SchemaType type = this.getSchemaType(name.getStructuredQName());
				return type != null ? type.getComponentAsFunction() : null;
			}
			net.sf.saxon.om.StructuredQName qName = name.getStructuredQName();
			switch (kind)
			{
			case "attribute declaration":
			{
				com.weldelia.ee.schema.AttributeDecl attributeDecl = (com.weldelia.ee.schema.AttributeDecl)(object)this.getAttributeDeclaration(qName);
				return (object)attributeDecl != null ? attributeDecl.getComponentAsFunction() : null;
			}
			case "element declaration":
			{
				com.weldelia.ee.schema.ElementDecl elementDecl = (com.weldelia.ee.schema.ElementDecl)(object)this.getElementDeclaration(qName);
				return (object)elementDecl != null ? elementDecl.getComponentAsFunction() : null;
			}
			case "attribute group definition":
			{
				com.weldelia.ee.schema.AttributeGroupDecl attributeGroup = this.getSuperSchema().getAttributeGroup(qName);
				return (object)attributeGroup != null ? attributeGroup.getComponentAsFunction() : null;
			}
			case "model group definition":
			{
				com.weldelia.ee.schema.ModelGroupDefinition modelGroup = this.getSuperSchema().getGroup(qName);
				return (object)modelGroup != null ? modelGroup.getComponentAsFunction() : null;
			}
			case "notation declarations":
			{
				com.weldelia.ee.schema.Notation notation = this.getSuperSchema().getNotation(qName);
				return (object)notation != null ? notation.getComponentAsFunction() : null;
			}
			case "identity-constraint definitions":
			{
				com.weldelia.ee.schema.IdentityConstraint constraint = this.getSuperSchema().getIdentityConstraint(qName);
				return (object)constraint != null ? constraint.getComponentAsFunction() : null;
			}
			default:
				throw new net.sf.saxon.trans.XPathException(new java.lang.StringBuilder().append("Unknown component kind ").append(kind).toString());
			}
		}

		public override net.sf.saxon.type.SchemaDeclaration getElementDeclaration(int fingerprint)
		{
			return this.superSchema.getElementDecl(fingerprint);
		}

		public override net.sf.saxon.type.SchemaDeclaration getAttributeDeclaration(int fingerprint)
		{
			return this.superSchema.getAttributeDecl(fingerprint);
		}

		/// <summary>
		/// Notation names are looked up with an empty prefix, since StructuredQName identity
		/// depends on URI and local part.
		/// </summary>
		public override bool isDeclaredNotation(string uri, string local)
		{
			return (object)this.superSchema.getNotation(new net.sf.saxon.om.StructuredQName("", uri, local)) != null;
		}

		/// <summary>
		/// A simple-type check reports failure by returning a message, which is thrown as a
		/// SchemaException. For complex types no result is examined here, so any failure has to
		/// come from checkTypeDerivation itself.
		/// </summary>
		public override void checkTypeDerivationIsOK(net.sf.saxon.type.SchemaType derived, net.sf.saxon.type.SchemaType @base, int block)
		{
			if (derived.isSimpleType())
			{
				string message = com.weldelia.ee.schema.UserSimpleType.isTypeDerivationOK((net.sf.saxon.type.SimpleType)(object)derived, @base, block);
				if (message != null)
				{
					throw new net.sf.saxon.type.SchemaException(message);
				}
			}
			else
			{
				com.weldelia.ee.schema.UserComplexType.checkTypeDerivation((net.sf.saxon.type.ComplexType)(object)derived, @base, block);
			}
		}

		/// <summary>
		/// Deliberate no-op override; nothing is prepared for reporting in this configuration.
		/// </summary>
		public override void prepareValidationReporting(net.sf.saxon.expr.XPathContext context, net.sf.saxon.lib.ParseOptions options)
		{
		}

		/// <summary>
		/// Builds a receiver chain for document validation. For modes 1 and 2, or when a top-level
		/// type is given, events flow from DocumentValidator through PathMaintainer,
		/// AttributeInheritor, XSIAttributeHandler, ValidationStack, the optional assertion builder
		/// and a tee that feeds both the IdValidator path to the receiver and the
		/// ConstraintChecker. Mode 4 returns a SkipValidator, and every other case returns the
		/// receiver unchanged.
		/// </summary>
		public override net.sf.saxon.@event.Receiver getDocumentValidator(net.sf.saxon.@event.Receiver receiver, string systemId, net.sf.saxon.lib.ParseOptions validationOptions, net.sf.saxon.s9api.Location initiatingLocation)
		{
			int validationMode = validationOptions.getSchemaValidationMode();
			net.sf.saxon.om.SpaceStrippingRule stripRule = validationOptions.getSpaceStrippingRule();
			net.sf.saxon.type.SchemaType topLevelType = validationOptions.getTopLevelType();
			net.sf.saxon.om.StructuredQName topLevelElement = validationOptions.getTopLevelElement();
			net.sf.saxon.type.ValidationParams validationParams = validationOptions.getValidationParams();
			net.sf.saxon.@event.PipelineConfiguration pipe = receiver.getPipelineConfiguration();
			com.weldelia.ee.validate.ValidationContext context;
			if (validationMode == 1 || validationMode == 2 || topLevelType != null)
			{
				// The chain is built backwards from the final receiver, so each new component
				// wraps the one created before it.
				net.sf.saxon.@event.Receiver next = receiver;
				if (stripRule == null)
				{
					stripRule = base.getParseOptions().getSpaceStrippingRule();
				}
				// A stripper is added only when the rule, after falling back to the configuration
				// default, is the ignorable-whitespace rule instance; any other rule adds nothing
				// here.
				if ((object)stripRule == (object)net.sf.saxon.om.IgnorableSpaceStrippingRule.getInstance())
				{
					next = stripRule.makeStripper(next);
				}
				context = new com.weldelia.ee.validate.ValidationContext(base.getConversionRules());
				context.setInitiatingLocation(initiatingLocation);
				context.setErrorLimit(validationOptions.getValidationErrorLimit());
				// Validation needs a controller. When the pipeline has none, a new schema-aware
				// controller is created and kept on the pipeline for later stages.
				if ((object)pipe.getController() == null)
				{
					pipe.setController(new net.sf.saxon.Controller((net.sf.saxon.Configuration)this));
					pipe.getController().getExecutable().setSchemaAware(true);
				}
				context.setController(pipe.getController());
				context.setValidationParams(validationParams);
				if (validationOptions.isCheckEntityReferences())
				{
					com.weldelia.ee.validate.EntityValidator entityValidator = new com.weldelia.ee.validate.EntityValidator(next);
					entityValidator.setValidationContext(context);
					next = entityValidator;
				}
				// Must run after setController, because the fallback in allocateInvalidityHandler
				// reads the controller from the context.
				this.allocateInvalidityHandler(validationOptions, context);
				com.weldelia.ee.validate.IdValidator idValidator = new com.weldelia.ee.validate.IdValidator(next);
				idValidator.setValidationContext(context);
				com.weldelia.ee.validate.ConstraintChecker constraintChecker = new com.weldelia.ee.validate.ConstraintChecker(pipe);
				constraintChecker.setValidationContext(context);
				net.sf.saxon.@event.TeeOutputter tee = new net.sf.saxon.@event.TeeOutputter(idValidator, constraintChecker);
				net.sf.saxon.@event.Receiver out_ = this.allocateAssertionTreeBuilder(tee, pipe, context);
				com.weldelia.ee.validate.ValidationStack stack = new com.weldelia.ee.validate.ValidationStack(out_, validationMode, topLevelType);
				stack.setPipelineConfiguration(pipe);
				stack.setValidationContext(context);
				context.setConstraintChecker(constraintChecker);
				if ((object)topLevelElement != null)
				{
					stack.setTopLevelElement(new net.sf.saxon.om.FingerprintedQName(topLevelElement.getPrefix(), topLevelElement.getURI(), topLevelElement.getLocalPart()));
				}
				net.sf.saxon.s9api.HostLanguage hostLanguage = pipe.getHostLanguage();
				// Picks the error code reported for validation failures from the host language and
				// mode. XSD 1.1 clears the code, and any other language leaves the context
				// default.
				if ((object)hostLanguage == (object)net.sf.saxon.s9api.HostLanguage.XSLT)
				{
					if (topLevelType != null)
					{
						context.setErrorCode("XTTE1540");
					}
					else if (validationMode == 1)
					{
						context.setErrorCode("XTTE1510");
					}
					else
					{
						context.setErrorCode("XTTE1515");
					}
				}
				else if ((object)hostLanguage == (object)net.sf.saxon.s9api.HostLanguage.XQUERY)
				{
					context.setErrorCode("XQDY0027");
				}
				else if ((object)hostLanguage == (object)net.sf.saxon.s9api.HostLanguage.XSD11)
				{
					context.setErrorCode(null);
				}
				com.weldelia.ee.validate.XSIAttributeHandler xsiHandler = new com.weldelia.ee.validate.XSIAttributeHandler(stack);
				xsiHandler.setSystemId(systemId);
				com.weldelia.ee.validate.AttributeInheritor inheritor = new com.weldelia.ee.validate.AttributeInheritor(xsiHandler);
				context.setAttributeInheritor(inheritor);
				xsiHandler.setValidationContext(context);
				net.sf.saxon.@event.PathMaintainer pathMaintainer = new net.sf.saxon.@event.PathMaintainer(inheritor);
				// The path maintainer and location copier are published on the pipeline by class
				// name; the location copier is registered only and is not part of the returned
				// chain.
				pipe.setComponent(ikvm.@internal.ClassLiteral<net.sf.saxon.@event.PathMaintainer>.Value.getName(), pathMaintainer);
				net.sf.saxon.@event.DocumentValidator documentValidator = new net.sf.saxon.@event.DocumentValidator(pathMaintainer, (object)hostLanguage != (object)net.sf.saxon.s9api.HostLanguage.XSLT ? "XQDY0061" : "XTTE1550");
				net.sf.saxon.@event.LocationCopier locationCopier = new net.sf.saxon.@event.LocationCopier(true);
				pipe.setComponent(ikvm.@internal.ClassLiteral<net.sf.saxon.@event.CopyInformee>.Value.getName(), locationCopier);
				// Validation is started on the context before the head receiver is returned, so
				// events can be sent to it straight away.
				context.startValidation(systemId);
				return documentValidator;
			}
			if (validationMode == 4)
			{
				com.weldelia.ee.validate.SkipValidator skipValidator = new com.weldelia.ee.validate.SkipValidator(receiver);
				context = new com.weldelia.ee.validate.ValidationContext(base.getConversionRules());
				skipValidator.setValidationContext(context);
				skipValidator.setSystemId(systemId);
				return skipValidator;
			}
			return receiver;
		}

		/// <summary>
		/// Builds a validator for a single element. Mode 4 adds a SkipValidator only when the
		/// receiver uses type annotations. Mode 8 validates against the top-level type, mode 3
		/// leaves the stack without an initial validator, and any other mode requires an element
		/// name and uses its declaration.
		/// </summary>
		public override net.sf.saxon.@event.Receiver getElementValidator(net.sf.saxon.@event.Receiver receiver, net.sf.saxon.lib.ParseOptions options, net.sf.saxon.s9api.Location location)
		{
			int validationMode = options.getSchemaValidationMode();
			net.sf.saxon.type.SchemaType topLevelType = options.getTopLevelType();
			net.sf.saxon.om.StructuredQName topLevelElement = options.getTopLevelElement();
			if (validationMode == 4)
			{
				if (receiver.usesTypeAnnotations())
				{
					return new com.weldelia.ee.validate.SkipValidator(receiver);
				}
				return receiver;
			}
			net.sf.saxon.@event.Receiver next = receiver;
			net.sf.saxon.@event.PipelineConfiguration pipe = receiver.getPipelineConfiguration();
			// Recovery from validation errors is turned on when validation warnings are configured
			// or the options ask to continue after errors.
			pipe.setRecoverFromValidationErrors(base.isValidationWarnings() || options.isContinueAfterValidationErrors());
			com.weldelia.ee.validate.ValidationContext context = new com.weldelia.ee.validate.ValidationContext(base.getConversionRules());
			context.setErrorLimit(options.getValidationErrorLimit());
			context.setController(pipe.getController());
			context.setValidationParams(options.getValidationParams());
			context.setInitiatingLocation(location);
			this.allocateInvalidityHandler(options, context);
			com.weldelia.ee.validate.ConstraintChecker constraintChecker = new com.weldelia.ee.validate.ConstraintChecker(pipe);
			constraintChecker.setValidationContext(context);
			// Unlike getDocumentValidator, no IdValidator or entity validator is added; the tee
			// sends events straight to the receiver and to the constraint checker.
			net.sf.saxon.@event.TeeOutputter tee = new net.sf.saxon.@event.TeeOutputter(next, constraintChecker);
			context.setConstraintChecker(constraintChecker);
			next = this.allocateAssertionTreeBuilder(tee, pipe, context);
			com.weldelia.ee.validate.ContentValidator validator = null;
			if (validationMode == 8)
			{
				// Validator construction reports problems in this list instead of throwing, and
				// the first recorded failure is thrown as an exception.
				java.util.ArrayList failures = new java.util.ArrayList(1);
				validator = com.weldelia.ee.validate.ContentValidator.makeValidatorForType(null, topLevelType, pipe, next, failures);
				if (!((java.util.List)failures).isEmpty())
				{
					throw ((net.sf.saxon.type.ValidationFailure)((java.util.List)failures).get(0)).makeException();
				}
				if (!assertionsDisabled && (object)validator == null)
				{
					throw new java.lang.AssertionError();
				}
				validator.setContainingElement(options.getTopLevelElement(), location);
				validator.setValidationContext(context);
			}
			else if (validationMode != 3)
			{
				if ((object)topLevelElement == null)
				{
					throw new java.lang.IllegalArgumentException("When validating an element, either a type or an element name must be supplied");
				}
				com.weldelia.ee.schema.ElementDecl elementDecl = (com.weldelia.ee.schema.ElementDecl)(object)this.getElementDeclaration(topLevelElement);
				// When the declaration has type alternatives, no initial validator is built here
				// and the stack is left to choose one.
				if ((object)elementDecl == null || !elementDecl.hasTypeAlternatives())
				{
					java.util.ArrayList failures = new java.util.ArrayList(1);
					validator = com.weldelia.ee.validate.ContentValidator.makeValidator(elementDecl, topLevelElement, location, context, topLevelType, validationMode, pipe, next, failures);
					if (!((java.util.List)failures).isEmpty())
					{
						throw ((net.sf.saxon.type.ValidationFailure)((java.util.List)failures).get(0)).makeException();
					}
				}
			}
			// The stack is created with mode 1 and no type; the chosen content validator, if any,
			// is attached later through setInitialValidator.
			com.weldelia.ee.validate.ValidationStack stack = new com.weldelia.ee.validate.ValidationStack(next, 1, null);
			stack.setValidationContext(context);
			stack.setPipelineConfiguration(pipe);
			net.sf.saxon.s9api.HostLanguage hostLanguage = pipe.getHostLanguage();
			if ((object)hostLanguage == (object)net.sf.saxon.s9api.HostLanguage.XSLT)
			{
				if (validationMode == 8)
				{
					context.setErrorCode("XTTE1540");
				}
				else if (validationMode == 1)
				{
					context.setErrorCode("XTTE1510");
				}
				else
				{
					context.setErrorCode("XTTE1515");
				}
			}
			else if ((object)hostLanguage == (object)net.sf.saxon.s9api.HostLanguage.XQUERY)
			{
				context.setErrorCode("XQDY0027");
			}
			else if ((object)hostLanguage == (object)net.sf.saxon.s9api.HostLanguage.XSD11)
			{
				context.setErrorCode(null);
			}
			if ((object)validator != null)
			{
				stack.setInitialValidator(validator);
			}
			com.weldelia.ee.validate.XSIAttributeHandler xsiHandler = new com.weldelia.ee.validate.XSIAttributeHandler(stack);
			com.weldelia.ee.validate.AttributeInheritor inheritor = new com.weldelia.ee.validate.AttributeInheritor(xsiHandler);
			context.setAttributeInheritor(inheritor);
			xsiHandler.setValidationContext(context);
			// location must be non-null here, because its system id starts validation.
			context.startValidation(location.getSystemId());
			return inheritor;
		}

		/// <summary>
		/// Without a license, every attribute is returned as xs:string without validation. An
		/// undeclared attribute throws XTTE1512 in mode 1 and is otherwise also typed xs:string.
		/// </summary>
		public override net.sf.saxon.type.SimpleType validateAttribute(net.sf.saxon.om.StructuredQName nodeName, java.lang.CharSequence value, int validation)
		{
			if (base.isLicenseNotFound())
			{
				return net.sf.saxon.type.BuiltInAtomicType.STRING;
			}
			com.weldelia.ee.schema.AttributeDecl attributeDecl = (com.weldelia.ee.schema.AttributeDecl)(object)this.getAttributeDeclaration(nodeName);
			if ((object)attributeDecl == null)
			{
				if (validation == 1)
				{
					net.sf.saxon.type.ValidationFailure missing = new net.sf.saxon.type.ValidationFailure(new java.lang.StringBuilder().append("No global attribute declaration found for attribute ").append(nodeName.getDisplayName()).toString());
					missing.setErrorCode("XTTE1512");
					throw missing.makeException();
				}
				return net.sf.saxon.type.BuiltInAtomicType.STRING;
			}
			net.sf.saxon.type.SimpleType type = attributeDecl.getSimpleType();
			net.sf.saxon.type.ValidationFailure failure;
			// A parentless attribute has no in-scope namespaces, so namespace-sensitive types are
			// rejected before content validation, which then uses a dummy namespace resolver.
			if (type.isNamespaceSensitive())
			{
				failure = new net.sf.saxon.type.ValidationFailure("Cannot create a parentless attribute whose type is namespace-sensitive (such as xs:QName)");
				failure.setSchemaType(type);
				failure.setErrorCode("XTTE1545");
				throw failure.makeException();
			}
			failure = type.validateContent(value, net.sf.saxon.expr.instruct.DummyNamespaceResolver.getInstance(), base.getConversionRules());
			if ((object)failure != null)
			{
				failure.setSchemaType(type);
				// The error code depends on mode: XTTE1510 for mode 1, XTTE1515 for any other.
				failure.setErrorCode(validation != 1 ? "XTTE1515" : "XTTE1510");
				throw failure.makeException();
			}
			return type;
		}

		public override net.sf.saxon.@event.Receiver getAnnotationStripper(net.sf.saxon.@event.Receiver destination)
		{
			return new com.weldelia.ee.validate.SkipValidator(destination);
		}

		/// <summary>
		/// Update syntax needs license bit 4. For "XQ", versions 31, 30 and 10 are accepted; the
		/// parser extension is the update-capable one with bit 4, the PE one with bit 8, and none
		/// otherwise. Any other language uses the base parser, which for versions 30 and above also
		/// gets a quick-path accelerator.
		/// </summary>
		public override net.sf.saxon.expr.parser.XPathParser newExpressionParser(string language, bool updating, int languageVersion)
		{
			if (updating && !((ProfessionalConfiguration)this).isLicensedFeature(4))
			{
				throw new java.lang.IllegalArgumentException("XQuery Update requires a Saxon-EE license");
			}
			if (java.lang.String.instancehelper_equals("XQ", (object)language))
			{
				if (languageVersion == 31 || languageVersion == 30 || languageVersion == 10)
				{
					net.sf.saxon.query.XQueryParser parser = new net.sf.saxon.query.XQueryParser();
					if (((ProfessionalConfiguration)this).isLicensedFeature(4))
					{
						parser.setParserExtension(new com.weldelia.ee.update.XQueryParserExtensionEE(updating));
					}
					else if (((ProfessionalConfiguration)this).isLicensedFeature(8))
					{
						parser.setParserExtension(new com.weldelia.expr.XQueryParserExtensionPE());
					}
					return parser;
				}
				throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Unknown XQuery version ").append(languageVersion).toString());
			}
			net.sf.saxon.expr.parser.XPathParser xpathParser = base.newExpressionParser(language, updating, languageVersion);
			if (languageVersion >= 30)
			{
				xpathParser.setAccelerator(new com.weldelia.ee.optim.QuickXPathParser());
			}
			return xpathParser;
		}

		/// <summary>
		/// Requires license bit 2. Target "JS" writes JSON through a JSON emitter with target
		/// version 2; any other target writes to the stream with version 1. In C#, string ==
		/// compares values, so "JS" matches any equal string.
		/// </summary>
		public override net.sf.saxon.trace.ExpressionPresenter newExpressionExporter(string target, java.io.OutputStream destination, net.sf.saxon.style.StylesheetPackage rootPackage)
		{
			if (!((ProfessionalConfiguration)this).isLicensedFeature(2))
			{
				throw new net.sf.saxon.trans.XPathException("Stylesheet export requires a Saxon-EE license");
			}
			net.sf.saxon.trace.ExpressionPresenter presenter = new net.sf.saxon.trace.ExpressionPresenter();
			net.sf.saxon.trace.ExpressionPresenter.ExportOptions exportOptions = new net.sf.saxon.trace.ExpressionPresenter.ExportOptions();
			exportOptions.rootPackage = rootPackage;
			presenter.setOptions(exportOptions);
			if (target == "JS")
			{
				exportOptions.target = "JS";
				exportOptions.targetVersion = 2;
				net.sf.saxon.@event.PipelineConfiguration pipe = this.makePipelineConfiguration();
				net.sf.saxon.serialize.JSONEmitter emitter = new net.sf.saxon.serialize.JSONEmitter(pipe, new javax.xml.transform.stream.StreamResult(destination), new java.util.Properties());
				presenter.init((net.sf.saxon.Configuration)this, (net.sf.saxon.@event.Receiver)new com.weldelia.ee.trans.ExpressionPresenterToJson(emitter, pipe), true);
			}
			else
			{
				exportOptions.target = target;
				exportOptions.targetVersion = 1;
				presenter.init((net.sf.saxon.Configuration)this, new javax.xml.transform.stream.StreamResult(destination), true);
			}
			return presenter;
		}

		public override net.sf.saxon.expr.PendingUpdateList newPendingUpdateList()
		{
			return new com.weldelia.ee.update.PendingUpdateListImpl(this);
		}

		/// <summary>
		/// Each call creates a new standard resolver around the given URI resolver; it is not
		/// stored in schemaURIResolver.
		/// </summary>
		public override net.sf.saxon.lib.SchemaURIResolver makeSchemaURIResolver(javax.xml.transform.URIResolver resolver)
		{
			com.weldelia.ee.config.StandardSchemaResolver schemaResolver = new com.weldelia.ee.config.StandardSchemaResolver(this);
			schemaResolver.setURIResolver(resolver);
			return schemaResolver;
		}

		/// <summary>
		/// Projection is offered only for enterprise query expressions whose path map has a
		/// context-document root with no unknown dependencies. A null result means the document is
		/// built without projection.
		/// </summary>
		public override net.sf.saxon.@event.FilterFactory makeDocumentProjector(net.sf.saxon.query.XQueryExpression exp)
		{
			if (exp is com.weldelia.ee.optim.XQueryExpressionEE)
			{
				net.sf.saxon.expr.parser.PathMap pathMap = ((com.weldelia.ee.optim.XQueryExpressionEE)(object)exp).getPathMap();
				net.sf.saxon.expr.parser.PathMap.PathMapRoot root = pathMap.getContextDocumentRoot();
				if ((object)root != null && !root.hasUnknownDependencies())
				{
					return this.makeDocumentProjector(root);
				}
			}
			return null;
		}

		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, multithreaded alone selects the multithreaded
		/// tracker. Otherwise all three of these must hold: multithreading allowed, a secondary
		/// result created, and license bit 2.
		/// </summary>
		public override java.util.function.Function getFocusTrackerFactory(net.sf.saxon.expr.instruct.Executable exec, bool multithreaded)
		{
			if (multithreaded || base.getBooleanProperty(net.sf.saxon.lib.Feature.ALLOW_MULTITHREADING) && exec.createsSecondaryResult() && ((ProfessionalConfiguration)this).isLicensedFeature(2))
			{
				return new EnterpriseConfiguration.MultithreadedFocusTrackerFactory();
			}
			return new EnterpriseConfiguration.FocusTrackerFactory();
		}

		/// <summary>
		/// Requires license bit 2. The controller's executable must be a PreparedStylesheet, or the
		/// cast fails. Accumulators come from the mode when it is a ModeEE with a set, and
		/// otherwise form an empty set.
		/// </summary>
		public override net.sf.saxon.@event.Receiver makeStreamingTransformer(net.sf.saxon.trans.Mode mode, net.sf.saxon.expr.instruct.ParameterSet ordinaryParams, net.sf.saxon.expr.instruct.ParameterSet tunnelParams, net.sf.saxon.@event.Outputter @out, net.sf.saxon.expr.XPathContext context)
		{
			this.checkLicensedFeature(2, "streaming", -1);
			net.sf.saxon.@event.PipelineConfiguration pipe = context.getController().makePipelineConfiguration();
			com.weldelia.ee.stream.AccumulatorRegistryEE registry = (com.weldelia.ee.stream.AccumulatorRegistryEE)(object)((net.sf.saxon.PreparedStylesheet)(object)context.getController().getExecutable()).getTopLevelPackage().getAccumulatorRegistry();
			java.util.Set accumulators = null;
			if (mode is com.weldelia.ee.trans.ModeEE)
			{
				java.util.Set modeAccumulators = ((com.weldelia.ee.trans.ModeEE)(object)mode).getAccumulators();
				if ((object)modeAccumulators != null)
				{
					accumulators = modeAccumulators;
				}
			}
			if ((object)accumulators == null)
			{
				accumulators = java.util.Collections.emptySet();
			}
			com.weldelia.ee.stream.watch.WatchManager watchManager = new com.weldelia.ee.stream.watch.WatchManager(pipe);
			watchManager.setXPathContext(context);
			watchManager.setOutputter(@out);
			if ((object)registry != null)
			{
				com.weldelia.ee.stream.AccumulatorRegistryEE.registerSelectedAccumulators(watchManager, accumulators);
			}
			com.weldelia.ee.stream.feed.DecomposingFeed feed = new com.weldelia.ee.stream.feed.DecomposingFeed(@out, context);
			com.weldelia.ee.stream.watch.ApplyTemplatesAction action = new com.weldelia.ee.stream.watch.ApplyTemplatesAction(null, feed, context);
			action.setMode(mode.getDeclaringComponent());
			action.setWatchManager(watchManager);
			action.setActualParams(ordinaryParams);
			action.setTunnelParams(tunnelParams);
			// A single root-level watch matches every element and applies templates in the
			// declaring mode, sending results through the decomposing feed; ContentDetector is the
			// receiver handed back to the caller.
			com.weldelia.ee.stream.watch.Trigger trigger = new com.weldelia.ee.stream.watch.Trigger(new net.sf.saxon.pattern.NodeTestPattern(net.sf.saxon.pattern.NodeKindTest.ELEMENT), action, context);
			watchManager.addWatch(trigger, true);
			return new com.weldelia.ee.stream.ContentDetector(watchManager);
		}

		/// <summary>
		/// Streaming is used only when requested and license bit 2 is present. Under strict
		/// streamability the instruction is checked and its streamability data cleared, and with
		/// package data it is prepared for streaming before being returned.
		/// </summary>
		public override net.sf.saxon.expr.Expression makeStreamInstruction(net.sf.saxon.expr.Expression hrefExp, net.sf.saxon.expr.Expression body, bool streaming, net.sf.saxon.lib.ParseOptions options, net.sf.saxon.expr.PackageData packageData, net.sf.saxon.s9api.Location location, net.sf.saxon.expr.parser.RetainedStaticContext rsc)
		{
			if (streaming && ((ProfessionalConfiguration)this).isLicensedFeature(2))
			{
				com.weldelia.ee.stream.StreamInstr instruction = new com.weldelia.ee.stream.StreamInstr(hrefExp, body, options);
				instruction.setLocation(location);
				instruction.setRetainedStaticContext(rsc);
				if (base.getBooleanProperty(net.sf.saxon.lib.Feature.STRICT_STREAMABILITY))
				{
					java.util.ArrayList reasons = new java.util.ArrayList();
					instruction.checkStreamability(reasons, this.isStreamabilityEnabled(), true);
					net.sf.saxon.expr.parser.ExpressionTool.clearStreamabilityData(instruction);
				}
				if ((object)packageData != null)
				{
					return instruction.prepareForStreaming(packageData);
				}
				return instruction;
			}
			return base.makeStreamInstruction(hrefExp, body, streaming, options, packageData, location, rsc);
		}

		/// <summary>
		/// The cast succeeds only when makeContextItemStaticInfo takes its enterprise branch, that
		/// is with license bit 2 or 4. A body whose posture is not GROUNDED produces compile error
		/// XTSE3430, with each reason on its own line after "\n  *  ".
		/// </summary>
		public override void checkStrictStreamability(net.sf.saxon.style.XSLTemplate template, net.sf.saxon.expr.Expression body)
		{
			com.weldelia.ee.trans.ContextItemStaticInfoEE info = (com.weldelia.ee.trans.ContextItemStaticInfoEE)(object)this.makeContextItemStaticInfo(template.getMatch().getItemType(), false);
			info.setContextPostureStriding();
			java.util.ArrayList reasons = new java.util.ArrayList();
			com.weldelia.ee.stream.PostureAndSweep postureAndSweep = com.weldelia.ee.stream.Streamability.getStreamability(body, info, reasons);
			if ((object)postureAndSweep.getPosture() != (object)com.weldelia.ee.stream.Posture.GROUNDED)
			{
				java.lang.StringBuilder message = new java.lang.StringBuilder("Template rule is not guaranteed-streamable");
				java.util.Iterator iterator = ((java.util.List)reasons).iterator();
				while (iterator.hasNext())
				{
					string reason = (string)iterator.next();
					message.append("\n  *  ").append(reason);
				}
				template.compileError(message.toString(), "XTSE3430");
			}
			net.sf.saxon.expr.parser.ExpressionTool.clearStreamabilityData(body);
		}

		public override bool isStreamedNode(net.sf.saxon.om.NodeInfo node)
		{
			return node is com.weldelia.ee.stream.om.FleetingNode;
		}

		/// <summary>
		/// The stored options are always masked with the full enterprise set, so bits outside that
		/// set are never reported.
		/// </summary>
		public override net.sf.saxon.expr.parser.OptimizerOptions getOptimizerOptions()
		{
			return this.optimizerOptions.intersect(net.sf.saxon.expr.parser.OptimizerOptions.FULL_EE_OPTIMIZATION);
		}

		/// <summary>
		/// Without license bit 1 the base optimizer is used; otherwise a single enterprise
		/// optimizer is created on first call and reused, so options changed later do not reach it.
		/// </summary>
		public override net.sf.saxon.expr.parser.Optimizer obtainOptimizer()
		{
			if (!isLicensedFeature(1))
			{
				return base.obtainOptimizer();
			}
			if ((object)this.optimizer == null)
			{
				this.optimizer = new com.weldelia.ee.optim.OptimizerEE(this);
				this.optimizer.setOptimizerOptions(this.optimizerOptions.intersect(net.sf.saxon.expr.parser.OptimizerOptions.FULL_EE_OPTIMIZATION));
			}
			return this.optimizer;
		}

		/// <summary>
		/// Unlike the no-argument form, this builds a new optimizer on every call, using the given
		/// options masked to the enterprise set.
		/// </summary>
		public override net.sf.saxon.expr.parser.Optimizer obtainOptimizer(net.sf.saxon.expr.parser.OptimizerOptions options)
		{
			if (!isLicensedFeature(1))
			{
				return base.obtainOptimizer(options);
			}
			com.weldelia.ee.optim.OptimizerEE optimizerEE = new com.weldelia.ee.optim.OptimizerEE(this);
			optimizerEE.setOptimizerOptions(options.intersect(net.sf.saxon.expr.parser.OptimizerOptions.FULL_EE_OPTIMIZATION));
			return optimizerEE;
		}

		/// <summary>
		/// The byte-code flag must be on and the matching license bit present: bit 2 for XSLT, bit
		/// 4 for any other host language.
		/// </summary>
		public override bool isGenerateByteCode(net.sf.saxon.s9api.HostLanguage hostLanguage)
		{
			return base.getBooleanProperty(net.sf.saxon.lib.Feature.BYTE_CODE_EE) && isLicensedFeature((object)hostLanguage != (object)net.sf.saxon.s9api.HostLanguage.XSLT ? 4 : 2);
		}

		public override bool isDeferredByteCode(net.sf.saxon.s9api.HostLanguage hostLanguage)
		{
			// Deferred generation depends only on a positive threshold and the language's license
			// bit, not on the byte-code flag.
			return this.byteCodeThreshold > 0 && isLicensedFeature((object)hostLanguage != (object)net.sf.saxon.s9api.HostLanguage.XSLT ? 4 : 2);
		}

		public override bool isJITEnabled()
		{
			return this.optimizerOptions.isSet(1024) && isLicensedFeature(2);
		}

		public override net.sf.saxon.query.XQueryExpression makeXQueryExpression(net.sf.saxon.expr.Expression exp, net.sf.saxon.query.QueryModule mainModule, bool streaming)
		{
			com.weldelia.ee.optim.XQueryExpressionEE expression = new com.weldelia.ee.optim.XQueryExpressionEE(exp, mainModule, streaming);
			if (mainModule.getCodeInjector() != null)
			{
				mainModule.getCodeInjector().process(expression);
			}
			return expression;
		}

		/// <summary>
		/// With optimizer option 4096 set, compiled expressions are cached under host language,
		/// flags, "=" and pattern; language "XP", flags "i" and pattern "a+" give key "XPi=a+".
		/// </summary>
		public override net.sf.saxon.regex.RegularExpression compileRegularExpression(java.lang.CharSequence regex, string flags, string hostLanguage, java.util.List warnings)
		{
			if (this.optimizerOptions.isSet(4096))
			{
				this.regexAttempts++;
				net.sf.saxon.tree.util.FastStringBuffer keyBuffer = new net.sf.saxon.tree.util.FastStringBuffer(regex.length() + java.lang.String.instancehelper_length(flags) + java.lang.String.instancehelper_length(hostLanguage) + 1);
				keyBuffer.cat(hostLanguage).cat(flags).cat('=').cat(regex);
				string key = keyBuffer.toString();
				net.sf.saxon.regex.RegularExpression result = (net.sf.saxon.regex.RegularExpression)this.regexCache.get(key);
				if (result == null)
				{
					result = base.compileRegularExpression(regex, flags, hostLanguage, warnings);
					this.regexCache.put(key, result);
					// When the cache reaches exactly 1000 entries after fewer than 5000 attempts,
					// the hit rate is low: at least 1000 of those attempts were misses. The cache
					// is then cleared and option 4096 removed, so later calls bypass it.
					if (this.regexCache.size() == 1000 && this.regexAttempts < 5000L)
					{
						this.optimizerOptions = new net.sf.saxon.expr.parser.OptimizerOptions(this.optimizerOptions.getOptions() & ~4096);
						this.regexCache.clear();
					}
				}
				return result;
			}
			return base.compileRegularExpression(regex, flags, hostLanguage, warnings);
		}

		/// <summary>
		/// An active debugger forces the base slot manager; otherwise license bit 1 selects the
		/// enterprise version.
		/// </summary>
		public override net.sf.saxon.expr.instruct.SlotManager makeSlotManager()
		{
			if (base.getDebugger() != null)
			{
				return base.makeSlotManager();
			}
			if (isLicensedFeature(1))
			{
				return new com.weldelia.ee.config.SlotManagerEE();
			}
			return new net.sf.saxon.expr.instruct.SlotManager();
		}

		public int getResultDocumentThreadsLimit()
		{
			return this.resultDocumentThreadsLimit;
		}

		public com.weldelia.ee.config.MultithreadingFactory getMultithreadingFactory()
		{
			return this.multithreadingFactory;
		}

		public void setMultithreadingFactory(com.weldelia.ee.config.MultithreadingFactory factory)
		{
			this.multithreadingFactory = factory;
		}

		/// <summary>
		/// The factory's multithreaded iterator is used only with license bit 1 and multithreading
		/// allowed.
		/// </summary>
		public override net.sf.saxon.om.SequenceIterator getMultithreadedItemMappingIterator(net.sf.saxon.om.SequenceIterator @base, net.sf.saxon.expr.ItemMappingFunction action)
		{
			if (isLicensedFeature(1) && base.getBooleanProperty(net.sf.saxon.lib.Feature.ALLOW_MULTITHREADING))
			{
				return this.multithreadingFactory.makeMultithreadedItemMappingIterator(@base, action);
			}
			return base.getMultithreadedItemMappingIterator(@base, action);
		}

		/// <summary>
		/// For reference value 10000 the expression is evaluated eagerly into a searchable value;
		/// every other value goes to the base closure logic.
		/// </summary>
		public override net.sf.saxon.om.Sequence makeClosure(net.sf.saxon.expr.Expression expression, int @ref, net.sf.saxon.expr.XPathContext context)
		{
			if (@ref == 10000)
			{
				return com.weldelia.ee.optim.SearchableValue.makeSearchableValue(expression.iterate(context));
			}
			return base.makeClosure(expression, @ref, context);
		}

		public override net.sf.saxon.om.GroundedValue makeSequenceExtent(net.sf.saxon.expr.Expression expression, int @ref, net.sf.saxon.expr.XPathContext context)
		{
			if (@ref == 10000)
			{
				return com.weldelia.ee.optim.SearchableValue.makeSearchableValue(expression.iterate(context));
			}
			// Any other reference value materializes the iterator fully.
			return expression.iterate(context).materialize();
		}

		/// <summary>
		/// Binds three extension-element namespaces to factory class names. A registration failure
		/// is treated as a configuration defect and rethrown as IllegalStateException with the same
		/// message.
		/// </summary>
		public override void declareBuiltInExtensionElementNamespaces()
		{
			try
			{
				base.setExtensionElementNamespace("http://saxon.sf.net/", ikvm.@internal.ClassLiteral<com.weldelia.ee.trans.SaxonElementFactoryEE>.Value.getName());
				base.setExtensionElementNamespace("http://icl.com/saxon", ikvm.@internal.ClassLiteral<com.weldelia.xsltextn.style.Saxon6ElementFactory>.Value.getName());
				base.setExtensionElementNamespace("http://weldelia.com/ns/interactiveXSLT", ikvm.@internal.ClassLiteral<com.weldelia.ee.extfn.js.IXSLElementFactory>.Value.getName());
			}
			catch (net.sf.saxon.trans.XPathException ex)
			{
				throw new java.lang.IllegalStateException(java.lang.Throwable.instancehelper_getMessage(ex));
			}
		}

		public override net.sf.saxon.expr.parser.ContextItemStaticInfo getDefaultContextItemStaticInfo()
		{
			return com.weldelia.ee.trans.ContextItemStaticInfoEE.DEFAULT_CONTEXT_ITEM_METHODCALL;
		}

		/// <summary>
		/// License bit 2 selects ModeEE with the compiler info; without it ModePE is built from the
		/// name alone.
		/// </summary>
		public override net.sf.saxon.trans.SimpleMode makeMode(net.sf.saxon.om.StructuredQName modeName, net.sf.saxon.trans.CompilerInfo compilerInfo)
		{
			if (isLicensedFeature(2))
			{
				return new com.weldelia.ee.trans.ModeEE(modeName, compilerInfo);
			}
			return new com.weldelia.trans.ModePE(modeName);
		}

		/// <summary>
		/// Returns null when multithreading is not allowed, so callers must handle a missing thread
		/// manager.
		/// </summary>
		public override net.sf.saxon.expr.XPathContextMajor.ThreadManager makeThreadManager()
		{
			if (base.getBooleanProperty(net.sf.saxon.lib.Feature.ALLOW_MULTITHREADING))
			{
				return this.multithreadingFactory.makeThreadManager();
			}
			return null;
		}

		public override net.sf.saxon.trans.CompilerInfo makeCompilerInfo()
		{
			return base.makeCompilerInfo();
		}

		/// <summary>
		/// Lazy creation; it is not synchronized.
		/// </summary>
		public com.weldelia.ee.bytecode.ByteCodeMonitor obtainByteCodeMonitor()
		{
			if ((object)this.byteCodeMonitor == null)
			{
				this.byteCodeMonitor = new com.weldelia.ee.bytecode.ByteCodeMonitor();
			}
			return this.byteCodeMonitor;
		}

		/// <summary>
		/// Writes the monitor's report, or a placeholder element when no monitor exists. A file
		/// that cannot be opened is reported on standard error and not thrown.
		/// </summary>
		public override void createByteCodeReport(string fileName)
		{
			try
			{
				java.io.PrintWriter writer = new java.io.PrintWriter(new java.io.File(fileName));
				if ((object)this.byteCodeMonitor != null)
				{
					this.byteCodeMonitor.report(writer);
				}
				else
				{
					writer.println("<no-hot-spot-byte-code-generated/>");
				}
				writer.close();
			}
			catch (java.io.FileNotFoundException ex)
			{
				java.lang.System.err.println(new java.lang.StringBuilder().append("Unable to produce bytecode monitoring report: ").append(java.lang.Throwable.instancehelper_getMessage(ex)).toString());
			}
		}

		static EnterpriseConfiguration()
		{
			assertionsDisabled = !ikvm.@internal.ClassLiteral<EnterpriseConfiguration>.Value.desiredAssertionStatus();
		}

		/// <summary>
		/// Ignores the config argument of newStaticQueryContext and always builds an enterprise
		/// context bound to the configuration captured here.
		/// </summary>
		internal class EnterpriseStaticQueryContextFactory : net.sf.saxon.lib.StaticQueryContextFactory
		{
			internal EnterpriseConfiguration configuration;

			internal EnterpriseStaticQueryContextFactory(EnterpriseConfiguration configuration)
			{
				this.configuration = configuration;
			}

			public override net.sf.saxon.query.StaticQueryContext newStaticQueryContext(net.sf.saxon.Configuration config, bool copyFromDefault)
			{
				return new com.weldelia.ee.optim.StaticQueryContextEE(this.configuration, copyFromDefault);
			}
		}

		/// <summary>
		/// Adapts getSchemaComponents to the Callable interface; it keeps no state beyond the
		/// configuration.
		/// </summary>
		private sealed class SchemaFunctionCallable : net.sf.saxon.expr.Callable
		{
			private readonly EnterpriseConfiguration configuration;

			internal SchemaFunctionCallable(EnterpriseConfiguration configuration)
			{
				this.configuration = configuration;
			}

			public net.sf.saxon.om.Sequence call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] args)
			{
				return this.configuration.getSchemaComponents(context, args);
			}
		}

		/// <summary>
		/// Holds the path-map root so each filter request creates a new projector over it.
		/// </summary>
		private sealed class ProjectorFilterFactory : net.sf.saxon.@event.FilterFactory
		{
			private readonly net.sf.saxon.expr.parser.PathMap.PathMapRoot root;

			internal ProjectorFilterFactory(net.sf.saxon.expr.parser.PathMap.PathMapRoot root)
			{
				this.root = root;
			}

			public net.sf.saxon.@event.Receiver makeFilter(net.sf.saxon.@event.Receiver outstream)
			{
				return EnterpriseConfiguration.makeProjector(this.root, outstream);
			}
		}

		/// <summary>
		/// Wraps each iterator in a multithreaded focus-tracking iterator; compose and andThen use
		/// the interface's default method helpers.
		/// </summary>
		private sealed class MultithreadedFocusTrackerFactory : java.util.function.Function
		{
			internal MultithreadedFocusTrackerFactory()
			{
			}

			public object apply(object iterator)
			{
				return new com.weldelia.ee.optim.MultithreadedFocusTrackingIterator((net.sf.saxon.om.SequenceIterator)iterator);
			}

			public java.util.function.Function compose(java.util.function.Function before)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public java.util.function.Function andThen(java.util.function.Function after)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Same shape as the multithreaded factory, but wraps each iterator in the standard
		/// focus-tracking iterator.
		/// </summary>
		private sealed class FocusTrackerFactory : java.util.function.Function
		{
			internal FocusTrackerFactory()
			{
			}

			public object apply(object iterator)
			{
				return new net.sf.saxon.om.FocusTrackingIterator((net.sf.saxon.om.SequenceIterator)iterator);
			}

			public java.util.function.Function compose(java.util.function.Function before)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public java.util.function.Function andThen(java.util.function.Function after)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Reports the sequence length as the context's last position.
		/// </summary>
		private sealed class ContextLastPositionFinder : net.sf.saxon.expr.LastPositionFinder
		{
			private readonly net.sf.saxon.expr.XPathContext context;

			internal ContextLastPositionFinder(net.sf.saxon.expr.XPathContext context)
			{
				this.context = context;
			}

			public int getLength()
			{
				return this.context.getLast();
			}
		}

		/// <summary>
		/// Defers processResultDocument so it can be submitted as a task; call returns an Outcome
		/// and rethrows only failures that have no Java exception mapping.
		/// </summary>
		private sealed class ResultDocumentCallable : java.util.concurrent.Callable
		{
			private readonly net.sf.saxon.expr.instruct.ResultDocument instruction;

			private readonly net.sf.saxon.expr.Expression expression;

			private readonly net.sf.saxon.expr.XPathContextMajor context;

			internal ResultDocumentCallable(net.sf.saxon.expr.instruct.ResultDocument instruction, net.sf.saxon.expr.Expression expression, net.sf.saxon.expr.XPathContextMajor context)
			{
				this.instruction = instruction;
				this.expression = expression;
				this.context = context;
			}

			public object call()
			{
				return EnterpriseConfiguration.processResultDocument(this.instruction, this.expression, this.context);
			}
		}
	}
}
