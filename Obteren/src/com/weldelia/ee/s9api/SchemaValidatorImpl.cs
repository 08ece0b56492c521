using com.weldelia.config;
using com.weldelia.ee.trans;
using com.weldelia.ee.validate;
using java.lang;
using java.util;
using java.util.concurrent;
using javax.xml.transform;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.s9api.streams;
using net.sf.saxon.serialize;
using net.sf.saxon.type;

namespace com.weldelia.ee.s9api
{
	public class SchemaValidatorImpl : SchemaValidator
	{
		/// <summary>
		/// The action runs exactly once per ValidationTask, after validation, whether or not the
		/// document was valid.
		/// </summary>
		internal interface ValidationCompletionAction
		{
			void finish();
		}

		/// <summary>
		/// This validates one document on an executor thread. It reads lax, the parameters, the
		/// document element name and type, and the other settings from the validator when call()
		/// runs, not when the task is submitted, so changing them during validateMultiple affects
		/// tasks that have not started yet.
		/// </summary>
		internal class ValidationTask : Callable
		{
			private readonly SchemaValidatorImpl validator;

			private Source source;

			private ValidationCompletionAction action = null;

			private InvalidityHandler handler = null;

			public ValidationTask(SchemaValidatorImpl validator, Source src, InvalidityHandler ih, ValidationCompletionAction a)
			{
				this.validator = validator;
				source = src;
				handler = ih;
				action = a;
			}

			/// <summary>
			/// Validation failures come back inside the Outcome rather than being thrown, so an
			/// invalid document does not surface as an ExecutionException from Future.get(). The
			/// finally block runs the completion action whether validation succeeded or failed, so
			/// every document's report is ended and collected.
			/// </summary>
			public virtual Outcome call()
			{
				Configuration config = validator.processor.getUnderlyingConfiguration();
				try
				{
					Controller controller = new Controller(config);
					controller.getExecutable().setSchemaAware(true);
					PipelineConfiguration pipe = controller.makePipelineConfiguration();
					pipe.setUseXsiSchemaLocation(validator.useXsiSchemaLocation);
					pipe.setHostLanguage(HostLanguage.XSLT);
					ParseOptions options = new ParseOptions();
					options.setCheckEntityReferences(true);
					// The parameters are converted again for every document, so each task sees the
					// values held when it runs.
					options.setValidationParams(validator.convertParams(validator.suppliedParams, config.getDeclaredSchemaParameters()));
					options.setInvalidityHandler(handler);
					options.setCheckEntityReferences(true);
					options.setExpandAttributeDefaults(validator.expandAttributeDefaults);
					options.setSchemaValidationMode((validator.lax ? Validation.LAX : Validation.STRICT));
					// No whitespace is stripped from element content before validation.
					options.setSpaceStrippingRule(NoElementsSpaceStrippingRule.getInstance());
					options.setTopLevelType(validator.documentElementType);
					if (validator.documentElementName != null)
					{
						options.setTopLevelElement(new StructuredQName(validator.documentElementName.getPrefix(), validator.documentElementName.getNamespaceURI(), validator.documentElementName.getLocalName()));
					}
					// ValidationTask passes null serialization properties, whereas the
					// single-document path passes the configuration defaults.
					Receiver destReceiver = (validator.destination == null ? new Sink(pipe) : validator.destination.getReceiver(pipe, null));
					destReceiver.setPipelineConfiguration(pipe);
					Receiver tester = config.getDocumentValidator(destReceiver, source.getSystemId(), options, null);

					Sender.send(source, tester, options);
					return new Outcome(java.lang.Boolean.valueOf(true));
				}
				catch (net.sf.saxon.trans.XPathException ex)
				{
					return new Outcome(ex);
				}
				catch (SaxonApiException ex)
				{
					return new Outcome(ex);
				}
				finally
				{
					if (action != null)
					{
						action.finish();
					}
				}
			}

			/// <summary>
			/// The non-generic Callable entry point just forwards to the typed call().
			/// </summary>
			object Callable.call()
			{
				return call();
			}
		}

		private Processor processor;

		private bool lax;

		private InvalidityHandler invalidityHandler;

		private Destination destination;

		private QName documentElementName;

		private SchemaType documentElementType;

		/// <summary>
		/// Attribute defaults are expanded unless setExpandAttributeDefaults(false) is called.
		/// </summary>
		private bool expandAttributeDefaults = true;

