/*
 * Decides how a reverse call streams, and offers no streaming pattern for it.
 */
using com.weldelia.ee.stream;
using com.weldelia.ee.trans;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.pattern;

namespace com.weldelia.ee.stream.adjunct
{
	public class ReverseStreamer : StreamingAdjunct
	{
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			SystemFunctionCall systemFunctionCall = (SystemFunctionCall)this.getExpression();
			PostureAndSweep postureAndSweep = Streamability.getStreamability(systemFunctionCall.getArg(0), contextInfo, reasons);
			// A grounded argument's result is returned as is. Any other posture falls back to the
			// inherited analysis.
			if (postureAndSweep.getPosture() == Posture.GROUNDED)
			{
				return postureAndSweep;
			}
			return base.computeStreamability(contextInfo, reasons);
		}

		public ReverseStreamer()
		{
		}

        public override Pattern toStreamingPattern(Configuration config)
        {
            // Returns null, so no streaming pattern is provided for this expression.
            return null;
        }
	}
}
