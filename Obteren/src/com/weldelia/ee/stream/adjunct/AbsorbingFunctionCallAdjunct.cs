/*
 * Handles streamed calls to user functions whose first argument is absorbed. computeStreamability
 * rejects a crawling first argument, then applies the general rules. getWatchMaker turns that
 * argument into a streaming pattern whose watches are Triggers around an
 * AbsorbingFunctionCallAction, while makeItemFeed returns such an action directly. The action
 * binds the function's stack frame in open, lazily builds an inner watch from the function's
 * inversion, and supplies each streamed node or item to it as parameter slot 0. setWatchManager
 * must run before start is reached, as both creation paths ensure.
 */
using IKVM.Attributes;
using java.lang;
using java.util;

using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;

using Configuration = net.sf.saxon.Configuration;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.trans;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;

namespace com.weldelia.ee.stream.adjunct
{
    public class AbsorbingFunctionCallAdjunct : TransmissionAdjunct
    {
        [LineNumberTable(26)]
        public AbsorbingFunctionCallAdjunct()
        {
        }

        /// <exception cref="XPathException"></exception>
        [LineNumberTable(new byte[]
        {
            13, 111, 103
        })]
        private Trigger makeAbsorbingFunctionWatch(Pattern pattern, WatchManager watchManager, ItemFeed @out,
                                                   XPathContext context)
        {
            // The Trigger fires this action for nodes matching the pattern built from the call's
            // first argument.
            AbsorbingFunctionCallAdjunct.AbsorbingFunctionCallAction absorbingFunctionCallAction =
                   new AbsorbingFunctionCallAdjunct.AbsorbingFunctionCallAction(getExpression(), @out, context);
            absorbingFunctionCallAction.setWatchManager(watchManager);
            Trigger t = new Trigger(pattern, absorbingFunctionCallAction, context);
            return t;
        }


        [LineNumberTable(new byte[]
        {
            159, 135, 130, 104, 166, 108, 167, 108, 109, 105, 59, 200, 127, 4, 110, 127,
            4, 134, 109
        })]
        public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
        {
            if (reasons == null)
                reasons = new ArrayList();
            UserFunctionCall call = (UserFunctionCall) getExpression();

            UserFunction fn = call.getFunction();
            // Usages are set on the elements of this copied array. Slot 0 is the streamed
            // argument; every later slot gets a usage derived from the declared parameter type,
            // e.g. argument 1 from fn.getArgumentType(1).
            var updated = call.getOperanda().copy();
            Operand streamOp = updated[0];
            // The streamed operand is treated as navigation while its own posture is computed, and
            // switched to absorption only after the posture check passes.
            streamOp.setUsage(OperandUsage.NAVIGATION);
            for (int i = 1; i < updated.Length; i++)
                updated[i].setUsage(Operand.typeDeterminedUsage(fn.getArgumentType(i).getPrimaryType()));
            var child = call.getArg(0);
            PostureAndSweep pas = Streamability.getStreamability(child, contextInfo, reasons);
            Posture posture = pas.getPosture();
            // Crawling input can't be absorbed, so the call is reported as roaming and
            // free-ranging with a reason appended.
            if (posture == Posture.CRAWLING)
            {
                reasons.add("The first argument to a function with streamability=absorbing must not have crawling posture");
                return PostureAndSweep.ROAMING_AND_FREE_RANGING;
            }

            streamOp.setUsage(OperandUsage.ABSORPTION);
            return Streamability.generalStreamabilityRules(call, call.operands(), contextInfo, reasons);

        }

        /// <exception cref="XPathException"></exception>
        [LineNumberTable(new byte[] {
              6, 108, 136, 142, 99, 237, 70 })]
        public override WatchMaker getWatchMaker(bool forGrouping)
        {
            // The forGrouping flag doesn't affect the result.
            var call = (UserFunctionCall) getExpression();
            var target = call.getArg(0);
            var pattern = StreamingPatternMaker.makeStreamingPattern(target, getConfiguration(), null);
            
            // A null pattern means the first argument can't be streamed as a selection, so no
            // watch maker is offered. Passing null for reasons records nothing.
            if (pattern != null)
                return new AbsorbingWatchMaker(this, pattern);
            return null;

        }