		private bool useXsiSchemaLocation;

		private bool keepStatistics = false;

		/// <summary>
		/// This stays null until a validation runs with statistics enabled;
		/// reportValidationStatistics then writes nothing.
		/// </summary>
		private ValidationStatistics latestStatistics = null;

		private GlobalParameterSet suppliedParams;

		private int threadCount;


		public SchemaValidatorImpl(Processor processor)
		{
			this.processor = processor;
			// The starting value comes from the processor's configuration; setUseXsiSchemaLocation
			// overrides it for this validator only.
			this.useXsiSchemaLocation = ((java.lang.Boolean)processor.getConfigurationProperty(Feature.USE_XSI_SCHEMA_LOCATION)).booleanValue();
			this.invalidityHandler = new InvalidityHandlerWrappingErrorReporter(processor.getUnderlyingConfiguration().makeErrorReporter());
			this.suppliedParams = new GlobalParameterSet();
			// By default there is one thread per available processor.
			this.threadCount = java.lang.Runtime.getRuntime().availableProcessors();
		}

		/**
         * Create a new Receiver to be used for schema validation
         *
         * @param config The Saxon Configuration
         * @param systemId the systemId of the principal document to be validated
         * @return The constructed Receiver, which will perform the validation of document nodes that are sent to it,
         * passing them on to the registered destination, or to a Sink if none is registered.
         * @throws SaxonApiException if the supplied schema parameters cannot be converted.
         */

		private Receiver getReceiver(Configuration config, string systemId)
		{
			Controller controller = new Controller(config);
			Executable exec = controller.getExecutable();
			var supportPackage = new PackageData(config);
			// The cast requires an EnterpriseConfiguration; any other Configuration throws
			// InvalidCastException. The license id is taken from the configuration's super schema.
			supportPackage.setLocalLicenseId(((EnterpriseConfiguration)config).getSuperSchema().getLocalLicenseId());
			supportPackage.setSchemaAware(true);
			exec.setTopLevelPackage(supportPackage);
			exec.setSchemaAware(true);
			PipelineConfiguration pipe = controller.makePipelineConfiguration();
			pipe.setUseXsiSchemaLocation(useXsiSchemaLocation);
			pipe.setHostLanguage(HostLanguage.XSLT);
			// These are the pipeline's own parse options, so validate() can send the source with
			// the options read back from the validator's pipeline configuration.
			ParseOptions options = pipe.getParseOptions();
			options.setCheckEntityReferences(true);
			options.setExpandAttributeDefaults(expandAttributeDefaults);
			options.setSchemaValidationMode((lax ? Validation.LAX : Validation.STRICT));
			options.setSpaceStrippingRule(NoElementsSpaceStrippingRule.getInstance());
			options.setTopLevelType(documentElementType);
			options.setInvalidityHandler(invalidityHandler);
			if (documentElementName != null)
			{
				options.setTopLevelElement(new StructuredQName(
					documentElementName.getPrefix(),
					documentElementName.getNamespaceURI(),
					documentElementName.getLocalName()));
			}
			try
			{
				// Parameter type mismatches surface to the caller as SaxonApiException.
				options.setValidationParams(convertParams(suppliedParams, config.getDeclaredSchemaParameters()));
			}
			catch (net.sf.saxon.trans.XPathException e)
			{
				throw new SaxonApiException(e);
			}
			options.setCheckEntityReferences(true);
			// Each call replaces latestStatistics, so reportValidationStatistics covers only the
			// most recent receiver built here. ValidationTask never registers a statistics
			// recipient.
			if (keepStatistics)
			{
				latestStatistics = new ValidationStatistics();
				options.setValidationStatisticsRecipient(latestStatistics.recipient);
			}
			// With no destination, the validated events are discarded by a Sink and only the
			// validity outcome matters.
			Receiver finalDest = (destination != null ?
				destination.getReceiver(pipe, config.obtainDefaultSerializationProperties()) :
				new Sink(pipe));
			(finalDest).setPipelineConfiguration(pipe);
			return config.getDocumentValidator(finalDest, systemId, options, null);
		}

