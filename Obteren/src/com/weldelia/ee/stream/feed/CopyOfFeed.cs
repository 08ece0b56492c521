using System;
namespace com.weldelia.ee.stream.feed
{
	using Trigger = com.weldelia.ee.stream.watch.Trigger;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using FleetingParentNode = com.weldelia.ee.stream.om.FleetingParentNode;
	using CatchingReceiver = com.weldelia.ee.validate.CatchingReceiver;
	using ParseOptions = net.sf.saxon.lib.ParseOptions;
	using Validation = net.sf.saxon.lib.Validation;
	using Controller = net.sf.saxon.Controller;
	using Configuration = net.sf.saxon.Configuration;
	using Orphan = net.sf.saxon.tree.util.Orphan;
	using ComplexContentOutputter = net.sf.saxon.@event.ComplexContentOutputter;
	using ErrorReporter = net.sf.saxon.lib.ErrorReporter;
	using Loc = net.sf.saxon.expr.parser.Loc;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using CopyOf = net.sf.saxon.expr.instruct.CopyOf;
	using AccumulatorManager = net.sf.saxon.expr.accum.AccumulatorManager;
	using IAccumulatorData = net.sf.saxon.expr.accum.IAccumulatorData;
	using Accumulator = net.sf.saxon.expr.accum.Accumulator;
	using PipelineConfiguration = net.sf.saxon.@event.PipelineConfiguration;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Outputter = net.sf.saxon.@event.Outputter;
	using ProxyOutputter = net.sf.saxon.@event.ProxyOutputter;
	using SequenceCollector = net.sf.saxon.@event.SequenceCollector;
	using Sink = net.sf.saxon.@event.Sink;
	using ProxyReceiver = net.sf.saxon.@event.ProxyReceiver;
	using XPathException = net.sf.saxon.trans.XPathException;
	using XsltController = net.sf.saxon.trans.XsltController;
	using Location = net.sf.saxon.s9api.Location;
	using XmlProcessingError = net.sf.saxon.s9api.XmlProcessingError;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using AttributeInfo = net.sf.saxon.om.AttributeInfo;
	using NameOfNode = net.sf.saxon.om.NameOfNode;
	using NodeName = net.sf.saxon.om.NodeName;
	using NamespaceMap = net.sf.saxon.om.NamespaceMap;
	using AttributeMap = net.sf.saxon.om.AttributeMap;
	using CopyOptions = net.sf.saxon.om.CopyOptions;
	using Item = net.sf.saxon.om.Item;
	using Sequence = net.sf.saxon.om.Sequence;
	using IntHashMap = net.sf.saxon.z.IntHashMap;
	using TinyBuilder = net.sf.saxon.tree.tiny.TinyBuilder;
	using TinyNodeImpl = net.sf.saxon.tree.tiny.TinyNodeImpl;
	using TinyTree = net.sf.saxon.tree.tiny.TinyTree;
	using EmptySequence = net.sf.saxon.value.EmptySequence;
	using Pattern = net.sf.saxon.pattern.Pattern;
	using SchemaType = net.sf.saxon.type.SchemaType;
	using SimpleType = net.sf.saxon.type.SimpleType;
	using CharSequence = java.lang.CharSequence;
	using HashMap = java.util.HashMap;
	using Iterator = java.util.Iterator;
	using Map = java.util.Map;

	/// <summary>
	/// This is the Feed for a copy-of instruction under streaming.
	/// </summary>
	public class CopyOfFeed : AbsorptionFeed
	{
		private WatchManager watchManager;
		private bool copyNamespaces = true;
		private bool copyAccumulators = true;
		private int validation = Validation.PRESERVE;
		private SchemaType type = null;

		private XPathException validationError = null;
		private ComplexContentOutputter proxy;

		/// <param name="selection">a pattern that defines whether the items appearing as input to the Feed are to be accepted</param>
		/// <param name="wm">Watch manager used to detect accumulator changes</param>
		/// <param name="result">the result object that delivers the processed items to the next stage</param>
		/// <param name="context">dynamic context for evaluation</param>
		/// <returns> a Trigger: the consumer that is to be fed with the input items that are accepted by the pattern </returns>
		public static Trigger getWatch(ItemFeed result, Pattern selection, WatchManager wm, XPathContext context)
		{
			CopyOfFeed cofFeed = new CopyOfFeed(wm, result, context);
			Trigger trigger = new Trigger(selection, cofFeed, context);
			trigger.setPipelineConfiguration(wm.getPipelineConfiguration());
			return trigger;
		}

