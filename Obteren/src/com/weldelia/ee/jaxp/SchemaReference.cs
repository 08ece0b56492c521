/*
 * Wraps a PreparedSchema as a JAXP Schema and builds validators for it. newValidator hands the
 * schema and a new pipeline configuration to ValidatorImpl. newValidatorHandler wires a SAX chain
 * in which a ReceivingContentHandler feeds the configuration's document validator, and the
 * validator's typed output reaches a TypedContentHandler that records element and attribute types.
 */
using com.weldelia.config;
using com.weldelia.ee.jaxp;
using com.weldelia.ee.schema;
using IKVM.Attributes;
using javax.xml.transform;
using javax.xml.validation;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using org.xml.sax.helpers;

namespace com.weldelia.ee.jaxp
{
	/// <summary>An implementation of the JAXP Schema interface, which encapsulates a reference to a PreparedSchema.
	/// </summary>
	public class SchemaReference : Schema
	{
		private PreparedSchema schema;

		[LineNumberTable(new byte[]
		{
			159, 174, 104, 103
		})]
		public SchemaReference(PreparedSchema schema)
		{

			this.schema = schema;
		}

		/// <summary>Get the Saxon PreparedSchema that this SchemaReference encapsulates
		/// </summary>
		/// <returns>the underlying PreparedSchema
		/// </returns>
		public virtual PreparedSchema getPreparedSchema()
		{
			return schema;
		}

		[LineNumberTable(new byte[]
		{
			5, 113, 107
		})]
		public override Validator newValidator()
		{
			// Each validator gets its own pipeline configuration, made from the schema's
			// configuration, with XSLT as the host language.
			PipelineConfiguration pipeConfig = schema.getConfiguration().makePipelineConfiguration();
			pipeConfig.setHostLanguage(HostLanguage.XSLT);
			return new ValidatorImpl(pipeConfig, schema);
		}

		[LineNumberTable(new byte[]
		{
			17, 108, 103, 139, 102, 135,
			139, 102, 103, 107, 103, 135,
			150, 103, 105, 136, 103, 104,
			105, 104
		})]
		public override ValidatorHandler newValidatorHandler()
		{
			EnterpriseConfiguration config = schema.getConfiguration();
			PipelineConfiguration pipeConfig = config.makePipelineConfiguration();
			pipeConfig.setHostLanguage(HostLanguage.XSLT);
			TypedContentHandler th = new TypedContentHandler();
			th.setPipelineConfiguration(pipeConfig);
			th.setUnderlyingContentHandler(new XMLFilterImpl());
			ParseOptions options = new ParseOptions();
			// The same options object, with validation mode 1, no whitespace stripping and
			// entity-reference checks, goes both to the pipeline and to getDocumentValidator.
			options.setSchemaValidationMode(1);
			options.setSpaceStrippingRule(NoElementsSpaceStrippingRule.getInstance());
			options.setCheckEntityReferences(checkEntityReferences: true);
			pipeConfig.setParseOptions(options);
		    // The validator receives events from receivingContentHandler and writes them to th,
		    // using the schema's system ID.
		    Receiver receiver = config.getDocumentValidator(th, schema.getSystemId(), options, null);
			ReceivingContentHandler receivingContentHandler = new ReceivingContentHandler();
			receivingContentHandler.setReceiver(receiver);
			receivingContentHandler.setPipelineConfiguration(pipeConfig);
			ValidatorHandlerImpl validatorHandlerImpl = new ValidatorHandlerImpl();
			validatorHandlerImpl.setPipelineConfiguration(pipeConfig);
			validatorHandlerImpl.setReceivingContentHandler(receivingContentHandler);
			// validatorHandlerImpl is given the entry point of the chain and, as its final proxy,
			// the TypedContentHandler at the other end.
			validatorHandlerImpl.setFinalProxy(th);
			return validatorHandlerImpl;
		}
	}
}
