/*
 * Reads one schema document: it builds a tree through a filter pipeline, then either returns that
 * tree unchanged when its outermost element is in the compiled schema-component-model namespace,
 * or processes it as XSD. read calls buildSchemaDocument, then on the XSDSchema root runs
 * processAllAttributes, validateSubtree and markAsRead in that order, and fails if the root has
 * counted errors. buildSchemaDocument chains comment stripping, a VersionControlFilter, whitespace
 * stripping and a LinkedTreeBuilder that uses SchemaNodeFactory, while a Valve keyed on the
 * compiled namespace can divert events to a TinyBuilder instead. getSource and getSources resolve
 * schema locations through the pipeline's resolver and fall back to StandardSchemaResolver.
 */
namespace com.weldelia.ee.schema.sdoc {
	using global::System;
	using global::System.Threading;
	using global::java.io;
	using global::javax.xml.parsers;
	using global::javax.xml.transform;
	using global::javax.xml.transform.dom;
	using global::net.sf.saxon;
	using global::net.sf.saxon.expr;
	using global::net.sf.saxon.type;
	using global::net.sf.saxon.@event;
	using global::net.sf.saxon.lib;
	using global::net.sf.saxon.om;
	using global::net.sf.saxon.trans;
	using global::net.sf.saxon.tree.iter;
	using global::net.sf.saxon.tree.linked;
	using global::com.weldelia.ee.config;
	using global::net.sf.saxon.tree.tiny;
	using global::java.util;
	using global::java.net;
	using global::com.weldelia.config;
	using global::org.xml.sax;
	using global::org.xml.sax.helpers;
	using global::net.sf.saxon.tree;
	using global::net.sf.saxon.pattern;

	/// <summary>
	/// Holds only static methods; being abstract with a private constructor, it is never
	/// instantiated.
	/// </summary>
	public abstract class SchemaReader
	{

		public static com.weldelia.ee.schema.sdoc.SchemaDocument read(
			javax.xml.transform.Source source, com.weldelia.ee.schema.sdoc.SchemaCompiler compiler, net.sf.saxon.@event.PipelineConfiguration pipe, com.weldelia.ee.schema.sdoc.SchemaElement referrer) {
			bool timing = pipe.getConfiguration().isTiming();
			String systemId = source.getSystemId();
			// The placeholder is used only in the first log message; later steps still pass
			// source.getSystemId(), which may be null.
			if (systemId == null) {
				systemId = "(unknown URI)";
			}
			if (timing) {
				pipe.getConfiguration().getLogger().info("Loading schema document " + systemId);
			}

			com.weldelia.ee.schema.sdoc.SchemaDocument schema =
				buildSchemaDocument(source, compiler, pipe, referrer);

			// Takes the first element child of the document root as the outermost element that
			// decides how the document is treated.
			AxisIterator iter = schema.getDocument().getRootNode().iterateAxis(AxisInfo.CHILD, NodeKindTest.makeNodeKindTest(net.sf.saxon.type.Type.ELEMENT));
			NodeInfo outer = iter.next();
			String uri = outer.getURI();
			// A compiled document skips attribute processing, reference resolution and error
			// counting and is returned as built.
			if (uri.Equals("http://ns.weldelia.com/schema-component-model")) {
				// this is a compiled schema document
				if (timing) {
					pipe.getConfiguration().getLogger().info("Loaded compiled schema document " + systemId);
				}
				return schema;
			}

			// Any other root, including a non-XSD element that the factory built as
			// UnknownElement, is first sent to the error reporter and then thrown.
			if (!(outer is XSDSchema)) {
				SchemaException se = new SchemaException("Outermost element of schema document must be xs:schema");
				net.sf.saxon.expr.parser.Loc l = new net.sf.saxon.expr.parser.Loc(source.getSystemId(), (outer == null ? 1 : outer.getLineNumber()), -1);
				se.setLocator(l);
				pipe.getErrorReporter().report(new net.sf.saxon.trans.XmlProcessingException(se));
				throw se;
			}

			// Now do the second tree walk, to process other attributes

			compiler.setPipelineConfiguration(pipe);
			// Order matters: the compiler learns the pipeline and the document being read before
			// processAllAttributes, attributes are processed before validateSubtree resolves
			// references, and markAsRead records the document before the error count is checked,
			// so it is recorded even when the errors are then thrown.
			compiler.setBeingRead(source.getSystemId());
			((XSDSchema)outer).processAllAttributes();

			// Now do a pass to resolve all schema component references (i.e. ref="XXX" attributes in the tree)
			// and validate the tree.
			((XSDSchema)outer).validateSubtree(compiler);
			compiler.markAsRead(source.getSystemId(), (XSDSchema)outer);

			// With one error the message reads "One error was found while processing the schema";
			// with 3 it reads "3 errors were found while processing the schema".
			int errors = ((XSDSchema)outer).getErrorCount();
			if (errors > 0) {
				String msg = (errors == 1 ? "One error was" : errors + " errors were") +
						" found while processing the schema";
				throw new SchemaException(msg);
			}

			if (timing) {
				pipe.getConfiguration().getLogger().info("Finished loading schema document " + source.getSystemId());
			}
			return schema;
		}

