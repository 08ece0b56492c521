/*
 * Builds one map from a map constructor whose argument is a block of map-entry expressions, while
 * the input is streamed. computeStreamability accepts the block only when every operand is a
 * map-entry call, and stores the combined posture and sweep on the block. getWatchMaker inverts
 * each operand whose sweep is Sweep.akfi, caches those inversions, and returns a ForkingWatchMaker
 * whose trigger opens a NewMapForkingFeed. That feed evaluates the other operands at once and
 * registers watches for the inverted ones, whose StreamedMapFeed children merge into the same
 * resultMap until close emits it.
 */
#pragma warning disable 1591

namespace com.weldelia.ee.stream.adjunct
{
	using FeedMaker = com.weldelia.ee.stream.feed.FeedMaker;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using FleetingParentNode = com.weldelia.ee.stream.om.FleetingParentNode;
	using Terminator = com.weldelia.ee.stream.watch.Terminator;
	using Trigger = com.weldelia.ee.stream.watch.Trigger;
	using WatchMaker = com.weldelia.ee.stream.watch.WatchMaker;
	using WatchManager = com.weldelia.ee.stream.watch.WatchManager;
	using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
	using AnchorPattern = net.sf.saxon.pattern.AnchorPattern;
	using Expression = net.sf.saxon.expr.Expression;
	using Operand = net.sf.saxon.expr.Operand;
	using SystemFunctionCall = net.sf.saxon.expr.SystemFunctionCall;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Block = net.sf.saxon.expr.instruct.Block;
	using Item = net.sf.saxon.om.Item;
	using Outputter = net.sf.saxon.@event.Outputter;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Location = net.sf.saxon.s9api.Location;
	using XPathException = net.sf.saxon.trans.XPathException;
	using Iterator = java.util.Iterator;
	using List = java.util.List;

	/// <summary>
	/// A streaming adjunct for the map constructor when its argument is a block of map entries. Each entry
	/// is evaluated separately, consuming entries being fed from the stream, and the entries are combined
	/// into a single map.
	/// </summary>
	public class NewMapStreamer : StreamingAdjunct, FeedMaker
	{
		// these are the inversions of the consuming entry expressions. The inversions are the additional adjunct we
		// need to get streamed access to selected nodes of the map evaluation.
		private Inversion[] actionInversions= null;

        /// <summary>
        /// Get the operands of the block that forms the argument of the function call
        /// </summary>
        /// <returns>The operands of the block</returns>
		private Operand[] getChildren()
		{
            // The casts require argument 0 to be a Block; getWatchMaker checks this before calling
            // here, and the forking feed reaching this through accessChildren is only created on
            // that path.
            SystemFunctionCall call = (SystemFunctionCall)getExpression();
            Expression arg1 = call.getArg(0);
            Block block = (Block) arg1;
            return block.getOperanda();
		}

        /// <summary>
        /// Get the trigger that starts the fork-joined evaluation of the map entries
        /// </summary>
        /// <param name="watchManager">The WatchManager that controls the flow of nodes</param>
        /// <param name="out">The target for the map that's the result of this computation</param>
        /// <param name="context">The dynamic XPath evaluation context</param>
        /// <returns>The trigger for the anchor node</returns>
        private Trigger getWatchMaker(WatchManager watchManager, ItemFeed @out, XPathContext context)
        {
            // The feed gets the watch manager so that its open can register watches for the
            // streamed entries.
            NewMapForkingFeed mapFeed = new NewMapForkingFeed(this, getExpression(), @out, context, watchManager);
            return new Trigger(AnchorPattern.getInstance(), mapFeed, context);
        }

        private sealed class ForkingWatchMaker : WatchMaker {
        private readonly NewMapStreamer streamer;

        internal ForkingWatchMaker(NewMapStreamer streamer) {this.streamer=streamer;}

        public Trigger makeWatch(WatchManager watchManager, ItemFeed @out, XPathContext context) {
        return streamer.getWatchMaker(watchManager, @out, context);
        }
	}

	/// <summary>
	/// Merges streamed and directly evaluated entries into resultMap during one open–close cycle,
	/// then passes the finished map to the next outputter.
	/// </summary>
	internal class NewMapForkingFeed : ItemFeed {
    private WatchManager watchManager;
	/// <summary>
	/// Shared with every StreamedMapFeed created in open, which read and replace it through
	/// accessResultMap and updateResultMap.
	/// </summary>
	private net.sf.saxon.ma.map.HashTrieMap resultMap;
	internal NewMapStreamer streamer;

	internal NewMapForkingFeed(NewMapStreamer streamer, Expression expression, ItemFeed result, XPathContext context, WatchManager watchManager)
		: base(expression, result, context)
	{
		this.streamer = streamer;
		 this.watchManager=watchManager;
	}

	internal static net.sf.saxon.ma.map.HashTrieMap accessResultMap(NewMapForkingFeed feed)
	{
		return feed.resultMap;
	}

