/*
 * Exposes a Saxon schema-processing configuration through the JAXP SchemaFactory API. Each factory
 * holds one EnterpriseConfiguration, either built by the static configurationFactory or passed in.
 * Resource resolvers, properties, the secure-processing feature and schema sources are all routed
 * to that configuration. Schema errors arrive as XmlProcessingError at an ErrorReporter, and
 * ErrorReporterWrappingErrorHandler turns them into SAXParseExceptions for a JAXP ErrorHandler.
 * DraconianErrorHandler stands in when no handler is set, so errors are rethrown. newSchema adds
 * each source to the configuration and wraps the configuration's super schema in a
 * SchemaReference.
 */
using System;

using com.weldelia.config;
using com.weldelia.ee.jaxp;
using com.weldelia.ee.schema.sdoc;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util.function;
using javax.xml.transform;
using javax.xml.validation;
using net.sf.saxon.lib;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using org.w3c.dom.ls;
using org.xml.sax;
using SAXException = org.xml.sax.SAXException;
using SAXNotRecognizedException = org.xml.sax.SAXNotRecognizedException;
using SAXNotSupportedException = org.xml.sax.SAXNotSupportedException;
using Supplier = java.util.function.Supplier;

namespace com.weldelia.ee.jaxp
{
/// <summary>This class represents the Saxon EE factory for schemas. Note that this is a thin shell
/// over the Saxon EE schema processor: it provides absolutely no additional capabilities, but instead
/// makes that processor available through the standard JAXP API.
/// </summary>
	[Implements(new string[] { "net.sf.saxon.Configuration$ApiProvider" })]
	public class SchemaFactoryImpl : SchemaFactory, net.sf.saxon.Configuration.ApiProvider
	{
		// Language URIs for XML Schema; isSchemaLanguageSupportedX compares against the same
		// strings written as literals, and also accepts the 2001 namespace URI.
		private const string XSD_LANGUAGE_IDENTIFIER = "http://www.w3.org/XML/XMLSchema";
	
		private const string XSD10_LANGUAGE_IDENTIFIER = "http://www.w3.org/XML/XMLSchema/v1.0";
	
		private const string XSD11_LANGUAGE_IDENTIFIER = "http://www.w3.org/XML/XMLSchema/v1.1";

		// Process-wide switch: while it is false, isSchemaLanguageSupported answers false for
		// every language, whatever the licence.
		public static bool ENABLED;
	
		// Source of the configuration used by the no-argument constructor; whatever it returns
		// must be an EnterpriseConfiguration, or that constructor's cast fails.
		private static Supplier configurationFactory;

		// Shared default handler that ignores warnings and rethrows errors and fatal errors;
		// getErrorHandler hides it by returning null.
		internal static ErrorHandler DRACONIAN_ERROR_HANDLER;
	
		private EnterpriseConfiguration config;
	
		// Receives the errors from addSchemaSource in newSchema; each setErrorHandler call
		// replaces it with a new wrapper.
		private ErrorReporter errorReporter;
	
		[LineNumberTable(161)]
		private static SAXParseException toSAXException(TransformerException exception)
		{

			// If the TransformerException already wraps a SAXParseException, that exception is
			// reused with its own location instead of being wrapped a second time.
			if (exception.getException() is SAXParseException)
			{
				return (SAXParseException) exception.getException();
			}
			object locator = exception.getLocator();
			// A non-SAX SourceLocator is adapted through Loc so it can serve as the
			// org.xml.sax.Locator the constructor needs; a null locator passes through unchanged.
			if (locator != null && !(locator is org.xml.sax.Locator))
			{
				locator = new net.sf.saxon.expr.parser.Loc((javax.xml.transform.SourceLocator) locator);
			}
			return new SAXParseException(exception.getMessage(), (org.xml.sax.Locator) locator, exception);
		}

		[LineNumberTable(123)]
		public override void setErrorHandler(ErrorHandler errorHandler)
		{
			// JAXP callers pass null to restore the default, which here is the draconian handler,
			// so after this call errorReporter always wraps a non-null handler.
			if (errorHandler == null)
			{
				errorHandler = SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER;
			}
			errorReporter = new ErrorReporterWrappingErrorHandler(errorHandler);
		}