		/// <summary>
		/// Resolves a single location by wrapping it in a one-element array. A null from the
		/// pipeline's resolver, or the absence of one, falls back to StandardSchemaResolver. An
		/// empty result returns null, one source is returned, and more than one is refused. A
		/// resolver's XPathException is rethrown as a SchemaException.
		/// </summary>
		public static javax.xml.transform.Source getSource(
				string baseURI, string relativeURI,
				net.sf.saxon.@event.PipelineConfiguration pipe,
				String targetNamespace) {

			String[] schemaLocation = {relativeURI};

			try {
				Source[] sources = null;
				SchemaURIResolver schemaResolver = pipe.getSchemaURIResolver();
				if (schemaResolver != null) {
					sources = schemaResolver.resolve(targetNamespace, baseURI, schemaLocation);
				}
				if (sources == null) {
					sources = new StandardSchemaResolver((com.weldelia.config.EnterpriseConfiguration)pipe.getConfiguration()).resolve(targetNamespace, baseURI, schemaLocation);
				}

				if (sources.Length == 0) {
					// this means that the custom resolver has explicitly decided "no resolution"
					return null;
				} else if (sources.Length == 1) {
					return sources[0];
				} else {
					throw new java.lang.UnsupportedOperationException("SchemaURIResolver is currently restricted to return one source for each schemaLocation");
				}
			} catch (XPathException err) {
			    throw new SchemaException(err);
			}
		} // getSource

		/// <summary>
		/// Uses the same resolver-then-fallback order as getSource but returns the array as it is,
		/// whatever its length.
		/// </summary>
		public static javax.xml.transform.Source[] getSources(
				String baseURI, String[] relativeURIs,
				net.sf.saxon.@event.PipelineConfiguration pipe,
				String targetNamespace) {
			
			try {
				Source[] result = null;
				SchemaURIResolver schemaResolver = pipe.getSchemaURIResolver();
				if (schemaResolver != null) {
					result = schemaResolver.resolve(targetNamespace, baseURI, relativeURIs);
				}
				if (result == null) {
					result = new StandardSchemaResolver((com.weldelia.config.EnterpriseConfiguration)pipe.getConfiguration()).resolve(targetNamespace, baseURI, relativeURIs);
				}

				return result;
			} catch (XPathException err) {
				throw new SchemaException(err);
			}
		} // getSources

