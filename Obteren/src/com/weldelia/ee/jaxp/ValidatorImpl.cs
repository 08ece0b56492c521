/*
 * Adapts a schema-aware parsing pipeline to the JAXP Validator contract, keeping all of its state
 * in the shared PipelineConfiguration. The constructor registers the prepared schema with the
 * pipeline's configuration and installs a default error handler. setErrorHandler stores the
 * caller's handler, wrapped, as the parse options' invalidity handler, and getErrorHandler unwraps
 * it again. validate picks an output receiver, sets the parse options to go on after validation
 * errors, installs the same handler as the pipeline's error reporter and sends the source through.
 * Resource resolvers and properties go straight to the pipeline, its parse options or its
 * configuration.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.config;
using com.weldelia.ee.schema;
using com.weldelia.ee.schema.sdoc;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.serialize;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using org.w3c.dom.ls;
using org.xml.sax;

namespace com.weldelia.ee.jaxp
{
    public class ValidatorImpl : global::javax.xml.validation.Validator
    {
        /// <summary>
        /// Turns each reported invalidity into a SAXParseException passed to the wrapped handler's
        /// error method; start and end of reporting do nothing, and endReporting returns no result
        /// sequence.
        /// </summary>
        public class InvalidityHandlerWrappingErrorHandler : java.lang.Object, InvalidityHandler
        {
            private ErrorHandler errorHandler;

            internal ValidatorImpl outer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public InvalidityHandlerWrappingErrorHandler(ValidatorImpl outer, ErrorHandler handler)
            {
                this.outer = outer;
                this.errorHandler = handler;
            }

            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public virtual void startReporting(string systemId)
            {
            }

            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void reportInvalidity(Invalidity failure)
            {
                try
                {
                    // The cast requires every invalidity arriving here to be a ValidationFailure;
                    // its exception supplies both the locator and the cause of the SAX exception.
                    ValidationException ex = ((ValidationFailure)(object)failure).makeException();
                    errorHandler.error(new SAXParseException(failure.getMessage(), (Locator)ex.getLocator(), ex));
                }
                catch (SAXException cause)
                {
                    // A SAXException thrown by the handler is converted so it can leave through
                    // this method's XPathException signature.
                    throw XPathException.makeXPathException(cause);
                }
            }

            public virtual ErrorHandler getErrorHandler()
            {
                return errorHandler;
            }

            public virtual Sequence endReporting()
            {
                return null;
            }
        }

        /// <summary>
        /// Every setter writes into this object, so the handler, resolvers and properties set on
        /// the validator live here and nowhere else.
        /// </summary>
        private PipelineConfiguration pipe;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidatorImpl(PipelineConfiguration pipe, PreparedSchema schema)
        {
            try
            {
                this.pipe = pipe;
                // The cast requires the pipeline's configuration to be an EnterpriseConfiguration;
                // a SchemaException from adding the schema surfaces as
                // UnsupportedOperationException with the same message.
                EnterpriseConfiguration val = (EnterpriseConfiguration)pipe.getConfiguration();
                val.addSchema(schema);
                // Passing null installs the draconian default, so a new validator always starts
                // with a wrapping invalidity handler.
                this.setErrorHandler((ErrorHandler)null);
            }
            catch (SchemaException e)
            {
                throw new java.lang.UnsupportedOperationException(e.getMessage());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setErrorHandler(ErrorHandler errorHandler)
        {
            // Null does not clear the handler; it is replaced by the draconian default from
            // SchemaFactoryImpl.
            if (errorHandler == null)
            {
                errorHandler = SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER;
            }
            InvalidityHandlerWrappingErrorHandler val = new InvalidityHandlerWrappingErrorHandler(this, errorHandler);
            // Replaces any earlier invalidity handler; getErrorHandler recognises this wrapper
            // type to recover the handler.
            pipe.getParseOptions().setInvalidityHandler(val);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ErrorHandler getErrorHandler()
        {
            InvalidityHandler invalidityHandler = pipe.getParseOptions().getInvalidityHandler();
            ErrorHandler result;
            // When the invalidity handler is one of these wrappers, its handler is returned
            // unchanged, including the draconian default. Otherwise the error reporter set by
            // validate is consulted, and there the draconian default is reported as null.
            if (invalidityHandler is InvalidityHandlerWrappingErrorHandler)
            {
                InvalidityHandlerWrappingErrorHandler invalidityHandlerWrappingErrorHandler = (InvalidityHandlerWrappingErrorHandler)invalidityHandler;
                result = invalidityHandlerWrappingErrorHandler.getErrorHandler();
            }
            else
            {
                SchemaFactoryImpl.ErrorReporterWrappingErrorHandler errorReporterWrappingErrorHandler = pipe.getErrorReporter() as SchemaFactoryImpl.ErrorReporterWrappingErrorHandler;
                if (errorReporterWrappingErrorHandler != null)
                {
                    ErrorHandler errorHandler = errorReporterWrappingErrorHandler.getErrorHandler();
                    result = ((errorHandler != SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER) ? errorHandler : null);
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Nothing is cleared: the handler, resolvers, properties and validation settings all stay
        /// on the pipeline.
        /// </summary>
        public override void reset()
        {
        }

        [Throws(new string[] { "org.xml.sax.SAXException", "java.io.IOException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void validate(global::javax.xml.transform.Source source, global::javax.xml.transform.Result result)
        {
            try
            {
                Receiver receiver;
                // With no result the events go to a Sink and are discarded; with one, the
                // configuration's serializer factory builds a receiver for it using default
                // serialization properties.
                if (result == null)
                {
                    receiver = new Sink(pipe);
                }
                else
                {
                    SerializerFactory serializerFactory = pipe.getConfiguration().getSerializerFactory();
                    receiver = serializerFactory.getReceiver(result, new SerializationProperties(), pipe);
                }

                ParseOptions parseOptions = pipe.getParseOptions();
                // These settings change the shared parse options, so they remain in force for
                // later calls.
                parseOptions.setSchemaValidationMode(1);
                parseOptions.setContinueAfterValidationErrors(true);
                // Wraps the handler returned by getErrorHandler, so errors reported outside
                // validation reach the same handler as invalidities.
                pipe.setErrorReporter(new SchemaFactoryImpl.ErrorReporterWrappingErrorHandler(this.getErrorHandler()));
                Sender.send(source, receiver, parseOptions);
            }
            catch (global::javax.xml.transform.TransformerException cause)
            {
                // A SAXException or IOException cause is rethrown as is, to match the exceptions
                // Validator declares; any other cause is wrapped in a new SAXException.
                if (cause.getException() is SAXException)
                {
                    throw (SAXException)cause.getException();
                }
                if (cause.getException() is java.io.IOException)
                {
                    throw (java.io.IOException)cause.getException();
                }
                throw new SAXException(cause);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setResourceResolver(LSResourceResolver resourceResolver)
        {
            // One LS resolver serves both ordinary URI resolution and resolution of schema
            // documents.
            pipe.setURIResolver(new URIResourceResolver(resourceResolver));
            pipe.setSchemaURIResolver(new LSSchemaResolver(resourceResolver, pipe.getConfiguration()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LSResourceResolver getResourceResolver()
        {
            global::javax.xml.transform.URIResolver uRIResolver = pipe.getURIResolver();
            // Returns null unless the current URI resolver was installed through
            // setResourceResolver.
            return (uRIResolver is URIResourceResolver) ? ((URIResourceResolver)uRIResolver).getLSResourceResolver() : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.Configuration getConfiguration()
        {
            return pipe.getConfiguration();
        }

        [Throws(new string[]
        {
            "org.xml.sax.SAXNotRecognizedException",
            "org.xml.sax.SAXNotSupportedException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object getProperty(string name)
        {
            // The secure-processing property and the two external-access properties are read from
            // the parser properties in the parse options; any other name goes to the
            // configuration, where an IllegalArgumentException becomes SAXNotSupportedException.
            switch (name)
            {
                case "http://javax.xml.XMLConstants/feature/secure-processing":
                case "http://javax.xml.XMLConstants/property/accessExternalDTD":
                case "http://javax.xml.XMLConstants/property/accessExternalSchema":
                    return pipe.getParseOptions().getParserProperty(name);
                default:
                    try
                    {
                        return pipe.getConfiguration().getConfigurationProperty(name);
                    }
                    catch (java.lang.IllegalArgumentException cause)
                    {
                        throw new SAXNotSupportedException(cause.getMessage());
                    }
            }
        }

        [Throws(new string[]
        {
            "org.xml.sax.SAXNotRecognizedException",
            "org.xml.sax.SAXNotSupportedException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setProperty(string name, object @object)
        {
            // Secure processing and external DTD access are stored as parser properties. External
            // schema access is refused with SAXNotSupportedException, although getProperty reads
            // it. Other names go to the configuration.
            switch (name)
            {
                case "http://javax.xml.XMLConstants/feature/secure-processing":
                case "http://javax.xml.XMLConstants/property/accessExternalDTD":
                    pipe.getParseOptions().addParserProperties(name, @object);
                    break;
                case "http://javax.xml.XMLConstants/property/accessExternalSchema":
                    throw new SAXNotSupportedException();
                default:
                    try
                    {
                        pipe.getConfiguration().setConfigurationProperty(name, @object);
                    }
                    catch (java.lang.IllegalArgumentException cause)
                    {
                        throw new SAXNotSupportedException(cause.getMessage());
                    }
                    break;
            }
        }
    }
}
