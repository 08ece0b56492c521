/*
 * Classifies how an axis step behaves over streamed input and builds what watches the stream for
 * it. computeStreamability maps the context posture and the axis code to a result posture and
 * sweep, and records a reason whenever it falls back to free-ranging. getWatchMaker asks
 * StreamingPatternMaker for a pattern and wraps it in a PatternWatchMaker. Each later makeWatch
 * call goes to makeTrigger, which builds a Trigger on the output feed and, when grouping, puts a
 * level filter in front of that feed.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using java.io;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.type;
namespace com.weldelia.ee.stream.adjunct
{
	public class AxisExpressionAdjunct : StreamingAdjunct
	{
		/// <summary>
		/// Keeps the grouping flag and pattern fixed when getWatchMaker runs, so each makeWatch
		/// call builds a new Trigger from the same two values.
		/// </summary>
		private sealed class PatternWatchMaker : WatchMaker
		{
			public PatternWatchMaker(bool forGrouping, Pattern streamingPattern)
			{
				this.forGrouping = forGrouping;
				this.streamingPattern = streamingPattern;
			}

			public Trigger makeWatch(WatchManager watchManager, ItemFeed @out, XPathContext context)
			{
				return AxisExpressionAdjunct.makeTrigger(forGrouping, streamingPattern, watchManager, @out, context);
			}

			private readonly bool forGrouping;

			private readonly Pattern streamingPattern;
		}

		/// <summary>
		/// The verdict depends only on nesting level: matchesAtChildLevel gives 1 at level 1 and 2
		/// at any other level, and the item is never examined.
		/// </summary>
		private sealed class ChildLevelFilter : FilteringFeed.Filter
		{
			public ChildLevelFilter()
			{
			}

			public int matches(Item i, int level)
			{
				return AxisExpressionAdjunct.matchesAtChildLevel(i, level);
			}
		}

		[LineNumberTable(27)]
		public AxisExpressionAdjunct()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 181, 108, 135, 137, 123, 138, 146,
			97
		})]
		public override Pattern toStreamingPattern(Configuration config)
		{
			AxisExpression axisExpression = (AxisExpression)getExpression();
			int axis = axisExpression.getAxis();
			try
			{
				// Only forward axes are rewritten as a path from the context item. Reverse axes,
				// and any step whose conversion throws XPathException, yield null.
				if (AxisInfo.isForwards[axis])
				{
					// A copy of the step becomes the right-hand operand, so the new expression
					// does not take over the original node.
					SlashExpression slashExpression = new SlashExpression(new ContextItemExpression(), axisExpression.copy(new RebindingMap()));
					return slashExpression.toPattern(config);
				}
			}
			catch (XPathException)
			{
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 103, 102, 110, 99, 237,
			75
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			Configuration configuration = getConfiguration();
			ArrayList reasons = new ArrayList();
			Pattern streamingPattern = StreamingPatternMaker.makeStreamingPattern(getExpression(), configuration, reasons);
			// A null pattern means no streaming pattern could be made, and the caller gets null
			// instead of a watch maker.
			if (streamingPattern == null)
			{
				return null;
			}
			return new PatternWatchMaker(forGrouping, streamingPattern);
		}

		[LineNumberTable(new byte[]
		{
			32, 108, 103, 103, 199, 159, 13, 166,
			166, 255, 29, 69, 215, 183, 105, 198,
			223, 32, 247, 69, 183, 215, 104, 151,
			215, 105, 198, 223, 29, 215, 183, 247,
			69, 104, 247, 69, 105, 198
		})]
		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
		{
			AxisExpression axisExpression = (AxisExpression)getExpression();
			Posture contextItemPosture = contextInfo.getContextItemPosture();
			int axis = axisExpression.getAxis();
			NodeTest nodeTest = axisExpression.getNodeTest();
			// PostureSwitchMap turns the posture into a case number: 1 ABSORBED, 2 ROAMING, 3
			// FILTER, 4 FILTER_DOCUMENT_NODE, 5 GROUNDED. Any other posture maps to 0 and reaches
			// default, which gives free-ranging without adding a reason.
			switch (PostureSwitchMap.postureCases[contextItemPosture.ordinal()])
			{
				case 1:
					return PostureAndSweep.MOTIONLESS_ABSORBING;
				case 2:
					return PostureAndSweep.MOTIONLESS_FREE_RANGING;
				case 3:
					// Axis codes 0, 1, 9 and 12 keep FILTER, and codes 2 and 8 give
					// FILTER_DOCUMENT_NODE, both with an ancestor-descendant sweep. Every other
					// code falls through to the reason.
					switch (axis)
					{
						case 0:
						case 1:
						case 9:
						case 12:
							return new PostureAndSweep(Posture.FILTER, Sweep.ANCESTOR_DESCENDANT);
						case 2:
						case 8:
							return new PostureAndSweep(Posture.FILTER_DOCUMENT_NODE, Sweep.ANCESTOR_DESCENDANT);
						case 3:
						case 4:
						case 5:
						case 6:
						case 7:
						case 10:
						case 11:
							break;
					}
					addFreeRangingMessage(axisExpression, axis, contextItemPosture, reasons);
					return PostureAndSweep.MOTIONLESS_FREE_RANGING;
				case 4:
					// Code 3 always gives a descendant sweep. Codes 4 and 5 give
					// FILTER_DOCUMENT_NODE only for childless node kinds and GROUNDED otherwise.
					switch (axis)
					{
						case 0:
						case 1:
						case 9:
							return new PostureAndSweep(Posture.FILTER, Sweep.ANCESTOR_DESCENDANT);
						case 2:
						case 8:
						case 12:
							return new PostureAndSweep(Posture.FILTER_DOCUMENT_NODE, Sweep.ANCESTOR_DESCENDANT);
						case 3:
							return new PostureAndSweep(Posture.FILTER_DOCUMENT_NODE, Sweep.DESCENDANT);
						case 4:
						case 5:
						{
							if (Streamability.isChildlessNodeKind(nodeTest))
							{
								return new PostureAndSweep(Posture.FILTER_DOCUMENT_NODE, Sweep.DESCENDANT);
							}
							return new PostureAndSweep(Posture.GROUNDED, Sweep.DESCENDANT);
						}
						default:
							break;
					}
					addFreeRangingMessage(axisExpression, axis, contextItemPosture, reasons);
					return PostureAndSweep.MOTIONLESS_FREE_RANGING;
				case 5:
					// Code 12 stays GROUNDED, and codes 3, 4 and 5 succeed only when the node test
					// is for a childless node kind. Everything else breaks out to the reason and a
					// free-ranging result.
					switch (axis)
					{
						case 0:
						case 1:
						case 9:
							return new PostureAndSweep(Posture.FILTER, Sweep.ANCESTOR_DESCENDANT);
						case 2:
						case 8:
							return new PostureAndSweep(Posture.FILTER_DOCUMENT_NODE, Sweep.ANCESTOR_DESCENDANT);
						case 12:
							return new PostureAndSweep(Posture.GROUNDED, Sweep.ANCESTOR_DESCENDANT);
						case 3:
						case 4:
						case 5:
						{
							if (Streamability.isChildlessNodeKind(nodeTest))
							{
								return new PostureAndSweep(Posture.FILTER_DOCUMENT_NODE, Sweep.DESCENDANT);
							}
							break;
						}
					}
					addFreeRangingMessage(axisExpression, axis, contextItemPosture, reasons);
					return PostureAndSweep.MOTIONLESS_FREE_RANGING;
				default:
					return PostureAndSweep.MOTIONLESS_FREE_RANGING;
			}
		}

		private static void addFreeRangingMessage(AxisExpression exp, int axis, Posture posture, List reasons)
		{
			// A null list simply skips the message. The message names the axis, the posture and
			// the step's source line.
			if (reasons != null)
			{
				reasons.add("Cannot use the " + AxisInfo.axisName[axis] + " axis when context posture is " + posture + " (line " + exp.getLocation().getLineNumber() + ")");
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 162, 99, 244, 69
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private static Trigger makeTrigger(bool forGrouping, Pattern streamingPattern, WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			int flag = (!forGrouping) ? 0 : 1;
			// When grouping, ChildLevelFilter judges each item by its level before it reaches the
			// Trigger. Otherwise the Trigger writes straight to the caller's feed.
			if (flag != 0)
			{
				@out = new FilteringFeed(@out, context, new ChildLevelFilter());
			}
			return new Trigger(streamingPattern, @out, context);
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Static)]
		private static int matchesAtChildLevel(Item i, int level)
		{
			return (level != 1) ? 2 : 1;
		}

		internal static class PostureSwitchMap
		{
			internal static int[] postureCases;

			[LineNumberTable(89)]
			static PostureSwitchMap()
			{
				// The array has one slot per Posture ordinal. Slots not set below stay 0, which
				// sends them to the default branch of computeStreamability.
				postureCases = new int[Posture.values().Length];
				postureCases[Posture.ABSORBED.ordinal()] = 1;
				postureCases[Posture.ROAMING.ordinal()] = 2;
				postureCases[Posture.FILTER.ordinal()] = 3;
				postureCases[Posture.FILTER_DOCUMENT_NODE.ordinal()] = 4;
				postureCases[Posture.GROUNDED.ordinal()] = 5;
			}
		}
	}
}