		/// <summary>
		/// Parse events enter stripper1 (comments), then pass through the VersionControlFilter and
		/// stripper2 (whitespace in every element) to the linked builder whose node factory is pig.
		/// The Valve in front sends them either into that chain or into the TinyBuilder named
		/// validated.
		/// </summary>
		public static com.weldelia.ee.schema.sdoc.SchemaDocument buildSchemaDocument(
			javax.xml.transform.Source source,
			com.weldelia.ee.schema.sdoc.SchemaCompiler compiler, net.sf.saxon.@event.PipelineConfiguration pipe,
			com.weldelia.ee.schema.sdoc.SchemaElement referrer)
			{

			com.weldelia.ee.schema.sdoc.SchemaNodeFactory pig = new com.weldelia.ee.schema.sdoc.SchemaNodeFactory(compiler, pipe, referrer);

			net.sf.saxon.tree.linked.LinkedTreeBuilder builder = new net.sf.saxon.tree.linked.LinkedTreeBuilder(pipe);
			builder.setSystemId(source.getSystemId());
			builder.setNodeFactory(pig);
			// Line numbering lets each location passed to SchemaNodeFactory.makeElementNode carry
			// a real line number.
			builder.setLineNumbering(true);

			net.sf.saxon.@event.Stripper stripper2 = new net.sf.saxon.@event.Stripper(net.sf.saxon.om.AllElementsSpaceStrippingRule.getInstance(), builder);
			com.weldelia.ee.schema.sdoc.VersionControlFilter vcf = new com.weldelia.ee.schema.sdoc.VersionControlFilter(compiler, stripper2);
			net.sf.saxon.@event.CommentStripper stripper1 = new CommentStripper(vcf);
			net.sf.saxon.@event.LocationCopier locationCopier = null;
			// For a tree source, the node's base URI replaces the system id on the builder when
			// the two differ. The LocationCopier is registered as the CopyInformee component, and
			// its argument is true only when the source is a document node.
			if (source is NodeInfo) {
				String baseURI = ((NodeInfo)source).getBaseURI();
				if (!baseURI.Equals(source.getSystemId())) {
					builder.setSystemId(baseURI);
				}

				locationCopier = new net.sf.saxon.@event.LocationCopier(((NodeInfo)source).getNodeKind() == net.sf.saxon.type.Type.DOCUMENT);
				pipe.setComponent(typeof(CopyInformee).FullName, locationCopier);
			}


			net.sf.saxon.tree.tiny.TinyBuilder validated = new TinyBuilder(pipe);
			validated.setSystemId(source.getSystemId());

			net.sf.saxon.@event.Valve valve = new net.sf.saxon.@event.Valve(
					"http://ns.weldelia.com/schema-component-model",
					stripper1, validated);

			net.sf.saxon.Configuration config = pipe.getConfiguration();
			// A copy of the configuration's parse options is changed here, so PRESERVE mode and
			// the compiler's error reporter apply to this parse only.
			net.sf.saxon.lib.ParseOptions options = new ParseOptions(config.getParseOptions());
			options.setSchemaValidationMode(net.sf.saxon.lib.Validation.PRESERVE);
			options.setErrorReporter(compiler.getErrorReporter());

			Object doc;
			try {
				stripper1.setPipelineConfiguration(pipe);
				// There are three routes: on Java, with no reader configured and a source that is
				// neither a tree nor a DOM, the style parser is used; a source rooted at an
				// element is parsed in two passes; anything else is sent straight to the Valve.
				if (net.sf.saxon.Version.platform.isJava() && options.getXMLReader() == null &&
						options.getXMLReaderMaker() == null &&
						!(source is NodeInfo) &&
						!(source is DOMSource)) {
					setupSourceWithReader(source, compiler, valve, config, options);
				} else if (source is NodeInfo && ((NodeInfo)source).getNodeKind() == net.sf.saxon.type.Type.ELEMENT ||
						source is DOMSource && ((DOMSource)source).getNode().getNodeType() == net.sf.saxon.type.Type.ELEMENT) {
					// With XSD 1.1 we allow the document element of the xs:schema element to be literal result elements,
					// e.g. from XSLT or XQuery constructors. This requires a two-pass parse. First, we build a subtree
					// starting from the supplied element, and then we send the result to another pipeline in which
					// the space-stripping is activated.

					TinyBuilder builder2 = new TinyBuilder(pipe);
					builder2.setSystemId(source.getSystemId());
					builder2.open();
					builder2.startDocument(0);
					net.sf.saxon.@event.Sender.send(source, builder2, options);
					builder2.endDocument();
					builder2.close();
					net.sf.saxon.@event.Sender.send(builder2.getCurrentRoot(), valve, options);

				} else {
					net.sf.saxon.@event.Sender.send(source, valve, options);
				}

				// If the Valve diverted, the compiled tree from validated is used; otherwise the
				// linked tree built by the factory is used.
				if (valve.wasDiverted()) {
					doc = validated.getTree();
				} else {
					doc = builder.getCurrentRoot().getTreeInfo();
				}
				builder.reset();
			} catch (XPathException e) {
				// Now process the errors thrown during the first parse into exceptions to be thrown.
				Exception originalException = e.getException();
				if (originalException != null) {
					if (originalException is SAXParseException) {
						SAXParseException error = (SAXParseException)originalException;
						java.lang.Exception e2 = error.getException();
						if (e2 != null) {
                           if (e2 is SchemaException) {
                               throw (SchemaException)e2;
                           }
                           if (e2 is java.lang.RuntimeException) {
							    e2.printStackTrace();
						    }
							throw new SchemaException(e2);
						}
						throw new SchemaException("Failed to parse schema document");
					} else if (originalException is SchemaException) {
                        throw (SchemaException)originalException;
                    } else {
						throw new SchemaException(originalException);
					}
				} else {
					throw new SchemaException(e);
				}
			} finally {
				// Runs after success and after failure, and closes the source only when the
				// options ask for it.
				if (options.isPleaseCloseAfterUse()) {
					net.sf.saxon.lib.ParseOptions.close(source);
				}
			}

			NodeInfo root = ((net.sf.saxon.om.TreeInfo)doc).getRootNode();
			// A tree with no element child fails here, for example an empty document.
			if (root.iterateAxis(AxisInfo.CHILD, NodeKindTest.ELEMENT).next() == null) {
				throw new SchemaException("Schema document is empty or absent");
			}
			return new com.weldelia.ee.schema.sdoc.SchemaDocument((net.sf.saxon.om.TreeInfo)doc);
		}
		