		[LineNumberTable(100)]
		private bool isSchemaLanguageSupportedX(string language)
		{

			// The two versioned URIs also set the XSD version on the configuration: asking about
			// ".../v1.1" switches it to 1.1, while the unversioned URIs return true and leave the
			// version alone.
			if ("http://www.w3.org/XML/XMLSchema/v1.1".Equals(language))
			{
				config.setConfigurationProperty("http://saxon.sf.net/feature/xsd-version", "1.1");
				return true;
			}
			if ("http://www.w3.org/XML/XMLSchema/v1.0".Equals(language))
			{
				config.setConfigurationProperty("http://saxon.sf.net/feature/xsd-version", "1.0");
				return true;
			}
			return "http://www.w3.org/2001/XMLSchema".Equals(language) || "http://www.w3.org/XML/XMLSchema".Equals(language);
		}

		public virtual EnterpriseConfiguration getConfiguration()
		{
			return config;
		}

		[LineNumberTable(32)]
		public SchemaFactoryImpl()
		{
			// Every call gets its own configuration from the supplier; installing the draconian
			// handler puts an ErrorReporterWrappingErrorHandler in errorReporter from the start.
			config = (EnterpriseConfiguration) configurationFactory.get();
			config.setProcessor(this);
			setErrorHandler(SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER);
		}

		[LineNumberTable(45)]
		public SchemaFactoryImpl(EnterpriseConfiguration config)
		{
			this.config = config;
			// Unlike the no-argument constructor, this one does not call setProcessor, and it
			// takes its reporter from the configuration, so getErrorHandler finds a handler only
			// if that reporter is a wrapper, as it is after setErrorHandler.
			config.checkLicensedFeature(1, "schema processing", -1);
			errorReporter = config.makeErrorReporter();
		}

		public static void setConfigurationFactory(Supplier factory)
		{
			// Affects only factories built afterwards with the no-argument constructor; existing
			// instances keep their configuration.
			configurationFactory = factory;
		}

		[LineNumberTable(78)]
		public override bool isSchemaLanguageSupported(string language)
		{
		    // ENABLED is checked first, so a disabled factory neither prints debug output nor
		    // changes the XSD version.
		    if (!SchemaFactoryImpl.ENABLED) return false;

		    bool supported = isSchemaLanguageSupportedX(language);
			// Diagnostics go to the configuration's standard error output only when the jaxp.debug
			// system property is set, to any value.
			if (java.lang.System.getProperty("jaxp.debug") != null)
			{
				config.getStandardErrorOutput().println("Calling com.weldelia.SchemaFactoryImpl.isSchemaLanguageSupported(\"" + language + "\"); language supported? " + (supported ? "true" : "false"));
			}
			if (supported)
			{
				bool licensed = config.isLicensedFeature(1);
				if (java.lang.System.getProperty("jaxp.debug") != null)
				{
					config.getStandardErrorOutput().println("Is Saxon-EE schema validation licensed? " + (licensed ? "true" : "false"));
				}
				// A supported language still yields false when isLicensedFeature(1) is false, so
				// callers see no support at all.
				return licensed;
			}
			return false;
		}
	
		[LineNumberTable(160)]
		public override ErrorHandler getErrorHandler()
		{
			if (errorReporter is ErrorReporterWrappingErrorHandler)
			{
				ErrorHandler errorHandler = ((ErrorReporterWrappingErrorHandler) errorReporter).getErrorHandler();
				// Hides the draconian default so callers get null, the same answer as after
				// setErrorHandler(null); a reporter that is not a wrapper also gives null.
				return (errorHandler != SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER) ? errorHandler : null;
			}
			return null;
		}

