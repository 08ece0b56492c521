/*
 * Parses the string value of the first argument as XML and returns the root node built from it.
 * The text goes through a SAX source into the controller's builder. Space stripping, and possibly
 * annotation stripping, come from the stylesheet package when there is one. setXMLReader is a hook
 * called after those options are set, so a subclass can install its own reader and override
 * earlier settings before parsing starts.
 */
using IKVM.Runtime;
using com.weldelia.config;
using ikvm.@internal;
using java.io;
using java.lang;
using javax.xml.transform;
using javax.xml.transform.sax;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using org.xml.sax;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
	public class Parse : SystemFunction
	{

		/// <summary>
		/// Does nothing here, so the parse options keep their default reader.
		/// </summary>
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		protected internal virtual void setXMLReader(Configuration config, ParseOptions source)
		{
		}

		[LineNumberTable(32)]
		public Parse()
		{
		}

		[LineNumberTable(new byte[]
	{
		4, 103, 103, 110, 108, 104, 109, 105, 109, 104,
		105, 151, 100, 103, 109, 105, 115, 110, 177, 140,
		114, 105, 127, 6, 127, 3, 105, 103
	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public virtual NodeInfo call(XPathContext context, Sequence[] arguments)
		{
			Controller controller = context.getController();
			Configuration configuration = controller.getConfiguration();
			AtomicValue atomicValue = (AtomicValue)arguments[0].head();
			StringReader stringReader = new StringReader(atomicValue.getStringValue());
			InputSource inputSource = new InputSource(stringReader);
			// Both the input source and the SAX source take the static base URI as their system
			// id, the base for resolving relative references inside the parsed text.
			inputSource.setSystemId(this.getStaticBaseUriString());
			SAXSource saxsource = new SAXSource(inputSource);
			((Source)saxsource).setSystemId(this.getStaticBaseUriString());
			Builder builder = controller.makeBuilder();
			if (builder is TinyBuilder)
			{
				((TinyBuilder)builder).setStatistics(configuration.getTreeStatistics().TINY_DOCUMENT_STATISTICS);
			}
			// obj is the head of the pipeline: either the builder itself or an annotation stripper
			// wrapping it. The result is still read from builder.
			object obj = builder;
			ParseOptions parseOptions = new ParseOptions();
			PackageData packageData = this.getRetainedStaticContext().getPackageData();
			if (packageData is StylesheetPackage)
			{
				parseOptions.setSpaceStrippingRule(((StylesheetPackage)packageData).getSpaceStrippingRule());
				if (((StylesheetPackage)packageData).isStripsTypeAnnotations())
				{
					obj = configuration.getAnnotationStripper((Builder)obj);
				}
			}
			else
			{
				// Outside a stylesheet package, the ignorable-whitespace rule is used instead.
				parseOptions.setSpaceStrippingRule(IgnorableSpaceStrippingRule.getInstance());
			}
			parseOptions.setErrorReporter(context.getController().getErrorReporter());
			this.setXMLReader(configuration, parseOptions);
			((Receiver)obj).setPipelineConfiguration(builder.getPipelineConfiguration());
			Sender.send(saxsource, (Receiver)obj, parseOptions);
			// The root is taken before builder.reset(), which is called once the parse is
			// complete.
			NodeInfo currentRoot = builder.getCurrentRoot();
			builder.reset();
			return currentRoot;
		}
	}
}