		/**
		 * Construct a ValidationParams object based on the supplied GlobalParameterSet (which
		 * contains the parameters supplied to the SchemaValidator), and the set of declared
		 * schema parameters.
		 * @param suppliedParams the set of supplied parameters as supplied by the calling application
		 *                       in the form of XDM values
		 * @param declaredParams the set of parameter declarations
		 * @return a {@link net.sf.saxon.type.ValidationParams} object containing the supplied parameter values
		 *         in the form required by the schema validation API.
		 * @throws net.sf.saxon.trans.XPathException if any supplied parameter fails to match the expected
		 * parameter type.
		 */

		protected internal virtual ValidationParams convertParams(GlobalParameterSet suppliedParams,
														 java.util.Collection declaredParams)
		{
			// Only parameters declared in the schema are considered. Supplied values for
			// undeclared names are ignored, and declared parameters with no supplied value are
			// left out of the result.
			ValidationParams convertedParams = new ValidationParams();
			// A fresh controller supplies the XPath context used for type conversion of the
			// supplied values.
			XPathContext context = new Controller(processor.getUnderlyingConfiguration()).newXPathContext();
			for (java.util.Iterator it = declaredParams.iterator(); it.hasNext();)
			{
				GlobalParam param = (GlobalParam)it.next();
				GroundedValue val = suppliedParams.convertParameterValue(param.getVariableQName(),
																		 param.getRequiredType(), true, context);
				if (val != null)
				{
					convertedParams.put(param.getVariableQName(), val);
				}
			}
			return convertedParams;
		}

		/// <summary>
		/// This runs on a worker thread from ReportCompletionAction, so reports are appended in the
		/// order tasks finish, not in the order of the sources. If three documents are submitted
		/// and the second finishes first, its report comes first in the merged output. endReporting
		/// must come before reading the node, or the report tree is incomplete.
		/// </summary>
		private static void finishReport(InvalidityReportGeneratorEE generator, java.util.List reports)
		{
			try
			{
				generator.endReporting();
				reports.add(((XdmDestination)generator.getDestination()).getXdmNode());
			}
			catch (net.sf.saxon.trans.XPathException d)
			{
				throw new SaxonApiException(d);
			}
		}

		/**
         * Set whether or not the validator should operate in lax mode, in which
         * unrecognized content is accepted and not validated. By default validation
         * is strict, in that all nodes encountered must be properly defined in the
         * schema
         *
         * @param lax true if validation should be lax, false if it should be strict
         */

		public override void setLax(bool lax)
		{
			this.lax = lax;
		}

		/**
         * Ask whether or not the schema validation should operate in lax mode, in which
         * unrecognized content is accepted and not validated.
         *
         * @return true if validation is lax, false if it is strict
         * @since 9.4
         */

		public override bool isLax()
		{
			return lax;
		}

		/**
         * Set the error listener to receive information about validation errors.
         * Calling this method replaces any {@link InvalidityHandler} that has previously been
         * registered.
         *
         * <p>To handle more detailed information about invalid content, use
         * {@link #setValidityReporting}.</p>
         *
         * @param listener the error listener to be used to receive information about validation errors.
         */

		public override void setErrorListener(ErrorListener listener)
		{
			invalidityHandler = new InvalidityHandlerWrappingErrorReporter(new ErrorReporterToListener(listener));
		}

		/**
         * Get the registered {@link ErrorListener}.
         *
         * <p>The listener is only returned if the invalidity handler is an instance of
         * {@link InvalidityHandlerWrappingErrorReporter} whose error reporter wraps an error listener.</p>
         *
         * @return the error listener, or null if none is available
         */

		public override ErrorListener getErrorListener()
		{
			if (invalidityHandler is InvalidityHandlerWrappingErrorReporter)
			{
				ErrorReporter reporter = ((InvalidityHandlerWrappingErrorReporter)invalidityHandler).getErrorReporter();
				if (reporter is ErrorReporterToListener)
				{
					return ((ErrorReporterToListener)reporter).getErrorListener();
				}
			}
			return null;
		}

		/**
         * Set validation report generation, whilst additionally setting the destination for the generated
         * validation report documents. Calling setValidityReporting(X) is
         * broadly equivalent to calling
         * <pre>
         * setInvalidityHandler(getConfiguration().makeValidityReporter());
         * ((InvalidityReportGenerator)getInvalidityHandler()).setDestination(X)</pre>
         * @param destination the destination for the generated reports
         * @throws SaxonApiException
         */

