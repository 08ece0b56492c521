/*
 * Runs the body of a source-document instruction against a streamed input document instead of a
 * built tree. At compile time, checkStreamability tests whether the body is grounded when the
 * context is a grazing node. If it is not, the instruction either falls back to an ordinary
 * SourceDocument or throws error XTSE3430. Otherwise prepareForStreaming inverts the body into the
 * Inversion held in action. push installs that Inversion as a StreamWatch on a WatchManager, which
 * receives parse events from DocumentFn.sendDoc, and iterate pulls from push through PushToPull.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using java.lang;
using java.net;
using net.sf.saxon;
using net.sf.saxon.pattern;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.@event;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using Exception=System.Exception;

namespace com.weldelia.ee.stream
{
	/// <summary>
	/// Adds streaming on top of SourceDocument and implements PushToPull.Pusher so that iterate can
	/// drive push.
	/// </summary>
	public class StreamInstr : SourceDocument, PushToPull.Pusher
	{
		[LineNumberTable(new byte[]
			{
				159, 185, 107
			})]
		public StreamInstr(Expression hrefExp, Expression body, ParseOptions options)
			: base(hrefExp, body, options)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(new byte[]
			{
				159, 116, 100, 135, 99, 108, 135, 119, 104, 112, 
				143, 99, 118, 236, 69, 102, 109, 100, 140, 108, 
				127, 0, 116, 98, 126, 104, 100, 109, 159, 0, 
				173
			})]
		public virtual Expression checkStreamability(java.util.List reasons, bool enabled, bool strict)
		{
			// The boolean arguments are copied into int flags, and later tests compare them
			// against zero.
			int flag1 = enabled ? 1 : 0;
			int flag2 = strict ? 1 : 0;
			Configuration configuration = getConfiguration();
			int flag3;
			if (flag1 == 0)
			{
				reasons.add((object) "Streaming is disabled for this Saxon Configuration");
				flag3 = 0;
			}
			else
			{
				// Streamability is judged with the context item as any item at grazing posture, so
				// the body must not hold on to streamed nodes.
				ContextItemStaticInfoEE contextItemStaticInfoEe = new ContextItemStaticInfoEE((ItemType) AnyItemType.getInstance(), true, Posture.@GRAZING);
				contextItemStaticInfoEe.setStrictStreamabilityRules(flag2 != 0);
				PostureAndSweep streamability = Streamability.getStreamability(getBody(), (ContextItemStaticInfo) contextItemStaticInfoEe, reasons);
				// Only a grounded result counts as streamable; for example, a body returning
				// copies of nodes qualifies, but one returning the streamed nodes themselves does
				// not.
				flag3 = streamability.getPosture() == Posture.@GROUNDED ? 1 : 0;
				// Even with no reasons recorded, an incremental posture rather than a grounded one
				// means the result carries streamed nodes out of the instruction, so a reason is
				// added before reporting.
				if (((flag3 == 0) && reasons.isEmpty()) && streamability.getPosture().isIncremental())
				{
					reasons.add((object) "The instruction returns nodes from the streamed input document.");
				}
			}

			// Reached when streaming is disabled or the body is not grounded; each reason
			// collected so far goes into a single message.
			if (flag3 == 0)
			{
				// When FALLBACK_TO_NON_STREAMING is set, the failure is reported rather than
				// thrown, and a plain SourceDocument is returned.
				int fallback = configuration.getBooleanProperty(Feature.FALLBACK_TO_NON_STREAMING) ? 1 : 0;
				if (fallback != 0)
				{
					reasons.add((object) "Falling back to non-streaming implementation");
				}
				StringBuilder stringBuilder = new StringBuilder(
					"The body of the xsl:source-document instruction is not streamable");
				// Each reason is appended on its own line after the prefix "\n  *  ", so two
				// reasons give the heading followed by two bulleted lines.
				for (java.util.Iterator iterator = reasons.iterator(); iterator.hasNext(); stringBuilder.append("\n  *  ").append((string) iterator.next()))
				{
				}
				// The incident is built as a warning and marked static, so the same object can
				// either be reported or converted into a thrown XPathException.
				XmlProcessingIncident xmlProcessingIncident = new XmlProcessingIncident(stringBuilder.toString(), "XTSE3430",
					getLocation()).asWarning();
				xmlProcessingIncident.setStaticError(true);
				if (fallback != 0)
				{
					configuration.makeErrorReporter().report((XmlProcessingIncident) xmlProcessingIncident);
					// The replacement has the same href, body and parse options but no streaming
					// machinery; callers use it in place of this instruction.
					return new SourceDocument(getHref(), getBody(), parseOptions);
				}

				throw XPathException.fromXmlProcessingError((XmlProcessingIncident) xmlProcessingIncident);
			}

			// Null means the body is streamable and the caller should keep this instance.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(new byte[]
			{
				28, 103, 231, 71, 102, 111, 99, 194, 114
			})]
		public virtual Expression prepareForStreaming(PackageData pack)
		{
			Configuration configuration = pack.getConfiguration();
			pack.getLocalLicenseId();
			java.util.ArrayList arrayList = new java.util.ArrayList();
			// Streamability is checked with strict rules off and with the configuration's enabled
			// setting.
			Expression expression = checkStreamability(arrayList, configuration.isStreamabilityEnabled(), false);
			if (expression != null)
			{
				// A non-null result is the non-streaming fallback, and it is passed straight back
				// to the caller.
				return expression;
			}

			// The body is inverted into event-driven form; push later feeds that form with parse
			// events through a StreamWatch.
			action = Inversion.invertExpression(getBody(), false);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(new byte[]
			{
				15, 97, 113, 134, 109, 103, 103, 109, 103
			})]
		public override Expression optimize(ExpressionVisitor visitor, ContextItemStaticInfo contextItemType)
		{
			// The body is optimized with a document node as context at striding posture, while the
			// href is optimized in the caller's own context.
			ContextItemStaticInfo itemStaticInfo = getConfiguration().makeContextItemStaticInfo(
				(ItemType) NodeKindTest.DOCUMENT, false);
			itemStaticInfo.setContextPostureStriding();
			hrefOp.optimize(visitor, contextItemType);
			// The visitor's streaming flag is switched on only while the body is optimized, then
			// restored, so surrounding expressions keep their earlier setting.
			int optimizeForStreaming = visitor.isOptimizeForStreaming() ? 1 : 0;
			visitor.setOptimizeForStreaming(true);
			bodyOp.optimize(visitor, itemStaticInfo);
			visitor.setOptimizeForStreaming(optimizeForStreaming != 0);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(new byte[]
			{
				49, 104, 141
			})]
		public override void prepareForStreaming()
		{
			// Preparation runs at most once, because a non-null action means the body is already
			// inverted.
			if (action != null)
			{
				return;
			}

			prepareForStreaming(getPackageData());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(152)]
		public override bool mayCreateNewNodes()
		{
			// Reports true unless the body has special property 8388608.
			return (getBody().hasSpecialProperty(8388608) ? 0 : 1) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				117, 98, 110, 113
			})]
		public override int computeDependencies()
		{
			int num = 0;
			num |= getHref().getDependencies();
			// The href's dependencies are kept whole, but the mask -31 clears the bits with values
			// 2, 4, 8 and 16 from the body's dependencies.
			num |= getBody().getDependencies() & -31;
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				160, 70, 103, 109, 134
			})]
		protected internal override int computeSpecialProperties()
		{
			// If the body has property 4194304, the fixed set 655360 replaces the inherited
			// computation.
			if (getBody().hasSpecialProperty(4194304))
			{
				return 655360;
			}

			return base.computeSpecialProperties();
		}

		public virtual Inversion getAction()
		{
			return action;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				160, 90, 127, 5, 108, 103, 136, 184, 2, 97, 
				176
			})]
		public override Expression copy(RebindingMap rebindings)
		{
			// The href and body are copied with the same rebindings, and the parse options are
			// shared.
			StreamInstr streamInstr = new StreamInstr(getHref().copy(rebindings), getBody().copy(rebindings), parseOptions);
			streamInstr.setRetainedStaticContext(getRetainedStaticContext());
			ExpressionTool.copyLocationInfo((Expression) this, (Expression) streamInstr);
			// A copy is prepared for streaming only if the original already was; a failure there
			// becomes an AssertionError instead of an XPathException.
			if (action != null)
			{
				try
				{
					streamInstr.prepareForStreaming(getPackageData());
				}
				catch (XPathException)
				{
					throw new AssertionError(
						(object) "Failure while preparing copy of xsl:stream instruction for streaming");
				}
			}

			return (Expression) streamInstr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(new byte[]
			{
				160, 115, 103, 117, 141, 103, 103, 103, 135, 104, 
				104, 136, 97, 150, 108, 173, 137, 127, 0, 148, 
				104, 173, 150, 115, 105, 109, 135, 191, 34, 2, 97, 
				223, 12, 255, 40, 71, 226, 58, 130, 100, 159, 22, 
				200
			})]
		public override void push(Outputter output, XPathContext context)
		{
			PackageData packageData = getPackageData();
			// A package marked for non-streaming fallback uses the inherited tree-building push.
			if ((packageData is StylesheetPackage) && ((StylesheetPackage) packageData).isFallbackToNonStreaming())
			{
				base.push(output, context);
			}
			else
			{
				Controller controller = (Controller) context.getController();
				// A new major context with no current template rule is passed to the StreamWatch,
				// so the body does not see the caller's template.
				net.sf.saxon.expr.XPathContextMajor c = context.newContext();
				c.setCurrentTemplateRule(null);
				net.sf.saxon.@event.PipelineConfiguration d = controller.makePipelineConfiguration();
				com.weldelia.ee.stream.watch.WatchManager watchManager =
					new com.weldelia.ee.stream.watch.WatchManager(d);
				watchManager.setXPathContext(context);
				watchManager.setOutputter(output);
				AccumulatorRegistryEE accumulatorRegistryEe =
					(AccumulatorRegistryEE) getRetainedStaticContext().getPackageData().getAccumulatorRegistry();
				// Selected accumulators are registered on the watch manager only when both the
				// registry and the accumulators list are present.
				if ((accumulatorRegistryEe != null) && (accumulators != null))
				{
					AccumulatorRegistryEE.registerSelectedAccumulators((WatchManager) watchManager, accumulators);
				}

				// Events flow from the parser, through an optional annotation stripper, into the
				// ContentDetector and then the WatchManager.
				Receiver receiver = (Receiver) new ContentDetector((Receiver) watchManager);
				if ((getPackageData() is StylesheetPackage) &&
				    ((StylesheetPackage) getPackageData()).isStripsTypeAnnotations())
				{
					receiver = (Receiver) getConfiguration().getAnnotationStripper((ContentDetector) receiver);
				}

				// An instruction that was not prepared at compile time is inverted here, on first
				// execution.
				if (action == null)
				{
					prepareForStreaming(getPackageData());
				}

				watchManager.addWatch(new StreamWatch(action, (WatchManager) watchManager, c), true);
				// The href is evaluated to a single atomic value, and its string form is the URI
				// handed to the parser.
				AtomicValue atomicValue = (AtomicValue) getHref().evaluateItem(context);
				string stringValue = atomicValue.getStringValue();
				int flag = controller.getConfiguration().isTiming() ? 1 : 0;
				if (flag != 0)
				{
					try
					{
						// For timing logs the URI is resolved against the static base URI; if that
						// fails, the raw string is logged.
						controller.getConfiguration().getLogger().info("Streaming " +
						                                               ResolveURI.makeAbsolute(stringValue,
							                                               getStaticBaseURIString()));
					}
					catch (URISyntaxException)
					{
						controller.getConfiguration().getLogger().info("Streaming " + stringValue);
					}
				}

				try
				{
					// Parsing pushes every event to the receiver chain, and the watches run the
					// inverted body as the document streams past.
					DocumentFn.sendDoc(stringValue, getStaticBaseURIString(), context, getLocation(),
						(Receiver) receiver, parseOptions);
					return;
				}
				catch (QuitParsingException)
				{
					if (flag != 0)
					{
						controller.getConfiguration().getLogger().info("Streaming " + stringValue + " : early exit ");
					}

					return;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(299)]
		public override SequenceIterator iterate(XPathContext context)
		{
			// Pull access is built on push: PushToPull runs push and exposes its output as an
			// iterator.
			return new PushToPull(this, context).getIterator();
		}

		public override string getExportTag()
		{
			return "stream";
		}

		/// <summary>
		/// Holds the inverted body; it is null until prepareForStreaming runs, and push and copy
		/// check it.
		/// </summary>
		[Signature("Lnet/sf/saxon/trans/Inversion;")]
		private Inversion action;
	}
}
