/*
 * Handles the context item expression when it starts or ends a streamed path. Its streaming
 * pattern is always the AnchorPattern instance, and its streamability comes from the static
 * context item information.
 */
using System;
using IKVM.Attributes;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.trans;
using net.sf.saxon;
using net.sf.saxon.pattern;

namespace com.weldelia.ee.stream.adjunct{

	/// <summary>
	///  Adjunct for a context item expression ({@code .}), used as the start or end of a path
	/// </summary>
	public class ContextItemExprAdjunct : StreamingAdjunct
	{

		[LineNumberTable(26)]
		public override Pattern toStreamingPattern(Configuration config)
		{
			return AnchorPattern.getInstance();
		}

		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[LineNumberTable(new byte[]{159, 174, 119, 166})]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			// If the context item's UType does not overlap UType.aqkz, the result is
			// PostureAndSweep.akeq. Otherwise the context item's own posture is paired with
			// Sweep.akfh.
			bool badItemType = !contextInfo.getItemType().getUType().overlaps(net.sf.saxon.type.UType.aqkz);
			if (badItemType)
			{
				return PostureAndSweep.akeq;
			}
			return new PostureAndSweep(contextInfo.getContextItemPosture(), Sweep.akfh);
		}

	}

}
