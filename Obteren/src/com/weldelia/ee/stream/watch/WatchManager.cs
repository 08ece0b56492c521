using System;
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
namespace com.weldelia.ee.stream.watch
{
	
	
	/// <summary>
	/// A MessageHandler at the end of the "stream" processing pipeline. This MessageHandler receives
	/// a stream of SAX-like events representing the nodes in a streamed document. It makes them available one
	/// by one to the watches. If any watch selects any of the nodes, they are passed to the action supplied
	/// with that watch, following the pipeline defined by the action.
	/// </summary>
	/// <remarks>
	/// <para>The WatchManager always works in buffered mode (buffer contents will only be written if the
	/// selected node turns out to be a subtree that is needed completely). Document dscendants are buffered
	/// in trees constructed using the FleetingNode class.</para>
	/// <para>Removal of watches can only be done at present while the node prefiltering process is active,
	/// as removal of a watch may affect the content of the prefiltered document being buffered. Any watch
	/// used as part of a pattern match is treated as permanent. Watches associated with templates or
	/// modes can only be removed if the template or mode was declared as &lt;xsl:original-document
	/// buffer="discard"&gt;.</para>
	/// <para>Watches can also be removed in pure streaming mode if the downstream consumer collects the
	/// whole document in memory. Since there will in this situation have been no prefiltering of the
	/// document, this is a relatively benign action - it means potentially that documents are buffered
	/// in memory instead of spilling to disk. At the moment this scenario is excluded, because the
	/// StreamingTransformer that handles it, PushTransformer, works on the basis of processing each
	/// document subtree independently (so it is not expecting buffered registers to be valid in later
	/// subtrees).</para>
	/// </remarks>
	public class WatchManager : SequenceReceiver, NamespaceResolver
	{
		private const bool TRACING = false;
		
		private bool startDocumentPending;
		
		private int startDocumentProperties;
		
		private FleetingDocumentNode documentNode;
		
		private FleetingParentNode[] elementStack;
		
		private int[] receiverCountStack;
		
		/// <summary> This variable holds the node currently being processed
		/// 
		/// </summary>
		protected internal int elementStackTop;
		
		/// <summary> The namespace stack contains actual NamespaceMap objects - these are used to keep track of
		/// inherited namespace declaration scope.
		/// 
		/// </summary>
		[Signature("Ljava/util/Stack<Lnet/sf/saxon/om/NamespaceMap;>;")]
		private java.util.Stack namespaceStack;
		
		/// <summary> List of watches that are currently active. These are stored in the order the watches
		/// are registered: at the time watches are being selected, they are processed in reverse
		/// order, which causes watches applying at a deeper level to take priority over those
		/// applying at an outer level.
		/// 
		/// </summary>
		[Signature("Ljava/util/List<Lcom/weldelia/ee/stream/watch/Watch;>;")]
		protected internal java.util.List watchList;
		
		[Signature("Ljava/util/Stack<Ljava/util/List<Lcom/weldelia/ee/stream/watch/WatchManager$ClosedownAction;>;>;")]
		protected internal java.util.Stack activeWatchStack;
		
		/// <summary> Stack holding the chain of active receivers. The last receiver on the
		/// stack is the one expected to receive the next event.
		/// 
		/// </summary>
		[Signature("Ljava/util/Stack<Lnet/sf/saxon/event/Receiver;>;")]
		private java.util.Stack activeReceiverStack;
		
		/// <summary> Last location id written by this WatchManager. We try to write a location id
		/// only if it's different to the last one seen, to avoid excessive overhead
		/// in the receiver being modelling this stream.
		/// </summary>
		private Location lastLocationId;
		
		/// <summary> XPath dynamic evaluation context: used for evaluating node-level matching expression</summary>
		private XPathContext context;
		
		/// <summary> Where the original output is sent (always EMPTY except when copying, or when running the environment
		/// of modes declared buffer=discard (bug 4661)
		/// </summary>
		private net.sf.saxon.@event.Outputter outputter;
		
		/// <summary> When the multi-accumulator watch is active, this points to it</summary>
		private MultiAccumulatorWatch multiAccumulatorWatch;
		
		/// <summary> This is the top GroupingScope whose watches are currently open although it was created in an
		/// iteration of xsl:for-each-group that is no longer active. Because the construction of the for-each-group
		/// select expression can require grounding groups by criteria that may select nodes outside the iteration,
		/// in particular grouping-key expressions; we need to capture such events and only activate them if the
		/// for-each-group instruction is actually reached. See bug 3521.  This implies that the same filter subtree
		/// is built twice, but only the grouping key expressions get the benefit of that; this is a small overhead
		/// only for-each-group with group-by or group-adjacent.
		/// 
		/// </summary>
		[Signature("Ljava/util/List<Lcom/weldelia/ee/stream/watch/WatchManager$GroupingScope;>;")]
		private java.util.List capturingScopes;
		
