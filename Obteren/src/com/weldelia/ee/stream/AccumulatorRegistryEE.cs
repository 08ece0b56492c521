/*
 * Supplies accumulator values for streamed nodes. registerSelectedAccumulators creates one
 * AccumulatorWatch per accumulator and hands them to the WatchManager as a single
 * MultiAccumulatorWatch keyed by accumulator. getStreamingAccumulatorValue later finds the watch
 * for an accumulator through the streamed node's document root and asks it for the value before or
 * after the node's descendants. Only FleetingNode instances are served here; for any other node it
 * returns null.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using java.util;
using net.sf.saxon.expr.accum;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream
{
	public class AccumulatorRegistryEE : AccumulatorRegistry
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AccumulatorRegistryEE()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void registerSelectedAccumulators(WatchManager watchManager, Set accumulators)
		{
			// Keyed by Accumulator. Because the input is a Set, each accumulator gets one watch,
			// and an empty set still registers an empty multi-watch.
			Map watchMap = new HashMap();
			for (Iterator it = accumulators.iterator(); it.hasNext(); )
			{
				Accumulator acc = (Accumulator)it.next();
				AccumulatorWatch watch = new AccumulatorWatch(acc);
				// Each watch shares the manager's pipeline configuration and holds a reference
				// back to the manager.
				watch.setPipelineConfiguration(watchManager.getPipelineConfiguration());
				watch.setWatchManager(watchManager);
				watchMap.put(acc, watch);
			}
			MultiAccumulatorWatch acw = new MultiAccumulatorWatch((HashMap)watchMap);
			watchManager.watchAccumulators(acw);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Sequence getStreamingAccumulatorValue(NodeInfo node, Accumulator accumulator, AccumulatorFn.Phase phase)
		{
			if (node is FleetingNode)
			{
				if (!accumulator.isDeclaredStreamable())
				{
					string msg = "Cannot get accumulator value for a streamed node unless the accumulator is declared streamable";
					string err = "XTDE3362";
					throw new XPathException(msg, err);
				}
				// The root of a fleeting node is cast to FleetingDocumentNode, which supplies the
				// multi-watch whose map is read below.
				FleetingDocumentNode doc = (FleetingDocumentNode)node.getRoot();
				Map map = doc.getMultiAccumulatorWatch().getAccumulatorMap();
				// A missing map and an accumulator absent from the map are treated alike and both
				// raise XTDE3362.
				AccumulatorWatch accw = map != null ? (AccumulatorWatch)map.get(accumulator) : null;
				if (accw == null)
				{
					string msg = "The accumulator " + accumulator.getAccumulatorName().getDisplayName() + " is not in use for the current streamed document (check @use-accumulators)";
					string err = "XTDE3362";
					throw new XPathException(msg, err);
				}
				if (phase == AccumulatorFn.Phase.PRE_DESCENT)
				{
					// If the watch is still computing this phase's value, the accumulator depends
					// on itself; this is reported as XTDE3400 instead of recursing.
					if (accw.isBeingComputed(AccumulatorFn.Phase.PRE_DESCENT))
					{
						string msg = "Evaluation of accumulator " + accumulator.getAccumulatorName().getDisplayName() + " requires access to its own value";
						string err = "XTDE3400";
						throw new XPathException(msg, err);
					}
					return accw.getPreDescentValue((FleetingNode)node);
				}
				else
				{
					// Any phase other than PRE_DESCENT is treated as post-descent.
					if (accw.isBeingComputed(AccumulatorFn.Phase.POST_DESCENT))
					{
						string msg = "Evaluation of accumulator " + accumulator.getAccumulatorName().getDisplayName() + " requires access to its own value";
						string err = "XTDE3400";
						throw new XPathException(msg, err);
					}
					return accw.getPostDescentValue((FleetingNode)node);
				}
			}
			return null;
		}
	}

}