		/// <summary>
		/// Construct a CopyOfFeed </summary>
		/// <param name="watchManager"> the watch manager, used to pick up changes in accumulator values </param>
		/// <param name="result">the Feed for the next stage of the pipeline</param>
		/// <param name="context">the XPathContext</param>
		public CopyOfFeed(WatchManager watchManager, ItemFeed result, XPathContext context) : base(result, context)
		{
			this.watchManager = watchManager;
			StreamingSequenceWriter localResultInOrder = new StreamingSequenceWriter(getPipelineConfiguration(), result);
			this.proxy = new ComplexContentOutputter(localResultInOrder);
		}

		/// <summary>
		/// Set namespaces on or off (on by default)
		/// </summary>
		/// <param name="copy">true if namespaces are to be copied</param>
		public virtual void setCopyNamespaces(bool copy)
		{
			this.copyNamespaces = copy;
		}

		/// <summary>
		/// Say that accumulator values for the copied nodes need to be copied to the output
		/// </summary>
		public virtual void setCopyAccumulators(bool copy)
		{
			this.copyAccumulators = copy;
		}

		/// <param name="validation">XSLT validation mode</param>
		/// <param name="type">Schema type for validation</param>
		public virtual void setValidationOptions(int validation, SchemaType type)
		{
			this.validation = validation;
			this.type = type;
		}

		/// <summary>
		/// Override the dynamicError method to replace the outputter with one that doesn't do further output operations.
		/// </summary>
		public override void dynamicError(XPathException error)
		{
			base.dynamicError(error);
			// The outputter is swapped for a Sink after the base call has recorded the failure.
			proxy = new ComplexContentOutputter(new Sink(getPipelineConfiguration())); // We won't use it, but replace it in case of a custom Receiver that may not be tolerant of calls after a failure.
		}

		/// <summary>
		/// Close the Feed.  No further input will be accepted after this call.
		/// </summary>
		/// <exception cref="XPathException">if there is a non-recoverable downstream error. </exception>
		public override void close()
		{
			// If the feed has failed, the stored validation error is preferred over the generic
			// message, so the caller sees the real cause.
			if (hasFailed())
			{
				if (validationError != null)
				{
					dynamicError(validationError);
				}
				else
				{
					dynamicError(new XPathException("Streamed copy-of has failed. A validation error, perhaps?)"));
				}
			}
			base.close();
		}

		protected internal override PendingItem makePendingItem(int sequenceNr, FleetingParentNode node)
		{
			return new PendingCopyAction(this, sequenceNr, node);
		}