	internal static net.sf.saxon.ma.map.HashTrieMap updateResultMap(NewMapForkingFeed feed, net.sf.saxon.ma.map.HashTrieMap map)
	{
		feed.resultMap = map;
		return map;
	}

	public override void open(Terminator terminator)
	{
		base.open(terminator);
		// A fresh empty map on each open, so entries from an earlier anchor node do not carry
		// over.
		resultMap = new net.sf.saxon.ma.map.HashTrieMap();
		Operand[] children = accessChildren(streamer);
		for (int i = 0; i < children.Length; ++i)
		{
			Expression child = children[i].getChildExpression();
			// Operands whose sweep is Sweep.akfi are read through a watch; all others are
			// evaluated here at once, in operand order.
			if (Streamability.getSweep(child) == Sweep.akfi)
			{
				StreamedMapFeed feed = new StreamedMapFeed(this, this.getResult(), this.getContext());
				// Slot i is filled because getWatchMaker inverted exactly the akfi operands,
				// indexed like children; the other slots are null and not read here.
				watchManager.addWatch(accessActionInversions(streamer)[i].getWatch(watchManager, feed, this.getContext()), true);
			}
			else
			{
				// The cast requires the operand's value to be a MapItem.
				Item item = child.evaluateItem(getContext());
				net.sf.saxon.ma.map.MapItem map = (net.sf.saxon.ma.map.MapItem)item;
				Iterator pairs = map.keyValuePairs().iterator();
				while (pairs.hasNext())
				{
					net.sf.saxon.ma.map.KeyValuePair pair = (net.sf.saxon.ma.map.KeyValuePair)pairs.next();
					// Keys are checked against everything merged so far: for entries a→1 then a→2,
					// the second raises XTDE3365 and is not added.
					if (resultMap.get(pair.key) != null)
					{
						XPathException error = new XPathException("Duplicate key value in map: " + net.sf.saxon.trans.Err.depict(pair.key), "XTDE3365");
						dynamicError(error);
					}
					else
					{
						// addEntry returns the map to keep, so the result is assigned back.
						resultMap = resultMap.addEntry(pair.key, pair.value);
					}
				}
			}
		}
	}

	public override Receiver startSelectedParentNode(FleetingParentNode node, Location location)
	{
		// No receiver is given for selected nodes; entries arrive through the watches registered
		// in open.
		return null;
	}

	public override void append(Item item)
	{
		throw new java.lang.UnsupportedOperationException();
	}

	public override void close()
	{
		// Output is skipped when this feed, or a child that forwarded setHasFailed, has failed.
		if (!hasFailed())
		{
			Outputter outputter = getNextOutputter();
			outputter.append(resultMap);
			outputter.close();
		}
		// Cleared in every case, so the feed must be opened again before entries can be added.
		resultMap = null;
	}

	/// <summary>
	/// Receives the map from one streamed map-entry operand and merges its pairs into the parent's
	/// resultMap.
	/// </summary>
	internal class StreamedMapFeed : ItemFeed
	{
		internal NewMapStreamer.NewMapForkingFeed parent;

		internal StreamedMapFeed(NewMapStreamer.NewMapForkingFeed parent, ItemFeed result, XPathContext context)
			: base(result, context)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Does nothing, because the parent creates the map in its open and emits it in its close.
		/// </summary>
		public override void open(Terminator terminator)
		{
		}

		public override void append(Item item)
		{
			net.sf.saxon.ma.map.MapItem map = (net.sf.saxon.ma.map.MapItem)item;
			Iterator pairs = map.keyValuePairs().iterator();
			while (pairs.hasNext())
			{
				net.sf.saxon.ma.map.KeyValuePair pair = (net.sf.saxon.ma.map.KeyValuePair)pairs.next();
				// The duplicate check also sees entries from direct evaluation and from other
				// streamed operands, since all share the parent's map.
				if (accessResultMap(parent).get(pair.key) != null)
				{
					XPathException error = new XPathException("Duplicate key value in map: " + net.sf.saxon.trans.Err.depict(pair.key), "XTDE3365");
					dynamicError(error);
				}
				else
				{
					updateResultMap(parent, accessResultMap(parent).addEntry(pair.key, pair.value));
				}
			}
		}

		public override void close()
		{
		}

		/// <summary>
		/// Marks the parent failed, so its close does not emit a partial map.
		/// </summary>
		public override void setHasFailed()
		{
			parent.setHasFailed();
		}
	}
}

/// <summary>
/// Created by makeItemFeed; merges every map item passed to append into one result and emits it on
/// close.
/// </summary>
internal class NewMapSimpleFeed : ItemFeed
{
	internal net.sf.saxon.ma.map.HashTrieMap resultMap;
	internal NewMapStreamer streamer;

	internal NewMapSimpleFeed(NewMapStreamer streamer, Expression expression, ItemFeed result, XPathContext context)
		: base(expression, result, context)
	{
		this.streamer = streamer;
	}

