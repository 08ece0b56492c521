using System;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using java.lang;
using java.util;
using com.weldelia.ee.trans;
using IKVM.Attributes;

namespace com.weldelia.ee.stream.adjunct
{
/**
 * Streaming adjunct for the xsl:iterate instruction.
 */
[Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
	public class IterateAdjunct : TransmissionAdjunct, FeedMaker
	{
    public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
    {
      IterateInstr expr = (IterateInstr)getExpression();
      // Check the parameters have compatible grounding and streamability
      PostureAndSweep paramUsage = Streamability.getStreamability(expr.getInitiallyExp(), contextInfo, reasons);
      if (paramUsage.getSweep() != Sweep.MOTIONLESS)
      {
        if (reasons != null)
        {
          reasons.add("The xsl:param initializer is not motionless");
        }
        return PostureAndSweep.DEFAULT;
      }

      // Check the completion action has compatible grounding and streamability
      PostureAndSweep completionUsage = Streamability.getStreamability(expr.getOnCompletion(), contextInfo, reasons);
      if (completionUsage.getSweep() != Sweep.MOTIONLESS)
      {
        if (reasons != null)
        {
          reasons.add("The xsl:on-completion expression is not motionless");
        }
        return PostureAndSweep.DEFAULT;
      }

      //Do the work of ForEach-like adjuncts
      return ForEachAdjunct.getStreamability(expr, contextInfo, reasons);
    }


    /**
     * During streamability analysis, after performing preliminary analysis on the construct
     * to which the adjunct is attached, the Navigator will call this method when it finds
     * the construct is to be streamed. This method may then analyze the construct in detail
     * in order to construct a WatchManager to recognize suitable events, and to decompose
     * the construct into streamable and non-streamable parts.
     *
     * @param forGrouping true if building a matcher for use as a grouping key
     * @return a WatchMaker that either creates the Watch directly, or makes the WatchManager which will create
     *         the actual watches when fed with input.
     * @throws XPathException
     */
    public override WatchMaker getWatchMaker(bool forGrouping)
    {
      int forGroup = forGrouping ? 1 : 0;
      Expression selectPart = ((IterateInstr)getExpression()).getSelectExpression();
      Expression actionPart = ((IterateInstr)getExpression()).getActionExpression();
      Configuration config = getConfiguration();
      if (Streamability.getPosture(selectPart) == Posture.UNCLASSIFIED)
      {
        return null;
      }
      Inversion invertedAction = null;
      if (Streamability.getSweep(actionPart) == Sweep.CONSUMING)
      {
        invertedAction = Inversion.invertExpression(actionPart, forGroup == 1);
      }
      Inversion final_invertedAction = invertedAction;
      Pattern selPattern = StreamingPatternMaker.makeStreamingPattern(selectPart, config, null);
      StreamingAdjunct selAdjunct = StreamingAdjunct.makeStreamingAdjunct(config, selectPart);
      return new IterateWatchMaker(this, final_invertedAction, selPattern, selAdjunct, selectPart);
    }


    /**
     * Factory method to create an ItemFeed object for consuming the output of this construct if streamed.
     *
     * @param watchManager  the watch manager, which can be used to set up further watches
     * @param out           the base output destination (typically a push pipeline)
     * @param context       the dynamic context
     * @return an Item Feed, the head of a pipeline that consumes the result of this construct.
     *         If this construct is a for-each instruction, the pipeline will consume the body of the loop
     * @throws XPathException
     */
    public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
    {
      return new IterateAction(watchManager, getExpression(), @out, context);
    }

    /**
     * WatchMaker that creates the iterate action, either triggered by a streaming pattern
     * or fed through a transmission flow for the select expression.
     */
    internal class IterateWatchMaker : java.lang.Object, WatchMaker
    {
      private readonly IterateAdjunct owner;
      private readonly Inversion invertedAction;
      private readonly Pattern selPattern;
      private readonly StreamingAdjunct selAdjunct;
      private readonly Expression selectPart;

      internal IterateWatchMaker(IterateAdjunct owner, Inversion invertedAction, Pattern selPattern, StreamingAdjunct selAdjunct, Expression selectPart)
      {
        this.owner = owner;
        this.invertedAction = invertedAction;
        this.selPattern = selPattern;
        this.selAdjunct = selAdjunct;
        this.selectPart = selectPart;
      }

      public virtual Trigger makeWatch(WatchManager watchManager, ItemFeed @out, XPathContext context)
      {
        IterateAction action = new IterateAction(watchManager, owner.getExpression(), @out, context);
        action.setInversion(invertedAction);
        if (selPattern != null)
        {
          return new Trigger(selPattern, action, context);
        }
        return ((TransmissionAdjunct)selAdjunct).makeTransmissionFlow(watchManager, selectPart, action, context);
      }
    }
	}
}
