/*
 * Builds transformer factories around an enterprise configuration and lets callers load extra
 * schemas into it, or replace it with one read from a configuration file. The default constructor
 * creates the configuration and passes it to the base factory. It then fetches the configuration
 * back and registers the factory as its processor. addSchema and setAttribute both go through
 * getConfiguration, so they act on whichever configuration is current when they are called.
 */
namespace com.weldelia.config
{
	public class EnterpriseTransformerFactory : ProfessionalTransformerFactory
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 173, 109, 108, 137
		})]
		public EnterpriseTransformerFactory() : base((ProfessionalConfiguration)new com.weldelia.config.EnterpriseConfiguration())
		{
			// The configuration can only be created inside the base constructor call, so it is
			// fetched back here. The cast holds because the object just passed in is an
			// EnterpriseConfiguration.
			global::com.weldelia.config.EnterpriseConfiguration enterpriseConfiguration = (com.weldelia.config.EnterpriseConfiguration)this.getConfiguration();
			enterpriseConfiguration.setProcessor(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 185, 104, 105
		})]
		public EnterpriseTransformerFactory(EnterpriseConfiguration config)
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
			6, 108, 103, 103, 107, 106,
			104
		})]
		public virtual void addSchema(global::javax.xml.transform.Source schemaSource)
		{
			// The schema is read with a fresh compiler from the current configuration and a
			// pipeline configuration tagged as XSLT. The same compiler then validates the
			// resulting document. The cast requires the current configuration to be an
			// EnterpriseConfiguration.
			global::com.weldelia.config.EnterpriseConfiguration enterpriseConfiguration = (com.weldelia.config.EnterpriseConfiguration)this.getConfiguration();
			global::com.weldelia.ee.schema.SchemaCompiler schemaCompiler = enterpriseConfiguration.newSchemaCompiler();
			global::net.sf.saxon.@event.PipelineConfiguration pipelineConfiguration = enterpriseConfiguration.makePipelineConfiguration();
			pipelineConfiguration.setHostLanguage(net.sf.saxon.s9api.HostLanguage.XSLT);
			global::com.weldelia.ee.schema.sdoc.SchemaDocument schemaDocument = global::com.weldelia.ee.schema.sdoc.SchemaReader.read(schemaSource, schemaCompiler, pipelineConfiguration, null);
			schemaCompiler.validate(schemaDocument);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			28, 109, 134, 191, 20, 2, 97, 140,
			98, 136
		})]
		public override void setAttribute(global::System.String name, global::System.Object value)
		{
			// Only this exact key is intercepted. The value is cast to a String file path, read
			// into a new configuration, and that configuration replaces the current one. A read
			// failure is rethrown as an IllegalArgumentException wrapping the XPathException, and
			// a non-String value fails at the cast.
			if (global::java.lang.String.instancehelper_equals(name, "http://saxon.sf.net/feature/configuration-file"))
			{
				global::com.weldelia.config.pe.ConfigurationReaderPE configurationReaderPE = new global::com.weldelia.config.pe.ConfigurationReaderPE();
				try
				{
					this.setConfiguration(configurationReaderPE.makeConfiguration(new global::javax.xml.transform.stream.StreamSource(new global::java.io.File((global::System.String)value))));
				}
				catch (global::net.sf.saxon.trans.XPathException e)
				{
					throw new global::java.lang.IllegalArgumentException(e);
				}
			}
			else
			{
				base.setAttribute(name, value);
			}
		}
	}
}
