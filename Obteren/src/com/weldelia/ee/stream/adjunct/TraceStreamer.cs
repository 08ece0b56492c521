/*
 * Streams fn:trace: items and selected parent nodes pass on unchanged, and a labelled message is
 * written for open, each item, close, and each parent-node start and end. makeItemFeed wraps the
 * function call in a TraceFeed, and emit decides where each message goes. A static counter gives
 * each TraceFeed its own prefix so that interleaved traces can be told apart. A stack pairs each
 * end event with the node recorded at its start.
 */
namespace com.weldelia.ee.stream.adjunct{
[IKVM.Attributes.Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
public class TraceStreamer : global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct, global::com.weldelia.ee.stream.feed.FeedMaker {
// Shared by all TraceFeed instances and increased by one per construction; it is never reset here.
public static int sequenceNr;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public static void akoj() {
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(25)]
public TraceStreamer() : base() {
}
// 0 selects this adjunct as feed maker; other values go to the base implementation, and a null
// result comes back as null.
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(28)][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg) {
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
// The expression is cast to SystemFunctionCall, and later steps cast its target function to Trace,
// so this adjunct fits only a call of that function.
return (global::com.weldelia.ee.stream.feed.ItemFeed)new global::com.weldelia.ee.stream.adjunct.TraceStreamer.TraceFeed((global::net.sf.saxon.expr.SystemFunctionCall)this.getExpression(), @out, context);}
[IKVM.Attributes.HideFromJava]
static TraceStreamer() {
global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct.akok();
}
[global::IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Private)]
internal class TraceFeed : com.weldelia.ee.stream.feed.ItemFeed {
/// <summary>
/// Set from the call's second argument in open; messages emitted before open would lack it.
/// </summary>
internal string label;
/// <summary>
/// Fixed per-feed prefix such as "trace 4: ", built once in the constructor.
/// </summary>
internal string seq;
/// <summary>
/// Parent nodes whose start has been reported but whose end has not, with the innermost on top.
/// </summary>
[IKVM.Attributes.Signature("Ljava/util/Stack<Lcom/weldelia/ee/stream/om/FleetingParentNode;>;")]
internal java.util.Stack stack;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{86, 127, 18, 108, 104, 108, 108, 110, 98, 104, 100, 171})]
private void emit(string a, net.sf.saxon.om.Item b) {
// A message is built from the prefix, the label, a colon and the event name; for example, feed 4
// with label x reporting an item produces "trace 4: x: item".
string c = this.seq + this.label + ": " + a;
net.sf.saxon.Controller d = this.getContext().getController();
// Under tracing, the Trace function's listener is notified; otherwise the text goes to the
// controller's trace-function destination, and if that logger is null the message is dropped. The
// item is null for open and close.
if (d.isTracing()) {
net.sf.saxon.expr.SystemFunctionCall e = (net.sf.saxon.expr.SystemFunctionCall)this.getExpression();
net.sf.saxon.functions.Trace f = (net.sf.saxon.functions.Trace)e.getTargetFunction();
f.notifyListener(c, b, this.getContext());}
 else {
net.sf.saxon.lib.Logger g = d.getTraceFunctionDestination();
if (g != null) {
net.sf.saxon.functions.Trace.traceItem(b, c, g);}}
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 190, 235, 60, 127, 23, 203})]
public TraceFeed(net.sf.saxon.expr.SystemFunctionCall a, global::com.weldelia.ee.stream.feed.ItemFeed b, net.sf.saxon.expr.XPathContext c) : base((net.sf.saxon.expr.Expression)a, b, c) {
// The post-increment reads the counter before bumping it, so successive feeds are numbered 0, 1, 2
// and so on.
this.seq = new java.lang.StringBuilder().append("trace ").append(global::com.weldelia.ee.stream.adjunct.TraceStreamer.sequenceNr++).append(": ").toString();
this.stack = (global::java.util.Stack)new global::java.util.Stack();}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{10, 103, 108, 108, 125, 110})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override void open(com.weldelia.ee.stream.watch.Terminator a) {
base.open(a);
net.sf.saxon.expr.SystemFunctionCall b = (global::net.sf.saxon.expr.SystemFunctionCall)this.getExpression();
net.sf.saxon.functions.Trace c = (global::net.sf.saxon.functions.Trace)b.getTargetFunction();
// The label is evaluated once at open rather than per item, and it must be set before the emit
// below because the message includes it.
this.label = b.getArg(1).evaluateItem(this.getContext()).getStringValue();
this.emit("open", (net.sf.saxon.om.Item)null);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{27, 108, 110})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override void append(net.sf.saxon.om.Item a) {
// Reporting comes before forwarding, so the trace line precedes anything downstream does with the
// item.
this.emit("item", a);
this.getNextOutputter().append(a);}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{38, 108, 109})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override void close() {
// close is reported before the next outputter is closed.
this.emit("close", (net.sf.saxon.om.Item)null);
this.getNextOutputter().close();}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{57, 106, 142, 140, 109})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override net.sf.saxon.@event.Receiver startSelectedParentNode(com.weldelia.ee.stream.om.FleetingParentNode a, net.sf.saxon.s9api.Location b) {
// Node kind 9 is reported with the document labels; every other kind is reported as an element.
if (a.getNodeKind() == 9) {
this.emit("startDocument", a);}
 else {
this.emit("startElement", a);}
// The node is kept so that the matching end can name it. Starts and ends must nest, because an end
// with nothing pushed would pop an empty stack.
this.stack.push((object)a);
return this.getResult().startSelectedParentNode(a, b);}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{76, 113, 106, 142, 140, 110})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override void endSelectedParentNode(net.sf.saxon.s9api.Location a) {
// Pops the innermost started node, which for properly nested events is the node this end closes;
// its kind selects the end label.
com.weldelia.ee.stream.om.FleetingParentNode b = (global::com.weldelia.ee.stream.om.FleetingParentNode)this.stack.pop();
if (b.getNodeKind() == 9) {
this.emit("endDocument", b);}
 else {
this.emit("endElement", b);}
this.getResult().endSelectedParentNode(a);}
}
}
}