	public override void open(Terminator terminator)
	{
		base.open(terminator);
		resultMap = new net.sf.saxon.ma.map.HashTrieMap();
	}

	public override void append(Item item)
	{
		if (item is net.sf.saxon.ma.map.MapItem)
		{
			net.sf.saxon.ma.map.MapItem map = (net.sf.saxon.ma.map.MapItem)item;
			Iterator pairs = map.keyValuePairs().iterator();
			while (pairs.hasNext())
			{
				net.sf.saxon.ma.map.KeyValuePair pair = (net.sf.saxon.ma.map.KeyValuePair)pairs.next();
				// A true result from initialPut is treated as a key already present and raised as
				// XTDE3365.
				bool duplicate = resultMap.initialPut(pair.key, pair.value);
				if (duplicate)
				{
					XPathException error = new XPathException("Duplicate key value in map: " + net.sf.saxon.trans.Err.depict(pair.key), "XTDE3365");
					dynamicError(error);
				}
			}
		}
		else
		{
			// Flagged as a type error, with code XPTY0004, before being reported.
			XPathException error = new XPathException("Argument to map constructor contains an item that is not a map", "XPTY0004");
			error.setIsTypeError(true);
			dynamicError(error);
		}
	}

	public override void close()
	{
		if (!hasFailed())
		{
			Outputter outputter = getNextOutputter();
			outputter.append(resultMap);
			outputter.close();
		}
		resultMap = null;
	}
}

	/// <summary>
	/// Uses the base rules unless argument 0 is a Block of map-entry calls; if the second of three
	/// operands is not such a call, the method falls back without storing anything on the block.
	/// </summary>
	public override com.weldelia.ee.stream.PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, List reasons)
	{
		SystemFunctionCall call = (SystemFunctionCall) this.getExpression();
		Expression arg = call.getArg(0);
		if (!(arg is Block))
		{
			return base.computeStreamability(contextInfo, reasons);
		}
		Operand[] operands = ((Block) arg).getOperanda();
		if (operands.Length == 0)
		{
			return PostureAndSweep.akeq;
		}
		// The sweep starts at akfh and is widened by each operand's sweep, so the result carries
		// the widest sweep found.
		Sweep sweep = Sweep.akfh;
		for (int i = 0; i < operands.Length; ++i)
		{
			Expression child = operands[i].getChildExpression();
			if (!child.isCallOn(ikvm.@internal.ClassLiteral<net.sf.saxon.ma.map.MapFunctionSet.MapEntry>.Value))
			{
				return base.computeStreamability(contextInfo, reasons);
			}

			PostureAndSweep childStreamability = Streamability.getStreamability(child, contextInfo, reasons);
			// A single operand with posture akem or sweep akfj ends the loop, and the block is
			// marked akep both here and in the return value.
			if (childStreamability.getPosture() == Posture.akem || childStreamability.getSweep() == Sweep.akfj)
			{
				Streamability.setPostureAndSweep(arg, PostureAndSweep.akep);
				return PostureAndSweep.akep;
			}

			sweep = Sweep.wider(sweep, childStreamability.getSweep());
		}
		PostureAndSweep.akes();
		PostureAndSweep result = new PostureAndSweep(Posture.akei, sweep);
		Streamability.setPostureAndSweep(arg, result);
		return result;
	}

	internal static Operand[] accessChildren(NewMapStreamer streamer)
	{
		return streamer.getChildren();
	}

	internal static Inversion[] accessActionInversions(NewMapStreamer streamer)
	{
		return streamer.actionInversions;
	}

	public override WatchMaker getWatchMaker(bool forGrouping)
	{
		SystemFunctionCall call = (SystemFunctionCall) this.getExpression();
		Expression arg = call.getArg(0);
		if (!(arg is Block))
		{
			return base.getWatchMaker(forGrouping);
		}
		else
		{
			Operand[] children = this.getChildren();
			// Inversions are built only on the first call and reused afterwards, so the
			// forGrouping value of that first call decides them.
			if (this.actionInversions == null)
			{
				this.actionInversions = new Inversion[children.Length];

				for (int i = 0; i < children.Length; ++i)
				{
					Expression child = children[i].getChildExpression();
					if (Streamability.getSweep(child) == Sweep.akfi)
					{
						// The forking feed's open applies the same akfi test to choose which slots
						// to read.
						this.actionInversions[i] = Inversion.invertExpression(child, forGrouping);
					}
					else
					{
						this.actionInversions[i] = null;
					}
				}
			}

			return new NewMapStreamer.ForkingWatchMaker(this);
		}
	}

	public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
	{
		NewMapStreamer.NewMapSimpleFeed feed = new NewMapStreamer.NewMapSimpleFeed(this, this.getExpression(), @out, context);
		return feed;
	}

	public NewMapStreamer()
	{
	}

	static NewMapStreamer()
	{
		StreamingAdjunct.aknu();
	}
}
}

#pragma warning restore 1591
