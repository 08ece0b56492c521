using System;
using System.Collections.Generic;
using ikvm.runtime;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.sort;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using Component = net.sf.saxon.expr.Component;
using Console = System.Console;
namespace com.weldelia.ee.stream.adjunct
{

	/// <summary>
	/// Handling of streaming for xsl:apply-templates in streaming mode
	/// </summary>
	/// <remarks>
	/// This adjunct implements the
	/// <see cref="com.weldelia.ee.stream.feed.FeedMaker">com.weldelia.ee.stream.feed.FeedMaker</see>
	/// interface. The
	/// <see cref="getWatchMaker(bool)">getWatchMaker(bool)</see>
	/// method handles the case where the "select" expression is non-trivial, either by means of a
	/// streaming pattern or by the watch set-up provided by <see cref="TransmissionAdjunct">TransmissionAdjunct</see>.</remarks>
    /// <version>26.3</version>
    public class ApplyTemplatesAdjunct : StreamingAdjunct, com.weldelia.ee.stream.feed.FeedMaker
    {
        public override void setExpression(Expression expression)
        {
            base.setExpression(expression);
        }

        /// <summary>
        /// Compute streamability of an expression
        /// </summary>
        /// <param name="contextInfo"></param>
        /// <param name="reasons">Stores the reasons why the calculation of streamability fails (only if reasons!=null)</param>
        /// <returns> the posture and sweep</returns>
        public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons
            )
        {
            // A null list is replaced so the checks below can always record reasons; the caller's
            // null stays null, so those reasons are discarded.
            if (reasons == null)
            {
                reasons = new java.util.ArrayList();
            }
            ApplyTemplates applyTemplates = (ApplyTemplates)getExpression();
            Expression @select = applyTemplates.getSelectExpression();
            // The posture of the select expression decides everything that follows: a grounded
            // select needs none of the streaming-specific checks.
            PostureAndSweep selectPosSw = Streamability.getStreamability(@select, contextInfo, reasons);
            // A grounded select does not read the streamed input, so sorting, the mode and posture
            // do not matter here and only the general rules apply.
            if (selectPosSw.getPosture() == Posture.GROUNDED)
            {
                return Streamability.generalStreamabilityRules(applyTemplates, applyTemplates.operands(),
                                                               contextInfo, reasons);
            }
            // Sorting would need every selected node before the first template runs, which a
            // single pass over the stream cannot provide.
            if (applyTemplates.getSelectExpression() is SortExpression)
            {
                reasons.add("Cannot use sorting in a streamable template");
                return PostureAndSweep.INAPPROPRIATE;
            }
            Mode mode = applyTemplates.getMode();
            // When the instruction uses the current mode, this check does not apply; otherwise an
            // explicit mode must be declared streamable.
            if (!applyTemplates.usesCurrentMode() && mode != null && !mode.isDeclaredStreamable())
            {
                StructuredQName name = mode.getModeName();
                // A mode without a name is reported as "(unnamed)", so a null name never reaches
                // the message.
                string displayName = name != null ? name.getDisplayName() : "(unnamed)";
                reasons.add(
                    "Cannot use non-streamable mode " + displayName + " in a streamable template"
                    );
                return PostureAndSweep.INAPPROPRIATE;
            }
            // Climbing and crawling postures are rejected here even though the general rules might
            // accept them, because templates must be applied to nodes met in document order.
            if (selectPosSw.getPosture() == Posture.CLIMBING)
            {
                reasons.add(
                    "In a streaming apply-templates instruction, the select expression must not have climbing posture (for example, it cannot select ancestors)"
                    );
                return PostureAndSweep.INAPPROPRIATE;
            }
            if (selectPosSw.getPosture() == Posture.CRAWLING)
            {
                reasons.add(
                    "In a streaming apply-templates instruction, the select expression must not have crawling posture (for example, it cannot select descendants)"
                    );
                return PostureAndSweep.INAPPROPRIATE;
            }
            // Only a striding or otherwise acceptable select reaches this point; the general rules
            // still check the other operands.
            return Streamability.generalStreamabilityRules(applyTemplates, applyTemplates.operands(),
                                                           contextInfo, reasons);
        }