		[LineNumberTable(160)]
		public override void setResourceResolver(LSResourceResolver lsResourceResolver)
		{
			// The same LSResourceResolver backs both the configuration's URI resolver and its
			// schema URI resolver.
			config.setURIResolver(new URIResourceResolver(lsResourceResolver));
			config.setSchemaURIResolver(new LSSchemaResolver(lsResourceResolver, config));
		}

		[LineNumberTable(160)]
		public override LSResourceResolver getResourceResolver()
		{
			URIResolver uRIResolver = config.getURIResolver();
			// Only a resolver installed by setResourceResolver can be unwrapped; any other
			// URIResolver yields null.
			if (uRIResolver is URIResourceResolver)
			{
				return ((URIResourceResolver) uRIResolver).getLSResourceResolver();
			}
			return null;
		}
	
		[LineNumberTable(new byte[]
		{
			160, 163, 111, 50, 248, 69,
			2, 98, 141
		})]
		[Throws(new string[]
		{
			"org.xml.sax.SAXException"
		})]
		public override Schema newSchema(javax.xml.transform.Source[] sources)
		{
		    try
		    {
		        // Sources are added in array order, with errorReporter receiving their errors; a
		        // SchemaException ends the loop and is rethrown as a SAXParseException.
		        foreach (javax.xml.transform.Source source in sources)
		        {
		            config.addSchemaSource(source, errorReporter);
		        }
		    }
		    catch (net.sf.saxon.type.SchemaException e)
		    {
		        throw toSAXException(e);
		    }
            // Both overloads wrap config.getSuperSchema(); the sources take effect only through
            // having been added to the configuration above.
            return new SchemaReference(this.config.getSuperSchema());
		}

		[LineNumberTable(305)]
		public override Schema newSchema()
		{
			// Loads nothing and wraps the configuration's super schema as it currently stands.
			return new SchemaReference(config.getSuperSchema());
		}