		/// <summary>
		/// Helper method: process an item within a lookahead unit.
		/// If it's a node, the node can be immediately absorbed via the Receiver. If it's not a node, it must
		/// be accessed later via "getvalue".
		/// This method gets used only on the first item in the lookahead unit, so it is safe to push down
		/// a non-node item through the supplied Receiver.
		/// </summary>
		/// <param name="item"> the item to be processed, as received by the Feed. This should always be a NodeInfo object,
		///             unless it is required to make a copy of the item in order to hold on to its value
		///             after the parsing event avaliable via getvalue is no longer accessible. </param>
		/// <returns> the item to be added to the results for the lookahead unit. If this is an atomic value or
		///         parentless copyOfNode, it can be released immediately; otherwise it should be returned to the feed for the lookahead-unit for collection.
		/// </returns>
		/// <exception cref="XPathException"> if processing fails </exception>
		protected internal override Sequence processGroundedItem(Item item)
		{
			Loc location = Loc.NONE;
			if (item is NodeInfo)
			{
				int kind = ((NodeInfo)item).getNodeKind();
				// Attributes are rebuilt as an Orphan with the same name, value and type, not
				// copied through the tree copier.
				if (kind == net.sf.saxon.type.Type.ATTRIBUTE)
				{
					// Example:  <xsl:copy-of> applied to an attribute that contains an entity reference.
					// The Navigator copier just doesn't seem to handle such cases right.
					NodeInfo nodeItem = (NodeInfo)item;
					Configuration config = getContext().getConfiguration();
					Orphan orph = new Orphan(config);
					orph.setNodeKind((short)nodeItem.getNodeKind());
					orph.setNodeName(NameOfNode.makeName(nodeItem));
					orph.setStringValue(item.getStringValue());
					orph.setTypeAnnotation(nodeItem.getSchemaType());
					if (validation != Validation.PRESERVE || type != null)
					{
						// A null type passes this test, so validation driven only by the mode
						// reaches validateAttribute with a null type. The cast to SimpleType is
						// only safe after the complex-type check.
						if (type != null && !type.isSimpleType()) // the second condition is NOT redundant!
						{
							throw new XPathException("When copying an attribute with schema validation, the requested type must not be a complex type", "XTTE1535", getExpression().getLocation());
						}
						SimpleType newType = CopyOf.validateAttribute(nodeItem, (SimpleType) type, validation, getContext());
						orph.setTypeAnnotation(newType);
					}
					return orph;
				}
				else if (kind == net.sf.saxon.type.Type.ELEMENT || kind == net.sf.saxon.type.Type.DOCUMENT)
				{
					// Copying with option 0 leaves out all namespaces except those the copier
					// itself requires. Validation is not applied on this path, even when
					// validation options are set.
					if (!copyNamespaces)
					{
						SequenceCollector seqc = new SequenceCollector(getPipelineConfiguration());
						((NodeInfo)item).copy(seqc, 0, location);
						return seqc.getFirstItem();
						// One disadvantage of this approach is that any text or element nodes
						// are fed into the output directly as they are read. It would be better
						// to buffer them up so that the whole subtree is available as a single
						// event. It's not yet clear to me how easy it would be to set this up.

						// Another approach might be to change the streaming infrastructure so
						// that the copy process can effectively complete independently of the
						// continuation of the main sequence.

						// However, copy-of usually goes hand-in-glove with a select expression,
						// often a simple child:: axis expression, in which case the subtree that's
						// being copied will be short-lived anyway.
					}
					else
					{
						// With namespaces kept and no validation, control falls through and the
						// node itself is returned unchanged.
						if (validation != Validation.PRESERVE || type != null)
						{
							NodeInfo nodeItem = (NodeInfo)item;
							ParseOptions options = new ParseOptions();
							options.setSchemaValidationMode(validation);
							options.setTopLevelType(type);
							Configuration config = getPipelineConfiguration().getConfiguration();
							SequenceCollector seqc = new SequenceCollector(getPipelineConfiguration());
							Receiver rec;
							if (kind == net.sf.saxon.type.Type.DOCUMENT)
							{
								rec = config.getDocumentValidator(seqc, nodeItem.getBaseURI(), options, location);
							}
							else
							{
								options.setTopLevelElement(NameOfNode.makeName(nodeItem).getStructuredQName());
								rec = config.getElementValidator(seqc, options, location);
							}
							// Validators need every in-scope namespace to resolve QName-typed
							// content, so ALL_NAMESPACES is used.
							nodeItem.copy(rec, CopyOptions.ALL_NAMESPACES, location);
							return seqc.getFirstItem();
						}
					}
				}
			}
			// Atomic values, and nodes that need no validation or namespace change, are returned
			// as they are.
			return item; // Can be used as-is.
		}

		/// <summary>
		/// The event methods below forward everything unchanged to the next stage's outputter.
		/// </summary>
		public override void startDocument(int properties)
		{
			getNextOutputter().startDocument(properties);
		}

		public override void endDocument()
		{
			getNextOutputter().endDocument();
		}

		public override void setUnparsedEntity(string name, string systemID, string publicID)
		{
			getNextOutputter().setUnparsedEntity(name, systemID, publicID);
		}

		public override void startElement(NodeName elemName, SchemaType typeCode, Location location, int properties)
		{
			getNextOutputter().startElement(elemName, typeCode, location, properties);
		}

		public override void @namespace(string prefix, string namespaceUri, int properties)
		{
			getNextOutputter().@namespace(prefix, namespaceUri, properties);
		}

		public override void attribute(NodeName attName, SimpleType typeCode, CharSequence value, Location location, int properties)
		{
			getNextOutputter().attribute(attName, typeCode, value, location, properties);
		}

		public override void startContent()
		{
			getNextOutputter().startContent();
		}

		public override void endElement()
		{
			getNextOutputter().endElement();
		}

		public override void characters(CharSequence chars, Location location, int properties)
		{
			getNextOutputter().characters(chars, location, properties);
		}

		public override void processingInstruction(string name, CharSequence data, Location location, int properties)
		{
			getNextOutputter().processingInstruction(name, data, location, properties);
		}

