using com.weldelia.ee.trans;
using java.util;
using net.sf.saxon;
using net.sf.saxon.pattern;

namespace com.weldelia.ee.stream.adjunct{

/**
 * This is an adjunct class to an IsLastExpr. It provides the methods to
 * determine the streamability, and to test whether or not the Expression occurs in a
 * valid place in a streamed expression
 */

public class IsLastExprAdjunct : StreamingAdjunct {

  /**
	 * Compute the streamability of the expression. From StreamingAdjunct.
	 *
	 * @param contextInfo Parameter of type ContextItemStaticInfo: information about the context item
	 * @param reasons      Parameter of type List: where to add error/warning messages explaining the reasons for non=streamability
	 * @return Parameter of type int: the computed streamability of this expression
	 */
	public override PostureAndSweep  computeStreamability(ContextItemStaticInfoEE contextInfo, List  reasons) {
		// last() needs the sequence length, which is unknown while streamed nodes are still
		// arriving, so these postures are rejected.
		Posture contextItemPosture = contextInfo.getContextItemPosture();
		if (contextItemPosture == Posture.STRIDING ||
				contextItemPosture == Posture.CRAWLING) {
			// Callers may pass null when they need only the result and not the explanation.
			if (reasons != null) {
				reasons.add("Call to last() is not streamable when processing streamed nodes");
			}
			return PostureAndSweep.NOT_STREAMABLE;
		} else {
			// Any other posture leaves the focus to the enclosing expression.
			return PostureAndSweep.EXTERNAL_FOCUS;
		}
	}


	/**
	 * Make a Pattern for use when streaming. No such pattern is available for this expression.
	 *
	 * @param config the Saxon Configuration
	 * @return null
	 */
	public override Pattern  toStreamingPattern(Configuration config) {
		return null;
	}

}
}