		public override void setValidityReporting(Destination destination)
		{
			// The cast requires the configuration's validity reporter to be an
			// InvalidityReportGeneratorEE.
			this.invalidityHandler = processor.getUnderlyingConfiguration().createValidityReporter();
			((InvalidityReportGeneratorEE)invalidityHandler).setDestination(destination);
		}

		/**
         * Get the invalidity handler
         *
         * @return the invalidity handler, if any be registered
         * @since 9.9
         */

		public override InvalidityHandler getInvalidityHandler()
		{
			return invalidityHandler;
		}

		/**
         * Register an {@link InvalidityHandler} which will handle invalidity reporting.
         * This replaces any previously registered handler or {@link ErrorListener}.
         *
         * @param handler the invalidity handler to be used.
         * @since 9.9
         */

		public override void setInvalidityHandler(InvalidityHandler handler)
		{
			this.invalidityHandler = handler;
		}

		/**
         * Set whether validation statistics are to be collected. Any statistics retained
         * from a previous validation are discarded.
         *
         * @param collect true if statistics should be collected, false if not
         */

		public override void setCollectStatistics(bool collect)
		{
			this.keepStatistics = collect;
			// Clearing the old statistics means a report taken after this call never mixes earlier
			// runs.
			this.latestStatistics = null;
		}

		/**
         * Ask whether statistics should be collected, retaining the result in the {@link SchemaValidator}
         * object, for subsequent retrieval using {@link #reportValidationStatistics(Destination)}.
         *
         * @return true if statistics should be maintained, false if not
         */

		public override bool isCollectStatistics()
		{
			return keepStatistics;
		}

		/**
         * Write a document containing information about validation statistics to a destination.
         * Nothing is written if no statistics have been collected.
         *
         * @param destination The destination for the reports.
         * @throws net.sf.saxon.s9api.SaxonApiException if the reports cannot be written.
         */

		public override void reportValidationStatistics(Destination destination)
		{
			if (latestStatistics != null)
			{
				latestStatistics.report(processor, destination);
			}
		}

		/**
         * Say whether validation should take account of the xsi:schemaLocation attribute for
         * finding and loading schema documents.
         * <p>This method can be called more than once: subsequent calls override the effect
         * of the first one.</p>
         *
         * @param recognize true if the xsi:schemaLocation and xsi:noNamespaceSchemaLocation
         *                  attributes are to be recognized; false if they are to be ignored.
         */

		public override void setUseXsiSchemaLocation(bool recognize)
		{

			useXsiSchemaLocation = recognize;
		}

		/**
         * Ask whether validation is to take account of the xsi:schemaLocation attribute for
         * finding and loading schema documents.
         *
         * @return true if the xsi:schemaLocation and xsi:noNamespaceSchemaLocation
         *         attributes are recognized; false if they are ignored.
         */

		public override bool isUseXsiSchemaLocation()
		{
			return useXsiSchemaLocation;
		}

		/**
         * Set the destination for the validated document. This is optional; by default
         * documents are written to a {@link Sink}.
         *
         * @param destination the destination for the validated document
         */

		public override void setDestination(Destination destination)
		{
			this.destination = destination;
		}

		/**
         * Get the destination for the validated document, if one has been set using
         * {@link #setDestination(Destination)}
         *
         * @return the previously registered destination for the validate document
         */

		public override Destination getDestination()
		{
			return destination;
		}

		/**
         * Optional method to set the name of the required document element.
         *
         * @param name the QName of the required document element, or null to unset any
         *             previously set document element name.
         */

		public override void setDocumentElementName(QName name)
		{
			documentElementName = name;
		}

		/**
         * Get the required name of the document element.
         *
         * @return the QName of the required document element, or null if no explicit name
         *         has been set.
         */

		public override QName getDocumentElementName()
		{
			return documentElementName;
		}

		/**
         * Optional method to require the document element of the validated document
         * to be of a specified type.
         *
         * @param name the QName of the required type
         * @throws SaxonApiException if the specified type is not found.
         */

		public override void setDocumentElementTypeName(QName name)
		{
			Configuration config = processor.getUnderlyingConfiguration();
			// If the lookup fails, the field is left null before the exception is thrown, so a
			// failed call also clears any type set earlier.
			documentElementType = config.getSchemaType(name.getStructuredQName());
			if (documentElementType == null)
			{
				throw new SaxonApiException("Unknown type " + name.getClarkName());
			}
		}

