/*
 * Passes the items of a trace expression or component tracer through unchanged while reporting
 * entry and exit to the controller's trace listener. getFeedMaker supplies the adjunct itself for
 * argument 0, and makeItemFeed wraps the expression in a TraceFeed. TraceFeed.open must run before
 * append or the parent-node calls, because it resolves both the traced child and the listener.
 * When tracing is off, the listener stays null and every method simply forwards.
 */
namespace com.weldelia.ee.stream.adjunct{
[IKVM.Attributes.Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
public class TraceExprAdjunct : global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct, global::com.weldelia.ee.stream.feed.FeedMaker {
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public static void akoi() {
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(25)]
public TraceExprAdjunct() : base() {
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(28)][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg) {
// Nonzero arguments go to the base class's getFeedMaker, and a null result is returned as null.
global::com.weldelia.ee.stream.feed.FeedMaker a = arg != 0 ? base.getFeedMaker(arg) : this;
global::com.weldelia.ee.stream.feed.FeedMaker b;
if (a != null) {
b = (object)a as global::com.weldelia.ee.stream.feed.FeedMaker;
if (b == null) {
throw new java.lang.IncompatibleClassChangeError();}}
 else {
b = null;}
return b;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(32)][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(global::com.weldelia.ee.stream.watch.WatchManager watchManager, global::com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context) {
return (global::com.weldelia.ee.stream.feed.ItemFeed)new global::com.weldelia.ee.stream.adjunct.TraceExprAdjunct.TraceFeed(this.getExpression(), @out, context);}
[IKVM.Attributes.HideFromJava]
static TraceExprAdjunct() {
global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct.akok();
}
// Feed whose state is filled in during open rather than at construction.
[global::IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Private)]
internal class TraceFeed : com.weldelia.ee.stream.feed.ItemFeed {
/// <summary>
/// The traced child, taken in open from whichever tracer type wraps the expression.
/// </summary>
internal net.sf.saxon.trace.Traceable info;
/// <summary>
/// Null unless the controller was tracing when the feed opened; every listener call is skipped
/// while it is null.
/// </summary>
internal net.sf.saxon.lib.TraceListener listener;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 187, 107})]
internal TraceFeed(net.sf.saxon.expr.Expression a, global::com.weldelia.ee.stream.feed.ItemFeed b, net.sf.saxon.expr.XPathContext c) : base(a, b, c) {}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{6, 103, 103, 104, 115, 104, 147, 139, 114, 150})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override void open(com.weldelia.ee.stream.watch.Terminator a) {
base.open(a);
net.sf.saxon.expr.Expression b = this.getExpression();
// Only TraceExpression and ComponentTracer are accepted; any other expression makes open throw
// IllegalStateException after the base open has already run.
if (b is net.sf.saxon.expr.instruct.TraceExpression) {
this.info = ((net.sf.saxon.expr.instruct.TraceExpression)b).getChild();}
 else if (b is net.sf.saxon.expr.instruct.ComponentTracer) {
this.info = ((net.sf.saxon.expr.instruct.ComponentTracer)b).getChild();}
 else {
throw new java.lang.IllegalStateException();}
if (this.getContext().getController().isTracing()) {
this.listener = this.getContext().getController().getTraceListener();}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{30, 104, 156, 108, 104, 147})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override void append(net.sf.saxon.om.Item a) {
// enter and leave bracket the downstream append, so the listener sees whatever the next outputter
// does with this item as nested inside the traced construct.
if (this.listener != null) {
this.listener.enter(this.info, global::java.util.Collections.emptyMap(), this.getContext());}
this.getNextOutputter().append(a);
if (this.listener != null) {
this.listener.leave(this.info);}}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{54, 104, 156})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override net.sf.saxon.@event.Receiver startSelectedParentNode(com.weldelia.ee.stream.om.FleetingParentNode a, net.sf.saxon.s9api.Location b) {
// enter is called here without a leave; the matching leave comes in endSelectedParentNode, so the
// listener's nesting depends on parent-node starts and ends arriving in pairs.
if (this.listener != null) {
this.listener.enter(this.info, global::java.util.Collections.emptyMap(), this.getContext());}
// Parent-node events go to getResult, whereas append forwards items through getNextOutputter.
return this.getResult().startSelectedParentNode(a, b);}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{70, 104, 145, 110})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override void endSelectedParentNode(net.sf.saxon.s9api.Location a) {
// leave is issued before the end is forwarded, so the end event falls outside the listener's span
// while the start fell inside it.
if (this.listener != null) {
this.listener.leave(this.info);}
this.getResult().endSelectedParentNode(a);}
}
}
}
