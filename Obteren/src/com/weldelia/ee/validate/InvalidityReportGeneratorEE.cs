/*
 * Builds an XML validation report from validation failures and pushes it to a Destination or a
 * Receiver. The output document is opened when a destination or receiver is supplied, through a
 * constructor or a setter. startReporting then opens the validation-report root element once, in
 * the REPORT_NS namespace. Each reportInvalidity call counts the failure and appends one error
 * element. endReporting adds a meta-data summary, closes the root and the document, and marks the
 * generator closed. After that the reporting methods do nothing, and endReporting returns null.
 * When the output receiver is a Builder, endReporting returns the tree it built.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr.parser;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.validate
{
	public class InvalidityReportGeneratorEE : InvalidityReportGenerator
	{
		private Destination destination;

		private int warningCount;

		private int errorCount;

		private string xsdversion;

		private string systemId;

		private string schemaName;

		private net.sf.saxon.@event.Builder builder;

		/// <summary>
		/// Set by endReporting; once true, startReporting and reportInvalidity return at once and
		/// endReporting returns null.
		/// </summary>
		private bool closed;

		private Push.Document doc;

		private Push.Element report;

		/// <summary>
		/// Ensures the root element and its system-id attribute are written only on the first
		/// startReporting call.
		/// </summary>
		internal bool started;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			0,
			233,
			50,
			103,
			103,
			103,
			107,
			103,
			167,
			231,
			160,
			167,
			231,
			159,
			96
		})]
		public InvalidityReportGeneratorEE(Configuration config) : base(config)
		{
			this.destination = null;
			this.warningCount = 0;
			this.errorCount = 0;
			this.xsdversion = "1.0";
			this.systemId = null;
			this.schemaName = null;
			this.closed = false;
			this.started = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.s9api.SaxonApiException"
		})]
		[LineNumberTable(new byte[]
		{
			59,
			103,
			98,
			107,
			10,
			166,
			178
		})]
		public virtual void setDestination(Destination destination)
		{
			this.destination = destination;
			Receiver receiver = destination.getReceiver(this.getConfiguration().makePipelineConfiguration(), this.getConfiguration().obtainDefaultSerializationProperties());
			// Opening the document here means setDestination must be called before startReporting
			// whenever the one-argument constructor was used.
			this.doc = new PushToReceiver(receiver).document(true);
		}

		public virtual Destination getDestination()
		{
			return this.destination;
		}

		public override void setXsdVersion(string version)
		{
			this.xsdversion = version;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			100,
			104,
			129,
			103,
			131,
			188,
			2,
			193,
			139,
			199,
			112,
			150,
			136,
			223,
			10,
			2,
			97,
			172
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public override void startReporting(string systemId)
		{
			if (this.closed)
			{
				return;
			}
			// A system ID that java.net.URI can parse is stored in its URI string form; on a
			// URISyntaxException the raw string stays in place.
			this.systemId = systemId;
			if (systemId != null)
			{
				try
				{
					this.systemId = new java.net.URI(systemId).toString();
				}
				catch (java.net.URISyntaxException)
				{
				}
			}
			// Later calls only update systemId, which reportInvalidity uses to leave out system-id
			// attributes that match it; the root attribute keeps the first value.
			if (!this.started)
			{
				try
				{
					this.started = true;
					this.doc.setDefaultNamespace(net.sf.saxon.lib.InvalidityReportGenerator.REPORT_NS);
					this.report = this.doc.element("validation-report");
					if (this.systemId != null)
					{
						this.report.attribute("system-id", this.systemId);
					}
				}
				catch (SaxonApiException ex)
				{
					throw new XPathException(ex);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			160,
			131,
			104,
			130,
			134,
			104,
			208,
			107,
			139,
			185,
			2,
			97,
			140,
			104,
			140
		})]
		public override Sequence endReporting()
		{
			if (this.closed)
			{
				return null;
			}
			// The meta-data element is written after all error elements, as the last child of the
			// report, before anything is closed.
			this.createMetaData();
			try
			{
				if (!this.started)
				{
					throw new java.lang.IllegalStateException("Reporting not started");
				}
				this.report.close();
				this.doc.close();
				this.closed = true;
			}
			catch (SaxonApiException ex)
			{
				throw new XPathException(ex);
			}
			// builder is set only when a Receiver that is a Builder was supplied; its current root
			// is the finished report tree, and in every other case the base class result is
			// returned.
			if (this.builder != null)
			{
				return this.builder.getCurrentRoot();
			}
			return base.endReporting();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(204)]
		private string ifPositive(int value)
		{
			// With the Push API, a null attribute value writes no attribute, so negative values
			// (for example a line number of -1) drop the attribute, while 0 is written as "0".
			if (value < 0)
			{
				return null;
			}
			return java.lang.String.valueOf(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			160,
			165,
			113,
			117,
			127,
			20,
			107,
			127,
			16,
			127,
			10,
			102,
			118,
			112,
			102,
			113,
			112,
			184,
			2,
			97,
			140
		})]
		public override void createMetaData()
		{
			try
			{
				Push.Element metaData = this.report.element("meta-data");
				// The validator name is the product name, a hyphen and the configuration's edition
				// code.
				metaData.element("validator").attribute("name", new java.lang.StringBuilder().append(net.sf.saxon.Version.getProductName()).append("-").append(this.getConfiguration().getEditionCode()).toString()).attribute("version", net.sf.saxon.Version.getProductVersion());
				// errors is the number of reportInvalidity calls made before closing.
				metaData.element("results").attribute("errors", java.lang.String.valueOf(this.errorCount)).attribute("warnings", java.lang.String.valueOf(this.warningCount));
				metaData.element("schema").attribute("file", this.schemaName).attribute("xsd-version", this.xsdversion);
				// The run time is the current date-time when endReporting is called, not when
				// reporting started.
				metaData.element("run").attribute("at", DateTimeValue.getCurrentDateTime(null).getStringValue());
				metaData.close();
			}
			catch (SaxonApiException ex)
			{
				throw new XPathException(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.s9api.SaxonApiException"
		})]
		[LineNumberTable(new byte[]
		{
			11,
			233,
			39,
			103,
			103,
			103,
			107,
			103,
			167,
			231,
			160,
			167,
			231,
			159,
			107,
			103,
			179,
			114
		})]
		public InvalidityReportGeneratorEE(Configuration config, Destination destination) : base(config)
		{
			this.destination = null;
			this.warningCount = 0;
			this.errorCount = 0;
			this.xsdversion = "1.0";
			this.systemId = null;
			this.schemaName = null;
			this.closed = false;
			this.started = false;
			this.destination = destination;
			Receiver receiver = destination.getReceiver(config.makePipelineConfiguration(), config.obtainDefaultSerializationProperties());
			this.doc = new PushToReceiver(receiver).document(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			26,
			233,
			24,
			103,
			103,
			103,
			107,
			103,
			167,
			231,
			160,
			167,
			231,
			159,
			122,
			104,
			140,
			135,
			191,
			5,
			2,
			97,
			172
		})]
		public InvalidityReportGeneratorEE(Configuration config, net.sf.saxon.@event.Receiver receiver) : base(config)
		{
			this.destination = null;
			this.warningCount = 0;
			this.errorCount = 0;
			this.xsdversion = "1.0";
			this.systemId = null;
			this.schemaName = null;
			this.closed = false;
			this.started = false;
			if (receiver is net.sf.saxon.@event.Builder)
			{
				this.builder = (net.sf.saxon.@event.Builder)receiver;
			}
			// Events pass through a NamespaceReducer before reaching the supplied receiver.
			NamespaceReducer reducer = new NamespaceReducer(receiver);
			try
			{
				this.doc = new PushToReceiver(reducer).document(true);
			}
			catch (SaxonApiException ex)
			{
				// Unlike setReceiver, this constructor reports the failure as a checked
				// XPathException.
				throw XPathException.makeXPathException(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			40,
			104,
			140,
			135,
			191,
			5,
			2,
			97,
			177
		})]
		public virtual void setReceiver(net.sf.saxon.@event.Receiver receiver)
		{
			if (receiver is net.sf.saxon.@event.Builder)
			{
				this.builder = (net.sf.saxon.@event.Builder)receiver;
			}
			NamespaceReducer reducer = new NamespaceReducer(receiver);
			try
			{
				this.doc = new PushToReceiver(reducer).document(true);
			}
			catch (SaxonApiException ex)
			{
				// setReceiver declares no checked exception, so the XPathException is wrapped in
				// an UncheckedXPathException.
				XPathException ex2 = XPathException.makeXPathException(ex);
				throw new UncheckedXPathException(ex2);
			}
		}

		public override void setSystemId(string id)
		{
			this.systemId = id;
		}

		public override void setSchemaName(string name)
		{
			this.schemaName = name;
		}

		public override int getErrorCount()
		{
			return this.errorCount;
		}

		public override int getWarningCount()
		{
			return this.warningCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			111,
			104,
			129,
			142,
			119,
			118,
			117,
			149,
			63,
			4,
			140,
			117,
			112,
			123,
			155,
			107,
			108,
			127,
			3,
			146,
			37,
			172,
			63,
			6,
			173,
			42,
			173,
			42,
			172,
			37,
			172,
			63,
			6,
			133,
			101,
			133,
			218,
			2,
			98,
			141
		})]
		public override void reportInvalidity(Invalidity failure)
		{
			if (this.closed)
			{
				return;
			}
			// The count is raised before the error element is built, so a failure that throws
			// below is still counted.
			this.errorCount++;
			try
			{
				// The system-id attribute appears only when the failure's system ID differs from
				// the report's own; null path values and negative line, column or schema-part
				// values leave those attributes out.
				Push.Element error = this.report.element("error").attribute("line", this.ifPositive(failure.getLineNumber())).attribute("column", this.ifPositive(failure.getColumnNumber())).attribute("path", (failure.getPath() == null) ? null : failure.getPath().toString()).attribute("system-id", (failure.getSystemId() == null || failure.getSystemId().Equals(this.systemId)) ? null : failure.getSystemId()).attribute("xsd-part", this.ifPositive(failure.getSchemaPart())).attribute("constraint", failure.getConstraintReference()).attribute("context-path", (failure.getContextPath() == null) ? null : failure.getContextPath().toString());
				Push.Element element = error.text(java.lang.CharSequence.Cast(failure.getMessage()));
				if (failure is ValidationFailure)
				{
					java.util.Iterator iterator = ((ValidationFailure)failure).getOffendingNodes().iterator();
					while (iterator.hasNext())
					{
						NodeInfo nodeInfo = (NodeInfo)iterator.next();
						// content is written only for text nodes (kind 3) shorter than 200
						// characters; a 250-character text node, or any element, gets no content
						// attribute.
						element.element("contributing-node").attribute("type", net.sf.saxon.type.Type.displayTypeName(nodeInfo)).attribute("content", (nodeInfo.getNodeKind() != 3 || nodeInfo.getStringValue().Length >= 200) ? null : nodeInfo.getStringValue()).attribute("line", this.ifPositive(nodeInfo.getLineNumber())).attribute("column", this.ifPositive(nodeInfo.getColumnNumber())).attribute("path", Navigator.getPath(nodeInfo)).attribute("system-id", (nodeInfo.getSystemId() == null || nodeInfo.getSystemId().Equals(this.systemId)) ? null : nodeInfo.getSystemId()).close();
					}
				}
				element.close();
			}
			catch (SaxonApiException ex)
			{
				throw new XPathException(ex);
			}
		}
	}
}