		/**
         * Get the required type of the document element.
         *
         * @return the QName of the required document element type, or null if no
         *         explicit type has been set.
         */

		public override QName getDocumentElementTypeName()
		{
			return documentElementType == null ?
				null :
				new QName(documentElementType.getStructuredQName());
		}

		/**
         * Get the full document element type (including any anonymous or synthetic types).
         *
         * @return the required document element type, or null if no explicit type has been set.
         */

		protected internal override SchemaType getDocumentElementType()
		{
			return documentElementType;
		}

		/**
         * Say whether default values defined in the schema are expanded, or not. The default is true.
         *
         * @param expand 	true if defaults are expanded (the default), false if not.
         */

		public override void setExpandAttributeDefaults(bool expand)
		{
			expandAttributeDefaults = expand;
		}

		/**
         * Get the setting of the flag that says whether default values defined in the schema are expanded.
         *
         * @return true if default values are expanded, false if not. (Treat as true if the value has not been
         *         set).
         */

		public override bool isExpandAttributeDefaults()
		{
			return expandAttributeDefaults;
		}

		/**
         * Set the value of a global parameter defined in the schema (using xs:param).
         *
         * <p>If a parameter of the same name is supplied repeatedly, only the last value
         * is retained.</p>
         *
         * @param name  The name of the parameter.
         * @param value The value to be given to the parameter, or null.
         */

		public override void setParameter(QName name, XdmValue value)
		{
			try
			{
				// The value is materialized so that the stored value is grounded. Storing under
				// the same name replaces the earlier value, and null is stored as null.
				suppliedParams.put(name.getStructuredQName(),
								   value == null ? null : ((Sequence)value.getUnderlyingValue()).materialize());
			}
			catch (net.sf.saxon.trans.XPathException err)
			{
				throw new SaxonApiUncheckedException(err);
			}
		}

		/**
         * Get the value that has been set for a global parameter defined using xs:param in the schema.
         *
         * @param name The name of the parameter.
         * @return The value of the parameter if it exists, or null if not.
         */

		public override XdmValue getParameter(QName name)
		{
			GroundedValue value = suppliedParams.get(name.getStructuredQName());
			return value == null ? null : XdmValue.wrap(value);
		}

		/**
         * Specify the number of threads to be used in a multi-threaded validation run.
         * <p>The default is the number of available processors. A thread count of 1 is allowed.</p>
         *
         * @param tc the number of threads used for a multi-threaded validation run
         * @since 9.6
         */

		public virtual void setThreadCount(int tc)
		{
			// The value is not checked here; validateMultiple raises anything below 1 to 1.
			threadCount = tc;
		}

		/**
         * Use this SchemaValidator to validate multiple source documents, possibly in parallel
         *
         * <p>If the configuration is enabled for multithreading, the documents are validated on
         * parallel threads; otherwise a single thread is used.</p>
         *
         * <p>If the invalidity handler has a destination for its reports, the reports of all
         * documents are copied into a single "validation-reports" element written to that destination.</p>
         *
         * @param sources the source documents to be validated.
         * @throws SaxonApiException if any error occurs, or if the tasks do not complete within 24 hours.
         * @since 9.6
         */

