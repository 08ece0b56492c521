/*
 * Works out how a composing expression watches its streamed input and builds the watch makers for
 * it. getWatchMaker takes the expression's consuming operand and first tries to turn it into a
 * streaming pattern. If that works, PatternWatchMaker builds a Trigger that matches the pattern
 * and passes matched input to the feed from makeComposingAction. Otherwise, if the operand's
 * posture is incremental and its own adjunct is a TransmissionAdjunct, ForOperandWatchMakerFactory
 * chains the operand's transmission flow into that composing feed. Every other case returns null.
 * Subclasses supply makeComposingAction, which both watch makers call each time makeWatch runs.
 */
using System;
using IKVM.Attributes;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using Console = System.Console;
using Exception = System.Exception;
using String = System.String;

namespace com.weldelia.ee.stream.adjunct{
	/// <summary>
	/// Adjunct for a STREAMING_WITH_COMPOSTING expression. This is a streaming expression that
	/// creates destructible temporary trees from streamed input. 
	/// </summary>
	public abstract class ComposingAdjunct : StreamingAdjunct
	{
		/// <summary>
		/// Builds the feed that receives the selected input, given the feed handed to makeWatch.
		/// Each watch maker calls it once per makeWatch call, so every watch gets its own composing
		/// feed.
		/// </summary>
		public abstract ItemFeed makeComposingAction(WatchManager wm, ItemFeed @if, XPathContext xpc) ;

		[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
		public override com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping) {
			// A missing consumer and a consumer with no child expression both give null, so
			// callers must handle a null watch maker.
			Operand consumer = Streamability.getConsumingOperand( getExpression());
			Expression operand = consumer == null ? null : consumer.getChildExpression();
			if (operand == null) {
				return null;
			}
			// The pattern route is tried before the posture check, so an operand that yields a
			// pattern never goes through its own adjunct.
			Pattern streamingPattern = StreamingPatternMaker.makeStreamingPattern(operand, getConfiguration(), null);
			if (streamingPattern != null) {
				return new PatternWatchMaker(this, streamingPattern);
			} else if (Streamability.getPosture(operand).isIncremental()) {
				StreamingAdjunct operandAdjunct = StreamingAdjunct.makeStreamingAdjunct(getConfiguration(),operand);
				// A non-incremental operand, or an incremental one whose adjunct is not a
				// TransmissionAdjunct, falls through to the final null.
				if (operandAdjunct is TransmissionAdjunct) {
					return new ForOperandWatchMakerFactory(this, operandAdjunct, operand);
				}
			}
			return null;
		}

		[EnclosingMethod(null, "getWatchMaker", "(Z)Lcom.weldelia.ee.stream.watch.WatchMaker;")]
		internal class PatternWatchMaker : Object, com.weldelia.ee.stream.watch.WatchMaker {

			internal Pattern streamingPattern;
			internal ComposingAdjunct adjunct;
			[LineNumberTable(45)]
			internal PatternWatchMaker(ComposingAdjunct adjunct, Pattern streamingPattern)
			{
				this.adjunct = adjunct;
				this.streamingPattern = streamingPattern;
			}

			[LineNumberTable(new byte[]{159, 189, 103, 111, 110, 103})]
			public virtual Trigger makeWatch(WatchManager wm, ItemFeed itemFeed, XPathContext context)
			{
				// The composing feed is created before the Trigger so the trigger can pass
				// matching events into it. The trigger takes the watch manager's pipeline
				// configuration.
				PipelineConfiguration pipe = wm.getPipelineConfiguration();
				ItemFeed next = adjunct.makeComposingAction(wm, itemFeed, context);
				Trigger trigger = new Trigger(streamingPattern, next, context);
				trigger.setPipelineConfiguration(pipe);
				return trigger;
			}
		}
		[EnclosingMethod(null, "getWatchMaker", "(Z)Lcom.weldelia.ee.stream.watch.WatchMaker;")]
		internal class ForOperandWatchMakerFactory : Object, com.weldelia.ee.stream.watch.WatchMaker {

			internal StreamingAdjunct inputAdjunct;

			internal Expression operand;

			internal ComposingAdjunct adjunct;

			[LineNumberTable(58)]
			internal ForOperandWatchMakerFactory(ComposingAdjunct adjunct, StreamingAdjunct inputAdjunct, Expression operand)
			{
				this.adjunct = adjunct;
				this.inputAdjunct = inputAdjunct;
				this.operand = operand;
			}

			[LineNumberTable(new byte[]{10, 111})]
			[Throws(new[]{"net.sf.saxon.trans.XPathException"})]
			public virtual Trigger makeWatch(WatchManager wm, ItemFeed itemFeed, XPathContext context)
			{
				ItemFeed next = adjunct.makeComposingAction(wm, itemFeed, context);
				// getWatchMaker creates this class only with a TransmissionAdjunct, so the cast
				// holds for instances built there. The operand's flow then feeds the composing
				// feed.
				return ((TransmissionAdjunct)(object)inputAdjunct).makeTransmissionFlow(wm, operand, next, context);
			}
		}
	}
}