		public override void comment(CharSequence content, Location location, int properties)
		{
			getNextOutputter().comment(content, location, properties);
		}

		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			getNextOutputter().startElement(elemName, type, attributes, namespaces, location, properties);
		}


		/// <summary>
		/// Holds the copy of one grounded node while the stream passes through it. Events go either
		/// straight to the next stage or into a private TinyTree, and deliver() hands the result
		/// over once the node has ended.
		/// </summary>
		private class PendingCopyAction : PendingItem
		{
			private readonly CopyOfFeed outerInstance;

			private TinyBuilder builder;
			private Receiver destination;
			private FleetingParentNode rootOfCopy;
			public PendingCopyAction(CopyOfFeed outerInstance, int sequenceNr, FleetingParentNode item) : base(sequenceNr)
			{
				this.outerInstance = outerInstance;
				rootOfCopy = item;
				PipelineConfiguration pc = outerInstance.getPipelineConfiguration();
				// Writing straight through is only done when no earlier values are waiting to be
				// output and the next stage consumes events itself. Otherwise this copy's events
				// would overtake items that must come before it, so they are buffered in a
				// TinyBuilder instead.
				if (outerInstance.valuesReadyToBeOutput.isEmpty() && (outerInstance.getResult() is DecomposingFeed || outerInstance.getResult() is ComplexNodeEventFeed))
				{
					// Don't construct a new TinyTree here - write the output directly to the *next* stage output outputter
					Outputter res = outerInstance.getNextOutputter();
					// The proxy ignores open and close so that this one copy cannot open or close
					// the shared downstream outputter. In this mode builder stays null, and
					// deliver() returns an empty sequence because the content has already gone
					// downstream.
					destination = new ProxyOutputterAnonymousInnerClass(this, res);
				}
				else
				{
					builder = new TinyBuilder(pc);
					builder.setStatistics(pc.getConfiguration().getTreeStatistics().APPROXIMATE_SMALL_TREE_STATISTICS);
					destination = builder;
					if (outerInstance.copyAccumulators)
					{
						// The copier is placed in front of the builder and also reads the
						// builder's last completed element, so the same builder is passed as both
						// its next receiver and its tree source.
						destination = new AccumulatorCopier(outerInstance.watchManager, builder, builder);
					}
				}
			}

			/// <summary>
			/// The wrapping order matters. The validator sits outermost, then namespace stripping,
			/// then the builder or direct output. This means validation sees the events with their
			/// full namespaces, and stripping applies only to what it passes on.
			/// </summary>
			public override Receiver getGatherer()
			{
				Receiver dest = destination;

				if (!outerInstance.copyNamespaces)
				{
					dest = new ProxyReceiverAnonymousInnerClass(this, dest);
				}

				// Validation is applied when a mode other than PRESERVE is set, or when a type is
				// given, including with PRESERVE. The same test appears in processGroundedItem.
				if (outerInstance.validation != Validation.PRESERVE || outerInstance.type != null)
				{
					ParseOptions options = new ParseOptions();
					options.setSchemaValidationMode(outerInstance.validation);
					options.setTopLevelType(outerInstance.type);
					Configuration config = outerInstance.getPipelineConfiguration().getConfiguration();
					Location locationObj = outerInstance.getExpression() != null ? outerInstance.getExpression().getLocation() : Loc.NONE;
					ComplexContentOutputter rec;
					// A document node needs a document validator that knows its base URI. An
					// element is validated against its own name as the top-level element.
					if (rootOfCopy.getNodeKind() == net.sf.saxon.type.Type.DOCUMENT)
					{
						rec = new ComplexContentOutputter(config.getDocumentValidator(dest, rootOfCopy.getBaseURI(), options, locationObj));
					}
					else
					{
						options.setTopLevelElement(NameOfNode.makeName(rootOfCopy).getStructuredQName());
						try
						{
							rec = new ComplexContentOutputter(config.getElementValidator(dest, options, locationObj));
						}
						catch (XPathException e)
						{
							outerInstance.dynamicError(e);
							return null; // never happens
						}
					}
					PipelineConfiguration localpipe = new PipelineConfiguration(outerInstance.getPipelineConfiguration());
					// A private error reporter is set on a copy of the pipeline configuration, so
					// validation errors from this copy are captured here. They do not go to the
					// shared reporter.
					localpipe.setErrorReporter(new ErrorReporterAnonymousInnerClass(this));
					rec.setPipelineConfiguration(localpipe);
					// CatchingReceiver passes exceptions thrown by the validator to the local
					// reporter, so the failure is recorded as a feed error instead of breaking the
					// stream.
					dest = new CatchingReceiver(rec, localpipe.getErrorReporter());
				}
				return dest;
			}

