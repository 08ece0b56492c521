/*
 * Builds XPath factories bound to an enterprise configuration and lets callers add schemas to that
 * configuration. The default constructor creates the configuration, sets its schema validation
 * mode to 2 and registers the factory as its processor, all before installing it. The
 * configuration therefore already points back at its factory when it becomes current. addSchema
 * acts on whatever configuration getConfiguration returns at the time of the call.
 */
namespace com.weldelia.config
{
	public class EnterpriseXPathFactory : net.sf.saxon.xpath.XPathFactoryImpl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 170, 104, 102, 103, 103, 105
		})]
		public EnterpriseXPathFactory()
		{
			global::com.weldelia.config.EnterpriseConfiguration enterpriseConfiguration = new com.weldelia.config.EnterpriseConfiguration();
			enterpriseConfiguration.setSchemaValidationMode(2);
			enterpriseConfiguration.setProcessor(this);
			this.setConfiguration(enterpriseConfiguration);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 186, 104, 105
		})]
		public EnterpriseXPathFactory(global::com.weldelia.config.EnterpriseConfiguration config)
		{
			this.setConfiguration(config);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"javax.xml.transform.TransformerException"
		})]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			8, 108, 103, 103, 107, 106,
			104
		})]
		public virtual void addSchema(global::javax.xml.transform.Source schemaSource)
		{
			// The schema is read through SchemaReader with a new compiler and an XSLT-tagged
			// pipeline configuration, and the same compiler then validates the resulting document.
			// The cast fails if the current configuration is not an EnterpriseConfiguration.
			global::com.weldelia.config.EnterpriseConfiguration enterpriseConfiguration = (com.weldelia.config.EnterpriseConfiguration)this.getConfiguration();
			global::com.weldelia.ee.schema.SchemaCompiler schemaCompiler = enterpriseConfiguration.newSchemaCompiler();
			global::net.sf.saxon.@event.PipelineConfiguration pipelineConfiguration = enterpriseConfiguration.makePipelineConfiguration();
			pipelineConfiguration.setHostLanguage(net.sf.saxon.s9api.HostLanguage.XSLT);
			global::com.weldelia.ee.schema.sdoc.SchemaDocument schemaDocument = global::com.weldelia.ee.schema.sdoc.SchemaReader.read(schemaSource, schemaCompiler, pipelineConfiguration, null);
			schemaCompiler.validate(schemaDocument);
		}
	}
}
