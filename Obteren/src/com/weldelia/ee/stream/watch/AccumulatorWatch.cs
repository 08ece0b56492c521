/*
 * Computes an XSLT 3.0 accumulator's values while a document streams, as a watch whose selection
 * matches nodes of any kind. Parent nodes get their pre-descent rule at start and their
 * post-descent rule at end, while leaf nodes get both in processItem. The running value lives in
 * currentValue, and each pre-descent value is kept in preDescentStack at its node's depth, taken
 * from the externally supplied node stack. getPreDescentValue and getPostDescentValue can drive
 * this processing on demand ahead of the stream, and the last-node fields keep a node from being
 * handled twice. setWatchManager and setNodeStack must be called before open, which evaluates the
 * initial value; evaluation errors are stored as an ObjectValue wrapping the XPathException and
 * thrown only when a value is read.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.accum;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.trans.rules;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.util;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.watch
{
	/// <summary>This class represents a watch set that looks for nodes that match an XSLT 3.0 on-demand accumulator</summary>
	public class AccumulatorWatch : PatternWatch
	{
		/// <summary>
		/// Set once in the static constructor from the class's desired assertion status; when
		/// false, applyRule checks that the rule context has a controller.
		/// </summary>
		internal static bool assertionsDisabled;

		private net.sf.saxon.expr.accum.Accumulator accumulator;
		private SimpleMode preDescentMode;
		private SimpleMode postDescentMode;
		/// <summary>
		/// One pre-descent value per depth, with index 0 the outermost level; entries are
		/// overwritten as later nodes at the same depth are visited.
		/// </summary>
		[Signature("Ljava/util/Stack<Lnet/sf/saxon/om/Sequence;>;")]
		private Stack preDescentStack = new Stack();
		/// <summary>
		/// Outputters collecting a copy of each open parent node whose post-descent rule captures;
		/// pushed at start and popped in applyRule when that rule runs, so starts and ends must
		/// nest.
		/// </summary>
		[Signature("Ljava/util/Stack<Lnet/sf/saxon/event/ComplexContentOutputter;>;")]
		private Stack captureStack = new Stack();
		/// <summary>
		/// The running accumulator value; once it holds a wrapped error, no further rule runs and
		/// the error surfaces when the value is read.
		/// </summary>
		private Sequence currentValue;
		/// <summary>
		/// Last node whose pre-descent rule ran, compared by node number so that a node reached
		/// both from the stream and from an on-demand request is handled once.
		/// </summary>
		private FleetingNode lastPredescentNode = null;
		/// <summary>
		/// Same duplicate guard for the post-descent phase of parent nodes.
		/// </summary>
		private FleetingNode lastPostdescentNode = null;
		/// <summary>
		/// Phase whose rule is being evaluated, or null between rules.
		/// </summary>
		private AccumulatorFn.Phase beingComputed = null;
		private XPathContextMajor context;
		private WatchManager watchManager;
		/// <summary>
		/// Supplied by setNodeStack and never modified here; the top is the innermost open parent
		/// node.
		/// </summary>
		[Signature("Ljava/util/Stack<Lcom/weldelia/ee/stream/om/FleetingNode;>;")]
		private Stack nodeStack;

		/// <summary>
		/// Create an accumulator watch and register it with a streaming process.
		/// </summary>
		/// <param name="accumulator">The Accumulator object</param>
		public AccumulatorWatch(net.sf.saxon.expr.accum.Accumulator accumulator) 
			: base()
		{
			this.accumulator = accumulator;
			preDescentMode = accumulator.getPreDescentRules();
			postDescentMode = accumulator.getPostDescentRules();
			// Matching any node lets every kind of node in the stream reach this watch.
			setSelection(new NodeTestPattern(AnyNodeTest.getInstance()));
		}

		/// <summary>
		/// Must be set before open, which takes its XPath context from this manager.
		/// </summary>
		public virtual void setWatchManager(WatchManager watchManager)
		{
			this.watchManager = watchManager;
		}

		public virtual bool isBeingComputed(AccumulatorFn.Phase phase)
		{
			return beingComputed == phase;
		}

		/// <summary>Request the pre-descent value of the accumulator for a given node</summary>
		/// <param name="node">the node in question</param>
		/// <returns>the value of the accumulator for that node</returns>
		/// <exception cref="XPathException">if any evaluation error occurs</exception>
		public virtual Sequence getPreDescentValue(FleetingNode node)
		{
			// Node numbers rise in document order, so only a node past the last one handled needs
			// its rules run now; earlier nodes already have a value on the stack.
			if (lastPredescentNode == null || node.getNodeNumber() > lastPredescentNode.getNodeNumber())
			{
				if (node is FleetingParentNode)
				{
					startSelectedParentNode((FleetingParentNode)node, Loc.NONE);
				}
				else
				{
					processItem(node);
				}
			}
			detectErrorValue(currentValue);
			// The value is found by the node's depth, so it is correct only until a later node at
			// that depth overwrites the entry.
			Sequence value = (Sequence)((Vector)preDescentStack).elementAt(node.getDepth());
			detectErrorValue(value);
			return value;
		}

		/// <summary>Request the post-descent value of the accumulator for a given node</summary>
		/// <param name="node">the node in question</param>
		/// <returns>the value of the accumulator for that node</returns>
		/// <exception cref="XPathException">if any evaluation error occurs</exception>
		public virtual Sequence getPostDescentValue(FleetingNode node)
		{
			if (node == null)
			{
				// A null node stands for the innermost open parent node.
				node = (FleetingNode)nodeStack.peek();
			}
			// Post-descent values arrive in end order, not document order, so only a repeated
			// request for the last node handled reuses the stored value instead of running the rules again.
			if (lastPostdescentNode == null || node.getNodeNumber() != lastPostdescentNode.getNodeNumber())
			{
				if (node is FleetingParentNode)
				{
					endSelectedParentNode(Loc.NONE);
				}
				else
				{
					processItem(node);
				}
			}
			Sequence value = currentValue;
			detectErrorValue(value);
			return value;
		}

		public virtual net.sf.saxon.expr.accum.Accumulator getAccumulator()
		{
			return accumulator;
		}

		/// <summary>Get the value of the accumulator at a specified depth in the descent stack of nodes.</summary>
		/// <param name="depth">the requested depth</param>
		/// <returns>the accumulator value at this depth</returns>
		/// <exception cref="XPathException">if evaluation of the accumulator fails</exception>
		public virtual Sequence getPreDescentValueAtDepth(int depth)
		{
			Sequence value = (Sequence)((Vector)preDescentStack).elementAt(depth);
			detectErrorValue(value);
			return value;
		}

		public virtual XPathContext getContext()
		{
			return context;
		}

		/// <exception cref="XPathException"></exception>
		private Sequence applyRule(FleetingNode item, Rule rule)
		{
			// An error already held is passed on unchanged, so no further rule runs after a
			// failure.
			if (currentValue is ExternalObject && ((ExternalObject)currentValue).getObject() is XPathException)
			{
				return currentValue;
			}
			AccumulatorRule accumulatorRule = (AccumulatorRule)rule.getAction();
			Expression newValueExpression = accumulatorRule.getNewValueExpression();
			XPathContextMajor ruleContext = context.newCleanContext();
			Controller controller = ruleContext.getController();
			if (!assertionsDisabled && controller == null)
			{
				throw new AssertionError();
			}
			Item contextItem = item;
			// A capturing post-descent rule sees the copy of the node built since its start
			// instead of the streamed node, using the outputter pushed for that node in
			// startSelectedParentNode.
			if (accumulatorRule.isPostDescent() && accumulatorRule.isCapturing())
			{
				ComplexContentOutputter outputter = (ComplexContentOutputter)captureStack.pop();
				SequenceCollector collector = (SequenceCollector)outputter.getReceiver();
				contextItem = (NodeInfo)collector.getFirstItem();
			}
			ManualIterator focusIterator = new ManualIterator(contextItem);
			ruleContext.setCurrentIterator(focusIterator);
			ruleContext.openStackFrame(accumulatorRule.getStackFrameMap());
			// Slot 0 of the fresh stack frame carries the current value into the rule's
			// expression.
			ruleContext.setLocalVariable(0, currentValue);
			ruleContext.setCurrentComponent(accumulator.getDeclaringComponent());
			ruleContext.setTemporaryOutputState(130);
			try
			{
				return Evaluator.MANDATORY_EVALUATOR.evaluate(newValueExpression, ruleContext);
			}
			catch (XPathException x)
			{
				// The error becomes the new value instead of being thrown, and detectErrorValue
				// raises it later.
				return new ObjectValue(x);
			}
		}

		[Signature("(Ljava/util/Stack<Lnet/sf/saxon/om/Sequence;>;ILnet/sf/saxon/om/Sequence;)V")]
		private static void setAtDepth(Stack stack, int depth, Sequence value)
		{
			// Appends when depth is at or beyond the size, otherwise overwrites; with size 2,
			// depth 2 pushes a third entry and depth 1 replaces the second.
			if (depth >= ((Vector)stack).size())
			{
				stack.push(value);
			}
			else
			{
				((Vector)stack).set(depth, value);
			}
		}

		/// <exception cref="XPathException"></exception>
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			int nodeNumber = node.getNodeNumber();
			// Returns at once if this node was already handled, for example by an earlier
			// getPreDescentValue call.
			if (lastPredescentNode != null && nodeNumber == lastPredescentNode.getNodeNumber())
			{
				return null;
			}
			lastPredescentNode = node;
			// Each visited node becomes the shared focus's context item with a rising position
			// before any rule is matched.
			ManualIterator manualIterator = (ManualIterator)context.getCurrentIterator();
			manualIterator.setContextItem(node);
			manualIterator.incrementPosition();
			Rule rule = preDescentMode.getRule(node, context);
			// Without a matching pre-descent rule the node keeps the value left by the previous
			// node.
			Sequence newValue = currentValue;
			if (rule != null)
			{
				beingComputed = AccumulatorFn.Phase.START;
				newValue = applyRule(node, rule);
				beingComputed = null;
				currentValue = newValue;
				if (accumulator.isTracing())
				{
					context.getConfiguration().getLogger()
						.info(
							new java.lang.StringBuilder().append(accumulator.getAccumulatorName().getDisplayName()).append(" BEFORE ").append(Navigator.getPath(node))
								.append(": ")
								.append(Err.depictSequence(newValue))
								.toString());
				}
			}
			Rule rule2 = postDescentMode.getRule(node, context);
			// A capturing post-descent rule needs the node's whole subtree, so a snapshot feed is
			// registered with the watch manager to build a copy while the node streams.
			if (rule2 != null && ((AccumulatorRule)rule2.getAction()).isCapturing())
			{
				SequenceCollector collector = new SequenceCollector(getPipelineConfiguration());
				ComplexContentOutputter outputter = new ComplexContentOutputter(collector);
				DecomposingFeed feed = new DecomposingFeed(outputter, context);
				Trigger trigger = SnapshotFeed.getWatch(feed, AnchorPattern.getInstance(), watchManager, context);
				watchManager.addWatch(trigger, true);
				captureStack.push(outputter);
			}
			// The parent node is already on the node stack here, so its depth is size minus one;
			// with size 3 the value goes to index 2.
			int num = ((Vector)nodeStack).size();
			setAtDepth(preDescentStack, num - 1, newValue);
			return null;
		}

		/// <exception cref="XPathException"></exception>
		public override void processItem(Item item)
		{
			FleetingNode node = (FleetingNode)item;
			int nodeKind = node.getNodeKind();
			// Nodes of kind 2 get no rules, store no value and do not move the focus.
			if (nodeKind == 2)
			{
				return;
			}
			ManualIterator manualIterator = (ManualIterator)context.getCurrentIterator();
			manualIterator.setContextItem(item);
			manualIterator.incrementPosition();
			int nodeNumber = node.getNodeNumber();
			if (lastPredescentNode != null && nodeNumber == lastPredescentNode.getNodeNumber())
			{
				return;
			}
			lastPredescentNode = node;
			Rule rule = preDescentMode.getRule(item, context);
			if (rule != null)
			{
				beingComputed = AccumulatorFn.Phase.START;
				currentValue = applyRule(node, rule);
				beingComputed = null;
				if (accumulator.isTracing())
				{
					context.getConfiguration().getLogger()
						.info(
							new java.lang.StringBuilder().append(accumulator.getAccumulatorName().getDisplayName()).append(" BEFORE ").append(Navigator.getPath(node))
								.append(": ")
								.append(Err.depictSequence(currentValue))
								.toString());
				}
			}
			// A leaf is not on the node stack, so it sits one level below the top; with size 3 its
			// value goes to index 3.
			int num = ((Vector)nodeStack).size();
			setAtDepth(preDescentStack, num, currentValue);
			// A leaf has no descent, so its post-descent rule runs straight after the stored
			// pre-descent value.
			rule = postDescentMode.getRule(item, context);
			if (rule != null)
			{
				beingComputed = AccumulatorFn.Phase.END;
				currentValue = applyRule(node, rule);
				beingComputed = null;
				if (accumulator.isTracing())
				{
					context.getConfiguration().getLogger()
						.info(
							new java.lang.StringBuilder().append(accumulator.getAccumulatorName().getDisplayName()).append(" AFTER ").append(Navigator.getPath(node))
								.append(": ")
								.append(Err.depictSequence(currentValue))
								.toString());
				}
			}
		}

		/// <summary>
		/// Turns a stored error back into a thrown XPathException when a value is read.
		/// </summary>
		private void detectErrorValue(Sequence seq)
		{
			if (seq is ExternalObject && ((ExternalObject)seq).getObject() is XPathException)
			{
				throw ((XPathException)((ExternalObject)seq).getObject());
			}
		}

		public override void endSelectedParentNode(Location locationId)
		{
			// The ending node is taken from the top of the node stack, which must still hold it
			// when this is called.
			FleetingNode node = (FleetingNode)nodeStack.peek();
			int nodeNumber = node.getNodeNumber();
			if (lastPostdescentNode != null && nodeNumber == lastPostdescentNode.getNodeNumber())
			{
				return;
			}
			lastPostdescentNode = node;
			Rule rule = postDescentMode.getRule(node, context);
			if (rule != null)
			{
				beingComputed = AccumulatorFn.Phase.END;
				currentValue = applyRule(node, rule);
				beingComputed = null;
				if (accumulator.isTracing())
				{
					context.getConfiguration().getLogger()
						.info(
							new java.lang.StringBuilder().append(accumulator.getAccumulatorName().getDisplayName()).append(" AFTER ").append(Navigator.getPath(node))
								.append(": ")
								.append(Err.depictSequence(currentValue))
								.toString());
				}
			}
		}

		/// <exception cref="XPathException"></exception>
		public override void open(Terminator terminator)
		{
			// Builds the watch's own context, with a stack frame sized for the initial-value
			// expression and an empty ManualIterator that the node handlers fill later.
			context = watchManager.getXPathContext().newCleanContext();
			context.setCurrentComponent(accumulator.getDeclaringComponent());
			SlotManager slotManager = accumulator.getSlotManagerForInitialValueExpression();
			context.setStackFrame(slotManager, SequenceTool.makeSequenceArray(slotManager.getNumberOfVariables()));
			context.setCurrentIterator(new ManualIterator());
			try
			{
				// A failure is stored instead of thrown, so it surfaces only when a value is first
				// read.
				currentValue = ExpressionTool.eagerEvaluate(accumulator.getInitialValueExpression(), getContext());
			}
			catch (XPathException x)
			{
				currentValue = new ObjectValue(x);
			}
		}

		[Signature("(Ljava/util/Stack<Lcom/weldelia/ee/stream/om/FleetingNode;>;)V")]
		public virtual void setNodeStack(Stack stack)
		{
			nodeStack = stack;
		}

		/// <summary>
		/// Nothing is released; the stacks and context are left as they are.
		/// </summary>
		public override void close()
		{
		}

		static AccumulatorWatch()
		{
			assertionsDisabled = !ClassLiteral<AccumulatorWatch>.Value.desiredAssertionStatus();
		}
	}
}
