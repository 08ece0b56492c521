using net.sf.saxon;
using net.sf.saxon.pattern;
using com.weldelia.ee.trans;
using java.util;

namespace com.weldelia.ee.stream.adjunct
{
/**
 * Streaming adjunct for the XPath last() function
 */
	public class LastStreamer : StreamingAdjunct
	{
    public override Pattern toStreamingPattern(Configuration config)
    {
      // No streaming pattern can be generated for last()
      return null;
    }


    /**
     * Determine the streamability of this construct according to its XSLT 3.0 rules,
     * and the apparent streamability of the child expressions given current information
     * on the streamability of the context item.
     *
     * @param contextInfo information about the context item (including its streamability)
     * @param reasons     A list to which error messages explaining why the construct is not streamable
     *                    may be appended. May be null, in which case no error messages are accumulated.
     * @return the streamability class of this construct
     */
    public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
    {
      Posture p = contextInfo.getContextItemPosture();
      if (p == Posture.DOWNWARDS || p == Posture.FILTER || p == Posture.FREE_RANGING)
      {
        if (reasons != null)
        {
          reasons.add("Call to last() is not streamable when processing streamed nodes");
        }
        return PostureAndSweep.DEFAULT;
      }
      return PostureAndSweep.MOTIONLESS_POSTURE;
    }
	}
}