			public override Sequence deliver()
			{
				// A validation error is only reported once the copy is delivered. The first error
				// recorded by the reporter is thrown again here, so its code and location are
				// kept.
				if (outerInstance.hasFailed())
				{
					if (outerInstance.validationError != null)
					{
						throw outerInstance.validationError;
					}
					else
					{
						throw new XPathException("Streamed copy-of has failed. Perhaps a validation error?");
					}
				}
				else if (builder != null)
				{
					return builder.getCurrentRoot();
				}
				else
				{
					return EmptySequence.getInstance();
				}
			}

			public override void rollback()
			{
			}

			internal virtual CopyOfFeed Feed
			{
				get
				{
					return outerInstance;
				}
			}

		}

		private class ProxyOutputterAnonymousInnerClass : ProxyOutputter
		{
			private readonly PendingCopyAction outerInstance;

			public ProxyOutputterAnonymousInnerClass(PendingCopyAction outerInstance, Outputter res) : base(res)
			{
				this.outerInstance = outerInstance;
			}

			public override void open()
			{
				// no action
			}

			public override void close()
			{
				// Trust it to be the Feed's job to close and commit
			}
		}

		private class ProxyReceiverAnonymousInnerClass : ProxyReceiver
		{
			private readonly PendingCopyAction outerInstance;

			public ProxyReceiverAnonymousInnerClass(PendingCopyAction outerInstance, Receiver dest) : base(dest)
			{
				this.outerInstance = outerInstance;
			}

			// Suppress namespace copying for xml:copy-of
			public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
			{
				// The elementname will be output anyway, so we need to move its namespace to the start
				NamespaceMap ns = NamespaceMap.emptyMap();
				if (!"".Equals(elemName.getURI()))
				{
					ns = ns.put(elemName.getPrefix(), elemName.getURI());
				}
				Iterator iter = attributes.iterator();
				while (iter.hasNext())
				{
					AttributeInfo att = (AttributeInfo)iter.next();
					NodeName name = att.getNodeName();
					if (!"".Equals(name.getURI()))
					{
						ns = ns.put(name.getPrefix(), name.getURI());
					}
				}
				base.startElement(elemName, type, attributes, ns, location, properties);
			}

			// ignore the namespaces parameter
		}

		private class ErrorReporterAnonymousInnerClass : java.lang.Object, ErrorReporter
		{
			private readonly PendingCopyAction outerInstance;
			private int errorCount = 0;

