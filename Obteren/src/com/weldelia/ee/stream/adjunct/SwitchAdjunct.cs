/*
 * Adapts a switch (choose) expression to streaming by producing watches instead of a plain item
 * feed. getWatchMaker wraps the expression and a grouping flag in a SwitchWatchMaker, whose
 * makeWatch hands all the work back to the owning adjunct's akoe. makeTransmissionFlow goes
 * through that path with grouping off and raises XTSE3430 when no maker is available.
 * setExpression creates actionInversions, so it has to run before anything reads that map.
 */
namespace com.weldelia.ee.stream.adjunct{
public partial class SwitchAdjunct : global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct {
/// <summary>
/// Maps each Operand to an Inversion. It is created empty in setExpression, sized by the number of
/// entries in the switch's case map.
/// </summary>
[IKVM.Attributes.Signature("Ljava/util/Map<Lnet/sf/saxon/expr/Operand;Lcom/weldelia/ee/stream/Inversion;>;")]
private java.util.Map actionInversions;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public static void akod() {
}
/// <summary>
/// Each call builds a fresh SwitchWatchMaker. The expression is cast to SwitchExpression, so
/// attaching this adjunct to any other kind of expression makes the cast throw.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 131, 98, 172})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping) {
int a = forGrouping ? 1 : 0;
global::com.weldelia.ee.optim.SwitchExpression b = (global::com.weldelia.ee.optim.SwitchExpression)this.getExpression();
return (global::com.weldelia.ee.stream.watch.WatchMaker)new global::com.weldelia.ee.stream.adjunct.SwitchAdjunct.SwitchWatchMaker(this, b, a != 0);}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(32)]
public SwitchAdjunct() : base() {
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 180, 103, 127, 1})]
public override void setExpression(net.sf.saxon.expr.Expression expression) {
base.setExpression(expression);
// The map is rebuilt on every setExpression call, so inversions recorded for an earlier expression
// are dropped. The base call comes first because the case map is read back through getExpression.
this.actionInversions = (global::java.util.Map)new global::java.util.HashMap(((global::com.weldelia.ee.optim.SwitchExpression)this.getExpression()).getCaseMap().size());}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{46, 104, 99, 205})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.watch.Trigger makeTransmissionFlow(global::com.weldelia.ee.stream.watch.WatchManager watchManager, net.sf.saxon.expr.Expression exp, global::com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context) {
// A transmission flow always asks for a non-grouping maker. When one exists, its watch is returned
// as the trigger; otherwise a static error XTSE3430 is thrown with a fixed message.
global::com.weldelia.ee.stream.watch.WatchMaker a = this.getWatchMaker(false);
if (a != null) {
return a.makeWatch(watchManager, @out, context);}
string b = "Choose expression too complex for streaming";
string c = "XTSE3430";
throw new net.sf.saxon.trans.XPathException(b, c);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(107)][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(global::com.weldelia.ee.stream.watch.WatchManager watchManager, global::com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context) {
// The feed is built by whatever feed maker is chosen for -1, using the same manager, output and
// context.
return this.getFeedMaker(-1).makeItemFeed(watchManager, @out, context);}
[IKVM.Attributes.HideFromJava]
static SwitchAdjunct() {
global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct.akok();
}
/// <summary>
/// Item feed that takes items and drops them; it keeps a reference to the adjunct that made it, but
/// append does nothing with that reference.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
[global::IKVM.Attributes.EnclosingMethod(null, "lambda$getWatchMaker$0","(Lcom.weldelia.ee.optim.SwitchExpression;ZLcom.weldelia.ee.stream.watch.WatchManager;Lcom.weldelia.ee.stream.feed.ItemFeed;Lnet.sf.saxon.expr.XPathContext;)Lcom.weldelia.ee.stream.watch.Trigger;")]
internal class bnk : global::com.weldelia.ee.stream.feed.ItemFeed {
[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
internal SwitchAdjunct akof;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(84)]
internal bnk(SwitchAdjunct a, global::com.weldelia.ee.stream.feed.ItemFeed b, net.sf.saxon.expr.XPathContext c) : base(b, c) {
this.akof = a;
}
public override void append(net.sf.saxon.om.Item a) {}
}
/// <summary>
/// Captures the adjunct, the switch expression and the grouping flag when it is created, so a later
/// setExpression on the adjunct does not change the expression this maker passes on.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
sealed class SwitchWatchMaker : global::com.weldelia.ee.stream.watch.WatchMaker {
readonly com.weldelia.ee.stream.adjunct.SwitchAdjunct owner;
readonly com.weldelia.ee.optim.SwitchExpression expression;
readonly bool forGrouping;
internal SwitchWatchMaker(com.weldelia.ee.stream.adjunct.SwitchAdjunct a,com.weldelia.ee.optim.SwitchExpression b,bool c) : base() {
owner=a;
expression=b;
forGrouping=c;
}
public com.weldelia.ee.stream.watch.Trigger makeWatch(com.weldelia.ee.stream.watch.WatchManager a,com.weldelia.ee.stream.feed.ItemFeed b,net.sf.saxon.expr.XPathContext c) {
// Watch construction is left to the owner's akoe, which receives the captured values plus this
// call's manager, output feed and context.
return owner.akoe(expression,forGrouping,a,b,c);
}
}
/// <summary>
/// Bridges the ItemConsumer callback to an ItemFeed: each accepted item is appended to the wrapped
/// feed in arrival order.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
sealed class ghc : net.sf.saxon.om.ItemConsumer {
readonly com.weldelia.ee.stream.feed.ItemFeed feed;
internal ghc(com.weldelia.ee.stream.feed.ItemFeed a) : base() {
feed=a;
}
public void accept(net.sf.saxon.om.Item a) {
feed.append(a);
}
}
}
}
