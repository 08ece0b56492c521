using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.pattern;

namespace com.weldelia.ee.stream.adjunct{

/**
* This is an adjunct class to an ItemChecker. It provides the methods to
* determine the streamability
*/

public class ItemCheckerAdjunct : TransmissionAdjunct, FeedMaker {

	public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context) {
		return new ItemCheckingFeed(getExpression(), @out, context);
	}


	/**
	 * Determine the streamability of the expression. From the StreamingAdjunct interface
	 * @return the expression's streamability (e.g. posture and sweep)
	 */
	public override PostureAndSweep  computeStreamability(ContextItemStaticInfoEE contextInfo, List  reasons) {
		ItemChecker checker = (ItemChecker) getExpression();
		// The checker passes items through unchanged, so it usually has the same streamability as
		// its operand.
		PostureAndSweep operandStreamability = Streamability.getStreamability(checker.getBaseExpression(), contextInfo, reasons);
		// A document-node test on a streamed operand has to look ahead into the document content,
		// so the result is grounded instead.
		if (operandStreamability.getPosture() != Posture.GROUNDED &&
				operandStreamability.getSweep() != Sweep.INAPPLICABLE &&
				checker.getRequiredType() is DocumentNodeTest) {

			reasons.add("The node-test " + checker.getRequiredType() + " requires look-ahead");
			return new PostureAndSweep(Posture.GROUNDED, Sweep.INAPPLICABLE);
		}

		return operandStreamability;
	}
}
}
