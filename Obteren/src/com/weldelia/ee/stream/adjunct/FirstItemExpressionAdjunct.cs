/*
 * Streams an expression that selects the first item by way of the filtering base class. The filter
 * decides from depth alone and never inspects the item. Streamability is the base result, except
 * that a striding posture is reported as passing.
 */
#pragma warning disable 1591,436
namespace com.weldelia.ee.stream.adjunct
{
	using net.sf.saxon.expr;
	using net.sf.saxon.om;
	using net.sf.saxon.trans;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using XPathException = net.sf.saxon.trans.XPathException;
	using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
	using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
	using Filter = com.weldelia.ee.stream.feed.FilteringFeed.Filter;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using IKVM.Attributes;
	using Runtime = IKVM.Runtime;
	using System.Runtime.CompilerServices;
	
	
	public class FirstItemExpressionAdjunct : FilteringAdjunct, FeedMaker
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FirstItemExpressionAdjunct()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			PostureAndSweep paas = base.computeStreamability(contextInfo, reasons);
			// Example: a base result of striding and consuming becomes passing and consuming, and
			// any other posture is returned unchanged.
			if (paas.getPosture() == Posture.STRIDING)
			{
				return new PostureAndSweep(Posture.PASSING, paas.getSweep());
			}
			else
			{
				return paas;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Filter makeFilter(XPathContext context, com.weldelia.ee.stream.feed.ItemFeed @out)
		{
			return new FirstItemExpressionAdjunct.FirstItemFilter(this);
		}
		
		internal class FirstItemFilter : java.lang.Object, Filter
		{
			internal FirstItemExpressionAdjunct outer;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FirstItemFilter(FirstItemExpressionAdjunct outer)
			{
				this.outer = outer;
			}
			
			public virtual int matches(Item it, int depth)
			{
				// Depth 1 gives 1 and any other depth gives 2; FilteringFeed interprets these
				// codes.
				if (depth != 1)
				{
					return 2;
				}
				else
				{
					return 1;
				}
			}
		}
	}
}