        /// <summary>
        /// Borrows the configuration's style parser and sets it as the options' reader. An entity
        /// resolver is copied in only when the parser has none of its own, and the JAXP error
        /// handler is passed through only when the compiler's reporter wraps one. DTD validation is
        /// skipped, then the source is sent and the parser is handed back for reuse.
        /// </summary>
        public static void setupSourceWithReader(
        		javax.xml.transform.Source source, com.weldelia.ee.schema.sdoc.SchemaCompiler compiler, net.sf.saxon.@event.Valve valve, net.sf.saxon.Configuration config, net.sf.saxon.lib.ParseOptions options)
        		{
			org.xml.sax.XMLReader styleParser = config.getStyleParser();
			options.setXMLReader(styleParser);
			if (options.getEntityResolver() != null && styleParser.getEntityResolver() == null) {
				styleParser.setEntityResolver(options.getEntityResolver());
			}
			if (compiler.getErrorReporter() is com.weldelia.ee.jaxp.SchemaFactoryImpl.ErrorReporterWrappingErrorHandler) {
				styleParser.setErrorHandler(((com.weldelia.ee.jaxp.SchemaFactoryImpl.ErrorReporterWrappingErrorHandler)compiler.getErrorReporter()).getErrorHandler());
				
			}
			options.setDTDValidationMode(net.sf.saxon.lib.Validation.SKIP);

			net.sf.saxon.@event.Sender.send(source, valve, options);

			config.reuseStyleParser(styleParser);
		} // setupSourceWithReader

		private SchemaReader() {}

	} // class SchemaReader
} // namespace com.weldelia.ee.schema.sdoc
