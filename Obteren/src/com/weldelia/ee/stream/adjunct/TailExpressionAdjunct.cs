/*
 * Streams a tail expression, which skips the leading items of a sequence, as a filter on item
 * positions alone. The start position is read from the expression when the filter is made and then
 * held fixed in a TailFilter. That filter passes each test to the static matchesFromStart.
 */
namespace com.weldelia.ee.stream.adjunct{
public class TailExpressionAdjunct : global::com.weldelia.ee.stream.adjunct.FilteringAdjunct {
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public static void akog() {
}
/// <summary>
/// Returns 1 once position c has reached start a and 0 before that. It never returns 2, so
/// acceptance continues until the input ends: with start 2, positions 1, 2 and 3 give 0, 1 and 1.
/// The item b is ignored.
/// </summary>
[IKVM.Attributes.Throws(new string[]{"net.sf.saxon.trans.XPathException"})][IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Synthetic)]
private static int matchesFromStart(int a,net.sf.saxon.om.Item b,int c) {
return c >= a?1:0;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(9)]
public TailExpressionAdjunct() : base() {
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][IKVM.Attributes.LineNumberTable(new byte[]{159, 162, 113})]
public override global::com.weldelia.ee.stream.feed.FilteringFeed.Filter makeFilter(net.sf.saxon.expr.XPathContext context, global::com.weldelia.ee.stream.feed.ItemFeed @out) {
// The start is taken from the expression as already stored, with no evaluation against the
// context.
int a = ((global::net.sf.saxon.expr.TailExpression)this.getExpression()).getStart();
return (global::com.weldelia.ee.stream.feed.FilteringFeed.Filter)new global::com.weldelia.ee.stream.adjunct.TailExpressionAdjunct.TailFilter(a);}
[IKVM.Attributes.HideFromJava]
static TailExpressionAdjunct() {
global::com.weldelia.ee.stream.adjunct.FilteringAdjunct.akis();
}
[System.Runtime.CompilerServices.SpecialName]
sealed class TailFilter : com.weldelia.ee.stream.feed.FilteringFeed.Filter {
readonly int start;
internal TailFilter(int a) : base() {
start=a;
}
public int matches(net.sf.saxon.om.Item a,int b) {
return global::com.weldelia.ee.stream.adjunct.TailExpressionAdjunct.matchesFromStart(start,a,b);
}
}
}
}
