/*
 * Implements the s9api schema manager over a Processor, delegating settings and schema loading to
 * the processor's underlying configuration, which resolver access casts to
 * EnterpriseConfiguration. It keeps its own error reporter, at first a standard reporter with
 * error codes turned off, and load passes it on. setErrorListener wraps a listener in
 * ErrorReporterToListener, and getErrorListener can unwrap only that kind. Checked Saxon
 * exceptions from loading, importing and exporting are rethrown as SaxonApiException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.config;
using java.lang;
using javax.xml.transform;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.lib;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;

#pragma warning disable 1717

namespace com.weldelia.ee.s9api
{
	[SourceFile("SchemaManagerImpl.java")]
	public class SchemaManagerImpl : SchemaManager
	{
		/// <summary>
		/// Shared with every validator created by newSchemaValidator.
		/// </summary>
		private Processor processor;

		/// <summary>
		/// Used only by load; importComponents and exportComponents do not pass it on.
		/// </summary>
		private ErrorReporter errorReporter;

		[LineNumberTable(new byte[]
		{
			159, 165, 104, 103, 102, 103, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SchemaManagerImpl(Processor processor)
		{
			Processor processor2;
			this.processor = (processor2 = processor);
			StandardErrorReporter standardErrorReporter = new StandardErrorReporter();
			standardErrorReporter.setOutputErrorCodes(false);
			errorReporter = standardErrorReporter;
		}

		[LineNumberTable(new byte[]
		{
			159, 181, 122, 147, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setXsdVersion(string version)
		{
			// Only the exact strings "1.0" and "1.1" are accepted; any other value throws
			// IllegalArgumentException.
			if (String.instancehelper_equals(version, "1.0") || String.instancehelper_equals(version, "1.1"))
			{
				processor.setConfigurationProperty(Feature.XSD_VERSION, version);
				return;
			}
			IllegalArgumentException ex = new IllegalArgumentException("XsdVersion");
			throw ex;
		}

		[LineNumberTable((ushort)53)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getXsdVersion()
		{
			// Any internal version other than 10 reads as "1.1"; for example 10 gives "1.0" and 11
			// gives "1.1".
			return processor.getUnderlyingConfiguration().getXsdVersion() != 10 ? "1.1" : "1.0";
		}

		[LineNumberTable(new byte[]
		{
			14, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setErrorListener(ErrorListener listener)
		{
			// Replaces any reporter set through setErrorReporter.
			errorReporter = new ErrorReporterToListener(listener);
		}

		[LineNumberTable(new byte[]
		{
			26, 109, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ErrorListener getErrorListener()
		{
			// Returns null when the current reporter is the default one or one set through
			// setErrorReporter.
			if (errorReporter is ErrorReporterToListener)
			{
				return ((ErrorReporterToListener)errorReporter).getErrorListener();
			}
			return null;
		}

		public override void setErrorReporter(ErrorReporter reporter)
		{
			errorReporter = reporter;
		}

		public override ErrorReporter getErrorReporter()
		{
			return errorReporter;
		}

		[LineNumberTable(new byte[]
		{
			54, 120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setSchemaURIResolver(SchemaURIResolver resolver)
		{
			((EnterpriseConfiguration)processor.getUnderlyingConfiguration()).setSchemaURIResolver(resolver);
		}

		[LineNumberTable(115)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override SchemaURIResolver getSchemaURIResolver()
		{
			// The cast fails with an exception if the underlying configuration is not an
			// EnterpriseConfiguration.
			return ((EnterpriseConfiguration)processor.getUnderlyingConfiguration()).getSchemaURIResolver();
		}

		[LineNumberTable(new byte[]
		{
			82, 191, 10, 2, 97, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.s9api.SaxonApiException"
		})]
		public override void load(Source source)
		{
			try
			{
				// Schema errors go to the current error reporter; a SchemaException is wrapped as
				// SaxonApiException.
				processor.getUnderlyingConfiguration().addSchemaSource(source, errorReporter);
			}
			catch (SchemaException ex4)
			{
				throw new SaxonApiException(ex4);
			}
		}

		[LineNumberTable(new byte[]
		{
			99, 191, 4, 2, 97, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.s9api.SaxonApiException"
		})]
		public override void importComponents(Source source)
		{
			try
			{
				processor.getUnderlyingConfiguration().importComponents(source);
			}
			catch (XPathException ex4)
			{
				throw new SaxonApiException(ex4);
			}
		}

		[LineNumberTable(new byte[]
		{
			116, 108, 119, 144, 115, 185, 2, 97,
			140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.s9api.SaxonApiException"
		})]
		public override void exportComponents(Destination destination)
		{
			try
			{
				Configuration underlyingConfiguration = processor.getUnderlyingConfiguration();
				// Export is refused whenever unresolved schema component references are allowed.
				if (((Boolean)underlyingConfiguration.getConfigurationProperty(Feature.ALLOW_UNRESOLVED_SCHEMA_COMPONENTS)).booleanValue())
				{
					SaxonApiException ex = new SaxonApiException("Exporting to an SCM file is not possible when unresolved references to schema components have been permitted");
					throw ex;
				}
				// The destination supplies the receiver, built with the configuration's default
				// serialization properties.
				Receiver receiver = destination.getReceiver(underlyingConfiguration.makePipelineConfiguration(), underlyingConfiguration.obtainDefaultSerializationProperties());
				underlyingConfiguration.exportComponents(receiver);
			}
			catch (XPathException ex4)
			{
				throw new SaxonApiException(ex4);
			}
		}

		[LineNumberTable(186)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override SchemaValidator newSchemaValidator()
		{
			// Each call creates a new validator on the shared processor; this manager's error
			// reporter is not given to it.
			return new SchemaValidatorImpl(processor);
		}
	}
}
