/*
 * Decides whether an xsl:merge source can be streamed and, at run time, turns each of its source
 * documents into a pull iterator fed by streamed parsing. checkStreamability wraps the row select
 * in a snapshot call, checks that the inner select is striding and stores the inverted action on
 * the merge source; otherwise it warns and falls back to unstreamed execution, or raises a static
 * error. makeSourceIterators creates one DocumentPusher per for-each-source URI, and PushToPull
 * drives each one. sendDocument then parses the document through a WatchManager whose StreamWatch
 * runs that inverted action, so invertedAction must already be set. computeStreamability
 * separately requires the merge's controlling expressions to be grounded.
 */
using System;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.sort;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;

namespace com.weldelia.ee.stream.adjunct
{
	public class MergeInstrAdjunct : StreamingAdjunct
	{
		[LineNumberTable((ushort)33)]
		public MergeInstrAdjunct()
		{
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[]
		{ 159, 178, 113, 98, 102, 109, 108, 135, 118, 136,
		  142, 100, 145, 103, 110, 6, 167, 136, 107, 110, 98, 142,
		  106, 174, 102, 109, 103, 105, 108, 127, 0, 127, 3, 98,
		  124, 103, 101, 105, 108, 127, 0, 127, 3, 98, 115, 104,
		  168
		})]
		public static void checkStreamability(MergeInstr.MergeSource mergeSource, Configuration config)
		{
			// Streaming is rejected outright when the configuration's streamability feature is
			// "off". The reasons collected in list feed the message built at the end.
			string setting = (string)config.getConfigurationProperty(Feature.STREAMABILITY);
			int streamable = 1;
			List list = new ArrayList();
			if (string.Equals(setting, "off"))
			{
				list.add("Streaming is disabled at the Saxon Configuration level");
				streamable = 0;
			}
			else
			{
				// The row select is judged against an element context item with striding posture.
				ContextItemStaticInfoEE parameter = new ContextItemStaticInfoEE(NodeKindTest.ELEMENT, false, Posture.STRIDING);
				Expression rowSelect = mergeSource.getRowSelect();
				Expression feedExpression;
				// A row select that is already a snapshot call is unwrapped for analysis. Any
				// other select is wrapped in snapshot and stored back on the merge source, so a
				// later check finds the call and does not wrap it twice. Either way, rowSelect
				// holds the inner expression and feedExpression the snapshot call.
				if (rowSelect.isCallOn(ClassLiteral<SnapshotFn>.Value))
				{
					feedExpression = rowSelect;
					rowSelect = ((SystemFunctionCall)rowSelect).getArg(0);
				}
				else
				{
					feedExpression = SystemFunction.makeCall("snapshot", rowSelect.getRetainedStaticContext(), new Expression[] { mergeSource.getRowSelect() });
					mergeSource.setRowSelect(feedExpression);
				}
				PostureAndSweep streamability = Streamability.getStreamability(rowSelect, parameter, list);
				// Only a striding select can be streamed here. Any other posture adds a reason and
				// marks the source as not streamable.
				if (streamability.getPosture() != Posture.STRIDING)
				{
					streamable = 0;
					list.add("The select expression for the merge source is not striding");
				}
				else
				{
					Streamability.getStreamability(feedExpression, parameter, list);
					// The inverted snapshot expression becomes the action that sendDocument's
					// StreamWatch runs against each parsed document.
					mergeSource.invertedAction = Inversion.invertExpression(feedExpression, false);
				}
			}
			if (streamable != 0)
			{
				return;
			}
			// With fallback enabled, the reasons become one warning and the source runs
			// unstreamed. For example, reasons "A" and "B" give the message "Executing without
			// streaming. A. B. ".
			bool fallback = config.getBooleanProperty(Feature.STREAMING_FALLBACK);
			if (fallback)
			{
				FastStringBuffer fastStringBuffer = new FastStringBuffer(120);
				fastStringBuffer.append("Executing without streaming. ");
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					string item = (string)iterator.next();
					fastStringBuffer.append(item + ". ");
				}
				config.makeErrorReporter().report(new XmlProcessingIncident(fastStringBuffer.ToString()).asWarning());
				mergeSource.streamable = false;
				return;
			}
			FastStringBuffer fastStringBuffer2 = new FastStringBuffer(120);
			fastStringBuffer2.append("Streaming requested for xsl:merge, but the construct is not streamable. ");
			Iterator iterator2 = list.iterator();
			while (iterator2.hasNext())
			{
				string item2 = (string)iterator2.next();
				fastStringBuffer2.append(item2 + ". ");
			}
			// Without fallback, the same reasons form static error XTSE3430.
			XPathException ex = new XPathException(fastStringBuffer2.ToString(), "XTSE3430");
			ex.setIsStaticError(true);
			throw ex;
		}

		[LineNumberTable(new byte[]
		{ 41, 108, 120, 127, 4, 108, 134, 127, 4, 108, 134, 127,
		  13, 108, 230, 53, 233, 78
		})]
		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			// Merge sources are checked in order, and the first failing rule returns UNCLASSIFIED
			// after adding one reason. If nothing fails, or there are no sources, the whole
			// instruction is grounded.
			MergeInstr mergeInstr = (MergeInstr)getExpression();
			MergeInstr.MergeSource[] mergeSources = mergeInstr.getMergeSources();
			int count = mergeSources.Length;
			int index = 0;
			while (index < count)
			{
				MergeInstr.MergeSource mergeSource = mergeSources[index];
				if (mergeSource.getForEachItem() != null && !Streamability.getStreamability(mergeSource.getForEachItem(), contextInfo, reasons).equals(PostureAndSweep.GROUNDED))
				{
					reasons.add("The for-each-item expression, if present, must be grounded and motionless");
					return PostureAndSweep.UNCLASSIFIED;
				}
				if (mergeSource.getForEachSource() != null && !Streamability.getStreamability(mergeSource.getForEachSource(), contextInfo, reasons).equals(PostureAndSweep.GROUNDED))
				{
					reasons.add("The for-each-source expression, if present, must be grounded and motionless");
					return PostureAndSweep.UNCLASSIFIED;
				}
				// The select itself must be grounded only when neither for-each attribute is
				// present.
				if (mergeSource.getForEachItem() == null && mergeSource.getForEachSource() == null && !Streamability.getStreamability(mergeSource.getRowSelect(), contextInfo, reasons).equals(PostureAndSweep.GROUNDED))
				{
					reasons.add("If neither of the attributes for-each-item or for-each-source is present, the select expression must be grounded and motionless");
					return PostureAndSweep.UNCLASSIFIED;
				}
				index++;
			}
			return PostureAndSweep.GROUNDED;
		}

		[LineNumberTable(new byte[]
		{ 73, 102, 141, 109, 113, 108, 108, 140, 104, 241,
		  92, 111, 104, 106, 106, 139, 105, 101
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Signature("(Lnet/sf/saxon/expr/sort/MergeInstr$MergeSource;Lnet/sf/saxon/expr/PackageData;Lnet/sf/saxon/expr/XPathContext;)Ljava/util/List<Lnet/sf/saxon/expr/ContextMappingIterator;>;")]
		public static List makeSourceIterators(MergeInstr.MergeSource ms, PackageData pd, XPathContext c1)
		{
			// Builds one iterator per item of the for-each-source expression, in its order, so
			// that expression must be present; an empty result gives an empty list.
			List list = new ArrayList();
			SequenceIterator iterator = ms.getForEachSource().iterate(c1);
			Item item;
			while ((item = iterator.next()) != null)
			{
				// Each document gets its own copy of the configuration's parse options, carrying
				// the source's validation mode, top-level type and accumulators.
				ParseOptions options = new ParseOptions(c1.getConfiguration().getParseOptions());
				options.setSchemaValidationMode(ms.validation);
				options.setTopLevelType(ms.schemaType);
				options.setApplicableAccumulators(ms.accumulators);
				string href = item.getStringValue();
				PushToPull.Pusher pusher = new MergeInstrAdjunct.DocumentPusher(pd, ms, href, options);
				// PushToPull turns the pusher's events into a pull iterator, so parsing proceeds
				// as the merge reads items.
				SequenceIterator sourceIterator = new PushToPull(pusher, c1).getIterator();
				XPathContextMinor xPathContextMinor = c1.newMinorContext();
				((XPathContext)xPathContextMinor).trackFocus(sourceIterator);
				MergeInstr.MergeKeyMappingFunction function = new MergeInstr.MergeKeyMappingFunction(xPathContextMinor, ms);
				ContextMappingIterator contextMappingIterator = new ContextMappingIterator(function, xPathContextMinor);
				list.add(contextMappingIterator);
			}
			return list;
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(new byte[] { 84, 104, 104, 103, 103, 136, 103, 104, 136, 141, 108, 172, 131, 117, 180, 153, 127, 17 })]
		private static void sendDocument(PackageData thePackageData, MergeInstr.MergeSource ms, string href, ParseOptions opts, Outputter o, XPathContext c2)
		{
			// Called from DocumentPusher.push, it sends parse events through a WatchManager that
			// writes to outputter o.
			Controller controller = c2.getController();
			XPathContextMajor xPathContextMajor = c2.newContext();
			// The new major context has no current template rule while the inverted action runs.
			xPathContextMajor.setCurrentTemplateRule(null);
			PipelineConfiguration pipelineConfiguration = controller.makePipelineConfiguration();
			pipelineConfiguration.setXPathContext(c2);
			WatchManager watchManager = new WatchManager(pipelineConfiguration);
			watchManager.setXPathContext(c2);
			watchManager.setOutputter(o);
			AccumulatorRegistryEE accumulatorRegistryEE = (AccumulatorRegistryEE)thePackageData.getAccumulatorRegistry();
			// Selected accumulators are registered only when the package has a registry and the
			// source names accumulators.
			if (accumulatorRegistryEE != null && ms.accumulators != null)
			{
				AccumulatorRegistryEE.registerSelectedAccumulators(watchManager, ms.accumulators);
			}
			object m = watchManager;
			// For a stylesheet package that strips type annotations, an annotation stripper sits
			// in front of the watch manager and becomes the receiver m.
			if (thePackageData is StylesheetPackage && ((StylesheetPackage)thePackageData).isStripsTypeAnnotations())
			{
				m = thePackageData.getConfiguration().getAnnotationStripper((WatchManager)m);
			}
			watchManager.addWatch(new StreamWatch((Inversion)ms.invertedAction, watchManager, xPathContextMajor), true);
			string href2 = href;
			string baseURI = ms.baseURI;
			XPathContext context = c2;
			net.sf.saxon.s9api.Location location = ms.location;
			// The document at href, resolved against the source's base URI, is parsed with opts,
			// and its events are sent to m.
			DocumentFn.sendDoc(href2, baseURI, context, location, (Receiver)m, opts);
		}

		/// <summary>
		/// Holds one merge source's parse arguments until PushToPull asks for events, then forwards
		/// them to sendDocument with the outputter and context it is given.
		/// </summary>
		private sealed class DocumentPusher : PushToPull.Pusher
		{
			private readonly PackageData packageData;

			private readonly MergeInstr.MergeSource mergeSource;

			private readonly string href;

			private readonly ParseOptions options;

			internal DocumentPusher(PackageData packageData, MergeInstr.MergeSource mergeSource, string href, ParseOptions options)
			{
				this.packageData = packageData;
				this.mergeSource = mergeSource;
				this.href = href;
				this.options = options;
			}

			public void push(Outputter outputter, XPathContext context)
			{
				MergeInstrAdjunct.sendDocument(packageData, mergeSource, href, options, outputter, context);
			}
		}
	}
}
