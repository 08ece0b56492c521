using com.weldelia.ee.stream.feed;
using com.weldelia.ee.trans;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct{
/**
 * This is a streamer for a call on the items-after function. It provides the methods to
 * handle streaming
 */

public class ItemsAfterStreamer : FilterFnStreamer {

	/**
	 * Make a Filter for use in evaluating the underlying function call.
	 *
	 * @param context The XPath dynamic evaluation context.
	 * @param out     An output to write to if the Filter needs one; otherwise null.
	 * @return the Filter
	 * @throws net.sf.saxon.trans.XPathException
	 */
	public override FilteringFeed.Filter  makeFilter(XPathContext context, ItemFeed @out) {
		// The predicate is evaluated once, when the filter is made, not once for each item.
		Function fn = (Function) ((SystemFunctionCall) getExpression()).getArg(1).evaluateItem(context);
		// A one-slot argument array reused for every predicate call.
		Sequence[] actualArgs = SequenceTool.makeSequenceArray(1);
		return new AfterFilter(actualArgs, fn, context);
	}

	/**
	 * Filter that accepts the items following the first item that satisfies the predicate.
	 */
	internal class AfterFilter : FilteringFeed.Filter {
		internal bool started;
		internal Sequence[] actualArgs;
		internal Function fn;
		internal XPathContext context;

		internal AfterFilter(Sequence[] actualArgs, Function fn, XPathContext context) {
			this.actualArgs = actualArgs;
			this.fn = fn;
			this.context = context;
			started = false;
		}

		/// <summary>
		/// Returns 0 for the first matching item and everything before it, then 1 for every later
		/// item; the predicate is not called again once started.
		/// </summary>
		public virtual int matches(Item item, int position) {
			actualArgs[0] = item;
			if (started) {
				return 1;
			}
			bool found = ((BooleanValue) fn.call(context, actualArgs).head()).getBooleanValue();
			if (found) {
				started = true;
			}
			return 0;
		}
	}
}
}
