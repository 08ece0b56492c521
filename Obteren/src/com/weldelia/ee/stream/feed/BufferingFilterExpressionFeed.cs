/*
 * Buffers every incoming item and applies the filter predicate only at close. The buffer becomes a
 * sequence, a minor context tracks focus over it, and a FilterIterator keeps the items for which
 * the predicate holds and sends them to the next outputter, which is then closed. The predicate
 * comes from the FilterExpression, so the constructor's cast fails for any other expression type.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using java.util;
namespace com.weldelia.ee.stream.feed
{
	public class BufferingFilterExpressionFeed : ItemFeed
	{
		internal Expression filter;

		internal XPathContext localContext;

		[Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
		private List inputValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BufferingFilterExpressionFeed(Expression expr, ItemFeed result, XPathContext context)
			: base(expr, result, context)
		{
			inputValue = new ArrayList(4);
			filter = ((FilterExpression)expr).getActionExpression();
			localContext = context;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void append(Item item)
		{
			inputValue.add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void close()
		{
			GroundedValue groundedValue = net.sf.saxon.value.SequenceExtent.makeSequenceExtent(inputValue);
			XPathContextMinor xPathContextMinor = localContext.newMinorContext();
			// Tracking focus lets the predicate see each buffered item as the context item, with
			// its position in the buffer.
			FocusIterator newIter = xPathContextMinor.trackFocus(((Sequence)groundedValue).iterate());
			SequenceIterator filterIterator = new FilterIterator(newIter, filter, xPathContextMinor);
			Outputter nextOutputter = getNextOutputter();
			ItemFeed.processItems(filterIterator, nextOutputter);
			nextOutputter.close();
		}
	}
}
