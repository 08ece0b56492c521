/*
 * Passes streamed events on to a set of accumulator watches keyed by accumulator, so a single
 * watch that matches every node drives all of them. It keeps a stack of open parent nodes, which
 * open hands to each accumulator watch. A node is pushed before the accumulators see its start
 * event and popped after they see its end event, so the top of the stack is the innermost open
 * parent throughout both events.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using net.sf.saxon.@event;
using net.sf.saxon.expr.accum;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream.watch
{
	public class MultiAccumulatorWatch : PatternWatch
	{
		/// <summary>
		/// The any-node selection makes this watch receive every node, whatever its kind.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 180, 232, 60, 235, 69, 103, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Map<Lnet/sf/saxon/expr/accum/Accumulator;Lcom/weldelia/ee/stream/watch/AccumulatorWatch;>;)V")]
		public MultiAccumulatorWatch(Map accumulatorMap)
		{
			nodeStack = new Stack();
			this.accumulatorMap = accumulatorMap;
			setSelection(new NodeTestPattern(AnyNodeTest.getInstance()));
		}

		[Signature("()Ljava/util/Map<Lnet/sf/saxon/expr/accum/Accumulator;Lcom/weldelia/ee/stream/watch/AccumulatorWatch;>;")]
		public virtual Map getAccumulatorMap()
		{
			return accumulatorMap;
		}

		[LineNumberTable(new byte[]
		{
			159, 190, 127, 6, 103, 108, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void open(Terminator terminator)
		{
			// Each accumulator watch is opened first and then given the shared node stack.
			Iterator iterator = accumulatorMap.values().iterator();
			while (iterator.hasNext())
			{
				AccumulatorWatch accumulatorWatch = (AccumulatorWatch)iterator.next();
				accumulatorWatch.open(terminator);
				accumulatorWatch.setNodeStack(nodeStack);
			}
		}

		public virtual void setWatchManager(WatchManager watchManager)
		{
		}

		[LineNumberTable(new byte[]
		{
			21, 109, 127, 6, 105, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// The push comes before dispatch so each accumulator finds this node on top of the
			// stack.
			nodeStack.push(node);
			Iterator iterator = accumulatorMap.values().iterator();
			while (iterator.hasNext())
			{
				AccumulatorWatch accumulatorWatch = (AccumulatorWatch)iterator.next();
				accumulatorWatch.startSelectedParentNode(node, locationId);
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			37, 103, 105, 129, 127, 6, 103, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void processItem(Item item)
		{
			// The cast requires every processed item to be a streamed node.
			FleetingNode node = (FleetingNode)item;
			// Items whose node kind is 2 are passed to no accumulator.
			if (node.getNodeKind() == 2)
			{
				return;
			}
			Iterator iterator = accumulatorMap.values().iterator();
			while (iterator.hasNext())
			{
				AccumulatorWatch accumulatorWatch = (AccumulatorWatch)iterator.next();
				accumulatorWatch.processItem(node);
			}
		}

		[LineNumberTable(new byte[]
		{
			57, 127, 6, 103, 98, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void endSelectedParentNode(Location locationId)
		{
			Iterator iterator = accumulatorMap.values().iterator();
			while (iterator.hasNext())
			{
				AccumulatorWatch accumulatorWatch = (AccumulatorWatch)iterator.next();
				accumulatorWatch.endSelectedParentNode(locationId);
			}
			// The pop comes after dispatch, so pushes and pops stay paired with start and end
			// events.
			nodeStack.pop();
		}
		public override void close()
		{
		}

		/// <summary>
		/// The one stack shared by all accumulator watches.
		/// </summary>
		[Signature("Ljava/util/Stack<Lcom/weldelia/ee/stream/om/FleetingNode;>;")]
		private Stack nodeStack;

		[Signature("Ljava/util/Map<Lnet/sf/saxon/expr/accum/Accumulator;Lcom/weldelia/ee/stream/watch/AccumulatorWatch;>;")]
		private Map accumulatorMap;
	}
}
