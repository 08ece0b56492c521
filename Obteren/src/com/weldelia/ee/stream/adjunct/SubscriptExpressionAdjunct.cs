/*
 * Turns a positional lookup on a sequence into a streaming filter that keeps only the item at one
 * position. The subscript is evaluated once per filter against the dynamic context. The resulting
 * number becomes both ends of a SubsequenceFilter borrowed from SubsequenceStreamer, so the window
 * is exactly one position wide.
 */
namespace com.weldelia.ee.stream.adjunct{
[IKVM.Attributes.Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
public class SubscriptExpressionAdjunct : global::com.weldelia.ee.stream.adjunct.FilteringAdjunct, global::com.weldelia.ee.stream.feed.FeedMaker {
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public static void akob() {
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(14)]
public SubscriptExpressionAdjunct() : base() {
}
// For 0 this object acts as its own feed maker; any other value defers to getDefaultFeedMaker. A
// null result comes back as null, and a non-null result that is not a FeedMaker raises
// IncompatibleClassChangeError.
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(18)][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg) {
global::com.weldelia.ee.stream.feed.FeedMaker a = arg != 0 ? this.getDefaultFeedMaker(arg) : this;
global::com.weldelia.ee.stream.feed.FeedMaker b;
if (a != null) {
b = (object)a as global::com.weldelia.ee.stream.feed.FeedMaker;
if (b == null) {
throw new java.lang.IncompatibleClassChangeError();}}
 else {
b = null;}
return b;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 165, 108, 114, 121})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.feed.FilteringFeed.Filter makeFilter(net.sf.saxon.expr.XPathContext context, global::com.weldelia.ee.stream.feed.ItemFeed @out) {
global::net.sf.saxon.expr.SubscriptExpression a = (global::net.sf.saxon.expr.SubscriptExpression)this.getExpression();
// The subscript operand is evaluated here, not per item, so it must not depend on the position
// being tested.
global::net.sf.saxon.value.NumericValue b = (global::net.sf.saxon.value.NumericValue)a.getSubscriptExpression().evaluateItem(context);
// A whole number is rounded and narrowed to int, so 3.0 gives the window (3, 3): position 2 gives
// 0, position 3 gives 1 and position 4 gives 2. Any fractional value becomes -1, and with first =
// last = -1 matches never returns 1 for a non-negative position.
int c = !b.isWholeNumber() ? -1 : (global::System.Int32)b.round(0).longValue();
return (global::com.weldelia.ee.stream.feed.FilteringFeed.Filter)new global::com.weldelia.ee.stream.adjunct.SubsequenceStreamer.SubsequenceFilter(c, c);}
[IKVM.Attributes.HideFromJava]
static SubscriptExpressionAdjunct() {
global::com.weldelia.ee.stream.adjunct.FilteringAdjunct.akis();
}
}
}