		/// <summary> Create a WatchManager for a streamed document.
		/// </summary>
		/// <param name="pipe">the Saxon PipelineConfiguration
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WatchManager(PipelineConfiguration pipe):base(pipe)
		{
			this.elementStack = new FleetingParentNode[20];
			this.receiverCountStack = new int[20];
			this.elementStackTop = 0;
			this.namespaceStack = new java.util.Stack();
			this.watchList = new java.util.ArrayList(10);
			this.activeWatchStack = new java.util.Stack();
			this.activeReceiverStack = new java.util.Stack();
			this.lastLocationId = Loc.NONE;
			this.capturingScopes = new java.util.ArrayList();
			Configuration config = pipe.getConfiguration();
			this.context = config.getConversionContext();
			// Every streamed document receives its own document number from the configuration's
			// allocator.
			long docNr = config.getDocumentNumberAllocator().allocateStreamedDocumentNumber();
			this.documentNode = new FleetingDocumentNode(docNr);
			this.documentNode.setConfiguration(config);
			// The manager is registered as a pipeline component under its class name, so other
			// pipeline stages can look it up.
			pipe.setComponent(ClassLiteral<WatchManager>.Value.getName(), this);
		}
		
		/// <summary> Set the dynamic context used for node-level matching in a streamed pipeline.
		/// 
		/// </summary>
		/// <param name="context">the dynamic context.
		/// </param>
		public virtual void  setXPathContext(XPathContext context)
		{
			this.context = context;
		}
		
		/// <summary> Set the receiver that is to process primary output discovered by any Watch (in the
		/// case of a PushTransformer, this will be a SerializerFactory allocated when a selected
		/// node is recognised.)
		/// 
		/// </summary>
		/// <param name="outputter">the outputter for primary output
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  setOutputter(net.sf.saxon.@event.Outputter outputter)
		{
			// The outputter is bound to this pipeline before it is stored.
			outputter.setPipelineConfiguration(getPipelineConfiguration());
			this.outputter = outputter;
		}
		
		/// <summary>
		/// Add a watch: if the watch is selected for a node by XPath pattern match, and it is not prearranged,
		/// then by default it will be closed when the selected element closes. If the watch is one that causes
		/// an output event, then the watch can be left open by setting parameter autoClose to false (the caller
		/// then assumes responsibility for closing the watch).
		/// </summary>
		/// <param name="watch">the watch (action) to be registered
		/// </param>
		/// <param name="autoClose">if false, the watch will not automatically be closed
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  addWatch(Watch watch, bool autoClose)
		{
			int autoCloseInt = autoClose?1:0;
			watchList.add(watch);
			watch.setPipelineConfiguration(getPipelineConfiguration());
			watch.setNamespaceResolver(this);
			bool global = true;
			if (!capturingScopes.isEmpty())
			{
				java.util.Iterator iter = capturingScopes.iterator();
				while (iter.hasNext())
				{
					GroupingScope s = (GroupingScope) iter.next();
					// A watch joins every active capturing scope. Its anchor is then the current
					// element, and it is not queued for automatic close at this level.
					if (s.isActive)
					{
						GroupingScope.callAddWatch(s, watch);
						// This assumes at least one element level is open while a scope is
						// capturing.
						watch.setAnchorNode(elementStack[elementStackTop - 1]);
						global = false;
					}
				}
			}
			if (global)
			{
				// At depth zero there is no anchor node and no closedown list, so the watch has no
				// element-scoped closedown.
				if (elementStackTop > 0)
				{
					watch.setAnchorNode(elementStack[elementStackTop - 1]);
					// An auto-closing watch is closed when the current element ends, as the CLOSE
					// action in endElement removes it from the watch list.
					if (autoCloseInt != 0)
					{
						((java.util.List) activeWatchStack.peek()).add(new ClosedownAction(watch, ClosedownAction.CLOSE));
					}
				}
			}
			if (autoCloseInt != 0)
			{
				// A Terminator is used as the destination, so any output from an auto-closed watch
				// is discarded.
				watch.open(Terminator.getInstance());
			}
		}
		
		/// <summary> Invoke the Accumulator Watch when the watch is set up.</summary>
		/// <param name="multiWatch">the multi accumulator watch</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  watchAccumulators(MultiAccumulatorWatch multiWatch)
		{
			this.multiAccumulatorWatch = multiWatch;
			addWatch(multiWatch, true);
		}
		
		/// <summary> Remove a watch. This is allowed at present only when a startElement event is found and
		/// attributes etc are still being processed. The removal must be done when no potentially-buffered
		/// events are being processed.
		/// 
		/// </summary>
		/// <param name="watch">the watch to be removed.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  removeWatch(Watch watch)
		{
			// Removal affects only matching from the next event onward. It does not unwind
			// receivers or closedown actions already recorded for open elements.
			watchList.remove(watch);
		}
		
		/// <summary> Get the multi-accumulator watch, if any</summary>
		/// <returns> the watch if active, or null if not
		/// </returns>
		public virtual MultiAccumulatorWatch getMultiAccumulatorWatch()
		{
			return this.multiAccumulatorWatch;
		}
		