		public override void validateMultiple(java.lang.Iterable sources)
		{

			Configuration config = processor.getUnderlyingConfiguration();
			// This overwrites the threadCount field itself, so the reduced value stays in place
			// for later runs until setThreadCount is called again.
			if (!((EnterpriseConfiguration)config).getBooleanProperty(Feature.MULTITHREADING))
			{
				// If the Configuration has not been enabled for multithreading, then run in a single thread anyway
				threadCount = 1;
			}
			// This also covers a zero or negative value passed to setThreadCount, which is stored
			// without checks.
			if (threadCount < 1)
			{
				// A thread count of 0 or less falls back to a single thread
				threadCount = 1;
			}
			var executor = ((EnterpriseConfiguration)config).getMultithreadingFactory()
				.makeExecutorService(threadCount);
			// Results go to a Sink in each task, because a single registered destination cannot
			// receive several documents in parallel.
			if (destination != null)
			{
				throw new IllegalStateException("Cannot validate multiple documents when destination is set externally");
			}
			Destination concatenatingDestination = null;

			// Worker threads append reports concurrently through ReportCompletionAction, so the
			// list has to be synchronized.
			List reportsList = Collections.synchronizedList(new ArrayList());

			// Merged reports are written only when the registered handler is an
			// InvalidityReportGeneratorEE; its destination becomes the target of the merged
			// output.
			if (invalidityHandler is InvalidityReportGeneratorEE)
			{
				concatenatingDestination = ((InvalidityReportGeneratorEE)invalidityHandler).getDestination();
			}
			InvalidityReportGenerator invalidityReportGenerator = null;
			ValidationCompletionAction completionAction = null;

			var tasks = new LinkedBlockingQueue();

			java.util.Iterator sourceIterator = sources.iterator();
			while (sourceIterator.hasNext())
			{
				Source source = (Source)sourceIterator.next();

				// Each document gets its own generator writing to its own XdmDestination, so
				// concurrent tasks never share report state. When no handler is registered, the
				// task gets a null handler and no completion action, and no reports are collected.
				if (invalidityHandler != null)
				{
					// Create a new invalidity report generator and instantiate it with the destination to be used
					// for the validation report of an invalid document. By definition, this must be a different
					// XdmDestination to the concatenatingDestination, which *may be common to all documents*
					XdmDestination reportDestination = new XdmDestination();

					invalidityReportGenerator =
						(InvalidityReportGenerator)config.createValidityReporter();

					((InvalidityReportGeneratorEE)invalidityReportGenerator).setDestination(reportDestination);

					InvalidityReportGeneratorEE generatorEE = ((InvalidityReportGeneratorEE)invalidityReportGenerator);
					// Any version other than XSD 1.1 is reported as "1.0".
					generatorEE.setXsdVersion(processor.getUnderlyingConfiguration().getXsdVersion() != Configuration.XSD11 ? "1.0" : "1.1");

					try
					{
						// If startReporting fails, the trace is printed and the document is still
						// validated.
						generatorEE.startReporting(source.getSystemId());
					}
					catch (net.sf.saxon.trans.XPathException xpe)
					{
						xpe.printStackTrace();
					}

					completionAction = new ReportCompletionAction(generatorEE, reportsList);
				}

				var submit = executor.submit(new ValidationTask(this, source, invalidityReportGenerator, completionAction));
				tasks.add(submit);

			} // end of for each source


			// Stop accepting tasks while letting the submitted ones finish, so awaitTermination
			// can return true once they are all done.
			executor.shutdown();

			bool terminated = false;
			try
			{
				// awaitTermination returns false if the tasks are still running after 24 hours.
				terminated = executor.awaitTermination(24, TimeUnit.HOURS);
			}
			catch (InterruptedException e)
			{
				// After an interrupt, terminated stays false, so the exception below is still
				// thrown once the interrupt flag is restored.
				executor.shutdownNow();
				Thread.currentThread().interrupt();
			}
			if (!terminated)
			{
				throw new SaxonApiException("Some validation task(s) failed to complete within 24 hours");
			}

			// check for exceptions

			var taskIterator = tasks.iterator();
			while (taskIterator.hasNext())
			{
				var completedTask = (Future)taskIterator.next();
				try
				{
					var outcome = (Outcome)completedTask.get();
					var ex = outcome.getException();
					// An XPathException outcome is a document that failed validation; it is
					// already recorded in that document's report and is not rethrown. Any other
					// exception is rethrown, and the first one ends this loop.
					if (ex != null && !(ex is net.sf.saxon.trans.XPathException))
					{
						throw new SaxonApiException(ex);
					}
				}
				catch (InterruptedException ex)
				{
					// Interrupted gets are printed only; they do not stop the remaining
					// checks.
					ex.printStackTrace();
				}
				catch (ExecutionException ex)
				{
					throw new SaxonApiException(ex);
				}
			}

			// if required concatenate our reports into a single destination
			Loc loc = Loc.NONE;

			// write all the reports to the concatenatingDestination
			if (concatenatingDestination != null)
			{
				Receiver receiver =
					concatenatingDestination.getReceiver(
						config.makePipelineConfiguration(), config.obtainDefaultSerializationProperties());
				try
				{
					receiver.open();
					receiver.startDocument(0);
					// The merged reports share one root element, with the validation namespace
					// bound as the default namespace.
					receiver.startElement(new FingerprintedQName("", "http://saxon.sf.net/ns/validation", "validation-reports"),
						Untyped.getInstance(), EmptyAttributeMap.getInstance(),
						NamespaceMap.of("", "http://saxon.sf.net/ns/validation"), loc, 0);

					java.util.Iterator reportsIterator = reportsList.iterator();
					while (reportsIterator.hasNext())
					{
						var report = (XdmNode)reportsIterator.next();

						// strip the outer element and copy all elements into the concatenated output
						java.util.Iterator childNodeIterator = report.select(Steps.child()).asListOfNodes().iterator();
						while (childNodeIterator.hasNext())
						{
							var reportNode = (XdmNode)childNodeIterator.next();
							reportNode.getUnderlyingNode().copy(receiver, 0, loc);
						}
					}

					receiver.endElement();
					receiver.endDocument();
					receiver.close();
				}
				catch (net.sf.saxon.trans.XPathException xpe)
				{
					// Failures while writing the merged output are reported to the caller.
					throw new SaxonApiException(xpe);
				}
			}
		}

