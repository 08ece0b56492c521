/*
 * Streams fn:subsequence by turning its start argument and optional length argument into an
 * inclusive window of item positions. makeFilter evaluates both arguments once against the context
 * when the filter is built. The feed then asks the SubsequenceFilter about each item's position: 0
 * means before the window, 1 inside it and 2 past it. SubscriptExpressionAdjunct reuses the same
 * filter with a one-position window.
 */
namespace com.weldelia.ee.stream.adjunct{
[IKVM.Attributes.Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
public class SubsequenceStreamer : global::com.weldelia.ee.stream.adjunct.FilteringAdjunct, global::com.weldelia.ee.stream.feed.FeedMaker {
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public static void akoc() {
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(18)]
public SubsequenceStreamer() : base() {
}
// 0 selects this object as feed maker, any other value the default one, and a null result is
// passed through as null.
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(22)][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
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
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 169, 108, 140, 115, 110, 105, 116, 112, 104, 98, 167})][IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public override global::com.weldelia.ee.stream.feed.FilteringFeed.Filter makeFilter(net.sf.saxon.expr.XPathContext context, global::com.weldelia.ee.stream.feed.ItemFeed @out) {
global::net.sf.saxon.expr.SystemFunctionCall a = (global::net.sf.saxon.expr.SystemFunctionCall)this.getExpression();
// The target function is cast to Subsequence_3 only so that its arity can tell whether a length
// argument is present.
global::net.sf.saxon.functions.Subsequence_3 b = (global::net.sf.saxon.functions.Subsequence_3)a.getTargetFunction();
global::net.sf.saxon.value.NumericValue c = (global::net.sf.saxon.value.NumericValue)a.getArg(1).evaluateItem(context);
// The start is rounded to a whole number and narrowed to int.
int d = (global::System.Int32)c.round(0).longValue();
global::net.sf.saxon.value.NumericValue e;
long f;
int g;
// With a length, last = start + length - 1, computed in long and clamped to the int range before
// narrowing; for example, start 3 and length 4 give last 6, a window of positions 3 to 6. Without
// a length, the window runs to Int32.MaxValue, which means the rest of the input.
if (b.getArity() == 3) {
e = (global::net.sf.saxon.value.NumericValue)a.getArg(2).evaluateItem(context);
f = e.round(0).longValue();
g = (global::System.Int32)global::System.Math.Max(global::System.Math.Min(d + f - 1, global::System.Int32.MaxValue), global::System.Int32.MinValue);}
 else {
g = global::System.Int32.MaxValue;}
return (global::com.weldelia.ee.stream.feed.FilteringFeed.Filter)new global::com.weldelia.ee.stream.adjunct.SubsequenceStreamer.SubsequenceFilter(d, g);}
[IKVM.Attributes.HideFromJava]
static SubsequenceStreamer() {
global::com.weldelia.ee.stream.adjunct.FilteringAdjunct.akis();
}
// Inclusive window [first, last] over item positions; the item itself is never inspected, so only
// its position decides the result.
public class SubsequenceFilter : java.lang.Object, com.weldelia.ee.stream.feed.FilteringFeed.Filter {
private int first;
private int last;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 191, 104, 103, 103})]
public SubsequenceFilter(int first, int last) : base() {
this.first = first;
this.last = last;
}
[IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
public virtual int matches(net.sf.saxon.om.Item item, int position) {
// The lower bound is tested first, so if last is below first, positions give 0 and then 2 but
// never 1.
if (position < this.first) {
return 0;}
if (position <= this.last) {
return 1;}
return 2;}
}
}
}
