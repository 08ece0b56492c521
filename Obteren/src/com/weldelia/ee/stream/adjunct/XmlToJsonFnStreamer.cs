/*
 * Streams the xml-to-json function: the function's first argument is turned into a streaming
 * pattern, and each selected node has its parse events piped straight into a JsonReceiver whose
 * output goes to the next outputter. getWatchMaker yields a ToJsonWatchMaker, whose makeWatch
 * wraps a fresh ToJsonAction in a Trigger; makeItemFeed builds a ToJsonAction directly. A
 * ToJsonAction is opened first, which reads the indent option. It then accepts at most one
 * selected node, and on close it also closes the JSON receiver if one was created.
 */
using IKVM.Attributes;
using System;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.ma.json;
using net.sf.saxon.ma.map;
using net.sf.saxon.pattern;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;

namespace com.weldelia.ee.stream.adjunct
{
    [Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
    public class XmlToJsonFnStreamer : StreamingAdjunct, FeedMaker
    {
        [LineNumberTable(31)]
        public XmlToJsonFnStreamer()
        {
        }

        // Returns a watch maker only when the first argument can be expressed as a streaming
        // pattern. A null result means no watch is offered for this call, and forGrouping is not
        // consulted.
        [LineNumberTable(new byte[]
		{
			159,
			176,
			108,
			232,
			70,
			104,
			172,
			142,
			99,
			234,
			72
		})]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override WatchMaker getWatchMaker(bool forGrouping)
        {
            // The adjunct's expression is taken to be a function call, and its first argument is
            // the node to be converted.
            SystemFunctionCall expression = (SystemFunctionCall) this.getExpression();
            Expression childExpr = expression.getArg(0);
            // A cardinality check wrapped around the argument is removed so the pattern is built
            // from the underlying path. A second selected node is still rejected later, in
            // ToJsonAction.startSelectedParentNode.
            CardinalityChecker cardinalityChecker = childExpr as CardinalityChecker;
            if (cardinalityChecker != null)
            {
                childExpr = cardinalityChecker.getBaseExpression();
            }
            // StreamingPatternMaker gives null when no pattern can be made, and that null becomes
            // the method's result.
            Pattern p = StreamingPatternMaker.makeStreamingPattern(childExpr, this.getConfiguration(), null);
            if (p != null)
            {
                return new ToJsonWatchMaker(this, p);
            }
            return null;
        }

        // Builds the feed over the whole function call, writing to the supplied downstream feed;
        // the watch manager argument is not used.
        [LineNumberTable(new byte[]
        {
            11,
            110
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
        {
            ToJsonAction action = new ToJsonAction(this.getExpression(), @out, context);
            return action;
        }

        // Item feed that serialises one selected node to JSON. The receiver is created on the
        // first selected node, indenting is set in open, and foundOneNode turns any second node
        // into a dynamic error.
        internal class ToJsonAction : ItemFeed
        {
            [LineNumberTable(new byte[]
            {
                22,
                107
            })]
            public ToJsonAction(Expression p0_0, ItemFeed p1_1, XPathContext p2_2)
                : base(p0_0, p1_1, p2_2)
            {
            }

            [LineNumberTable(new byte[]
            {
                26,
                103,
                108,
                146,
                105,
                120,
                120,
                159,
                6
            })]
            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public override void open(Terminator terminator)
            {
                base.open(terminator);
                SystemFunctionCall systemFunctionCall = (SystemFunctionCall) this.getExpression();
                XMLToJsonFn xMLToJsonFn = (XMLToJsonFn) systemFunctionCall.getTargetFunction(this.getContext());
                // With only one argument there is no options map, and indenting keeps its default
                // of false.
                if (systemFunctionCall.getArity() > 1)
                {
                    // The options map is evaluated once per open and passed through
                    // processSuppliedOptions on the function's details (amvk).
                    MapItem suppliedArg = (MapItem) systemFunctionCall.getArg(1).evaluateItem(this.getContext());
                    java.util.Map parsedOptions = xMLToJsonFn.getDetails().amvk.processSuppliedOptions(suppliedArg, this.getContext());
                    // The indent entry of the resulting map is read as a sequence whose first item
                    // must be a boolean.
                    indenting = ((BooleanValue)((Sequence)parsedOptions.get("indent")).head()).getBooleanValue();
                }
            }

            [LineNumberTable(new byte[]
            {
                52,
                104,
                112,
                103,
                130,
                103,
                125,
                113,
                107
            })]
            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public override net.sf.saxon.@event.Receiver startSelectedParentNode(FleetingParentNode node, net.sf.saxon.s9api.Location locationId)
            {
                // Only one node is accepted. The first node sets foundOneNode; a second raises
                // XPTY0004 through dynamicError and returns null, so no receiver is offered for
                // it.
                if (foundOneNode)
                {
                    var xPathException = new net.sf.saxon.trans.XPathException("Supplied argument to xml-to-json contains more than one node", "XPTY0004");
                    this.dynamicError(xPathException);
                    return null;
                }
                foundOneNode = true;
                // The JsonReceiver writes into a string receiver taken from the next outputter. It
                // is opened here and returned, so the selected node's events flow into it.
                receiver = new JsonReceiver(this.getPipelineConfiguration(), this.getNextOutputter().getStringReceiver(false));
                receiver.setIndenting(indenting);
                receiver.open();
                return receiver;
            }

            [LineNumberTable(123)]
            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public override void append(Item item)
            {
                // Nothing is expected to arrive through append, and any call throws
                // AssertionError.
                throw new java.lang.AssertionError();
            }

            /// <summary>
            /// Left empty: the JSON receiver stays open after its node ends and is closed only in
            /// close.
            /// </summary>
            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public override void endSelectedParentNode(net.sf.saxon.s9api.Location locationId)
            {
            }

            [LineNumberTable(new byte[]
            {
                90,
                171,
                104
            })]
            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public override void close()
            {
                // If no node was ever selected receiver is still null and there is nothing to close.
                if (this.receiver != null)
                {
                    this.receiver.close();
                }
                // The JSON receiver is closed first, so it ends before the feed itself closes.
                base.close();
            }

            //
            // Instance Fields
            //
            private JsonReceiver receiver;
            /// <summary>
            /// Stays false unless open read an options map whose indent entry is true.
            /// </summary>
            private bool indenting;
            private bool foundOneNode;
        }

        // Holds the streamer and its pattern, so each makeWatch call can build a new ToJsonAction
        // for the same call expression.
        internal class ToJsonWatchMaker : Object, WatchMaker
        {
            [LineNumberTable(48)]
            internal ToJsonWatchMaker(XmlToJsonFnStreamer xmlToJsonFnStreamer, Pattern p)
            {
                this.streamer = xmlToJsonFnStreamer;
                this.pattern = p;
            }

            [LineNumberTable(new byte[]
            {
                1,
                115
            })]
            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public virtual Trigger makeWatch(WatchManager wm, ItemFeed next, XPathContext context)
            {
                // A fresh ToJsonAction per watch keeps its one-node flag and receiver separate
                // from other watches. The Trigger pairs the action with the pattern, so matching
                // nodes drive it.
                XmlToJsonFnStreamer.ToJsonAction toJsonAction = new XmlToJsonFnStreamer.ToJsonAction(this.streamer.getExpression(), next, context);
                return new Trigger(this.pattern, toJsonAction, context);
            }

            internal Pattern pattern;

            internal XmlToJsonFnStreamer streamer;
        }

        [HideFromJava]
        static XmlToJsonFnStreamer()
        {
            // Runs StreamingAdjunct.aknu() once, when this type is first initialised.
            StreamingAdjunct.aknu();
        }
    }
}