		/**
         * Single-source validation method.
         *
         * @param source the document to be validated
         * @throws SaxonApiException if validation fails
         */

		public override void validate(Source source)
		{
			Configuration config = processor.getUnderlyingConfiguration();
			Receiver tester = getReceiver(config, source.getSystemId());
			try
			{
				// The version is set only for report generators; other handlers receive just start
				// and end notifications.
				if (invalidityHandler is InvalidityReportGenerator)
				{
					((InvalidityReportGenerator)invalidityHandler).setXsdVersion(config.getXsdVersion() != Configuration.XSD11 ? "1.0" : "1.1");
				}
				if (invalidityHandler != null)
				{
					invalidityHandler.startReporting(source.getSystemId());
				}
				Sender.send(source, tester, tester.getPipelineConfiguration().getParseOptions());
			}
			catch (net.sf.saxon.trans.XPathException xpe)
			{
				throw new SaxonApiException(xpe);
			}
			finally
			{
				// The handler is ended even when validation threw, so the report document is
				// finished for invalid input.
				if (invalidityHandler != null)
				{
					try
					{
						invalidityHandler.endReporting();
					}
					catch (net.sf.saxon.trans.XPathException)
					{
						// Exceptions thrown by the endReporting method mask any previously thrown exceptions,
						// so avoid throwing exceptions in this method, it will discard any previous exceptions.
					}
				}
			}
		}

		/**
         * Get a Receiver which can be used to supply a document for validation (by calling
         * the startDocument, startElement, etc. events on the Receiver interface).
         * <p>The validated document is passed on to the destination registered using
         * {@link #setDestination(Destination)}, or to a Sink if none is registered.</p>
         * @param pipe the PipelineConfiguration; only its configuration is used.
         * @param params The serialization properties supplied are ignored.
         * @return a Receiver which is the entry point to the pipeline used to perform the validation.
         *         The caller is responsible for closing the Receiver at the end of the event sequence.
         * @throws SaxonApiException if the supplied schema parameters cannot be converted
         *
         */

		public override Receiver getReceiver(PipelineConfiguration pipe, SerializationProperties @params)
		{
			// No system id is supplied and the serialization properties are ignored. Each call
			// builds a new pipeline and, when statistics are on, a new statistics holder.
			return getReceiver(pipe.getConfiguration(), (string)null);
		}

		/**
         * Close the registered destination, if any, and unregister it.
         *
         * @throws SaxonApiException if an error occurs closing the destination
         */

		public override void close()
		{
			if (destination != null)
			{
				destination.close();
				// Clearing the field lets a later validateMultiple run, which refuses to start
				// while a destination is set.
				destination = null;
			}
		}

		/// <summary>
		/// This binds one document's report generator to the list shared by all tasks in a
		/// validateMultiple run.
		/// </summary>
		private sealed class ReportCompletionAction : ValidationCompletionAction
		{
			private readonly InvalidityReportGeneratorEE generator;

			private readonly java.util.List reports;

			internal ReportCompletionAction(InvalidityReportGeneratorEE generator, java.util.List reports)
			{
				this.generator = generator;
				this.reports = reports;
			}

			public void finish()
			{
				SchemaValidatorImpl.finishReport(generator, reports);
			}
		}
	}
}