		/// <summary> Current depth. 1 at the document node, 2 within the document element, etc.
		/// (All prefiltered documents thus have a depth of at least 2.)
		/// 
		/// </summary>
		/// <returns> the number of open elements
		/// </returns>
		public virtual int getDepth()
		{
			return elementStackTop;
		}
		
		public virtual XPathContext getXPathContext()
		{
			return context;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GroupingScope startGroupingScope()
		{
			return new GroupingScope();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  startCapturingGroupingWatches(GroupingScope scope)
		{
			capturingScopes.add(scope);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  stopCapturingGroupingWatches(GroupingScope scope)
		{
			capturingScopes.remove(scope);
		}
		
		/// <summary> Close a grouping scope</summary>
		/// <param name="current">the grouping scope to be closed
		/// </param>
		/// <throws>  XPathException if a failure occurs in a watch at end of document </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  endGroupingScope(GroupingScope current)
		{
			// Each watch in the scope is closed and then removed from the global list, so it no
			// longer matches later nodes.
			java.util.Iterator iter = current.watches.iterator();
			while (iter.hasNext())
			{
				Watch watch = (Watch) iter.next();
				watch.close();
				removeWatch(watch);
			}
		}
		
		/// <summary> Get the outputter for primary output.
		/// 
		/// </summary>
		/// <returns> the WatchManager's outputter
		/// </returns>
		public virtual net.sf.saxon.@event.Outputter getOutputter()
		{
			return outputter;
		}
		
		/// <summary> Copy all unparsed entities from the document node to an output receiver.
		/// Note this requires that we defer setting up the output destination until the document
		/// element is reached.
		/// </summary>
		/// <param name="receiver">the destination receiver
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void  copyUnparsedEntities(Receiver receiver)
		{
			if (documentNode != null)
			{
				for (java.util.Iterator e = documentNode.getUnparsedEntityNames(); e.hasNext(); )
				{
					string name = (string) e.next();
					string[] details = documentNode.getUnparsedEntity(name);
					// The details array holds the system ID at index 0 and the public ID at index
					// 1, matching the order used in setUnparsedEntity.
					receiver.setUnparsedEntity(name, details[0], details[1]);
				}
			}
		}
		
		/// <summary> Deferred startDocument event, representing the transition from a prefiltered document to
		/// the main (unfiltered) output document. Note that the namespaceStack for the WatchManager
		/// (not for the receivers downstream) remains empty.
		/// 
		/// </summary>
		/// <throws>  XPathException if this operation fails </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void  deferredStartDocument()
		{
			this.documentNode.setSystemId(getSystemId());
			this.documentNode.setMultiAccumulatorWatch(multiAccumulatorWatch);
			// The document node occupies level 0 of the element stack, so the elements that follow
			// start at depth 1.
			this.elementStack[elementStackTop] = this.documentNode;
			this.receiverCountStack[elementStackTop] = 0;
			elementStackTop++;
			java.util.List watchesForCurrentNode = new java.util.ArrayList(4);
			this.activeWatchStack.push(watchesForCurrentNode);
			for (int i = 0; i < watchList.size(); i++)
			{
				Watch watch = (Watch) watchList.get(i);
				bool watchSelected = watch.matchesNode(this.documentNode, context);
				if (watchSelected)
				{
					ClosedownAction act = new ClosedownAction(watch, ClosedownAction.DEACTIVATE);
					watchesForCurrentNode.add(act);
					Receiver actionReceiver = watch.startSelectedParentNode(this.documentNode, Loc.NONE);
					if (actionReceiver != null)
					{
						actionReceiver.open();
						this.activeReceiverStack.push(actionReceiver);
						// The count is tied to the document level, so these receivers are closed
						// by endDocument rather than by any endElement.
						this.receiverCountStack[elementStackTop - 1]++;
					}
				}
			}
			// Each receiver opened for the document node receives the unparsed entities first and
			// then startDocument, in that order.
			for (java.util.Iterator iter = ((Vector) this.activeReceiverStack).iterator(); iter.hasNext(); )
			{
				Receiver r = (Receiver) iter.next();
				copyUnparsedEntities(r);
                r.startDocument(startDocumentProperties);
            }

			// Comments and processing instructions captured before the document element are
			// replayed through this manager now that watches exist to see them.
			documentNode.copyInitialCommentsAndProcessingInstructions(this);
        }

        private void ensureStackSpace() {
			// This is called before each push. It ensures that index elementStackTop is valid for
			// the node about to be stored at that depth.
			if (elementStackTop + 1 > elementStack.Length) {
				// Growth doubles the current depth, so this relies on elementStackTop being
				// positive whenever the array is full. With the initial length of 20, the first
				// growth happens at depth 20 and gives 40 slots, then 80, and so on. The receiver
				// count stack is resized in step so the two arrays always stay the same length.
				elementStack = (FleetingParentNode[]) java.util.Arrays.copyOf((object[]) elementStack, elementStackTop * 2);
				receiverCountStack = java.util.Arrays.copyOf(receiverCountStack, elementStackTop * 2);
			}
		}

		/// <summary>
		/// Add watches that have been prearranged.
		/// </summary>
		/// <throws>XPathException if this operation fails</throws>
		protected internal virtual void  addPrearrangedWatches()
		{
		}
		
		/// <summary> Notify end of an element.
		/// 
		/// </summary>
		/// <throws>  XPathException </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  endElement()
		{
			// The end tag is forwarded to every open receiver, including those about to be closed
			// for this element, before any of them are closed.
			for (java.util.Iterator iter = ((Vector) this.activeReceiverStack).iterator(); iter.hasNext(); )
			{
				Receiver r = (Receiver) iter.next();
				r.endElement();
			}
			this.elementStackTop--;
			
			// The guard is needed because the namespace stack is never pushed for the document
			// node.
			if (!(((Vector) this.namespaceStack).isEmpty()))
			{
				this.namespaceStack.pop();
			}
			// Only the receivers opened while this element was current are closed. Receivers
			// opened for ancestors stay on the stack until their own element ends.
			int actionCount = receiverCountStack[elementStackTop];
			receiverCountStack[elementStackTop] = 0;
			for (int i = 0; i < actionCount; i++)
			{
				Receiver r = (Receiver) this.activeReceiverStack.pop();
				r.close();
			}
			java.util.List watches = (java.util.List) this.activeWatchStack.pop();
			// A quit request from one watch is held until every watch for this element has been
			// closed down, so that one early stop does not leave the others open.
			QuitParsingException quitException = null;
			// Each entry records the category of the matching closedown action, so that the three
			// passes below can select actions without re-testing their types.
			int[] watchTypes = new int[watches.size()];
			for (int i = 0; i < watches.size(); i++)
			{
				ClosedownAction act = (ClosedownAction) watches.get(i);
				// establish the order in which the watches are done...
				if (act.watch is Trigger && ((Trigger) act.watch).getAction() is SnapshotFeed)
				{
					watchTypes[i] = 0;
				}
				else if (act.watch is MultiAccumulatorWatch)
				{
					watchTypes[i] = 1;
				}
				else
				{
					watchTypes[i] = 2;
				}
			}
			// Closedown actions run in three passes by category. Snapshot feed triggers run first
			// (category 0), then the multi-accumulator watch (category 1), then all others
			// (category 2). Within each pass, the watches are taken in reverse registration order.
			for (int wt = 0; wt <= 2; wt++)
			{
				for (int i = watches.size() - 1; i >= 0; i--)
				{
					ClosedownAction act = (ClosedownAction) watches.get(i);
					if (watchTypes[i] == wt)
					{
						if (act.action == ClosedownAction.DEACTIVATE)
						{
							try
							{
								act.watch.endSelectedParentNode(lastLocationId);
							}
							catch (QuitParsingException e)
							{
								quitException = e;
							}
						}
						else
						{
							// delete the watch from the watch manager's list
							try
							{
								act.watch.close();
							}
							catch (QuitParsingException e)
							{
								quitException = e;
							}
							watchList.remove(act.watch);
						}
					}
				}
			}
			
			// When a quit is held, every element still open is unwound before the exception is
			// rethrown. Then the document is ended and a warning is reported, so downstream
			// receivers see balanced events.
			if (quitException != null)
			{
				// Each recursive endElement pops one namespace map. The loop stops when no element
				// levels remain.
				while (!(((Collection)namespaceStack).isEmpty()))
				{
					endElement();
				}
				endDocument();
				warning(quitException);
				throw quitException;
			}
		}
		
		
		/// <summary> Notify the end of the document. This is only recognized when prefiltering
		/// is in the pipeline without buffering of the user's output
		/// 
		/// </summary>
		/// <throws>  XPathException if an error occurs downstream in watches and actions </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  endDocument()
		{
            // The WatchManager pipeline continues until endElement is detected
            // that matches the initial startDocument event, that is, when
            // the top-level depth returns to zero.

            elementStackTop--;
            // The document level is finished only when the depth drops back to zero. A call from
            // deeper levels just reduces the depth.
            if (elementStackTop == 0) {
                for (java.util.Iterator iter = ((Vector) activeReceiverStack).iterator(); iter.hasNext(); ) {
                    Receiver r = (Receiver) iter.next();
                    r.endDocument();
                }
                int actionCount = receiverCountStack[elementStackTop];
                receiverCountStack[elementStackTop] = 0;
                for (int i = 0; i < actionCount; i++) {
                    Receiver r = (Receiver)activeReceiverStack.pop();
                    r.close();
                }
                java.util.List watches = (java.util.List) activeWatchStack.pop();
                // Document-level closedown uses reverse order with no category passes, and it lets
                // a quit exception propagate directly.
                for (int i = watches.size() - 1; i >= 0; i--) {
                    ClosedownAction act = (ClosedownAction) watches.get(i);
                    if (act.action == ClosedownAction.DEACTIVATE) {
                        act.watch.endSelectedParentNode(lastLocationId);
                    } else {
                        // delete the watch from the watch manager's list
                        act.watch.close();
                        watchList.remove(act.watch);
                    }
                }
            }
        }
		
		/// <summary> Log a warning of an exception detected for one watch, allowing other watches to continue processing</summary>
		/// <param name="err">the exception to report
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void  warning(QuitParsingException err)
		{
			net.sf.saxon.trans.XmlProcessingException pex = new net.sf.saxon.trans.XmlProcessingException(err);
			pex.setWarning(true);
			getPipelineConfiguration().getErrorReporter().report(pex);
		}
		
		/// <summary> Notify the attributes of an element.
		/// 
		/// </summary>
		/// <throws>  XPathException if a prefiltering watch fails </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void  processAttributes(AttributeMap attributes)
		{
			for (java.util.Iterator atts = attributes.iterator(); atts.hasNext(); )
			{
				AttributeInfo att = (AttributeInfo) atts.next();
				try
				{
					// The attribute node is built lazily, only once a watch accepts attributes,
					// and it is shared by all later watches.
					FleetingNode attNode = null;
					NodeName name = att.getNodeName();
					for (java.util.Iterator iter = watchList.iterator(); iter.hasNext(); )
					{
						Watch watch = (Watch) iter.next();
						if (watch.matchesNodesOfKind(UType.ATTRIBUTE))
						{
							if (attNode == null)
							{
								attNode = new FleetingNode();
								attNode.setNodeKind(net.sf.saxon.type.Type.ATTRIBUTE);
								attNode.setNodeName(name);
								attNode.setTypeAnnotation(att.getType());
								attNode.setParent(elementStack[elementStackTop - 1]);
								attNode.setStringValue(att.getValue());
							}
							bool watchSelected = watch.matchesNode(attNode, context);
							if (watchSelected)
							{
								watch.processItem(attNode);
							}
						}
					}
					// The recorded location is that of the last attribute processed, even if no
					// watch selected it.
					lastLocationId = att.getLocation();
				}
				catch (QuitParsingException e)
				{
					while (!(((Collection)namespaceStack).isEmpty()))
					{
						endElement();
					}
					endDocument();
					warning(e);
					throw e;
				}
			}
		}
		
		/// <summary> Diagnostic hook for internal state; currently does nothing</summary>
		/// <param name="s">the message
		/// </param>
		private void  trace(string s)
		{
		}
		
		/// <summary> Append an arbitrary item; not supported by the WatchManager</summary>
		/// <param name="item">the item to be appended
		/// </param>
		/// <param name="locationId">the location of the event in the source, if unknown or not available then Loc.NONE,
		/// (or for example Loc.NONE.saveLocation())
		/// </param>
		/// <param name="copyNamespaces">if the item is an element node, this indicates whether its namespaces
		/// need to be copied. Values are {@link ReceiverOptions#ALL_NAMESPACES} (default) or
		/// {@link ReceiverOptions#LOCAL_NAMESPACES} (no namespaces copied)
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  append(Item item, Location locationId, int copyNamespaces)
		{
			string message = "WatchManager does not implement append()";
			throw new UnsupportedOperationException(message);
		}
		
		/// <summary> Close the receiver. No action is taken.
		/// </summary>
		/// <throws>  XPathException if this operation fails </throws>
		public override void  close()
		{
            // No actions taken;
            // This method is implemented simply in order to satisfy the Receiver interface.
        }
		
		/// <summary> Notify the start of the document. This is primarily a prefiltered document, but it may
		/// also be the real output document when no prefiltering is taking place. That means that
		/// receivers such as the PushTransformer will only see a startDocument event when real output
		/// is about to take place.
		/// 
		/// </summary>
		/// <throws>  XPathException if this operation fails </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  startDocument(int properties)
		{
            // A startDocument arriving while elements are open, such as a nested document, is
            // ignored. Only the outermost one is deferred.
            if (elementStackTop == 0) {
                startDocumentPending = true;
                startDocumentProperties = properties;
                // The namespace stack is reset so each document starts with no inherited namespace
                // scope.
                namespaceStack = new java.util.Stack();
            }
        }
		
		/// <summary> Notify the start of an element. There are two cases: when we are filtering the document,
		/// we accumulate any nodes that satisfy any of the registered watches. When prefiltering
		/// has been turned off, we act as a transparent receiver, and events (provided they satisfy
		/// a watch) are output. The element-start event is therefore sent to all registered eventHandlers
		/// and to each selected receiver.
		/// </summary>
		/// <param name="elementName">the name of the element
		/// </param>
		/// <param name="typeCode">the type annotation of the element
		/// </param>
		/// <param name="attributes">the attributes of the element
		/// </param>
		/// <param name="namespaces">the in-scope namespaces of the element
		/// </param>
		/// <param name="location">the location of the element in the source
		/// </param>
		/// <param name="properties">bit fields containing additional properties, for example indicating whether
		/// the element has children
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  startElement(NodeName elementName, SchemaType typeCode, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			try
			{
				// The document start is deferred until the first element, so that watches
				// registered after startDocument still get the chance to match the document node.
				if (this.startDocumentPending)
				{
					// first event of a document that is not being filtered.
					// Before sending this event, we have to check if any watches were registered up to now.
					this.startDocumentPending = false;
					deferredStartDocument();
				}
				net.sf.saxon.type.ValidationException err = null;
				ensureStackSpace();
				FleetingElementNode node = new FleetingElementNode(elementName, typeCode);
				// When the stack is empty the document node is used as the parent. This covers
				// elements that arrive before any document level has been pushed.
				FleetingParentNode parent = (elementStackTop <= 0)?documentNode:this.elementStack[elementStackTop - 1];
				node.setParent(parent);
				node.setNamespaceMap(namespaces);
				node.setAttributes(attributes);
				node.setHasChildren(ReceiverOption.contains(properties, ReceiverOption.HAS_CHILDREN));
				this.elementStack[elementStackTop] = node;
				receiverCountStack[elementStackTop] = 0;
				// The namespace map is pushed once per element level. endElement pops it once, so
				// the two must stay paired.
				this.namespaceStack.push(namespaces);
				elementStackTop++;
				java.util.List watchesForCurrentNode = new java.util.ArrayList(4);
				this.activeWatchStack.push(watchesForCurrentNode);
				
				// Prearranged watches are added after the node is pushed and before matching, so
				// that they take part in matching this same element.
				addPrearrangedWatches();
								
				// Size is re-read on each iteration because watches started here may register
				// further watches, which then also see this element.
				for (int i = 0; i < this.watchList.size(); i++) {
					Watch watch = (Watch) this.watchList.get(i);
					bool watchSelected = watch.matchesNode(node, context);
					if (watchSelected)
					{
						ClosedownAction act = new ClosedownAction(watch, ClosedownAction.DEACTIVATE);
						watchesForCurrentNode.add(act);
						Receiver actionReceiver = watch.startSelectedParentNode(node, location);
						if (actionReceiver != null)
						{
							actionReceiver.open();
							this.activeReceiverStack.push(actionReceiver);
							this.receiverCountStack[elementStackTop - 1]++;
						}
					}
				}
				// The start tag goes to every active receiver, including those opened just above.
				// A newly selected receiver therefore sees its own root element.
				for (java.util.Iterator iter = ((Vector) this.activeReceiverStack).iterator(); iter.hasNext(); ) {
					Receiver r = (net.sf.saxon.@event.Receiver) iter.next();
					try
					{
						r.startElement(elementName, typeCode, attributes, namespaces, location, properties);
					}
					catch (net.sf.saxon.type.ValidationException e)
					{
						err = e;
					}
				}
				if (err != null)
				{
					throw err;
				}
				// The location is saved because the object passed in may be reused by the parser
				// after this call returns.
				lastLocationId = location.saveLocation();
			}
			catch (net.sf.saxon.trans.QuitParsingException e)
			{
				// A quit during start-tag handling unwinds all open elements, including the one
				// just pushed. The document is then ended, a warning is logged, and the exception
				// is rethrown.
				while (!(((Collection)namespaceStack).isEmpty()))
				{
					endElement();
				}
				endDocument();
				warning(e);
				throw e;
			}
			// Attributes are offered to watches only after the element's own start event has
			// reached all receivers. This keeps attribute-level processing inside the element's
			// scope.
			this.processAttributes(attributes);
		}
		
		/// <summary> Restart the watches for children of the current element node (using the watches that
		/// were rejected on the previous call in startElement or restartElement).
		/// </summary>
		/// <param name="watch">The watch that has now succeeded
		/// </param>
		/// <throws>  XPathException if this is not accepted by the namecode, for example if the
		/// name is unknown and unknown names are not permitted;
		/// also if the parent is an attribute or text node
		/// </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  restartElement(Watch watch)
		{
			try
			{
				if (this.startDocumentPending)
				{
					// This is the first event of a document that is not being filtered.
					// Before sending this event, we have to check if any watches were registered up to now.
					this.startDocumentPending = false;
					deferredStartDocument();
				}
				net.sf.saxon.type.ValidationException err = null;
				ensureStackSpace();
				FleetingElementNode node = (FleetingElementNode) this.elementStack[elementStackTop - 1];
				java.util.List watchesForCurrentNode = (java.util.List) this.activeWatchStack.peek();
				bool watchSelected = watch.matchesNode(node, context);
				if (watchSelected)
				{
					ClosedownAction act = new ClosedownAction(watch, ClosedownAction.DEACTIVATE);
					watchesForCurrentNode.add(act);
					// Here the node itself is passed as the location, since no parser location is
					// available for a restarted element.
					var actionReceiver = watch.startSelectedParentNode(node, node);
					if (actionReceiver != null)
					{
						actionReceiver.open();
						try
						{
							// The matched receiver opens after this element's start event has
							// already been sent. The start tag is therefore replayed from the
							// buffered node's name, type, attributes and namespaces.
							actionReceiver.startElement(node.getNodeName(), node.getSchemaType(), node.getAttributes(), node.getAllNamespaces(), lastLocationId, 0);
						}
						catch (net.sf.saxon.type.ValidationException e)
						{
							err = e;
						}
						// The receiver is pushed even if the replay failed validation, so that the
						// receiver count and the stack stay in step for endElement.
						activeReceiverStack.push(actionReceiver);
						this.receiverCountStack[elementStackTop - 1]++;
					}
				}
				if (err != null)
				{
					throw err;
				}
				// Note: we don't save the last location ID here; the receiver shouldn't need to know
				// the location id's of nodes preceding the buffered content.
			}
			catch (net.sf.saxon.trans.QuitParsingException e)
			{
				while (!(((Collection)namespaceStack).isEmpty()))
				{
					endElement();
				}
				endDocument();
				warning(e);
				throw e;
			}
		}
		
		/// <summary> Get the current node under construction</summary>
		/// <returns> the node that will be the parent of the nodes being streamed
		/// </returns>
		public virtual FleetingParentNode getCurrentNode()
		{
			return elementStack[elementStackTop - 1];
		}
		
		/// <summary> Notify character data.
		/// 
		/// </summary>
		/// <param name="chars">The characters.
		/// </param>
		/// <param name="locationId">the location of the event in the source, if known. Note that some receivers
		/// may not be interested in this information, in which case the Location object may be modified
		/// so that its getLocationProvider() method returns null.
		/// </param>
		/// <param name="properties">Bit fields holding special properties of the text node, for example indicating
		/// a boundary between adjacent text nodes, or a text node that contains a character map trigger. In the
		/// case of the WatchManager, the bit {@link net.sf.saxon.event.ReceiverOptions#DISABLE_ESCAPING} is
		/// of particular interest, as it indicates that whenever this text node will be output, character
		/// escaping (that is, replacing, say, "&lt;" by a sequence of several characters) must be disabled.
		/// For an un-buffered output receiver this achieved by setting the disable-escaping bit in the event
		/// that is finally sent to the output. If the output is buffered, the text node must be wrapped
		/// in a proprietary PI, which is then recognized by serialization and acted on as required.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  characters(CharSequence chars, Location locationId, int properties)
		{
			try
			{
				ensureStackSpace();
				FleetingNode node = null;
				FleetingParentNode parent = (elementStackTop <= 0)?documentNode:elementStack[elementStackTop - 1];
				for (java.util.Iterator iter = watchList.iterator(); iter.hasNext(); )
				{
					Watch watch = (Watch) iter.next();
					if (watch.matchesNodesOfKind(UType.TEXT))
					{
						// The text node is built only if some watch matches text nodes. Character
						// data is forwarded to receivers either way.
						if (node == null)
						{
							node = new FleetingNode();
							node.setNodeKind(net.sf.saxon.type.Type.TEXT);
							node.setParent(parent);
							node.setStringValue(chars.toString());
							node.setTypeAnnotation(BuiltInAtomicType.UNTYPED_ATOMIC);
						}
						bool watchSelected = watch.matchesNode(node, context);
						if (watchSelected)
						{
							watch.processItem(node);
						}
					}
				}
				for (java.util.Iterator iter = ((Vector) this.activeReceiverStack).iterator(); iter.hasNext(); ) {
                    Receiver r = (net.sf.saxon.@event.Receiver) iter.next();
                    r.characters(chars, locationId, properties);
                }
				lastLocationId = locationId;
			}
			catch (net.sf.saxon.trans.QuitParsingException e)
			{
				while (!(((Collection)namespaceStack).isEmpty()))
				{
					endElement();
				}
				endDocument();
				warning(e);
				throw e;
			}
		}
		
		/// <summary> Notify a comment.
		/// 
		/// </summary>
		/// <param name="chars">The comment.
		/// </param>
		/// <param name="locationId">the location of the event in the source, if known
		/// </param>
		/// <param name="properties">Additional information about the comment.
		/// </param>
		/// <throws>  XPathException if this fails </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  comment(CharSequence chars, Location locationId, int properties)
		{
			ensureStackSpace();
			FleetingNode node = new FleetingNode();
			FleetingParentNode parent = (elementStackTop <= 0)?documentNode:this.elementStack[elementStackTop - 1];
			node.setNodeKind(net.sf.saxon.type.Type.COMMENT);
			node.setParent(parent);
			node.setStringValue(chars.toString());
			node.setTypeAnnotation(BuiltInAtomicType.UNTYPED_ATOMIC);
			// Before the document element is reached, comments are held on the document node
			// rather than matched. They are replayed by deferredStartDocument.
			if (startDocumentPending)
			{
				// comments before the document element
				documentNode.captureInitialCommentOrProcessingInstruction(node);
				return ;
			}
			for (java.util.Iterator iter = watchList.iterator(); iter.hasNext(); )
			{
				Watch watch = (Watch) iter.next();
				bool watchSelected = watch.matchesNode(node, context);
				if (watchSelected)
				{
					watch.processItem(node);
				}
			}
			for (java.util.Iterator iter = ((Vector) this.activeReceiverStack).iterator(); iter.hasNext(); ) {
                Receiver r = (net.sf.saxon.@event.Receiver) iter.next();
                r.comment(chars, locationId, properties);
            }
			lastLocationId = locationId;
		}
		
		/// <summary> Notify a processing instruction.
		/// 
		/// </summary>
		/// <param name="target">The PI name.
		/// </param>
		/// <param name="data">The PI value.
		/// </param>
		/// <param name="locationId">the location of the event in the source, if known
		/// </param>
		/// <param name="properties">Additional information about the PI.
		/// </param>
		/// <throws>  XPathException if this fails </throws>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  processingInstruction(string target, CharSequence data, Location locationId, int properties)
		{
			ensureStackSpace();
			FleetingNode node = new FleetingNode();
			FleetingParentNode parent = (elementStackTop <= 0)?documentNode:this.elementStack[elementStackTop - 1];
			node.setNodeKind(net.sf.saxon.type.Type.PROCESSING_INSTRUCTION);
			node.setParent(parent);
			node.setNodeName(new net.sf.saxon.om.NoNamespaceName(target));
			node.setStringValue(data.toString());
			node.setTypeAnnotation(BuiltInAtomicType.UNTYPED_ATOMIC);
			// Processing instructions seen before the document element are captured for later
			// replay, in the same way as comments.
			if (startDocumentPending)
			{
				// PIs before the document element
				documentNode.captureInitialCommentOrProcessingInstruction(node);
				return ;
			}
			for (java.util.Iterator iter = watchList.iterator(); iter.hasNext(); )
			{
				Watch watch = (Watch) iter.next();
				bool watchSelected = watch.matchesNode(node, context);
				if (watchSelected)
				{
					watch.processItem(node);
				}
			}
			for (java.util.Iterator iter = ((Vector) this.activeReceiverStack).iterator(); iter.hasNext(); ) {
                Receiver r = (net.sf.saxon.@event.Receiver) iter.next();
                r.processingInstruction(target, data, locationId, properties);
            }
			lastLocationId = locationId;
		}

        /// <summary> Notify an unparsed entity URI.</summary>
		/// <param name="name">The name of the unparsed entity
		/// </param>
		/// <param name="systemID">The system ID of the entity
		/// </param>
		/// <param name="publicID">The public ID of the entity
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  setUnparsedEntity(string name, string systemID, string publicID)
		{
			if (documentNode != null)
			{
				documentNode.setUnparsedEntity(name, systemID, publicID);
			}
		}

		/// <summary> Get the URI for a prefix, using the namespace declarations that
		/// _have_ been notified on this receiver.
		/// </summary>
		/// <param name="prefix">the namespace prefix
		/// </param>
		/// <param name="useDefault">Set to true if the default namespace is to be
		/// used when the prefix is "". Set to false if the no-namespace uri
		/// ("") is to be returned when the prefix is "".
		/// </param>
		/// <returns> the uri for this prefix (It never returns null - if the prefix has not been declared,
		/// a zero length string is returned).
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getURIForPrefix(string prefix, bool useDefault)
		{
			int defaultInt = useDefault?1:0;
			// For an empty prefix with useDefault false, the answer is always the empty string,
			// whatever default namespace is in scope.
			if (defaultInt == 0 && prefix.Length == 0)
			{
				return "";
			}
			else
			{
				// Lookups use the innermost namespace map. This needs at least one element open,
				// because the document level pushes no map.
				return ((NamespaceMap) namespaceStack.peek()).getURIForPrefix(prefix, defaultInt!=0);
			}
		}
		
		/// <summary> Get an iterator over all the prefixes declared in this namespace context. This will include
		/// the default namespace (prefix="") and the XML namespace where appropriate
		/// </summary>
		/// <returns> an iterator over all the prefixes for which a namespace binding exists,
		/// including the zero-length string to represent the null (absent) prefix if a default
		/// namespace is declared.
		/// </returns>
		[Signature("()Ljava/util/Iterator<Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.Iterator iteratePrefixes()
		{
			return ((NamespaceMap) namespaceStack.peek()).iteratePrefixes();
		}

        public override bool usesTypeAnnotations() {
            return true;
        }

        public virtual FleetingDocumentNode getDocumentNode() {
            return documentNode;
        }

        internal class ClosedownAction:System.Object
		{
			/// <summary>
			/// DEACTIVATE ends a watch's selection of one node and leaves it registered. CLOSE
			/// closes the watch and removes it from the watch list.
			/// </summary>
			public const int DEACTIVATE = 0;
			public const int CLOSE = 1;
			public Watch watch;
			public int action;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ClosedownAction(Watch watch, int action)
			{
				this.watch = watch;
				this.action = action;
			}
		}
		
		/// <summary>
		/// A grouping scope collects the watches registered while it is capturing, so that they can
		/// be closed together when the scope ends.
		/// </summary>
		public class GroupingScope:java.lang.Object
		{
			public bool isActive;
			[Signature("Ljava/util/List<Lcom/weldelia/ee/stream/watch/Watch;>;")]
			public java.util.List watches;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void  callAddWatch(GroupingScope scope, Watch w)
			{
				scope.addWatch(w);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public GroupingScope() {
                isActive = true;
                watches = new java.util.ArrayList();
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void addWatch(Watch w) {
                // Once a scope is inactive it no longer collects watches, so endGroupingScope
                // closes only watches gathered while it was active.
                if (isActive) {
                    watches.add(w);
                }
            }
		}
	}
}