			public ErrorReporterAnonymousInnerClass(PendingCopyAction outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual void report(XmlProcessingError error)
			{
				if (!error.isWarning())
				{
					// Only the first non-warning error is kept and raised. Later errors in the
					// same copy are counted and ignored, and warnings are never recorded.
					if (errorCount++ == 0)
					{
						CopyOfFeed feed = outerInstance.Feed;
						feed.validationError = XPathException.fromXmlProcessingError(error);
						try
						{
							// dynamicError may throw after marking the feed as failed. The
							// exception is swallowed here because the stored validationError is
							// rethrown later from deliver() or close().
							feed.dynamicError(feed.validationError);
						}
						catch (XPathException)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// This ProxyReceiver is used within the tree-builder when copyAccumulators="yes". It watches
		/// the stream of events from a Feed and captures the values of registered accumulators against the
		/// nodes being copied.
		/// </summary>
		public class AccumulatorCopier : ProxyReceiver
		{
			private WatchManager watchManager;
			private TinyBuilder builder;
			internal int depth = 0;

			/// <summary>
			/// The list of data objects that will hold the accumulator values. This list holds (depending
			/// on configuration options) one AccumulatorData object for each accumulator registered in the
			/// configuration. </summary>
			private Map dataMap = new HashMap();

			public AccumulatorCopier(WatchManager watchManager, Receiver next, TinyBuilder builder) : base(next)
			{
				this.builder = builder;
				this.watchManager = watchManager;
				com.weldelia.ee.stream.watch.MultiAccumulatorWatch map = watchManager.getMultiAccumulatorWatch();
				if (map != null)
				{
					Map accMap = map.getAccumulatorMap();
					Iterator iter = accMap.values().iterator();
					while (iter.hasNext())
					{
						com.weldelia.ee.stream.watch.AccumulatorWatch watch = (com.weldelia.ee.stream.watch.AccumulatorWatch)iter.next();
						// One data object is created for each watched accumulator. endElement
						// relies on every watch having an entry here, and the set of watches must
						// not change while the copy is being built.
						dataMap.put(watch.getAccumulator(), new CopiedAccumulatorData(watch.getAccumulator()));
					}
				}

			}

			public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
			{
				base.startElement(elemName, type, attributes, namespaces, location, properties);
				// The depth is read from the watch manager after the start event, so it refers to
				// the source depth of this element.
				depth = watchManager.getDepth();
			}

			public override void endElement()
			{
				base.endElement();
				// After an element ends, depth is one less. The pre-descent value is then looked
				// up at the depth of the element that just ended, and the post-descent value is
				// the one current at this moment.
				--depth;
				// This must come after base.endElement(), because the builder only reports the
				// element as completed once it has processed the end event.
				TinyNodeImpl node = builder.getLastCompletedElement();
				// we are interested in the last element whose entire descendant content has been launched.
				com.weldelia.ee.stream.watch.MultiAccumulatorWatch map = watchManager.getMultiAccumulatorWatch();
				if (map != null)
				{
					Map accMap = map.getAccumulatorMap();
					Iterator iter = accMap.values().iterator();
					while (iter.hasNext())
					{
						com.weldelia.ee.stream.watch.AccumulatorWatch watch = (com.weldelia.ee.stream.watch.AccumulatorWatch)iter.next();
						Accumulator acc = watch.getAccumulator();
						CopiedAccumulatorData data = (CopiedAccumulatorData)dataMap.get(acc);
						data.addValues(node, watch.getPreDescentValueAtDepth(depth), watch.getPostDescentValue(null));
					}
				}
			}

		/// <summary>
		/// The collected values are registered against the finished tree with the controller's
		/// accumulator manager. This only happens under XSLT, because other controllers have no
		/// accumulator manager.
		/// </summary>
		public override void close()
		{
			Controller controller = watchManager.getPipelineConfiguration().getController();
			if (controller is XsltController)
			{
				AccumulatorManager am = ((XsltController)controller).getAccumulatorManager();
				TinyTree tree = builder.getTree();
				com.weldelia.ee.stream.watch.MultiAccumulatorWatch map = watchManager.getMultiAccumulatorWatch();
				if (map != null)
				{
					Map accMap = map.getAccumulatorMap();
					Iterator keys = accMap.keySet().iterator();
					while (keys.hasNext())
					{
						Accumulator acc = (Accumulator)keys.next();
						am.addAccumulatorData(tree, acc, (IAccumulatorData)dataMap.get(acc));
					}
				}
				// Every data object is registered a second time through dataMap. Since both loops
				// store the same object under the same key, the result is the same as doing it
				// once.
				Iterator values = dataMap.values().iterator();
				while (values.hasNext())
				{
					CopiedAccumulatorData data = (CopiedAccumulatorData)values.next();
					am.addAccumulatorData(tree, data.getAccumulator(), data);
				}
			}
			base.close();
		}

		}

		/// <summary>
		/// Stores the pre-descent and post-descent values of one accumulator, keyed by node number
		/// in one TinyTree. A node whose number was never recorded yields null.
		/// </summary>
		internal class CopiedAccumulatorData : java.lang.Object, IAccumulatorData
		{

			internal Accumulator accumulator;
			internal IntHashMap preDescentValues;
			internal IntHashMap postDescentValues;

			public CopiedAccumulatorData(Accumulator acc)
			{
				preDescentValues = new IntHashMap();
				postDescentValues = new IntHashMap();
				accumulator = acc;
			}

			public virtual void addValues(TinyNodeImpl node, Sequence pre, Sequence post)
			{
				preDescentValues.put(node.getNodeNumber(), pre);
				postDescentValues.put(node.getNodeNumber(), post);
			}

			public virtual Accumulator getAccumulator()
			{
				return accumulator;
			}

			public virtual Sequence getValue(NodeInfo node, bool post)
			{
				// The cast assumes the node belongs to the TinyTree that these values were
				// registered against.
				int nodeNr = ((TinyNodeImpl)node).getNodeNumber();
				return post ? (Sequence)postDescentValues.get(nodeNr) : (Sequence)preDescentValues.get(nodeNr);
			}
		}

	}

}
