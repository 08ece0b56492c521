using System.Collections.Generic;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
namespace com.weldelia.ee.stream.adjunct
{

	/// <summary>
	/// Streaming adjunct for an array constructor in "curly brace" form.
	/// </summary>
	/// <remarks>
	/// Streaming adjunct for an array constructor in "curly brace" form. We
	/// can only stream this if exactly one of the operands is a streamable path expression. We therefore
	/// make this adjunct a subclass of TransmissionAdjunct.</remarks>
    /// <version>26.3</version>
    public class ArrayBlockAdjunct : TransmissionAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		private int consumingArg;

		public ArrayBlockAdjunct() : base()
		{
			// -1 means no consuming operand has been found yet; it is passed to findConsumingArg
			// as the starting value.
			consumingArg = -1;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			// The consuming operand is found again before the watch is built, so it matches the
			// current expression even if setExpression was called after construction.
			consumingArg = StreamingAdjunct.findConsumingArg(getExpression(), consumingArg);
			return base.getWatchMaker(forGrouping);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext
			 context)
		{
			// This uses the same lookup as getWatchMaker, so the feed and the watch agree on which
			// operand consumes the stream.
			consumingArg = StreamingAdjunct.findConsumingArg(getExpression(), consumingArg);
			return new ArrayBlockAdjunct.SquareArrayFeed((SquareArrayConstructor)getExpression
				(), consumingArg, @out, context);
		}

		/// <summary>Specialist item feed that collects the supplied item into a Java list for later use.
		/// 	</summary>
		/// <remarks>Specialist item feed that collects the supplied item into a Java list for later use.
		/// Every time an event in the consuming operand is recognized (which may be a descendant of the
		/// child expression), the supplied item is added to the list.
		/// </remarks>
		internal class SquareArrayFeed : ItemFeed
		{
			internal int consumingArg;

			/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
			public SquareArrayFeed(SquareArrayConstructor sac, int consumingArg, ItemFeed @out, 
				XPathContext context) : base(sac, @out, context)
			{
				this.consumingArg = consumingArg;
			}

			/// <summary>
			/// This field is never assigned in the code shown, so it stays null.
			/// </summary>
			internal java.util.List members;

			internal java.util.List consumingMember = new java.util.ArrayList();

			/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
			public override void append(Item item)
			{
				// Every item is appended in arrival order, whichever operand produced it.
				consumingMember.add(item);
			}
		}

		// end of class SquareArrayFeed
	}
}