        /// <summary>
        /// Create a watch to handle the ApplyTemplates action
        /// </summary>
        /// <param name="forGrouping">indicates that we are handling a grouping-key</param>
        /// <returns>a WatchMaker that handles templates when the select expression is not grounded,
        /// or null if none is needed or none can be made.
        /// 	</returns>
        /// <exception cref="net.sf.saxon.trans.XPathException"></exception>
        /// <remarks>
        /// If the select expression is grounded, no WatchMaker is needed. Otherwise, if the select
        /// expression can be turned into a streaming pattern, a Trigger on that pattern dispatches
        /// matched nodes to an ApplyTemplatesAction; if instead the select expression is handled by a
        /// TransmissionAdjunct, a transmission flow is built around the ApplyTemplatesAction.</remarks>
        public override WatchMaker getWatchMaker(bool forGrouping)
        {
            ApplyTemplates ap = (ApplyTemplates)getExpression();
            Expression @select = ap.getSelectExpression();
            // A grounded select is evaluated as an ordinary sequence, so no watch is needed.
            if (Streamability.getPosture(@select) == Posture.GROUNDED)
            {
                return null;
            }
            // A pattern is preferred: when both a pattern and a TransmissionAdjunct exist,
            // makeWatch uses the pattern.
            Pattern pat = StreamingPatternMaker.makeStreamingPattern(@select, getConfiguration(), null);
            StreamingAdjunct selAdjunct = StreamingAdjunct.makeStreamingAdjunct(getConfiguration(), @select);
            // With neither a pattern nor a TransmissionAdjunct there is no way to watch the
            // selected nodes, so null is returned.
            if (pat != null || selAdjunct is TransmissionAdjunct)
            {
                return new TemplateWatchMaker(this, ap, pat, selAdjunct, @select);
            }
            else
            {
                return null;
            }
        }

        /// <exception cref="net.sf.saxon.trans.XPathException"></exception>
        public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext
            context)
        {
            ApplyTemplates applyTemplates = (ApplyTemplates)getExpression();
            // This check runs only when the select itself does not consume the stream; the first
            // other operand that does consume it (counted from zero) gets the default feed maker
            // instead.
            if (Streamability.getSweep(applyTemplates.getSelectExpression()) != Sweep.CONSUMING)
            {
                int index = 0;
                for (java.util.Iterator operands = getExpression().operands().iterator(); operands.hasNext(); index++)
                {
                    Operand operand = (Operand)operands.next();
                    if (Streamability.getSweep(operand.getChildExpression()) == Sweep.CONSUMING)
                    {
                        return getDefaultFeedMaker(index).makeItemFeed(watchManager, @out, context);
                    }
                }
            }
            // Otherwise, including the case where the select consumes the stream, the whole
            // instruction is handled by an ApplyTemplatesFeed.
            return new ApplyTemplatesFeed(applyTemplates, @out, context);
        }

        private sealed class TemplateWatchMaker : WatchMaker
        {
            public TemplateWatchMaker(ApplyTemplatesAdjunct _enclosing, ApplyTemplates ap, Pattern pat, StreamingAdjunct
                selAdjunct, Expression select)
            {
                this._enclosing = _enclosing;
                this.ap = ap;
                this.pat = pat;
                this.selAdjunct = selAdjunct;
                this.select = select;
            }

            /// <exception cref="net.sf.saxon.trans.XPathException"></exception>
            public Trigger makeWatch(WatchManager watchManager, ItemFeed actionFeed, XPathContext
                provContext)
            {
                // The target mode is resolved against the context supplied at the time the watch
                // is made, so it is fixed for the lifetime of this watch.
                Component.M targetMode = ap.getTargetMode(provContext);
                ApplyTemplatesAction action = new ApplyTemplatesAction(this._enclosing.getExpression
                    (), actionFeed, provContext);
                action.setMode(targetMode);
                action.setWatchManager(watchManager);
                if (pat != null)
                {
                    // Each node matching the pattern is passed to the action as it streams past.
                    return new Trigger(pat, action, provContext);
                }
                else
                {
                    // The cast holds because the constructor is only reached when pat is non-null
                    // or selAdjunct is a TransmissionAdjunct.
                    return ((TransmissionAdjunct)selAdjunct).makeTransmissionFlow(watchManager, select, 
                        action, provContext);
                }
            }

            private readonly ApplyTemplatesAdjunct _enclosing;
            private readonly ApplyTemplates ap;
            private readonly Pattern pat;
            private readonly StreamingAdjunct selAdjunct;
            private readonly Expression select;
        }
    }
}