		[LineNumberTable(new byte[]
		{
			160, 221, 127, 3, 97
		})]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotSupportedException"
		})]
		public override object getProperty(string name)
		{
			try
			{
				// Where the configuration rejects a name with IllegalArgumentException, its
				// message is carried into the SAXNotSupportedException that JAXP callers expect.
				return config.getConfigurationProperty(name);
			}
			catch (IllegalArgumentException ex)
			{
				string message = ex.getMessage();
				throw new SAXNotSupportedException(message);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 249, 159, 19, 108, 104,
			150, 193, 191, 0, 2, 98,
			146
		})]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotRecognizedException",
			"org.xml.sax.SAXNotSupportedException"
		})]
		public override void setProperty(string name, object @object)
		{
			// The external-schema access property is not stored: its string value becomes an
			// allowed-URI test, but only when the current resolver is a StandardURIResolver; with
			// any other resolver the call has no effect.
			if ("http://javax.xml.XMLConstants/property/accessExternalSchema" == name)
			{
				URIResolver uRIResolver = config.getURIResolver();
				if (uRIResolver is StandardURIResolver)
				{
					((StandardURIResolver) uRIResolver).setAllowedUriTest(ProtocolRestricter.make(@object.ToString()));
				}
				return;
			}
			try
			{
				// Every other name goes to the configuration, with IllegalArgumentException mapped
				// as in getProperty.
				config.setConfigurationProperty(name, @object);
			}
			catch (IllegalArgumentException ex2)
			{
				string message = ex2.getMessage();
				throw new SAXNotSupportedException(message);
			}
		}
	
		[LineNumberTable(new byte[]
		{
			161, 30, 109, 159, 19
		})]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotRecognizedException",
			"org.xml.sax.SAXNotSupportedException"
		})]
		public override bool getFeature(string name)
		{
			if ("http://javax.xml.XMLConstants/feature/secure-processing" == name)
			{
				return ((java.lang.Boolean)getConfiguration().getConfigurationProperty("http://saxon.sf.net/feature/parserFeature?uri=" + name)).booleanValue();
			}
			return base.getFeature(name);
		}

		[LineNumberTable(new byte[]
		{
			159, 35, 98, 109, 159, 14,
			138
		})]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotRecognizedException",
			"org.xml.sax.SAXNotSupportedException"
		})]
		public override void setFeature(string name, bool value)
		{
			if ("http://javax.xml.XMLConstants/feature/secure-processing" == name)
			{
				getConfiguration().setConfigurationProperty("http://saxon.sf.net/feature/parserFeature?uri=" + name, java.lang.Boolean.valueOf(value));
				return;
			}
			// Other features fall back to the base JAXP SchemaFactory behaviour.
			base.setFeature(name, value);
		}

		[LineNumberTable(161)]
		private static TransformerException toTransformerException(SAXException exception)
		{
			// Mirror of toSAXException: a wrapped TransformerException is reused; otherwise the
			// SAXException itself is wrapped.
			if (exception.getException() is TransformerException)
			{
				return (TransformerException) exception.getException();
			}
			return new TransformerException(exception);
		}

		[LineNumberTable(159)]
        static SchemaFactoryImpl()
		{
			// The static constructor runs before any instance exists, so the no-argument
			// constructor can rely on the supplier and the draconian handler being set.
			ENABLED = true;
			configurationFactory = new EnterpriseConfigurationSupplier();
			DRACONIAN_ERROR_HANDLER = new DraconianErrorHandler();
		}

		internal sealed class DraconianErrorHandler : java.lang.Object, ErrorHandler
		{
			[LineNumberTable(54)]
			internal DraconianErrorHandler()
			{

			}

			/// <summary>
			/// Warnings are dropped, so only error and fatalError stop processing.
			/// </summary>
			[Throws(new string[]
			{
				"org.xml.sax.SAXException"
			})]
			public void warning(SAXParseException error)
			{
			}

			[Throws(new string[]
			{
				"org.xml.sax.SAXException"
			})]
			[LineNumberTable(new byte[]
			{
				159, 60, 104, 165, 191, 23,
				232, 58
			})]
			public void error(SAXParseException error)
			{
				// Rethrowing makes report in the wrapper mark the error fatal, which is how the
				// default handler turns each non-warning into a fatal error.
				throw error;
			}

			[Throws(new string[]
			{
				"org.xml.sax.SAXException"
			})]
			[LineNumberTable(new byte[]
			{
				159, 64, 104, 165, 191, 23,
				232, 58
			})]
			public void fatalError(SAXParseException error)
			{
				throw error;
			}
		}

		// Adapts a JAXP ErrorHandler to the ErrorReporter interface and keeps it so
		// getErrorHandler can recover it.
		public class ErrorReporterWrappingErrorHandler : java.lang.Object, ErrorReporter
		{
			private ErrorHandler handler;

			[LineNumberTable(new byte[]
			{
				161, 111, 104, 103
			})]
			public ErrorReporterWrappingErrorHandler(ErrorHandler handler)
			{

				this.handler = handler;
			}

			public virtual ErrorHandler getErrorHandler()
			{
				return handler;
			}

			[LineNumberTable(new byte[]
			{
				161, 117, 140, 104, 142, 100,
				
                140
			})]
			public virtual void report(XmlProcessingError error)
			{
				// Each XmlProcessingError becomes an XPathException and then, through
				// toSAXException, a SAXParseException that keeps its location.
				SAXParseException exc = toSAXException(XPathException.fromXmlProcessingError(error));
				try
				{
					if (error.isWarning())
					{
						handler.warning(exc);
					}
					else
					{
						// Every non-warning, fatal or not, goes to error(); fatalError is never
						// called from here.
						handler.error(exc);
					}
				}
				catch (SAXException saxException)
				{
				    // A handler that throws makes this error fatal, carrying the thrown
				    // exception's message; the exception itself is not rethrown.
				    error.setFatal(saxException.getMessage());
				}
			}
		}

		private sealed class EnterpriseConfigurationSupplier : Supplier
		{
			internal EnterpriseConfigurationSupplier()
			{
			}

			public object get()
			{
				// Returns a fresh configuration on every call, so factories from the no-argument
				// constructor never share a configuration.
				return new EnterpriseConfiguration();
			}
		}
	}
}
