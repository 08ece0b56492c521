using com.weldelia.ee.stream.feed;
using com.weldelia.ee.trans;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct{
/**
 * This is a streamer for a call on the items-before function. It provides the methods to
 * handle streaming
 */

public class ItemsBeforeStreamer : FilterFnStreamer {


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
		Sequence[] actualArgs = SequenceTool.makeSequenceArray(1);
		return new BeforeFilter(actualArgs, fn, context);
	}

	/**
	 * Filter that accepts the items preceding the first item that satisfies the predicate.
	 */
	internal class BeforeFilter : FilteringFeed.Filter {
		internal bool found;
		internal Sequence[] actualArgs;
		internal Function fn;
		internal XPathContext context;

		internal BeforeFilter(Sequence[] actualArgs, Function fn, XPathContext context) {
			this.actualArgs = actualArgs;
			this.fn = fn;
			this.context = context;
			found = false;
		}

		/// <summary>
		/// Returns 1 for items before the first match, and 2 for the matching item and all items
		/// after it.
		/// </summary>
		public virtual int matches(Item item, int position) {
			actualArgs[0] = item;
			if (found) {
				// After the first match the predicate is not called again.
				return 2;
			}
			bool matched = ((BooleanValue) fn.call(context, actualArgs).head()).getBooleanValue();
			if (matched) {
				found = true;
				return 2;
			}
			return 1;
		}
	}
}
}
