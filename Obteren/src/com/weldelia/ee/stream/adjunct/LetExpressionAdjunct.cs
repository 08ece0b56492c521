/*
 * Streams a let expression whose bound sequence is consuming. getWatchMaker inverts only that
 * sequence and prepends a push action whose ActionFeedMaker yields a CollectingFeed. That feed
 * gathers every streamed event into one sequence, binds it to the let's local variable on close,
 * and then evaluates the action into the next feed. computeStreamability may first lower the
 * sequence operand's usage to INSPECTION when the variable is bound to a non-grounded context item
 * that the action only inspects. A non-consuming sequence falls back to the base watch maker.
 */
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
namespace com.weldelia.ee.stream.adjunct
{
	public class LetExpressionAdjunct : StreamingAdjunct
	{
		[LineNumberTable(26)]
		public LetExpressionAdjunct()
		{
		}

		/// <summary>
		/// Walks the operand tree below parent depth first and reports whether any variable
		/// reference bound to expression sits in an operand whose usage is not INSPECTION. Usage is
		/// read from the operand, so a reference counts by the role its own parent gives it. The
		/// children of variable references are searched too. An expression with no operands yields
		/// false, so an action that never mentions the variable counts as inspection-only.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 110, 127, 4, 109, 116, 108, 98,
			111, 162, 111, 162, 101
		})]
		private bool hasNonInspectionUsage(LetExpression expression, Expression parent)
		{
			Iterator iterator = parent.operands().iterator();
			while (iterator.hasNext())
			{
				Operand operand = (Operand)iterator.next();
				if (operand.getChildExpression() is VariableReference)
				{
					if (((VariableReference)operand.getChildExpression()).getBinding() == expression && operand.getUsage() != OperandUsage.INSPECTION)
					{
						return true;
					}
					if (hasNonInspectionUsage(expression, operand.getChildExpression()))
					{
						return true;
					}
				}
				else if (hasNonInspectionUsage(expression, operand.getChildExpression()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The sequence is inverted, not the whole let expression. The ActionFeedMaker in the
		/// prepended push action makes the items streamed by the sequence land in a CollectingFeed,
		/// which later runs the action. The flag passes through an int and back with no other
		/// effect.
		/// </summary>
		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 113, 113, 141, 104, 104,
			103, 238, 160, 84, 105, 104, 105, 235,
			73, 97, 43, 135
		})]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			int forGrouping2 = forGrouping ? 1 : 0;
			Expression sequence = ((LetExpression)getExpression()).getSequence();
			Expression action = ((LetExpression)getExpression()).getAction();
			if (Streamability.getSweep(sequence) == Sweep.CONSUMING)
			{
				Inversion that = Inversion.invertExpression(sequence, forGrouping2 != 0);
				// The push action is prepended to the copy, not to the inversion returned by
				// invertExpression.
				Inversion that2 = that.copy();
				Inversion.PushAction pushAction = new Inversion.PushAction();
				pushAction.feedMaker = new LetExpressionAdjunct.ActionFeedMaker(this, action);
				pushAction.pushMethod = 16;
				pushAction.streamingChildSequence = 0;
				that2.prepend(pushAction);
				return new LetExpressionAdjunct.InversionWatchMaker(this, that2);
			}
			// If the sequence is not consuming, the general watch maker of the base adjunct is used.
			return base.getWatchMaker(forGrouping2 != 0);
		}

		/// <summary>
		/// The operand usage is the only thing that can change. The base analysis then sees the
		/// sequence as inspection, and its result and the reasons list are returned unchanged.
		/// </summary>
		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;" +
		           ")Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[LineNumberTable(new byte[]
		{
			160, 96, 108, 110, 172, 143, 176
		})]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			LetExpression letExpression = (LetExpression)getExpression();
			// Example: for let $x := . return name($x), where name only inspects $x and the
			// context item is striding, all three tests pass and the sequence operand becomes
			// INSPECTION.
			if (letExpression.getSequence() is ContextItemExpression && contextInfo.getContextItemPosture() != Posture.GROUNDED && !hasNonInspectionUsage(letExpression, letExpression.getAction()))
			{
				letExpression.getSequenceOp().setUsage(OperandUsage.INSPECTION);
			}
			return base.computeStreamability(contextInfo, reasons);
		}

		/// <summary>
		/// Holds the let's action so that a CollectingFeed can evaluate it once the bound sequence
		/// has been gathered.
		/// </summary>
		internal class ActionFeedMaker : Object, FeedMaker
		{
			internal Expression action;
			internal LetExpressionAdjunct outer;

			[LineNumberTable(37)]
			internal ActionFeedMaker(LetExpressionAdjunct A_1, Expression action)
			{
				outer = A_1;
				this.action = action;
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(39)]
			public virtual ItemFeed makeItemFeed(WatchManager manager, ItemFeed @out, XPathContext context)
			{
				// The feed gets the let expression, not the action, because close reads the local
				// slot number from it. The out feed serves both as the base feed's next and as the
				// target of the action's output.
				return new CollectingFeed(this, outer.getExpression(), @out, context, manager, @out);
			}

			/// <summary>
			/// Events may only arrive after open, because the collector and writer stay null until
			/// open runs.
			/// </summary>
			internal class CollectingFeed : ItemFeed
			{
				private SequenceCollector collector;

				private ComplexContentOutputter writer;

				internal WatchManager watchManager;

				internal ItemFeed nextFeed;

				internal LetExpressionAdjunct.ActionFeedMaker outer;

				[LineNumberTable(39)]
				internal CollectingFeed(LetExpressionAdjunct.ActionFeedMaker A_1, Expression expression, ItemFeed next, XPathContext context, WatchManager manager, ItemFeed target) : base(expression, next, context)
				{
					outer = A_1;
					watchManager = manager;
					nextFeed = target;
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					159, 187, 103, 118, 113
				})]
				public override void open(Terminator terminator)
				{
					base.open(terminator);
					// Each open builds a fresh collector, so the sequence holds only the events
					// pushed since that open.
					collector = new SequenceCollector(watchManager.getPipelineConfiguration());
					writer = new ComplexContentOutputter(collector);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					2, 110
				})]
				public override void startDocument(int properties)
				{
					// This and every event method below forward unchanged to the writer and never
					// call the base, so nothing reaches the next feed before close.
					writer.startDocument(properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					7, 114
				})]
				public override void startElement(NodeName elemName, SchemaType typeCode, Location location, int properties)
				{
					writer.startElement(elemName, typeCode, location, properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					12, 118
				})]
				public override void startElement(NodeName elemName, SchemaType typeCode, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
				{
					writer.startElement(elemName, typeCode, attributes, namespaces, location, properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					17, 109
				})]
				public override void endDocument()
				{
					writer.endDocument();
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					22, 112
				})]
				public override void @namespace(string prefix, string namespaceUri, int properties)
				{
					writer.@namespace(prefix, namespaceUri, properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					159, 123, 106, 127, 11
				})]
				public override void attribute(NodeName attName, SimpleType typeCode, CharSequence value, Location location, int properties)
				{
					writer.attribute(attName, typeCode, value, location, properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					32, 109
				})]
				public override void endElement()
				{
					writer.endElement();
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					159, 121, 170, 127, 7
				})]
				public override void characters(CharSequence chars, Location location, int properties)
				{
					writer.characters(chars, location, properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					159, 119, 74, 127, 9
				})]
				public override void processingInstruction(string name, CharSequence data, Location location, int properties)
				{
					writer.processingInstruction(name, data, location, properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					159, 118, 106, 127, 7
				})]
				public override void comment(CharSequence chars, Location location, int properties)
				{
					writer.comment(chars, location, properties);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					52, 110
				})]
				public override void append(Item item)
				{
					writer.append(item);
				}

				[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
				[LineNumberTable(new byte[]
				{
					57, 108, 103, 119, 119, 104
				})]
				public override void close()
				{
					// The order matters: the slot must hold the collected sequence before the
					// action runs, since the action reads the variable from it. base.close runs
					// only after the action has written to nextFeed.
					Sequence sequence = collector.getSequence();
					XPathContext context = getContext();
					context.setLocalVariable(((LetExpression)getExpression()).getLocalSlotNumber(), sequence);
					outer.action.process(nextFeed, context);
					base.close();
				}
			}
		}

		/// <summary>
		/// Wraps the prepared inversion. Each makeWatch call asks it for a watch bound to the
		/// caller's manager, feed and context.
		/// </summary>
		internal class InversionWatchMaker : Object, WatchMaker
		{
			internal Inversion inversion;

			internal LetExpressionAdjunct outer;

			[LineNumberTable(124)]
			internal InversionWatchMaker(LetExpressionAdjunct A_1, Inversion val)
			{
				outer = A_1;
				inversion = val;
			}

			[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(126)]
			public virtual Trigger makeWatch(WatchManager manager, ItemFeed feed, XPathContext context)
			{
				return inversion.getWatch(manager, feed, context);
			}
		}
	}
}
