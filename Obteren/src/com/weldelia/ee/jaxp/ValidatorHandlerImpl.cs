/*
 * Forwards every SAX content, lexical and DTD event unchanged to the Saxon ReceivingContentHandler
 * held in next, and performs no checking of its own. The error handler, resource resolver and
 * properties are read from and written to the shared PipelineConfiguration in pipe. The downstream
 * content handler and the type information come from the TypedContentHandler in finalProxy. The
 * three setters must be called before anything else: the constructor leaves next, finalProxy and
 * pipe null, and every other method dereferences one of them without a check.
 */
namespace com.weldelia.ee.jaxp
{
	/// <summary>
	/// Every behaviour of this handler depends on its three injected collaborators, so it cannot be
	/// used until setPipelineConfiguration, setReceivingContentHandler and setFinalProxy have all
	/// run.
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[] { "org.xml.sax.ContentHandler", "org.xml.sax.ext.LexicalHandler", "org.xml.sax.DTDHandler" })]
	public class ValidatorHandlerImpl : global::javax.xml.validation.ValidatorHandler, global::org.xml.sax.ContentHandler, global::org.xml.sax.ext.LexicalHandler, global::org.xml.sax.DTDHandler
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(42)]
		public ValidatorHandlerImpl()
		{
		}
		
		public virtual void setPipelineConfiguration(global::net.sf.saxon.@event.PipelineConfiguration pipe)
		{
			// The error handler, resolvers and properties are kept on pipe, not on this object. If
			// the pipeline is replaced after those setters, the getters read the new pipeline and
			// the earlier settings are no longer seen.
			this.pipe = pipe;
		}
		
		public virtual void setReceivingContentHandler(global::net.sf.saxon.@event.ReceivingContentHandler rch)
		{
			// Every ContentHandler, LexicalHandler and DTDHandler call below is passed to this
			// handler as it stands.
			next = rch;
		}
		
		public virtual void setFinalProxy(global::com.weldelia.ee.jaxp.TypedContentHandler proxy)
		{
			// setContentHandler, getContentHandler and getTypeInfoProvider all go through this
			// proxy.
			finalProxy = proxy;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 51, 110 })]
		public override void setContentHandler(global::org.xml.sax.ContentHandler receiver)
		{
			// The receiver is stored on the proxy rather than in a field here, so
			// getContentHandler reads it back from the same place.
			finalProxy.setUnderlyingContentHandler(receiver);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(115)]
		public override global::org.xml.sax.ContentHandler getContentHandler()
		{
			return finalProxy.getUnderlyingContentHandler();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 76, 99, 135, 103, 110 })]
		public override void setErrorHandler(global::org.xml.sax.ErrorHandler errorHandler)
		{
			// A null argument is replaced by SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER, so the
			// pipeline is given a non-null handler even when null is passed.
			if (errorHandler == null)
			{
				errorHandler = global::com.weldelia.ee.jaxp.SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER;
			}
			// The wrapper adapts the SAX ErrorHandler to the pipeline's ErrorReporter. It also
			// keeps the original handler so that getErrorHandler can unwrap it later.
			global::com.weldelia.ee.jaxp.SchemaFactoryImpl.ErrorReporterWrappingErrorHandler errorReporter = new global::com.weldelia.ee.jaxp.SchemaFactoryImpl.ErrorReporterWrappingErrorHandler(errorHandler);
			pipe.setErrorReporter(errorReporter);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 92, 108, 104, 108, 141 })]
		public override global::org.xml.sax.ErrorHandler getErrorHandler()
		{
			global::net.sf.saxon.lib.ErrorReporter errorReporter = pipe.getErrorReporter();
			// Only reporters installed as this wrapper type can be unwrapped. A reporter of any
			// other type on pipe makes this method return null.
			if (errorReporter is global::com.weldelia.ee.jaxp.SchemaFactoryImpl.ErrorReporterWrappingErrorHandler)
			{
				global::org.xml.sax.ErrorHandler errorHandler = ((global::com.weldelia.ee.jaxp.SchemaFactoryImpl.ErrorReporterWrappingErrorHandler)errorReporter).getErrorHandler();
				// This is a reference comparison. The draconian handler installed by
				// setErrorHandler(null) is reported as null, so setErrorHandler(null) followed by
				// getErrorHandler() gives back null. Any handler the caller passed in is returned
				// as given.
				return (object)errorHandler != (object)global::com.weldelia.ee.jaxp.SchemaFactoryImpl.DRACONIAN_ERROR_HANDLER ? errorHandler : null;
			}
			return null;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 108, 113, 126 })]
		public override void setResourceResolver(global::org.w3c.dom.ls.LSResourceResolver resourceResolver)
		{
			// Both resolvers are built from the same LSResourceResolver. One is installed as the
			// pipeline's general URI resolver and the other as its schema document resolver, which
			// also receives the pipeline's configuration.
			pipe.setURIResolver(new global::com.weldelia.ee.jaxp.URIResourceResolver(resourceResolver));
			pipe.setSchemaURIResolver(new global::com.weldelia.ee.schema.sdoc.LSSchemaResolver(resourceResolver, pipe.getConfiguration()));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 121, 108, 104, 142 })]
		public override global::org.w3c.dom.ls.LSResourceResolver getResourceResolver()
		{
			// Only the general URI resolver is examined, so the schema resolver has no effect on
			// what this returns.
			global::javax.xml.transform.URIResolver resolver = pipe.getURIResolver();
			// A resolver that did not come from setResourceResolver is not of this wrapper type
			// and yields null.
			if (resolver is global::com.weldelia.ee.jaxp.URIResourceResolver)
			{
				return ((global::com.weldelia.ee.jaxp.URIResourceResolver)resolver).getLSResourceResolver();
			}
			return null;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(188)]
		public override global::javax.xml.validation.TypeInfoProvider getTypeInfoProvider()
		{
			// Type information comes from the proxy, which is the handler that receives the events
			// at the end of the pipeline.
			return finalProxy.getTypeInfoProvider();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 85, 110 })]
		public override void setDocumentLocator(global::org.xml.sax.Locator locator)
		{
			// The locator goes straight to next so that positions reported downstream refer to the
			// parser's input.
			next.setDocumentLocator(locator);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXNotRecognizedException", "org.xml.sax.SAXNotSupportedException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 117, 127, 8, 97 })]
		public override object getProperty(string name)
		{
			try
			{
				// The property name is looked up as a configuration property of the pipeline's
				// configuration, so the value is shared with everything else that uses that
				// configuration.
				return pipe.getConfiguration().getConfigurationProperty(name);
			}
			catch (global::java.lang.IllegalArgumentException ex)
			{
				// An IllegalArgumentException from the configuration becomes a
				// SAXNotSupportedException that keeps only its message. Other exceptions propagate
				// unchanged.
				throw new global::org.xml.sax.SAXNotSupportedException(ex.getMessage());
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXNotRecognizedException", "org.xml.sax.SAXNotSupportedException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 149, 191, 5, 2, 97, 145 })]
		public override void setProperty(string name, object @object)
		{
			try
			{
				// The value is set on the pipeline's configuration, so it also affects other
				// components that share that configuration object.
				pipe.getConfiguration().setConfigurationProperty(name, @object);
			}
			catch (global::java.lang.IllegalArgumentException ex)
			{
				// An IllegalArgumentException for an unknown name or an unacceptable value is
				// converted the same way as in getProperty.
				throw new global::org.xml.sax.SAXNotSupportedException(ex.getMessage());
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(276)]
		public virtual global::com.weldelia.config.EnterpriseConfiguration getConfiguration()
		{
			// The cast fails unless the pipeline was built on an EnterpriseConfiguration.
			return (global::com.weldelia.config.EnterpriseConfiguration)pipe.getConfiguration();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 176, 109 })]
		public override void startDocument()
		{
			// Document boundaries are forwarded without any bookkeeping here, so any per-document
			// state is kept by next.
			next.startDocument();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 186, 109 })]
		public override void endDocument()
		{
			next.endDocument();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 204, 111 })]
		public override void startPrefixMapping(string prefix, string uri)
		{
			// Prefix mappings must reach next before the startElement that uses them, and that
			// order is preserved because each call is forwarded at once.
			next.startPrefixMapping(prefix, uri);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 216, 110 })]
		public override void endPrefixMapping(string prefix)
		{
			next.endPrefixMapping(prefix);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 238, 114 })]
		public override void startElement(string uri, string localName, string qName, global::org.xml.sax.Attributes atts)
		{
			// The Attributes object is passed on as received, so next sees exactly what the parser
			// supplied.
			next.startElement(uri, localName, qName, atts);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 245, 112 })]
		public override void endElement(string uri, string localName, string qName)
		{
			next.endElement(uri, localName, qName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 253, 112 })]
		public override void characters(char[] ch, int start, int length)
		{
			// The buffer, offset and length are passed on untouched, so next must copy any
			// characters it keeps beyond this call.
			next.characters(ch, start, length);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 4, 112 })]
		public override void ignorableWhitespace(char[] ch, int start, int length)
		{
			// Ignorable whitespace is forwarded as a separate event, not merged into characters.
			next.ignorableWhitespace(ch, start, length);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 11, 111 })]
		public override void processingInstruction(string target, string data)
		{
			// Processing instructions are forwarded without any filtering.
			next.processingInstruction(target, data);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 18, 110 })]
		public override void skippedEntity(string name)
		{
			// Skipped entities are forwarded so that next can handle them itself.
			next.skippedEntity(name);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 25, 112 })]
		public virtual void startDTD(string name, string publicId, string systemId)
		{
			// The LexicalHandler events from here on reach next only if the parser was told to
			// report lexical events to this object.
			next.startDTD(name, publicId, systemId);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 32, 109 })]
		public virtual void endDTD()
		{
			next.endDTD();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 39, 110 })]
		public virtual void startEntity(string name)
		{
			next.startEntity(name);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 46, 110 })]
		public virtual void endEntity(string name)
		{
			// Entity boundaries are forwarded in the same order as they arrive, so start and end
			// calls stay paired for next.
			next.endEntity(name);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 53, 109 })]
		public virtual void startCDATA()
		{
			// CDATA boundaries are forwarded so that next can see where each CDATA section begins
			// and ends.
			next.startCDATA();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 60, 109 })]
		public virtual void endCDATA()
		{
			next.endCDATA();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 67, 112 })]
		public virtual void comment(char[] ch, int start, int length)
		{
			// Comment text uses the same buffer, offset and length convention as characters.
			next.comment(ch, start, length);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 74, 112 })]
		public virtual void notationDecl(string name, string publicId, string systemId)
		{
			// The DTDHandler events are forwarded only if the parser was given this object as its
			// DTD handler.
			next.notationDecl(name, publicId, systemId);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 81, 114 })]
		public virtual void unparsedEntityDecl(string name, string publicId, string systemId, string notationName)
		{
			// Unparsed entity declarations are passed to next along with their notation name.
			next.unparsedEntityDecl(name, publicId, systemId, notationName);
		}
		
		// This is the downstream event handler. It is null until setReceivingContentHandler runs,
		// and every event method uses it.
		internal global::net.sf.saxon.@event.ReceivingContentHandler next;
		
		// This proxy holds the caller's content handler and provides the type information. It is
		// null until setFinalProxy runs.
		internal global::com.weldelia.ee.jaxp.TypedContentHandler finalProxy;
		
		// This pipeline holds the error reporter, the resolvers and the configuration. It is null
		// until setPipelineConfiguration runs.
		internal global::net.sf.saxon.@event.PipelineConfiguration pipe;
	}
}