        /// <exception cref="XPathException"></exception>
        [LineNumberTable(new byte[]
        {
            160, 73, 110, 103
        })]
        public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
        {
            // Same construction as the watch path, but the action is used as a feed itself,
            // without a pattern Trigger.
            AbsorbingFunctionCallAdjunct.AbsorbingFunctionCallAction absorbingFunctionCallAction =
                new AbsorbingFunctionCallAdjunct.AbsorbingFunctionCallAction(getExpression(), @out, context);
            absorbingFunctionCallAction.setWatchManager(watchManager);
            return absorbingFunctionCallAction;
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class AbsorbingFunctionCallAction : ItemFeed
        {
            /// <summary>
            /// Created in open and reused for every node and item, so the evaluated arguments bound
            /// there persist across the stream.
            /// </summary>
            private XPathContextMajor localContext;
            private WatchManager watchManager;
            private Watch innerWatch;
            /// <summary>
            /// Reset in open; set by start so the inner watch is built and opened only once.
            /// </summary>
            private bool started;

            [LineNumberTable(new byte[]
            {
                30, 107
            })]
            public AbsorbingFunctionCallAction(Expression expression, ItemFeed output, XPathContext context)
                : base(expression, output, context)
            {
            }

            /// <exception cref="XPathException"></exception>
            [LineNumberTable(new byte[]
            {
                34, 103, 108, 109, 113, 107, 113, 140, 110, 119, 135
            })]
            public override void open(Terminator terminator)
            {
                base.open(terminator);
                UserFunctionCall call = (UserFunctionCall) getExpression();
                Component component = call.getTargetComponent(getContext());
                targetFunction = (StreamableUserFunction) component.getActor();
                // The inversion has to exist before start asks it for a watch.
                targetFunction.makeInversion();
                localContext = getContext().newContext();
                localContext.setCurrentComponent(component);
                // All arguments are evaluated once here. Slot 0 is then overwritten with each
                // streamed node or item.
                var evaluateArguments = call.evaluateArguments(getContext(), true);
                localContext.setStackFrame(targetFunction.getStackFrameMap(), evaluateArguments);

                started = false;
            }

            public virtual void setWatchManager(WatchManager _watchManager)
            {
                watchManager = _watchManager;
            }

            /// <exception cref="XPathException"></exception>
            [LineNumberTable(new byte[]
            {
                69, 103, 136, 109, 134, 108, 99, 178
            })]
            public override net.sf.saxon.@event.Receiver startSelectedParentNode(FleetingParentNode node, Location location)
            {
                // Rebinds parameter 0 to the current node and points the inner watch at it as its
                // anchor.
                XPathContextMajor context = localContext;
                context.setLocalVariable(0, node);
                bool firstTime = !started;
                start();
                innerWatch.setAnchorNode(node);
                // Only the first node registers the inner watch with the manager; later nodes just
                // move its anchor.
                if (firstTime)
                    watchManager.addWatch(innerWatch, false);
                // No Receiver is returned from this feed itself.
                return null;
            }

            /// <exception cref="XPathException"></exception>
            [LineNumberTable(new byte[]
            {
                102, 104, 103, 136, 134, 152
            })]
            public override void append(Item item)
            {
                // After a failure, further items are ignored.
                if (!hasFailed())
                {
                    XPathContextMajor context = localContext;
                    context.setLocalVariable(0, item);
                    start();
                    ((Trigger) innerWatch).getAction().append(item);
                }
            }

            /// <exception cref="XPathException"></exception>
            public override void endSelectedParentNode(Location location)
            {
            }

            /// <exception cref="XPathException"></exception>
            [LineNumberTable(new byte[]
            {
                126, 102, 107, 147
            })]
            public override void close()
            {
                // start runs here too, so the inner watch is built and opened even when no node or
                // item arrived, before it is closed and removed from the manager.
                start();
                innerWatch.close();
                watchManager.removeWatch(innerWatch);
            }

            /// <exception cref="XPathException"></exception>
            [LineNumberTable(new byte[]
            {
                85, 104, 103, 108, 126, 146
            })]
            private void start()
            {
                // Lazy creation lets the inner watch write to this feed's result using the context
                // bound in open.
                if (!started)
                {
                    started = true;
                    ComponentInversion inversion = targetFunction.getInversion();
                    innerWatch = inversion.getWatch(watchManager, getResult(), localContext);
                    innerWatch.open(new Terminator());
                }
            }
        }

        /// <summary>
        /// Carries the adjunct and pattern so that each makeWatch call builds a fresh action and
        /// Trigger.
        /// </summary>
        private sealed class AbsorbingWatchMaker : WatchMaker
        {
            private readonly AbsorbingFunctionCallAdjunct adjunct;
            private readonly Pattern pattern;

            internal AbsorbingWatchMaker(AbsorbingFunctionCallAdjunct adjunct, Pattern pattern)
            {
                this.adjunct = adjunct;
                this.pattern = pattern;
            }

            public Trigger makeWatch(WatchManager watchManager, ItemFeed outFeed, XPathContext context)
            {
                return adjunct.makeAbsorbingFunctionWatch(pattern, watchManager, outFeed, context);
            }
        }
    }
}
