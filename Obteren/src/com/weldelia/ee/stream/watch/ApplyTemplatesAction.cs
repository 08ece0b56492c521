/*
 * Applies template rules in a mode to streamed parent nodes and to items passed to it as an item
 * feed. The constructor records whether the controller is tracing. The setters or the compute
 * methods supply the mode, watch manager and parameters. open must run before any node or item
 * arrives, because it builds the private major context whose ManualIterator carries the current
 * item and position. For each selected parent node, startSelectedParentNode either runs a
 * non-consuming template body at once, registers a watch built from the template's inversion, or,
 * when no rule matches, follows the built-in rule set, sometimes by registering a nested
 * ApplyTemplatesAction for the node's children; items given to append are matched and processed
 * directly.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using com.weldelia.ee.stream.om;
using net.sf.saxon.trans;
namespace com.weldelia.ee.stream.watch
{
    
    /// <summary>
    /// Feed step that writes template output to the next outputter, or to its result through
    /// watches registered with the watch manager when the work has to wait for streamed content.
    /// </summary>
    public class ApplyTemplatesAction : com.weldelia.ee.stream.feed.ItemFeed
    {
        
        [LineNumberTable(new byte[]
        {
            7, 235, 
            (byte)57, 103, 231, 71, 113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ApplyTemplatesAction(global::net.sf.saxon.expr.Expression expression, com.weldelia.ee.stream.feed.ItemFeed result, global::net.sf.saxon.expr.XPathContext context)
            : base(expression, result, context)
        {
            // Parameters start unset; the setters can supply them, and open replaces them when the
            // expression is a template call.
            this.actualParams = null;
            this.tunnelParams = null;
            // Tracing is read once here, so a later change to the controller's tracing state does
            // not affect this action.
            this.tracing = context.getController().isTracing();
        }
        
        /// <summary>
        /// The mode's actor supplies rule matching and the built-in rule set for every node and
        /// item, so the mode must be set before open and before the first node or item arrives.
        /// </summary>
        public virtual void setMode(global::net.sf.saxon.expr.Component.M mode)
        {
            this.mode = mode;
        }
        
        /// <summary>
        /// Receives every watch and trigger this action creates, including those for nested
        /// actions, which are given the same manager.
        /// </summary>
        public virtual void setWatchManager(WatchManager watchManager)
        {
            this.watchManager = watchManager;
        }
        
        /// <summary>
        /// Values set here are overwritten by open when this action's expression is non-null.
        /// </summary>
        public virtual void setActualParams(global::net.sf.saxon.expr.instruct.ParameterSet @params)
        {
            this.actualParams = @params;
        }
        
        public virtual void setTunnelParams(global::net.sf.saxon.expr.instruct.ParameterSet @params)
        {
            this.tunnelParams = @params;
        }
        
        /// <summary>
        /// Evaluates the with-param instructions once, in the outer context, so every template this
        /// action invokes later sees the same values.
        /// </summary>
        [LineNumberTable(new byte[] { 36, 114 })]
        [ThrowsAttribute(typeof(XPathException))]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void computeActualParams(global::net.sf.saxon.expr.instruct.WithParam[] @params)
        {
            this.actualParams = global::net.sf.saxon.expr.instruct.Instruction.assembleParams(this.getContext(), @params);
        }
        
        /// <summary>
        /// Same as computeActualParams, but for tunnel parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(typeof(XPathException))]
        [LineNumberTable(new byte[] { 40, 114 })]
        public virtual void computeTunnelParams(global::net.sf.saxon.expr.instruct.WithParam[] @params)
        {
            this.tunnelParams = global::net.sf.saxon.expr.instruct.Instruction.assembleTunnelParams(this.getContext(), @params);
        }
        
        /// <summary>
        /// Uses the local context built in open, so it must not be called before open; a null
        /// result means no user rule matched and the built-in rule set decides.
        /// </summary>
        [LineNumberTable(259)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(typeof(XPathException))]
        protected internal virtual global::net.sf.saxon.trans.rules.Rule getRule(FleetingNode node)
        {
            return this.mode.getActor().getRule(node, this.localContext);
        }
        
        [LineNumberTable(new byte[]
        {
            12, 231, 69, 108, 131, 108, 140, 113, 102, 108,
            113, 113, 113, 113, 113, 108, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(typeof(XPathException))]
        public override void open(Terminator terminator)
        {
            // The base class is opened first, then parameters are taken from the expression.
            base.open(terminator);
            global::net.sf.saxon.expr.instruct.ITemplateCall tc = (global::net.sf.saxon.expr.instruct.ITemplateCall)this.getExpression();
            // Nested actions created by this class pass a null expression, so they skip evaluation
            // here and keep the parameters copied from the parent action through the setters.
            if (tc != null)
            {
                this.computeActualParams(tc.getActualParams());
                this.computeTunnelParams(tc.getTunnelParams());
            }
            // A separate major context holds the focus, stack frame, current rule and parameters
            // that each template invocation changes, so these changes stay out of the caller's
            // context.
            this.localContext = this.getContext().newContext();
            // This iterator is advanced by hand in startSelectedParentNode and append, so the
            // position seen by templates counts the nodes and items this action has received.
            global::net.sf.saxon.tree.iter.ManualIterator item = new global::net.sf.saxon.tree.iter.ManualIterator();
            this.localContext.setCurrentIterator(item);
            this.localContext.setCurrentComponent(this.mode);
            this.localContext.setLocalParameters(this.actualParams);
            this.localContext.setTunnelParameters(this.tunnelParams);
            this.localContext.setCurrentMode(this.mode);
            this.localContext.setCurrentComponent(this.mode);
            // Grouping state from the caller is cleared so templates invoked here see no current
            // group.
            this.localContext.setCurrentGroupIterator(null);
            this.localContext.setCurrentMergeGroupIterator(null);
        }
        
        /// <summary>
        /// Returns null until open has run.
        /// </summary>
        protected internal virtual global::net.sf.saxon.expr.XPathContext getLocalContext()
        {
            return this.localContext;
        }
        
        public virtual global::net.sf.saxon.expr.Component getMode()
        {
            return this.mode;
        }
        
        [LineNumberTable(new byte[]
        {
            83, 104, 113, 135, 113, 103, 134, 98, 104, 115,
            102, 114, 105, 147, 111, 191, 5, 115, 122, 110,
            162, 112, 123, 104, 200, 194, 232, 69, 104, 125,
            108, 109, 109, 109, 109, 122, 162, 99, 99, 121,
            101, 101, 101, 227, 60, 232, 71, 109, 105, 109,
            106, 191, 8, 103, 115, 112, 109, 109, 109, 109,
            116, 238, 69, 101, 109, 103, 105, 145, 114, 113,
            113, 108, 113, 113, 108, 153, 104, 113, 113, 113,
            108, 113, 113, 204, 131, 127, 6, 104, 142
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(typeof(XPathException))]
        public override global::net.sf.saxon.@event.Receiver startSelectedParentNode(FleetingParentNode node, global::net.sf.saxon.s9api.Location locationId)
        {
            global::net.sf.saxon.lib.TraceListener traceListener;
            // Starts the trace bracket for the node; endSelectedParentNode closes it.
            if (this.tracing)
            {
                traceListener = this.getContext().getController().getTraceListener();
                traceListener.startCurrentItem(node);
            }
            // The node becomes the context item and the position advances before rule matching, so
            // both the match and the template body see the new focus.
            global::net.sf.saxon.tree.iter.ManualIterator manualIterator = (global::net.sf.saxon.tree.iter.ManualIterator)this.localContext.getCurrentIterator();
            manualIterator.setContextItem(node);
            manualIterator.incrementPosition();
            // Stays null unless a consuming template is chosen; it is checked after the branches
            // to register that template's watch.
            ComponentInversion inversion = null;
            global::net.sf.saxon.trans.rules.Rule rule = this.getRule(node);
            // Output from bodies and templates evaluated directly here goes through this writer to
            // the next outputter.
            StreamingSequenceWriter streamingSequenceWriter = new StreamingSequenceWriter(this.getPipelineConfiguration(), this.getNextOutputter());
            // With no user rule, the mode's built-in rule set decides what happens, after printing
            // a warning if that rule set issues warnings.
            if (rule == null)
            {
                global::net.sf.saxon.trans.rules.BuiltInRuleSet builtInRuleSet = this.mode.getActor().getBuiltInRuleSet();
                if (builtInRuleSet is global::net.sf.saxon.trans.rules.RuleSetWithWarnings)
                {
                    ((global::net.sf.saxon.trans.rules.RuleSetWithWarnings)builtInRuleSet).outputWarning(node, this.localContext);
                }
                // The switch looks only at the first entry of the action list; the default case
                // scans the whole list for the two codes it handles.
                int[] actionForParentNodes = builtInRuleSet.getActionForParentNodes(node.getNodeKind());
                switch (actionForParentNodes[0])
                {
                    case 1:
                        {
                            com.weldelia.ee.stream.feed.NoOpenOrCloseFeed noOpenOrCloseFeed = new com.weldelia.ee.stream.feed.NoOpenOrCloseFeed(this.getResult(), this.getContext());
                            // Registers a watch built by CopyOfFeed, anchored by AnchorPattern,
                            // that sends the node's streamed content to the result through a
                            // NoOpenOrCloseFeed.
                            Trigger watch = global::com.weldelia.ee.stream.feed.CopyOfFeed.getWatch(noOpenOrCloseFeed, global::net.sf.saxon.pattern.AnchorPattern.getInstance(), this.watchManager, this.getContext());
                            this.watchManager.addWatch(watch, true);
                            return null;
                        }
                    case 4:
                        {
                            // Raises XTDE0555, naming the node by its path and attaching the
                            // supplied location.
                            XPathException ex = new XPathException(new StringBuilder().append("No user-defined template rule matches the node ").append(global::net.sf.saxon.tree.util.Navigator.getPath((global::net.sf.saxon.om.NodeInfo)node)).toString(), "XTDE0555");
                            ex.setLocator((javax.xml.transform.SourceLocator)locationId);
                            throw ex;
                        }

                    case 3:
                        {
                            // Produces nothing for the node and registers no watch, so nothing
                            // more is done for its content.
                            return null;
                        }
                    case 5:
                        {
                            global::net.sf.saxon.expr.XPathContext xPathContext = this.localContext;
                            global::net.sf.saxon.@event.Outputter nextOutputter = this.getNextOutputter();
                            // Writes the node's shallow copy through a ShallowCopyEventFeed over a
                            // DecomposingFeed to the next outputter, in the local context.
                            com.weldelia.ee.stream.feed.ShallowCopyEventFeed shallowCopyEventFeed = new com.weldelia.ee.stream.feed.ShallowCopyEventFeed(this.mode.getActor(), new com.weldelia.ee.stream.feed.DecomposingFeed(nextOutputter, xPathContext), xPathContext);
                            // The nested action shares this mode, watch manager and parameters;
                            // its trigger uses CHILD_NODE_SELECTION, so the children's results
                            // flow into the shallow-copy feed.
                            ApplyTemplatesAction applyTemplatesAction = new ApplyTemplatesAction(null, shallowCopyEventFeed, xPathContext);
                            applyTemplatesAction.setMode(this.mode);
                            applyTemplatesAction.setWatchManager(this.watchManager);
                            applyTemplatesAction.setActualParams(this.actualParams);
                            applyTemplatesAction.setTunnelParams(this.tunnelParams);
                            Trigger trigger = new Trigger(CHILD_NODE_SELECTION, applyTemplatesAction, xPathContext);
                            this.watchManager.addWatch(trigger, true);
                            return null;
                        }
                    default:
                        {
                            // flag is set by code 6 and flag2 by code 7; both may be present, and
                            // their actions run in that order.
                            bool flag = false;
                            bool flag2 = false;
                            int i = 0;
                            int[] array = actionForParentNodes;
                            int num = array.Length;
                            while (i < num)
                            {
                                int num2 = array[i];
                                if (num2 == 6)
                                {
                                    flag = true;
                                }
                                else
                                {
                                    if (num2 == 7)
                                    {
                                        flag2 = true;
                                    }
                                }
                                i++;
                            }
                            // For a node whose kind is 1, axis 2 is iterated directly on the node,
                            // and templates are applied to it through the mode's actor in a new
                            // major context whose focus tracks that iterator.
                            if (flag && node.getNodeKind() == 1)
                            {
                                global::net.sf.saxon.tree.iter.AxisIterator axisIterator = node.iterateAxis(2);
                                global::net.sf.saxon.expr.XPathContextMajor xPathContext = this.localContext.newContext();
                                xPathContext.trackFocus(axisIterator);
                                this.mode.getActor().applyTemplates(this.actualParams, this.tunnelParams, new global::net.sf.saxon.@event.ComplexContentOutputter(streamingSequenceWriter), xPathContext, locationId);
                            }
                            if (flag2)
                            {
                                // Unlike the shallow-copy case, the nested action writes to this
                                // action's own result through a NoOpenOrCloseFeed, and its trigger
                                // is evaluated in the local context.
                                com.weldelia.ee.stream.feed.NoOpenOrCloseFeed noOpenOrCloseFeed2 = new com.weldelia.ee.stream.feed.NoOpenOrCloseFeed(this.getResult(), this.localContext);
                                ApplyTemplatesAction applyTemplatesAction2 = new ApplyTemplatesAction(null, noOpenOrCloseFeed2, this.getContext());
                                applyTemplatesAction2.setMode(this.mode);
                                applyTemplatesAction2.setWatchManager(this.watchManager);
                                applyTemplatesAction2.setActualParams(this.actualParams);
                                applyTemplatesAction2.setTunnelParams(this.tunnelParams);
                                Trigger trigger2 = new Trigger(CHILD_NODE_SELECTION, applyTemplatesAction2, this.localContext);
                                this.watchManager.addWatch(trigger2, true);
                            }
                            break;
                        }
                }
            }
            else
            {
                // A user rule matched; its action is cast to TemplateRuleEE and initialized before
                // its body or inversion is read.
                global::com.weldelia.ee.trans.TemplateRuleEE templateRuleEE = (global::com.weldelia.ee.trans.TemplateRuleEE)rule.getAction();
                templateRuleEE.initialize();
                global::net.sf.saxon.expr.Expression body = templateRuleEE.getBody();
                // A body whose sweep is not CONSUMING runs now, with its output sent directly to
                // the writer; a consuming body is run instead through the watch built from its
                // inversion below.
                if (Streamability.getSweep(body) != Sweep.CONSUMING)
                {
                    // The frame, parameters and current rule are set again for each node, because
                    // the local context is shared and would otherwise keep the previous template's
                    // settings.
                    this.localContext.openStackFrame(templateRuleEE.getStackFrameMap());
                    this.localContext.setLocalParameters(this.actualParams);
                    this.localContext.setTunnelParameters(this.tunnelParams);
                    this.localContext.setCurrentTemplateRule(rule);
                    this.localContext.setCurrentMode(this.mode);
                    this.localContext.setCurrentComponent(this.mode);
                    this.localContext.setCurrentMergeGroupIterator(null);
                    body.process(new global::net.sf.saxon.@event.ComplexContentOutputter(streamingSequenceWriter), this.localContext);
                }
                else
                {
                    inversion = templateRuleEE.getInversion();
                    // Only the context is prepared here; the inversion supplies the stack frame
                    // that its watch will use.
                    this.localContext.openStackFrame(inversion.getStackFrame());
                    this.localContext.setLocalParameters(this.actualParams);
                    this.localContext.setTunnelParameters(this.tunnelParams);
                    this.localContext.setCurrentTemplateRule(rule);
                    this.localContext.setCurrentMode(this.mode);
                    this.localContext.setCurrentComponent(this.mode);
                    this.localContext.setCurrentMergeGroupIterator(null);
                }
            }
            if (inversion != null)
            {
                // The inversion's watch is anchored at this node and writes to the result through
                // a NoOpenOrCloseFeed.
                Watch watch2 = inversion.getWatch(this.watchManager, new com.weldelia.ee.stream.feed.NoOpenOrCloseFeed(this.getResult(), this.getContext()), this.localContext);
                watch2.setAnchorNode(node);
                this.watchManager.addWatch(watch2, true);
            }
            // No receiver is handed back on any path; any further handling of the node goes
            // through the watches registered above.
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160, 157, 
            (byte)107, 104, 113, 167, 113, 103, 134, 120, 
            108, 113, 177, 97, 113, 104, 
            (byte)99, 146, 223, 22, 226, 61, 98, 104, 161, 101, 
            109, 103, 146, 223, 4, 226, 61, 98, 104, 161, 104, 114, 
            168
        })]
        [ThrowsAttribute(typeof(XPathException))]
        public override void append(global::net.sf.saxon.om.Item item)
        {
            // Once the action has failed, later items are ignored.
            if (!this.hasFailed())
            {
                global::net.sf.saxon.lib.TraceListener traceListener;
                if (this.tracing)
                {
                    traceListener = this.getContext().getController().getTraceListener();
                    traceListener.startCurrentItem(item);
                }
                // Same focus update as for parent nodes; here the current rule, component and mode
                // are set before any processing.
                global::net.sf.saxon.tree.iter.ManualIterator manualIterator = (global::net.sf.saxon.tree.iter.ManualIterator)this.localContext.getCurrentIterator();
                manualIterator.setContextItem(item);
                manualIterator.incrementPosition();
                global::net.sf.saxon.trans.rules.Rule rule = this.mode.getActor().getRule(item, this.localContext);
                this.localContext.setCurrentTemplateRule(rule);
                this.localContext.setCurrentComponent(this.mode);
                this.localContext.setCurrentMode(this.mode);
                StreamingSequenceWriter streamingSequenceWriter = new StreamingSequenceWriter(this.getPipelineConfiguration(), this.getNextOutputter());
                global::net.sf.saxon.@event.ComplexContentOutputter complexContentOutputter = new global::net.sf.saxon.@event.ComplexContentOutputter(streamingSequenceWriter);
                // With no matching rule, the built-in rule set processes the item at once with
                // this action's parameters and no source location.
                if (rule == null)
                {
                    global::net.sf.saxon.trans.rules.BuiltInRuleSet builtInRuleSet = this.mode.getActor().getBuiltInRuleSet();
                    try
                    {
                        builtInRuleSet.process(item, this.actualParams, this.tunnelParams, complexContentOutputter, this.localContext, global::net.sf.saxon.expr.parser.Loc.NONE);
                    }
                    catch (XPathException ex)
                    {
                        // Errors are reported through dynamicError instead of being thrown, and
                        // the end-of-item trace event is then skipped.
                        this.dynamicError(ex);
                        return;
                    }
                }
                else
                {
                    // A matched rule is cast to TemplateRule and applied directly in a new stack
                    // frame opened on the shared local context.
                    global::net.sf.saxon.expr.instruct.TemplateRule templateRule = (global::net.sf.saxon.expr.instruct.TemplateRule)rule.getAction();
                    templateRule.initialize();
                    this.localContext.openStackFrame(templateRule.getStackFrameMap());
                    try
                    {
                        templateRule.apply(complexContentOutputter, this.localContext);
                    }
                    catch (XPathException ex)
                    {
                        this.dynamicError(ex);
                        return;
                    }
                }
                // Closes the trace bracket opened at the start of append, only when processing
                // succeeded.
                if (this.tracing)
                {
                    global::net.sf.saxon.lib.TraceListener traceListener2 = this.getContext().getController().getTraceListener();
                    traceListener2.endCurrentItem(item);
                }
            }
        }
        
        [LineNumberTable(new byte[] { 160, 214, 104, 113, 179 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(typeof(XPathException))]
        public override void endSelectedParentNode(global::net.sf.saxon.s9api.Location locationId)
        {
            // The item reported is the outer context's context item, not the node held by the
            // local iterator.
            if (this.tracing)
            {
                global::net.sf.saxon.lib.TraceListener traceListener = this.getContext().getController().getTraceListener();
                traceListener.endCurrentItem(this.getContext().getContextItem());
            }
        }
        
        [LineNumberTable(new byte[] { 160, 226, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(typeof(XPathException))]
        public override void close()
        {
            base.close();
        }
        
        [LineNumberTable(new byte[] { 160, 229, 148, 17 })]
        static ApplyTemplatesAction()
        {
            // Built once for the class and shared by every trigger this class creates for nested
            // child processing.
            ApplyTemplatesAction.CHILD_NODE_SELECTION = new global::net.sf.saxon.pattern.AncestorQualifiedPattern(new global::net.sf.saxon.pattern.NodeTestPattern(global::net.sf.saxon.pattern.MultipleNodeKindTest.CHILD_NODE), global::net.sf.saxon.pattern.AnchorPattern.getInstance(), 9);
        }
        
        /// <summary>
        /// Created in open and reused for every node and item; each invocation overwrites its
        /// focus, frame, current rule and parameters.
        /// </summary>
        private global::net.sf.saxon.expr.XPathContextMajor localContext;
        
        private global::net.sf.saxon.expr.Component.M mode;
        
        private WatchManager watchManager;
        
        private global::net.sf.saxon.expr.instruct.ParameterSet actualParams;
        
        private global::net.sf.saxon.expr.instruct.ParameterSet tunnelParams;
        
        internal bool tracing;
        
        private static global::net.sf.saxon.pattern.AncestorQualifiedPattern CHILD_NODE_SELECTION;
    }
}
